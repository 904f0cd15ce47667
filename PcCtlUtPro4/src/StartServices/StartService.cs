using System;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using StartServices;

namespace StartServices
{
    // StartService.cs

    public interface IStartService   //interface of the function for start/stop
    {
        /// <summary>
        /// Implementers receive the start arguments as a string array and return nothing.
        /// </summary>
        void Start(string[] args);
    }

    // Delegate
    public delegate void StartServiceHandler(object sender, CStartServiceEventArgs e);   //define the argument of start method(interface)
}
