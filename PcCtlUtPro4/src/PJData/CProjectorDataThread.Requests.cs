/*
 * Turns public setting and schedule requests into command objects on a worker queue, and holds the
 * handlers that later run those commands against the projector transport. Each public Set method
 * queues its own command and then a disconnect command, so every such request is followed in the
 * queue by a disconnect. Most setting handlers follow one path: check the stop flag, check the
 * connection, send the setting, ask the device to save settings, then report through
 * f_ProcessCompleted or f_ProcessError with m_DataID. The scheduled input, sound-terminal and
 * sound-mute handlers let the not-supported and result-error codes pass so the save step still
 * runs. Connect, reconnect, disconnect and abort share the connection status, offline mode,
 * m_Transport and the multi-monitor lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using CommonLib;
using PelviNex;

namespace PJData
{
    /// <summary>
    ///  CProjectorData 操作 Thread版
    /// </summary>
    public partial class CProjectorDataThread : CProjectorData, IDisposable
    {
        //--------------------------------------------------------------
        //   method (public)
        //--------------------------------------------------------------

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetFanMode(int state)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetFanMode buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetFanMode();
            // The state is copied into the command as given; nothing on this path checks its range
            // before it is queued.
            buff.State = state;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Queued after the setting command, so the disconnect request follows this call's
            // setting request in the queue instead of leaving the connection open after it.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetPictureMode(int state)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetPictureMode buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetPictureMode();
            // Same two-step pattern as SetFanMode: the state rides on its own command type, and
            // the handler that receives it decides how it is sent.
            buff.State = state;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // The disconnect is a separate queued command, so it runs only after the worker has
            // taken the picture-mode command off the queue.
            ThreadEnqueue(buffDisconnect);
        }
        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetAspect(int state)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetAspect buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetAspect();
            // The aspect state is stored unchanged on the command object; the caller gets no
            // result here, since all outcomes are reported later by the handler.
            buff.State = state;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Every public request in this file ends with a queued disconnect; leaving this out
            // would keep the link open after the aspect command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetTileMatrix(int state)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetTileMatrix buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetTileMatrix();
            // The tile matrix state goes on a CThreadCommandSetTileMatrix; its handler,
            // SetTileMatrixProc, sends it through _SetEnableProc.
            buff.State = state;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Queued second, so the disconnect comes after the tile matrix command in queue order.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetTileCompStatus(int state)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetTileCompStatus buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetTileCompStatus();
            // The tile compensation state is copied as given onto its own command type.
            buff.State = state;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Follows the tile compensation command in the queue, closing the link once the worker
            // reaches it.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetSaveSettings()
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetSaveSetting buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetSaveSetting();

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // The save command carries no arguments, so the only data queued by this call are the
            // two command objects themselves.
            ThreadEnqueue(buffDisconnect);
        }
        

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetPowerSchedule(
        int state, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetPowerSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetPowerSchedule();
            // Schedule commands carry the target state together with the schedule id and execution
            // time, so the handler can tell a scheduled run from a direct one.
            buff.State = state;
            // The id is copied as an int, so later changes to the caller's variable do not reach
            // the queued command.
            buff.ScheduleId = ScheduleId;
            // ExcDateTime is typed as ValueType, so the command holds a reference to the boxed
            // value the caller passed, not a typed date.
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // As with the direct requests, the disconnect is queued right after the scheduled
            // power command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetInputTerminalSchedule(
        int signal, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetInputTerminalSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetInputTerminalSchedule();
            // The input schedule stores a signal rather than a state; SetInputTerminalProc tells
            // it apart from a direct change by its command type.
            buff.Signal = signal;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Queued after the scheduled input command, so the link is closed only after that
            // command's turn in the queue.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetSoundMuteSchedule(
        int state, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetSoundMuteSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetSoundMuteSchedule();
            // Sound mute schedule: state, id and time are copied one by one onto the command.
            buff.State = state;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Disconnect follows the scheduled sound mute command in queue order.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetOSDMuteSchedule(
        int state, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetOSDMuteSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetOSDMuteSchedule();
            // OSD mute schedule uses the same three fields; SetOSDMuteProc does not branch on the
            // schedule command type.
            buff.State = state;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // The disconnect is queued after the scheduled OSD mute command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetSoundTerminalSchedule(
        int signal, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetSoundTerminalSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetSoundTerminalSchedule();
            // The sound terminal schedule carries a signal, like the input terminal schedule.
            buff.Signal = signal;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Queued after the scheduled sound terminal command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetPictureModeSchedule(
        int state, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetPictureModeSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetPictureModeSchedule();
            // The picture mode schedule copies state, id and time onto its own command type.
            buff.State = state;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Disconnect follows the scheduled picture mode command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetTileMatrixSchedule(
        int state, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetTileMatrixSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetTileMatrixSchedule();
            // The tile matrix schedule copies state, id and time onto its own command type.
            buff.State = state;
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Disconnect follows the scheduled tile matrix command.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドに送信
        /// </summary>
        public void SetLayoutFixSchedule(
        Hashtable targetPosList,
        short hPart, short vPart, int ScheduleId, ValueType ExcDateTime)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandSetLayoutFixSchedule buff;

            // コマンドと引数をセット
            buff = new CThreadCommandSetLayoutFixSchedule();
            // Hashtable.Clone makes a shallow copy, so adding or removing keys in the caller's
            // table after this call does not change the queued command, while the values
            // themselves stay shared. A null targetPosList throws here, before anything is queued.
            buff.TargetPosList = (Hashtable)targetPosList.Clone();
            // The horizontal and vertical part counts are stored as shorts alongside the position
            // table.
            buff.HPartNum = hPart;
            buff.VPartNum = vPart;
            // Id and execution time are attached the same way as for the other schedule requests.
            buff.ScheduleId = ScheduleId;
            buff.ExcDateTime = ExcDateTime;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buffDisconnect;

            // 切断ブリッジ命令をスレッドキューに追加
            buffDisconnect = new CThreadCommandDisconnect();
            // Queued after the layout command, so the disconnect follows it in the queue.
            ThreadEnqueue(buffDisconnect);
        }

        /// <summary>
        /// スレッドを終了する
        /// </summary>
        protected void ThreadAbort()
        {
            // スレッドが存在していれば・・
            if (WorkThread != null)
            {
                // Only exceptions thrown by Abort itself are handled here; a null WorkThread skips
                // the whole block without any report.
                try
                {
                    // 強制的にスレッドを破棄
                    WorkThread.Abort();
                }
                catch (Exception e)
                {
                    // スレッド送信用オブジェクトを生成
                    CThreadCommandAbort buff = new CThreadCommandAbort();
                    // A fresh abort command is built just to carry the error to f_ProcessError
                    // with code -402; it was never queued.
                    f_ProcessError(e.Message, m_DataID, buff, -402);

                    // The temporary command is disposed only if its type implements IDisposable;
                    // otherwise it is left to the garbage collector.
                    IDisposable disposable = buff as IDisposable;
                    if (disposable != null) disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// スレッドの構築
        /// </summary>
        /// <return>
        ///  0 : 正常に構築できた。
        /// -1 : スレッドの構築に失敗した。
        /// </return>
        protected int CreateThread()
        {
            // 中断フラグ初期化
            m_blThreadAbort = false;

            // The stop flag above is reset before the work item is queued, so it is already false
            // when the queued work can start.
            try
            {
                // The work runs on a pool thread through WorkThreadProc, not on a dedicated Thread
                // object.
                ThreadPool.QueueUserWorkItem(new WaitCallback(WorkThreadProc));
            }
            catch (OutOfMemoryException)
            {
                // Only an out-of-memory failure becomes the documented -1; any other exception
                // from queuing propagates to the caller, and m_blnThreadExist stays unchanged.
                return -1;
            }

            // スレッド存在フラグを真に
            m_blnThreadExist = true;
            // Reached only when queuing did not throw; the existence flag is set just on this
            // path.
            return 0;
        }

        /// <summary>
        /// スレッドにコネクト依頼を送る
        /// </summary>
        protected void CommandConnect(
        DeviceType type, string name, string number)
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandConnect buff;

            // コマンドと引数をセット
            buff = new CThreadCommandConnect();
            // Type, name and number are what the connect command uses; Blocking is set to true for
            // every connect queued here.
            buff.Type = type;
            buff.Name = name;
            buff.Number = number;
            buff.Blocking = true;

            // ReConnect 用に内部プロパティも設定する
            m_ConnectType = type;
            // A null name or number leaves the stored reconnect value as it was, so a reconnect
            // reuses the last non-null one, while the device type is always overwritten.
            if (name != null) m_ConnectName = name;
            if (number != null) m_ConnectNumber = number;

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);
        }

        /// <summary>
        /// スレッドにディスコネクト依頼を送る
        /// </summary>
        protected void CommandDisconnect()
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandDisconnect buff;

            // コマンドと引数をセット
            buff = new CThreadCommandDisconnect();

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);
        }

        /// <summary>
        /// スレッドに再コネクト依頼を送る
        /// </summary>
        protected void CommandReConnect()
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandReConnect buff;

            // コマンドと引数をセット
            buff = new CThreadCommandReConnect();

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);
        }

        /// <summary>
        /// スレッドにアボート依頼を送る
        /// </summary>
        protected void CommandAbort()
        {
            // スレッド送信用オブジェクトを生成
            CThreadCommandAbort buff;

            // ディスコネクトを実行
            CThreadCommandDisconnect buffDisconnect;
            // The disconnect runs on the calling thread, not through the queue, so the transport
            // is closed before the abort command is even queued.
            buffDisconnect = new CThreadCommandDisconnect();
            // DisconnectProc reports its own completion or error for this temporary command, like
            // a queued disconnect would.
            DisconnectProc(buffDisconnect);
            // A trace line marks that the direct disconnect has finished before the abort is
            // queued.
            Trace.WriteLine("Abort Disconnect");

            // コントロールフローオブジェクトを生成
            buff = new CThreadCommandAbort();

            // 送信用オブジェクトをスレッドキューに追加
            ThreadEnqueue(buff);

        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 接続動作
        /// </summary>
        protected void ConnectProc(CThreadCommandBase command)
        {
            // A negative result from _ConnectProc sends no completion from here; only zero or
            // positive results report completion.
            if (_ConnectProc(true, command) >= 0)
                f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 切断動作
        /// </summary>
        protected void DisconnectProc(CThreadCommandBase command)
        {
         // Offline mode decides whether the transport is touched at all: offline only updates
         // local state, while every other mode goes through the transport.
         switch (m_intOfflineMode)
         {
             // Offline: the status becomes disconnected without any call to m_Transport, and the
             // multi-monitor lock is not released on this branch.
             case OFFLINE_MODE.OM_OFFLINE:
                    // オフライン状態に移行
                    m_csConnectionStatus = CONNECTION_STATUS.CS_DISCONNECTED;

                    // Progress情報を初期化
                    m_intMaxProgress = 128;
                    // Max and current progress are set to the same value, 128, so both read as
                    // equal.
                    m_intValueProgress = 128;

                 // Completion is reported with the command that asked for the disconnect,
                 // including the temporary one from CommandAbort.
                 f_ProcessCompleted(null, m_DataID, command);
                 // Leaves the switch; the online code below is never reached in offline mode.
                 break;

             // Any mode other than offline lands here, including the online and changing states.
             default:
                    // A pending switch to online is finished here, so a disconnect during the
                    // change leaves the mode online.
                    if (m_intOfflineMode == OFFLINE_MODE.OM_ONLINE_CHANGING)
                        m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

            // 通信機能が無ければ・・
            if (m_Transport == null)
            {
                // リソースロックを解除
                f_ReleaseMultiMonitorMutex();

                // With no transport the lock is still released before completion, and the
                // connection status is left as it was.
                f_ProcessCompleted(null, m_DataID, command);
                // Returning here skips the status update below, so a missing transport never sets
                // the disconnected status.
                return;
            }

            // 機能が接続状態であれば・・
            if (m_Transport.IsConnected)
            {
                // 通信接続を切断
                m_Transport.Disconnect();

                // リソースロックを解除
                f_ReleaseMultiMonitorMutex();

                // 失敗してたら・・
                if (m_Transport.LastError.Code != PjException.ErrorCode.NOERROR)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError),
                         m_DataID, command, (m_Transport.LastError != null) ?
                         (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                    // On a failed disconnect the lock has already been released, but the status is
                    // not reset and no completion is sent.
                    return;
                }
            }
            // 接続されてなけりゃ
            else
            {
                // リソースロックを解除
                f_ReleaseMultiMonitorMutex();
            }

                    // A failed or unconnected status is kept as it is rather than
                    // overwritten with disconnected, so the earlier failure stays visible after
                    // the disconnect.
                    switch (m_csConnectionStatus)
                    {
                        // Both failure-like statuses fall through to the same empty break, so
                        // neither is replaced.
                        case CONNECTION_STATUS.CS_CONNECTFAILED:
                        case CONNECTION_STATUS.CS_UNCONNECTION:
                            break;

                        // Every other status, connected included, is reset to disconnected.
                        default:
                // 接続状態・Modelをリセット
                m_csConnectionStatus = CONNECTION_STATUS.CS_DISCONNECTED;
                            // After this switch, completion is reported for both the kept and the
                            // reset status.
                            break;
                    }

            // プロパティ変更通知
            f_ProcessCompleted(null, m_DataID, command);
                 // Ends the online branch; all online paths that reach here have released the
                 // multi-monitor lock once.
                 break;
            }
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 再接続動作
        /// </summary>
        protected void ReConnectProc(CThreadCommandBase command)
        {
            // Like ConnectProc, only a non-negative result from _ReConnectProc is followed by a
            // completion report.
            if (_ReConnectProc(true, command) >= 0)
                f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 全部を取得する
        /// </summary>
        protected void AllUpdateProc(CThreadCommandBase command)
        {
            // お絵描き計画表
            ArrayList allProc = new ArrayList();
            // The getters run in list order, and a failure stops the walk, so later entries such
            // as the position and group id are skipped if an earlier one fails.
            allProc.Add(new _CommandProc(this._GetMonitorNameProc));
            allProc.Add(new _CommandProc(this._GetPowerStatusProc));
            allProc.Add(new _CommandProc(this._GetMacAddressProc));
            allProc.Add(new _CommandProc(this._GetInputTerminalProc));
            allProc.Add(new _CommandProc(this._GetSoundTerminalProc));
            allProc.Add(new _CommandProc(this._GetSoundMuteProc));
            allProc.Add(new _CommandProc(this._GetOSDMuteProc));
            allProc.Add(new _CommandProc(this._GetPictureModeProc));
            allProc.Add(new _CommandProc(this._GetAspectProc));
            allProc.Add(new _CommandProc(this._GetFanModeProc));
            allProc.Add(new _CommandProc(this._GetEnableProc));
            allProc.Add(new _CommandProc(this._GetTileCompProc));
            allProc.Add(new _CommandProc(this._GetTimingReportProc));
            allProc.Add(new _CommandProc(this._GetHoursRunningTotalProc));
            allProc.Add(new _CommandProc(this._GetHoursRunningOnTimeProc));
            allProc.Add(new _CommandProc(this._GetSerialNumberProc));
            allProc.Add(new _CommandProc(this._GetErrorStatusProc));
            allProc.Add(new _CommandProc(this._GetHPartitionNumberProc));
            allProc.Add(new _CommandProc(this._GetVPartitionNumberProc));
            allProc.Add(new _CommandProc(this._GetPositionProc));
            // Twenty-one getters in all; a new one added to this list runs inside the stop and
            // error checks of the loop below.
            allProc.Add(new _CommandProc(this._GetGroupIDProc));

            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // A stop before any work reports user cancel with code -10, using the list-of-ids
                // overload with a trailing 0.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Returns before the connection check, so a stopped request never touches the
                // transport.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // お絵描き計画表を消化する
            foreach(_CommandProc proc in allProc)
            {
                // 中止指示があれば・・
                if (CheckStop(true))
                {
                    // The stop flag is checked before each getter, so a stop takes effect between
                    // steps; this report uses the single-id overload.
                    f_ProcessError(
                       m_Resources.GetString("MsgUserStoppedMessage"),
                       m_DataID, command, -10); // User Cancel
                    // Values fetched by earlier getters stay as fetched; no completion is sent for
                    // a cancelled run.
                    return;
                }

                // 処理を呼んで
                if (proc(true, command) < 0)
                    // エラーがあったらダメー
                    return;

            }

            // 温度の各チャンネルも取得する
            for (int ch = 1; ch <= 3; ch++)
            {
                // 中止指示があれば・・
                if (CheckStop(true))
                {
                    // Temperature channels 1 to 3 are each checked for stop first, so a stop after
                    // channel 1 skips channels 2 and 3.
                    f_ProcessError(
                        m_Resources.GetString("MsgUserStoppedMessage"),
                        new List<int> { m_DataID }, command, -10, 0); // User Cancel
                    // Cancel inside the temperature loop also ends the whole update without
                    // completion.
                    return;
                }

                // システム送信モードとして取得する
                if (_SetTemperatureProc(true, command, ch) < 0)
                    return;

                // 取得する
                if (_GetTemperatureProc(true, command, ch) < 0)
                    return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
            // Completion is sent only after all 21 getters and all three set-then-get temperature
            // pairs returned non-negative values.
            return;

        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 電源制御し、状態取得は行わない
        /// </summary>
        protected void SetPowerProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Stop and connection checks come before the try block, so an early return here
                // skips the post-power delays in the finally.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // No finally runs for this return, since the try starts further down.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            //  set power
            int ret = 0,result = 0;

            // Everything from here on, including early returns, passes through the finally, so the
            // waits below follow every power send.
            try
            {
                // PowerSchedule以外の場合
                if (command.Command !=
                    CThreadCommandBase.ThreadCommand.SetPowerSchedule)
                {
                    // 電源制御する
                    result = _SerPowerProc(false, command);
                    // A direct power command stops at the first negative result and reports it
                    // with the transport's last error text.
                    if (result < 0)
                    {
                        // The error code passed is the negative result itself, not LastError.Code.
                        f_ProcessError(f_CreateResultString(command,
                                    m_Transport.LastError),
                                    m_DataID, command, result);
                        // The return still runs the finally, so a failed direct power send can
                        // still be followed by the post-power wait.
                        return;
                    }
                    // 完了報告
                    f_ProcessCompleted(null, m_DataID, command);

                }
                // PowerScheduleの場合
                else
                {
                    // 電源制御する
                    ret = _SerPowerProc(false, command);

                    // Only the scheduled power path branches on the specific error code.
                    if (ret < 0)
                    {
                        // The negative code is kept in result; nothing later in this method reads
                        // it.
                        result = ret;
                        
                        // For not-supported and result-error codes the error is reported without
                        // an early return, so control falls through to the finally like a success
                        // would.
                        if (ret == (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD ||
                            ret == (int)PjException.ErrorCode.PDRESULTERROR)
                        {
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret);
                        }
                        else
                        {
                            // Any other error is reported the same way but followed by an explicit
                            // return; both paths end in the finally.
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret);
                            // Returning here still runs the finally block below.
                            return;
                        }
                    }
                    else
                    {
                        // 完了報告
                        f_ProcessCompleted(null, m_DataID, command);
                    }
                }
            }
            finally
            {
                // 後続のコマンドがあれば、電源制御後に待機
                if (threadQueueSync.Count > 0 &&
                    m_CurrentProfile != null &&
                    m_CurrentProfile.DelayMSecAfterPowerCtrl > 0)
                {
                    // The wait happens only when more commands are queued and the profile sets a
                    // positive delay; for example 2 queued commands and a 3000 ms setting give a
                    // 3-second pause before the next one.
                    Thread.Sleep(m_CurrentProfile.DelayMSecAfterPowerCtrl);
                }
                // 電源制御からスケジューリングで起動信号を送出する場合は
                // (内蔵タイマー等で起動済みの場合とのバッティングを警戒)
                if (command.Command == 
                        CThreadCommandBase.ThreadCommand.SetPowerSchedule &&
                    ((CThreadCommandSetPowerSchedule)command).State == 1 &&
                    m_CurrentProfile != null &&
                    m_CurrentProfile.DelayMSecAfterPowerOnSchedule > 0)
                {
                    // Extra wait only for a scheduled power command with State 1 and a positive
                    // profile delay; it adds to the first wait, so 3000 and 5000 ms give 8 seconds
                    // when both apply.
                    Thread.Sleep(m_CurrentProfile.DelayMSecAfterPowerOnSchedule);
                }
            }
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 入力端子を設定する
        /// </summary>
        protected void SetInputTerminalProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Same cancel report as the other handlers, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Stopped requests return before the connection check and send nothing.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // エラー保存用
            int ret = 0;

            // スケジュールによる入力変更でない場合
            if (command.Command !=
                CThreadCommandBase.ThreadCommand.SetInputTerminalSchedule)
            {
                // 入力を変更する
                ret = _SetInputTerminalProc(false, command);
                // Direct input change: any negative result is reported, and the save step is
                // skipped.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // Without this return a failed input change would still ask the device to
                    // save.
                    return;
                }

                // 設定情報の保存を要求
                ret = _SetSaveSetting(false, command);
                // The save is requested only after the input change succeeded, and its failure is
                // reported on its own.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // Completion is not sent when the save fails.
                    return;
                }

                // 完了報告
                f_ProcessCompleted(null, m_DataID, command);

            }
            // スケジュールによる入力変更の場合
            else
            {
                // 入力を変更する
                ret = _SetInputTerminalProc(false, command);
                // Scheduled input change: not-supported and result-error are let through so the
                // save is still attempted; the code stays in ret for the final check.
                if (ret < 0)
                {
                    // エラーは無視する
                    switch (ret)
                    {
                        // Both listed codes share one break and leave ret negative.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Any other negative code ends the scheduled run with an error report and
                        // no save.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret);
                            // This return skips the save request entirely.
                            return;
                    }
                }

                // 設定情報の保存を要求
                int ret2 = _SetSaveSetting(false, command);
                // A separate variable keeps the save result apart from the input result until it
                // is known to be negative.
                if (ret2 < 0)
                {
                    // A negative save result replaces ret, so the final report carries the save
                    // code. Example: input gives PDRESULTERROR and save returns 0, so ret keeps
                    // PDRESULTERROR; if save gives PDNOTSUPPORTEDCMD, ret becomes that code.
                    ret = ret2;

                    // エラーは無視する
                    switch (ret2)
                    {
                        // The same two codes are let through for the save step.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Other save errors are reported with ret2 and end the handler.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret2);
                            // Returns before the final evaluation, so only one error is reported.
                            return;
                    }
                }

                // 元のエラーを評価する
                if (ret >= 0)
                    // 完了報告
                    f_ProcessCompleted(null, m_DataID, command);
                else
                    // 元のエラーをだす
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                // A let-through error still ends in an error report here, just after the save has
                // run, rather than being turned into a completion.
                return;
            }
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 音声入力端子を設定する
        /// </summary>
        protected void SetSoundTerminalProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for sound terminal changes, same code -10 and list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Returns before any transport work.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // エラー保存用
            int ret = 0;

            // スケジュールによる変更でない場合
            if (command.Command !=
                CThreadCommandBase.ThreadCommand.SetSoundTerminalSchedule)
            {
                // を変更する
                ret = _SetSoundTerminalProc(false, command);
                // A direct sound terminal change reports any negative result and stops before
                // saving.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // Save is skipped when the change failed.
                    return;
                }

                // 設定情報の保存を要求
                ret = _SetSaveSetting(false, command);
                // Save result is checked on its own; its failure replaces any completion report.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // No completion after a failed save.
                    return;
                }

                // 完了報告
                f_ProcessCompleted(null, m_DataID, command);

            }
            // スケジュールによる変更の場合
            else
            {
                // を変更する
                ret = _SetSoundTerminalProc(false, command);
                // Scheduled sound terminal change lets the same two codes through so the save is
                // still attempted.
                if (ret < 0)
                {
                    // エラーは無視する
                    switch (ret)
                    {
                        // Not-supported and result-error leave ret negative for the final report.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Any other code is reported and ends the handler without saving.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret);
                            // The save request below is skipped on this path.
                            return;
                    }
                }

                // 設定情報の保存を要求
                int ret2 = _SetSaveSetting(false, command);
                // Save result is held apart from ret until it turns out negative.
                if (ret2 < 0)
                {
                    // A negative save code overrides the terminal code for the final report.
                    ret = ret2;

                    // エラーは無視する
                    switch (ret2)
                    {
                        // The two tolerated codes are let through for the save step as well.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Other save errors are reported with their own code.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret2);
                            // Returns without reaching the final evaluation.
                            return;
                    }
                }

                // 元のエラーを評価する
                if (ret >= 0)
                    // 完了報告
                    f_ProcessCompleted(null, m_DataID, command);
                else
                    // 元のエラーをだす
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                // A non-negative ret gives completion; any kept negative code is reported as an
                // error after the save attempt.
                return;
            }
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 音声ミュートを設定する
        /// </summary>
        protected void SetSoundMuteProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for sound mute, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Nothing is sent to the projector on a stopped request.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // エラー保存用
            int ret = 0;

            // スケジュールによる変更でない場合
            if (command.Command !=
                CThreadCommandBase.ThreadCommand.SetSoundMuteSchedule)
            {
                // を変更する
                ret = _SetSoundMuteProc(false, command);
                // Direct mute change reports any negative result and does not save.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // Early return keeps the save from running after a failed mute.
                    return;
                }

                // 設定情報の保存を要求
                ret = _SetSaveSetting(false, command);
                // Save runs only after a successful mute change.
                if (ret < 0)
                {
                    // エラー発生通知
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                    // No completion when the save fails.
                    return;
                }

                // 完了報告
                f_ProcessCompleted(null, m_DataID, command);

            }
            // スケジュールによる変更の場合
            else
            {
                // を変更する
                ret = _SetSoundMuteProc(false, command);
                // Scheduled mute lets not-supported and result-error through so the save is still
                // tried.
                if (ret < 0)
                {
                    // エラーは無視する
                    switch (ret)
                    {
                        // Both codes leave ret negative for the final check.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Other codes are reported and end the handler.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret);
                            // The save is skipped on this path.
                            return;
                    }
                }

                // 設定情報の保存を要求
                int ret2 = _SetSaveSetting(false, command);
                // Save result kept separately first.
                if (ret2 < 0)
                {
                    // A negative save code replaces the mute code in ret.
                    ret = ret2;

                    // エラーは無視する
                    switch (ret2)
                    {
                        // Same two codes let through for the save step.
                        case (int)PjException.ErrorCode.PDNOTSUPPORTEDCMD:
                        case (int)PjException.ErrorCode.PDRESULTERROR:
                            break;
                        // Other save errors are reported with ret2.
                        default:
                            // エラー発生通知
                            f_ProcessError(f_CreateResultString(command,
                                        m_Transport.LastError),
                                        m_DataID, command, ret2);
                            // Ends without reaching the final evaluation.
                            return;
                    }
                }

                // 元のエラーを評価する
                if (ret >= 0)
                    // 完了報告
                    f_ProcessCompleted(null, m_DataID, command);
                else
                    // 元のエラーをだす
                    f_ProcessError(f_CreateResultString(command,
                                m_Transport.LastError),
                                m_DataID, command, ret);
                // Completion only if neither step left a negative code in ret; otherwise the kept
                // code is reported.
                return;
            }
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// OSDミュートを設定する
        /// </summary>
        protected void SetOSDMuteProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for OSD mute, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Stopped requests skip the connection check.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetOSDMuteProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // A failed OSD mute change reports LastError.Code, or RECEIVEDCMDERROR when
                // LastError is null, then returns before any save.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // A failed save uses the same code choice but the single-id overload; scheduled
                // OSD mute commands get no special handling and take this path too.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 設定する
        /// </summary>
        protected void SetFanModeProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for fan mode, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Returns before the connection is checked.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetFanModeProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // Fan mode failure: code taken from LastError, or RECEIVEDCMDERROR when it is
                // null; the save is skipped.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // Save failure is reported the same way, and no completion follows.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 設定する
        /// </summary>
        protected void SetPictureModeProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for picture mode, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Stopped requests send nothing.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetPictureModeProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // Picture mode failure reports the transport code and ends before saving;
                // scheduled picture mode commands get no separate branch here.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // Save failure ends the handler without completion.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 設定する
        /// </summary>
        protected void SetTileMatrixProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for the tile matrix, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Returns before the connection check.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetEnableProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // The tile matrix is sent through _SetEnableProc; its failure is reported with the
                // transport code and the save is skipped.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // Save failure ends the handler without completion.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
            // The trailing return has no effect; completion has already been reported above.
            return;
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// 設定する
        /// </summary>
        protected void SetTileCompStatusProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for tile compensation, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Stopped requests send nothing.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetTileCompProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // A tile compensation failure reports the transport code, or RECEIVEDCMDERROR, and
                // skips the save.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // Save failure ends the handler without completion.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
        }

        /// <summary>
        /// スレッド動作処理の実体
        /// アスペクト比を設定する
        /// </summary>
        protected void SetAspectProc(CThreadCommandBase command)
        {
            // 中止指示があれば・・
            if (CheckStop(true))
            {
                // Cancel report for aspect, code -10 with the list overload.
                f_ProcessError(
                    m_Resources.GetString("MsgUserStoppedMessage"),
                    new List<int> { m_DataID }, command, -10, 0); // User Cancel
                // Returns before the connection check.
                return;
            }

            // 接続状態をチェック
            if (f_IsConnectionExist(true, command) == false)
                return;

            // を変更する
            if (_SetAspectProc(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            new List<int> { m_DataID }, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR, 0);
                // An aspect failure reports LastError.Code, or RECEIVEDCMDERROR when it is null,
                // and skips the save.
                return;
            }

            // 設定情報の保存を要求
            if (_SetSaveSetting(true, command) < 0)
            {
                // エラー発生通知
                f_ProcessError(f_CreateResultString(command,
                            m_Transport.LastError),
                            m_DataID, command, (m_Transport.LastError != null) ?
                            (int)m_Transport.LastError.Code : (int)PjException.ErrorCode.RECEIVEDCMDERROR);
                // Save failure is reported with the single-id overload and no completion follows.
                return;
            }

            // 完了報告
            f_ProcessCompleted(null, m_DataID, command);
        }
    }
}
