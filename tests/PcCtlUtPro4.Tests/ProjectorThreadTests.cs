using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CultureLib;
using PelviNex;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    // CProjectorDataThread against the projector stand-in (stubs/ProjectorStandIn, copied beside the tests
    // and run as its own process, as the README starts it), and once against COfflineProjector.
    // Shadow copying is off (xunit.runner.json) so Profile.ini is found beside PcCtlUtPro4.dll.
    public class ProjectorThreadTests : IDisposable
    {
        // As CPcCtlUtPro4Data.LoadProfile(false) creates it.
        readonly CProfileList m_Profiles = new CProfileList(CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH);
        Process m_StandIn;

        // Starts the stand-in on a free port; its first line names the port.
        internal string StartStandIn()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectorStandIn.exe");
            m_StandIn = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0") { UseShellExecute = false, RedirectStandardOutput = true });
            string line = m_StandIn.StandardOutput.ReadLine();
            return line.Substring(line.LastIndexOf(':') + 1);
        }

        public void Dispose() { StopStandIn(); }

        void StopStandIn()
        {
            if (m_StandIn != null && !m_StandIn.HasExited)
            {
                m_StandIn.Kill();
                m_StandIn.WaitForExit();
            }
        }

        // Set up as CPcCtlUtPro4Data.AddProjector sets up a LAN projector.
        CProjectorDataThread NewThread(int id, string port, bool offline)
        {
            CProjectorDataThread th = new CProjectorDataThread(new PjManager(), m_Profiles, id, offline);
            th.SettingName = "Setting " + id;
            th.ConnectType = DeviceType.LAN_DEV;
            th.LanType = CProjectorData.TYPE_LAN.IP;
            th.ConnectName = "127.0.0.1";
            th.ConnectNumber = port;
            return th;
        }

        // Each public call queues its command and a Disconnect; waits for the Disconnect and returns the error codes.
        static List<int> Run(CProjectorDataThread th, Action call)
        {
            List<int> errors = new List<int>();
            ManualResetEvent done = new ManualResetEvent(false);
            CProjectorDataThread.ProcessErrorDelegate onError = (r, id, c, code) => errors.Add(code);
            CProjectorDataThread.ProcessCompletedDelegate onDone = (r, id, c) => { if (c == CThreadCommandBase.ThreadCommand.Disconnect) done.Set(); };
            th.ProcessError += onError;
            th.ProcessCompleted += onDone;
            call();
            Assert.True(done.WaitOne(60000), "no Disconnect completion");
            th.ProcessError -= onError;
            th.ProcessCompleted -= onDone;
            return errors;
        }

        [Fact]
        public void ConnectsAndReadsStatus()
        {
            CProjectorDataThread th = NewThread(201, StartStandIn(), false);
            Assert.Empty(Run(th, th.AllUpdate));
            Assert.Equal("P461", th.LastModelName);
            Assert.Equal("P461", th.CurrentProfile.ModelName);
            Assert.Equal("SB0012345", th.SerialNumber);
            Assert.Equal(0, th.PowerState);
            Assert.Equal(CProjectorDataThread.CONNECTION_STATUS.CS_DISCONNECTED, th.ConnectionStatus);
        }

        [Fact]
        public void StoppedProjectorGivesSocketOpenError()
        {
            string port = StartStandIn();
            StopStandIn();
            CProjectorDataThread th = NewThread(205, port, false);
            Assert.Equal(new List<int> { (int)PjException.ErrorCode.OPENSOCKETEXCEPTION }, Run(th, th.AllUpdate));
            Assert.False(th.IsConnected);
        }

        // Deleted and disposed as CPcCtlUtPro4Data deletes a projector, while its worker is inside AllUpdate's
        // completion with the connection lock taken: that run lets the lock go, so one added again at the address answers.
        [Fact]
        public void DeletedWhileItsCommandRunsLeavesTheConnectionFree()
        {
            string port = StartStandIn();
            CProjectorDataThread deleted = NewThread(207, port, false);
            ManualResetEvent inside = new ManualResetEvent(false), gone = new ManualResetEvent(false);
            deleted.ProcessCompleted += (r, id, c) => { if (c == CThreadCommandBase.ThreadCommand.AllUpdate) { inside.Set(); gone.WaitOne(); } };
            deleted.AllUpdate();
            Assert.True(inside.WaitOne(60000), "no AllUpdate completion");
            deleted.Delete();
            ((IDisposable)deleted).Dispose();
            gone.Set();
            // The run has ended once its data-ID mutex is free; the connection lock must be free by then.
            using (Mutex run = new Mutex(false, "207"))
            {
                Assert.True(run.WaitOne(60000), "the deleted projector's run never ended");
                run.ReleaseMutex();
            }
            using (Mutex connection = new Mutex(false, "127.0.0.1:" + port))
            {
                Assert.True(connection.WaitOne(0), "the connection lock is still held");
                connection.ReleaseMutex();
            }
            CProjectorDataThread again = NewThread(208, port, false);
            Assert.Empty(Run(again, again.AllUpdate));
        }

        [Fact]
        public void OfflineRepliesComeFromOfflineProjector()
        {
            CProjectorDataThread th = NewThread(206, "1", true);
            Assert.Empty(Run(th, th.GetAllGain));
            Assert.Equal("X462UN", th.LastModelName);
            Assert.Equal(1, th.PowerState);
            Assert.Equal(32, th.BrightnessCurrent);
            Assert.Equal((int)BRIGHTNESS_VALUE.BRIGHTNESS_MAX, th.BrightnessMax);
        }
    }
}
