using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using StartServices;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    /// <summary>
    /// The program started as a command line starts it, with the user list in a scratch folder. It runs in an
    /// AppDomain of its own: Main's single-instance guard registers a remoting server, which a domain holds once,
    /// and other tests register theirs in the test domain.
    /// </summary>
    public sealed class MainProgram : IDisposable
    {
        readonly string m_Config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        public readonly MainWindowDriver Window;

        public MainProgram()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
            AppDomain domain = AppDomain.CreateDomain("main", null, AppDomain.CurrentDomain.SetupInformation);
            Window = (MainWindowDriver)domain.CreateInstanceAndUnwrap(typeof(MainWindowDriver).Assembly.FullName, typeof(MainWindowDriver).FullName);
        }

        public void Dispose()
        {
            Window.Exit();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_Config);
        }
    }

    /// <summary>In the program's domain: Program.Main on its own STA thread (under Xvfb) and calls on its window.</summary>
    public sealed class MainWindowDriver : MarshalByRefObject
    {
        readonly Thread m_Main = new Thread(() => Program.Main(new string[0]));
        PC_ContlUtilProForm m_Form;
        string[] m_StartArgs;

        public MainWindowDriver()
        {
            m_Main.SetApartmentState(ApartmentState.STA);
            m_Main.Start();
            Assert.True(MainWindowTests.WaitUntil(() => (m_Form = Application.OpenForms.OfType<PC_ContlUtilProForm>().FirstOrDefault()) != null && m_Form.IsHandleCreated));
            CStartServiceCtrl.GetInstance().StartServiceEvent += (s, e) => m_StartArgs = e.Args;
        }

        public override object InitializeLifetimeService() { return null; }

        object Run(Func<object> func) { return m_Form.Invoke(func); }

        object Field(string name)
        {
            return typeof(PC_ContlUtilProForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Form);
        }

        public int AddLanProjector(string port) { return (int)Run(() => m_Form.f_AddLanProjector("Stand-in", "127.0.0.1", port).DataID); }

        public void Click(string menu) { Run(() => { ((ToolStripMenuItem)Field(menu)).PerformClick(); return null; }); }

        public string RowStatus(int id) { return (string)Run(() => ((ListView)Field("lsvProjectors")).Items[id.ToString()].SubItems[4].Text); }

        public void Hide() { Run(() => { m_Form.Hide(); return null; }); }

        public bool Visible { get { return (bool)Run(() => m_Form.Visible); } }

        public string[] StartArgs { get { return m_StartArgs; } }

        public void Exit()
        {
            Run(() => { m_Form.f_Exit(); return null; });
            m_Main.Join();
        }
    }

    [Collection("registry")]
    public class MainWindowTests : IClassFixture<MainProgram>
    {
        readonly MainWindowDriver m_Program;

        public MainWindowTests(MainProgram program) { m_Program = program.Window; }

        internal static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        [Fact]
        public void LanProjectorAddedAndPoweredOnFromTheMenuShowsOn()
        {
            using (ProjectorThreadTests standIn = new ProjectorThreadTests())
            {
                int id = m_Program.AddLanProjector(standIn.StartStandIn());
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Standby"));
                m_Program.Click("mnuPjPowerOn");
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Running"));
            }
        }

        [Fact]
        public void SecondStartHandsItsArgumentsToTheFirstAndShowsItsWindow()
        {
            // as closing the window does while "exit when the main window is closed" is off
            m_Program.Hide();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PcCtlUtPro4.exe");
            using (Process second = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" /E second") { UseShellExecute = false }))
            {
                bool exited = second.WaitForExit(60000);
                if (!exited) second.Kill();
                Assert.True(exited);
            }
            Assert.Equal(new[] { "/E", "second" }, m_Program.StartArgs);
            Assert.True(m_Program.Visible);
        }
    }
}
