/*
 * Exercises the schedule and communication-log support types without any projector. A schedule
 * file is saved, loaded back and compared field by field, and schedule entries are expanded over
 * the coming days into time-keyed lists. The entry count cap is checked, and the transport log is
 * shown to write hex frames only while it is enabled. Tests that touch disk each get their own
 * fresh temporary directory, which is left in place afterwards.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using PcCtlUtPro4;
using ScheduleFile;
using Xunit;
using SD = PcCtlUtPro4.CScheduleData;

namespace PcCtlUtPro4.Tests
{
    public class SupportTests
    {
        /// <summary>
        /// Each call makes a new directory under the temp path named from a GUID, so tests that
        /// write files never share or collide; the directory is not removed afterwards.
        /// </summary>
        static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sup" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Joins every compared field into one "|"-separated string, so two entry sequences can be
        /// compared element by element, in order, with plain string equality.
        /// </summary>
        static string Dump(SD d)
        {
            return string.Join("|", d.TargetType, d.TargetName, d.Function, d.InputTerminal, d.SoundSignal, d.PictureMode,
                d.DurationType, d.StartDay, d.FinishDay, d.Time, d.DayOfWeekBits, d.Enable, d.UseFinishDay, d.Comment,
                d.Status, d.MonitorID, d.GroupID);
        }

        [Fact]
        public void ScheduleFileRoundTrip()
        {
            string dir = NewDir();
            CScheduleFile file = new CScheduleFile(dir, "s.scd");
            // The comment carries leading and trailing spaces plus ';' and '=' characters, so the
            // round trip must keep them unchanged.
            file.Schedule.f_AddSchedule(new SD { TargetType = SD.TARGET_TYPE.TT_PROJECTOR, TargetName = "PJ 1", MonitorID = 3,
                Function = SD.FUNCTION_ID.FID_INPUTCHANGE, InputTerminal = SD.INPUTTERMINAL_ID.IID_HDMI2,
                DurationType = SD.DURATION_TYPE.DT_DATE, StartDay = new DateTime(2030, 5, 6, 7, 8, 9),
                FinishDay = new DateTime(2030, 6, 1, 0, 0, 0), UseFinishDay = true, Time = new TimeSpan(7, 8, 0), Comment = " a;b=c " }, false);
            file.Schedule.f_AddSchedule(new SD { TargetType = SD.TARGET_TYPE.TT_GROUP, TargetName = "G", GroupID = 5,
                Function = SD.FUNCTION_ID.FID_PICMODE, PictureMode = SD.PICMODE_ID.PID_CINEMA, SoundSignal = SD.SOUNDTERMINAL_ID.SID_HDMI3,
                DurationType = SD.DURATION_TYPE.DT_DAYOFWEEK, DayOfWeekBits = 0x2A, Enable = false, Status = SD.STATUS_TYPE.ST_FAILED,
                StartDay = new DateTime(2031, 1, 2), FinishDay = new DateTime(2031, 1, 3), Time = new TimeSpan(23, 59, 0) }, false);
            CNoOperatingDate nod = new CNoOperatingDate();
            nod.Add(10);
            nod.Add(11083);
            file.SetHolidayParam(nod);
            Assert.True(file.SaveScheduleFile(Path.Combine(dir, "s.scd"), true));

            CScheduleFile back = new CScheduleFile(dir, "s.scd");
            Assert.True(back.LoadScheduleFile(true));
            Assert.Equal(file.Schedule.ScheduleData.Values.Cast<SD>().Select(Dump), back.Schedule.ScheduleData.Values.Cast<SD>().Select(Dump));
            // Only the first HolidayCnt entries of HolidayData are compared, so the two added day
            // numbers must come back in the order they were added.
            Assert.Equal(new[] { 10, 11083 }, back.HolidayData.Take(back.HolidayCnt));
        }

        [Fact]
        public void ExpandDatedAndWeeklyEntriesOverAWeek()
        {
            // 2030-05-01 is a Wednesday; both entries run on Friday 05-03 at 08:30.
            CScheduleManager m = new CScheduleManager();
            SD weekly = new SD { DurationType = SD.DURATION_TYPE.DT_DAYOFWEEK, Time = new TimeSpan(8, 30, 0),
                DayOfWeekBits = (byte)(SD.DAYOFWEEK_BIT.DBIT_MONDAY | SD.DAYOFWEEK_BIT.DBIT_FRIDAY) };
            SD dated = new SD { DurationType = SD.DURATION_TYPE.DT_DATE, Time = new TimeSpan(8, 30, 0),
                StartDay = new DateTime(2030, 5, 3), FinishDay = new DateTime(2030, 5, 3) };
            m.f_AddSchedule(weekly, false);
            m.f_AddSchedule(dated, false);

            SortedList list = m.MakeExpandSchedules(new DateTime(2030, 5, 1, 10, 0, 0), false);
            // key = (day * 1000 + serial) << 11 | hour << 6 | minute
            Func<uint, uint> key = serial => serial << 11 | 8 << 6 | 30;
            // Each serial is the day's offset from 2030-05-01 times 1000 plus the entry's order on
            // that day. Friday is day 2, giving the weekly entry 2000 and the dated one 2001, and
            // Monday 05-06 is day 5. For example, key(2000) is 2000*2048 + 512 + 30 = 4096542.
            Assert.Equal(new[] { key(2000), key(2001), key(5000) }, list.Keys.Cast<uint>());
            Assert.Equal(new[] { weekly, dated, weekly }, list.Values.Cast<SD>());
            Assert.Equal(2, m.GetSpecifiedDateTimeSchedule(new DateTime(2030, 5, 3, 8, 30, 0)).Count);
            // Matching is exact to the minute, so a query one minute later finds nothing.
            Assert.Empty(m.GetSpecifiedDateTimeSchedule(new DateTime(2030, 5, 3, 8, 31, 0)));
        }

        [Fact]
        public void AddScheduleStopsAtMaximum()
        {
            CScheduleManager m = new CScheduleManager();
            // The loop runs SCHEDULECOUNT_MAX + 1 times; the final add is dropped without
            // throwing.
            for (int i = 0; i <= CScheduleManager.SCHEDULECOUNT_MAX; i++)
                m.f_AddSchedule(new SD(), false);
            Assert.Equal(CScheduleManager.SCHEDULECOUNT_MAX, m.ScheduleData.Count);
        }

        [Fact]
        public void CommunicationLogWritesFramesOnlyWhenEnabled()
        {
            string dir = NewDir();
            string path = Path.Combine(dir, CTransportLogManager.LOG_FILE_NAME);
            CTransportLogManager log = new CTransportLogManager();
            // An AutoResetEvent resets after each wait, so every AddLog must raise its own
            // completion before the next step goes on.
            AutoResetEvent done = new AutoResetEvent(false);
            log.ProcessCompleted += (r, c) => done.Set();
            log.LogPath = dir;
            DateTime t = new DateTime(2030, 5, 1, 8, 30, 0, 5);

            // While disabled, AddLog still raises ProcessCompleted, but no file is created.
            log.Enable = false;
            log.AddLog(t, new byte[] { 1 }, 1, 0, "PJ1");
            Assert.True(done.WaitOne(5000));
            Assert.False(File.Exists(path));

            log.Enable = true;
            // Only the first 3 of the 4 bytes are logged. Direction 0 is written as Send and 1 as
            // Receive, and the timestamp keeps its milliseconds.
            log.AddLog(t, new byte[] { 0x02, 0x00, 0x81, 0xFF }, 3, 0, "PJ1");
            Assert.True(done.WaitOne(5000));
            log.AddLog(t, new byte[] { 0x22 }, 1, 1, "PJ1");
            Assert.True(done.WaitOne(5000));
            log.Dispose();
            Assert.Equal(new[] { "2030/05/01 08:30:00.005\tPJ1\tSend\t02 00 81", "2030/05/01 08:30:00.005\tPJ1\tReceive\t22" },
                File.ReadAllLines(path));
        }

    }
}
