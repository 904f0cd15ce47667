/*
 * Runs one background worker that takes request events from a synchronized queue and routes each
 * one by type. Projector commands go to projector or group-ID threads chosen by f_Targets, log
 * settings go to the transport log manager, mail goes to the SMTP thread, and schedule requests go
 * to the schedule thread. f_Hook attaches handlers to every projector thread it hands out, and
 * those handlers turn completions, errors, progress and traffic into events raised through
 * ThreadEventRaised. An Abort event ends the loop, and the worker then disposes the schedule, the
 * log manager, the SMTP thread and the group threads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using PJData;
using E = PcCtlUtPro4.CDataThreadEventBase.DataThreadEvent;
using G = PJData.CThreadCommandBase.GAIN_DETAIL_NO;
using TC = PcCtlUtPro4.CScheduleThreadCommandBase.ThreadCommand;

namespace PcCtlUtPro4
{
    /// <summary>
    /// データスレッド：画面からの CDataThreadEvent* を一つのキューで受け、プロジェクタスレッド・通信ログ・
    /// メール送信・動作スケジュールスレッドへ振り分け、結果を ThreadEventRaised で返す
    /// </summary>
    public class CDataThread : IDisposable
    {
        /// <summary>
        /// Signature shared by ThreadEventRaised and by the main form, which marshals these events
        /// onto its own thread with BeginInvoke.
        /// </summary>
        public delegate void DataThreadEventDelegate(CDataThreadEventBase evt);

        /// <summary>結果通知（プロジェクタスレッド側のスレッドから呼ばれる）</summary>
        public event DataThreadEventDelegate ThreadEventRaised;

        protected CPcCtlUtPro4Data m_Data;
        /// <summary>
        /// Synchronized because ThreadEnqueue runs on the caller's thread while WorkThreadProc
        /// dequeues on the worker.
        /// </summary>
        protected Queue m_Queue = Queue.Synchronized(new Queue());
        /// <summary>
        /// Wakes the worker after an enqueue. Because the loop rechecks Count after every wake-up,
        /// a Set that arrives while the worker is busy costs at most one extra pass.
        /// </summary>
        protected AutoResetEvent m_Wait = new AutoResetEvent(false);
        protected Thread m_WorkThread;
        protected CTransportLogManager m_LogManager = new CTransportLogManager();
        protected CSMTPSendThread m_SMTPThread = new CSMTPSendThread();
        protected RunableSchedule m_Schedule;
        // グループIDで通信する
        protected bool m_blnCommunicateGroupID;
        // 送信中メールの設定（結果の通知先）
        protected CMailSetting m_SendingMail;
        /// <summary>
        /// Projector threads that already have handlers attached, so that f_Hook attaches them only
        /// once per object.
        /// </summary>
        protected List<CProjectorDataThread> m_Hooked = new List<CProjectorDataThread>();
        /// <summary>
        /// Cached group-ID threads keyed by
        /// "group\tConnectType\tLanType\tConnectName\tConnectNumber\tids", where ids is the
        /// comma-joined member list. A repeated request for the same set of projectors reuses the
        /// same thread.
        /// </summary>
        protected Dictionary<string, CGroupIDDataThread> m_GroupThreads = new Dictionary<string, CGroupIDDataThread>();

        /// <summary>
        /// Copies the log and group-ID options before starting the worker. The worker is a
        /// background thread, so it does not keep the process alive after the UI exits.
        /// </summary>
        public CDataThread(CPcCtlUtPro4Data data)
        {
            m_Data = data;
            m_LogManager.Enable = data.OptionSetting.SaveTransportLog;
            m_LogManager.LogPath = data.OptionSetting.TransportLogPath;
            m_LogManager.ProcessError += (result, cmd) => f_RaiseLogError(result);
            m_blnCommunicateGroupID = data.OptionSetting.CommunicateGroupID;
            m_SMTPThread.ProcessEndEvent += f_SMTPProcessEnd;
            m_Schedule = new RunableSchedule(data, this);
            m_WorkThread = new Thread(WorkThreadProc);
            m_WorkThread.IsBackground = true;
            m_WorkThread.Start();
        }

        /// <summary>動作スケジュールスレッド（仮想時刻の倍率設定用）</summary>
        public RunableSchedule Schedule { get { return m_Schedule; } }

        /// <summary>処理要求の登録</summary>
        public void ThreadEnqueue(CDataThreadEventBase evt)
        {
            // The item is enqueued before Set, so a worker woken by Set always finds it in the
            // queue.
            m_Queue.Enqueue(evt);
            m_Wait.Set();
        }

        protected void WorkThreadProc()
        {
            while (true)
            {
                // The worker waits only when the queue is empty, and `continue` rechecks the count
                // instead of assuming an item arrived.
                if (m_Queue.Count == 0)
                {
                    m_Wait.WaitOne();
                    continue;
                }
                CDataThreadEventBase evt = (CDataThreadEventBase)m_Queue.Dequeue();
                // Abort leaves the loop, and any events queued after it are never handled.
                if (evt.ThreadEvent == E.Abort)
                    break;
                // A failure in one request is only printed to debug output, and the loop goes on
                // with the next event.
                try
                {
                    f_Dispatch(evt);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.Print("CDataThread: " + e);
                }
            }
            m_Schedule.Dispose();
            m_LogManager.Dispose();
            m_SMTPThread.Dispose();
            // Takes the same lock that f_Targets uses when it creates group threads.
            lock (m_GroupThreads)
            {
                foreach (CGroupIDDataThread gt in m_GroupThreads.Values) gt.Dispose();
            }
        }

        protected void f_Dispatch(CDataThreadEventBase evt)
        {
            // The second argument to f_Each is -1 for reads, connection and updates, which always
            // go to each projector on its own. It is 0 for settings, which may be grouped under
            // one group ID when that option is on.
            switch (evt)
            {
                case CDataThreadEventDisconnect e: f_Each(e.TargetList, -1, pj => pj.Disconnect()); break;
                case CDataThreadEventStop e: f_Each(e.TargetList, -1, pj => pj.Stop()); break;
                case CDataThreadEventAutoAllUpdate e: f_Each(e.TargetList, -1, pj => pj.AllUpdate()); break;
                case CDataThreadEventIdentification e: f_Each(e.TargetList, -1, pj => pj.FuncIdentification()); break;
                case CDataThreadEventSetPower e: f_Each(e.TargetList, 0, pj => pj.SetPower(e.PowerStatus)); break;
                case CDataThreadEventSetInputTerminal e: f_Each(e.TargetList, 0, pj => pj.SetInputTerminal(e.InputTerminal)); break;
                case CDataThreadEventSetSoundTerminal e: f_Each(e.TargetList, 0, pj => pj.SetSoundTerminal(e.SoundSignal)); break;
                case CDataThreadEventSetSoundMute e: f_Each(e.TargetList, 0, pj => pj.SetSoundMute(e.SoundMuteStatus)); break;
                case CDataThreadEventSetOSDMute e: f_Each(e.TargetList, 0, pj => pj.SetOSDMute(e.OSDMuteStatus)); break;
                case CDataThreadEventSetPictureMode e: f_Each(e.TargetList, 0, pj => pj.SetPictureMode(e.Param)); break;
                case CDataThreadEventSetFanMode e: f_Each(e.TargetList, 0, pj => pj.SetFanMode(e.Param)); break;
                case CDataThreadEventSetAspect e: f_Each(e.TargetList, 0, pj => pj.SetAspect(e.Param)); break;
                case CDataThreadEventSetTileMatrix e: f_Each(e.TargetList, 0, pj => pj.SetTileMatrix(e.Param)); break;
                case CDataThreadEventSetTileCompStatus e: f_Each(e.TargetList, 0, pj => pj.SetTileCompStatus(e.Param)); break;
                // The partition counts are narrowed to short, so they must fit in -32768 to 32767.
                case CDataThreadEventSetLayoutFix e: f_Each(e.TargetList, 0, pj => pj.SetLayoutFix(e.TargetPosList, (short)e.HPartNum, (short)e.VPartNum)); break;
                case CDataThreadEventSetSaveSettings e: f_Each(e.TargetList, 0, pj => pj.SetSaveSettings()); break;
                case CDataThreadEventSetBrightness e: f_SetGain(e.TargetList, G.GDN_BRIGHT, e.Param); break;
                case CDataThreadEventSetContrast e: f_SetGain(e.TargetList, G.GDN_CONTRAST, e.Param); break;
                case CDataThreadEventSetSharpness e: f_SetGain(e.TargetList, G.GDN_SHARP, e.Param); break;
                case CDataThreadEventSetBlackLevel e: f_SetGain(e.TargetList, G.GDN_BLACKLEVEL, e.Param); break;
                case CDataThreadEventSetHue e: f_SetGain(e.TargetList, G.GDN_HUE, e.Param); break;
                case CDataThreadEventSetColor e: f_SetGain(e.TargetList, G.GDN_COLOR, e.Param); break;
                case CDataThreadEventSetColorTemperature e: f_SetGain(e.TargetList, G.GDN_COLORTEMP, e.Param); break;
                case CDataThreadEventSetVolume e: f_SetGain(e.TargetList, G.GDN_VOLUME, e.Param); break;
                case CDataThreadEventSetHPartitionNumber e: f_SetGain(e.TargetList, G.GDN_HPARTNUM, e.Param); break;
                case CDataThreadEventSetVPartitionNumber e: f_SetGain(e.TargetList, G.GDN_VPARTNUM, e.Param); break;
                case CDataThreadEventSetPosition e: f_SetGain(e.TargetList, G.GDN_POSITION, e.Param); break;
                case CDataThreadEventSetTileComp e: f_SetGain(e.TargetList, G.GDN_TILECOMP, e.Param); break;
                case CDataThreadEventSetEnable e: f_SetGain(e.TargetList, G.GDN_ENABLE, e.Param); break;
                case CDataThreadEventSetPowerLamp e: f_SetGain(e.TargetList, G.GDN_POWERLAMP, e.Param); break;
                case CDataThreadEventGetAllGain e: f_Each(e.TargetList, -1, pj => pj.GetAllGain()); break;
                case CDataThreadEventGetBrightness e: f_GetGain(e.TargetList, G.GDN_BRIGHT); break;
                case CDataThreadEventGetContrast e: f_GetGain(e.TargetList, G.GDN_CONTRAST); break;
                case CDataThreadEventGetSharpness e: f_GetGain(e.TargetList, G.GDN_SHARP); break;
                case CDataThreadEventGetBlackLevel e: f_GetGain(e.TargetList, G.GDN_BLACKLEVEL); break;
                case CDataThreadEventGetHue e: f_GetGain(e.TargetList, G.GDN_HUE); break;
                case CDataThreadEventGetColor e: f_GetGain(e.TargetList, G.GDN_COLOR); break;
                case CDataThreadEventGetColorTemperature e: f_GetGain(e.TargetList, G.GDN_COLORTEMP); break;
                case CDataThreadEventGetVolume e: f_GetGain(e.TargetList, G.GDN_VOLUME); break;
                case CDataThreadEventGetHPartitionNumber e: f_GetGain(e.TargetList, G.GDN_HPARTNUM); break;
                case CDataThreadEventGetVPartitionNumber e: f_GetGain(e.TargetList, G.GDN_VPARTNUM); break;
                case CDataThreadEventGetPosition e: f_GetGain(e.TargetList, G.GDN_POSITION); break;
                case CDataThreadEventGetTileComp e: f_GetGain(e.TargetList, G.GDN_TILECOMP); break;
                case CDataThreadEventGetEnable e: f_GetGain(e.TargetList, G.GDN_ENABLE); break;
                case CDataThreadEventGetPowerLamp e: f_GetGain(e.TargetList, G.GDN_POWERLAMP); break;
                // These combined requests ask for two items in one GetGain call, for example the
                // horizontal partition count together with the position.
                case CDataThreadEventGetHPartNumAndPos e: f_GetGain(e.TargetList, G.GDN_HPARTNUM, G.GDN_POSITION); break;
                case CDataThreadEventGetVPartNumAndPos e: f_GetGain(e.TargetList, G.GDN_VPARTNUM, G.GDN_POSITION); break;
                case CDataThreadEventAddLog e: m_LogManager.AddLog(e.LogTime, e.Data, e.Length, e.Direction, e.Target); break;
                case CDataThreadEventChangeLogPath e: m_LogManager.LogPath = e.Path; break;
                case CDataThreadEventLogEnable e: m_LogManager.Enable = e.Enable; break;
                case CDataThreadEventSMTPSend e: f_SendMail(e.MailSetting, e.Subject, e.Body); break;
                case CDataThreadEventCommunicateGroupIDEnable e: m_blnCommunicateGroupID = e.Enable; break;
                case CDataThreadEventScheduleStart e:
                    // The date is queued before Execute, so the schedule thread runs its timetable
                    // from the new date.
                    m_Schedule.ThreadEnqueue(new CScheduleThreadCommandDateTimeUpdate { DateUpdate = true, dtTime = e.Date });
                    m_Schedule.ThreadEnqueue(new CScheduleThreadCommandExecute());
                    break;
                case CDataThreadEventScheduleLogEnable e: m_Schedule.ThreadEnqueue(new CScheduleThreadCommandSetLogEnable { LogEnable = e.Enable }); break;
                case CDataThreadEventScheduleChangeLogPath e: m_Schedule.ThreadEnqueue(new CScheduleThreadCommandSetLogPath { LogPath = e.Path }); break;
                case CDataThreadEventScheduleExecuteRetry e:
                    m_Schedule.ThreadEnqueue(new CScheduleThreadCommandExcuteRetry { IdxKey = e.Key, CommIDList = e.CommIDList, ErrorCmd = e.ErrorCmd, SendGroupID = e.SendGroupID });
                    break;
                case CDataThreadEventScheduleExecute e: m_Schedule.ThreadEnqueue(new CScheduleThreadCommandExecute()); break;
                // Requests without a dedicated class carry their targets in the base class's
                // byte[] TargetList, which f_Targets reads through IEnumerable.
                default:
                    // 専用クラスのない要求（TargetList は基底の byte[]）
                    switch (evt.ThreadEvent)
                    {
                        // Connect reuses the connection type, name and number already stored on
                        // each projector.
                        case E.Connect: f_Each(evt.TargetList, -1, pj => pj.Connect(pj.ConnectType, pj.ConnectName, pj.ConnectNumber)); break;
                        case E.ReConnect: f_Each(evt.TargetList, -1, pj => pj.ReConnect()); break;
                        case E.Delete: f_Each(evt.TargetList, -1, pj => pj.Delete()); break;
                        case E.ScheduleStop: m_Schedule.ThreadEnqueue(new CScheduleThreadCommandBase { Command = TC.Cancel }); break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs the action on every thread that f_Targets returns, which can be individual
        /// projectors or group threads.
        /// </summary>
        protected void f_Each(IEnumerable ids, int groupID, Action<CProjectorDataThread> action)
        {
            foreach (CProjectorDataThread pj in f_Targets(ids, groupID)) action(pj);
        }

        protected void f_SetGain(int[] ids, G gain, int value)
        {
            // Sends the value as an absolute setting with a second argument of 0. The cast to
            // short keeps only the low 16 bits, so a value must lie within the short range.
            f_Each(ids, 0, pj => pj.SetGain(gain, 0, CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE, (short)value));
        }

        protected void f_GetGain(int[] ids, params G[] gains)
        {
            // Each target receives its own new List built from the params array.
            f_Each(ids, -1, pj => pj.GetGain(new List<G>(gains)));
        }

        /// <summary>
        /// 送り先のスレッド一覧。groupID：負＝個別、0＝「グループIDで通信」が有効ならグループIDを使えるものをまとめる、
        /// 正＝そのグループIDで接続先ごとにまとめる
        /// </summary>
        internal List<CProjectorDataThread> f_Targets(IEnumerable ids, int groupID)
        {
            // Builds the send list. Unknown IDs are skipped and a null ids gives an empty list.
            // For example, with groupID 0 and the option on, suppose projectors 3 and 5 share one
            // connection and sole group 2, and projector 7 qualifies for none. Then 3 and 5 share
            // the key "2\t<connection>" and get one group thread with MonitorKeyList [3,5], while
            // 7 is hooked on its own.
            List<CProjectorDataThread> list = new List<CProjectorDataThread>();
            Dictionary<string, List<int>> groups = new Dictionary<string, List<int>>();
            List<int> idList = new List<int>();
            if (ids == null) return list;
            foreach (object o in ids) idList.Add(Convert.ToInt32(o));
            foreach (int id in idList)
            {
                CProjectorDataThread pj = m_Data.f_GetProjectorData(id);
                if (pj == null) continue;
                // A nonzero groupID is used as given, and a negative one stays negative, which
                // sends individually. Only 0 asks f_SoleGroupID.
                int g = groupID != 0 ? groupID : f_SoleGroupID(pj, idList);
                if (g <= 0)
                {
                    list.Add(f_Hook(pj));
                    continue;
                }
                // The key joins the group ID with the connection, so projectors on different
                // connections never share a group thread.
                string key = g + "\t" + f_ConnectionKey(pj);
                if (!groups.ContainsKey(key)) groups.Add(key, new List<int>());
                groups[key].Add(id);
            }
            foreach (KeyValuePair<string, List<int>> group in groups)
            {
                // The cache key also carries the member IDs, so a different set of targets in the
                // same group gets a separate thread.
                string key = group.Key + "\t" + string.Join(",", group.Value);
                CGroupIDDataThread gt;
                lock (m_GroupThreads)
                {
                    if (!m_GroupThreads.TryGetValue(key, out gt))
                    {
                        CProjectorDataThread pj = m_Data.f_GetProjectorData(group.Value[0]);
                        // The group ID is parsed back from the text before the first tab, and the
                        // connection parameters come from the first member of the group.
                        gt = new CGroupIDDataThread(m_Data.PjManagerObj, m_Data.Profiles, m_Data.WorkOfflineEnabled,
                            int.Parse(key.Substring(0, key.IndexOf('\t'))), pj.ConnectType, pj.LanType, pj.ConnectName, pj.ConnectNumber, pj.LastModelName ?? "");
                        gt.MonitorKeyList.AddRange(group.Value);
                        gt.GetProjectorData += m_Data.f_GetProjectorData;
                        m_GroupThreads.Add(key, gt);
                    }
                }
                list.Add(f_Hook(gt));
            }
            return list;
        }

        /// <summary>
        /// Tab-separated connection identity; equal strings mean the same type, LAN type, name and
        /// number.
        /// </summary>
        protected static string f_ConnectionKey(CProjectorDataThread pj)
        {
            return pj.ConnectType + "\t" + pj.LanType + "\t" + pj.ConnectName + "\t" + pj.ConnectNumber;
        }

        /// <summary>
        /// 「グループIDで通信」が有効で、投影機のグループIDが一つだけで、同じ接続先でそのグループIDを持つ投影機が
        /// すべて対象ならそのグループID、それ以外は0
        /// </summary>
        protected int f_SoleGroupID(CProjectorDataThread pj, List<int> ids)
        {
            // Returns 0, meaning send individually, while group-ID communication is off.
            if (!m_blnCommunicateGroupID) return 0;
            foreach (CProjectorData.GROUP_ID_INFO info in CProjectorData.GROUP_ID_LIST)
            {
                // Matches only when the projector's GroupIDCurrent equals one list value exactly,
                // so a projector with no group or with a combined value falls through to 0.
                if (pj.GroupIDCurrent != info.Val) continue;
                // Every projector on the same destination whose group bits include this value must
                // be among the targets, the projector itself included. One untargeted member makes
                // the whole request individual. The values are copied so that changes to the
                // collection do not disturb the scan.
                foreach (CProjectorDataThread other in new ArrayList(m_Data.m_colPjDatas.Values))
                {
                    if (other.f_IsConnectDestinationCompare(pj) && (other.GroupIDCurrent & info.Val) != 0 && !ids.Contains(other.DataID))
                        return 0;
                }
                return info.Val;
            }
            return 0;
        }

        /// <summary>プロジェクタスレッドの通知を受ける（一度だけ登録）</summary>
        protected CProjectorDataThread f_Hook(CProjectorDataThread pj)
        {
            // Only the membership check is locked. The handlers below then run on whichever thread
            // raises the projector's events, and ThreadEventRaised fires on that same thread.
            lock (m_Hooked)
            {
                if (m_Hooked.Contains(pj)) return pj;
                m_Hooked.Add(pj);
            }
            pj.ProcessCompleted += (result, id, cmd) =>
                f_Raise(new CDataThreadEventCommandCompleted { ThreadEvent = E.CommandCompleted, EventID = (int)cmd, ItemID = id });
            pj.ProcessError += f_ProcessError;
            pj.UpdateProgress += (max, value, id, cmd) =>
                f_Raise(new CDataThreadEventCommandProgress { ThreadEvent = E.CommandProgress, EventID = (int)cmd, ItemID = id, ProgressValue = value, ProgressMax = max });
            pj.OnSend += (time, target, direction, data, length) =>
            {
                // Traffic is written to the transport log and is also forwarded to listeners, with
                // ItemID taken from the projector that sent or received it.
                m_LogManager.AddLog(time, data, length, direction, target);
                f_Raise(new CDataThreadEventCommandSend { ThreadEvent = E.CommandSend, ItemID = pj.DataID, SendData = data, SendDataLen = length });
            };
            pj.OnReceive += (time, target, direction, data, length) =>
            {
                m_LogManager.AddLog(time, data, length, direction, target);
                f_Raise(new CDataThreadEventCommandReceived { ThreadEvent = E.CommandReceived, ItemID = pj.DataID, ReceivedData = data, ReceivedDataLen = length });
            };
            pj.ProcessCompletedInSchedule += f_ProcessCompletedInSchedule;
            pj.ProcessErrorInSchedule += f_ProcessErrorInSchedule;
            return pj;
        }

        internal void f_Raise(CDataThreadEventBase evt)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null to invoke.
            DataThreadEventDelegate handler = ThreadEventRaised;
            if (handler != null) handler(evt);
        }

        /// <summary>通信ログ・スケジュールログの書込み失敗（特定のプロジェクタはない）</summary>
        internal void f_RaiseLogError(string msg)
        {
            // ItemID -1 marks an error with no projector; the main form shows an empty name for
            // negative IDs.
            f_Raise(new CDataThreadEventCommandErrorEnd { ThreadEvent = E.CommandErrorEnd, ItemID = -1, ErrorMsg = msg });
        }

        protected void f_ProcessError(string result, int dataID, CThreadCommandBase.ThreadCommand cmd, int code)
        {
            // Every command error is reported. When mail notification is enabled, the error text
            // is also mailed as the body under the mail title.
            f_Raise(new CDataThreadEventCommandErrorEnd { ThreadEvent = E.CommandErrorEnd, EventID = (int)cmd, ItemID = dataID, ErrorMsg = result, ErrorCode = code });
            // メール通知
            CMailSetting mail = m_Data.MailSetting;
            if (mail != null && mail.IsSendEnable)
                f_SendMail(mail, mail.MsgTitle, result);
        }

        protected void f_ProcessCompletedInSchedule(object result, int dataID, CThreadCommandBase.ThreadCommand cmd, int scheduleId, ValueType time)
        {
            f_Raise(new CDataThreadEventCommandCompletedSchedule { ThreadEvent = E.CommandCompletedSchedule, ItemID = dataID, ScheduleId = scheduleId, CmdId = cmd, ExcDateTime = time });
            f_AddScheduleLog(dataID, scheduleId, time, CScheduleData.STATUS_TYPE.ST_COMPLETED, null);
        }

        protected void f_ProcessErrorInSchedule(string result, List<int> dataIDList, CThreadCommandBase.ThreadCommand cmd, int scheduleId, int code, ValueType time, CThreadCommandBase thCmd, int sendGroupID)
        {
            // The ID list is copied once and the same copy is used for the event, the failure log
            // entries and the retry.
            List<int> ids = new List<int>(dataIDList);
            f_Raise(new CDataThreadEventCommandErrorEndSchedule { ThreadEvent = E.CommandErrorEndSchedule, ItemIDList = ids, ErrorMsg = result, ErrorCode = code,
                ScheduleId = scheduleId, CmdId = cmd, ExcDateTime = time, ErrorCmd = thCmd, SendGroupID = sendGroupID });
            foreach (int id in ids) f_AddScheduleLog(id, scheduleId, time, CScheduleData.STATUS_TYPE.ST_FAILED, result);
            // Each failed schedule step queues a retry to the schedule thread, keyed by the
            // schedule ID as uint, carrying the failed command and its group ID.
            m_Schedule.ThreadEnqueue(new CScheduleThreadCommandExcuteRetry { IdxKey = (uint)scheduleId, CommIDList = ids, ErrorCmd = thCmd, SendGroupID = sendGroupID });
        }

        protected void f_AddScheduleLog(int dataID, int scheduleId, ValueType time, CScheduleData.STATUS_TYPE status, string msg)
        {
            // The schedule record is looked up by its uint key; the log entry itself is written by
            // the schedule thread.
            m_Schedule.ThreadEnqueue(new CScheduleThreadCommandAddLog { CommID = dataID,
                ScheduleData = (CScheduleData)m_Data.ScheduleManager.ScheduleData[(uint)scheduleId], dtTime = time, Status = status, ErrorMsg = msg });
        }

        protected void f_SendMail(CMailSetting mail, string subject, string body)
        {
            // Only the most recent setting is remembered, so a later send replaces the target that
            // f_SMTPProcessEnd will report to.
            m_SendingMail = mail;
            m_SMTPThread.EnqueCommand(new CSMTPSendThreadEventSMTPSend { ThreadEvent = CSMTPSendThreadEventBase.SMTPSendThreadEvent.SMTPSend, MailSetting = mail, Subject = subject, Body = body });
        }

        protected void f_SMTPProcessEnd(SMTPThreads.SMTP_RESULT result)
        {
            // Runs on the SMTP thread's callback and passes the result to the setting that was
            // sent last.
            CMailSetting mail = m_SendingMail;
            if (mail != null) mail.ProcessEndHanler(result);
        }

        /// <summary>スレッド終了（Abort 要求を積む）</summary>
        public void Dispose()
        {
            // Only queues Abort and returns. Cleanup happens on the worker after it has handled
            // every event queued before this one.
            ThreadEnqueue(new CDataThreadEventBase { ThreadEvent = E.Abort });
            GC.SuppressFinalize(this);
        }
    }
}
