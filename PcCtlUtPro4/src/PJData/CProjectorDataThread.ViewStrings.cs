/*
 * Turns a projector's cached connection state, device profile and last polled values into the
 * strings, icon and colours of one list-view row. It also routes communication-request failures to
 * the error events. f_ProcessError sets the transport NAK or transport error flag, then raises a
 * schedule-specific error or one ProcessError per data ID. UpdateViewItem later reads those flags
 * with m_lngErrorSts and the connection state to choose the row icon. Most getters share one gate:
 * an unconnected or failed connection, a missing profile or a disabled profile request flag yields
 * "---". Many also require running state 1 before showing polled values.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using PelviNex;

namespace PJData
{
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
    #region データ通信要求コマンド送信エラー処理
		// プロジェクタ通信要求を送信した場合のエラー処理
    protected virtual void f_ProcessError(
      string result, List<int> dataIDList, CThreadCommandBase command, int code, int sendGroupID)
		{
			// トランスポートNAKが発生した場合
			if (code >= -190 && code <= -100)
			{
				// トランスポートNAKのフラグを設定
				this.m_blnTransportNAK = true;
			}
			else
			{
				// トランスポートエラーの発生フラグを設定
				this.m_blnTransportError = true;
			}

			// The flag is set before the per-command dispatch and is not cleared here, so a code
			// from -190 to -100 leaves m_blnTransportNAK set and any other code leaves
			// m_blnTransportError set until other code resets it. UpdateViewItem reads both flags
			// to mark the row as having a communication error.
			switch(command.Command)
			{
				// スケジュール設定
				case CThreadCommandBase.ThreadCommand.SetPowerSchedule:
				{
					// No error is reported for a projector whose status is CS_DELETED, so a late
					// failure on a removed entry raises nothing.
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						// Each schedule case casts to its own command type only to read ScheduleId
						// and ExcDateTime, which the schedule error event carries together with
						// the group ID; the cast relies on command.Command matching the concrete
						// class.
						var sc = (CThreadCommandSetPowerSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetInputTerminalSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetInputTerminalSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetPictureMuteSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetPictureMuteSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetSoundMuteSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetSoundMuteSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetOSDMuteSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetOSDMuteSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetMuteAllSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetMuteAllSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				case CThreadCommandBase.ThreadCommand.SetSoundTerminalSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetSoundTerminalSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

        case CThreadCommandBase.ThreadCommand.SetPictureModeSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetPictureModeSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

        case CThreadCommandBase.ThreadCommand.SetTileMatrixSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetTileMatrixSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

        case CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						var sc = (CThreadCommandSetLayoutFixSchedule)command;
						this.raise_ProcessErrorInSchedule(result, dataIDList, command.Command, sc.ScheduleId, code, sc.ExcDateTime, command, sendGroupID);
					}
					break;
				}

				// Non-schedule commands raise ProcessError once per data ID; an empty dataIDList
				// raises nothing.
				default:
				{
					if(m_csConnectionStatus != CONNECTION_STATUS.CS_DELETED)
					{
						// データIDリスト分通知する
						foreach(int dataID in dataIDList)
						{
							// The event is copied to a local before the null check, so a handler
							// removed between the check and the call cannot cause a null
							// invocation.
							ProcessErrorDelegate errDele = ProcessError;
							if (null != errDele)
							{
								errDele(result, dataID, command.Command, code);
							}
						}
					}
					break;
				}
			}
		}

		// プロジェクタ通信要求を送信した場合のエラー処理
		protected void f_ProcessError(string result, int dataID, CThreadCommandBase command, int code)
		{
			// Wraps a single data ID in a one-element list and forwards it with send group 0, so
			// every path ends in the virtual five-argument overload.
			List<int> tmpDataIDList = new List<int>();
			tmpDataIDList.Add(dataID);
			this.f_ProcessError(result, tmpDataIDList, command, code, 0);
		}

		// プロジェクタ通信要求を送信した場合のエラー処理（送信グループなし）
		protected void f_ProcessError(string result, List<int> dataIDList, CThreadCommandBase command, int code)
		{
			// Forwards with send group 0 when the caller has no send group.
			this.f_ProcessError(result, dataIDList, command, code, 0);
		}
    #endregion

    #region リストビュー更新
		// リストビューアイテム更新
		public virtual void UpdateViewItem()
		{
			// エラー発生フラグ
			bool blnError = false;
			// 通信異常フラグ
			bool blnCommError = false;

    	// リストビューアイテム
			m_ViewItem = new ListViewItem(
			new string[] {
				"",																				// チェックボックス
				m_SettingName ?? "",																// 機器名称
				this.f_GetSettingString(),													// 設定区分
				this.f_GetMonitorIDString(),												// モニタID
				this.f_GetStatusString(),														// 稼働状況
				this.f_GetInputTerminalString(),										// 映像入力端子
				this.f_GetSoundTerminalString(),										// 音声入力端子
				this.f_GetMACAddressString(),												// MACアドレス
				this.f_GetProjectorNameString(),										// 機器本体名称
				this.f_GetSerialNumberString(),											// シリアルナンバー
				this.f_GetDeviceString(),														// 通信デバイス
				this.f_GetPortString(),															// ポート番号
				this.f_GetModelNameString(),												// モデル名称
				this.f_GetSoundMuteString(),												// 音声ミュート
				this.f_GetOSDMuteString(),													// OSD投写
				this.f_GetTemperature1String(),											// 温度1
				this.f_GetTemperature2String(),											// 温度2
				this.f_GetTemperature3String(),											// 温度3
				m_Comment ?? "",																		// ユーザ定義コメント
				this.f_GetLastUpdateString(),												// 最終更新日時
				this.f_GetRemarkString(true, false)									// 備考
			});

			// Without this, the item's own style would apply to every sub-item and the per-column
			// ForeColor set below would be ignored.
			m_ViewItem.UseItemStyleForSubItems = false;

			// アイテム名にデータIDをセットしておく
			int itemName = m_DataID;
			// The row is keyed by its data ID as a string, for example data ID 12 gives Name "12",
			// so the row can be located by key in the ListView's item collection.
			m_ViewItem.Name = itemName.ToString();

			// 接続状態によりビューリストの色を変更する
			switch (m_csConnectionStatus)
			{
				// An unconnected row is greyed, but no error flag is set here; an icon can still
				// be chosen from m_lngErrorSts or the transport flags below.
				case CONNECTION_STATUS.CS_UNCONNECTION:
				{
					// ビューリスト行をグレーにする
					foreach (ListViewItem.ListViewSubItem item in m_ViewItem.SubItems)
					{
						item.ForeColor = SystemColors.ControlDark;
					}
					break;
				}

				// Only these live states consult f_IsPdError; other states such as
				// CS_CONNECTCANCELED fall through the switch without colour or error changes.
				case CONNECTION_STATUS.CS_CONNECTING:
				case CONNECTION_STATUS.CS_CONNECTED:
				case CONNECTION_STATUS.CS_DISCONNECTED:
				{
					if(this.f_IsPdError())
					{
						blnError = true;
					}
					break;
				}

				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// リストビュー行をグレーにする
					foreach(ListViewItem.ListViewSubItem item in m_ViewItem.SubItems)
					{
						item.ForeColor = SystemColors.ControlDark;
					}
					// A failed connection is greyed and counts as a communication error, so the
					// transport-flag check below is skipped for it.
					blnCommError = true;
					break;
				}
			}

			// 機器エラーが発生している場合
			if (m_lngErrorSts != 0)
			{
				// Any nonzero device error status marks an error regardless of connection state.
				blnError = true;
			}

			// トランスポートNAK、トランスポートエラーが発生している場合
			if (!blnCommError)
			{
				// Either transport flag left by f_ProcessError marks a communication error.
				if (m_blnTransportNAK || m_blnTransportError)
				{
					blnCommError = true;
				}
			}

			// 状態に応じたアイコンを設定する
			if (blnError)
			{
				// Error plus communication error gives image 6, error alone gives 5, and
				// communication error alone gives 7. With neither, ImageIndex keeps the default of
				// a new ListViewItem.
				if (blnCommError)
				{
					m_ViewItem.ImageIndex = 6;
				}
				else
				{
					m_ViewItem.ImageIndex = 5;
				}
			}
			else if (blnCommError)
			{
				m_ViewItem.ImageIndex = 7;
			}

			// アイコン表示データを差し替える
			CIconDispData iconData = this.f_CreateIconData();
			if (m_ViewItem.Tag != null)
			{
				CIconDispData oldIconData = (CIconDispData)m_ViewItem.Tag;
				if (oldIconData != null)
				{
					oldIconData.Dispose();
				}
			}
			// The icon data built from the current state by f_CreateIconData travels with the row
			// in its Tag.
			m_ViewItem.Tag = iconData;

			// リストビューアイテム更新フラグをセット
			m_ListViewItemUpdate = true;
		}
    #endregion

		//
		//	最終更新日時取得（最後に通信した日時）
		//
		public string f_GetLastUpdateString()
		{
			// Shows "---" while unconnected, after a failed connection, without a transport, or
			// before the transport has recorded any access time.
			if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
				(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
				(m_Transport == null) || (m_Transport.LastAccessDateTime == null))
			{
				return "---";
			}
			// The nullable time is cast only after the null check above, so the cast cannot fail
			// here; the format is fixed, for example "2000/01/02 03:04:05".
			return ((DateTime)m_Transport.LastAccessDateTime).ToString("yyyy/MM/dd HH:mm:ss");
		}

		//
		//	稼働状況取得
		//
		public string f_GetStatusString()
		{
			string retStr;

			// 稼働状況
			switch (m_csConnectionStatus)
			{
				case CONNECTION_STATUS.CS_UNCONNECTION:
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					retStr = "---";
					break;
				}

				default:
				{
					// Without a valid running state the status is unknown and shows "---" even
					// when connected.
					if (m_blnRunningStateAvailable)
					{
						// State 1 maps to running, 2 and 3 to power save, and every other value,
						// including 0 or negative values, to standby.
						switch (m_LastRunningState)
						{
							// 通常動作
							case 1:
							{
								retStr = m_Resources.GetString("StatusRunning");
								break;
							}

							// 省電力移行中、省電力
							case 2:
							case 3:
							{
								retStr = m_Resources.GetString("StatusPowerSave");
								break;
							}

							default:
							{
								retStr = m_Resources.GetString("StatusStandby");
								break;
							}
						}
					}
					else
					{
						// 稼働状況;不明
						retStr = "---";
					}
					break;
				}
			}

			return retStr;
		}

		//
		//	進捗状況文字列取得
		//
		public string f_GetProgressString()
		{
			// Starts as null, so a connection status not listed below, such as CS_DELETED, makes
			// this method return null; callers must handle that.
			string	retStr = null;

			// 接続状態に応じて進捗状況文字列を返す
			switch (m_csConnectionStatus)
			{
				// 未接続
				case CONNECTION_STATUS.CS_UNCONNECTION:
				{
					// 未接続
					retStr = m_Resources.GetString("StatusUnconnection");
					break;
				}
				// 接続中
				case CONNECTION_STATUS.CS_CONNECTING:
				{
					// 接続中
					retStr = m_Resources.GetString("StatusConnecting");
					break;
				}
				// 接続失敗
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// 接続失敗
					retStr = m_Resources.GetString("StatusUnconnection");
					// Failed and cancelled connections deliberately reuse the unconnected text, so
					// the user sees the same label for all three.
					break;
				}
				// 接続キャンセル
				case CONNECTION_STATUS.CS_CONNECTCANCELED:
				{
					// 接続キャンセル
					retStr = m_Resources.GetString("StatusUnconnection");
					break;
				}
				// 接続済
				case CONNECTION_STATUS.CS_CONNECTED:
				{
				// 接続済
				retStr = m_Resources.GetString("StatusConnected");
					break;
				}
				// 切断済
				case CONNECTION_STATUS.CS_DISCONNECTED:
				{
					// 接続済
					retStr = m_Resources.GetString("StatusConnected");
					// A disconnected projector still reports the connected text.
					break;
				}
				default:
				{
					break;
				}
			}

			return retStr;
		}


		/// <summary>
		/// 画面ミュート文字列取得
		/// </summary>
		/// <returns>画面ミュート文字列</returns>
		public string f_GetPictureMuteString()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// 画面ミュート取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqPicMuteStsEnabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ"OFF"を仮セット
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が待機中の場合
						if (m_LastRunningState == 0)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							// OFFを返す
							retStr = m_Resources.GetString("StatusMuteOff");

							// Any nonzero picture mute state counts as ON; OFF is set first and
							// overridden.
							if (m_LastPictureMuteState != 0)
							{
								// ONを返す
								retStr = m_Resources.GetString("StatusMuteOn");
							}
						}
						break;
					}
				}
			}

			return retStr;
		}


		/// <summary>
		/// 音声ミュート文字列取得
		/// </summary>
		/// <returns>音声ミュート文字列</returns>
		public string f_GetSoundMuteString()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// 音声ミュート取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqSoundMuteEnabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ"OFF"を仮セット
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が通常動作状態以外の場合
						if (m_LastRunningState != 1)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							// States 0 and 2 both display OFF, 1 displays ON, and any other value
							// is treated as unknown.
							switch (m_LastSoundMuteState)
							{
								// ミュートOFF、画面ミュートによるOFF
								case 0:
								case 2:
								{
									// OFFを返す
									retStr = m_Resources.GetString("StatusMuteOff");
									break;
								}

								// ミュートON
								case 1:
								{
									retStr = m_Resources.GetString("StatusMuteOn");
									break;
								}

								default:
								{
									retStr = "---";
									break;
								}
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// OSD（On Screen Display）投写文字列取得
		/// </summary>
		/// <returns>OSD投写文字列</returns>
		public string f_GetOSDMuteString()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// OSD(Onscreen Display)取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqDispOSDEnabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ"OFF"を仮セット
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が通常動作状態以外の場合
						if (m_LastRunningState != 1)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							switch (m_LastOSDMuteState)
							{
								// OSDミュートOFF
								case 0:
								{
									// OFFを返す
									retStr = m_Resources.GetString("StatusMuteOff");
									break;
								}

								default:
								{
									// Values above 10 are unknown and show "---"; any other
									// nonzero value, for example 3, shows ON.
									if (m_LastOSDMuteState > 10)
									{
										// "---"を返す
										retStr = "---";
									}
									else
									{
										// ONを返す
										retStr = m_Resources.GetString("StatusMuteOn");
									}
									break;
								}
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// プロジェクタ温度1文字列取得
		/// </summary>
		/// <returns>プロジェクタ温度1文字列</returns>
		public string f_GetTemperature1String()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// 温度1取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqTemperature1Enabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ温度文字列を返す
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が通常動作状態以外の場合
						if (m_LastRunningState != 1)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							// Temperature 1 needs the profile flag, a live connection, running
							// state 1 and a value actually obtained (blnGetVal); only then is
							// srtVal formatted by GetTemperatureString.
							if (m_Temperature1.blnGetVal)
							{
								retStr = GetTemperatureString(m_Temperature1.srtVal);
							}
							else
							{
								retStr = "---";
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// プロジェクタ温度2文字列取得
		/// </summary>
		/// <returns>プロジェクタ温度2文字列</returns>
		public string f_GetTemperature2String()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// 温度2取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqTemperature2Enabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ温度文字列を返す
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が通常動作状態以外の場合
						if (m_LastRunningState != 1)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							// Same gate as temperature 1, applied to the second sensor's flag and
							// value.
							if (m_Temperature2.blnGetVal)
							{
								retStr = GetTemperatureString(m_Temperature2.srtVal);
							}
							else
							{
								retStr = "---";
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// プロジェクタ温度3文字列取得
		/// </summary>
		/// <returns>プロジェクタ温度3文字列</returns>
		public string f_GetTemperature3String()
		{
			string retStr;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// 温度3取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqTemperature3Enabled)
			{
				// "---"を返す
				retStr = "---";
			}
			else 
			{
				// 接続状態、稼働状態をチェックし、問題なければ温度文字列を返す
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 稼働状態が通常動作状態以外の場合
						if (m_LastRunningState != 1)
						{
							// "---"を返す
							retStr = "---";
						}
						else
						{
							// Same gate as temperature 1, applied to the third sensor's flag and
							// value.
							if (m_Temperature3.blnGetVal)
							{
								retStr = GetTemperatureString(m_Temperature3.srtVal);
							}
							else
							{
								retStr = "---";
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

    //
    // 通信デバイス文字列取得
    //
    public string f_GetDeviceString()
    {
      string retStr;
	  
      // Every connection type other than LAN is shown as RS-232C.
      if (m_ConnectType == PelviNex.DeviceType.LAN_DEV)
      {
        retStr = m_Resources.GetString("DeviceStrLan");
      }
      else
      {
        retStr = m_Resources.GetString("DeviceStrRS232C");
      }

			return retStr;
    }

    //
    // ポート番号取得
    //
    public string f_GetPortString()
    {
			string retStr;
			
			// For LAN the port column shows m_ConnectNumber; for a serial connection it shows
			// m_ConnectName, which for LAN appears in the setting column instead.
			if (m_ConnectType == PelviNex.DeviceType.LAN_DEV)
			{
				retStr = m_ConnectNumber ?? "";
			}
			else
			{
				retStr = m_ConnectName ?? "";
			}

      return retStr;
    }


	/// <summary>
    /// MACアドレス取得
    /// </summary>
    /// <returns>MACアドレス</returns>
    public string f_GetMACAddressString()
    {
      string retStr;		// 返却用文字列

			// 未接続、接続失敗の場合
			if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
					(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
					(m_ConnectType != PelviNex.DeviceType.LAN_DEV))
			{
        // "---"を返す
        retStr = "---";
			}
			else 
			{
        // Shown only for a LAN connection that is not unconnected or failed; the value comes from
        // the MacAddressString property.
        retStr = this.MacAddressString;
			}

      return retStr;
    }

		/// <summary>
    /// MACアドレス2取得
    /// </summary>
    /// <returns>MACアドレス2</returns>
    public string f_GetMACAddress2String()
    {
      string retStr;		// 返却用文字列

			// 未接続、接続失敗の場合
			if ((m_csConnectionStatus == CONNECTION_STATUS.CS_UNCONNECTION) ||
					(m_csConnectionStatus == CONNECTION_STATUS.CS_CONNECTFAILED) ||
					(m_ConnectType != PelviNex.DeviceType.LAN_DEV))
			{
        // "---"を返す
        retStr = "---";
			}
			else 
			{
        // Same conditions as the first MAC address, reading MacAddress2String.
        retStr = this.MacAddress2String;
			}

      return retStr;
    }

		//
    // 設定区分文字列取得
    //
    public string f_GetSettingString()
    {
			string retStr;
			
			// The setting column carries m_ConnectName only for LAN and "---" for every other
			// connection type.
			if (m_ConnectType == PelviNex.DeviceType.LAN_DEV)
			{
				retStr = m_ConnectName ?? "";
			}
			else
			{
				retStr = "---";
			}

      return retStr;
    }

		//
    // 設定名称文字列取得
    //
    public string f_GetSettingNameString()
    {
			return m_SettingName ?? "";
    }


		/// <summary>
    /// 機器のモデル名称文字列取得
    /// </summary>
    /// <returns>モデル名称文字列</returns>
    public string f_GetModelNameString()
    {
			string retStr;		// 返却用文字列

			
			// The connection check comes before the profile check, so an unconnected projector
			// shows "---" even when a profile is loaded.
			switch (m_csConnectionStatus)
			{
				case CONNECTION_STATUS.CS_UNCONNECTION:
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// "---"を返す
					retStr = "---";
					break;
				}

				default:
				{
					// 機器プロファイルが読み込まれていない場合
					if (m_CurrentProfile == null)
					{
						// "---"を返す
						retStr = "---";
					}
					// モデル名称取得フラグが無効の場合
					else if (!m_CurrentProfile.ReqMonitorNameEnabled)
					{
						// "---"を返す
						retStr = "---";
					}
					else
					{
						// A null model name is shown as an empty string, not "---".
						retStr = m_LastModelName ?? "";
					}
					break;
				}
			}


			return retStr;
    }

		/// <summary>
		/// ユーザ定義コメント文字列取得
		/// </summary>
		/// <returns>ユーザ定義コメント文字列</returns>
		public string f_GetUserCommentString()
		{
			return m_Comment ?? "";
		}

		/// <summary>
		/// 機器本体名称文字列取得
		/// </summary>
		/// <returns>機器本体名称文字列</returns>
		public string f_GetProjectorNameString()
		{
			string retStr;		// 返却用文字列

			// 未接続、接続失敗の場合
			switch (m_csConnectionStatus)
			{
				// Unlike most columns, an unconnected or failed projector shows an empty name
				// rather than "---".
				case CONNECTION_STATUS.CS_UNCONNECTION:
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// 空文字を返す
					retStr = "";
					break;
				}

				default:
				{
					retStr = m_LastProjectorName ?? "";
					break;
				}
			}

			return retStr;
		}

		/// <summary>
		/// 映像入力端子文字列取得
		/// </summary>
		/// <returns>映像入力端子文字列</returns>
		public string f_GetInputTerminalString()
		{
			// "---" is preset so each failed condition below can simply leave it: no profile,
			// terminal requests disabled, invalid monitor ID, no live connection or running state
			// other than 1.
			string retStr = "---";		// 返却用文字列

			// 機器プロファイルが読み込まれている場合
			if (m_CurrentProfile != null)
			{
				// 「映像入力端子」取得可の場合
				if (m_CurrentProfile.ReqPictureSelectEnabled)
				{
					// モニタIDが有効の場合
					if (m_blnProjectorIDValidate)
					{
						// 接続状態、稼働状態をチェックし、問題なければ対応する「映像入力端子」を返す
						switch (m_csConnectionStatus)
						{
							case CONNECTION_STATUS.CS_UNCONNECTION:
							case CONNECTION_STATUS.CS_CONNECTFAILED:
							{
								// "---"を返す
								break;
							}

							default:
							{
								// 稼働状態が通常動作状態以外の場合
								if (m_LastRunningState != 1)
								{
									// "---"を返す
								}
								else
								{
									// The first terminal whose Number equals m_LastInputSignal
									// supplies the name; with no match the result stays "---".
									foreach (CInputTerminal pJ in m_CurrentProfile.Terminals.Terminals)
									{
										// 選択された映像入力端子を有するかチェック
										if (pJ.Number == m_LastInputSignal)
										{
											// 名称を取得
											retStr = pJ.Name;
											// 取得したら終了
											break;
										}
									}
								}
								break;
							}
						}
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// ランプ動作モード文字列取得
		/// </summary>
		/// <returns>ランプ動作モード</returns>
		public string f_GetLampModeString()
		{
			string retStr = null;		// 返却用文字列

			// 機器プロファイルが読み込まれていない場合
			if (m_CurrentProfile == null)
			{
				// "---"を返す
				retStr = "---";
			}
			// ランプ動作モード取得フラグが無効の場合
			else if (!m_CurrentProfile.ReqLampMode)
			{
				// "---"を返す
				retStr = "---";
			}
			else
			{
				// 接続状態、稼働状態をチェックし、問題なければ対応するランプ動作モードを返す
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// "---"を返す
						retStr = "---";
						break;
					}

					default:
					{
						// 0 gives normal, 1 gives eco and 2 gives "---".
						switch ((byte)m_LampMode)
						{
							// ノーマル
							case 0:
							{
								retStr = m_Resources.GetString("LampModeNormal");
								break;
							}

							// エコ
							case 1:
							{
								retStr = m_Resources.GetString("LampModeEco");
								break;
							}

							// 不明
							case 2:
							{
								// "---"
								retStr = "---";
								break;
							}
							// Any other value leaves retStr at its initial null, so this method
							// can return null for an unexpected lamp mode.
							default:
							{
								break;
							}
						}
						break;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// ランプ残時間文字列取得
		/// </summary>
		/// <returns>ランプ残時間</returns>
		public string f_GetRemainingLampTimeString()
		{
			string retStr;		// 返却用文字列

			switch (m_csConnectionStatus)
			{
				case CONNECTION_STATUS.CS_UNCONNECTION:
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// "---"を返す
					retStr = "---";
					break;
				}

				default:
				{


					byte dsplampType = m_bytDspLampType;
					// The display type selects the format: 0 shows whole hours from seconds, 9
					// means the model has no lamp display, and every other value shows the
					// remaining percentage.
					switch (dsplampType)
					{
						case 0:
							{
								// 時間表示の場合
								// 秒を時間に変換する
								int hhLampUsage = m_lngLampRemainTime / 3600;
								// Integer division truncates, for example 7199 seconds gives "1"
								// and 7200 gives "2".
								retStr = hhLampUsage.ToString();
							}
							break;
						case 9:
							{
								// 表示未対応機種の場合
								retStr = "---";
							}
							break;
						default:
							{
								// 百分率表示の場合
								int percent = m_lngLampRemainPercent;
								// The percentage is shown as, for example, "45 %", with a space
								// before the sign.
								retStr = percent.ToString() + " %";
							}
							break;
					}


				}
					break;
			}

			return retStr;
		}

		/// <summary>
    /// ランプ使用時間文字列取得
    /// </summary>
    /// <returns>ランプ使用時間文字列</returns>
    public string f_GetLampUsageString()
    {
      string retStr;		// 返却用文字列

      switch (m_csConnectionStatus)
      {
        case CONNECTION_STATUS.CS_UNCONNECTION:
        case CONNECTION_STATUS.CS_CONNECTFAILED:
        {
          // "---"を返す
          retStr = "---";
          break;
        }

        // Hour meter seconds are divided down to whole hours and right-aligned to width 4, for
        // example 36000 seconds gives "  10"; display type 9 gives "---".
        default:
        {
          // ランプ表示未対応の場合は"---"表記
          if (m_bytDspLampType != 9)
          {
            // 秒を時間に変換する
            retStr = String.Format("{0,4:D}", m_lngLampHourMeter / 3600);
          }
          else
          {
            // "---"を返す
            retStr = "---";
          }
          break;
        }
      }

      return retStr;
    }

    /// <summary>
    /// フィルタ使用時間文字列取得
    /// </summary>
    /// <returns>フィルタ使用時間文字列</returns>
    public string f_GetFilterUsageString()
    {
      string retStr;		// 返却用文字列

      switch (m_csConnectionStatus)
      {
        case CONNECTION_STATUS.CS_UNCONNECTION:
        case CONNECTION_STATUS.CS_CONNECTFAILED:
        {
          // "---"を返す
          retStr = "---";
          break;
        }

        // Filter usage uses the same width-4 hour format, for example 7200 seconds gives "   2",
        // unless the filter display type is 9.
        default:
        {
          // フィルタ表示未対応の場合は"---"表記
          if (m_bytDspFilterType != 9)
          {
            // 秒を時間に変換する
            retStr = String.Format("{0,4:D}", m_lngFilterUsage / 3600);
          }
          else
          {
            // "---"を返す
            retStr = "---";
          }
          break;
        }
      }

      return retStr;
		}

		/// <summary>
		/// ランプ2残時間文字列取得
		/// </summary>
		/// <returns>ランプ2残時間</returns>
		public string f_GetRemainingLamp2TimeString()
		{
			string retStr;		// 返却用文字列


			switch (m_csConnectionStatus)
			{
				case CONNECTION_STATUS.CS_UNCONNECTION:
				case CONNECTION_STATUS.CS_CONNECTFAILED:
				{
					// "---"を返す
					retStr = "---";
					break;
				}

				default:
				{


					byte dsplamp2Type = m_bytDspLamp2Type;
					// Same three-way display rule as the first lamp, applied to the second lamp's
					// type, time and percentage.
					switch (dsplamp2Type)
					{
						case 0:
							{
								// 時間表示の場合
								// 秒を時間に変換する
								int hhLampUsage = m_lngLamp2RemainTime / 3600;
								retStr = hhLampUsage.ToString();
							}
							break;
						case 9:
							{
								// 表示未対応機種の場合
								retStr = "---";
							}
							break;
						default:
							{
								// 百分率表示の場合
								int percent = m_lngLamp2RemainPercent;
								retStr = percent.ToString() + " %";
							}
							break;
					}


				}
					break;
			}

			return retStr;
		}

    /// <summary>
    /// 残りフィルタ寿命時間文字列取得
    /// </summary>
    /// <returns>残りフィルタ寿命時間文字列</returns>
    public string f_GetRemainingFilterUsageString()
    {
      string retStr;		// 返却用文字列

      switch (m_csConnectionStatus)
      {
        case CONNECTION_STATUS.CS_UNCONNECTION:
        case CONNECTION_STATUS.CS_CONNECTFAILED:
        {
          // "---"を返す
          retStr = "---";
          break;
        }

        default:
        {
          int lngFillterReplacementTime;

          // A negative usage (for example -1) or a warning time that is not positive falls through
          // to "---".
          int lngFilterUsage = m_lngFilterUsage;
          // フィルタ使用時間が-1の時はフィルタ使用時間が不明なため残りフィルタ寿命時間を表示しない
          if (lngFilterUsage >= 0)
          {
            // フィルタ交換推奨時間が取得できなかった時はフィルタ交換推奨時間が不明なため表示しない
            lngFillterReplacementTime = m_lngFilterWarnTime;
            // A positive remainder is rounded up to whole hours, for example 36000 - 3601 = 32399
            // seconds gives (32399 + 3599) / 3600 = 9.
            if (lngFillterReplacementTime > 0)
            {
              // 残りフィルタ寿命時間 = フィルタ交換推奨時間（単位：時間）- フィルタ使用時間（単位：時間）
              int remaining = lngFillterReplacementTime - lngFilterUsage;

              // 残りフィルタ寿命時間が0時間より大きい場合
              if (remaining > 0)
              {
                // 小数点以下切り上げ
                int intFilterUseTime = (lngFillterReplacementTime - lngFilterUsage + 3600 - 1) / 3600;
                retStr = intFilterUseTime.ToString();
              }
              else
              {
                // 余り時間取得
                int intFilterUseTime = remaining / 3600;
                // A zero or negative remainder is truncated toward zero, for example -5400 seconds
                // gives "-1" and -3000 gives "0", so an overdue filter can show a negative count.
                retStr = intFilterUseTime.ToString();
              }
              // This break leaves the switch with the computed value and skips the "---"
              // assignment below.
              break;
            }
          }
          // "---"を返す
          retStr = "---";
          break;
        }
      }

      return retStr;
    }


		//
    // エラー記入内容取得
    //
    public string f_GetRemarkString(bool blnViewSingleLine, bool blnNewErrorOnly)
    {
      // Flags are indexed by category: 0 power, 1 fan, 2 inverter, 3 backlight, 4 temperature, 5
      // no signal, 6 option board; in multi-line mode slot 0 just records that a message exists.
      bool[] errBool = { false, false, false, false, false, false, false };
			string retStr = "";

			if (blnViewSingleLine)
			{
				switch (m_csConnectionStatus)
				{
					case CONNECTION_STATUS.CS_UNCONNECTION:
					case CONNECTION_STATUS.CS_CONNECTFAILED:
					{
						// In single-line mode an unconnected or failed projector gives an empty
						// remark.
						return retStr;
					}

					default:
					{
						// エラーメッセージを取得
						retStr = this.GetPjErrMessage(0, blnNewErrorOnly);
						// The error list is only used as a fallback when GetPjErrMessage returns
						// nothing, and only its first entry is classified.
						if (retStr.Length == 0 && m_CurrentErrorList.Count > 0)
						{
							// The high nibble picks the category, for example 0x93 & 0xf0 = 0x90,
							// which falls in the lamp case; codes outside the listed nibbles add
							// nothing.
							switch ((int)m_CurrentErrorList[0] & 0xf0)
							{
								// 電源系エラー
								case 0x70:
								{
									if (!errBool[0])
									{
										errBool[0] = true;
										retStr += m_Resources.GetString("RemarkPowerError");
									}
									break;
								}

								// ファンエラー
								case 0x80:
								{
									if (!errBool[1])
									{
										errBool[1] = true;
										retStr += m_Resources.GetString("RemarkFanError");
									}
									break;
								}

								// ランプ系エラー
								case 0x90:
								{
									// Within the 0x90 group only code 0x91 selects the backlight
									// text; every other 0x9x code, such as 0x93, selects the
									// inverter text.
									if ((int)m_CurrentErrorList[0] != 0x91)
									{
										if (!errBool[2])
										{
											errBool[2] = true;
											retStr += m_Resources.GetString("RemarkInverterError");
										}
									}
									else
									{
										if (!errBool[3])
										{
											errBool[3] = true;
											retStr += m_Resources.GetString("RemarkBacklightError");
										}
									}
									break;
								}

								// 温度エラー
								case 0xa0:
								{
									if (!errBool[4])
									{
										errBool[4] = true;
										retStr += m_Resources.GetString("RemarkTemperatureError");
									}
									break;
								}

								// 入力信号なし
								case 0xb0:
								{
									if (!errBool[5])
									{
										errBool[5] = true;
										retStr += m_Resources.GetString("RemarkNoSignal");
									}
									break;
								}

								// オプションボードエラー
								case 0xc0:
								{
									if (!errBool[6])
									{
										errBool[6] = true;
										retStr += m_Resources.GetString("RemarkOptionBoardError");
									}
									break;
								}
							}
						}

						// The list cell shows only the first line: "A\r\nB" is cut at "\n" to
						// "A\r" and then at "\r" to "A".
						if (!String.IsNullOrEmpty(retStr) && retStr.IndexOf("\n") != -1)
						{
							retStr = retStr.Substring(0, retStr.IndexOf("\n"));
							if (retStr.IndexOf("\r") != -1)
							{
								retStr = retStr.Substring(0, retStr.IndexOf("\r"));
							}
						}
						break;
					}
				}
			}
			else
			{
				// Multi-line mode keeps the full message, with line breaks, for tooltips and
				// detail views.
				retStr = this.GetPjErrMessage(0, blnNewErrorOnly);

				// 最後のエラーリストを保存する
				if (blnNewErrorOnly)
				{
					// After the message is fetched, the current error codes are copied into
					// m_LastErrorList, duplicates and order kept; this happens only when
					// new-errors-only is requested.
					m_LastErrorList.Clear();
					foreach (int curLast in m_CurrentErrorList)
					{
						m_LastErrorList.Add(curLast);
					}
				}

				if (retStr.Length != 0)
				{
					errBool[0] = true;
				}

				// When all errors are wanted and there is no message, the no-error text plus
				// "\r\n" is returned, so the result is never empty in that mode.
				if (!blnNewErrorOnly && !errBool[0])
				{
					// エラーなし
					retStr += m_Resources.GetString("RemarkNoError");

					// 改行
					retStr += "\r\n";
				}
			}

			return retStr;
    }

    /// <summary>
    /// ランプ異常ビット状態取得
    /// </summary>
    /// <param name="lampNum">ランプ番号(ランプ1は1、ランプ2は2を設定する。)</param>
    /// <returns>エラーがあればtrue、なければfalse</returns>
    public bool f_LampErrorBitEnabled(int lampNum)
    {
      bool blnEnable = false;

			// Any lamp number other than 2, including 0 or 3, checks the lamp 1 bits.
			if (lampNum != 2)
			{
				if (((m_lngErrorSts & 0x40) != 0) ||
					  ((m_lngErrorSts & 0x80) != 0) ||
					  ((m_lngErrorSts & 0x100) != 0) ||
					  ((m_lngErrorSts & ERRBIT19) != 0) ||
					  ((m_lngErrorSts & ERRBIT20) != 0))
				{
					blnEnable = true;
				}
			}
			else
			{
				// Lamp 2 is checked against its own set of five bits; any one being set returns
				// true.
				if (((m_lngErrorSts & ERRBIT10) != 0) ||
					 ((m_lngErrorSts & ERRBIT22) != 0) ||
					 ((m_lngErrorSts & ERRBIT23) != 0) ||
					 ((m_lngErrorSts & ERRBIT24) != 0) ||
					 ((m_lngErrorSts & ERRBIT25) != 0))
				{
					blnEnable = true;
				}
			}

      return blnEnable;
    }

		/// <summary>
		/// 新規発生のエラー記入内容取得(アイコンツールチップ表示用)
		/// </summary>
		public string[] f_GetNewRemarkStrings()
		{
			string remarkStr;				// 備考
			string[] retArray = null;		// 返却用
			String[] separator = { "\r\n" };
			
			// Asks for the multi-line, new-errors-only remark, which also refreshes
			// m_LastErrorList as a side effect.
			remarkStr = this.f_GetRemarkString(false, true);
			if ((remarkStr != null) && (remarkStr != ""))
			{
				// Splitting on "\r\n" with empty entries removed turns "A\r\nB\r\n" into two
				// lines; an empty remark leaves the result null, not an empty array.
				retArray = remarkStr.Split(separator, StringSplitOptions.RemoveEmptyEntries);
			}

			return retArray;
		}
	}
}
