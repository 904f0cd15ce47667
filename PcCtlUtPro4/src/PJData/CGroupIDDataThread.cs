/*
 * Runs one communication thread for a whole group of projectors that share a group ID, and passes
 * each result on to the per-projector data objects whose keys are held in MonitorKeyList. Those
 * objects are fetched through the GetProjectorData event, so a handler must be attached and keys
 * added before results arrive; otherwise every loop skips all keys. After a completion or an
 * error, the thread's connection status and remembered values (those not still NOSET_VALUE) are
 * copied to each member, and its transport flags are then cleared or set. The destination ID comes
 * from the group ID bits, and the layout-fix routine points m_MonitorID at each member in turn
 * before restoring the group destination.
 */
using System;
using System.Collections.Generic;
using PelviNex;
namespace PJData
{
    /// <summary>
    /// グループ ID データスレッドクラス
    /// </summary>
    public class CGroupIDDataThread : CProjectorDataThread
    {
        /// <summary>監視用キーリスト</summary>
        protected List<int> m_monitorKeyList;
        /// <summary>グループID</summary>
        protected int m_groupID;
        /// <summary>プロジェクタ情報取得用ディレゲート定義</summary>
        public delegate CProjectorDataThread GetProjectorDataDelegate(int key);
        /// <summary>プロジェクタ情報取得用ディレゲート</summary>
        public event GetProjectorDataDelegate GetProjectorData;

        /// <summary>未設定値</summary>
        public const int NOSET_VALUE = unchecked((int)0x80000000);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="PjControlInterface">プロジェクタ制御インターフェース</param>
        /// <param name="profiles">プロファイルリスト</param>
        /// <param name="blnOfflineMode">オフライン時のモード(TRUE：オフラインでも通信動作)</param>
        /// <param name="groupID">グループID</param>
        /// <param name="connectType">接続種別</param>
        /// <param name="lanType">LAN接続タイプ</param>
        /// <param name="connectName">LAN時接続機器類</param>
        /// <param name="connectNum">LAN時機器識別番号</param>
        /// <param name="lastModelName">通信時で最後に使用した機種名</param>
        public CGroupIDDataThread(PjManager PjControlInterface, 
                                     CProfileList profiles,
                                     bool blnOfflineMode,
                                     int groupID,
                                     DeviceType connectType,
                                     CProjectorData.TYPE_LAN lanType,
                                     string connectName, 
                                     string connectNum,
                                     string lastModelName)
        {
            // Stays false until every step below has succeeded, so the finally block can tell
            // whether an exception left the object half-built and must release the base resources.
            bool blnCreated = false;
            try
            {
                // Stored first because f_GetDestID, called just below to form the monitor ID,
                // reads m_groupID.
                m_groupID = groupID;
                //コンストラクタ共通処理
                this.f_Constructor(PjControlInterface, profiles, groupID, blnOfflineMode);

                //モニタID
                m_MonitorID = (int)f_GetDestID() + 100;
    
                // Kept so the monitor name lookup on the next line and later use of this thread
                // know which model was last used.
                m_LastModelName = lastModelName;

                //投影機名
                m_LastProjectorName = m_Profiles.GetMonitorName(lastModelName);
                // Called after m_LastModelName and m_LastProjectorName are set; the profile update
                // runs with these values already in place.
                UpdateCurrentProfile();
                   

                //接続タイプ
                m_ConnectType = connectType;

                //LAN接続タイプ
                m_LanType = lanType;

                //接続機器
                m_ConnectName = connectName;

                //接続機器識別番号
                m_ConnectNumber = connectNum;

                //監視用リスト
                m_monitorKeyList = new List<int>();
                //前回値退避エリア初期化
				m_LastRunningState = CGroupIDDataThread.NOSET_VALUE;
                // NOSET_VALUE (int.MinValue) marks "nothing received yet"; f_UpdateMonitorData
                // copies only values that differ from it, so members keep their own values until
                // the group thread learns one.
                m_LastInputSignal = CGroupIDDataThread.NOSET_VALUE;
                m_LastSoundSignal = CGroupIDDataThread.NOSET_VALUE;
                m_LastSoundMuteState = CGroupIDDataThread.NOSET_VALUE;
                m_LastOSDMuteState = CGroupIDDataThread.NOSET_VALUE;
                m_LastPictureMode = CGroupIDDataThread.NOSET_VALUE;
                m_LastSize = CGroupIDDataThread.NOSET_VALUE;
				m_LastFanControl =  CGroupIDDataThread.NOSET_VALUE;

                //カレント値初期化
                EnableCurrent			= NOSET_VALUE;
                // The current values use the same sentinel, so members' own current values are not
                // overwritten before the group has any.
                TileCompCurrent    		= NOSET_VALUE;
                HPartitionNumberCurrent = NOSET_VALUE;
                VPartitionNumberCurrent = NOSET_VALUE;

                // Reached only when no exception was thrown above; from here the finally block
                // leaves the object alive.
                blnCreated = true;
            }
            finally
            {
                // On a failed construction the base is disposed directly, not through this class's
                // Dispose override, which would use m_monitorKeyList even though it may still be
                // null.
                if (!blnCreated) base.Dispose(true);
            }
        }
        
        #region IDisposable メンバ
        /// <summary>
        /// 破棄可能リソース破棄
        /// </summary>
        /// <param name="b">マネージリソースを破棄する場合は true、アンマネージ リソースのみを破棄する場合は false</param>
        protected override void Dispose(bool b)
        {
            // true comes from an explicit Dispose and false from finalization; both paths clear
            // the key list and call f_Finalize before the base disposes.
            if (b)
            {
                fDispose();
            }
            else
            {
                xDispose();
            }
        }

        /// <summary>
        /// 破棄可能リソースが破棄された場合の共通処理
        /// </summary>
        /// <param name="b">マネージリソースを破棄する場合は true、アンマネージ リソースのみを破棄する場合は false</param>
        private void common(bool b)
        {
            // Dropping the keys stops further result fan-out to member projectors from this
            // thread.
            m_monitorKeyList.Clear();
            // Runs this class's finalization steps before the base class releases its own
            // resources in the caller's finally block.
            f_Finalize();
        }
        
        /// <summary>
        /// マネージリソース解放
        /// </summary>
        private void fDispose()
        {
            try
            {
                common(true);
            }
            finally
            {
                // In a finally block so the base resources are released even if clearing the list
                // or f_Finalize throws.
                base.Dispose(true);
            }
        }

        /// <summary>
        /// アンマネージリソース解放
        /// </summary>
        private void xDispose()
        {
            try
            {
                common(false);
            }
            finally
            {
                // Same ordering as fDispose, with false passed so the base releases only unmanaged
                // resources.
                base.Dispose(false);
            }
        }

        #endregion
        /// <summary>監視用キーリストプロパティ</summary>
        public List<int> MonitorKeyList
        {
            // Returns the field itself, not a copy; keys added or removed through it change which
            // projectors receive results and layout-fix commands.
            get { return m_monitorKeyList; }
        }
        /// <summary>グループIDプロパティ</summary>
        public int GroupID
        {
            get { return m_groupID; }
        }
        #region 変更禁止関数群

        /// <summary>
        /// 画面表示項目更新処理
        /// </summary>
        public override void UpdateViewItem()
        {
            //
            //グループ ID データスレッドクラスでは何もしない
            //
        }
        #endregion

        /// <summary>
        /// 終了時処理
        /// </summary>
        /// <param name="result">プロジェクタ応答</param>
        /// <param name="dataID">データID</param>
        /// <param name="command">コマンド基本クラス</param>
        protected override void f_ProcessCompleted(
                                                   Object result, 
                                                   int dataID, 
                                                   CThreadCommandBase command)
        {
            // The incoming dataID is not used; the base handler is called once for each member key
            // instead.
            CProjectorDataThread Pj_Data;
            //
            //グループ内すべてのプロジェクタに対して前回値更新を行う
            //
            
            foreach(int nKey in m_monitorKeyList)
            {
                // Without a handler attached, every key resolves to null and nothing is updated
                // for that key.
                if(GetProjectorData != null)
                {
                    Pj_Data = GetProjectorData(nKey);
                }
                else
                {
                    Pj_Data = null;
                }

                if (Pj_Data != null)
                {
                    // Pushes the thread's connection status and remembered values to the member
                    // before its flags are changed and the base handler runs.
                    f_UpdateMonitorData(Pj_Data);
                    // A finished Disconnect does not clear the member's NAK or error flags; any
                    // other completed command shows the last exchange succeeded.
                    if (command.Command != CThreadCommandBase.ThreadCommand.Disconnect)
                    {
                        Pj_Data.IsTransportNAK = false;
                        Pj_Data.IsTransportError = false;
                    }

                    // nKey is passed as the data ID so the base processes each member as its own
                    // completion.
                    base.f_ProcessCompleted(result, nKey, command);
                }
            }
        }

        /// <summary>
        /// エラー発生時処理
        /// </summary>
        /// <param name="result">プロジェクタ応答</param>
        /// <param name="dataIDList">データID</param>
        /// <param name="command">コマンド基本クラス</param>
        /// <param name="code">エラーコード</param>
        /// <param name="sendGroupID">送信先グループID</param>
        protected override void f_ProcessError(
                                               String result, 
                                               List<int> dataIDList, 
                                               CThreadCommandBase command, 
                                               int code, 
                                               int sendGroupID)
        {
            // The dataIDList and sendGroupID arguments are replaced below by this thread's key
            // list and group ID.
            CProjectorDataThread Pj_Data;

            //
            //グループIDのスレッドが投影機に発行した通信のエラーは、
            //スレッドが対象とする全投影機のプロジェクタ情報に反映する
            //
            foreach(int nKey in m_monitorKeyList)
            {
                if(GetProjectorData != null)
                {
                    Pj_Data = GetProjectorData(nKey);
                }
                else
                {
                    Pj_Data = null;
                }

                if (Pj_Data != null)
                {
                    f_UpdateMonitorData(Pj_Data);

                    // Codes from -190 to -100 inclusive count as a negative acknowledgement, e.g.
                    // -150 sets IsTransportNAK; anything else, e.g. -504, sets IsTransportError.
                    if ((code >= -190) && (code <= -100))
                    {
                        Pj_Data.IsTransportNAK = true;
                    }
                    else
                    {
                        Pj_Data.IsTransportError = true;
                    }
                }
            }

            // Called once for the whole group, after every member has been flagged, rather than
            // once for each key as on completion.
            base.f_ProcessError(result, m_monitorKeyList, command, code, m_groupID);

        }

        /// <summary>
        /// グループIDから宛先IDを算出
        /// </summary>
        /// <returns>モニタ側の宛先ID</returns>
        protected override byte f_GetDestID()
        {
            // Stays 0 when no entry in GROUP_ID_LIST matches.
            byte destID = 0;
            CProjectorData.GROUP_ID_INFO[] danGroupIDElement = CProjectorData.GROUP_ID_LIST;
            int nGroupIDElement;
            int nrow = 0;
            int nGroupIDLength = danGroupIDElement.Length;
            // Entries are checked in table order and the first match wins, so the order of
            // GROUP_ID_LIST decides the result when several entries match.
            while (nrow < nGroupIDLength)
            {
                nGroupIDElement = danGroupIDElement[nrow].Val;
                // Matches when every bit of the entry's Val is also set in the group ID; e.g.
                // group ID 0x05 matches an entry with Val 0x04 because 0x05 & 0x04 == 0x04.
                if ((m_groupID & nGroupIDElement) == nGroupIDElement)
                {
                    destID = (byte)danGroupIDElement[nrow].DestID;
                    break;
                }
                nrow++;
            }
            return destID;
        }

        /// <summary>
        /// レイアウト補正値の設定
        /// </summary>
        /// <param name="cmd">レイアウト補正スレッドコマンド</param>
        /// <returns>実行結果</returns>
        public override int f_SetPositionProcForLayoutFix(CThreadCommandSetLayoutFix cmd)
        {
            // Returns 0 when there are no usable members, the last send result in normal mode, or
            // a tolerated negative code in schedule mode.
            CThreadCommandSetGain gainCommand;
            CProjectorDataThread nowProjectorData;
            int nres;
            int iresult = 0;

            try
            {
                // Each member gets its own absolute position command, sent one after another on
                // this thread.
                foreach (int key in m_monitorKeyList)
                {
                    if (GetProjectorData != null)
                    {
                        nowProjectorData = GetProjectorData(key);
                    }
                    else
                    {
                        nowProjectorData = null;
                    }
                    if (nowProjectorData == null)
                    {
                        continue;
                    }

                    //コマンド作成と送信
                    gainCommand = new CThreadCommandSetGain();

                    // Position gain, set as an absolute value so each projector moves to the exact
                    // target rather than by an offset.
                    gainCommand.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_POSITION;    //画像位置調整
                    //サブ番号は不定値
                    gainCommand.SubNumber = 0;

                    gainCommand.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;    //絶対値
                    //指定値を代入
                    gainCommand.Value = Int16.Parse(cmd.TargetPosList[key].ToString());

                    //コマンド毎に送信先IDを変更する
                    m_MonitorID = nowProjectorData.MonitorID;

                    // In normal mode any negative result stops the loop at once; in schedule mode
                    // some codes are only recorded.
                    if (cmd.Command != CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule)
                    {
                        //レイアウト補正のスケジュールでない場合
                        nres = this._SetPositionProc(false, gainCommand);
                        if (nres < 0)
                        {
                            // The error is reported against every member key, not only the
                            // projector whose send failed, and the remaining members are not sent
                            // a command.
                            this.f_ProcessError(this.f_CreateResultString(cmd, m_Transport.LastError), m_monitorKeyList,
                                                cmd, nres, m_groupID);

                            return nres;
                        }
                        // Only in normal mode is iresult overwritten by each successful result, so
                        // the last member's result is returned.
                        iresult = nres;
                    }
                    else
                    {
                        //レイアウト補正のスケジュールの場合
                        nres = _SetPositionProc(false, gainCommand);
                        if (nres < 0)
                        {
                            // Records the code so a tolerated failure still shows in the return
                            // value; later successes in schedule mode do not reset it.
                            iresult = nres;
                            // -504 and -501 let the loop go on to the next member; any other
                            // negative code is reported for the whole group and returned.
                            if (nres != -504
                                && nres != -501)
                            {
                                //EEブロックの損傷ではない場合
                                f_ProcessError(this.f_CreateResultString(cmd, m_Transport.LastError), m_monitorKeyList,
                                                cmd, nres, m_groupID);
                                return nres;
                            }
                        }
                    }

                    // Also reached after a tolerated -504 or -501, so the member's stored position
                    // is set to the target even then.
                    nowProjectorData.PositionCurrent = gainCommand.Value;
                }
            }
            finally
            {
                // Runs on every exit (normal end, early return, or exception) so later group
                // commands go to the group destination again.
                f_SetDestID();
            }

            return iresult;
        }

        #region プライベートメソッド
        /// <summary>前回値など更新処理</summary>
        /// <param name="data">プロジェクタ情報</param>
        private void f_UpdateMonitorData(CProjectorDataThread data)
        {

            //
            //前回値などを更新した後、
            //プロジェクタ情報にスレッドに存在する最新情報を反映する
            //

            if (data != null)
            {
                //接続ステータスを更新
                if (ConnectionStatus != CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION)
                {
                    // A member receives the thread's status as-is unless the thread is still
                    // unconnected.
                    data.ConnectionStatus = ConnectionStatus;
                }
                else
                {
                    //エラー発生時点でスレッドが未設定の場合、
                    //接続失敗として扱う
                    data.ConnectionStatus = CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED;
                }

                //前回値の更新
                if (m_LastFanControl != CGroupIDDataThread.NOSET_VALUE)
                {
                    // Each remembered value is copied only once it has left NOSET_VALUE, so a
                    // value the group never received does not overwrite the member's own.
                    data.FanControl = m_LastFanControl;
				}

                if (m_LastRunningState != CGroupIDDataThread.NOSET_VALUE)     
				{
                    data.LastRunningState = m_LastRunningState;
                }
                if (m_LastInputSignal != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.InputSignal = m_LastInputSignal;
                }
                if (m_LastSoundSignal != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.SoundSignal = m_LastSoundSignal;
                }
                if (m_LastSoundMuteState != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.SoundMuteState = m_LastSoundMuteState;
                }
                if (m_LastOSDMuteState != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.OSDMuteState = m_LastOSDMuteState;
                }
                if (m_LastPictureMode != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.PictureMode = m_LastPictureMode;
                }
                if (m_LastSize != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.Size = m_LastSize;
                }

                // The current values follow the same rule as the remembered values above.
                if (EnableCurrent != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.EnableCurrent = EnableCurrent;
                }
                if (TileCompCurrent != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.TileCompCurrent = TileCompCurrent;
                }
                if (HPartitionNumberCurrent != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.HPartitionNumberCurrent = HPartitionNumberCurrent;
                }
                if (VPartitionNumberCurrent != CGroupIDDataThread.NOSET_VALUE)
                {
                    data.VPartitionNumberCurrent = VPartitionNumberCurrent;
                }
            }
        }
        
        /// <summary>
        /// グループID用宛先ID設定処理
        /// </summary>
        private void f_SetDestID()
        {
            // Dest ID plus 100 gives the monitor ID, e.g. a dest ID of 3 gives monitor ID 103, the
            // same formula the constructor uses.
            m_MonitorID = (Byte)f_GetDestID() + 100;
        }

        #endregion
    }
}
