/*
 * Turns the state this projector object has cached into strings, icon index strings and an icon
 * data object for the main window's list view and icons. That state includes connection status,
 * error and lamp or filter life counters, the current profile and the last polled signal values.
 * Most string getters return "---" unless three tests pass: a profile flag enables the item, the
 * connection status is neither CS_UNCONNECTION nor CS_CONNECTFAILED, and, for signal items, the
 * running state is 1. The lamp, lamp 2 and filter life checks feed f_GetPJErrorIconString, while
 * f_SetMultiMonitorMutex and f_ReleaseMultiMonitorMutex form a pair around one named Mutex, with
 * m_isLocked recording whether a release is owed. The file also declares the status, offline and
 * list column enums, the delegate signatures for send, receive, completion, error and progress
 * notifications, and Dispose, which funnels into f_Finalize.
 */
using PelviNex;
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Diagnostics;

namespace PJData {
    public partial class CProjectorDataThread : CProjectorData, IDisposable {
        /// <summary>
        /// 通信接続状態
        /// </summary>
        public enum CONNECTION_STATUS {
            /// <summary>
            /// Every connection test in this file treats only CS_UNCONNECTION and CS_CONNECTFAILED
            /// as not connected; CS_CONNECTING, CS_CONNECTCANCELED, CS_DISCONNECTED and CS_DELETED
            /// pass those tests just like CS_CONNECTED, so a new status must be checked against
            /// each of those conditions.
            /// </summary>
            CS_DELETED = 6,
            CS_DISCONNECTED = 5,
            CS_CONNECTED = 4,
            CS_CONNECTCANCELED = 3,
            CS_CONNECTFAILED = 2,
            CS_CONNECTING = 1,
            CS_UNCONNECTION = 0,
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public enum ErrorCode {
            OUTOFMEMORY = -1,
        }

        /// <summary>
        /// リストビューの状態アイコンのインデックスに使用する文字列を生成します
        /// </summary>
        /// <returns>リストビューの状態アイコンのインデックスに使用する文字列</returns>
        public string f_GetPJErrorIconString() {
            // Starts as null and stays null when the switch falls to default, so CS_DELETED, which
            // no case lists, returns null rather than "0".
            string strReturn = null;

            // プロジェクターエラー
            if (m_lngErrorSts != 0) {
                strReturn = "4";

            } else {
                switch (m_csConnectionStatus) {
                    case CONNECTION_STATUS.CS_UNCONNECTION:
                        strReturn = "0";
                        break;

                    case CONNECTION_STATUS.CS_CONNECTING:
                    case CONNECTION_STATUS.CS_CONNECTFAILED:
                    case CONNECTION_STATUS.CS_CONNECTCANCELED:
                    case CONNECTION_STATUS.CS_CONNECTED:
                    case CONNECTION_STATUS.CS_DISCONNECTED:
                        // プロジェクターエラー
                        if (f_IsRemainingLampTimeError()) {
                            strReturn = "4";

                        } else if (f_IsRemainingLamp2TimeError()) {
                            strReturn = "4";

                        } else if (f_IsRemainingFilterUsageError()) {
                            strReturn = "4";

                        } else {
                            strReturn = "0";
                        }
                        break;

                    default:
                        break;
                }
            }

            return strReturn;
        }

        /// <summary>
        /// リストビューの状態アイコンのインデックスに使用する文字列を生成します
        /// </summary>
        /// <returns>リストビューの状態アイコンのインデックスに使用する文字列</returns>
        public string f_GetCommErrorIconString() {
            string strReturn;

            // 接続エラー
            if (m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) {
                strReturn = "3";

            } else {
                strReturn = "0";
            }

            return strReturn;
        }
        
        /// <summary>
        /// ListView（メインウィンドウ） のグループ名表示用データを生成して返す
        /// </summary>
        /// <returns>グループ名表示用データ</returns>
        public string f_GetGroupString() {
            string strReturn = "";

            // サイズ
            if (m_GroupList.Count > 0) {
                // リストを走査し、宣言文字列を追加
                foreach (string Temp in m_GroupList.Values) {
                    // The separator is only added once something has been appended, so an empty
                    // first value leaves the result empty and the next value is added with no line
                    // break before it.
                    if (strReturn.Length > 0) {
                        strReturn += "\r\n" + Temp;
                    } else {
                        strReturn += Temp;
                    }
                }
            }

            return strReturn;
        }

        /// <summary>
        /// f_IsRemainingLampTimeError
        /// ランプの寿命を確認します。
        /// </summary>
        /// <returns>
        /// ランプの寿命ならば、trueを返します。
        /// それ以外はfalseを返します。
        /// </returns>
        public bool f_IsRemainingLampTimeError() {
            bool blnReturn = false;

            // 「未接続」か「接続失敗」、「ランプ種類エラー」ならば
            if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
                (m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
                (m_bytDspLampType == 9)) {

                // 処理を抜ける。
                return blnReturn;
            }

            // 残り寿命がランプ時間の時
            if (m_bytDspLampType == 0) {
                if (m_lngLampRemainTime <= 0) {
                    blnReturn = true;
                }

            } else {
                if (m_lngLampRemainPercent <= 0) {
                    blnReturn = true;
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// f_IsRemainingLamp2TimeError
        /// ランプ2の寿命を確認します。
        /// </summary>
        /// <returns>
        /// ランプ2の寿命ならば、trueを返します。
        /// それ以外はfalseを返します。
        /// </returns>
        public bool f_IsRemainingLamp2TimeError() {
            bool blnReturn = false;

            // 「未接続」か「接続失敗」、「ランプ種類エラー」ならば
            if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
                (m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
                (m_bytDspLamp2Type == 9)) {

                // 処理を抜ける。
                return blnReturn;
            }

            // 残り寿命がランプ時間の時
            if (m_bytDspLamp2Type == 0) {
                if (m_lngLamp2RemainTime <= 0) {
                    blnReturn = true;
                }

            } else {
                if (m_lngLamp2RemainPercent <= 0) {
                    blnReturn = true;
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// f_IsRemainingFilterUsageError
        /// フィルター交換時間を確認します。
        /// </summary>
        /// <returns>
        /// フィルター交換時間ならば、trueを返します。
        /// それ以外はfalseを返します。
        /// </returns>
        public bool f_IsRemainingFilterUsageError() {
            bool blnReturn = false;
            // The warning time is copied into a local before the early exit, and only that copy is
            // compared below.
            int  warn_time = m_lngFilterWarnTime;

            // 「未接続」か「接続失敗」、「フィルター種別エラー」ならば
            if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
                (m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
                (m_bytDspFilterType == 9)) {

                // 処理を抜ける
                return blnReturn;
            }

            // A warning time of zero or less disables the check and returns false; otherwise the
            // filter is due once usage reaches the warning time. Example: warn time 10000 with
            // usage 10000 gives 0 and true, and usage 9999 gives 1 and false.
            if (warn_time > 0) {
                if ((warn_time - m_lngFilterUsage) <= 0) {	    // 残寿命が０
                    blnReturn = true;
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// サウンド端子の文字列を生成します
        /// </summary>
        /// <returns>サウンド端子の文字列</returns>
        public string f_GetSoundTerminalString() {
            // 初期化
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqSoundSelectEnabled == true) ) {
                // IDが取れている
                if (m_blnProjectorIDValidate) {
                    // 通信状態
                    if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                        (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) &&
                        (m_LastRunningState == 1) ) {
                        // Returns the first terminal whose Number equals m_LastSoundSignal; if
                        // none matches, the "---" default is kept. Reaching this loop also needs a
                        // validated projector ID, which the other signal getters do not test.
                        foreach (CInputTerminal Temp in m_CurrentProfile.SoundTerminals.Terminals) {
                            if (Temp.Number == m_LastSoundSignal) {
                                // 端子表示
                                STRING = Temp.Name;
                                break;
                            }
                        }
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// モニターIDの文字列を生成します
        /// </summary>
        /// <returns>モニターIDの文字列</returns>
        public string f_GetMonitorIDString() {
            string STRING;

            int MONITOR_ID = m_MonitorID;
            // A monitor ID of 0 maps to the localized "DeviceStrMonitorIDAll" text and every other
            // value prints as a decimal number; f_CreateIconData repeats this same mapping.
            if (MONITOR_ID == 0) {
                STRING = m_Resources.GetString("DeviceStrMonitorIDAll");

            } else {
                STRING = MONITOR_ID.ToString();
            }

            return STRING;
        }

        /// <summary>
        /// 水平周波数の文字列を生成します
        /// </summary>
        /// <returns>水平周波数の文字列</returns>
        public string f_GetFrequencyHString() {
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqHFrequencyEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) &&
                    (m_LastRunningState == 1) ) {

                    // 水平周波数（kHz）[100倍値]
                    double DATA = (double)m_LastFrequencyH * 0.01;
                    // The raw value is stored at 100 times its size. Example: 3150 becomes 31.5
                    // and prints "31.5kHz", while any raw value under 1000, including 0, leaves
                    // "---". string.Format uses the current culture, so the decimal separator
                    // follows the user's locale.
                    if (DATA >= 10) {
                        // 文字列変換
                        STRING = string.Format("{0}kHz", DATA);
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// 垂直周波数の文字列を生成します
        /// </summary>
        /// <returns>垂直周波数の文字列</returns>
        public string f_GetFrequencyVString() {
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqVFrequencyEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) &&
                    (m_LastRunningState == 1) ) {
                    // 垂直周波数（Hz）[100倍値]
                    double DATA = (double)m_LastFrequencyV * 0.01;
                    // Same scaling as the horizontal frequency: a raw 6000 becomes 60 and prints
                    // "60Hz", and a raw value under 1000 leaves "---".
                    if (DATA >= 10) {
                        // 文字列変換
                        STRING = string.Format("{0}Hz", DATA);
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// 同期検出極性の文字列を生成します
        /// </summary>
        /// <returns>同期検出極性の文字列</returns>
        public string f_GetSyncPolarityString() {
            string strVer;
            string strHor;

            // 初期化
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqSyncPolarityEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) &&
                    (m_LastRunningState == 1) ) {
                    // 極性
                    int DATA = m_LastSyncPolarity;
                    // Bit value 2 sets the horizontal sign and bit value 1 the vertical sign, with
                    // a set bit shown as "+"; higher bits are ignored. Example: 2 gives "H:(+)
                    // V:(-)" and 3 gives "H:(+) V:(+)". The output lists H first even though V is
                    // worked out first.
                    int CHECK = DATA & 2;
                    if ((DATA & 1) != 0) {
                        strVer = "+";
                    } else {
                        strVer = "-";
                    }
                    if (CHECK != 0) {
                        strHor = "+";
                    } else {
                        strHor = "-";
                    }

                    // 文字列変換
                    STRING = String.Format("" +
                        "H:({0}) " +
                        "V:({1})",
                        strHor, strVer);
                }
            }

            return STRING;
        }

        /// <summary>
        /// ランプ・映送時間の文字列を生成します
        /// </summary>
        /// <returns>ランプ・映送時間の文字列</returns>
        public string f_GetHoursRunningTotalString() {
            // 初期化
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqTotalTimeEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED)) {
                    // 総投影時間
                    int DATA = m_lngHoursRunningTotal;
                    // This getter has no running state test, so the value is also shown while in
                    // standby. A raw 0 leaves "---", and any other value is halved with integer
                    // division, for example 2501 gives "1250".
                    if (DATA != 0) {
                        // 文字列変換
                        STRING = string.Format("{0}", DATA / 2);
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// 点灯時間の文字列を生成します
        /// </summary>
        /// <returns>点灯時間の文字列</returns>
        public string f_GetHoursRunningOnTimeString() {
            // 初期化
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqOnTimeEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED)) {
                    // 投影時間
                    int DATA = m_lngHoursRunningOnTime;
                    // Same rules as the total time above: no running state test, 0 shows "---",
                    // and other values are halved with integer division.
                    if (DATA != 0) {
                        // 文字列変換
                        STRING = string.Format("{0}", DATA / 2);
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// 機器シリアルNoの文字列を生成します
        /// </summary>
        /// <returns>機器シリアルNoの文字列</returns>
        public string f_GetSerialNumberString() {
            // Null or empty serial text leaves "---"; any other text is passed through as it was
            // received.
            string STRING = "---";

            // プロファイル情報取得中
            if ( (m_CurrentProfile != null) &&
                 (m_CurrentProfile.ReqSerialNumberEnabled == true) ) {
                // 通信状態
                if ((m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
                    (m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED)) {
                    // 機器シリアルNo
                    if (!String.IsNullOrEmpty(m_strSerialNumber)) {
                        // 取得できた文字列を設定
                        STRING = m_strSerialNumber;
                    }
                }
            }

            return STRING;
        }

        /// <summary>
        /// f_ConvertErrorStringToCode
        /// 「本体エラー」を数値に変換する
        /// </summary>
        /// <param name="strError">エラー表示</param>
        /// <returns>
        /// 数値に変換したエラー文字列
        /// </returns>
        public int f_ConvertErrorStringToCode(string strError) {
            // Compares against localized resource strings, so the match follows the current UI
            // language. Each test is a separate if, so if two resources held the same text, the
            // later code would win; text that matches none returns 0.
            int intError = 0;
            // バイト型は、数値比較できないためintに変更
            // エラー変換
            if (strError == m_Resources.GetString("RemarkErrorMessagePower")) {
                intError = 0x70;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageFan")) {
                intError = 0x80;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageInverter")) {
                intError = 0x90;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageBacklightError")) {
                intError = 0x91;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageTemperature")) {
                intError = 0xA0;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageNoSignal")) {
                intError = 0xB0;
            }
            if (strError == m_Resources.GetString("RemarkErrorMessageOptionBoardError")) {
                intError = 0xC0;
            }

            return intError;
        }

        /// <summary>
        /// f_IsPdError
        /// PD中に何らかのエラーが通知されているかを判定
        /// </summary>
        /// <returns>
        /// true：エラーあり
        /// false：無し
        /// </returns>
        public bool f_IsPdError() {
            //「未接続」か「接続失敗」であれば
            // 戻り値の初期化処理追加
            bool fRet = false;
            // Not connected returns false whatever m_CurrentErrorList holds, because the list may
            // keep entries from an earlier session.
            if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
                (m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED)){
                return fRet;
            }

            // エラーが登録されているか
            if (m_CurrentErrorList.Count != 0) {
                // Returns true at the first nonzero entry; a list that is empty or holds only
                // zeros gives false.
                foreach (int OneError in m_CurrentErrorList) {
                    if (OneError != 0) {
                        return true;
                    }
                }
            }

            return fRet;
        }

        /// <summary>
        /// offlineモードの設定
        /// </summary>
        public void f_SetOfflineMode(bool blnOfflineModeEnable) {
            //　offline -> on line に戻す
            if (m_intOfflineMode != OFFLINE_MODE.OM_ONLINE) {
                // Only acts when the mode is not OM_ONLINE, so calling this while online changes
                // nothing. From OM_OFFLINE or OM_ONLINE_CHANGING, true sets OM_OFFLINE and false
                // sets OM_ONLINE_CHANGING, leaving the final step to OM_ONLINE to other code.
                if (blnOfflineModeEnable) {
                    m_intOfflineMode = OFFLINE_MODE.OM_OFFLINE;
                } else {
                    m_intOfflineMode = OFFLINE_MODE.OM_ONLINE_CHANGING;
                }
            }
        }

        /// <summary>
        /// 表示用カスタム名と内部カスタム名を交換するかの判定
        /// </summary>
        public bool f_NeedExchangeComponentTerminal() {
            bool blnReturn = false;

            // With no profile the result is false. Otherwise it is true only for model PJ_MODEL_PA
            // when either the type is PJ_TYPE_EXT with year PJ_YEAR_07, or the type is PJ_TYPE_EXT
            // or PJ_TYPE_NORMAL with year PJ_YEAR_13 or PJ_YEAR_16.
            if (m_CurrentProfile != null) {
                CProfile profile = m_CurrentProfile;

                // プロファイルが設定されていれば
                if (profile.Model == (int)DProjectorIndexNo.PJ_MODEL_PA){				// Projector Model = PA
                        // 2007年モデル  dual4k/QuadHD/Dual3K
                        // 2010年モデル  dual4k/QuadHD/Dual3K/HDMI1.4a/OptionHDMI1.4
                        // 2011年モデル  HDMI1.4a/OptionHDMI1.4/PJLinkClass2/standard3D
                        // 2013年モデル  HDMIexpansion/3Dformat2HD
                        if (profile.Type == (int)DProjectorTypeNo.PJ_TYPE_EXT &&	// Projector Type = External Control I/F
                        profile.Year == (int)DProjectorYearNo.PJ_YEAR_07){		// Projector Year = 2007
                            // PJA 2007年対応
                        blnReturn = true;

                    } else if ((profile.Type == (int)DProjectorTypeNo.PJ_TYPE_EXT ||	// Projector Type = External Control I/F
                                profile.Type == (int)DProjectorTypeNo.PJ_TYPE_NORMAL) // Projector Type = Normal
                        &&	(profile.Year == (int)DProjectorYearNo.PJ_YEAR_13 ||			// Projector Year = 2013
                             profile.Year == (int)DProjectorYearNo.PJ_YEAR_16)){		// Projector Year = 2016
                            // 表示用カスタム名と内部カスタム名を交換（交換しないと拡張子が間違ってしまう）
                        blnReturn = true;
                    }
                }
            }

            return blnReturn;
        }

        /// <summary>
        /// 監視用Mutex設定
        /// </summary>
        public void f_SetMultiMonitorMutex() {
            string lock_str = m_SettingName;
            Trace.WriteLine("ID "+m_MonitorID+"/"+lock_str+" wait start");
            try{
                string m_name = f_GetMultiMonitorMutexString();
                // Each call builds a new named Mutex that it does not own at first and stores it
                // in m_pjMutex, so a second call without a release overwrites the earlier object.
                // A named Mutex is shared by every process on the machine that opens the same
                // name, so the lock spans processes, not just threads.
                Mutex id = new Mutex(false, m_name);
                m_pjMutex = id;

                // Mutex解除待ち
                m_pjMutex.WaitOne(Timeout.Infinite, false);

                // ロック設定済み
                m_isLocked = true;
                
                lock_str = m_SettingName;
                Trace.WriteLine("ID " + m_MonitorID + "/" + lock_str + " wait end");
            }catch (Exception er) {
                lock_str = m_SettingName;
                Trace.WriteLine("ID " + m_MonitorID + "/" + lock_str + " wait error");
                Trace.WriteLine(er.Message);
            }
        }

        /// <summary>
        /// 監視用Mutex解除
        /// </summary>
        public void f_ReleaseMultiMonitorMutex() {
            // ロックされているなら
            if (m_isLocked) {
                try{
                    if (m_pjMutex != null) {
                        // ReleaseMutex throws ApplicationException when the calling thread does
                        // not own the Mutex; that case is caught here and only logged.
                        m_pjMutex.ReleaseMutex();
                    }
                    Trace.WriteLine("ID " + m_MonitorID + "/" + m_SettingName + " wait clear");

                } catch (Exception er) {
                    Trace.WriteLine("ID " + m_MonitorID + "/" + m_SettingName + " wait clear error");
                    Trace.WriteLine(er.Message);
                }
                // m_pjMutex and m_isLocked are cleared even when ReleaseMutex threw, so a failed
                // release is not tried again by a later call.
                m_pjMutex = null;

                // ロック解除済み
                m_isLocked = false;
            } else {
                // Calling release without a prior successful lock only writes a trace line, so
                // extra release calls do nothing else.
                Trace.WriteLine("ID " + m_MonitorID + "/" + m_SettingName + " no wait clear");
            }
        }

        /// <summary>
        /// 監視用Mutex名取得
        /// </summary>
        public string f_GetMultiMonitorMutexString() {
            string mutex_str;
            // Only DeviceType.LAN_DEV adds the number to the name, for example name "A" with number
            // "3" gives "A:3". Other types lock on the bare name, so entries that differ only by
            // number share one lock.
            if (m_ConnectType == DeviceType.LAN_DEV) {
                string num_str = m_ConnectNumber;
                mutex_str = m_ConnectName + ":"+ num_str;
            } else {
                mutex_str = m_ConnectName;
            }
            return mutex_str;
        }

        /// <summary>
        /// レイアウト調整補正実行コマンド
        /// </summary>
        public virtual int f_SetPositionProcForLayoutFix(CThreadCommandSetLayoutFix cmd) {
            int intReturn;

            // SetGainコマンドを作成
            CThreadCommandSetGain setGainCommand = new CThreadCommandSetGain();
            // Wraps the layout target as an absolute position gain command with SubNumber 0, so
            // the existing position path does the sending.
            setGainCommand.GainID = CThreadCommandBase.GAIN_DETAIL_NO.GDN_POSITION;
            setGainCommand.SubNumber = 0;
            setGainCommand.Mode = CThreadCommandBase.GAIN_ADJUST_MODE.GAM_ABSOLUTE;
            // The target is looked up by m_DataID and parsed from its text. Text that is not a
            // whole number in the Int16 range, for example "40000", makes Int16.Parse throw out of
            // this method before anything is sent.
            setGainCommand.Value = Int16.Parse(cmd.TargetPosList[m_DataID].ToString());

            // スケジュール以外
            if (cmd.Command != CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule) {
                // この処理で返す戻り値でエラー処理の分岐をしていない
                // _SetPositionProcはログ他さらっとしか処理してないのでthreadcalledをfalseにしてみる
                intReturn = _SetPositionProc(false, setGainCommand);

                // エラーの場合
                if (intReturn < 0) {
                    // In the non-schedule path any negative result is reported through the
                    // list-based f_ProcessError overload with a single-item list, and the method
                    // returns before PositionCurrent is touched.
                    string errorMessage;
                    int dataID = m_DataID;
                    errorMessage = f_CreateResultString(cmd as CThreadCommandBase, m_Transport.LastError);
                    List<int> dataIDList = new List<int>();
                    dataIDList.Add(dataID);
                    f_ProcessError(errorMessage, dataIDList, cmd, intReturn, 0);
                    return intReturn;
                }
            } else {
                // この処理で返す戻り値でエラー処理の分岐をしていない
                // _SetPositionProcはログ他さらっとしか処理してないのでthreadcalledをfalseにしてみる
                // エラーNGの戻り値を抑止
                intReturn = _SetPositionProc(false, setGainCommand);
                // In the schedule path, results of -504 and -501 are not reported and fall
                // through, so PositionCurrent is still set to the new value and that negative code
                // is returned. Any other negative code is reported through the single-ID overload
                // and returns early.
                if (intReturn < 0) {
                    if (intReturn != -504 && intReturn != -501) {
                        f_ProcessError(f_CreateResultString(cmd as CThreadCommandBase, m_Transport.LastError), m_DataID, cmd as CThreadCommandBase, intReturn);
                        return intReturn;
                    }
                }
            }

            // 現在値のPosition情報を新しい値に更新
            PositionCurrent = setGainCommand.Value;

            return intReturn;
        }

        /// <summary>
        /// フォーム用アイコン情報のデータを生成
        /// </summary>
        /// <returns>フォーム用アイコン情報のデータ</returns>
        public CIconDispData f_CreateIconData() {
            // A new object is built on every call, and values the branches below skip keep
            // whatever CIconDispData sets by default.
            CIconDispData objIconDispData = new CIconDispData();

            // ダミーフラグ
            objIconDispData.IsDummy = false;

            if (m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION &&
                m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) {
                objIconDispData.IsConnected = true;
            } else {
                objIconDispData.IsConnected = false;
            }

            // Standby is only flagged when connected and the running state is not 1, so IsStandby
            // true always comes with IsConnected true.
            if (m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION &&
                m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED &&
                m_LastRunningState != 1) {
                objIconDispData.IsStandby = true;
            } else {
                objIconDispData.IsStandby = false;
            }

            // プロファイルが取得できている場合は専用の画像を表示する
            if (m_CurrentProfile != null) {
                // The path starts as the last reported projector name plus ".jpg", but any profile
                // that is not a dummy replaces it with ModelImage. An empty ModelImage therefore
                // sends a real profile into the no-image branch even when a name is known.
                string strImagePath = String.Empty;

                // プロファイルのモデル名から専用画像のパスを取得してみる
                if (!String.IsNullOrEmpty(m_LastProjectorName)) {
                    strImagePath = String.Format("{0}.jpg", m_LastProjectorName);
                }

                // ダミープロファイルでなければ、プロファイルの画像を設定する
                CProfile profile = m_CurrentProfile;
                if (!profile.IsDummyProfile) {
                    // ModelImageの存在確認は、CProfileList生成時に実施済みなので
                    // return true時点で、ファイルは存在しているものとして扱う
                    strImagePath = profile.ModelImage;
                }

                // 画像ファイル名が設定されている場合は、プロジェクターの専用画像を取得する
                if (!String.IsNullOrEmpty(strImagePath)) {
                    // The file is resolved against the folder of the running assembly. Example:
                    // name "X" gives "<assembly folder>\X.jpg".
                    string strFilePath = String.Format("{0}\\{1}",
                                                       Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                                                       strImagePath);

                    // The Bitmap constructor throws for a missing or unreadable file, and the
                    // fallback copies DefaultImage. When DefaultImage is null, Image is left
                    // unset. A Bitmap loaded from a path keeps the file open until the Bitmap is
                    // disposed.
                    try {
                        // 存在しない場合は例外が起きる
                        objIconDispData.Image = new Bitmap(strFilePath);

                    } catch (Exception) {
                        // 画像ファイルがからの時はnoimageを表示する。
                        if (DefaultImage != null) {
                            objIconDispData.Image = new Bitmap(DefaultImage);
                        }
                    }

                } else {
                    // ID認証できているならば
                    if (m_blnProjectorIDValidate) {
                        // プロファイル取得できているがモデルが無い場合はnoimageを表示する。
                        if (DefaultImage != null) {
                            objIconDispData.Image = new Bitmap(DefaultImage);
                        }
                    }
                }

                CProfile profile2 = m_CurrentProfile;
                // The multi-settings flags are copied only when a profile exists; without one they
                // are not set here.
                objIconDispData.ReqMultiSettingsEnabled = profile2.ReqMultiSettingsEnabled;
                objIconDispData.ReqMultiSettingsStandbyEnabled = profile2.ReqMultiSettingsStandbyEnabled;
                objIconDispData.SetMultiSettingsEnabled = profile2.SetMultiSettingsEnabled;
            }

            // モニターIDの文字列を生成
            string strMonitorID;
            int monitorID = m_MonitorID;
            if (monitorID == 0) {
                // モニターIDが全てのときは文言を分ける
                strMonitorID = m_Resources.GetString("DeviceStrMonitorIDAll");

            } else {
                strMonitorID = monitorID.ToString();
            }
            objIconDispData.MonitorID = strMonitorID;

            // Group, partition, position and tile values are copied only while connected, so a
            // disconnected icon carries none of them.
            if (m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION &&
                m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) {
                // 機能制限を実施しないコマンドはここで取得
                objIconDispData.GroupID = GroupIDCurrent;
                objIconDispData.HMonitors = HPartitionNumberCurrent;        // 常に更新対応
                objIconDispData.VMonitors = VPartitionNumberCurrent;        // 常に更新対応
                objIconDispData.Position = PositionCurrent;                 // 常に更新対応
                objIconDispData.TileMatrix = EnableCurrent;                 // 常に更新対応
            }

            // エラー内容のアイコンを設定
            if (m_ViewItem.ImageIndex >= 5) {
                objIconDispData.ErrorIconIndex = m_ViewItem.ImageIndex;
            }

            return objIconDispData;
        }
        #region Delegates

        /// <summary>
        /// ListView（外部に委譲）に表示させる項目の定義
        /// </summary>
        public enum PJStatusViewSubItem {
            /// <summary>
            /// Members take consecutive values from 0, so MAX_SUBITEM equals 21, the number of
            /// members before it; inserting a member shifts every later value.
            /// </summary>
            ERRORICONS = 0,
            SETTINGNAME,
            SETTING,
            MONITORID,
            STATUS,
            INPUTTERMINAL,
            SOUNDTERMINAL,
            MACADDRESS,
            PROJECTORNAME,
            SERIALNUMBER,
            DEVICE,
            PORT,
            MODELNAME,
            SOUNDMUTE,
            OSDMUTE,
            TEMPERATURE1,
            TEMPERATURE2,
            TEMPERATURE3,
            USERCOMMENT,
            LASTUPDATE,
            REMARK,
            MAX_SUBITEM,
        }

        /// <summary>
        /// オフラインモード
        /// </summary>
        public enum OFFLINE_MODE {
            /// <summary>
            /// f_SetOfflineMode only moves between OM_OFFLINE and OM_ONLINE_CHANGING, and it leaves
            /// OM_ONLINE unchanged.
            /// </summary>
            OM_ONLINE = 0,
            OM_OFFLINE,
            OM_ONLINE_CHANGING,
        }

        /// <summary>
        /// The send and receive delegates have identical signatures, so one handler method can be
        /// bound to both.
        /// </summary>
        public delegate void OnSendDelegate(ValueType dtTime, string strTarget, int intDirection, byte[] aryData, int intLength);
        public delegate void OnReceiveDelegate(ValueType dtTime, string strTarget, int intDirection, byte[] aryData, int intLength);
        public delegate void ProcessCompletedDelegate(object result, int dataID, CThreadCommandBase.ThreadCommand cmd);                                       // MainFormで宣言していたものをClassに移動
        /// <summary>
        /// The schedule variants add ScheduleId and ExcDateTime to the plain completion and error
        /// signatures, and the scheduled error form takes a list of data IDs plus the full command
        /// object and a send group ID.
        /// </summary>
        public delegate void ProcessCompletedInScheduleDelegate(object result, int dataID, CThreadCommandBase.ThreadCommand cmd, int ScheduleId, ValueType ExcDateTime); // MainFormで宣言していたものをClassに移動
        public delegate void ProcessErrorDelegate(string result, int dataID, CThreadCommandBase.ThreadCommand cmd, int code);                                   // MainFormで宣言していたものをClassに移動
        public delegate void ProcessErrorInScheduleDelegate(string result, List<int> dataIDList, CThreadCommandBase.ThreadCommand cmd, int ScheduleId, int code, ValueType ExcDateTime, CThreadCommandBase thCmd, int sendGroupID); // MainFormで宣言していたものをClassに移動
        public delegate void UpdateProgressDelegate(int max, int value, int dataID, CThreadCommandBase.ThreadCommand cmd);                                      // MainFormで宣言していたものをClassに移動

        #endregion

        #region CProjectorData Class members

        #region CProjectorData Protected methods

        /// <summary>
        /// プロジェクターとの電文送受信
        /// </summary>
        protected delegate int _CommandProc(bool blProcessError, CThreadCommandBase command);

        #endregion

        #endregion

        #region IDispose

        /// <summary>
        /// オブジェクト解放
        /// </summary>
        protected virtual void Dispose(bool b) {
            // Both branches call f_Finalize, so disposing explicitly and disposing with false run
            // the same cleanup.
            if (b) {
                f_Finalize();

            } else {
                f_Finalize();
            }
        }

        /// <summary>
        /// オブジェクト解放
        /// </summary>
        public void Dispose() {
            // Finalization is suppressed after cleanup so that f_Finalize is not run again by the
            // garbage collector for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
