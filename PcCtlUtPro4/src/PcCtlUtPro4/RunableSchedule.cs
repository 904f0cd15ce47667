/*
 * Runs one background worker thread that drains a synchronized command queue and, once an Execute
 * command has started it, wakes each virtual minute to run the schedules due in that minute. Each
 * tick walks every minute from m_dtLast up to the current virtual minute, rebuilding the expanded
 * schedule at midnight, advancing pending retries and dispatching due schedules to projector
 * threads through their Set*Schedule methods. Log lines, retries and final results are handled as
 * queued commands, so the execution-admin info is updated on the worker thread. The virtual clock
 * is a base time plus scaled real elapsed time, and an Abort command ends the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using PJData;
using TC = PcCtlUtPro4.CScheduleThreadCommandBase.ThreadCommand;
using FID = PcCtlUtPro4.CScheduleData.FUNCTION_ID;
using EX = PcCtlUtPro4.CScheduleExcuteAdminInfoSub.EXCUTE_STATUS;
using E = PcCtlUtPro4.CDataThreadEventBase.DataThreadEvent;

namespace PcCtlUtPro4
{
    /// <summary>
    /// 動作スケジュールスレッド：開始後は毎分（仮想時刻可）起きて、その時刻の動作スケジュールを対象プロジェクタの
    /// Set*Schedule で実行し、結果を実行管理情報とスケジュールログに残す
    /// </summary>
    public class RunableSchedule : IDisposable
    {
        /// <summary>
        /// Appended to inside m_strLogPath, one tab-separated line per projector result.
        /// </summary>
        public const string LOG_FILE_NAME = "ScheduleLog.txt";

        protected CPcCtlUtPro4Data m_Data;
        protected CDataThread m_DataThread;
        /// <summary>
        /// Synchronized because ThreadEnqueue is public and can run on other threads while the
        /// worker dequeues.
        /// </summary>
        protected Queue m_Queue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Cuts the worker's wait short when a command arrives or the time rate changes; each Set
        /// releases one wait.
        /// </summary>
        protected AutoResetEvent m_Wait = new AutoResetEvent(false);
        protected Thread m_WorkThread;
        /// <summary>
        /// Set by Execute and cleared by Cancel; while it is false the worker runs no ticks and
        /// waits with no timeout.
        /// </summary>
        protected bool m_blnStarted;
        // 時計：m_dtReal の時点で m_dtBase、以後 m_intTimeIncrease 倍で進む
        protected DateTime m_dtBase = DateTime.Now;
        protected DateTime m_dtReal = DateTime.Now;
        protected int m_intTimeIncrease = 1;
        // 実行済みの最後の分
        protected DateTime m_dtLast;
        /// <summary>
        /// Both log settings are seeded from the option settings and can later be replaced by
        /// SetLogEnable and SetLogPath commands.
        /// </summary>
        protected bool m_blnLogEnable;
        protected string m_strLogPath;
        /// <summary>
        /// Pending retries; f_RetryCheck advances their counters once per processed minute, and
        /// Cancel clears them.
        /// </summary>
        protected List<SCHEDULE_EXCUTE_RETRY_INFO> m_RetryList = new List<SCHEDULE_EXCUTE_RETRY_INFO>();

        public RunableSchedule(CPcCtlUtPro4Data data, CDataThread dataThread)
        {
            m_Data = data;
            m_DataThread = dataThread;
            m_blnLogEnable = data.OptionSetting.SaveScheduleLog;
            m_strLogPath = data.OptionSetting.ScheduleLogPath;
            m_WorkThread = new Thread(WorkThreadProc);
            // A background thread, so it does not keep the process alive after the form closes.
            m_WorkThread.IsBackground = true;
            m_WorkThread.Start();
        }

        /// <summary>現在時刻（仮想時刻）</summary>
        public DateTime Now
        {
            // Scales real elapsed time by the rate; for example, with base 10:00:00 and a rate of
            // 4, thirty real seconds later this gives 10:02:00.
            get { return m_dtBase.AddTicks((DateTime.Now - m_dtReal).Ticks * m_intTimeIncrease); }
        }

        /// <summary>時刻の進む倍率（VirtualTimeSetting.VirtualTimeIncrease、1未満は1）</summary>
        public int TimeIncrease
        {
            get { return m_intTimeIncrease; }
            set
            {
                // The current virtual time is taken with the old rate before the reference points
                // move; resetting m_dtReal first would make Now jump back to the old base.
                m_dtBase = Now;
                m_dtReal = DateTime.Now;
                m_intTimeIncrease = Math.Max(1, value);
                // Wakes the worker so that its wait is recomputed with the new rate.
                m_Wait.Set();
            }
        }

        public void ThreadEnqueue(CScheduleThreadCommandBase cmd)
        {
            m_Queue.Enqueue(cmd);
            m_Wait.Set();
        }

        protected void WorkThreadProc()
        {
            while (true)
            {
                // Takes at most one command per pass, and a queued command is handled in place of
                // a tick.
                CScheduleThreadCommandBase cmd = m_Queue.Count > 0 ? (CScheduleThreadCommandBase)m_Queue.Dequeue() : null;
                // Abort leaves the loop and ends the thread, so commands queued after it are never
                // handled.
                if (cmd != null && cmd.Command == TC.Abort) break;
                try
                {
                    // Exceptions are only printed to debug output, so a failing command or tick
                    // does not stop the thread.
                    if (cmd != null) f_Command(cmd);
                    else if (m_blnStarted) f_Tick();
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Print("RunableSchedule: " + e);
                }
                // After a command the loop comes straight back, so the queue drains first, and a
                // tick then runs at once if started (for example right after Execute).
                if (cmd != null) continue;
                // 次の分まで（仮想時刻の倍率分速く）待つ
                DateTime now = Now;
                // Waits until just past the next virtual minute; at 10:00:45.500 with rate 1 this
                // is 60000 - 45000 - 500 + 1 = 14501 ms, and with rate 4 it is 14500 / 4 + 1 =
                // 3626 ms.
                m_Wait.WaitOne(m_blnStarted ? (60000 - now.Second * 1000 - now.Millisecond) / m_intTimeIncrease + 1 : Timeout.Infinite);
            }
        }

        protected void f_Command(CScheduleThreadCommandBase cmd)
        {
            switch (cmd.Command)
            {
                case TC.Execute:
                    // 実行開始（Date があればその分から）
                    ValueType date = ((CScheduleThreadCommandExecute)cmd).Date;
                    // With a Date, that minute is the first one run on the next tick (09:30:20
                    // gives m_dtLast 09:29). Without a Date while already started, m_dtLast is
                    // kept, so no minute is run twice.
                    if (date != null || !m_blnStarted) m_dtLast = f_Minute(date != null ? (DateTime)date : Now).AddMinutes(-1);
                    m_blnStarted = true;
                    break;
                case TC.Cancel:
                    m_blnStarted = false;
                    // Stopping drops every pending retry; a later Execute starts with none.
                    m_RetryList.Clear();
                    break;
                case TC.SetLogPath:
                    m_strLogPath = ((CScheduleThreadCommandSetLogPath)cmd).LogPath;
                    break;
                case TC.SetLogEnable:
                    m_blnLogEnable = ((CScheduleThreadCommandSetLogEnable)cmd).LogEnable;
                    break;
                case TC.DateTimeUpdate:
                    CScheduleThreadCommandDateTimeUpdate update = (CScheduleThreadCommandDateTimeUpdate)cmd;
                    // The virtual minute before the clock change, compared against the new base
                    // below.
                    DateTime running = f_Minute(Now);
                    m_dtReal = DateTime.Now;
                    // A null time resets the virtual clock to the real clock.
                    m_dtBase = update.dtTime != null ? (DateTime)update.dtTime : m_dtReal;
                    // 動作中で時計が同じ分のまま（編集などでの再開始）なら実行済みの分は実行し直さない
                    if (!m_blnStarted || f_Minute(m_dtBase) != running) m_dtLast = f_Minute(m_dtBase).AddMinutes(-1);
                    // Rebuilds the expanded schedules for the new base date when the date itself
                    // has changed.
                    if (update.DateUpdate) m_Data.ExcuteSchedule.ScheduleData = m_Data.ScheduleManager.MakeExpandSchedules(m_dtBase, true);
                    break;
                case TC.SetResult:
                    CScheduleThreadCommandSetResult result = (CScheduleThreadCommandSetResult)cmd;
                    // The schedule may have been removed; its status is then skipped, but the
                    // event is still raised.
                    CScheduleData data = (CScheduleData)m_Data.ScheduleManager.ScheduleData[result.IdxKey];
                    if (data != null) data.Status = result.Status;
                    // 結果を入れてから画面のスケジュール一覧を更新させる（特定のプロジェクタはない）
                    m_DataThread.f_Raise(new CDataThreadEventCommandCompletedSchedule { ThreadEvent = E.CommandCompletedSchedule, ItemID = -1, ScheduleId = (int)result.IdxKey });
                    break;
                case TC.AddLog:
                    f_AddLog((CScheduleThreadCommandAddLog)cmd);
                    break;
                case TC.ExcuteRetry:
                    f_Retry((CScheduleThreadCommandExcuteRetry)cmd);
                    break;
                case TC.ExcuteRetryCheck:
                    f_RetryCheck();
                    break;
            }
        }

        protected static DateTime f_Minute(DateTime t)
        {
            // Drops seconds and sub-second ticks, so minutes compare exactly.
            return new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0);
        }

        /// <summary>前回から現在までの各分を実行</summary>
        protected void f_Tick()
        {
            // Catches up on missed minutes in order; with m_dtLast 09:58 and now 10:00:30, it runs
            // 09:59 and then 10:00.
            DateTime minute = f_Minute(Now);
            while (m_dtLast < minute)
            {
                m_dtLast = m_dtLast.AddMinutes(1);
                // At 00:00 the expanded schedule is rebuilt for the new day before that minute's
                // schedules run.
                if (m_dtLast.TimeOfDay == TimeSpan.Zero)
                    m_Data.ExcuteSchedule.ScheduleData = m_Data.ScheduleManager.MakeExpandSchedules(m_dtLast, true);
                // Retries advance once per processed minute, including minutes being caught up,
                // and before that minute's new executions.
                f_RetryCheck();
                f_Execute(m_dtLast);
            }
        }

        protected void f_Execute(DateTime minute)
        {
            // 稼働しない日は実行しない
            if (m_Data.NoOperatingDate.IsNoOperatingDate(minute)) return;
            // Keys of this list are the schedule keys (uint), passed on to f_Run and later to
            // SetResult.
            SortedList due = m_Data.ScheduleManager.GetSpecifiedDateTimeSchedule(minute);
            for (int i = 0; i < due.Count; i++)
            {
                CScheduleData data = (CScheduleData)due.GetByIndex(i);
                List<int> ids = f_TargetIDs(data);
                // Each run resets the admin info and marks every target projector as processing
                // before any command is sent.
                data.ExcuteAdminInfo.InitAdminInfo();
                data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_PROCESSING;
                foreach (int id in ids)
                    data.ExcuteAdminInfo.Detailes[id] = new CScheduleExcuteAdminInfoSub { Status = EX.EX_PROCESSING };
                f_Run((uint)due.GetKey(i), data, minute, ids, data.GroupID);
            }
        }

        /// <summary>対象プロジェクタのID（投影機指定：接続名とモニタID、グループ指定：グループの登録投影機）</summary>
        protected List<int> f_TargetIDs(CScheduleData data)
        {
            List<int> ids = new List<int>();
            CProjectorGroup group = null;
            bool blnProjector = data.TargetType == CScheduleData.TARGET_TYPE.TT_PROJECTOR;
            // A group ID of 0 from GetGroupData selects every projector; otherwise only projectors
            // registered in the group match.
            int groupID = blnProjector ? -1 : m_Data.GetGroupData(data.TargetName, ref group);
            // Iterates a copied list of the projector collection rather than the live collection.
            foreach (CProjectorDataThread pj in new ArrayList(m_Data.m_colPjDatas.Values))
            {
                if (blnProjector ? (pj.ConnectName == data.TargetName && pj.MonitorID == data.MonitorID)
                                 : (groupID == 0 || (group != null && group.m_RegisteredProjectorID.ContainsKey(pj.DataID))))
                    ids.Add(pj.DataID);
            }
            return ids;
        }

        /// <summary>機能をプロジェクタスレッドのスケジュール用メソッドで実行</summary>
        protected void f_Run(uint key, CScheduleData data, DateTime time, List<int> ids, int groupID)
        {
            // The schedule key and the minute are handed to every Set*Schedule call below.
            int id = (int)key;
            bool blnNoAction = false;
            Hashtable pos = new Hashtable();
            Size layout = Size.Empty;
            // Layout adjustment reads the group layout size and each target's icon position once,
            // and the same table goes to every projector.
            if (data.Function == FID.FID_ADJUSTLAYOUT)
            {
                PD_VIEW view = PD_VIEW.LIST;
                m_Data.GetGroupLayout(data.TargetName, ref view, ref layout);
                foreach (int pjID in ids) pos[pjID] = m_Data.GetMonitorIconPos(m_Data.f_GetProjectorData(pjID), data.TargetName);
            }
            // blnNoAction is only set inside this loop, so if f_Targets yields no projector, no
            // NOACTION status is written.
            foreach (CProjectorDataThread pj in m_DataThread.f_Targets(ids, groupID))
            {
                switch (data.Function)
                {
                    case FID.FID_POWERON: pj.SetPowerSchedule((int)POWER_OFFON.POWER_ON, id, time); break;
                    case FID.FID_POWEROFF: pj.SetPowerSchedule((int)OFF_ON.OFF, id, time); break;
                    case FID.FID_SNDMUTEON: pj.SetSoundMuteSchedule((int)OFF_ON.ON, id, time); break;
                    case FID.FID_SNDMUTEOFF: pj.SetSoundMuteSchedule((int)OFF_ON.OFF, id, time); break;
                    case FID.FID_OSDMUTEON: pj.SetOSDMuteSchedule((int)OFF_ON.ON, id, time); break;
                    case FID.FID_OSDMUTEOFF: pj.SetOSDMuteSchedule((int)OFF_ON.OFF, id, time); break;
                    case FID.FID_INPUTCHANGE: pj.SetInputTerminalSchedule((int)data.InputTerminal, id, time); break;
                    case FID.FID_SNDCHANGE: pj.SetSoundTerminalSchedule((int)data.SoundSignal, id, time); break;
                    case FID.FID_PICMODE: pj.SetPictureModeSchedule((int)data.PictureMode, id, time); break;
                    case FID.FID_TILEMATRIXON: pj.SetTileMatrixSchedule(CProjectorDataThread.TILEMATRIX_ON, id, time); break;
                    case FID.FID_TILEMATRIXOFF:
                        // Uses the profile's tile-matrix-off parameter, or the default one when
                        // the projector has no current profile.
                        pj.SetTileMatrixSchedule(pj.CurrentProfile != null ? pj.CurrentProfile.SetTileMatrixOffCmdParam : CProfile.DEF_VAL_SETTILEMATRIXOFFCMDPARAM, id, time);
                        break;
                    case FID.FID_ADJUSTLAYOUT: pj.SetLayoutFixSchedule(pos, (short)layout.Width, (short)layout.Height, id, time); break;
                    default:
                        // 画像ミュート・全ミュートはプロジェクタスレッドに手段がない
                        blnNoAction = true;
                        break;
                }
            }
            if (blnNoAction)
            {
                // Every target, not just those reached by the loop, is marked NOACTION, so
                // completion can be detected below.
                foreach (int pjID in ids) f_SetStatus(data, pjID, EX.EX_NOACTION);
            }
            // Checked now as well, because with NOACTION statuses no later result may arrive to
            // trigger the check.
            f_CheckCompleted(key, data);
        }

        /// <summary>全対象が終わっていれば結果を設定</summary>
        protected unsafe void f_CheckCompleted(uint key, CScheduleData data)
        {
            int status = 0;
            // Only a run still in PROCESSING can complete, so SetResult is queued once per run
            // until f_Execute or f_Retry set PROCESSING again.
            if (data.ExcuteAdminInfo.ExStatus == CScheduleExcuteAdminInfo.EX_STATUS.ST_PROCESSING
                && data.ExcuteAdminInfo.IsExcuteScheduleCompleted(&status))
            {
                data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_COMPLETED;
                // The result is applied by the queued SetResult command on a later loop pass, not
                // here.
                ThreadEnqueue(new CScheduleThreadCommandSetResult { IdxKey = key, Status = (CScheduleData.STATUS_TYPE)status });
            }
        }

        /// <summary>一台分の結果：ログに一行、成功なら実行管理情報に反映（失敗は続く ExcuteRetry が扱う）</summary>
        protected void f_AddLog(CScheduleThreadCommandAddLog log)
        {
            if (log.ScheduleData == null) return;
            if (m_blnLogEnable)
            {
                CProjectorDataThread pj = m_Data.f_GetProjectorData(log.CommID);
                // The fields are: minute, target name, projector setting name (or CommID if the
                // projector is gone), function, status and error message.
                string line = string.Join("\t", ((DateTime)log.dtTime).ToString("yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture),
                    log.ScheduleData.GetsDispTargetName(), pj != null ? pj.SettingName : log.CommID.ToString(),
                    log.ScheduleData.Function.ToString(), log.Status.ToString(), log.ErrorMsg);
                try
                {
                    // Write failures are reported through f_RaiseLogError rather than thrown, so
                    // the admin-info update below still runs.
                    Directory.CreateDirectory(m_strLogPath);
                    File.AppendAllText(Path.Combine(m_strLogPath, LOG_FILE_NAME), line + "\r\n", Encoding.GetEncoding(CTransportLogManager.LOG_ENCODING_NUM));
                }
                catch (Exception e)
                {
                    m_DataThread.f_RaiseLogError(e.Message);
                }
            }
            CScheduleExcuteAdminInfoSub sub = (CScheduleExcuteAdminInfoSub)log.ScheduleData.ExcuteAdminInfo.Detailes[log.CommID];
            // Only success updates the admin info here; other statuses leave the projector's state
            // unchanged.
            if (sub != null && log.Status == CScheduleData.STATUS_TYPE.ST_COMPLETED)
            {
                sub.Status = EX.EX_SUCCESS;
                SortedList list = m_Data.ScheduleManager.ScheduleData;
                // Finds the key by searching ScheduleManager.ScheduleData for this schedule
                // object.
                f_CheckCompleted((uint)list.GetKey(list.IndexOfValue(log.ScheduleData)), log.ScheduleData);
            }
        }

        /// <summary>エラーの投影機を EXCUTE_RETRY_TIME 分後に再実行（EXCUTE_RETRY_MAX 回まで）</summary>
        protected void f_Retry(CScheduleThreadCommandExcuteRetry cmd)
        {
            CScheduleData data = (CScheduleData)m_Data.ScheduleManager.ScheduleData[cmd.IdxKey];
            if (data == null || cmd.CommIDList == null) return;
            SCHEDULE_EXCUTE_RETRY_INFO info = new SCHEDULE_EXCUTE_RETRY_INFO { ScheduleKey = cmd.IdxKey, CommIDList = new List<int>(), SendGroupID = cmd.SendGroupID, ErrorCmd = cmd.ErrorCmd };
            foreach (int id in cmd.CommIDList)
            {
                CScheduleExcuteAdminInfoSub sub = (CScheduleExcuteAdminInfoSub)data.ExcuteAdminInfo.Detailes[id];
                if (sub == null) continue;
                // A projector that has used all its retries becomes EX_ERROR and is not retried.
                if (sub.IsRetryMax())
                {
                    sub.Status = EX.EX_ERROR;
                    continue;
                }
                sub.Retry++;
                // The counter restarts, so the wait is measured from this failure.
                sub.RetryCounter = 0;
                sub.Status = EX.EX_RETRY;
                info.CommIDList.Add(id);
            }
            if (info.CommIDList.Count > 0)
            {
                // The run is reopened only when something will be retried; otherwise
                // f_CheckCompleted below can finish it.
                data.ExcuteAdminInfo.ExStatus = CScheduleExcuteAdminInfo.EX_STATUS.ST_PROCESSING;
                m_RetryList.Add(info);
            }
            f_CheckCompleted(cmd.IdxKey, data);
        }

        /// <summary>毎分：待ち時間の過ぎたリトライを実行</summary>
        protected void f_RetryCheck()
        {
            // Iterates a copy because due entries are removed during the loop.
            foreach (SCHEDULE_EXCUTE_RETRY_INFO info in m_RetryList.ToArray())
            {
                CScheduleData data = (CScheduleData)m_Data.ScheduleManager.ScheduleData[info.ScheduleKey];
                bool blnDue = true;
                foreach (int id in info.CommIDList)
                {
                    CScheduleExcuteAdminInfoSub sub = data == null ? null : (CScheduleExcuteAdminInfoSub)data.ExcuteAdminInfo.Detailes[id];
                    if (sub == null) continue;
                    sub.RetryCounter++;
                    // The entry runs only when every projector in it reports that its retry time
                    // has come.
                    blnDue &= sub.IsRetryTime();
                }
                if (!blnDue) continue;
                m_RetryList.Remove(info);
                // The entry is dropped even if its schedule has been removed, but then nothing is
                // run.
                if (data == null) continue;
                foreach (int id in info.CommIDList) f_SetStatus(data, id, EX.EX_PROCESSING);
                // Reruns at the minute being processed; a send-group ID of 0 becomes -1 for
                // f_Targets.
                f_Run(info.ScheduleKey, data, m_dtLast, info.CommIDList, info.SendGroupID != 0 ? info.SendGroupID : -1);
            }
        }

        protected static void f_SetStatus(CScheduleData data, int id, EX status)
        {
            CScheduleExcuteAdminInfoSub sub = (CScheduleExcuteAdminInfoSub)data.ExcuteAdminInfo.Detailes[id];
            if (sub != null) sub.Status = status;
        }

        public void Dispose()
        {
            // Does not wait for the thread; it stops after its current pass, when it reaches the
            // Abort command.
            ThreadEnqueue(new CScheduleThreadCommandBase { Command = TC.Abort });
            GC.SuppressFinalize(this);
        }
    }
}
