using System;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// スケジュール情報アクセスクラス
	/// </summary>
	public class CScheduleData : IDisposable
	{
		/// <summary>
		/// スケジュール対象の種別
		/// </summary>
		public enum TARGET_TYPE
		{
			/// <summary>
			/// プロジェクター
			/// </summary>
			TT_PROJECTOR = 1,
			/// <summary>
			/// グループ
			/// </summary>
			TT_GROUP = 0
		}
		/// <summary>
		/// スケジュールの動作（機能）ID
		/// スケジュールの制御で送信する信号のIDはPJスケジュール記憶機能関連等でインデックスが変わる可能性がある
		/// </summary>
		public enum FUNCTION_ID
		{
			/// <summary>
			/// レイアウト調整
			/// </summary>
			FID_ADJUSTLAYOUT = 16,
			/// <summary>
			/// タイルマトリックスOFF
			/// </summary>
			FID_TILEMATRIXOFF = 15,
			/// <summary>
			/// タイルマトリックスON
			/// </summary>
			FID_TILEMATRIXON = 14,
			/// <summary>
			/// 映像モード機能追加（H22.11）
			/// </summary>
			FID_PICMODE = 13,
			/// <summary>
			/// 音声端子
			/// </summary>
			FID_SNDCHANGE = 12,
			/// <summary>
			/// 入力端子
			/// </summary>
			FID_INPUTCHANGE = 11,
			/// <summary>
			/// 全ミュート
			/// </summary>
			FID_ALLMUTEOFF = 10,
			FID_ALLMUTEON = 9,
			/// <summary>
			/// OSDミュート
			/// </summary>
			FID_OSDMUTEOFF = 8,
			FID_OSDMUTEON = 7,
			/// <summary>
			/// 音声ミュート
			/// </summary>
			FID_SNDMUTEOFF = 6,
			FID_SNDMUTEON = 5,
			/// <summary>
			/// 画像ミュート
			/// </summary>
			FID_PICMUTEOFF = 4,
			FID_PICMUTEON = 3,
			/// <summary>
			/// 電源
			/// </summary>
			FID_POWEROFF = 2,
			/// <summary>
			/// FID_POWERON is the function a new schedule gets by default.
			/// </summary>
			FID_POWERON = 1
		}

		/// <summary>
		/// スケジュール日動作ビットデータ
		/// </summary>
		public enum DAYOFWEEK_BIT
		{
			/// <summary>
			/// Each bit equals 1 &lt;&lt; (int)System.DayOfWeek, from Sunday 0 → 0x01 to Saturday 6
			/// → 0x40. The constructor builds its default mask with this shift.
			/// </summary>
			DBIT_SATURDAY = 0x40,	// 土曜
			DBIT_FRIDAY = 0x20,		// 金曜
			DBIT_THURSDAY = 0x10,	// 木曜
			DBIT_WEDNESDAY = 0x08,	// 水曜
			DBIT_TUESDAY = 0x04,	// 火曜
			DBIT_MONDAY = 0x02,		// 月曜
			DBIT_SUNDAY = 0x01		// 日曜
		}
		/// <summary>
		/// スケジュール実行日付種別
		/// </summary>
		public enum DURATION_TYPE
		{
			/// <summary>
			/// 実行日付
			/// </summary>
			DT_DATE = 1,
			/// <summary>
			/// 実行曜日
			/// </summary>
			DT_DAYOFWEEK = 0
		}

		/// <summary>
		/// スケジュール入力端子動作データ
		/// </summary>
		public enum INPUTTERMINAL_ID
		{
			/// <summary>
			/// プリセット３
			/// </summary>
			IID_PRESET3 = 0x86,
			/// <summary>
			/// プリセット２
			/// </summary>
			IID_PRESET2 = 0x85,
			/// <summary>
			/// プリセット１
			/// </summary>
			IID_PRESET1 = 0x84,
			/// <summary>
			/// ＨＤＢＡＳＥＴ ＦＲＯＮＴ
			/// </summary>
			IID_DISPLAYPORT3 = 0x80,
			/// <summary>
			/// ディスプレーポートB
			/// </summary>
			IID_DISPLAYPORT2 = 0x10,
			/// <summary>
			/// ディスプレーポートA
			/// </summary>
			IID_DISPLAYPORT = 0x0f,
			/// <summary>
			/// コンポーネント２
			/// </summary>
			IID_DVDHD2 = 0x0E,
			/// <summary>
			/// オプション切替
			/// </summary>
			IID_OPTION = 0x0D,
			/// <summary>
			/// コンポーネント１
			/// </summary>
			IID_DVDHD1 = 0x0C,
			/// <summary>
			/// ＴＶ
			/// </summary>
			IID_TV = 0x0A,
			/// <summary>
			/// Ｓビデオ
			/// </summary>
			IID_SVIDEO = 0x07,
			/// <summary>
			/// ビデオ２
			/// </summary>
			IID_VIDEO2 = 0x06,
			/// <summary>
			/// ビデオ１
			/// </summary>
			IID_VIDEO1 = 0x05,
			/// <summary>
			/// ＨＤＭＩ １(大入力端子背面)
			/// </summary>
			IID_HDMI4 = 0x83,
			/// <summary>
			/// ＨＤＭＩ ＦＲＯＮＴ
			/// </summary>
			IID_HDMI3 = 0x82,
			/// <summary>
			/// ＨＤＭＩ
			/// </summary>
			IID_HDMI2 = 0x12,
			IID_HDMI = 0x11,
			/// <summary>
			/// ＤＶ２
			/// </summary>
			IID_DVI2 = 0x04,
			/// <summary>
			/// ＤＶ
			/// </summary>
			IID_DVI = 0x03,
			/// <summary>
			/// ＲＧＢ ＨＶ
			/// </summary>
			IID_RGBHV = 0x02,
			/// <summary>
			/// ＲＧＢ １
			/// </summary>
			IID_VGA = 0x1
		}

		/// <summary>
		/// スケジュール動作映像モードデータ
		/// 機能追加(H23.4.15)
		/// </summary>
		public enum PICMODE_ID
		{
			/// <summary>
			/// Values skip numbers (2, 6, 7, 10–12), so they can't be walked as a contiguous range.
			/// </summary>
			PID_SVESETTINGS5 = 17,
			PID_SVESETTINGS4 = 16,
			PID_SVESETTINGS3 = 15,
			PID_SVESETTINGS2 = 14,
			PID_SVESETTINGS1 = 13,
			PID_CUSTOM2 = 9,
			PID_CUSTOM1 = 8,
			PID_CINEMA = 5,
			PID_STANDARD = 4,
			PID_HIBRIGHT = 3,
			PID_SRGB = 1
		}

		/// <summary>
		/// スケジュール音声端子動作データ
		/// </summary>
		public enum SOUNDTERMINAL_ID
		{
			/// <summary>
			/// Values don't follow declaration order (SID_HDMI 4, SID_HDMI2 10), so don't derive
			/// one member from another by offset.
			/// </summary>
			SID_DISPLAYPORT3 = 9,
			SID_DISPLAYPORT2 = 8,
			SID_DISPLAYPORT = 7,
			SID_OPTION = 6,
			SID_HDMI4 = 12,
			SID_HDMI3 = 11,
			SID_HDMI2 = 10,
			SID_HDMI = 4,
			SID_AUDIO3 = 3,
			SID_AUDIO2 = 2,
			SID_AUDIO1 = 1
		}

		/// <summary>
		/// スケジュール実行状態種別
		/// </summary>
		public enum STATUS_TYPE
		{
			/// <summary>
			/// 実行前
			/// </summary>
			ST_UNEXECUTION = 0,
			/// <summary>
			/// 終了
			/// </summary>
			ST_COMPLETED,
			/// <summary>
			/// 実行失敗
			/// </summary>
			ST_FAILED,
			/// <summary>
			/// PJスケジュール記憶機能関連のスケジュール実行対象PJの外部制御信号設定状態未変更
			/// </summary>
			ST_NOACTION,
		}

		#region メンバー変数
		/// <summary>
		/// スケジュール対象
		/// </summary>
		protected TARGET_TYPE m_TargetType;
		/// <summary>
		/// スケジュール対象名
		/// </summary>
		protected string m_strTargetName = null;
		/// <summary>
		/// スケジュール機能
		/// </summary>
		protected FUNCTION_ID	m_Function;
		/// <summary>
		/// スケジュール入力端子
		/// </summary>
		protected INPUTTERMINAL_ID	m_InputTerminal;
		/// <summary>
		/// スケジュール音声端子
		/// 機能追加(H23.4.15)
		/// </summary>
		protected SOUNDTERMINAL_ID m_SoundTerminal;
		/// <summary>
		/// スケジュール映像モード
		/// 機能追加(H23.4.15)
		/// </summary>
		protected PICMODE_ID m_PictureMode;
		/// <summary>
		/// スケジュール実行日付種別
		/// </summary>
		protected DURATION_TYPE	m_DurationType;
		/// <summary>
		/// スケジュール開始日付
		/// </summary>
		protected System.ValueType m_dtStartDay;
		/// <summary>
		/// スケジュール終了日付
		/// </summary>
		protected System.ValueType m_dtFinishDay;
		/// <summary>
		/// スケジュール実行時間
		/// </summary>
		protected System.ValueType m_tsTime;
		/// <summary>
		/// スケジュール実行曜日
		/// </summary>
		protected byte	m_bytDayOfWeekBits;
		/// <summary>
		/// スケジュールの有効性
		/// </summary>
		protected bool	m_blnEnable;
		/// <summary>
		/// 終了日の使用
		/// </summary>
		protected bool m_blnUseFinishDay;
		/// <summary>
		/// スケジュール名
		/// </summary>
		protected string m_strComment;
		/// <summary>
		/// このスケジュールの状態
		/// </summary>
		protected STATUS_TYPE m_stStatus;

		/// <summary>
		/// スケジュール実行管理情報ポインター
		/// </summary>
		protected CScheduleExcuteAdminInfo m_ExcuteAdminInfo;

		/// <summary>
		/// リソースアクセスクラスポインター
		/// </summary>
		protected CResourceAccess m_Resources;
		
		/// <summary>
		/// Matched together with the target name against MonitorIDList in
		/// CScheduleManager.f_IsTargetScheduleData.
		/// </summary>
		protected int	m_intMonitorID;
		
		/// <summary>
		/// Zero means no group ID. GetsDispTargetName adds the bracketed suffix only when this is
		/// nonzero.
		/// </summary>
		protected int	m_intGroupID;
		#endregion

		#region プロパティ
		/// <summary>
		/// [RW] スケジュール対象
		/// </summary>
		public TARGET_TYPE TargetType { get{ return m_TargetType; } set{ m_TargetType = value; } }
		/// <summary>
		/// [RW] スケジュール対象名
		/// </summary>
		public string TargetName { get { return m_strTargetName; } set { m_strTargetName = value; } }
		/// <summary>
		/// [RW] スケジュール機能
		/// </summary>
		public FUNCTION_ID Function { get{ return m_Function; } set{ m_Function = value; } }
		/// <summary>
		/// [RW] スケジュール入力端子
		/// </summary>
		public INPUTTERMINAL_ID	InputTerminal { get{ return m_InputTerminal; } set{ m_InputTerminal = value; } }
		/// <summary>
		/// [RW] スケジュール音声端子
		/// 機能追加(H23.4.15)
		/// </summary>
		public SOUNDTERMINAL_ID SoundSignal { get{ return m_SoundTerminal; } set{ m_SoundTerminal = value; } }
		/// <summary>
		/// [RW] スケジュール映像モード
		/// 機能追加(H23.4.15)
		/// </summary>
		public PICMODE_ID PictureMode { get{ return m_PictureMode; } set{ m_PictureMode = value; } }
		/// <summary>
		/// [RW] スケジュール実行日付種別
		/// </summary>
		public DURATION_TYPE DurationType { get{ return m_DurationType; } set{ m_DurationType = value; } }
		/// <summary>
		/// [RW] スケジュール開始日付
		/// </summary>
		public System.ValueType StartDay { get{ return m_dtStartDay; } set{ m_dtStartDay = value; } }
		/// <summary>
		/// [RW] スケジュール終了
		/// </summary>
		public System.ValueType FinishDay { get{ return m_dtFinishDay; } set{ m_dtFinishDay = value; } }
		/// <summary>
		/// [RW] スケジュール実行時間
		/// </summary>
		public System.ValueType Time { get{ return m_tsTime; } set{ m_tsTime = value; } }
		/// <summary>
		/// [RW] スケジュール実行曜日
		/// </summary>
		public byte DayOfWeekBits { get{ return m_bytDayOfWeekBits; } set{ m_bytDayOfWeekBits = value; } }
		/// <summary>
		/// [RW] スケジュールの有効性
		/// </summary>
		public bool Enable { get{ return m_blnEnable; } set{ m_blnEnable = value; } }
		/// <summary>
		/// [RW] スケジュールの終了日の使用
		/// </summary>
		public bool UseFinishDay { get{ return m_blnUseFinishDay; } set{ m_blnUseFinishDay = value; } }
		/// <summary>
		/// [RW] スケジュールのコメント
		/// </summary>
		public string Comment { get{ return m_strComment; } set{ m_strComment = value; } }
		/// <summary>
		/// [RW] スケジュールの状態
		/// </summary>
		public STATUS_TYPE Status { get{ return m_stStatus; } set{ m_stStatus = value; } }
		/// <summary>
		/// [RW] スケジュールの実行管理データ
		/// </summary>
		public CScheduleExcuteAdminInfo ExcuteAdminInfo { get{ return m_ExcuteAdminInfo; } set{ m_ExcuteAdminInfo = value; } }
		
		/// <summary>
		/// [RW] モニタID
		/// </summary>
		public int MonitorID{ get{ return m_intMonitorID; } set{ m_intMonitorID = value; } }
		
		/// <summary>
		/// [RW] グループID
		/// </summary>
		public int GroupID{ get{ return m_intGroupID; } set{ m_intGroupID = value; } }
		#endregion

		#region コンストラクタ
		/// <summary>
		/// このクラスのコピーコンストラクタ
		/// </summary>
		/// <param name="data">初期化情報を保持しているこのクラスのインスタンス</param>
		public CScheduleData(CScheduleData data)
		{
			// Only f_SetData runs here, so m_Resources stays null. m_ExcuteAdminInfo is still null
			// at that point, so the copy always gets a fresh, empty admin info.
			f_SetData(data);
		}
		public CScheduleData()
		{
			// デフォルト値を設定する。
			m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
			// The default target is the all-monitors group, named by its localized resource
			// string. Name matching elsewhere compares against that same string.
			m_TargetType = TARGET_TYPE.TT_GROUP;
			m_strTargetName = m_Resources.GetString("GroupTreeAllMonitors");
			m_Function = FUNCTION_ID.FID_POWERON;
			m_InputTerminal = INPUTTERMINAL_ID.IID_VGA;
			m_SoundTerminal = SOUNDTERMINAL_ID.SID_AUDIO1;
			m_PictureMode = PICMODE_ID.PID_SRGB;
			m_DurationType = DURATION_TYPE.DT_DAYOFWEEK;
			// All defaults derive from one hour ahead. Created on Tuesday at 23:30, StartDay and
			// FinishDay are Wednesday 00:30, Time is 00:30 and the day bits are 0x08 (Wednesday).
			// StartDay and FinishDay hold a boxed DateTime and Time a boxed TimeSpan.
			m_dtStartDay = DateTime.Now.AddHours(1);
			m_dtFinishDay = DateTime.Now.AddHours(1);
			m_tsTime = DateTime.Now.AddHours(1).TimeOfDay;
			// Only the one weekday bit is set, such as 1 << 3 = 0x08 for Wednesday.
			m_bytDayOfWeekBits = (byte)(1 << (int)(DateTime.Now.AddHours(1).DayOfWeek));
			m_blnEnable = true;
			m_blnUseFinishDay = false;
			m_strComment = "";
			m_stStatus = STATUS_TYPE.ST_UNEXECUTION;
			
			// Each schedule owns its own execution admin info, which is never shared between
			// copies.
			m_ExcuteAdminInfo = new CScheduleExcuteAdminInfo();
			
			m_intMonitorID = 0;
			
			m_intGroupID = 0;
		}
		#endregion

		#region デストラクタ
		~CScheduleData()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// スケジュールデータ全体の上書き処理
		/// </summary>
		/// <param name="data">上書きするデータオブジェクト</param>
		public void f_SetData(CScheduleData data)
		{
			// Copies every setting, including Status, but not the execution progress. The admin
			// info is kept or created and then cleared.
			m_TargetType = data.m_TargetType;
			m_strTargetName = data.m_strTargetName;
			m_Function= data.m_Function;
			m_InputTerminal = data.m_InputTerminal;
			m_SoundTerminal = data.m_SoundTerminal;
			m_PictureMode = data.m_PictureMode;
			m_DurationType = data.m_DurationType;
			m_dtStartDay = data.m_dtStartDay;
			m_dtFinishDay = data.m_dtFinishDay;
			m_tsTime = data.m_tsTime;
			m_bytDayOfWeekBits = data.m_bytDayOfWeekBits;
			m_blnEnable = data.m_blnEnable;
			m_blnUseFinishDay = data.m_blnUseFinishDay;
			m_strComment = data.m_strComment;
			m_stStatus = data.m_stStatus;
			// スケジュール実行管理情報の新規作成と初期化
			if(m_ExcuteAdminInfo == null)
			{
				m_ExcuteAdminInfo = new CScheduleExcuteAdminInfo();
			}
			// The reset runs even when the admin info already existed, dropping all per-device
			// progress from a previous run.
			m_ExcuteAdminInfo.InitAdminInfo();
			m_intMonitorID = data.m_intMonitorID;
			m_intGroupID = data.m_intGroupID;
		}
		/// <summary>
		/// スケジュール管理リストの表示用　対象項目に表示するスケジュール対象（ターゲット）名を取得する
		/// </summary>
		/// <returns>スケジュール対象（ターゲット）名。グループIDが設定されている場合は末尾に括弧付きで付加する</returns>
		public string GetsDispTargetName()
		{
			string strtarget = string.Empty;
			string strBuf;
			
			// A projector shows its plain name. A group shows "name(id)" only when m_intGroupID is
			// nonzero.
			if( m_TargetType == TARGET_TYPE.TT_PROJECTOR )
			{
				strtarget = m_strTargetName;
			}
			else
			{
				if( m_intGroupID==0 )
				{
					strtarget = m_strTargetName;
				}
				else
				{
					strBuf = CPcCtlUtPro4Data.GetGroupIDStr(m_intGroupID);
					strtarget = m_strTargetName+"("+strBuf+")";
				}
			}
			return strtarget;
		}
		
		#region IDisposable メンバ
		protected virtual void Dispose(bool b)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
