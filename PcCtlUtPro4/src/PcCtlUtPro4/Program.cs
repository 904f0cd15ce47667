/*
 * Starts the application only after the CStartServiceUtil single-instance check lets this process
 * continue, then runs the main form on the data built from the command-line arguments.
 */
using System;
using System.Windows.Forms;
using StartServices;

namespace PcCtlUtPro4
{
    public static class Program
    {
        /// <summary>二重起動検出に使うIPCのポート名とURI</summary>
        public const string START_SERVICE_PORT = "PcCtlUtPro4";
        public const string START_SERVICE_URI = "StartService";

        /// <summary>
        /// 起動：二重起動なら引数を先に起動したプログラムへ渡して終わる
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            CStartServiceUtil service = new CStartServiceUtil(START_SERVICE_PORT, START_SERVICE_URI, typeof(CStartService));
            service.Args = args;
            // A false result ends Main here, before visual styles are enabled or any data or form
            // is created.
            if (!service.Start()) return;

            Application.EnableVisualStyles();
            // The nested using blocks unwind in reverse order, so the form is disposed before the
            // data it was given.
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(args))
            using (PC_ContlUtilProForm form = new PC_ContlUtilProForm(data))
            {
                Application.Run(form);
            }
        }
    }
}
