/*
 * Each method here runs one request-and-reply exchange with a projector for a single setting: hue,
 * color, color temperature, volume, horizontal and vertical partition count, position, or tile
 * compensation (read only). Each method chooses a flag from m_CurrentProfile and passes it to
 * _SendCommand along with a new CPdCommandData built for the matching command ID. When the send
 * returns 0, the method calls AnalyzeData on the reply. Get methods first reset the matching main
 * entry in the shared m_GainCollection, then copy the parsed maximum and current values into it.
 * Set methods take the value from a CThreadCommandSetGain and return only a status. Failures go to
 * f_ProcessError only when blProcessError is true, and the int result is 0 or a negative code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommonLib;
using PelviNex;

namespace PJData
{
    /// <summary>
    /// プロジェクター通信スレッドクラス
    /// </summary>
    public partial class CProjectorDataThread : CProjectorData, IDisposable
    {
        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetHueProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet;                               // 戻り値
            // When the loop below finds the main hue entry, this holds a reference into the shared
            // m_GainCollection. The reply values are written through it, so callers read the
            // result from the collection, not from the return value.
            GAIN_INFO gainInfo = null;
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_HUE, null, m_opOfflineProjector); // プロジェクタが管理する値
            // Stays true when there is no current profile. Otherwise it is replaced by one of the
            // profile's picture-gain request flags before being passed to _SendCommand.
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                // While unconnected or after a failed connection, the plain request flag is used.
                // When connected, or for any other status, the choice depends on
                // m_LastRunningState.
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        blStandby = profile.ReqGainPictureEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        // A running state of exactly 1 selects ReqGainPictureEnabled. Any other
                        // value, 0 for example, selects ReqGainPictureStandbyEnabled.
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqGainPictureStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqGainPictureEnabled;
                        }
                        break;
                }
            }
            // Walks the shared gain list to find the hue entry with sub-category 0. The first such
            // entry stops the loop, and entries with other IDs or sub-categories are passed over.
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                if (gain.ID == GAIN_ID.GID_HUE)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // The stored maximum and current value are cleared before the request is
                        // sent. If the send or the parse fails, the entry stays at 0/0 rather than
                        // keeping an older reading.
                        gain.intMax     = 0;
                        gain.intCurrent = 0;
                        break;
                    }
                }
            }

            // From _SendCommand, a negative result is a failure, a positive result is mapped to 0
            // without parsing, and only 0 leads on to AnalyzeData.
            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            if (iRet < 0)
            {
                // With blProcessError false, nothing is reported and the negative code from
                // _SendCommand is returned as it is.
                if (blProcessError == true)
                {
                    // -501 and -503 are not reported, and only inside this blProcessError branch
                    // are they turned into 0. The caller then sees success while the entry keeps
                    // its zeroed values.
                    if ((iRet != -501) && (iRet != -503))  // タイムアウト、キャンセルは除く
                    {
                        // The code given to f_ProcessError comes from the transport's last error,
                        // not from iRet. When the transport holds no error, -402 is used instead.
                        PjException pjerr = m_Transport.LastError;
                        int iErrCode;
                        if (pjerr != null)
                        {
                            iErrCode = (int)pjerr.Code;
                        }
                        else
                        {
                            iErrCode = -402;
                        }
                        int iDataID = m_DataID;
                        // This uses the list overload of f_ProcessError, with m_DataID as the only
                        // ID and a trailing 0. The method still returns the negative code from
                        // _SendCommand.
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                    }
                    else
                    {
                        iRet = 0;
                    }
                }
            }
            else if (iRet != 0)
            {
                // A positive send result is normalised to 0 and no reply is parsed, so the gain
                // entry keeps the values it was reset to before sending.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                // A reply that AnalyzeData rejects is reported with the MsgRxCommandErrorMessage
                // resource text and code -402.
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned whether or not the error was reported, so callers see the parse
                // failure even when blProcessError is false.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                // Reached only when the send returned 0 and AnalyzeData accepted the reply.
                if (gainInfo != null)
                {
                    // Index 0 of the parsed reply becomes the maximum and index 1 the current
                    // value, each cast to int. For a reply parsed as {100, 50}, the entry ends
                    // with intMax 100 and intCurrent 50.
                    gainInfo.intMax      = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent  = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetHueProc(bool blProcessError, CThreadCommandBase command)
        {
            // Starts at 0, and the _SendCommand result always overwrites it.
            int iRet = 0;  // 戻り値
            // 送信前処理
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // The command must be a CThreadCommandSetGain, because the cast above throws
            // InvalidCastException for any other type. Its Value is sent as the payload of the hue
            // write.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_HUE, CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            // Defaults to true without a profile. With a profile, a write always uses
            // SetGainPictureEnabled, whatever the connection status or running state.
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                blStandby = profile.SetGainPictureEnabled;
            }
            
            iRet = _SendCommand(pc, blStandby, blProcessError, command);                                   // コマンド送信
            // A negative send result is returned unchanged. No f_ProcessError call is made for it
            // here, even when blProcessError is true.
            if (iRet < 0)
            {
            }
            else if (iRet != 0)
            {
                // As with the reads, a positive send result counts as success without any reply
                // parsing.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                // This uses the single-ID overload of f_ProcessError, passing m_DataID directly
                // instead of wrapping it in a list.
                if (blProcessError == true)
                {
                    string strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -402);
                }

                // -402 marks a reply that could not be parsed and is returned whether or not it
                // was reported.
                iRet = -402;   // 返信が不正の為、異常終了
            }
            else
            {
            }

            // On success, this method does not write the new value into m_GainCollection, so the
            // shared entry changes only when a Get method runs.
            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetColorProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet;                               // 戻り値
            // Follows the same steps as _GetHueProc, but uses the color command ID and GID_COLOR
            // for the entry lookup.
            GAIN_INFO gainInfo = null;
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_COLOR, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                // Uses the same picture-gain request flags as the hue read, so the profile enables
                // or disables both reads together.
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        blStandby = profile.ReqGainPictureEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqGainPictureStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqGainPictureEnabled;
                        }
                        break;
                }
            }
            // The entry with ID GID_COLOR and sub-category 0 is the one reset now and filled after
            // a good reply.
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                if (gain.ID == GAIN_ID.GID_COLOR)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // Cleared to 0/0 before sending, so a failed or unparsed read leaves
                        // zeros.
                        gain.intMax     = 0;
                        gain.intCurrent = 0;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    // -501 and -503 become 0 only inside the blProcessError branch. When
                    // blProcessError is false, they reach the caller unchanged.
                    if ((iRet != -501) && (iRet != -503))  // タイムアウト、キャンセルは除く
                    {
                        PjException pjerr = m_Transport.LastError;
                        int iErrCode;
                        if (pjerr != null)
                        {
                            iErrCode = (int)pjerr.Code;
                        }
                        else
                        {
                            iErrCode = -402;
                        }
                        int iDataID = m_DataID;
                        // The message text is built by f_CreateResultString from the command and
                        // the transport's last error. The numeric code comes from that same error,
                        // or -402 if there is none.
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                    }
                    else
                    {
                        iRet = 0;
                    }
                }
            }
            else if (iRet != 0)
            {
                // A positive result skips AnalyzeData and is returned as 0.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned for an unparsable reply whether or not it was reported.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // Each stored value is cast to int from the reply. A reply of {255, 128} would
                    // leave the color entry with a maximum of 255 and a current value of 128.
                    gainInfo.intMax      = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent  = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }
        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetColorProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet = 0;  // 戻り値
            // 送信前処理
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // Writes the color setting with the Value from the CThreadCommandSetGain command. The
            // cast on the line above throws for any other command type.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_COLOR, CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Color writes share SetGainPictureEnabled with the hue and color-temperature
                // writes.
                blStandby = profile.SetGainPictureEnabled;
            }
            
            iRet = _SendCommand(pc, blStandby, blProcessError, command);                                   // コマンド送信
            // Negative send results go back to the caller without being reported here.
            if (iRet < 0)
            {
            }
            else if (iRet != 0)
            {
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    string strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -402);
                }

                // An unparsable reply is reported through the single-ID f_ProcessError overload
                // and returned as -402.
                iRet = -402;   // 返信が不正の為、異常終了
            }
            else
            {
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetColorTempProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet;                               // 戻り値
            // Same structure as the hue and color reads, applied to the color-temperature entry
            // (GID_COLORTEMP).
            GAIN_INFO gainInfo = null;
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_COLORTEMP, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // The color-temperature read is governed by the same picture-gain request
                        // flags as the hue and color reads.
                        blStandby = profile.ReqGainPictureEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        // Any running state other than 1 selects the standby variant of the flag.
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqGainPictureStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqGainPictureEnabled;
                        }
                        break;
                }
            }
            // Only the first GID_COLORTEMP entry with sub-category 0 is reset and later updated.
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                if (gain.ID == GAIN_ID.GID_COLORTEMP)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        gain.intMax     = 0;
                        gain.intCurrent = 0;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    // As in the other two picture reads, -501 and -503 are kept out of
                    // f_ProcessError. Inside this branch they are returned as 0.
                    if ((iRet != -501) && (iRet != -503))  // タイムアウト、キャンセルは除く
                    {
                        PjException pjerr = m_Transport.LastError;
                        int iErrCode;
                        if (pjerr != null)
                        {
                            iErrCode = (int)pjerr.Code;
                        }
                        else
                        {
                            iErrCode = -402;
                        }
                        int iDataID = m_DataID;
                        f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                    }
                    else
                    {
                        iRet = 0;
                    }
                }
            }
            else if (iRet != 0)
            {
                // A positive result counts as success without parsing, and the entry keeps its
                // reset values.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // After a parsed reply, index 0 and index 1 become the entry's maximum and
                    // current value.
                    gainInfo.intMax      = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent  = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }
        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetColorTempProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet = 0;  // 戻り値
            // 送信前処理
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // Sends the color-temperature write with the command's Value, which requires the
            // command to be a CThreadCommandSetGain.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_COLORTEMP, CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Uses the same SetGainPictureEnabled profile flag as the other picture writes.
                blStandby = profile.SetGainPictureEnabled;
            }
            
            iRet = _SendCommand(pc, blStandby, blProcessError, command);                                   // コマンド送信
            // A negative code from _SendCommand is returned without further handling.
            if (iRet < 0)
            {
            }
            else if (iRet != 0)
            {
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    string strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -402);
                }

                // -402 signals an unparsable reply, whether or not the error was reported.
                iRet = -402;   // 返信が不正の為、異常終了
            }
            else
            {
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetVolumeProc(bool blProcessError, CThreadCommandBase command)
        {
            // Will point at the main GID_VOLUME entry once the loop below finds it.
            GAIN_INFO gainInfo = null;
            int iRet;                               // 戻り値
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_VOLUME, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // Volume reads use the profile's volume request flags instead of the
                        // picture ones, so the profile controls them separately.
                        blStandby = profile.ReqGainVolumeEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            // A running state other than 1 selects ReqGainVolumeStandbyEnabled. A
                            // state of 1 selects ReqGainVolumeEnabled.
                            blStandby = profile.ReqGainVolumeStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqGainVolumeEnabled;
                        }
                        break;
                }
            }
            // Finds the volume entry with sub-category 0 and resets it before the request.
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                if (gain.ID == GAIN_ID.GID_VOLUME)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        gain.intMax     = 0;
                        gain.intCurrent = 0;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            // Unlike the three picture reads, no code is exempted here. With blProcessError true,
            // every negative result is reported, and it is always returned negative.
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    // The reported code comes from the transport's last error, with -402 when none
                    // is recorded.
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result is mapped to 0 without parsing a reply.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned for an unparsable reply.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // On a parsed reply, the volume entry takes index 0 as its maximum and index 1
                    // as its current level. For example, {40, 12} gives a maximum of 40 and a
                    // current level of 12.
                    gainInfo.intMax     = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetVolumeProc(bool blProcessError, CThreadCommandBase command)
        {
            int iRet = 0;  // 戻り値
            // 送信前処理
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // Writes the volume with the command's Value. The command must be a
            // CThreadCommandSetGain, or the cast above throws.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_VOLUME, CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Volume writes are gated by SetGainVolumeEnabled instead of the picture write
                // flag.
                blStandby = profile.SetGainVolumeEnabled;
            }
            
            iRet = _SendCommand(pc, blStandby, blProcessError, command);                                   // コマンド送信
            // Negative send results pass straight through to the caller without an f_ProcessError
            // call.
            if (iRet < 0)
            {
            }
            else if (iRet != 0)
            {
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    string strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -402);
                }

                // -402 is returned when AnalyzeData rejects the reply.
                iRet = -402;   // 返信が不正の為、異常終了
            }
            else
            {
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetHPartitionNumberProc(bool blProcessError, CThreadCommandBase command)
        {
            // Will refer to the main GID_HPARTNUM entry when one is found in m_GainCollection.
            GAIN_INFO gainInfo = null;
            int iRet;                               // 戻り値
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_HPARTNUM, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // The multi-screen reads, covering partitions, position and tile
                        // compensation, all choose between ReqMultiSettingsEnabled and
                        // ReqMultiSettingsStandbyEnabled.
                        blStandby = profile.ReqMultiSettingsEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqMultiSettingsStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqMultiSettingsEnabled;
                        }
                        break;
                }
            }
            // Finds the main horizontal partition entry and presets it before sending.
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                if (gain.ID == GAIN_ID.GID_HPARTNUM)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // Preset to 1 rather than 0, so a failed or unparsed read leaves both the
                        // maximum and the current count at 1.
                        gain.intMax     = 1;
                        gain.intCurrent = 1;
                        break;
                    }
                }
            }

            // No -501/-503 exemption applies here. Any negative result is reported when
            // blProcessError is true.
            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);

                }
           }
            else if (iRet != 0)
            {
                // A positive result is treated as success, and the entry stays at its preset 1/1.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned for a reply AnalyzeData cannot accept.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // A parsed reply of {4, 2} leaves the entry with a maximum of 4 and a current
                    // partition count of 2.
                    gainInfo.intMax     = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetHPartitionNumberProc(bool blProcessError, CThreadCommandBase command)
        {
            // Unlike the other write methods, this one reports send failures itself and uses -504
            // as its failure code.
            int iRet;    // 戻り値
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // The command's Value is cast to Int32 before being passed, which the picture and
            // volume writes do not do.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_HPARTNUM, (Int32)CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Horizontal partition writes are gated by the profile's SetMultiSettingsEnabled
                // flag.
                blStandby = profile.SetMultiSettingsEnabled;
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);
            if (iRet < 0)
            {
                // A -402 from the send is returned as -504. Any other negative code is returned
                // unchanged.
                if (iRet == -402)
                {
                    iRet = -504;
                }
                if (blProcessError == true)
                {
                    // The code reported to f_ProcessError still comes from the transport, or is
                    // -402 when none is recorded. The reported code can therefore differ from the
                    // returned -504.
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result counts as success without parsing.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                // An unparsable reply also yields -504. Because it is set before the
                // blProcessError check, the caller gets it whether or not it is reported.
                iRet = -504;
                if (blProcessError == true)
                {
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    // The single-ID overload is used here, passing -504 as the code instead of the
                    // -402 used by the picture and volume writes.
                    f_ProcessError(strMessage, m_DataID, command, -504);
                }
            }
            else
            {
            }

            // Returns 0 on success or a negative code. The new count is not written into
            // m_GainCollection by this method.
            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetVPartitionNumberProc(bool blProcessError, CThreadCommandBase command)
        {
            // Same steps as the horizontal partition read, applied to the GID_VPARTNUM entry.
            GAIN_INFO gainInfo = null;
            int iRet;                               // 戻り値
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_VPARTNUM, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // Governed by the same multi-setting request flags as the horizontal
                        // count, position and tile compensation reads.
                        blStandby = profile.ReqMultiSettingsEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqMultiSettingsStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqMultiSettingsEnabled;
                        }
                        break;
                }
            }
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                // Only the first vertical partition entry with sub-category 0 is preset and later
                // updated.
                if (gain.ID == GAIN_ID.GID_VPARTNUM)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // Preset to 1/1 before sending, so a failed read leaves a single partition
                        // recorded.
                        gain.intMax     = 1;
                        gain.intCurrent = 1;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            // Every negative send result is reported when blProcessError is true, with no exempted
            // codes.
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    // The transport error supplies both the message, through f_CreateResultString,
                    // and the numeric code.
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive result skips parsing and returns 0.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned for an unparsable reply.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // Index 0 becomes the maximum vertical count and index 1 the current count. A
                    // reply of {3, 1} leaves 3 and 1.
                    gainInfo.intMax     = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetVPartitionNumberProc(bool blProcessError, CThreadCommandBase command)
        {
            // Mirrors _SetHPartitionNumberProc for the vertical count, including the -504 failure
            // code.
            int iRet;    // 戻り値
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // Sends the command's Value cast to Int32 as the vertical partition count.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_VPARTNUM, (Int32)CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Gated by SetMultiSettingsEnabled, like every multi-setting write here.
                blStandby = profile.SetMultiSettingsEnabled;
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);
            if (iRet < 0)
            {
                // -402 from the send becomes -504, while other negative codes keep their value.
                if (iRet == -402)
                {
                    iRet = -504;
                }
                if (blProcessError == true)
                {
                    // The transport's error code, or -402 if there is none, is what f_ProcessError
                    // receives, independent of the remapped iRet.
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result is normalised to 0.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                // -504 is set before the report check, so it is returned even when blProcessError
                // is false.
                iRet = -504;
                if (blProcessError == true)
                {
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -504);
                }
            }
            else
            {
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetPositionProc(bool blProcessError, CThreadCommandBase command)
        {
            // Same flow as the partition reads, applied to the GID_POSITION entry.
            GAIN_INFO gainInfo = null;
            int iRet;                               // 戻り値
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_POSITION, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // Position reads follow the multi-setting request flags, with the standby
                        // variant chosen when m_LastRunningState is not 1.
                        blStandby = profile.ReqMultiSettingsEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqMultiSettingsStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqMultiSettingsEnabled;
                        }
                        break;
                }
            }
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                // Only the first GID_POSITION entry with sub-category 0 is touched.
                if (gain.ID == GAIN_ID.GID_POSITION)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // Preset to 1/1 before sending, matching the partition reads rather than
                        // the 0/0 used by the picture, volume and tile compensation reads.
                        gain.intMax     = 1;
                        gain.intCurrent = 1;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            // Any negative send result is reported when blProcessError is true and returned
            // negative in every case.
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result counts as success without a reply parse, and the entry
                // keeps its 1/1 preset.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int iDataID = m_DataID;
                    string strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 marks a rejected reply.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // A parsed reply of {6, 4} stores a maximum of 6 and a current position of 4.
                    gainInfo.intMax     = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent = (int)pc.rcvDataList[1];
                }
            }

            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _SetPositionProc(bool blProcessError, CThreadCommandBase command)
        {
            // Writes the position with the same status handling as the two partition writes,
            // including -504 for failures.
            int iRet;    // 戻り値
            CThreadCommandSetGain  CommandSetGain = (CThreadCommandSetGain)command;
            // The command's Value is cast to Int32 before being sent as the position.
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_POSITION, (Int32)CommandSetGain.Value, m_opOfflineProjector);      // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if (profile != null)
            {
                // Position writes share SetMultiSettingsEnabled with the partition writes.
                blStandby = profile.SetMultiSettingsEnabled;
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);
            if (iRet < 0)
            {
                // A -402 send failure is remapped to -504, while other negative codes are returned
                // unchanged.
                if (iRet == -402)
                {
                    iRet = -504;
                }
                if (blProcessError == true)
                {
                    // The reported code comes from the transport's last error, or -402 when none
                    // is recorded, so it can differ from the returned value.
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result is returned as 0.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                // An unparsable reply gives -504, both in the return value and in the reported
                // code.
                iRet = -504;
                if (blProcessError == true)
                {
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, m_DataID, command, -504);
                }
            }
            else
            {
            }

            // On success, the written position is not stored into m_GainCollection by this method.
            return iRet;
        }

        /// <summary>
        /// 受信成功結果処理
        /// </summary>
        /// <param name="blProcessError">true:エラー発生時に処理を行う</param>
        /// <param name="command">コマンドオブジェクト</param>
        /// <retuen>0以上：成功　－１以下：異常</retuen>
        protected int _GetTileCompProc(bool blProcessError, CThreadCommandBase command)
        {
            // Reads tile compensation, the only setting in this set of methods without a matching
            // write.
            GAIN_INFO gainInfo = null;
            int iRet;                               // 戻り値
            // 受信成功処理
            CPdCommandData pc = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_TILECOMP, null, m_opOfflineProjector); // プロジェクタが管理する値
            bool blStandby = true;
            CProfile profile = m_CurrentProfile;
            if ( profile != null )
            {
                switch (m_csConnectionStatus)
                {
                    case CProjectorDataThread.CONNECTION_STATUS.CS_UNCONNECTION:
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTFAILED:
                        // Tile compensation uses the same multi-setting request flags as the
                        // partition and position reads.
                        blStandby = profile.ReqMultiSettingsEnabled;      // 無信号による通信可能への変化
                        break;
                    case CProjectorDataThread.CONNECTION_STATUS.CS_CONNECTED:
                    default:
                        if (m_LastRunningState != 1)
                        {
                            blStandby = profile.ReqMultiSettingsStandbyEnabled;
                        }
                        else
                        {
                            blStandby = profile.ReqMultiSettingsEnabled;
                        }
                        break;
                }
            }
            foreach (GAIN_INFO gain in m_GainCollection)
            {
                gainInfo = gain;
                // Looks up the GID_TILECOMP entry with sub-category 0.
                if (gain.ID == GAIN_ID.GID_TILECOMP)
                {
                    if (((byte)gain.SubCat) == 0/*メイン*/)
                    {
                        // Reset to 0/0 rather than 1/1, so a failed read leaves both fields at
                        // zero.
                        gain.intMax     = 0;
                        gain.intCurrent = 0;
                        break;
                    }
                }
            }

            iRet = _SendCommand(pc, blStandby, blProcessError, command);   // コマンド送信
            // With blProcessError true, any negative result is reported, using the transport's
            // error code or -402.
            if (iRet < 0)
            {
                if (blProcessError == true)
                {
                    PjException pjerr = m_Transport.LastError;
                    int iErrCode;
                    if (pjerr != null)
                    {
                        iErrCode = (int)pjerr.Code;
                    }
                    else
                    {
                        iErrCode = -402;
                    }
                    int iDataID = m_DataID;
                    f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>() { iDataID }, command, iErrCode, 0);
                }
            }
            else if (iRet != 0)
            {
                // A positive send result returns 0 without parsing, leaving the 0/0 reset in
                // place.
                iRet = 0;
            }
            else if (pc.AnalyzeData() < 0)
            {
                if (blProcessError == true)
                {
                    int     iDataID = m_DataID;
                    string  strMessage = m_Resources.GetString("MsgRxCommandErrorMessage");// プロジェクタヘのコマンド送信に失敗しました。通信モードをご確認ください。	
                    f_ProcessError(strMessage, new List<int>() { iDataID }, command, -402, 0);
                }

                // -402 is returned for an unparsable reply, whether or not it was reported.
                iRet = -402;      // 返信が不正の為、異常終了
            }
            else
            {
                if (gainInfo != null)
                {
                    // Index 0 becomes the maximum and index 1 the current value. A reply of {1, 0}
                    // leaves a maximum of 1 and a current value of 0.
                    gainInfo.intMax     = (int)pc.rcvDataList[0];
                    gainInfo.intCurrent = (int)pc.rcvDataList[1];
                }
            }

            // Returns 0 on success, including the positive-result case, or a negative code on
            // failure.
            return iRet;
        }

    }    // End of Class
}    // End of namespace
