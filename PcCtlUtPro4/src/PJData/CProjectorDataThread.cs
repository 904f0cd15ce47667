using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using PelviNex;

namespace PJData
{
	public partial class CProjectorDataThread : CProjectorData, IDisposable
	{
		//----------------------------------------------------------
		//	定数定義
		//----------------------------------------------------------
		// 通信タイムアウト初期値
		public const int INIT_TRANSPORT_TIMEOUT = 5000;

		// プロジェクタEncodingのコードページ初期値
		public const int INIT_PJENCODING_CODEPAGE = 932;

		// プロジェクタのコードページ初期値
		public const int INIT_PJ_CODEPAGE = 1;

		// キュー用Mutex名のキーワード
		public const string MUTEXKEYWORD_QUEUE = "Queue";

		// 温度センサー番号の範囲
		public const int TEMPERATURE_SENSOR_MIN = 1;
		public const int TEMPERATURE_SENSOR_MAX = 3;

		// タイルマトリクスON
		public const int TILEMATRIX_ON = 2;

		// 送信間隔
		public const int SEND_INTERVAL = 6000000;

		//----------------------------------------------------------
		// イベント定義
		//----------------------------------------------------------
		public event UpdateProgressDelegate UpdateProgress;

		public event ProcessCompletedDelegate ProcessCompleted;

		public event ProcessErrorDelegate ProcessError;

		public event OnSendDelegate OnSend;

		public event OnReceiveDelegate OnReceive;

		public event ProcessCompletedInScheduleDelegate ProcessCompletedInSchedule;

		public event ProcessErrorInScheduleDelegate ProcessErrorInSchedule;

		protected void raise_ProcessCompleted(object result, int dataID, CThreadCommandBase.ThreadCommand cmd)
		{
			ProcessCompletedDelegate handler = this.ProcessCompleted;
			if (handler != null)
				handler(result, dataID, cmd);
		}

		protected void raise_ProcessCompletedInSchedule(object result, int dataID, CThreadCommandBase.ThreadCommand cmd, int ScheduleId, ValueType ExcDateTime)
		{
			ProcessCompletedInScheduleDelegate handler = this.ProcessCompletedInSchedule;
			if (handler != null)
				handler(result, dataID, cmd, ScheduleId, ExcDateTime);
		}

		protected void raise_ProcessErrorInSchedule(string result, List<int> dataIDList, CThreadCommandBase.ThreadCommand cmd, int ScheduleId, int code, ValueType ExcDateTime, CThreadCommandBase thCmd, int sendGroupID)
		{
			ProcessErrorInScheduleDelegate handler = this.ProcessErrorInSchedule;
			if (handler != null)
				handler(result, dataIDList, cmd, ScheduleId, code, ExcDateTime, thCmd, sendGroupID);
		}

		// コンストラクタ
		protected CProjectorDataThread()
		{

		}

		public CProjectorDataThread(PjManager PjControlInterface, CProfileList profiles, int threadID, bool blnOfflineMode)
		{
			f_Constructor(PjControlInterface, profiles, threadID, blnOfflineMode);
		}

		//破棄処理
		private void DisposeResources()
		{
			f_Finalize();
		}

		//ファイナライズ処理
		private void FinalizeResources()
		{
			f_Finalize();
		}

		~CProjectorDataThread()
		{
			Dispose(false);
		}

		//------------------------------------------------------------------------------
		// public protected private変数の定義
		//------------------------------------------------------------------------------

		public int m_intPJEncodingCodepage;
		public int m_intPJCodepage;

		public PjManager m_PjManager;
		private Mutex m_pjMutex;
			
		//プロジェクタのコネクション状態
		private CONNECTION_STATUS m_csConnectionStatus;

		private Thread WorkThread;

		//ワークスレッドの存在確認
		private bool m_blnThreadExist;

		//プログレスバー用インターフェイス
		private int m_intMaxProgress;
		private int m_intValueProgress;

		// 選択しているプロジェクタのタイムアウト時間
		private int m_TimeOut;

		//スレッド待機用イベントオブジェクト
		private ManualResetEvent threadWait;

		//オフライン用プロジェクタ
		protected COfflineProjector m_opOfflineProjector;
		
		//スレッド中断用テストプロパティ
		private bool m_blThreadAbort = false;

		//受信データ受渡し用のリストビューアイテム
		private ListViewItem m_ViewItem;

		//受信データ受渡し用のリストビューアイテム更新フラグ
		private bool m_ListViewItemUpdate;

		//受信データ受渡し用の受信データ長
		private int m_ReceiveDataLen;

		//受信データ受渡し用の受信データ
		private Byte[] m_ReceiveData;

		//現在選択されているプロファイル
		private CProfile m_CurrentProfile;

		//リソースアクセス用のクラス
		protected CommonLib.CResourceAccess m_Resources;

		//プロファイル情報
		protected CProfileList m_Profiles;

		//NECP通信用オブジェクト
		protected PjControl m_Transport;

		//スレッドキュー
		protected Queue threadQueue;
		protected Queue threadQueueSync;

		//アボート指示フラグ
		protected bool m_blnForcedAbort;

		//停止命令フラグ
		protected bool m_blnStop;

		//オフラインフラグ
		protected OFFLINE_MODE m_intOfflineMode;

		//最後にキャプチャしたNECP通信で発生したエラーコード
		protected PjException m_LastPjException;

		//通信途中にエラーが発生したか？
		protected bool m_blnTransportError;

		//NAK(ビジー)受信したか？
		protected bool m_blnTransportNAK;

		//mutexオブジェクト
		protected Mutex m_ThreadMutex;

		//mutexオブジェクトがロックされたかのフラグ
		protected bool m_isLocked;

		//プロパティ作成関数
		public CONNECTION_STATUS ConnectionStatus
		{
			get
			{
				return this.m_csConnectionStatus;
			}
			set
			{
				this.m_csConnectionStatus = value;
			}
		}

		public bool IsTransportError
		{
			get
			{
				return this.m_blnTransportError;
			}
			set
			{
				this.m_blnTransportError = value;
			}
		}

		public bool IsTransportNAK
		{
			get
			{
				return this.m_blnTransportNAK;
			}
			set
			{
				this.m_blnTransportNAK = value;
			}
		}

		public PjException LastPjException
		{
			get
			{
				return this.m_LastPjException;
			}
		}

		public bool IsConnected
		{
			get
			{
				if ((this.m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) && (this.m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED))
					return true;
				else
					return false;
			}
		}

		public int MaxProgress
		{
			get
			{
				return this.m_intMaxProgress;
			}
		}

		public int ValueProgress
		{
			get
			{
				return this.m_intValueProgress;
			}
		}

		public byte[] ReceiveData
		{
			get
			{
				return m_ReceiveData;
			}
		}

		public int ReceiveDataLen
		{
			get
			{
				return m_ReceiveDataLen;
			}
		}

		public ValueType LastAccessDateTime
		{
			get
			{
				return this.m_Transport.LastAccessDateTime;
			}
		}

		public ListViewItem ViewItem
		{
			get
			{
				this.m_ListViewItemUpdate = false;
				return this.m_ViewItem;
			}
		}

		public bool ListViewItemUpdate
		{
			get
			{
				return this.m_ListViewItemUpdate;
			}
		}

		public CProfile CurrentProfile
		{
			get
			{
				return this.m_CurrentProfile;
			}
		}

		public bool IsStandby
		{
			get
			{
				if ((this.m_csConnectionStatus != CONNECTION_STATUS.CS_UNCONNECTION) &&
					(this.m_csConnectionStatus != CONNECTION_STATUS.CS_CONNECTFAILED) &&
					(this.m_LastRunningState != 1))
					return true;
				else
					return false;
			}
		}

		public CIconDispData IconData
		{
			get
			{
				if (this.m_ViewItem.Tag != null)
					return (CIconDispData)this.m_ViewItem.Tag;
				else
					return null;
			}
		}

		//------------------------------------------------------------------------------
		// Immediate 初期化
		//------------------------------------------------------------------------------
		protected void f_Constructor(PjManager PjControlInterface, CProfileList profiles, int threadID, bool blnOfflineMode)
		{
			m_opOfflineProjector = new COfflineProjector();
			if((threadID & 1) != 0)
				m_opOfflineProjector.CreateOfflineProjector(1, 0 , 0);
			else
				m_opOfflineProjector.CreateOfflineProjector(0, 0 , 0);
			//変数初期化
			f_DataInit(PjControlInterface, profiles, threadID, blnOfflineMode);

			try
			{
				m_Resources = new CommonLib.CResourceAccess("PJDataRes","PJData");
				threadWait = new ManualResetEvent(false);
				threadQueue = new Queue();
				threadQueueSync = Queue.Synchronized(threadQueue);
			}
			catch(Exception e)
			{
				throw e;
			}

			//通信中のエラー
			m_blnTransportError = false;

			//NAK状態(ビジー)
			m_blnTransportNAK = false;

			//スレッド未生成
			m_blnThreadExist = false;

			m_isLocked = false;
		}

		//------------------------------------------------------------------------------
		// Immediate 終了処理
		//------------------------------------------------------------------------------
		protected void f_Finalize()
		{
			//スレッドの中断
			ThreadAbort();

			//アボートのフラグを立てる
			m_blnForcedAbort = true;

			if (this.m_Transport != null)
			{
				this.m_Transport.Dispose();
				this.m_Transport = null;
				this.f_ReleaseMultiMonitorMutex();
			}

			if (this.m_Resources != null)
			{
				this.m_Resources.Dispose();
				this.m_Resources = null;	
			}
		}

		//------------------------------------------------------------------------------
		// Immediate 変数初期化
		//------------------------------------------------------------------------------
		//notice notice notice notice notice notice notice notice notice notice
		//notice変数を増やしたら変数初期化とデータコピーを修正しておくこと
		//notice notice notice notice notice notice notice notice notice notice
		protected void f_DataInit(PjManager PjControlInterface, CProfileList profiles, int dataID, bool blnOfflineMode)
		{
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_UNCONNECTION;

			this.m_DataID = dataID;

			this.m_PjManager = PjControlInterface;

			this.m_Profiles = profiles;

			this.m_TimeOut = INIT_TRANSPORT_TIMEOUT;

			this.m_intPJEncodingCodepage = INIT_PJENCODING_CODEPAGE;
			this.m_intPJCodepage = INIT_PJ_CODEPAGE;

			m_lngErrorSts = 0;
			m_srtDmdErrorSts = 0;
			m_bytSwErrorSts = 0;
			m_bytPcErrorSts = 0;
			m_lngOtherErrorSts = 0;

			m_lngErrorStsCurrent = 0;
			m_srtDmdErrorStsCurrent = 0;
			m_bytSwErrorStsCurrent = 0;
			m_bytPcErrorStsCurrent = 0;
			m_lngOtherErrorStsCurrent = 0;

			// R1.5追加
			m_bytDspLampType			= 9;
			m_bytDspLamp2Type			= 9;
			m_bytDspFilterType			= 9;

			//プロジェクタ個体識別情報初期化
			this.m_blnProjectorIDValidate = false;

			this.m_blnMacAddressAvailable = false;
			this.m_blnMacAddress2Available = false;
			this.m_blnRunningStateAvailable = false;

			//ランプ・フィルタ使用時間関係エラーステータス
			this.m_LampFilterTimeErrorStatusCurrent = 0;

			if (this.m_LastPjException != null)
			{
				IDisposable d = this.m_LastPjException as IDisposable;
				if (d != null)
					d.Dispose();
			}

			this.m_LastPjException = new PjException(PjException.ErrorCode.NOERROR);

			//オフライン
			if (blnOfflineMode)
				this.m_intOfflineMode = OFFLINE_MODE.OM_OFFLINE;
			else
				this.m_intOfflineMode = OFFLINE_MODE.OM_ONLINE;

			this.m_pjMutex = null;
		}

		//------------------------------------------------------------------------------
		// Immediate 強制アボート確認関数
		//------------------------------------------------------------------------------
		protected bool CheckForcedAbort(bool blnClear)
		{
			bool blnForceAbort;

			blnForceAbort = this.m_blnForcedAbort;

			if (blnClear)
				this.m_blnForcedAbort = false;

			return blnForceAbort;
		}

		//------------------------------------------------------------------------------
		// Immediate アボート確認関数
		//------------------------------------------------------------------------------
		protected bool CheckStop(bool blnClear)
		{
			bool stop = false;
			Mutex mutex;

			mutex = new Mutex(false, m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
			if (mutex.WaitOne(System.Threading.Timeout.Infinite, false))
			{
				stop = this.m_blnStop;

				//スレッドキューのリセットと中断フラグのクリア
				if (blnClear)
				{
					if (stop)
					{
						//スレッドキューのリセット
						this.threadQueueSync.Clear();
						//スレッドの中断関数
						this.CommandAbort();

						this.m_blnThreadExist = false;
					}
					this.m_blnStop = false;
				}

				mutex.ReleaseMutex();
			}

			return stop;
		}

		//------------------------------------------------------------------------------
		// threadQueueにスレッドへの指示を追加
		//------------------------------------------------------------------------------
		protected void ThreadEnqueue(CThreadCommandBase cmd)
		{
			Mutex mutex;

			try
			{
				//スレッドキューをロック
				mutex = new Mutex(false, m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
				if (mutex.WaitOne(System.Threading.Timeout.Infinite, false))
				{
					//スレッドにアクセス要求を挿入する。
					threadQueueSync.Enqueue(cmd);

					threadWait.Set();

					//スレッドが生成されていない時にスレッド生成と指示処理開始
					if (this.m_blnThreadExist == false)
					{
						CreateThread();
					}

					mutex.ReleaseMutex();
				}
			}
			catch (Exception)
			{
			}
		}
						
		//------------------------------------------------------------------------------
		// 最後に取得した機種名から現在のプロファイルを更新
		//------------------------------------------------------------------------------
		protected bool UpdateCurrentProfile()
		{
			return m_Profiles.f_GetProfile(m_LastModelName, ref m_CurrentProfile);
		}

		//------------------------------------------------------------------------------
		// 温度表示文字列取得
		//  相対値×0.5=絶対値[℃]とし、摂氏と華氏を並べて返却
		// (例)				50.0℃/ 122.0°F
		//------------------------------------------------------------------------------
		protected string GetTemperatureString(short sCel)
		{
			float fCentigrade = (float)sCel * 0.5f;													// 絶対値(摂氏)

			string strCentigrade	= this.m_Resources.GetString("UnitCelsius");		// "℃"文字列の取得
			string strFahrenheit	= this.m_Resources.GetString("UnitFahrenheit");		// "°F"文字列の取得

			return string.Format("{0:f1}{1}/ {2:f1}{3}", fCentigrade, strCentigrade, (fCentigrade * 9.0f / 5.0f + 32.0f), strFahrenheit);
		}

		//-------------------------------------
		// スレッド処理
		//-------------------------------------
		//----------------------------------------------------------
		// ワークスレッドプロシージャ
		//---------------------------------------------------------- 
		protected void WorkThreadProc(Object stateInfo)
		{
			CThreadCommandBase threadAccess;
			Mutex mutex;

			mutex = new Mutex(false, m_DataID.ToString());
			if (mutex.WaitOne(System.Threading.Timeout.Infinite, false))
			{
				try
				{
					while(true)
					{
						//スレッド中断チェック
						if(m_blThreadAbort)
						{
							return;
						}
						
						if(IsThreadQueueExist(threadQueueSync))
						{
							try
							{
								threadAccess = (CThreadCommandBase)threadQueueSync.Dequeue();

								switch(threadAccess.Command)
								{
									case CThreadCommandBase.ThreadCommand.Connect:
										ConnectProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.Disconnect:
										DisconnectProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.ReConnect:
										ReConnectProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.AllUpdate:
										AllUpdateProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetPower:
										SetPowerProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetInputTerminal:
										SetInputTerminalProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetSoundTerminal:
										SetSoundTerminalProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetSoundMute:
										SetSoundMuteProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetOSDMute:
										SetOSDMuteProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetFanMode:
										SetFanModeProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetPictureMode:
										SetPictureModeProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetTileMatrix:
										SetTileMatrixProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetTileCompStatus:
										SetTileCompStatusProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetAspect:
										SetAspectProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.GetAllGain:
										GetAllGainProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.GetGain:
										GetGainProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetGain:
										SetGainProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetSaveSetting:
										SetSaveSettingProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SendCommand:
										//スレッド終了
										m_blnThreadExist = false;
										return;

									case CThreadCommandBase.ThreadCommand.Abort:
										//スレッド終了
										return;

									case CThreadCommandBase.ThreadCommand.Identification:
										FuncIdentificationProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetLayoutFix:
										SetLayoutFixProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetPowerSchedule:
										SetPowerProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetInputTerminalSchedule:
										SetInputTerminalProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetPictureMuteSchedule:
										//スレッド終了
										m_blnThreadExist = false;
										return;

									case CThreadCommandBase.ThreadCommand.SetSoundMuteSchedule:
										SetSoundMuteProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetOSDMuteSchedule:
										SetOSDMuteProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetMuteAllSchedule:
										//スレッド終了
										m_blnThreadExist = false;
										return;

									case CThreadCommandBase.ThreadCommand.SetSoundTerminalSchedule:
										SetSoundTerminalProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetPictureModeSchedule:
										SetPictureModeProc(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetTileMatrixSchedule:
										SetTileMatrixProcSchedule(threadAccess);
										break;

									case CThreadCommandBase.ThreadCommand.SetLayoutFixSchedule:
										SetLayoutFixProc(threadAccess);
										break;

									default:
										//スレッド終了
										m_blnThreadExist = false;
										return;
								}
							}
							catch (Exception)
							{
								//何もしない
							}
							continue;
						}
					}
				}
				finally
				{
					// Deleted or disposed during this run: only this thread can release the connection
					// lock it took, and Delete may have dropped its handle, so it is opened by name.
					if (m_csConnectionStatus == CONNECTION_STATUS.CS_DELETED || m_Resources == null)
					{
						using (Mutex connection = new Mutex(false, f_GetMultiMonitorMutexString()))
						{
							try { connection.ReleaseMutex(); } catch (Exception) { /* not held by this run */ }
						}
					}
					mutex.ReleaseMutex();
				}
			}

			WorkThread = null;
		}
		
		//----------------------------------------------------------
		// 指定スレッドキューの存在確認
		//----------------------------------------------------------
		protected bool IsThreadQueueExist(Queue queue)
		{
			Mutex mutex;
			bool existFlag = false;

			//スレッドキューをロック
			mutex = new Mutex(false, m_DataID.ToString() + MUTEXKEYWORD_QUEUE);
			if (mutex.WaitOne(System.Threading.Timeout.Infinite, false))
			{
				//スレッドキューが存在すれば
				if(queue.Count != 0)
				{
					//存在するのでそのまま返却
					existFlag = true;
				}
				else
				{
					//停止指示
					CThreadCommandAbort threadAccess = new CThreadCommandAbort();

					try
					{
						//スレッドキューに停止指示を埋め込む
						threadQueueSync.Enqueue(threadAccess);

						threadWait.Set();
					}
					catch(Exception)
					{
						//何もしない
					}

					//スレッドは存在しないに設定
					m_blnThreadExist = false;
				}

				mutex.ReleaseMutex(); 
			}

			return existFlag;
		}

		//-------------------------------------
		// Public関数
		//-------------------------------------

		#region Public関数
		//----------------------------------------------------------
		// Public アボート関数
		//----------------------------------------------------------
		public void ForcedAbort()
		{
			this.m_blnForcedAbort = true;
		}

		//----------------------------------------------------------
		// Public 中断関数
		//----------------------------------------------------------
		public void Stop()
		{
			if(threadQueueSync.Count != 0)
				this.m_blnStop = true;
		}

		//----------------------------------------------------------
		// Public プロファイル削除関数
		//----------------------------------------------------------
		public void Delete()
		{
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_DELETED;

			if(threadQueueSync.Count != 0)
			{
				//削除されたスレッドキューをすべて削除する
				threadQueueSync.Clear();

				//Threadは進行させつつ、スレッドキューのリセットと送信中ならEndを送る
				this.m_blnStop = true;

				//Threadは進行させつつ、送受信中でも強制的に中断する
				this.m_blnForcedAbort = true;
			}

			if (this.m_Transport != null)
			{
				this.m_Transport.Disconnect();
				this.f_ReleaseMultiMonitorMutex();
			}
			if (this.m_Transport != null)
				this.m_Transport.Dispose();
		}

		//----------------------------------------------------------
		// Public 接続設定再設定関数
		//----------------------------------------------------------
		public void ConnectionReset(CProjectorData newData)
		{
			this.m_csConnectionStatus = CONNECTION_STATUS.CS_DELETED;

			if(threadQueueSync.Count != 0)
			{
				//削除されたスレッドキューをすべて削除する
				threadQueueSync.Clear();

				//Threadは進行させつつ、スレッドキューのリセットと送信中ならEndを送る
				this.m_blnStop = true;

				//Threadは進行させつつ、送受信中でも強制的に中断する
				this.m_blnForcedAbort = true;
			}

			if (this.m_Transport != null)
			{
				this.m_Transport.Disconnect();
				this.f_ReleaseMultiMonitorMutex();
			}

			if (this.m_Transport != null)
				this.m_Transport.Dispose();

			m_Transport = null;

			//notice notice notice notice notice notice notice notice notice notice
			//notice変数を増やしたら変数初期化とデータコピーを修正しておくこと
			//notice notice notice notice notice notice notice notice notice notice
			f_DataInit(m_PjManager, m_Profiles, this.m_DataID, this.m_intOfflineMode == OFFLINE_MODE.OM_OFFLINE);

			//機種情報
			this.m_ConnectType = newData.ConnectType;
			this.m_LanType = newData.LanType;
			this.m_ConnectName = newData.ConnectName;
			this.m_ConnectNumber = newData.ConnectNumber;
			this.m_Comment = newData.Comment;
			this.m_SettingName = newData.SettingName;

			this.m_blCheckEnabled = newData.CheckEnabled;
			this.m_MonitorID = newData.MonitorID;
		}

		//----------------------------------------------------------
		// Public 接続先が同じか（ConnectionResetでコピーする接続設定を比較）
		//----------------------------------------------------------
		public bool f_IsConnectDestinationCompare(CProjectorData newData)
		{
			return (this.m_ConnectType == newData.ConnectType) &&
				(this.m_LanType == newData.LanType) &&
				(this.m_ConnectName == newData.ConnectName) &&
				(this.m_ConnectNumber == newData.ConnectNumber);
		}
				
		//----------------------------------------------------------
		// Public 強制切断関数
		//----------------------------------------------------------
		public void Cancel()
		{
			try
			{
				this.threadQueueSync.Clear();
				this.m_Transport.Cancel();
			}
			catch (Exception e)
			{
#if DEBUG 
				Debug.Print("■ CProjectorDataThread::Cancel   : " + e.Message);
#endif
			}
		}

		//----------------------------------------------------------
		// Public 切断関数
		//----------------------------------------------------------
		public void Disconnect()
		{
			CThreadCommandDisconnect threadAccess = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccess);
		}

		//----------------------------------------------------------
		// Public 再接続関数
		//----------------------------------------------------------
		public void ReConnect()
		{
			CThreadCommandReConnect threadAccess = new CThreadCommandReConnect();
			ThreadEnqueue(threadAccess);
		}

		//----------------------------------------------------------
		// Public 番号クリア関数
		//----------------------------------------------------------
		public void Clear()
		{
			// R1.1では何もしない
		}

		//----------------------------------------------------------
		// プロジェクタ接続
		//----------------------------------------------------------
		public void Connect(DeviceType type, string name, string number)
		{
			CommandConnect(type, name, number);
		}

		//----------------------------------------------------------
		// 状態更新要求関数
		//----------------------------------------------------------
		public void AllUpdate()
		{
			CThreadCommandAllUpdate threadAccess = new CThreadCommandAllUpdate();
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);

		} 

		//----------------------------------------------------------
		// 電源設定関数
		//----------------------------------------------------------
		public void SetPower(int state)
		{
			CThreadCommandSetPower threadAccess = new CThreadCommandSetPower();
			threadAccess.State = state;
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//------------------------------------------------------------
		// 入力端子設定関数
		//------------------------------------------------------------
		public void SetInputTerminal(int signal)
		{
			CThreadCommandSetInputTerminal threadAccess = new CThreadCommandSetInputTerminal();
			threadAccess.Signal = signal;
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//------------------------------------------------------------
		// オーディオミュート設定関数
		//------------------------------------------------------------
		public void SetSoundMute(int state)
		{
			CThreadCommandSetSoundMute threadAccess = new CThreadCommandSetSoundMute();
			threadAccess.State = state;
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//------------------------------------------------------------
		// OSDミュート設定関数
		//------------------------------------------------------------
		public void SetOSDMute(int state)
		{
			CThreadCommandSetOSDMute threadAccess = new CThreadCommandSetOSDMute();
			threadAccess.State = state;
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect  ();
			ThreadEnqueue(threadAccessDisconnect  );
		}

		//----------------------------------------------------------
		// 全ゲイン値取得関数
		//---------------------------------------------------------- 	
		public void GetAllGain()
		{
			CThreadCommandGetAllGain threadAccess = new CThreadCommandGetAllGain();
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//----------------------------------------------------------
		// ゲイン値取得関数
		//---------------------------------------------------------- 
		public void GetGain(List<CThreadCommandBase.GAIN_DETAIL_NO> gainIDList)
		{
			CThreadCommandGetGain threadAccess = new CThreadCommandGetGain();

			foreach (CThreadCommandBase.GAIN_DETAIL_NO gainID in gainIDList)
				threadAccess.GainIDList.Add(gainID);

			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//----------------------------------------------------------
		// ゲイン値取得関数
		//---------------------------------------------------------- 
		public void GetGain(CThreadCommandBase.GAIN_DETAIL_NO gainID)
		{
			List<CThreadCommandBase.GAIN_DETAIL_NO> gainIDList = new List<CThreadCommandBase.GAIN_DETAIL_NO>();

			gainIDList.Add(gainID);

			this.GetGain(gainIDList);
		}

		//----------------------------------------------------------
		// ゲイン値設定関数
		//---------------------------------------------------------- 
		public void SetGain(CThreadCommandBase.GAIN_DETAIL_NO gainID, int subNo, CThreadCommandBase.GAIN_ADJUST_MODE mode, short value)
		{
			CThreadCommandSetGain threadAccess = new CThreadCommandSetGain();
			threadAccess.GainID = gainID;
			threadAccess.SubNumber = subNo;
			threadAccess.Mode = mode;
			threadAccess.Value = value;
			ThreadEnqueue(threadAccess);	

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//----------------------------------------------------------
		// タイル位置確定の別スレッド呼出
		//---------------------------------------------------------- 
		public void SetLayoutFix(Hashtable targetPosList, short hPart, short vPart)
		{
			CThreadCommandSetLayoutFix threadAccess = new CThreadCommandSetLayoutFix();

			threadAccess.TargetPosList = (Hashtable)targetPosList.Clone();
			threadAccess.HPartNum = hPart;
			threadAccess.VPartNum = vPart;

			ThreadEnqueue(threadAccess);	

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//----------------------------------------------------------
		// プロジェクタ識別情報取得
		//---------------------------------------------------------- 
		public void FuncIdentification()
		{
			CThreadCommandIdentification threadAccess = new CThreadCommandIdentification();
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}

		//----------------------------------------------------------
		// 音声端子設定関数
		//---------------------------------------------------------- 
		public void SetSoundTerminal(int signal)
		{
			CThreadCommandSetSoundTerminal threadAccess = new CThreadCommandSetSoundTerminal();
			threadAccess.Signal = signal;
			ThreadEnqueue(threadAccess);

			CThreadCommandDisconnect threadAccessDisconnect = new CThreadCommandDisconnect();
			ThreadEnqueue(threadAccessDisconnect);
		}
		#endregion
	}
}
