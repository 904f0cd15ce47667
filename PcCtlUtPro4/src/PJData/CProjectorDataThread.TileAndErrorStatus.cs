/*
 * These methods send one projector command each through _SendCommand, check the reply with
 * AnalyzeData, and copy the result into the matching GAIN_INFO entry in m_GainCollection. The rest
 * of the file turns error codes and error bitmasks into display text. m_CurrentProfile decides the
 * flag that each command passes to _SendCommand, and that flag is true while no profile is loaded.
 * _GetMonitorSettingInfo is the step that loads m_CurrentProfile from the reported model name, so
 * the profile-specific flags only apply after it has succeeded. On reads, m_csConnectionStatus and
 * m_LastRunningState choose between the normal flag and the standby flag. GetPjErrMessage compares
 * m_CurrentErrorList with m_LastErrorList and builds its text through CommonErrSts, while the
 * *ErrSts methods decode the m_lngErrorSts bitmask.
 */
using System;

using System.Text;
using System.Collections.Generic;
using PelviNex;

namespace PJData
{
	partial class CProjectorDataThread
	{
		#region Communication with Projector
		//設定変更系処理の内部関数群
		/// <summary>
		/// TileComp状態制御の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _SetTileCompProc(bool blProcessError, CThreadCommandBase command)
		{
			// Result convention shared by the command methods here: a negative value from
			// _SendCommand means communication failed, zero means a reply arrived and must be
			// parsed, and any other positive value is returned as 0 without parsing the reply or
			// touching cached state.
			int intRet;
			
			int reqState;
			// Only two command types carry a state for this request, and both give a plain int.
			// Any other command returns -1 before anything is sent.
			switch (command.Command)
			{
				case CThreadCommandBase.ThreadCommand.SetTileCompStatus:
					reqState = ((CThreadCommandSetTileCompStatus)command).State;
					break;
				case CThreadCommandBase.ThreadCommand.SetGain:
					reqState = ((CThreadCommandSetGain)command).Value;
					break;
				default:
					return -1;
			}
			
			CPdCommandData oCmd;
			bool blnSetMultiEnabled = true;
			// With no profile loaded yet, the flag stays true.
			if (m_CurrentProfile != null)
			{
				blnSetMultiEnabled = m_CurrentProfile.SetMultiSettingsEnabled;
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_TILECOMP, reqState, m_opOfflineProjector);
			// A negative result from the send is returned unchanged. Apart from what _SendCommand
			// does with blProcessError, this method reports nothing more for it.
			intRet = _SendCommand(oCmd, blnSetMultiEnabled, blProcessError, command);
			if (intRet >= 0)
			{
				if (intRet != 0)
				{
					intRet = 0;
				}
				else if (oCmd.AnalyzeData() < 0) {
					if(blProcessError == true) {
						//プロジェクタ受信コマンド不正
						f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, -402);
					}
					intRet = -402;
				}
				else
				{
					// After a confirmed reply, only the first GID_TILECOMP entry with GSUB_NONE
					// takes the requested state. If no such entry exists, nothing is cached, but
					// the result is still 0.
					foreach (GAIN_INFO tmpGain in m_GainCollection) {
						if (tmpGain.ID == GAIN_ID.GID_TILECOMP && tmpGain.SubCat == GAIN_SUBCAT.GSUB_NONE) {
							//現在状態の書き換え
							tmpGain.intCurrent = reqState;
							break;
						}
					}
				}
			}
			return intRet;
		}
		
		/// <summary>
		/// エネーブル状態制御の共通処理(Multi設定用)
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _SetEnableProc(bool blProcessError, CThreadCommandBase command)
		{
			int intRet;
			
			int reqState;
			// Three command types are accepted here, and each is cast to its own class to read the
			// state value. Any other type returns -1 before sending.
			switch (command.Command)
			{
				case CThreadCommandBase.ThreadCommand.SetTileMatrix:
					reqState = ((CThreadCommandSetTileMatrix)command).State;
					break;
				case CThreadCommandBase.ThreadCommand.SetGain:
					reqState = ((CThreadCommandSetGain)command).Value;
					break;
				case CThreadCommandBase.ThreadCommand.SetTileMatrixSchedule:
					reqState = ((CThreadCommandSetTileMatrixSchedule)command).State;
					break;
				default:
					return -1;
			}
			
			CPdCommandData oCmd;
			bool blnSetMultiEnabled = true;
			if (m_CurrentProfile != null)
			{
				blnSetMultiEnabled = m_CurrentProfile.SetMultiSettingsEnabled;
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_ENABLE, reqState, m_opOfflineProjector);
			intRet = _SendCommand(oCmd, blnSetMultiEnabled, blProcessError, command);
			// For a failed send, a result of -402 is remapped to -504 and other negative values
			// pass through. The code given to f_ProcessError comes from m_Transport.LastError, or
			// -402 when that is null, so it does not follow the remapped return value. Example: a
			// send that returns -402 makes this method return -504, while the report carries
			// LastError.Code.
			if (intRet < 0)
			{
				//通信エラー
				if (intRet == -402)
				{
					intRet = -504;	//保存コマンド受信エラーの場合は保存コマンド送信エラーとする
				}
				if (blProcessError == true)
				{
					PelviNex.PjException clsPjErr = m_Transport.LastError;
					int lngPjCode = clsPjErr == null ? -402/* 未定義エラーを渡す */ : (int)(clsPjErr.Code);
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>(new int[] {m_DataID}), command, lngPjCode);
				}
			}
			else if (intRet != 0)
			{
				intRet = 0;
			}
			else if (oCmd.AnalyzeData() < 0) {
				intRet = -504;
				if(blProcessError == true) {
					//プロジェクタ受信コマンド不正
					f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, -504);
				}
			}
			else
			{
				// The cached enable state is updated only after a zero result and a parsed reply,
				// so a failed set leaves the previous value in place.
				foreach (GAIN_INFO tmpGain in m_GainCollection) {
					if (tmpGain.ID == GAIN_ID.GID_ENABLE && tmpGain.SubCat == GAIN_SUBCAT.GSUB_NONE) {
						//現在状態の書き換え
						tmpGain.intCurrent = reqState;
						break;
					}
				}
			}
			return intRet;
		}
		
		/// <summary>
		/// エネーブル状態取得の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _GetEnableProc(bool blProcessError, CThreadCommandBase command)
		{
			GAIN_INFO tmpGain = null;
			int intRet;
			
			CPdCommandData oCmd;
			bool blnGetMultiEnabled = true;
			// The profile flag for this read depends on the link. If the link is connected, the
			// last attempt failed, or the unit is not running, the normal flag is used; otherwise
			// the standby flag is used. With no profile, the flag stays true.
			if (m_CurrentProfile != null)
			{
				if(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTED
				  || m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED
				  || m_LastRunningState == RUNNING_STATE.RS_NOT_RUNNING)
				{
					//プロジェクタ接続中、または通信試行中、または非動作中にプロジェクタから情報取得する場合は
					//通常接続中として扱う
					//「ネットワークスタンバイ」で「フル」ネットワーク状態維持を選択していた場合、
					//常時電源が入っているとみなして接続する
					blnGetMultiEnabled = m_CurrentProfile.ReqMultiSettingsEnabled;
				}
				else
				{
					//通信試行中以外はスタンバイ状態接続と判断して送信メソッドを切替える
					//「ネットワークスタンバイ」で「ライト」または「オフ」ネットワーク状態維持を選択していた場合、
					//スタンバイ状態でのみ接続可能とみなす
					blnGetMultiEnabled = m_CurrentProfile.ReqMultiSettingsStandbyEnabled;
				}
			}
			// The cached max and current values are set to 0 before sending. A failed read, a
			// positive non-zero result, or an unparsed reply therefore leaves 0/0 rather than the
			// old values.
			foreach (GAIN_INFO tmpWork in m_GainCollection) {
				if (tmpWork.ID == GAIN_ID.GID_ENABLE && tmpWork.SubCat == GAIN_SUBCAT.GSUB_NONE) {
					tmpGain = tmpWork;
					//仕様により、エネーブル状態の小項目の有無によらず対象の値を常に消去しておく
					tmpWork.intMax = 0;
					tmpWork.intCurrent = 0;
					break;
				}
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_ENABLE, null, m_opOfflineProjector);
			// Error handling below follows _SetEnableProc, except that a negative result keeps its
			// own value and a parse failure returns -402.
			intRet = _SendCommand(oCmd, blnGetMultiEnabled, blProcessError, command);
			if (intRet < 0)
			{
				//通信エラー
				if (blProcessError == true)
				{
					PelviNex.PjException clsPjErr = m_Transport.LastError;
					int lngPjCode = clsPjErr == null ? -402/* 未定義エラーを渡す */ : (int)(clsPjErr.Code);
					//タイル番号保持を狙うため、メッセージのデータIDに0を指定する
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>(new int[] {m_DataID}), command, lngPjCode);
				}
			}
			else if (intRet != 0)
			{
				// This path returns success, but the entry keeps the 0/0 values written before the
				// send.
				intRet = 0;
			}
			else if (oCmd.AnalyzeData() < 0) {
				if(blProcessError == true) {
					//プロジェクタ受信コマンド不正
					f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), new List<int>(new int[] {m_DataID}), command, -402);
				}
				intRet = -402;
			}
			else if (tmpGain != null) {
				// The reply is expected to hold at least two elements: element 0 becomes intMax
				// and element 1 becomes intCurrent, each cast to int.
				tmpGain.intMax = (int) oCmd.rcvDataList[0];
				tmpGain.intCurrent = (int) oCmd.rcvDataList[1];
			}
			return intRet;
		}
		
		/// <summary>
		/// Power Lamp状態取得の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _GetPowerLampProc(bool blProcessError, CThreadCommandBase command)
		{
			GAIN_INFO tmpGain = null;
			int intRet;
			
			CPdCommandData oCmd;
			bool blnGetMultiEnabled = true;
			// The flag is chosen the same way as in _GetEnableProc, but from the profile's power
			// lamp properties.
			if (m_CurrentProfile != null)
			{
				if(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTED
				  || m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED
				  || m_LastRunningState == RUNNING_STATE.RS_NOT_RUNNING)
				{
					//プロジェクタ接続中、または通信試行中、または非動作中にプロジェクタから情報取得する場合は
					//通常接続中として扱う
					//「ネットワークスタンバイ」で「フル」ネットワーク状態維持を選択していた場合、
					//常時電源が入っているとみなして接続する
					blnGetMultiEnabled = m_CurrentProfile.ReqPowerLampEnabled;
				}
				else
				{
					//通信試行中以外はスタンバイ状態接続と判断して送信メソッドを切替える
					//「ネットワークスタンバイ」で「ライト」または「オフ」ネットワーク状態維持を選択していた場合、
					//スタンバイ状態でのみ接続可能とみなす
					blnGetMultiEnabled = m_CurrentProfile.ReqPowerLampStandbyEnabled;
				}
			}
			// The GID_POWERLAMP entry is cleared to 0/0 before the send for the same reason as the
			// enable read.
			foreach (GAIN_INFO tmpWork in m_GainCollection) {
				if (tmpWork.ID == GAIN_ID.GID_POWERLAMP && tmpWork.SubCat == GAIN_SUBCAT.GSUB_NONE) {
					tmpGain = tmpWork;
					//仕様により、エネーブル状態の小項目の有無によらず対象の値を常に消去しておく
					tmpWork.intMax = 0;
					tmpWork.intCurrent = 0;
					break;
				}
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_POWERLAMP, null, m_opOfflineProjector);
			intRet = _SendCommand(oCmd, blnGetMultiEnabled, blProcessError, command);
			if (intRet < 0)
			{
				//通信エラー
				if (blProcessError == true)
				{
					PelviNex.PjException clsPjErr = m_Transport.LastError;
					int lngPjCode = clsPjErr == null ? -402/* 未定義エラーを渡す */ : (int)(clsPjErr.Code);
					//タイル番号保持を狙うため、メッセージのデータIDに0を指定する
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>(new int[] {m_DataID}), command, lngPjCode);
				}
			}
			else if (intRet != 0)
			{
				intRet = 0;
			}
			else if (oCmd.AnalyzeData() < 0) {
				if(blProcessError == true) {
					//プロジェクタ受信コマンド不正
					f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), new List<int>(new int[] {m_DataID}), command, -402);
				}
				intRet = -402;
			}
			else if (tmpGain != null) {
				tmpGain.intMax = (int) oCmd.rcvDataList[0];
				tmpGain.intCurrent = (int) oCmd.rcvDataList[1];
			}
			return intRet;
		}
		
		/// <summary>
		/// Power Lamp制御の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _SetPowerLampProc(bool blProcessError, CThreadCommandBase command)
		{
			int intRet;
			
			// The cast is unconditional, so a command that is not a CThreadCommandSetGain throws
			// InvalidCastException before anything is sent.
			CThreadCommandSetGain Cmd = (CThreadCommandSetGain) command;
			
			CPdCommandData oCmd;
			bool blnSetMultiEnabled = true;
			if (m_CurrentProfile != null)
			{
				// This method only sends the value and checks the reply. No GAIN_INFO entry is
				// updated on success.
				blnSetMultiEnabled = m_CurrentProfile.SetPowerLampEnabled;
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_POWERLAMP, Cmd.Value, m_opOfflineProjector);
			intRet = _SendCommand(oCmd, blnSetMultiEnabled, blProcessError, command);
			if (intRet >= 0)
			{
				if (intRet != 0)
				{
					intRet = 0;
				}
				else if (oCmd.AnalyzeData() < 0) {
					if(blProcessError == true) {
						//プロジェクタ受信コマンド不正
						f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, -402);
					}
					intRet = -402;
				}
			}
			return intRet;
		}
		
		/// <summary>
		/// モニタ型名取得の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _GetMonitorSettingInfo(bool blProcessError, CThreadCommandBase command)
		{
			CPdCommandData oCmd;
			int intRet;
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_MODELNAME, null, m_opOfflineProjector);
			// The flag is always true here and the profile is not consulted, because this call is
			// what loads m_CurrentProfile.
			intRet = _SendCommand(oCmd, true, blProcessError, command);
			if (intRet < 0)
			{//通信エラー
				// Any failure in this method marks the connection as CS_CONNECTFAILED. That state
				// then makes the read methods above choose their normal rather than their standby
				// profile flag.
				m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTFAILED;
				if (blProcessError)
				{
					PelviNex.PjException clsPjErr = m_Transport.LastError;
					int lngPjCode = clsPjErr == null ? -402/* 未定義エラーを渡す */ : (int)(clsPjErr.Code);
					//タイル番号保持を狙うため、メッセージのデータIDに0を指定する
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>(new int[] {m_DataID}), command, lngPjCode);
				}
				// Both failure paths return -5 whatever the send or parse result was.
				intRet = -5;
			}
			else if (oCmd.AnalyzeData() < 0) {
				m_csConnectionStatus = CONNECTION_STATUS.CS_CONNECTFAILED;
				if(blProcessError == true) {
					//プロジェクタ受信コマンド不正
					f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), new List<int>(new int[] {m_DataID}), command, -402);
				}
				intRet = -5;
			}
			else
			{
				//プロジェクタ型名取得成功
				string strModelName = (string) oCmd.rcvDataList[0];
				// Element 0 of the reply is treated as the model name string.
				m_LastModelName = strModelName;
				// The profile lookup writes into m_CurrentProfile by ref. From this point on, the
				// profile-specific flags drive every command in this file.
				m_Profiles.f_GetProfile(strModelName, ref m_CurrentProfile);
				m_blnProjectorIDValidate = true;
				m_LastProjectorName = m_Profiles.GetMonitorName(m_LastModelName);
			}
			// m_blnProjectorIDValidate and m_LastProjectorName are set only on this success path;
			// the failure paths leave them unchanged.
			return intRet;
		}
		
		/// <summary>
		/// Group ID制御の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _GetGroupIDProc(bool blProcessError, CThreadCommandBase command)
		{
			GAIN_INFO tmpGain = null;
			int intRet;
			
			CPdCommandData oCmd;
			bool blnGetMultiEnabled = true;
			// The flag comes from the profile's group ID properties, with the same
			// connection-state choice as _GetEnableProc.
			if (m_CurrentProfile != null)
			{
				if(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTED
				  || m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED
				  || m_LastRunningState == RUNNING_STATE.RS_NOT_RUNNING)
				{
					//プロジェクタ接続中、または通信試行中、または非動作中にプロジェクタから情報取得する場合は
					//通常接続中として扱う
					//「ネットワークスタンバイ」で「フル」ネットワーク状態維持を選択していた場合、
					//常時電源が入っているとみなして接続する
					blnGetMultiEnabled = m_CurrentProfile.ReqGroupIDEnabled;
				}
				else
				{
					//通信試行中以外はスタンバイ状態接続と判断して送信メソッドを切替える
					//「ネットワークスタンバイ」で「ライト」または「オフ」ネットワーク状態維持を選択していた場合、
					//スタンバイ状態でのみ接続可能とみなす
					blnGetMultiEnabled = m_CurrentProfile.ReqGroupIDStandbyEnabled;
				}
			}
			// The GID_GROUPID entry is cleared before sending, so any failure leaves it at 0/0.
			foreach (GAIN_INFO tmpWork in m_GainCollection) {
				if (tmpWork.ID == GAIN_ID.GID_GROUPID && tmpWork.SubCat == GAIN_SUBCAT.GSUB_NONE) {
					tmpGain = tmpWork;
					//仕様により、エネーブル状態の小項目の有無によらず対象の値を常に消去しておく
					tmpWork.intMax = 0;
					tmpWork.intCurrent = 0;
					break;
				}
			}
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_GET_GROUPID, null, m_opOfflineProjector);
			intRet = _SendCommand(oCmd, blnGetMultiEnabled, blProcessError, command);
			if (intRet < 0)
			{
				//通信エラー
				if (blProcessError == true)
				{
					PelviNex.PjException clsPjErr = m_Transport.LastError;
					int lngPjCode = clsPjErr == null ? -402/* 未定義エラーを渡す */ : (int)(clsPjErr.Code);
					//タイル番号保持を狙うため、メッセージのデータIDに0を指定する
					f_ProcessError(f_CreateResultString(command, m_Transport.LastError), new List<int>(new int[] {m_DataID}), command, lngPjCode);
				}
			}
			else if (intRet != 0)
			{
				intRet = 0;
			}
			else if (oCmd.AnalyzeData() < 0) {
				if(blProcessError == true) {
					//プロジェクタ受信コマンド不正
					f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), new List<int>(new int[] {m_DataID}), command, -402);
				}
				intRet = -402;
			}
			else if (tmpGain != null) {
				tmpGain.intMax = (int) oCmd.rcvDataList[0];
				tmpGain.intCurrent = (int) oCmd.rcvDataList[1];
			}
			return intRet;
		}
		
		/// <summary>
		/// Display ID制御の共通処理
		/// </summary>
		/// <param name="blProcessError"></param>
		/// <param name="command"></param>
		/// <returns></returns>
		protected int _SetDisplayIDProc(bool blProcessError, CThreadCommandBase command)
		{
			int intRet;
			
			// The cast throws InvalidCastException for any command that is not a
			// CThreadCommandIdentification, before the send.
			CThreadCommandIdentification Cmd = (CThreadCommandIdentification) command;
			
			CPdCommandData oCmd;
			bool blnSetMultiEnabled = true;
			if (m_CurrentProfile != null)
			{
				// The flag comes from UseDisplayIDEnabled and is true when no profile is loaded.
				blnSetMultiEnabled = m_CurrentProfile.UseDisplayIDEnabled;
			}
			//Display IDの値は変化させない
			oCmd = new CPdCommandData(m_MonitorID, CPdCommandData.PD_COMMAND_ID.PDCMD_SET_DISPLAYID, 1, m_opOfflineProjector);
			intRet = _SendCommand(oCmd, blnSetMultiEnabled, blProcessError, command);
			if (intRet >= 0)
			{
				if (intRet != 0)
				{
					intRet = 0;
				}
				else if (oCmd.AnalyzeData() < 0) {
					if(blProcessError == true) {
						//プロジェクタ受信コマンド不正
						f_ProcessError(m_Resources.GetString("MsgRxCommandErrorMessage"), m_DataID, command, -402);
					}
					intRet = -402;
				}
			}
			return intRet;
		}
		#endregion
		
		#region Utility of Communication
		/// <summary>
		/// 指定の範囲のbyte値の和（下位8bit）を得る。
		/// </summary>
		/// <param name="bytSrc">和を得る対象のバッファ</param>
		/// <param name="intBegin"></param>
		/// <param name="intEnd"></param>
		/// <returns></returns>
		protected byte f_GetSum(byte[] bytSrc, int intBegin, int intEnd) {
			int bytSum = 0;
			// The sum covers intBegin through intEnd inclusive. A null buffer, a reversed range,
			// or intEnd at or beyond the buffer length returns 0 without reading anything.
			if (bytSrc != null && intBegin <= intEnd && intEnd < bytSrc.Length) {
				for (int i = intBegin; i <= intEnd; i++) {
					bytSum += bytSrc[i];
				}
				// Only the low 8 bits are kept. Example: bytes 0x80 and 0x90 add up to 0x110, and
				// 0x110 & 0xFF gives 0x10.
				bytSum = bytSum & 0xFF;
			}
			return (byte) bytSum;
		}
		//*****************************************************************************
		// 記  事   :GetPjErrMessage 
		// 機能説明 :プロジェクタエラーメッセージ取得関数
		// 引  数   :int   　intMode           [I  ]：改行コード　0 or 1
		// 引  数   :Integer blnNewErrorOnly   [I  ]：新規エラーのみを対象とするか　true or false  
		// 返  却   :string  トーストメッセージ
		// 注記事項 :
		//*****************************************************************************
		protected string GetPjErrMessage(int intMode, bool blnNewErrorOnly) {
			// In new-only mode, the method returns "" when both lists have the same count and
			// every current code is found in the last list, in any order. Example: current {0x71,
			// 0x82} and last {0x82, 0x71} give "". Lists of different sizes skip this check.
			if (blnNewErrorOnly) {
				//前回とエラー内容が同一なら新規エラーなし
				bool blnSame = true;
				if (m_CurrentErrorList.Count == m_LastErrorList.Count) {
					foreach (int tmpCurrentError in m_CurrentErrorList) {
						if (m_LastErrorList.IndexOf(tmpCurrentError) == -1) {
							blnSame = false;
							break;
						}
					}
					if (blnSame) return "";
				}
			}
			//エラーはクリアされているならここまで
			if(m_CurrentErrorList.Count == 0) return "";

			// Separaterの設定
			string strSepa;
			// intMode 0 separates entries with CRLF; any other value uses ", ".
			if (intMode == 0) {
				strSepa = "\r\n";
			}
			else {
				strSepa = ", ";
			}

			string strResult;
			// Each message in the result, including the last one, is followed by the separator.
			strResult = CommonErrSts(strSepa, blnNewErrorOnly);

			return strResult;
		}
		#endregion
		#region PJ Error Utility
		//*****************************************************************************
		// 記  事   :CommonErrSts
		// 機能説明 :エラーコードの種別ごとにエラーメッセージを作成する
		// 引  数   :string  strSepa     [I  ]：セパレータ
		// 引  数   :bool    blnNewErrorOnly
		//                               [I  ]：新規エラーのみを対象とするか
		// 戻り値   :string  エラーメッセージ
		//*****************************************************************************
		protected string CommonErrSts(string strSepa, bool blnNewErrorOnly) {
			string retErrMsg="";

			//ランプ
			//ファン
			//インバータ
			//バックライト
			//温度
			//信号なし
			//オプションボードエラー
			bool[] Flag = new bool[7];

			// Messages are appended in the order their groups first appear in m_CurrentErrorList.
			foreach (int intErrCode in m_CurrentErrorList) {
				// In new-only mode, codes already present in m_LastErrorList are skipped, so only
				// newly raised codes add text.
				if(blnNewErrorOnly && m_LastErrorList.IndexOf(intErrCode) >= 0) continue;
				// Codes are grouped by bits 4 to 7, and the matching Flag entry keeps each group's
				// text to one copy. Example: codes 0x71, 0x72 and 0x91 produce the lamp text once
				// and the backlight text once. Codes outside the listed groups, such as 0xA5, add
				// nothing.
				switch (intErrCode & 0xF0) {
				case 0x70:	//ランプエラー
					if (!Flag[0]) { Flag[0] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessagePower") + strSepa; }
					break;
				case 0x80:	//ファンエラー
					if (!Flag[1]) { Flag[1] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessageFan") + strSepa; }
					break;
				case 0x90:	//インバータエラー or バックライトエラー
					// Within the 0x90 group, only exactly 0x91 selects the backlight text; every
					// other 0x9X code selects the inverter text.
					if(intErrCode == 0x91) {
						if (!Flag[3]) { Flag[3] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessageBacklightError") + strSepa; }
					}
					else {
						if (!Flag[2]) { Flag[2] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessageInverter") + strSepa; }
					}
					break;
				case 0xB0:	//温度エラー
					if (!Flag[4]) { Flag[4] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessageTemperature") + strSepa; }
					break;
				case 0xC0:	//NoSignal
					if (!Flag[5]) { Flag[5] = true; retErrMsg += m_Resources.GetString("RemarkErrorMessageNoSignal") + strSepa; }
					break;
				case 0xD0:  // オプションボードエラー
					if (!Flag[6])
					{
						Flag[6] = true;
						retErrMsg += m_Resources.GetString("RemarkErrorMessageOptionBoardError") + strSepa;
					}
					break;
				}
			}

			//消去するのが面倒なので終端の文字を残しておいて、削除するのは画面描画を行う側の責任に。

			return retErrMsg;
		}

		//*****************************************************************************
		// 記  事   :LtErrSts
		// 機能説明 :LTクラスのエラー状態取得
		// 引  数   :string  strSepa     [I  ]：セパレータ
		// 引  数   :bool    blnNewErrorOnly
		//                               [I  ]：新規エラーのみを対象とするか
		// 戻り値   :string  エラーメッセージ
		// 注記事項 :
		//*****************************************************************************
		protected string LtErrSts(string strSepa, bool blnNewErrorOnly) {
			// Bits of m_lngErrorSts are tested in a fixed order, so the text follows bit order,
			// not the order in which errors occurred.
			string retErrMsg;

			//エラーの抽出
			int lngErrorSts = m_lngErrorSts;
			// New-only mode clears every bit that is also set in m_lngErrorStsCurrent. Example: a
			// status of 0b1011 with a current value of 0b0011 leaves only bit 8.
			if (blnNewErrorOnly) lngErrorSts &= ~m_lngErrorStsCurrent;

			retErrMsg = "";

			//ランプエラー
			if ((lngErrorSts & 1) != 0)
				retErrMsg = m_Resources.GetString("RES_PJERR_NO01") + strSepa;

			//ファンエラー
			if ((lngErrorSts & 2) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO02") + strSepa;

			//インバーター
			if ((lngErrorSts & 4) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO03") + strSepa;

			//型式別処理
			switch (m_bytModelType) {
				// m_bytModelType decides which resource keys bits 8 and 16 map to. Types 1, 2, 7
				// and 8 test both bits, while type 3 tests bit 8 only.
				case 1: //GT1300
				case 2: //GT1350
				case 7: //GT1450
				case 8: //GT1550
					//ランプ蓋
					if ((lngErrorSts & 8) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO11") + strSepa;

					//リア蓋
					if ((lngErrorSts & 16) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO12") + strSepa;

					break;
				case 3: //GT2000
					//ランプ蓋
					if ((lngErrorSts & 8) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO11") + strSepa;
					break;
				case 4: //PG500, PG600, PH600
				case 5: //PG1001, PG1002
				case 6: //PG1401, PG1402
				// Types 4, 5 and 6 and any unlisted type share this branch, which maps bits 8 and
				// 16 to different keys than the branches above.
				default:
					//ランプ蓋
					if ((lngErrorSts & 8) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO04") + strSepa;

					//リアカバー
					if ((lngErrorSts & 16) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO05") + strSepa;
					break;
			}


			//ボトム蓋
			if ((lngErrorSts & 32) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO06") + strSepa;


			//レギュレータ
			if ((lngErrorSts & 64) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO07") + strSepa;

			//CWファンエラー
			if ((lngErrorSts & 128) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO08") + strSepa;

			//その他エラー
			if ((lngErrorSts & 256) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO09") + strSepa;

			//型式別処理
			switch (m_bytModelType) {
				// Types 1, 2, 3, 7 and 8 test ERRBIT18, and every other type tests bit 512
				// instead; a type never tests both.
				case 1: //GT1300
				case 2: //GT1350
				case 3: //GT2000
				case 7: //GT1450
				case 8: //GT1550
					//操作連動
					if ((lngErrorSts & ERRBIT18) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO42") + strSepa;
					break;
				default:
					//電池切れアラーム
					if ((lngErrorSts & 512) != 0)
						retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO10") + strSepa;
					break;
			}

			return retErrMsg;
		}

		//*****************************************************************************
		// 記  事   :MtErrSts
		// 機能説明 :MTクラスのエラー状態取得
		// 引  数   :string  strSepa     [I  ]：セパレータ
		// 引  数   :bool    blnNewErrorOnly
		//                               [I  ]：新規エラーのみを対象とするか
		// 戻り値   :string  エラーメッセージ
		// 注記事項 :
		//*****************************************************************************
		protected string MtErrSts(string strSepa, bool blnNewErrorOnly) {
			// This is a shorter bit map than LtErrSts. Bit 2 maps to the inverter key instead of
			// the fan key, and bits 4 and 16 are not tested.
			string retErrMsg;

			//エラーの抽出
			int lngErrorSts = m_lngErrorSts;
			// The new-only filter works as in LtErrSts, by clearing the bits already set in
			// m_lngErrorStsCurrent.
			if (blnNewErrorOnly) lngErrorSts &= ~m_lngErrorStsCurrent;

			retErrMsg = "";

			//ランプエラー
			if ((lngErrorSts & 1) != 0)
				retErrMsg = m_Resources.GetString("RES_PJERR_NO01") + strSepa;

			//インバーター
			if ((lngErrorSts & 2) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO03") + strSepa;

			//ランプ蓋
			if ((lngErrorSts & 8) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO04") + strSepa;

			//ボトム蓋
			if ((lngErrorSts & 32) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO06") + strSepa;

			//レギュレータ
			if ((lngErrorSts & 64) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO07") + strSepa;

			//CWファンエラー
			if ((lngErrorSts & 128) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO08") + strSepa;

			//その他エラー
			if ((lngErrorSts & 256) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO09") + strSepa;

			return retErrMsg;
		}

		//*****************************************************************************
		// 記  事   :Gt2000ErrSts
		// 機能説明 :GT2000クラスのエラー状態取得
		// 引  数   :string  strSepa     [I  ]：セパレータ
		// 引  数   :Boolean blnNewErrorOnly
		//                               [I  ]：新規エラーのみを対象とするか
		// 戻り値   :string  エラーメッセージ
		// 注記事項 :
		//*****************************************************************************
		protected string Gt2000ErrSts(string strSepa, bool blnNewErrorOnly) {
			// The same bit-to-key map as MtErrSts, plus one bit that is checked only for a single
			// model type.
			string retErrMsg;

			//エラーの抽出
			int lngErrorSts = m_lngErrorSts;
			if (blnNewErrorOnly) lngErrorSts &= ~m_lngErrorStsCurrent;

			retErrMsg = "";

			//ランプエラー
			if ((lngErrorSts & 1) != 0)
				retErrMsg = m_Resources.GetString("RES_PJERR_NO01") + strSepa;

			//インバーター
			if ((lngErrorSts & 2) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO03") + strSepa;

			//ランプ蓋
			if ((lngErrorSts & 8) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO04") + strSepa;

			//ボトム蓋
			if ((lngErrorSts & 32) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO06") + strSepa;

			//レギュレータ
			if ((lngErrorSts & 64) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO07") + strSepa;

			//CWファンエラー
			if ((lngErrorSts & 128) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO08") + strSepa;

			//その他エラー
			if ((lngErrorSts & 256) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO09") + strSepa;

			// ERRBIT17 adds text only when m_bytModelType is 1; for any other type that bit is
			// ignored.
			if (m_bytModelType == 1)
			{
				//赤外線通信
				if ((lngErrorSts & ERRBIT17) != 0)
					retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO43") + strSepa;
			}

			return retErrMsg;
		}

		/// <summary>
		/// 認識できない型番の場合のErrorStatus判定処理。
		/// </summary>
		/// <param name="strSepa"></param>
		/// <param name="blnNewErrorOnly"></param>
		/// <returns></returns>
		protected string Gt2001ErrSts(string strSepa, bool blnNewErrorOnly)
		{
			// Returns whatever UnKnownPjErrSts produces for the same arguments.
			return UnKnownPjErrSts(strSepa, blnNewErrorOnly);
		}

		//*****************************************************************************
		// 記  事   :Gt2002ErrSts
		// 機能説明 :GT2002クラスのエラー状態取得
		// 引  数   :string  strSepa     [I  ]：セパレータ
		// 引  数   :Boolean blnNewErrorOnly
		//                               [I  ]：新規エラーのみを対象とするか
		// 戻り値   :string  エラーメッセージ
		// 注記事項 :
		//*****************************************************************************
		protected string Gt2002ErrSts(string strSepa, bool blnNewErrorOnly) {
			// This bit map differs from the others: bit 16 uses the NO04 key, bit 64 uses NO14,
			// and several ERRBIT constants add keys of their own.
			string retErrMsg;

			//エラーの抽出
			int lngErrorSts = m_lngErrorSts;
			// As in the other decoders, new-only mode clears the bits already set in
			// m_lngErrorStsCurrent before any test.
			if (blnNewErrorOnly) lngErrorSts &= ~m_lngErrorStsCurrent;

			retErrMsg = "";

			//ランプエラー
			if ((lngErrorSts & 1) != 0)
				retErrMsg = m_Resources.GetString("RES_PJERR_NO01") + strSepa;

			//ファンエラー
			if ((lngErrorSts & 2) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO02") + strSepa;

			//リヤカバー
			if ((lngErrorSts & 16) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO04") + strSepa;

			//ボトムカバー
			if ((lngErrorSts & 32) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO06") + strSepa;

			//コネクタ
			if ((lngErrorSts & 64) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO14") + strSepa;


			//温度異常(排気)
			if ((lngErrorSts & 128) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO53") + strSepa;

			//温度異常(吸気)
			if ((lngErrorSts & 256) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO54") + strSepa;

			//温度異常(レンズ)
			if ((lngErrorSts & ERRBIT10) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO15") + strSepa;


			//赤外線モジュール
			if ((lngErrorSts & ERRBIT17) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO40") + strSepa;


			//フィルタ
			if ((lngErrorSts & ERRBIT18) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO02") + strSepa;


			//シャッタ
			if ((lngErrorSts & ERRBIT19) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO55") + strSepa;


			//カラホイ
			if ((lngErrorSts & ERRBIT20) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO56") + strSepa;


			//DMD通信エラー
			if ((lngErrorSts & ERRBIT22) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO57") + strSepa;

			//冷却
			if ((lngErrorSts & ERRBIT23) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO58") + strSepa;

			//PD3
			if ((lngErrorSts & ERRBIT24) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO59") + strSepa;

			//固体
			if ((lngErrorSts & ERRBIT25) != 0)
				retErrMsg = retErrMsg + m_Resources.GetString("RES_PJERR_NO60") + strSepa;

			// The result is "" when no tested bit is set, and otherwise ends with the separator.
			return retErrMsg;
		}
		#endregion
	}
}
