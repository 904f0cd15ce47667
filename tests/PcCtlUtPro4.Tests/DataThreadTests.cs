/*
 * Runs CDataThread against real local processes: ProjectorStandIn children found under the stubs
 * folder and an aiosmtpd SMTP server, each wrapped in Server so that its standard output can be
 * searched. Each test queues events with ThreadEnqueue, gathers what the data thread raises
 * through Collect, and polls with WaitUntil, since results arrive on other threads. The schedule
 * tests start the data with /VT and set the schedule clock from the start event's Date, then check
 * schedule status, the schedule log and the projector's read-back state. The last test writes mail
 * settings to the registry, reloads them, and reads the static SMTP result by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using PelviNex;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    /// <summary>CDataThread and the schedule thread against the projector stand-in (stubs/) and a local SMTP server.</summary>
    [Collection("registry")]
    public class DataThreadTests
    {
        /// <summary>A child process whose standard output is kept.</summary>
        sealed class Server : IDisposable
        {
            /// <summary>
            /// The child process; Dispose kills it if it is still running, so no server outlives
            /// the test's using block.
            /// </summary>
            readonly Process m_Proc;
            /// <summary>
            /// Filled from a thread-pool thread by OutputDataReceived and read from the test
            /// thread, so both sides lock it.
            /// </summary>
            readonly StringBuilder m_Out = new StringBuilder();
            public Server(string file, string args)
            {
                // BeginOutputReadLine needs standard output redirected and UseShellExecute off.
                m_Proc = new Process { StartInfo = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true } };
                // Each line is appended as it arrives; when the stream closes, e.Data is null and
                // AppendLine adds only a line break.
                m_Proc.OutputDataReceived += (s, e) => { lock (m_Out) m_Out.AppendLine(e.Data); };
                m_Proc.Start();
                m_Proc.BeginOutputReadLine();
            }
            /// <summary>
            /// A snapshot of everything printed so far; callers poll it with WaitUntil until an
            /// expected word appears.
            /// </summary>
            public string Text { get { lock (m_Out) return m_Out.ToString(); } }
            public void Dispose()
            {
                if (!m_Proc.HasExited) m_Proc.Kill();
                m_Proc.Dispose();
            }
        }

        /// <summary>
        /// Polls done up to 300 times with 100 ms pauses, about 30 seconds, then checks once more,
        /// so a condition that turns true at the last moment still passes.
        /// </summary>
        static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        static Server StandIn(out int port)
        {
            // Walks up from the test binaries' folder until a parent holding stubs is found, so
            // the tests run from any depth of build output.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
            // The listening port is not passed in; it is read back from the process's own output
            // below.
            Server s = new Server("mono", Path.Combine(dir, "stubs/ProjectorStandIn/bin/Debug/net48/ProjectorStandIn.exe") + " 0");
            // Waits for the word listening, so the port number has already been printed before it
            // is parsed.
            Assert.True(WaitUntil(() => s.Text.Contains("listening")));
            // Takes the first colon followed by digits in the output; for a line ending in :40123
            // the port is 40123.
            port = int.Parse(Regex.Match(s.Text, @":(\d+)").Groups[1].Value);
            return s;
        }

        static int AddLan(CPcCtlUtPro4Data data, int port, int monitorID)
        {
            // The name is built from port and monitor, e.g. port 40123 on monitor 1 gives
            // PJ40123-1, which the schedule log check relies on; the address is always loopback
            // and only DataID is returned.
            return data.AddProjector("PJ" + port + "-" + monitorID, DeviceType.LAN_DEV, CProjectorData.TYPE_LAN.IP, "127.0.0.1", port.ToString(), true, "", monitorID).DataID;
        }

        static List<CDataThreadEventBase> Collect(CDataThread dt)
        {
            List<CDataThreadEventBase> got = new List<CDataThreadEventBase>();
            // The handler runs on the data thread, so the list is locked; readers must take the
            // same lock, as Of does.
            dt.ThreadEventRaised += e => { lock (got) got.Add(e); };
            return got;
        }

        static List<T> Of<T>(List<CDataThreadEventBase> got, CThreadCommandBase.ThreadCommand cmd) where T : CDataThreadEventBase
        {
            // Keeps events of type T whose EventID equals the command's integer value, copied
            // under the lock so the caller can enumerate them while more events arrive.
            lock (got) return got.OfType<T>().Where(e => e.EventID == (int)cmd).ToList();
        }

        static string TempDir()
        {
            // A fresh GUID-named folder on each call, so log files from separate tests never mix.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void SetPowerToTwoProjectorsCompletesBothAndLogsTheFrames()
        {
            int portA, portB;
            string dir = TempDir();
            using (Server a = StandIn(out portA), b = StandIn(out portB))
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            using (CDataThread dt = new CDataThread(data))
            {
                // Each projector gets its own ProjectorStandIn process, both on monitor 1.
                int idA = AddLan(data, portA, 1), idB = AddLan(data, portB, 1);
                List<CDataThreadEventBase> got = Collect(dt);
                // The log path and log enable are queued ahead of SetPower so that logging is set
                // up when the frames go out.
                dt.ThreadEnqueue(new CDataThreadEventChangeLogPath { Path = dir });
                dt.ThreadEnqueue(new CDataThreadEventLogEnable { Enable = true });
                dt.ThreadEnqueue(new CDataThreadEventSetPower { TargetList = new[] { idA, idB }, PowerStatus = (int)POWER_OFFON.POWER_ON });

                // One completion per target; both are awaited before the IDs are checked.
                Assert.True(WaitUntil(() => Of<CDataThreadEventCommandCompleted>(got, CThreadCommandBase.ThreadCommand.SetPower).Count == 2));
                // Sorted before comparing, since the two projectors may finish in either order.
                Assert.Equal(new[] { idA, idB }, Of<CDataThreadEventCommandCompleted>(got, CThreadCommandBase.ThreadCommand.SetPower).Select(e => e.ItemID).OrderBy(i => i));
                string log = Path.Combine(dir, CTransportLogManager.LOG_FILE_NAME);
                // Waits for a Receive entry, showing a reply was logged, then checks the send
                // entry: address, a tab, then Send.
                Assert.True(WaitUntil(() => File.Exists(log) && File.ReadAllText(log).Contains("Receive")));
                Assert.Contains("127.0.0.1\tSend", File.ReadAllText(log));
            }
        }

        [Fact]
        public void CommandToAStoppedStandInEndsInErrorAndMailsAnAlert()
        {
            // Binding to port 0 lets the system pick a free port; stopping the listener at once
            // leaves that port with nothing behind it, so the connection attempt fails.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // -u keeps the server's output unbuffered so received mail shows in Text promptly; -n
            // stops aiosmtpd from switching user, and -l binds it to loopback port 25.
            using (Server smtp = new Server("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:25"))
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            using (CDataThread dt = new CDataThread(data))
            {
                // Waits until port 25 accepts a TCP connection before configuring mail, so the
                // server is ready to receive the alert.
                Assert.True(WaitUntil(() => { try { new TcpClient("127.0.0.1", 25).Close(); return true; } catch (SocketException) { return false; } }));
                // Mail is enabled on the local server before the projector is added and the
                // command queued.
                data.MailSetting = new CMailSetting { IsSendEnable = true, SMTPServer = "127.0.0.1", SenderAddress = "pc@example.com" };
                data.MailSetting.ToAddress.Add("admin@example.com");
                int id = AddLan(data, port, 1);
                List<CDataThreadEventBase> got = Collect(dt);
                dt.ThreadEnqueue(new CDataThreadEventSetPower { TargetList = new[] { id }, PowerStatus = (int)POWER_OFFON.POWER_ON });

                // Exactly one error end for SetPower, carrying the single target's ID.
                Assert.True(WaitUntil(() => Of<CDataThreadEventCommandErrorEnd>(got, CThreadCommandBase.ThreadCommand.SetPower).Count == 1));
                Assert.Equal(id, Of<CDataThreadEventCommandErrorEnd>(got, CThreadCommandBase.ThreadCommand.SetPower)[0].ItemID);
                // the alert carries the error text (a utf-8 body, sent base64)
                string body = Convert.ToBase64String(Encoding.UTF8.GetBytes(Of<CDataThreadEventCommandErrorEnd>(got, CThreadCommandBase.ThreadCommand.SetPower)[0].ErrorMsg));
                // The SMTP server prints what it receives, so the recipient header and the encoded
                // error text are searched in its output.
                Assert.True(WaitUntil(() => smtp.Text.Contains("To: admin@example.com") && smtp.Text.Contains(body)));
            }
        }

        [Fact]
        public void ScheduleDueOnVirtualTimePowersOnButNotOnADayWithoutOperation()
        {
            int port;
            string dir = TempDir();
            DateTime day = new DateTime(2030, 1, 7);
            using (Server pj = StandIn(out port))
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[] { "/VT" }))
            using (CDataThread dt = new CDataThread(data))
            {
                int id = AddLan(data, port, 1);
                // The first day is marked as a day without operation; only sd[0] falls on it.
                data.NoOperatingDate.Add(day);
                CScheduleData[] sd = new CScheduleData[2];
                for (int i = 0; i < 2; i++)
                {
                    // i = 0 gives 23:59 on the no-operation day and i = 1 gives 00:00 on the next
                    // day, both powering on the same loopback projector on monitor 1.
                    sd[i] = new CScheduleData { TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR, TargetName = "127.0.0.1", MonitorID = 1,
                        Function = CScheduleData.FUNCTION_ID.FID_POWERON, DurationType = CScheduleData.DURATION_TYPE.DT_DATE,
                        StartDay = day.AddDays(i), Time = new TimeSpan(i == 0 ? 23 : 0, i == 0 ? 59 : 0, 0) };
                    data.ScheduleManager.f_AddSchedule(sd[i], false);
                }
                List<CDataThreadEventBase> got = Collect(dt);
                // the pane is refreshed (a schedule event for no one projector) once the result is stored
                CScheduleData.STATUS_TYPE shown = CScheduleData.STATUS_TYPE.ST_UNEXECUTION;
                // shown records sd[1]'s status when the refresh event (ItemID below zero) arrives,
                // so the later check proves the status was stored before the refresh was raised.
                dt.ThreadEventRaised += e => { if (e is CDataThreadEventCommandCompletedSchedule && ((CDataThreadEventCommandCompletedSchedule)e).ItemID < 0) shown = sd[1].Status; };
                // Schedule logging goes to the temporary folder and is switched on before the
                // schedule starts.
                dt.ThreadEnqueue(new CDataThreadEventScheduleChangeLogPath { Path = dir });
                dt.ThreadEnqueue(new CDataThreadEventScheduleLogEnable { Enable = true });
                dt.Schedule.TimeIncrease = 60;
                // 23:59 on the day without operation, then 00:00 of the next day a virtual second later
                dt.ThreadEnqueue(new CDataThreadEventScheduleStart { Date = day.AddHours(23).AddMinutes(59) });

                // Waits for the next-day schedule to finish; by then the clock has passed 23:59.
                Assert.True(WaitUntil(() => sd[1].Status == CScheduleData.STATUS_TYPE.ST_COMPLETED));
                // The 23:59 schedule was skipped for the no-operation day: both its status and its
                // execution info stay unexecuted.
                Assert.Equal(CScheduleData.STATUS_TYPE.ST_UNEXECUTION, sd[0].Status);
                Assert.Equal(CScheduleExcuteAdminInfo.EX_STATUS.ST_UNEXECUTION, sd[0].ExcuteAdminInfo.ExStatus);
                Assert.True(WaitUntil(() => shown == CScheduleData.STATUS_TYPE.ST_COMPLETED));
                // The projector's completion comes first, then the refresh with ID -1; no other
                // schedule completion was raised.
                lock (got) Assert.Equal(new[] { id, -1 }, got.OfType<CDataThreadEventCommandCompletedSchedule>().Select(e => e.ItemID));
                string log = File.ReadAllText(Path.Combine(dir, RunableSchedule.LOG_FILE_NAME));
                // Log fields are tab-separated: date and time, target, projector name, function
                // and status; nothing is logged for the skipped day.
                Assert.Contains("2030/01/08 00:00\t127.0.0.1\tPJ" + port + "-1\tFID_POWERON\tST_COMPLETED", log);
                Assert.DoesNotContain("2030/01/07", log);

                // the scheduled projector reads its power state back from the stand-in
                dt.ThreadEnqueue(new CDataThreadEventAutoAllUpdate { TargetList = new[] { id } });
                // AllUpdate queries the projector; after its one completion the stored running
                // state is expected to be 1 following the power-on.
                Assert.True(WaitUntil(() => Of<CDataThreadEventCommandCompleted>(got, CThreadCommandBase.ThreadCommand.AllUpdate).Count == 1));
                Assert.Equal(1, data.f_GetProjectorData(id).LastRunningState);
            }
        }

        [Fact]
        public void ScheduleRestartedInTheMinuteItRanDoesNotRunItAgain()
        {
            int port;
            // The schedule is due exactly at the start time, so it runs at the first check.
            DateTime start = new DateTime(2030, 1, 7, 10, 0, 0);
            using (Server pj = StandIn(out port))
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[] { "/VT" }))
            using (CDataThread dt = new CDataThread(data))
            {
                int id = AddLan(data, port, 1);
                CScheduleData sd = new CScheduleData { TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR, TargetName = "127.0.0.1", MonitorID = 1,
                    Function = CScheduleData.FUNCTION_ID.FID_POWEROFF, DurationType = CScheduleData.DURATION_TYPE.DT_DATE, StartDay = start, Time = start.TimeOfDay };
                data.ScheduleManager.f_AddSchedule(sd, false);
                List<CDataThreadEventBase> got = Collect(dt);
                dt.ThreadEnqueue(new CDataThreadEventScheduleStart { Date = start });
                // The first run completes once.
                Assert.True(WaitUntil(() => sd.Status == CScheduleData.STATUS_TYPE.ST_COMPLETED));

                // as the window does after a schedule is edited
                dt.ThreadEnqueue(new CDataThreadEventScheduleStart { Date = dt.Schedule.Now });
                // Six real seconds give the schedule thread time to run the schedule again if it
                // would; this proves something only while the clock is still in the same minute,
                // which the next line checks.
                Thread.Sleep(6000);
                Assert.True(dt.Schedule.Now < start.AddMinutes(1));
                // Still exactly one completion for this projector.
                lock (got) Assert.Single(got.OfType<CDataThreadEventCommandCompletedSchedule>().Where(e => e.ItemID == id));
            }
        }

        [Fact]
        public void TestMailWithoutServerAndSenderIsReportedAsInvalidSetting()
        {
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                data.MailSetting = new CMailSetting { SMTPServer = "", SenderAddress = "" };
                data.MailSetting.ToAddress.Add("admin@example.com");
                // Writing here and then building a second data object makes the test use settings
                // read back from the registry.
                data.WriteRegistryAll();
            }
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            using (CDataThread dt = new CDataThread(data))
            {
                // The static, non-public result field of CMailSetting, read by reflection below.
                FieldInfo result = typeof(CMailSetting).GetField("m_ExecStatus", BindingFlags.Static | BindingFlags.NonPublic);
                CMailSetting mail = data.MailSetting;
                // Passing SR_EXECUTING through ProcessEndHanler gives the field a known value
                // first, so the wait ends only once the send reports a result.
                mail.ProcessEndHanler(SMTPThreads.SMTP_RESULT.SR_EXECUTING);
                dt.ThreadEnqueue(new CDataThreadEventSMTPSend { MailSetting = mail, Subject = mail.MsgTitle, Body = "test" });
                Assert.True(WaitUntil(() => (SMTPThreads.SMTP_RESULT)result.GetValue(null) != SMTPThreads.SMTP_RESULT.SR_EXECUTING));
                // A server and sender that are both empty must come out as an invalid setting.
                Assert.Equal(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING, result.GetValue(null));
            }
        }
    }
}
