using System;
using System.Collections;
using System.Collections.Generic;

namespace PJData
{
	/// <summary>
	///	スレッドに対する命令基底クラス
	/// </summary>
	public class CThreadCommandBase
	{
		/// <summary>推奨利得の調整方法</summary>
		public enum GAIN_ADJUST_MODE
		{
			/// <summary>相対調整</summary>
			GAM_RELATIVE = 1,

			/// <summary>絶対調整</summary>
			GAM_ABSOLUTE = 0
		};

		/// <summary>個別利得番号</summary>
		public enum GAIN_DETAIL_NO
		{
			/// <summary>
			/// Numbered from 0 upward in order, so inserting or reordering entries changes the
			/// number of every later entry.
			/// </summary>
			GDN_BRIGHT = 0,
			GDN_CONTRAST,
			GDN_SHARP,
			GDN_BLACKLEVEL,
			GDN_HUE,
			GDN_COLOR,
			GDN_COLORTEMP,
			GDN_VOLUME,
			GDN_HPARTNUM,
			GDN_VPARTNUM,
			GDN_POSITION,
			GDN_TILECOMP,
			GDN_ENABLE,
			GDN_POWERLAMP,
			/// <summary>
			/// Count of the real entries above; it can size per-adjustment arrays, so new
			/// adjustments go before it.
			/// </summary>
			MAX_GDN,
		}

		/// <summary>スレッドに対する命令種別</summary>
		public enum ThreadCommand
		{
			/// <summary>
			/// Values follow declaration order from 0, so a new command added in the middle
			/// renumbers every later command.
			/// </summary>
			Connect = 0,
			Disconnect,
			ReConnect,
			AllUpdate,
			SetPower,
			SetInputTerminal,
			SetSoundTerminal,
			SetSoundMute,
			SetOSDMute,
			SetFanMode,
			SetPictureMode,
			SetTileMatrix,
			SetTileCompStatus,
			SetAspect,
			GetAllGain,
			GetGain,
			SetGain,
			SetSaveSetting,
			SendCommand,
			Abort,
			Identification,
			SetLayoutFix,
			SetPowerSchedule,
			SetInputTerminalSchedule,
			SetPictureMuteSchedule,
			SetSoundMuteSchedule,
			SetOSDMuteSchedule,
			SetMuteAllSchedule,
			SetSoundTerminalSchedule,
			SetPictureModeSchedule,
			SetTileMatrixSchedule,
			SetLayoutFixSchedule,
			/// <summary>
			/// Count of the real commands; new commands belong before this entry so it stays equal
			/// to the count.
			/// </summary>
			ThreadCommandMax,
		}

		/// <summary>
		/// Each subclass constructor sets its own command.
		/// </summary>
		protected ThreadCommand m_command;     //コマンド

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CThreadCommandBase()
		{
		}

		/// <summary>
		/// コマンド
		/// </summary>
		public ThreadCommand Command
		{
			get{ return( m_command ); }
			set{ m_command = value; }
		}
	}//end of CThreadCommandBase

	/// <summary>
	/// スレッドに対する命令（プロジェクター接続）
	/// </summary>
	public class CThreadCommandConnect : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandConnect() { m_command = ThreadCommand.Connect; }

		private string m_Name;           //本体名称
		private string m_Number;         //本体番号
		/// <summary>
		/// Defaults to the first value of PelviNex.DeviceType when it is not set.
		/// </summary>
		private PelviNex.DeviceType m_Type; //本体タイプ
		/// <summary>
		/// When true the sender waits for the connect to finish; when false it only queues the
		/// request.
		/// </summary>
		private bool m_Blocking;         //ブロッキングかどうか

		/// <summary>
		/// 本体名称
		/// </summary>
		public string Name
		{
			get{ return( m_Name ); }
			set{ m_Name = value; }
		}

		/// <summary>
		/// 本体番号
		/// </summary>
		public string Number
		{
			get{ return( m_Number ); }
			set{ m_Number = value; }
		}

		/// <summary>
		/// 本体タイプ
		/// </summary>
		public PelviNex.DeviceType Type
		{
			get{ return( m_Type ); }
			set{ m_Type = value; }
		}

		/// <summary>
		/// ブロッキングかどうか
		/// </summary>
		public bool Blocking
		{
			get{ return( m_Blocking ); }
			set{ m_Blocking = value; }
		}

	}//end of CThreadCommandConnect

	/// <summary>
	/// スレッドに対する命令（電源設定）
	/// </summary>
	public class CThreadCommandSetPower : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetPower() { m_command = ThreadCommand.SetPower; }

		/// <summary>
		/// Passed through to the device as is; this class does no range checking.
		/// </summary>
		private int m_State; //状態

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}

	}//end of CThreadCommandSetPower

	/// <summary>
	///	スレッドに対する命令（入力端子設定）
	/// </summary>
	public class CThreadCommandSetInputTerminal : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetInputTerminal() { m_command = ThreadCommand.SetInputTerminal; }

		int m_Signal;	//入力端子

		/// <summary>
		///	入力端子
		/// </summary>
		public int Signal
		{
			get{ return( m_Signal ); }
			set{ m_Signal = value; }
		}
	}//end of CThreadCommandSetInputTerminal

	/// <summary>
	/// スレッドに対する命令（音声ミュート有無設定）
	/// </summary>
	public class CThreadCommandSetSoundMute : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetSoundMute() { m_command = ThreadCommand.SetSoundMute; }

		private int m_State; //状態

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}

	}//end of CThreadCommandSetSoundMute

	/// <summary>
	/// スレッドに対する命令（OSDミュート設定）
	/// </summary>
	public class CThreadCommandSetOSDMute : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetOSDMute() { m_command = ThreadCommand.SetOSDMute; }

		int m_state;

		/// <summary>
		/// OSDミュート
		/// </summary>
		public int State
		{
			get{ return( m_state ); }
			set{ m_state = value; }
		}

	}//end of CThreadCommandSetOSDMute

	/// <summary>
	/// スレッドに対する命令（利得状態設定）
	/// </summary>
	public class CThreadCommandSetGain : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetGain() { m_command = ThreadCommand.SetGain; }


		/// <summary>
		/// Selects which adjustment Value applies to; MAX_GDN marks the end of the range, not a
		/// real adjustment.
		/// </summary>
		private GAIN_DETAIL_NO m_GainID;		//個別利得番号
		/// <summary>
		/// Kept only so the command layout stays the same; setting it has no effect on the command.
		/// </summary>
		private int m_SubNumber;                //サブ（端子、信号）番号（未使用）
		/// <summary>
		/// GAM_ABSOLUTE is 0, so a new command with no mode set is treated as an absolute
		/// adjustment.
		/// </summary>
		private GAIN_ADJUST_MODE m_Mode;		//推奨利得変更方法
		/// <summary>
		/// Held as short, so values outside -32768..32767 must be clamped or rejected before they
		/// are assigned.
		/// </summary>
		private short m_Value;					//推奨利得値

		/// <summary>
		/// 個別利得番号
		/// </summary>
		public GAIN_DETAIL_NO GainID
		{
			get{ return( m_GainID ); }
			set{ m_GainID = value; }
		}

		/// <summary>
		/// サブ（端子、信号）番号（未使用）
		/// </summary>
		public int SubNumber
		{
			get{ return( m_SubNumber ); }
			set{ m_SubNumber = value; }
		}

		/// <summary>
		/// 推奨利得変更方法
		/// </summary>
		public GAIN_ADJUST_MODE Mode
		{
			get{ return( m_Mode ); }
			set{ m_Mode = value; }
		}

		/// <summary>
		/// 推奨利得値
		/// </summary>
		public short Value
		{
			get{ return( m_Value ); }
			set{ m_Value = value; }
		}

	}//end of CThreadCommandSetGain

	/// <summary>
	/// スレッドに対する命令（画面位置設定）
	/// </summary>
	public class CThreadCommandSetLayoutFix : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetLayoutFix() { m_command = ThreadCommand.SetLayoutFix; }

		/// <summary>部分画面位置のリスト</summary>
		public Hashtable TargetPosList;
		/// <summary>部分画面の横方向分割数</summary>
		protected short m_HPartNum;
		/// <summary>部分画面の縦方向分割数</summary>
		protected short m_VPartNum;

		/// <summary>
		/// 部分画面の横方向分割数
		/// </summary>
		public short HPartNum
		{
			get{ return( m_HPartNum ); }
			set{ m_HPartNum = value; }
		}

		/// <summary>
		/// 部分画面の縦方向分割数
		/// </summary>
		public short VPartNum
		{
			get{ return( m_VPartNum ); }
			set{ m_VPartNum = value; }
		}

		/// <summary>
		/// Returns the partial-screen position stored under key in TargetPosList, or 0 when the
		/// list is null.
		/// </summary>
		public int GetPosition(int key)
		{
			// Reads the public field once into a local so the null check works on one reference,
			// though the lookup below reads the field again.
			Hashtable list = TargetPosList;

			int result = 0;
			if (list != null && list.Count >= 0)
			{
				// The cast unboxes the stored object, so a missing key (null) or a value that is
				// not a boxed int throws here instead of returning 0. The Count check never
				// filters anything, since a Hashtable count is never negative; only a null list
				// yields the default 0.
				result = (int)TargetPosList[key];
			}

			return result;
		}

	}//end of CThreadCommandSetLayoutFix

	/// <summary>
	/// スレッドに対する命令（汎用）
	/// </summary>
	public class CThreadCommandSendCommand : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSendCommand() { m_command = ThreadCommand.SendCommand; }

		/// <summary>
		/// Raw bytes sent without change; the array is stored by reference, not copied, so it must
		/// not be reused while the command is pending.
		/// </summary>
		private byte[] m_SendCommand;		//送信コマンド

		/// <summary>
		/// 送信コマンド
		/// </summary>
		public byte[] SendCommand
		{
			get{ return( m_SendCommand ); }
			set{ m_SendCommand = value; }
		}

	}//end of CThreadCommandSendCommand

	/// <summary>
	/// スレッドに対する命令（利得取得開始）
	/// </summary>
	public class CThreadCommandGetGain : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandGetGain()
		{
			m_command = ThreadCommand.GetGain;
			m_gainIDList = new List<GAIN_DETAIL_NO>();
		}

		private List<GAIN_DETAIL_NO> m_gainIDList;		//取得したい個別利得番号

		/// <summary>
		/// 取得したい個別利得番号
		/// </summary>
		public List<GAIN_DETAIL_NO> GainIDList
		{
			get{ return( m_gainIDList ); }
		}

	}//end of CThreadCommandGetGain

	/// <summary>
	/// スレッドに対する命令（電源スケジュール設定）
	/// </summary>
	public class CThreadCommandSetPowerSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetPowerSchedule() { m_command = ThreadCommand.SetPowerSchedule; }

		private int m_State; //状態
		/// <summary>
		/// Identifies which schedule entry this command creates or replaces.
		/// </summary>
		private int m_ScheduleId;	//スケジュールID
		/// <summary>
		/// Declared as ValueType, so any struct is accepted; the receiver must cast back to the
		/// expected Time struct, and a wrong struct type fails only at that cast. Null means no
		/// time has been set.
		/// </summary>
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetPowerSchedule

	/// <summary>
	/// スレッドに対する命令（入力端子設定スケジュール）
	/// </summary>
	public class CThreadCommandSetInputTerminalSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetInputTerminalSchedule() { m_command = ThreadCommand.SetInputTerminalSchedule; }

		/// <summary>
		/// Holds the input terminal even though the field comment says state.
		/// </summary>
		int m_Signal;	//状態
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		///	状態
		///	入力端子
		/// </summary>
		public int Signal
		{
			get{ return( m_Signal ); }
			set{ m_Signal = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetInputTerminalSchedule

	/// <summary>
	/// スレッドに対する命令（ピクチャー消画スケジュール設定）
	/// </summary>
	public class CThreadCommandSetPictureMuteSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetPictureMuteSchedule() { m_command = ThreadCommand.SetPictureMuteSchedule; }

		private int m_State; //状態
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetPictureMuteSchedule

	/// <summary>
	/// スレッドに対する命令（音声ミュート設定スケジュール設定）
	/// </summary>
	public class CThreadCommandSetSoundMuteSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetSoundMuteSchedule() { m_command = ThreadCommand.SetSoundMuteSchedule; }

		private int m_State; //状態
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetSoundMuteSchedule

	/// <summary>
	/// スレッドに対する命令（OSDミュート設定スケジュール）
	/// </summary>
	public class CThreadCommandSetOSDMuteSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetOSDMuteSchedule() { m_command = ThreadCommand.SetOSDMuteSchedule; }

		private int m_state;
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// OSDミュート
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get { return (m_ScheduleId); }
			set { m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get { return (m_ExcDateTime); }
			set { m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetOSDMuteSchedule

	/// <summary>
	/// スレッドに対する命令（全ミュート設定スケジュール）
	/// </summary>
	public class CThreadCommandSetMuteAllSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetMuteAllSchedule() { m_command = ThreadCommand.SetMuteAllSchedule; }

		private int m_State; //状態
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// 状態
		/// </summary>
		public int State
		{
			get{ return( m_State ); }
			set{ m_State = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetMuteAllSchedule


	/// <summary>
	/// スレッドに対する命令（音声端子設定）
	/// </summary>
	public class CThreadCommandSetSoundTerminal : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetSoundTerminal() { m_command = ThreadCommand.SetSoundTerminal; }

		int m_Signal;	//入力端子

		/// <summary>
		///	入力端子
		/// </summary>
		public int Signal
		{
			get{ return( m_Signal ); }
			set{ m_Signal = value; }
		}
	}//end of CThreadCommandSetSoundTerminal

	/// <summary>
	/// スレッドに対する命令（FANモード設定）
	/// </summary>
	public class CThreadCommandSetFanMode : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetFanMode() { m_command = ThreadCommand.SetFanMode; }

		int m_state;

		/// <summary>
		/// Fanモード
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}

	}//end of CThreadCommandSetFanMode

	/// <summary>
	/// スレッドに対する命令（ピクチャーモード設定）
	/// </summary>
	public class CThreadCommandSetPictureMode : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetPictureMode() { m_command = ThreadCommand.SetPictureMode; }

		int m_state;

		/// <summary>
		/// ピクチャーモード
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}

	}//end of CThreadCommandSetPictureMode

	/// <summary>
	/// スレッドに対する命令（TILEMATRIX設定）
	/// </summary>
	public class CThreadCommandSetTileMatrix : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetTileMatrix() { m_command = ThreadCommand.SetTileMatrix; }

		int m_state;

		/// <summary>
		/// TILEMATRIX
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}

	}//end of CThreadCommandSetTileMatrix

	/// <summary>
	/// スレッドに対する命令（タイル補正状態設定）
	/// </summary>
	public class CThreadCommandSetTileCompStatus : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetTileCompStatus() { m_command = ThreadCommand.SetTileCompStatus; }

		int m_state;

		/// <summary>
		/// タイル補正状態
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}

	}//end of CThreadCommandSetTileCompStatus

	/// <summary>
	/// スレッドに対する命令（アスペクト設定）
	/// </summary>
	public class CThreadCommandSetAspect : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetAspect() { m_command = ThreadCommand.SetAspect; }

		int m_state;

		/// <summary>
		/// アスペクト設定
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}

	}//end of CThreadCommandSetAspect

	/// <summary>
	/// スレッドに対する命令（音声端子設定スケジュール）
	/// </summary>
	public class CThreadCommandSetSoundTerminalSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetSoundTerminalSchedule() { m_command = ThreadCommand.SetSoundTerminalSchedule; }

		/// <summary>
		/// Holds the sound terminal even though the field comment says state.
		/// </summary>
		int m_Signal;	//状態
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		///	状態
		///	入力端子
		/// </summary>
		public int Signal
		{
			get{ return( m_Signal ); }
			set{ m_Signal = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetSoundTerminalSchedule

	/// <summary>
	/// スレッドに対する命令（ピクチャーモード設定スケジュール設定）
	/// </summary>
	public class CThreadCommandSetPictureModeSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetPictureModeSchedule() { m_command = ThreadCommand.SetPictureModeSchedule; }

		int m_state;
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		///	状態
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get { return (m_ScheduleId); }
			set { m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get { return (m_ExcDateTime); }
			set { m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetPictureModeSchedule

	/// <summary>
	/// スレッドに対する命令（TILEMATRIXモード設定スケジュール設定）
	/// </summary>
	public class CThreadCommandSetTileMatrixSchedule : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetTileMatrixSchedule() { m_command = ThreadCommand.SetTileMatrixSchedule; }

		int m_state;
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		///	状態
		/// </summary>
		public int State
		{
			get { return (m_state); }
			set { m_state = value; }
		}
		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get { return (m_ScheduleId); }
			set { m_ScheduleId = value; }
		}
		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get { return (m_ExcDateTime); }
			set { m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetTileMatrixSchedule

	/// <summary>
	/// スレッドに対する命令（画面位置の設定スケジュール）
	/// </summary>
	public class CThreadCommandSetLayoutFixSchedule : CThreadCommandSetLayoutFix
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetLayoutFixSchedule() { m_command = ThreadCommand.SetLayoutFixSchedule; }

		/// <summary>
		/// Identifies which schedule entry this layout change belongs to, as in the other schedule
		/// commands.
		/// </summary>
		private int m_ScheduleId;	//スケジュールID
		private ValueType m_ExcDateTime;	//実行日時設定（Time構造体）

		/// <summary>
		/// スケジュールID
		/// </summary>
		public int ScheduleId
		{
			get{ return( m_ScheduleId ); }
			set{ m_ScheduleId = value; }
		}

		/// <summary>
		/// 実行日時設定（Time構造体）
		/// </summary>
		public ValueType ExcDateTime
		{
			get{ return( m_ExcDateTime ); }
			set{ m_ExcDateTime = value; }
		}
	}//end of CThreadCommandSetLayoutFixSchedule

	/// <summary>スレッドに対する命令（切断）</summary>
	public class CThreadCommandDisconnect : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandDisconnect() { m_command = ThreadCommand.Disconnect; }
	}

	/// <summary>スレッドに対する命令（再接続）</summary>
	public class CThreadCommandReConnect : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandReConnect() { m_command = ThreadCommand.ReConnect; }
	}

	/// <summary>スレッドに対する命令（全状態取得）</summary>
	public class CThreadCommandAllUpdate : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandAllUpdate() { m_command = ThreadCommand.AllUpdate; }
	}

	/// <summary>スレッドに対する命令（全利得取得）</summary>
	public class CThreadCommandGetAllGain : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandGetAllGain() { m_command = ThreadCommand.GetAllGain; }
	}

	/// <summary>スレッドに対する命令（設定保存）</summary>
	public class CThreadCommandSetSaveSetting : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandSetSaveSetting() { m_command = ThreadCommand.SetSaveSetting; }
	}

	/// <summary>スレッドに対する命令（スレッド停止）</summary>
	public class CThreadCommandAbort : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandAbort() { m_command = ThreadCommand.Abort; }
	}

	/// <summary>スレッドに対する命令（プロジェクタ識別表示）</summary>
	public class CThreadCommandIdentification : CThreadCommandBase
	{
		/// <summary>コンストラクタ</summary>
		public CThreadCommandIdentification() { m_command = ThreadCommand.Identification; }
	}
}
