/*
 * Builds the request frame for one projector command, gets its reply either from the device or
 * fabricated from offline state, and decodes that reply. The constructor picks a request code from
 * s_ReqCode and, through CreateSetCommand or SendCommandGet and SetFrameBody, writes the framed
 * request into m_TransBuff. The reply sits in m_ResBuff: a received frame can be written into the
 * array rcvData returns, or CreateDummyRes fills it from the COfflineProjector via GetDummyParam
 * and DummyResGet in the same layout. AnalyzeData then checks the reply's echoed fields against
 * m_TransBuff and stores decoded values in rcvDataList, so the order is construct, fill the reply,
 * analyse.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Text;
using PJData;

namespace PJData
{
	/// <summary>
	/// プロジェクタコマンドクラス
	/// </summary>
	public partial class CPdCommandData : IDisposable
	{
		//----------------------------------------------------------------------
		//	型定義
		//----------------------------------------------------------------------
		#region
		/// <summary>
		/// 送受信コマンドID
		/// </summary>
		public enum PD_COMMAND_ID
		{
			/// <summary>
			/// Every value keys one entry of s_ReqCode, and the constructor, CreateCommand,
			/// AnalyzeData, CreateDummyRes and GetDummyParam all switch on it. PDCMD_NONE maps to
			/// kind 'A' with an empty request code, so its frame carries only the caller's data,
			/// and AnalyzeData has no case for it. The default value of this enum is 0, which is
			/// PDCMD_SAVE.
			/// </summary>
			PDCMD_NONE=-1,
			PDCMD_SAVE=0,
			PDCMD_GET_POWERSTAT=1,
			PDCMD_SET_POWER=2,
			PDCMD_GET_SERIALNUMBER=3,
			PDCMD_GET_MODELNAME=4,
			PDCMD_GET_ERROR=5,
			PDCMD_GET_TIMING=6,
			PDCMD_GET_MACADDR=7,
			PDCMD_GET_PICSELECT=8,
			PDCMD_SET_PICSELECT=9,
			PDCMD_GET_SNDSELECT=10,
			PDCMD_SET_SNDSELECT=11,
			PDCMD_GET_SNDMUTE=12,
			PDCMD_SET_SNDMUTE=13,
			PDCMD_GET_OSDMUTE=14,
			PDCMD_SET_OSDMUTE=15,
			PDCMD_GET_PICMODE=16,
			PDCMD_SET_PICMODE=17,
			PDCMD_GET_FANMODE=18,
			PDCMD_SET_FANMODE=19,
			PDCMD_GET_SIZE=20,
			PDCMD_SET_SIZE=21,
			PDCMD_GET_BRIGHTNESS=22,
			PDCMD_SET_BRIGHTNESS=23,
			PDCMD_GET_CONTRAST=24,
			PDCMD_SET_CONTRAST=25,
			PDCMD_GET_SHARPNESS=26,
			PDCMD_SET_SHARPNESS=27,
			PDCMD_GET_BLACKLEVEL=28,
			PDCMD_SET_BLACKLEVEL=29,
			PDCMD_GET_HUE=30,
			PDCMD_SET_HUE=31,
			PDCMD_GET_COLOR=32,
			PDCMD_SET_COLOR=33,
			PDCMD_GET_COLORTEMP=34,
			PDCMD_SET_COLORTEMP=35,
			PDCMD_GET_VOLUME=36,
			PDCMD_SET_VOLUME=37,
			PDCMD_GET_HPARTNUM=38,
			PDCMD_SET_HPARTNUM=39,
			PDCMD_GET_VPARTNUM=40,
			PDCMD_SET_VPARTNUM=41,
			PDCMD_GET_POSITION=42,
			PDCMD_SET_POSITION=43,
			PDCMD_GET_TILECOMP=44,
			PDCMD_SET_TILECOMP=45,
			PDCMD_GET_ENABLE=46,
			PDCMD_SET_ENABLE=47,
			PDCMD_GET_POWERLAMP=48,
			PDCMD_SET_POWERLAMP=49,
			PDCMD_GET_GROUPID=50,
			PDCMD_GET_TOTALTIME=51,		// 通電時間
			PDCMD_GET_ONTIME=52,		// 運転時間
			PDCMD_SET_DISPLAYID=53,		// 表示ＩＤ
			PDCMD_GET_TEMPERATURE=54,	// 温度
			PDCMD_SET_TEMPERATURE=55	// 温度
		}

		/// <summary>
		/// プロジェクターデータ配列ID
		/// </summary>
		public enum PD_RESDATA_ID
		{
			/// <summary>
			/// Indices into rcvDataList, meaningful only for the command that filled it, which is
			/// why values repeat. An op-code get stores the maximum at 0 and the current value at
			/// 1, and power status stores the same pair with the state at 1. Timing stores status,
			/// horizontal and vertical at 0, 1 and 2, the MAC bytes start at 0, and model name and
			/// serial number are the single entry 0.
			/// </summary>
			PDDATA_OPCODE_MAX = 0,
			PDDATA_OPCODE_VALUE = 1,
			PDDATA_MACADDR = 0,
			PDDATA_HFREQUENCY = 1,
			PDDATA_VFREQUENCY = 2,
			PDDATA_TIMINGSTATUS = 0,
			PDDATA_MODELNAME = 0,
			PDDATA_SERIALNUMBER = 0,
			PDDATA_POWER = 1
		}

		/// <summary>
		/// 解析エラー
		/// </summary>
		public enum PD_ANALIZE_ERROR
		{
			/// <summary>
			/// PDANA_ERROR_SETVALUE comes from the set power and set op-code analysers, PAGECODE
			/// from an op-code echo mismatch, TYPECODE and RESULT from the power analysers, and
			/// COMMAND from a wrong reply code. DEF (-1) is AnalyzeData's starting value, returned
			/// when no case matches. NON (0) means the checks passed.
			/// </summary>
			PDANA_ERROR_SETVALUE=-6,
			PDANA_ERROR_PAGECODE=-5,
			PDANA_ERROR_TYPECODE=-4,
			PDANA_ERROR_COMMAND=-3,
			PDANA_ERROR_RESULT=-2,
			PDANA_ERROR_DEF=-1,
			PDANA_ERROR_NON=0
		}
		#endregion

		//----------------------------------------------------------------------
		//	送信フレームと要求コード表
		//----------------------------------------------------------------------
		#region
		// Request frame (m_TransBuff, built by SendCommandGet), text fields are ASCII:
		//   [0] SOH 0x01  [1] '0'  [2] destination: '*' (42) when the monitor ID is 0,
		//   else 64 + ID ('A' = ID 1)  [3] '0'  [4] kind: 'A' command, 'C' get parameter,
		//   'E' set parameter  [5-6] length of STX..ETX as two hex digits  [7] STX 0x02
		//   [8..] request code below, then the value for sets (four hex digits, 50 -> "0032")
		//   then ETX 0x03, the XOR of bytes 1..ETX, CR 0x0D.
		// Reply frame (m_ResBuff, checked by PjControl.AnaResbuff): [0-3] as sent,
		//   [4] kind + 1 ('B', 'D', 'F'), [5-6] length, [7] STX, [8..] reply payload, ETX,
		//   XOR of bytes 1..ETX, CR. Reply payloads, by request:
		//   'C' op / 'E' op+val : "00" op "00" max(4) current(4)   (a set returns the value
		//                         it set as current; NAK "01" at [8-9] -> -503, other -> -501)
		//   'C' 00D6 (power)    : "00" "00D6" "00" max(4) state(4)   (state 1 = running)
		//   'A' 0C (save)       : "00" "0C"
		//   'A' C203D6+val      : "00" "C203D6" val(4)
		//   'A' C216 / C217     : "C316" / "C317" then the serial / model name, two hex
		//                         digits per character ("AB" -> "4142")
		//   'A' A0 (errors)     : "A1" then two hex digits per error code
		//   'A' 4D (timing)     : "4E" status(2) horizontal(4) vertical(4)
		//   'A' C21A (MAC)      : "C31A" then six bytes, two hex digits each
		//   'A' NAK             : "BE" at [8-9] -> -502
		// Entry = kind character + request code.
		private static readonly System.Collections.Generic.Dictionary<PD_COMMAND_ID, string> s_ReqCode =
			new System.Collections.Generic.Dictionary<PD_COMMAND_ID, string> {
			{ PD_COMMAND_ID.PDCMD_NONE, "A" },						// 呼び出し元のデータのみ
			{ PD_COMMAND_ID.PDCMD_SAVE, "A0C" },
			{ PD_COMMAND_ID.PDCMD_GET_POWERSTAT, "C00D6" },		{ PD_COMMAND_ID.PDCMD_SET_POWER, "AC203D6" },
			{ PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER, "AC216" },	{ PD_COMMAND_ID.PDCMD_GET_MODELNAME, "AC217" },
			{ PD_COMMAND_ID.PDCMD_GET_ERROR, "AA0" },				{ PD_COMMAND_ID.PDCMD_GET_TIMING, "A4D" },
			{ PD_COMMAND_ID.PDCMD_GET_MACADDR, "AC21A" },
			{ PD_COMMAND_ID.PDCMD_GET_PICSELECT, "C0001" },		{ PD_COMMAND_ID.PDCMD_SET_PICSELECT, "E0001" },
			{ PD_COMMAND_ID.PDCMD_GET_SNDSELECT, "C0002" },		{ PD_COMMAND_ID.PDCMD_SET_SNDSELECT, "E0002" },
			{ PD_COMMAND_ID.PDCMD_GET_SNDMUTE, "C0003" },			{ PD_COMMAND_ID.PDCMD_SET_SNDMUTE, "E0003" },
			{ PD_COMMAND_ID.PDCMD_GET_OSDMUTE, "C0004" },			{ PD_COMMAND_ID.PDCMD_SET_OSDMUTE, "E0004" },
			{ PD_COMMAND_ID.PDCMD_GET_PICMODE, "C0005" },			{ PD_COMMAND_ID.PDCMD_SET_PICMODE, "E0005" },
			{ PD_COMMAND_ID.PDCMD_GET_FANMODE, "C0006" },			{ PD_COMMAND_ID.PDCMD_SET_FANMODE, "E0006" },
			{ PD_COMMAND_ID.PDCMD_GET_SIZE, "C0007" },			{ PD_COMMAND_ID.PDCMD_SET_SIZE, "E0007" },
			{ PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS, "C0008" },		{ PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS, "E0008" },
			{ PD_COMMAND_ID.PDCMD_GET_CONTRAST, "C0009" },		{ PD_COMMAND_ID.PDCMD_SET_CONTRAST, "E0009" },
			{ PD_COMMAND_ID.PDCMD_GET_SHARPNESS, "C000A" },		{ PD_COMMAND_ID.PDCMD_SET_SHARPNESS, "E000A" },
			{ PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL, "C000B" },		{ PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL, "E000B" },
			{ PD_COMMAND_ID.PDCMD_GET_HUE, "C000C" },				{ PD_COMMAND_ID.PDCMD_SET_HUE, "E000C" },
			{ PD_COMMAND_ID.PDCMD_GET_COLOR, "C000D" },			{ PD_COMMAND_ID.PDCMD_SET_COLOR, "E000D" },
			{ PD_COMMAND_ID.PDCMD_GET_COLORTEMP, "C000E" },		{ PD_COMMAND_ID.PDCMD_SET_COLORTEMP, "E000E" },
			{ PD_COMMAND_ID.PDCMD_GET_VOLUME, "C000F" },			{ PD_COMMAND_ID.PDCMD_SET_VOLUME, "E000F" },
			{ PD_COMMAND_ID.PDCMD_GET_HPARTNUM, "C0010" },		{ PD_COMMAND_ID.PDCMD_SET_HPARTNUM, "E0010" },
			{ PD_COMMAND_ID.PDCMD_GET_VPARTNUM, "C0011" },		{ PD_COMMAND_ID.PDCMD_SET_VPARTNUM, "E0011" },
			{ PD_COMMAND_ID.PDCMD_GET_POSITION, "C0012" },		{ PD_COMMAND_ID.PDCMD_SET_POSITION, "E0012" },
			{ PD_COMMAND_ID.PDCMD_GET_TILECOMP, "C0013" },		{ PD_COMMAND_ID.PDCMD_SET_TILECOMP, "E0013" },
			{ PD_COMMAND_ID.PDCMD_GET_ENABLE, "C0014" },			{ PD_COMMAND_ID.PDCMD_SET_ENABLE, "E0014" },
			{ PD_COMMAND_ID.PDCMD_GET_POWERLAMP, "C0015" },		{ PD_COMMAND_ID.PDCMD_SET_POWERLAMP, "E0015" },
			{ PD_COMMAND_ID.PDCMD_GET_GROUPID, "C0016" },
			{ PD_COMMAND_ID.PDCMD_GET_TOTALTIME, "C0017" },		{ PD_COMMAND_ID.PDCMD_GET_ONTIME, "C0018" },
			{ PD_COMMAND_ID.PDCMD_SET_DISPLAYID, "E0019" },
			{ PD_COMMAND_ID.PDCMD_GET_TEMPERATURE, "C001A" },		{ PD_COMMAND_ID.PDCMD_SET_TEMPERATURE, "E001A" },
		};
		/// <summary>
		/// The four ASCII characters that open a MAC reply payload at offset 8; DummyResGet writes
		/// them and AnalyzeGetMacAddrData checks them, so both sides rely on this one constant.
		/// </summary>
		private const string MACADDR_RESCODE = "C31A";				// ＭＡＣアドレス応答コード
		#endregion
		
		//----------------------------------------------------------------------
		//	変数定義
		//----------------------------------------------------------------------
		#region
		private	byte[]				m_TransBuff;						// 送信データ格納バッファ
		/// <summary>
		/// Fixed at 4101 bytes by the constructor and reused for every reply; SetFrameBody needs
		/// the body length plus 11 bytes, so a reply body written into it can be at most 4090
		/// bytes.
		/// </summary>
		private byte[]				m_ResBuff;							// ＲＥＣＶバッファ
		/// <summary>
		/// Chooses the request code, the dummy builder and the analyser; it is set once by the
		/// constructor and nothing in this class changes it afterwards.
		/// </summary>
		private PD_COMMAND_ID		m_CndId;							// コマンドID
		/// <summary>
		/// Holds the constructor's value, which for set commands is what was sent. GetDummyParam
		/// overwrites it with offline values for get commands, and the dummy builders cast it to
		/// int, string, byte[] or int[] according to the command.
		/// </summary>
		private object				m_Param;							// パラメータ（設定時の送信データ）
		/// <summary>
		/// Null until an analyser passes its code checks; each successful get analyser replaces it
		/// with a new list, indexed as PD_RESDATA_ID describes. The save and set analysers never
		/// create it.
		/// </summary>
		private ArrayList			m_ResDataList;						// プロジェクター状態格納配列
		/// <summary>
		/// Source of the values GetDummyParam loads; only read, and only when CreateDummyRes is
		/// called.
		/// </summary>
		private COfflineProjector	m_offlinedata;						// オフライン動作用クラス
		/// <summary>
		/// Maximum written into fabricated op-code replies; it stays zero until GetDummyParam sets
		/// it.
		/// </summary>
		private int					m_MaxParam;							// 状態送信用　上限値

		/// <summary>
		/// Becomes the destination byte of the request and, through DummyResGet's copy of the
		/// request header, of the fabricated reply too.
		/// </summary>
		private int					m_MonitorID;
		#endregion

		//----------------------------------------------------------------------
		// 公開用
		//----------------------------------------------------------------------
		public byte[] sendData	{get{return m_TransBuff;}}
		/// <summary>
		/// Returns the buffer itself, not a copy, so bytes written into it are exactly what
		/// AnalyzeData reads.
		/// </summary>
		public byte[] rcvData	{get{return m_ResBuff;}}
		/// <summary>
		/// Holds the values of the last successful get analysis; save and set analyses and failed
		/// checks leave it as it was, so it can be null on a fresh instance.
		/// </summary>
		public ArrayList rcvDataList {get{return m_ResDataList;}}
		public PD_COMMAND_ID CmdId {get{return m_CndId;}}
		
		//----------------------------------------------------------------------
		//	構築
		//----------------------------------------------------------------------
		#region
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id">送受信データＩＤ</param>
		/// <param name="param">パラメータ（データの受け渡し）</param>
		/// <param name="offlinedata">プロジェクター状態格納用データ（オフライン動作時）</param>
		public CPdCommandData	(int monitorid, PD_COMMAND_ID id, object param, COfflineProjector offlinedata)
		{
			// The reply buffer is allocated once here, before the switch, and kept for the
			// instance's life; every fabricated or received reply must fit in these 4101 bytes.
			m_ResBuff = new byte[4101];		// プロジェクト応答コマンド(機種名取得＿拡張)

			// 入力値の設定
			m_CndId			= id;
			m_Param			= param;
			m_offlinedata	= offlinedata;
			// m_MaxParam stays 0 for live use; only GetDummyParam changes it, when a reply is
			// fabricated.
			m_MaxParam		= 0;

			m_MonitorID		= monitorid;

			// コマンド送受信
			switch( id )
			{
				// PDCMD_NONE frames the caller's data with kind 'A' and no request code, so a
				// string param "AB" becomes the body "4142" and nothing else.
				case PD_COMMAND_ID.PDCMD_NONE:
					CreateSetCommand( param );
					break;
				case PD_COMMAND_ID.PDCMD_SAVE:					// 設定値保存
					// Get-style commands send the request code alone; SendCommandGet writes
					// m_TransBuff, and the constructor discards the frame length it returns.
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_POWERSTAT:			// 電源状態取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_SET_POWER:				// 電源設定
					CreateSetCommand( param );
					break;
				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// シリアル番号取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:			// モデル名取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_ERROR:				// エラー取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_TIMING:			// 現在タイミング取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_MACADDR:			// ＭＡＣアドレス取得
					SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_PICSELECT:			// 入力信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDSELECT:			// サウンド信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDMUTE:			// 消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_OSDMUTE:			// ＯＳＤ消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_PICMODE:			// 画像調整モード状態取得
				case PD_COMMAND_ID.PDCMD_GET_FANMODE:			// 冷却モード取得
				case PD_COMMAND_ID.PDCMD_GET_SIZE:				// デジタル解像度取得
				case PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS:		// 明るさ値取得
				case PD_COMMAND_ID.PDCMD_GET_CONTRAST:			// コントラスト値取得
				case PD_COMMAND_ID.PDCMD_GET_SHARPNESS:			// 鮮明度取得
				case PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL:		// 黒レベル取得
				case PD_COMMAND_ID.PDCMD_GET_HUE:				// 色相値取得
				case PD_COMMAND_ID.PDCMD_GET_COLOR:				// 彩度値取得
				case PD_COMMAND_ID.PDCMD_GET_COLORTEMP:			// 色温度値取得
				case PD_COMMAND_ID.PDCMD_GET_VOLUME:			// 音量値取得
				case PD_COMMAND_ID.PDCMD_GET_HPARTNUM:			// 水平分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_VPARTNUM:			// 垂直分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_POSITION:			// 位置値取得
				case PD_COMMAND_ID.PDCMD_GET_TILECOMP:			// タイリング値取得
				case PD_COMMAND_ID.PDCMD_GET_ENABLE:			// 入出力設定値取得
				case PD_COMMAND_ID.PDCMD_GET_POWERLAMP:			// 電源ランプ取得
				case PD_COMMAND_ID.PDCMD_GET_GROUPID:			// グループＩＤ取得
				case PD_COMMAND_ID.PDCMD_GET_TOTALTIME:			// 積算時間取得
				case PD_COMMAND_ID.PDCMD_GET_ONTIME:				// ON時間取得
				case PD_COMMAND_ID.PDCMD_GET_TEMPERATURE:		// 温度取得
					SendCommandGet( null );
					break;
				// Set commands append the value from param after the op code, so
				// PDCMD_SET_BRIGHTNESS with Int32 50 sends the body "0008" followed by "0032".
				case PD_COMMAND_ID.PDCMD_SET_PICSELECT:			// 入力信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDSELECT:			// サウンド信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDMUTE:			// 消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_OSDMUTE:			// ＯＳＤ消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_PICMODE:			// 画像調整モード設定設定
				case PD_COMMAND_ID.PDCMD_SET_FANMODE:			// 冷却調整モード設定
				case PD_COMMAND_ID.PDCMD_SET_SIZE:				// デジタル解像度設定
				case PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS:		// 明るさ値設定
				case PD_COMMAND_ID.PDCMD_SET_CONTRAST:			// コントラスト値設定
				case PD_COMMAND_ID.PDCMD_SET_SHARPNESS:			// 鮮明度設定
				case PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL:		// 黒レベル設定
				case PD_COMMAND_ID.PDCMD_SET_HUE:				// 色相値設定
				case PD_COMMAND_ID.PDCMD_SET_COLOR:				// 彩度値設定
				case PD_COMMAND_ID.PDCMD_SET_COLORTEMP:			// 色温度値設定
				case PD_COMMAND_ID.PDCMD_SET_VOLUME:			// 音量値設定
				case PD_COMMAND_ID.PDCMD_SET_HPARTNUM:			// 水平分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_VPARTNUM:			// 垂直分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_POSITION:			// 位置設定
				case PD_COMMAND_ID.PDCMD_SET_TILECOMP:			// タイリング設定
				case PD_COMMAND_ID.PDCMD_SET_ENABLE:			// 入出力設定値設定
				case PD_COMMAND_ID.PDCMD_SET_POWERLAMP:			// 電源ランプ設定
				case PD_COMMAND_ID.PDCMD_SET_DISPLAYID:			// 表示ＩＤ値設定設定
				case PD_COMMAND_ID.PDCMD_SET_TEMPERATURE:		// 温度設定
					CreateSetCommand( param );					
					break;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CPdCommandData()
		{
		}

		/// <summary>
		/// 通信送受信バッファーのメモリー解放
		/// </summary>
		private void ReleaseBuffers()
		{
			// 通信バッファーの解放
			m_TransBuff = null;
			m_ResBuff = null;
		}
		#endregion

		//----------------------------------------------------------------------
		//	動作
		//----------------------------------------------------------------------
		#region
		/// <summary>
		/// プロジェクターデータの解析
		/// </summary>
		/// <returns>解析結果/returns>
		public int AnalyzeData()
		{
			// -1, PDANA_ERROR_DEF, is what comes back for any ID without a case below, which here
			// is PDCMD_NONE.
			int iRet = -1;
			
			// Every analyser reads m_ResBuff at fixed offsets, so a reply must be in place first;
			// those that compare echoes also need m_TransBuff to still hold the frame that was
			// sent.
			switch( m_CndId )
			{
				case PD_COMMAND_ID.PDCMD_SAVE:					// 設定値保存
					iRet = AnalyzeSaveData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_POWERSTAT:			// 電源状態取得
					iRet = AnalyzeGetPowerData();
					break;

				case PD_COMMAND_ID.PDCMD_SET_POWER:				// 電源設定
					iRet = AnalyzeSetPowerData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// シリアル番号取得
					iRet = AnalyzeGetSerialNumberData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:			// モデル名取得
					iRet = AnalyzeGetNameData();
					break;
				
				case PD_COMMAND_ID.PDCMD_GET_ERROR:				// エラー取得
					iRet = AnalyzeGetErrorData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_TIMING:			// 現在タイミング取得
					iRet = AnalyzeGetTimingData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_MACADDR:			// ＭＡＣアドレス取得
					iRet = AnalyzeGetMacAddrData();
					break;

				case PD_COMMAND_ID.PDCMD_GET_PICSELECT:			// 入力信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDSELECT:			// サウンド信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDMUTE:			// 消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_OSDMUTE:			// ＯＳＤ消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_PICMODE:			// 画像調整モード状態取得
				case PD_COMMAND_ID.PDCMD_GET_FANMODE:			// 冷却モード取得
				case PD_COMMAND_ID.PDCMD_GET_SIZE:				// デジタル解像度取得
				case PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS:		// 明るさ値取得
				case PD_COMMAND_ID.PDCMD_GET_CONTRAST:			// コントラスト値取得
				case PD_COMMAND_ID.PDCMD_GET_SHARPNESS:			// 鮮明度取得
				case PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL:		// 黒レベル取得
				case PD_COMMAND_ID.PDCMD_GET_HUE:				// 色相値取得
				case PD_COMMAND_ID.PDCMD_GET_COLOR:				// 彩度値取得
				case PD_COMMAND_ID.PDCMD_GET_COLORTEMP:			// 色温度値取得
				case PD_COMMAND_ID.PDCMD_GET_VOLUME:			// 音量値取得
				case PD_COMMAND_ID.PDCMD_GET_HPARTNUM:			// 水平分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_VPARTNUM:			// 垂直分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_POSITION:			// 位置値取得
				case PD_COMMAND_ID.PDCMD_GET_TILECOMP:			// タイリング値取得
				case PD_COMMAND_ID.PDCMD_GET_ENABLE:			// 入出力設定値取得
				case PD_COMMAND_ID.PDCMD_GET_POWERLAMP:			// 電源ランプ取得
				case PD_COMMAND_ID.PDCMD_GET_GROUPID:			// グループＩＤ取得
				case PD_COMMAND_ID.PDCMD_GET_TOTALTIME:			// 積算時間取得
				case PD_COMMAND_ID.PDCMD_GET_ONTIME:			// 動作時間取得
				case PD_COMMAND_ID.PDCMD_GET_TEMPERATURE:		// 温度取得
					iRet = AnalyzeGetOPCodeData();
					break;

				case PD_COMMAND_ID.PDCMD_SET_PICSELECT:			// 入力信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDSELECT:			// サウンド信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDMUTE:			// 消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_OSDMUTE:			// ＯＳＤ消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_PICMODE:			// 画像調整モード設定設定
				case PD_COMMAND_ID.PDCMD_SET_FANMODE:			// 冷却調整モード設定
				case PD_COMMAND_ID.PDCMD_SET_SIZE:				// デジタル解像度設定
				case PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS:		// 明るさ値設定
				case PD_COMMAND_ID.PDCMD_SET_CONTRAST:			// コントラスト値設定
				case PD_COMMAND_ID.PDCMD_SET_SHARPNESS:			// 鮮明度設定
				case PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL:		// 黒レベル設定
				case PD_COMMAND_ID.PDCMD_SET_HUE:				// 色相値設定
				case PD_COMMAND_ID.PDCMD_SET_COLOR:				// 彩度値設定
				case PD_COMMAND_ID.PDCMD_SET_COLORTEMP:			// 色温度値設定
				case PD_COMMAND_ID.PDCMD_SET_VOLUME:			// 音量値設定
				case PD_COMMAND_ID.PDCMD_SET_HPARTNUM:			// 水平分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_VPARTNUM:			// 垂直分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_POSITION:			// 位置設定
				case PD_COMMAND_ID.PDCMD_SET_TILECOMP:			// タイリング設定
				case PD_COMMAND_ID.PDCMD_SET_ENABLE:			// 入出力設定値設定
				case PD_COMMAND_ID.PDCMD_SET_POWERLAMP:			// 電源ランプ設定
				case PD_COMMAND_ID.PDCMD_SET_DISPLAYID:			// 表示ＩＤ設定値設定
				case PD_COMMAND_ID.PDCMD_SET_TEMPERATURE:		// 温度設定
					iRet = AnalyzeSetOPCodeData();
					break;
			}

			return iRet;
		}

		/// <summary>
		/// プロジェクターデータ作成
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）/returns>
		public int CreateDummyRes()
		{
			int nRet = 0;

			// Every defined PD_COMMAND_ID has a case in GetDummyParam, so this exit is taken only
			// for a value outside the enum.
			if( !(GetDummyParam()) )
			{
				return 0;
			}

			// Save and op-code commands return DummyResGet's 1. The six special builders below
			// fill m_ResBuff, but their results are not assigned, so nRet stays 0 for them, and
			// for PDCMD_NONE, which has no case here and builds no reply.
			switch( m_CndId )
			{
				case PD_COMMAND_ID.PDCMD_SAVE:					// 設定値保存
					nRet = DummyResGet( null );
					break;

				case PD_COMMAND_ID.PDCMD_GET_POWERSTAT:			// 電源状態取得
				case PD_COMMAND_ID.PDCMD_GET_PICSELECT:			// 入力信号番号取得
				case PD_COMMAND_ID.PDCMD_SET_PICSELECT:			// 入力信号番号設定
				case PD_COMMAND_ID.PDCMD_GET_SNDSELECT:			// サウンド信号番号取得
				case PD_COMMAND_ID.PDCMD_SET_SNDSELECT:			// サウンド信号番号設定
				case PD_COMMAND_ID.PDCMD_GET_SNDMUTE:			// 消音状態取得
				case PD_COMMAND_ID.PDCMD_SET_SNDMUTE:			// 消音状態設定
				case PD_COMMAND_ID.PDCMD_GET_OSDMUTE:			// ＯＳＤ消音状態取得
				case PD_COMMAND_ID.PDCMD_SET_OSDMUTE:			// ＯＳＤ消音状態設定
				case PD_COMMAND_ID.PDCMD_GET_PICMODE:			// 画像調整モード状態取得
				case PD_COMMAND_ID.PDCMD_SET_PICMODE:			// 画像調整モード設定設定
				case PD_COMMAND_ID.PDCMD_GET_FANMODE:			// 冷却モード取得
				case PD_COMMAND_ID.PDCMD_SET_FANMODE:			// 冷却調整モード設定
				case PD_COMMAND_ID.PDCMD_GET_SIZE:				// デジタル解像度取得
				case PD_COMMAND_ID.PDCMD_SET_SIZE:				// デジタル解像度設定
				case PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS:		// 明るさ値取得
				case PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS:		// 明るさ値設定
				case PD_COMMAND_ID.PDCMD_GET_CONTRAST:			// コントラスト値取得
				case PD_COMMAND_ID.PDCMD_SET_CONTRAST:			// コントラスト値設定
				case PD_COMMAND_ID.PDCMD_GET_SHARPNESS:			// 鮮明度取得
				case PD_COMMAND_ID.PDCMD_SET_SHARPNESS:			// 鮮明度設定
				case PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL:		// 黒レベル取得
				case PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL:		// 黒レベル設定
				case PD_COMMAND_ID.PDCMD_GET_HUE:				// 色相値取得
				case PD_COMMAND_ID.PDCMD_SET_HUE:				// 色相値設定
				case PD_COMMAND_ID.PDCMD_GET_COLOR:				// 彩度値取得
				case PD_COMMAND_ID.PDCMD_SET_COLOR:				// 彩度値設定
				case PD_COMMAND_ID.PDCMD_GET_COLORTEMP:			// 色温度値取得
				case PD_COMMAND_ID.PDCMD_SET_COLORTEMP:			// 色温度値設定
				case PD_COMMAND_ID.PDCMD_GET_VOLUME:			// 音量値取得
				case PD_COMMAND_ID.PDCMD_SET_VOLUME:			// 音量値設定
				case PD_COMMAND_ID.PDCMD_GET_HPARTNUM:			// 水平分割数値取得
				case PD_COMMAND_ID.PDCMD_SET_HPARTNUM:			// 水平分割数値設定
				case PD_COMMAND_ID.PDCMD_GET_VPARTNUM:			// 垂直分割数値取得
				case PD_COMMAND_ID.PDCMD_SET_VPARTNUM:			// 垂直分割数値設定
				case PD_COMMAND_ID.PDCMD_GET_POSITION:			// 位置値取得
				case PD_COMMAND_ID.PDCMD_SET_POSITION:			// 位置設定
				case PD_COMMAND_ID.PDCMD_GET_TILECOMP:			// タイリング値取得
				case PD_COMMAND_ID.PDCMD_SET_TILECOMP:			// タイリング設定
				case PD_COMMAND_ID.PDCMD_GET_ENABLE:			// 入出力設定値取得
				case PD_COMMAND_ID.PDCMD_SET_ENABLE:			// 入出力設定値設定
				case PD_COMMAND_ID.PDCMD_GET_POWERLAMP:			// 電源ランプ取得
				case PD_COMMAND_ID.PDCMD_SET_POWERLAMP:			// 電源ランプ設定
				case PD_COMMAND_ID.PDCMD_GET_GROUPID:			// グループＩＤ取得
				case PD_COMMAND_ID.PDCMD_GET_TOTALTIME:			// 積算時間取得
				case PD_COMMAND_ID.PDCMD_GET_ONTIME:			// ON時間取得
				case PD_COMMAND_ID.PDCMD_SET_DISPLAYID:			// 表示ＩＤ値設定設定
				case PD_COMMAND_ID.PDCMD_GET_TEMPERATURE:		// 温度取得
				case PD_COMMAND_ID.PDCMD_SET_TEMPERATURE:		// 温度設定
					// Get and set op-code commands share one builder; for a set, m_Param still
					// holds the sent value, so the fabricated reply echoes it as the current value
					// and AnalyzeSetOPCodeData accepts it.
					nRet = CreateOpCodeRes();
					break;
				case PD_COMMAND_ID.PDCMD_SET_POWER:					// 電源設定
					CreateSetPowerDummyRes();
					break;
				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// シリアル番号取得
					CreateSerialNumberDummyRes();
					break;
				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:			// モデル名取得
					CreateMonitorNameDummyRes();
					break;
				case PD_COMMAND_ID.PDCMD_GET_ERROR:				// エラー取得
					CreateErrorDummyRes();
					break;
				case PD_COMMAND_ID.PDCMD_GET_TIMING:			// 現在タイミング取得
					CreateTimingDummyRes();
					break;
				case PD_COMMAND_ID.PDCMD_GET_MACADDR:			// ＭＡＣアドレス取得
					CreateGetMacAddrDummyRes();
					break;
			}

			return nRet;
		}

		/// <summary>
		/// コマンドのセット
		/// </summary>
		/// <param name="param">送信内容（設定時に使用）</param>
		/// <returns>実行結果</returns>
		private int CreateCommand( object param )
		{
			// Repeats the constructor's dispatch but returns the frame length, so calling it again
			// rebuilds m_TransBuff for m_CndId with the given param.
			int iRet = 0;
			switch( m_CndId )
			{
				case PD_COMMAND_ID.PDCMD_NONE:
					iRet = CreateSetCommand( param );
					break;
				case PD_COMMAND_ID.PDCMD_SAVE:					// 設定値保存
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_POWERSTAT:			// 電源状態取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_SET_POWER:				// 電源設定
					iRet = CreateSetCommand( param );
					break;
				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// シリアル番号取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:			// モデル名取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_ERROR:				// エラー取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_TIMING:			// 現在タイミング取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_MACADDR:			// ＭＡＣアドレス取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_GET_PICSELECT:			// 入力信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDSELECT:			// サウンド信号番号取得
				case PD_COMMAND_ID.PDCMD_GET_SNDMUTE:			// 消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_OSDMUTE:			// ＯＳＤ消音状態取得
				case PD_COMMAND_ID.PDCMD_GET_PICMODE:			// 画像調整モード状態取得
				case PD_COMMAND_ID.PDCMD_GET_FANMODE:			// 冷却モード取得
				case PD_COMMAND_ID.PDCMD_GET_SIZE:				// デジタル解像度取得
				case PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS:		// 明るさ値取得
				case PD_COMMAND_ID.PDCMD_GET_CONTRAST:			// コントラスト値取得
				case PD_COMMAND_ID.PDCMD_GET_SHARPNESS:			// 鮮明度取得
				case PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL:		// 黒レベル取得
				case PD_COMMAND_ID.PDCMD_GET_HUE:				// 色相値取得
				case PD_COMMAND_ID.PDCMD_GET_COLOR:				// 彩度値取得
				case PD_COMMAND_ID.PDCMD_GET_COLORTEMP:			// 色温度値取得
				case PD_COMMAND_ID.PDCMD_GET_VOLUME:			// 音量値取得
				case PD_COMMAND_ID.PDCMD_GET_HPARTNUM:			// 水平分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_VPARTNUM:			// 垂直分割数値取得
				case PD_COMMAND_ID.PDCMD_GET_POSITION:			// 位置値取得
				case PD_COMMAND_ID.PDCMD_GET_TILECOMP:			// タイリング値取得
				case PD_COMMAND_ID.PDCMD_GET_ENABLE:			// 入出力設定値取得
				case PD_COMMAND_ID.PDCMD_GET_POWERLAMP:			// 電源ランプ取得
				case PD_COMMAND_ID.PDCMD_GET_GROUPID:			// グループＩＤ取得
				case PD_COMMAND_ID.PDCMD_GET_TOTALTIME:			// 積算時間取得
				case PD_COMMAND_ID.PDCMD_GET_ONTIME:			// ON時間取得
				case PD_COMMAND_ID.PDCMD_GET_TEMPERATURE:		// 温度取得
					iRet = SendCommandGet( null );
					break;
				case PD_COMMAND_ID.PDCMD_SET_PICSELECT:			// 入力信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDSELECT:			// サウンド信号番号設定
				case PD_COMMAND_ID.PDCMD_SET_SNDMUTE:			// 消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_OSDMUTE:			// ＯＳＤ消音状態設定
				case PD_COMMAND_ID.PDCMD_SET_PICMODE:			// 画像調整モード設定設定
				case PD_COMMAND_ID.PDCMD_SET_FANMODE:			// 冷却調整モード設定
				case PD_COMMAND_ID.PDCMD_SET_SIZE:				// デジタル解像度設定
				case PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS:		// 明るさ値設定
				case PD_COMMAND_ID.PDCMD_SET_CONTRAST:			// コントラスト値設定
				case PD_COMMAND_ID.PDCMD_SET_SHARPNESS:			// 鮮明度設定
				case PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL:		// 黒レベル設定
				case PD_COMMAND_ID.PDCMD_SET_HUE:				// 色相値設定
				case PD_COMMAND_ID.PDCMD_SET_COLOR:				// 彩度値設定
				case PD_COMMAND_ID.PDCMD_SET_COLORTEMP:			// 色温度値設定
				case PD_COMMAND_ID.PDCMD_SET_VOLUME:			// 音量値設定
				case PD_COMMAND_ID.PDCMD_SET_HPARTNUM:			// 水平分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_VPARTNUM:			// 垂直分割数値設定
				case PD_COMMAND_ID.PDCMD_SET_POSITION:			// 位置設定
				case PD_COMMAND_ID.PDCMD_SET_TILECOMP:			// タイリング設定
				case PD_COMMAND_ID.PDCMD_SET_ENABLE:			// 入出力設定値設定
				case PD_COMMAND_ID.PDCMD_SET_POWERLAMP:			// 電源ランプ設定
				case PD_COMMAND_ID.PDCMD_SET_DISPLAYID:			// 表示ＩＤ値設定
				case PD_COMMAND_ID.PDCMD_SET_TEMPERATURE:		// 温度設定
					iRet = CreateSetCommand( param );
					break;
			}

			return iRet;
		}

		/// <summary>
		/// 送信フレームの作成（要求コード表のコード＋データ）
		/// </summary>
		/// <param name="data">要求コードに続くデータ（null：なし）</param>
		/// <returns>フレーム長</returns>
		private int SendCommandGet( byte[] data )
		{
			// The first character of the table entry is the message kind and the rest is the
			// request code; a missing key would throw KeyNotFoundException, but every enum value
			// has an entry.
			string sReq = s_ReqCode[m_CndId];
			// Request codes travel as ASCII text, so "C0008" contributes the four bytes of "0008"
			// to the body.
			byte[] btCode = new ASCIIEncoding().GetBytes( sReq.Substring( 1 ) );
			byte[] btBody = new byte[btCode.Length + (data == null ? 0 : data.Length)];
			btCode.CopyTo( btBody, 0 );
			if( data != null )
			{
				data.CopyTo( btBody, btCode.Length );
			}

			// Eleven bytes of framing: SOH, '0', destination, '0', kind, two length digits and STX
			// before the body, then ETX, checksum and CR after it. A get brightness body of 4
			// bytes therefore gives a 15-byte frame.
			m_TransBuff = new byte[btBody.Length + 11];
			m_TransBuff[0] = 0x01;												// SOH
			m_TransBuff[1] = 0x30;
			// Monitor ID 0 addresses '*' (42); any other ID is offset by 64, so ID 1 gives 'A'.
			// The byte casts wrap IDs above 191, for example 192 gives 0.
			m_TransBuff[2] = (m_MonitorID == 0) ? (byte)42 : (byte)((byte)m_MonitorID + 64);	// 宛先
			m_TransBuff[3] = 0x30;
			// The kind character 'A', 'C' or 'E' separates a command, a parameter get and a
			// parameter set; DummyResGet adds 1 to it for the reply.
			m_TransBuff[4] = (byte)sReq[0];										// 種別
			SetFrameBody( m_TransBuff, btBody );
			return m_TransBuff.Length;
		}

		/// <summary>
		/// 応答フレームの作成（オフライン動作時）
		/// </summary>
		/// <param name="payload">各解析が読むデータ（シリアル番号・モデル名・エラーは長さとSTXから）</param>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int DummyResGet( byte[] payload )
		{
			// Writes a fabricated reply into m_ResBuff exactly where a device reply would be, from
			// a per-command prefix plus the payload, so the analysers need no offline branch; it
			// always returns 1.
			string sCode = s_ReqCode[m_CndId].Substring( 1 );
			string sHead;
			int nSkip = 0;

			switch( m_CndId )
			{
				case PD_COMMAND_ID.PDCMD_SAVE:					// 結果＋コード
				case PD_COMMAND_ID.PDCMD_SET_POWER:				// 結果＋コード＋設定値
					// Save answers "00" plus "0C"; set power answers "00" plus "C203D6" followed
					// by the four value digits the caller passes.
					sHead = "00" + sCode;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// 長さ・STXの後に応答コードを含む
				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:
				case PD_COMMAND_ID.PDCMD_GET_ERROR:
					// These builders already wrote a length, STX and the reply code into their
					// payload; skipping its first three bytes drops the length and STX, so the
					// reply code ("C316", "C317" or "A1") lands at offset 8.
					sHead = "";
					nSkip = 3;
					break;
				case PD_COMMAND_ID.PDCMD_GET_TIMING:
					sHead = "4E";
					break;
				case PD_COMMAND_ID.PDCMD_GET_MACADDR:
					sHead = MACADDR_RESCODE;
					break;
				default:										// 結果＋オペコード＋タイプ＋最大値＋現在値
					// Op-code replies are result "00", the four-digit op code, type "00", then the
					// payload's maximum and current digits, e.g. "00" "0008" "00" "0064" "0032"
					// for a brightness of 50 out of 100.
					sHead = "00" + sCode + "00";
					break;
			}

			byte[] btHead = new ASCIIEncoding().GetBytes( sHead );
			// A null payload leaves the body as the prefix alone, which is the save case.
			int nData = (payload == null) ? 0 : payload.Length - nSkip;
			byte[] btBody = new byte[btHead.Length + nData];
			btHead.CopyTo( btBody, 0 );
			if( nData > 0 )
			{
				Array.Copy( payload, nSkip, btBody, btHead.Length, nData );
			}

			// Copies SOH, '0', destination and '0' from the request, so m_TransBuff must already
			// be built, which the constructor does.
			Array.Copy( m_TransBuff, m_ResBuff, 4 );							// 送信ヘッダの折り返し
			// The reply kind is the request kind plus one: 'A' becomes 'B', 'C' becomes 'D', 'E'
			// becomes 'F'.
			m_ResBuff[4] = (byte)(m_TransBuff[4] + 1);
			SetFrameBody( m_ResBuff, btBody );
			return 1;
		}

		/// <summary>
		/// フレームの長さ・STX・データ・ETX・チェックサム・CRを設定
		/// </summary>
		private void SetFrameBody( byte[] frame, byte[] body )
		{
			// Shared by the request and the fabricated replies; the frame array must hold at least
			// the body length plus 11 bytes, and bytes 0 to 4 must be set beforehand because the
			// checksum covers them.
			byte[] btLen = null;
			// The length counts STX through ETX, i.e. the body plus 2, as two uppercase hex
			// digits, so a 4-byte body gives "06". A length above 0xFF formats to three digits,
			// and only the first two are copied.
			GetNumToByte( body.Length + 2, 2, ref btLen );						// STX～ETXのバイト数
			Array.Copy( btLen, 0, frame, 5, 2 );
			frame[7] = 0x02;													// STX
			body.CopyTo( frame, 8 );
			int nEtx = body.Length + 8;
			frame[nEtx] = 0x03;												// ETX
			byte bySum = 0;
			// The checksum is the XOR of every byte from index 1 through ETX inclusive; SOH is
			// left out of the sum and CR comes after it.
			for( int i = 1; i <= nEtx; i++ )
			{
				bySum ^= frame[i];
			}
			frame[nEtx + 1] = bySum;
			frame[nEtx + 2] = 0x0D;											// CR
		}

		/// <summary>
		/// 送信コマンド（取得）
		/// </summary>
		/// <returns>実行結果</returns>
		private int CreateGetCommand()
		{
			// Frames a get request with no data, the same way the constructor's get branches do.
			return SendCommandGet( null );
		}

		/// <summary>
		/// 送信コマンド（設定）
		/// </summary>
		/// <param name="param">送信内容（設定時使用）</param>
		/// <returns>実行結果</returns>
		private int CreateSetCommand( object param )
		{
			// Turns param into the ASCII bytes appended after the request code; null, and any type
			// without a branch below, leaves btData null, so only the code is sent.
			byte[] btData = null;
			
			// 送信値指定有りの場合
			if( param != null )
			{
				// 送信値の型によって処理を変える
				switch( Type.GetTypeCode(param.GetType()) )
				{
					case TypeCode.Empty:
						break;
					// A byte[] is appended unchanged, byte for byte, with no hex conversion.
					case TypeCode.Object:							// Byte配列型
						if( param.GetType() == Type.GetType( "System.Byte[]" ) )
						{
							btData = new byte[((byte[])param).Length];
							((byte[])param).CopyTo( btData, 0 );
						}
						break;
					case TypeCode.DBNull:
						break;
					case TypeCode.Boolean:
						break;
					case TypeCode.Char:
						break;
					case TypeCode.SByte:
						break;
					case TypeCode.Byte:
						break;
					case TypeCode.Int16:							// Int16型
					{
						// An Int16 goes through its decimal text to int and then to at least four
						// hex digits; -1 becomes "FFFFFFFF" because the int is formatted, not the
						// short.
						int nParam = Convert.ToInt32( param.ToString() );
						GetNumToByte( nParam, 4, ref btData );
					}
					break;
					case TypeCode.UInt16:
						break;
					case TypeCode.Int32:							// Int32型
						// An Int32 becomes at least four uppercase hex digits: 50 gives "0032",
						// while 0x12345 gives five digits.
						GetNumToByte( (Int32)param, 4, ref btData );
						break;
					case TypeCode.UInt32:
						break;
					case TypeCode.Int64:
						break;
					case TypeCode.UInt64:
						break;
					case TypeCode.Single:
						break;
					case TypeCode.Double:
						break;
					case TypeCode.Decimal:
						break;
					case TypeCode.DateTime:
						break;
					case TypeCode.String:							// ストリング型
						// A string becomes two hex digits per ASCII character, "AB" giving "4142";
						// an empty string leaves btData null.
						GetStringToByte( (string)param, ref btData );
						break;
				}
			}
			
			return SendCommandGet( btData );
		}

		/// <summary>
		/// プロジェクターデータの作成（汎用）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateOpCodeRes()
		{
			// Builds the eight-digit payload, maximum then current, for DummyResGet. Both fill the
			// eight-byte buffer exactly when each is 0 to 0xFFFF; for example, a maximum of 100
			// and a current value of 50 give "0064" and "0032".
			byte[] btTemp1 = null;
			byte[] btTemp2 = null;
			byte[] btDummy;

			GetNumToByte( m_MaxParam, 4, ref btTemp1 );
			// Unboxing needs m_Param to be a boxed int; for set commands it is the caller's value,
			// and for get commands GetDummyParam has just loaded it.
			GetNumToByte( (int)m_Param, 4, ref btTemp2 );
				
			btDummy = new byte[8];
			Array.Copy( btTemp1, 0, btDummy, 0, btTemp2.Length );
			Array.Copy( btTemp2, 0, btDummy, 4, btTemp2.Length );

			return DummyResGet( btDummy );
		}

		/// <summary>
		/// プロジェクターデータの作成（シリアル番号）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateSerialNumberDummyRes()
		{
			// Builds the length, STX, "C316" and the hex-encoded serial; DummyResGet then skips
			// the length and STX, and SetFrameBody writes the frame's own length field.
			int nRet = 0;
			int nSerialLen;
			int nIndex;
			byte[] btSerialData;
			byte[] btTemp= null;
			byte[] btDummy= null;

			btSerialData = null;
			string sData = (string)m_Param;
			GetStringToByte( sData, ref btSerialData );
			
			// An empty serial leaves btSerialData null, so no reply is built and 0 is returned; a
			// null string throws inside GetStringToByte.
			if( btSerialData != null )
			{
				nSerialLen = btSerialData.Length;
				// The seven extra bytes are two length digits, STX and the four-byte reply code;
				// the stored length nSerialLen + 6 counts STX, ETX and the code, the same value
				// SetFrameBody writes for this body.
				btDummy = new byte[nSerialLen + 7];

				GetNumToByte( nSerialLen + 6, 2, ref btTemp );
				Array.Copy( btTemp, 0, btDummy, 0, btTemp.Length );					// レスポンスバイト数
				
				nIndex = btTemp.Length;
				btDummy[nIndex] = 0x02;												// レスポンス
				nIndex++;
				// 0x43 0x33 0x31 0x36 are the ASCII characters "C316", which
				// AnalyzeGetSerialNumberData checks at offsets 8 to 11.
				btDummy[nIndex] = 0x43;												// パージコード
				nIndex++;
				btDummy[nIndex] = 0x33;
				nIndex++;
				btDummy[nIndex] = 0x31;
				nIndex++;
				btDummy[nIndex] = 0x36;
				Array.Copy( btSerialData, 0, btDummy, nIndex + 1, btSerialData.Length );
				
				nRet = DummyResGet( btDummy );
			}

			return nRet;
		}
		
		/// <summary>
		/// プロジェクターデータの作成（モデル名）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateMonitorNameDummyRes()
		{
			// Same layout as the serial number builder, but the reply code ends in 0x37, giving
			// the "C317" that AnalyzeGetNameData expects; an empty model name returns 0 with no
			// reply built.
			int nRet = 0;
			int nMonitorNameLen;
			int nIndex;
			byte[] btMonitorNameData;
			byte[] btTemp= null;
			byte[] btDummy= null;

			btMonitorNameData = null;
			string sData = (string)m_Param;
			GetStringToByte( sData, ref btMonitorNameData);
			
			if( btMonitorNameData != null )
			{
				nMonitorNameLen = btMonitorNameData.Length;
				btDummy = new byte[nMonitorNameLen + 7];
				
				GetNumToByte( nMonitorNameLen + 6, 2, ref btTemp );
				Array.Copy( btTemp, 0, btDummy, 0, btTemp.Length );					// レスポンスバイト数
				
				nIndex = btTemp.Length;
				btDummy[nIndex] = 0x02;												// レスポンス
				nIndex++;
				btDummy[nIndex] = 0x43;												// パージコード
				nIndex++;
				btDummy[nIndex] = 0x33;
				nIndex++;
				btDummy[nIndex] = 0x31;
				nIndex++;
				btDummy[nIndex] = 0x37;
				Array.Copy( btMonitorNameData, 0, btDummy, nIndex + 1, btMonitorNameData.Length );
				
				nRet = DummyResGet( btDummy );
			}

			return nRet;
		}

		/// <summary>
		/// プロジェクターデータの作成（エラー状態）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateErrorDummyRes()
		{
			// Builds the length, STX, "A1" and two hex digits per error byte; DummyResGet drops
			// the first three bytes, so "A1" lands at offset 8. A null m_Param returns 0.
			int nIndex;
			byte[] btTemp= null;
			byte[] btDummy;
			byte[] btData;
			int nRet = 0;
			int nLen;
			int i;

			if( m_Param != null )
			{
				btData = (byte[])m_Param;
				nLen = btData.Length;

				// n errors need 2n + 5 bytes: two length digits, STX, "A1" and 2n digits. The
				// length 2n + 4 matches what SetFrameBody writes, so the single 0 byte from
				// GetDummyParam gives the body "A100" and the length "06".
				btDummy = new byte[(nLen*2)+5];

				GetNumToByte( (nLen*2) + 4, 2, ref btTemp );
				Array.Copy( btTemp, 0, btDummy, 0, btTemp.Length );					// レスポンスバイト数
				
				nIndex = btTemp.Length;
				btDummy[nIndex] = 0x02;												// レスポンス
				nIndex++;
				btDummy[nIndex] = 0x41;												// パージコード
				nIndex++;
				btDummy[nIndex] = 0x31;
				nIndex++;

				btTemp = null;
				if( btData.Length > 0 )
				{
					for( i = 0; i < btData.Length; i++ )
					{
						GetNumToByte( btData[i], 2, ref btTemp );					// エラー情報
						Array.Copy( btTemp, 0, btDummy, nIndex, btTemp.Length );
						nIndex = btTemp.Length + nIndex;
						btTemp = null;
					}
				}

				nRet = DummyResGet( btDummy );
			}

			return nRet;
		}

		/// <summary>
		/// プロジェクターデータの作成（ＭＡＣアドレス）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateGetMacAddrDummyRes()
		{
			// Writes each MAC byte as two hex digits into a 12-byte payload. Six bytes fill it
			// exactly; more than six overrun it and Array.Copy throws, and fewer leave zero bytes,
			// not '0' characters, that AnalyzeGetMacAddrData cannot parse as hex.
			byte[] btData;
			byte[] btTemp=null;
			byte[] btDummy = new byte[12];
			int i;
			int j;

			btData = (byte[])m_Param;
			i = 0;
			j = 0;
			// The guard matters because the do-while reads index 0 before testing; an empty array
			// leaves the payload all zero bytes.
			if( btData.Length > 0 )
			{
				do
				{
					GetNumToByte( (int)btData[i], 2, ref btTemp );
					if( btTemp != null )
					{
						Array.Copy( btTemp, 0, btDummy, j, 2 );
					}

					i++;
					j = j + 2;
				}while( i < btData.Length );
			}

			return DummyResGet( btDummy );
		}

		/// <summary>
		/// プロジェクターデータの作成（タイミング情報）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateTimingDummyRes()
		{
			// m_Param must be the int[3] from GetDummyParam: status as two digits, then horizontal
			// and vertical frequency as four digits each, 10 bytes matching the offsets
			// AnalyzeGetTimingData reads after "4E".
			byte[] btTemp = null;
			int nIndex;
			byte[] btDummy = new byte[10];

			GetNumToByte( ((int[])m_Param)[0], 2, ref btTemp );
			Array.Copy( btTemp, 0, btDummy, 0, btTemp.Length );
			nIndex = btTemp.Length;
			btTemp = null;

			GetNumToByte( ((int[])m_Param)[1], 4, ref btTemp );
			Array.Copy( btTemp, 0, btDummy, nIndex, btTemp.Length );
			nIndex = btTemp.Length + nIndex;
			btTemp = null;

			GetNumToByte( ((int[])m_Param)[2], 4, ref btTemp );
			Array.Copy( btTemp, 0, btDummy, nIndex, btTemp.Length );

			return DummyResGet( btDummy );
		}

		/// <summary>
		/// プロジェクターデータの作成（電源操作コマンド）
		/// </summary>
		/// <returns>結果（1：成功/0：失敗）</returns>
		private int CreateSetPowerDummyRes()
		{
			// The payload is the set value as four digits, so power 1 fabricates "00" "C203D6"
			// "0001", which matches the request and passes AnalyzeSetPowerData.
			byte[] btDummy = null;
			GetNumToByte( (int)m_Param, 4, ref btDummy );
			return DummyResGet( btDummy );
		}

		/// <summary>
		/// プロジェクトダミーデータの作成
		/// (オフラインデータからの作成）
		/// </summary>
		/// <returns>結果（（true/false）</returns>
		private bool GetDummyParam()
		{
			// Loads m_Param and m_MaxParam for the dummy builders. Get commands read the current
			// value from m_offlinedata; set commands keep the value they sent, so it is echoed
			// back. m_MaxParam is either a fixed count or the offline maximum.
			bool bRet = false;

			switch( m_CndId )
			{
				case PD_COMMAND_ID.PDCMD_NONE:
				// PDCMD_NONE shares the power case, but CreateDummyRes has no PDCMD_NONE branch,
				// so the values loaded here are not framed for it.
				case PD_COMMAND_ID.PDCMD_GET_POWERSTAT:			// 電源状態取得
					m_Param = m_offlinedata.PowerState;
					m_MaxParam = 4;
					bRet = true;
					break;
				// Save and set power keep m_Param as passed to the constructor; save builds no
				// payload from it.
				case PD_COMMAND_ID.PDCMD_SAVE:					// 設定値保存
				case PD_COMMAND_ID.PDCMD_SET_POWER:				// 電源設定
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SERIALNUMBER:		// シリアル番号取得
					m_Param = m_offlinedata.SerialNumber;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_MODELNAME:			// モデル名取得
					m_Param = m_offlinedata.LastModelName;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_ERROR:				// エラー取得
				{
					// A single zero byte, so the fabricated error list reports one error with code
					// 0.
					byte[] btData = new byte[1];
					m_Param = btData;
					btData[0] = 0x00;
					bRet = true;
					break;
				}
				case PD_COMMAND_ID.PDCMD_GET_TIMING:			// 現在タイミング取得
				{
					// Order matters: index 0 is status, 1 horizontal and 2 vertical, because
					// CreateTimingDummyRes formats them with two, four and four digits in that
					// order.
					int[] iData = new int[3];
					m_Param = iData;

					iData[0] = m_offlinedata.SyncPolarity;
					iData[1] = m_offlinedata.FrequencyH;
					iData[2] = m_offlinedata.FrequencyV;
					bRet = true;
					break;
				}
				case PD_COMMAND_ID.PDCMD_GET_MACADDR:			// ＭＡＣアドレス取得
					m_Param = m_offlinedata.MacAddress;
					bRet = true;
					break;
				// For selection and mode commands the maximum is a fixed number written here,
				// while the level settings further down take theirs from the offline data.
				case PD_COMMAND_ID.PDCMD_GET_PICSELECT:			// 入力信号番号取得
					m_Param = m_offlinedata.InputSignal;
					m_MaxParam = 0;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_PICSELECT:			// 入力信号番号設定
					m_MaxParam = 0;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SNDSELECT:			// サウンド信号番号取得
					m_Param = m_offlinedata.SoundSignal;
					m_MaxParam = 6;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_SNDSELECT:			// サウンド信号番号設定
					m_MaxParam = 6;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SNDMUTE:			// 消音状態取得
					m_Param = m_offlinedata.SoundMuteState;
					m_MaxParam = 2;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_SNDMUTE:			// 消音状態設定
					m_MaxParam = 2;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_OSDMUTE:			// ＯＳＤ消音状態取得
					m_Param = m_offlinedata.OSDMuteState;
					m_MaxParam = 10;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_OSDMUTE:			// ＯＳＤ消音状態設定
					m_MaxParam = 10;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_PICMODE:			// 画像調整モード状態取得
					m_Param = m_offlinedata.PictureMode;
					m_MaxParam = 12;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_PICMODE:			// 画像調整モード設定設定
					m_MaxParam = 12;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_FANMODE:			// 冷却モード取得
					m_Param = m_offlinedata.FanControl;
					m_MaxParam = 2;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_FANMODE:			// 冷却調整モード設定
					m_MaxParam = 2;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SIZE:				// デジタル解像度取得
					m_Param = m_offlinedata.Size;
					m_MaxParam = 4;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_SIZE:				// デジタル解像度設定
					bRet = true;
					m_MaxParam = 4;
					break;
				case PD_COMMAND_ID.PDCMD_GET_BRIGHTNESS:		// 明るさ値取得
					m_Param = m_offlinedata.BrightnessCurrent;
					m_MaxParam = m_offlinedata.BrightnessMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_BRIGHTNESS:		// 明るさ値設定
					m_MaxParam = m_offlinedata.BrightnessMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_CONTRAST:			// コントラスト値取得
					m_Param = m_offlinedata.ContrastCurrent;
					m_MaxParam = m_offlinedata.ContrastMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_CONTRAST:			// コントラスト値設定
					m_MaxParam = m_offlinedata.ContrastMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_SHARPNESS:			// 鮮明度取得
					m_Param = m_offlinedata.SharpCurrent;
					m_MaxParam = m_offlinedata.SharpMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_SHARPNESS:			// 鮮明度設定
					m_MaxParam = m_offlinedata.SharpMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_BLACKLEVEL:		// 黒レベル取得
					m_Param = m_offlinedata.BlackLevelCurrent;
					m_MaxParam = m_offlinedata.BlackLevelMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_BLACKLEVEL:		// 黒レベル設定
					m_MaxParam = m_offlinedata.BlackLevelMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_HUE:				// 色相値取得
					m_Param = m_offlinedata.HueCurrent;
					m_MaxParam = m_offlinedata.HueMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_HUE:				// 色相値設定
					m_MaxParam = m_offlinedata.HueMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_COLOR:				// 彩度値取得
					m_Param = m_offlinedata.ColorCurrent;
					m_MaxParam = m_offlinedata.ColorMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_COLOR:				// 彩度値設定
					m_MaxParam = m_offlinedata.ColorMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_COLORTEMP:			// 色温度値取得
					m_Param = m_offlinedata.ColorTempCurrent;
					m_MaxParam = m_offlinedata.ColorTempMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_COLORTEMP:			// 色温度値設定
					m_MaxParam = m_offlinedata.ColorTempMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_VOLUME:			// 音量値取得
					m_Param = m_offlinedata.VolumeCurrent;
					m_MaxParam = m_offlinedata.VolumeMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_VOLUME:			// 音量値設定
					m_MaxParam = m_offlinedata.VolumeMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_HPARTNUM:			// 水平分割数値取得
					m_Param = m_offlinedata.HPartitionNumberCurrent;
					m_MaxParam = m_offlinedata.HPartitionNumberMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_HPARTNUM:			// 水平分割数値設定
					m_MaxParam = m_offlinedata.HPartitionNumberMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_VPARTNUM:			// 垂直分割数値取得
					m_Param = m_offlinedata.VPartitionNumberCurrent;
					m_MaxParam = m_offlinedata.VPartitionNumberMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_VPARTNUM:			// 垂直分割数値設定
					m_MaxParam = m_offlinedata.VPartitionNumberMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_POSITION:			// 位置値取得
					m_Param = m_offlinedata.PositionCurrent;
					m_MaxParam = m_offlinedata.PositionMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_POSITION:			// 位置設定
					m_MaxParam = m_offlinedata.PositionMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_TILECOMP:			// タイリング値取得
					m_Param = m_offlinedata.TileCompCurrent;
					m_MaxParam = m_offlinedata.TileCompMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_TILECOMP:			// タイリング設定
					m_MaxParam = m_offlinedata.TileCompMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_ENABLE:			// 入出力設定値取得
					m_Param = m_offlinedata.EnableCurrent;
					m_MaxParam = m_offlinedata.EnableMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_ENABLE:			// 入出力設定値設定
					m_MaxParam = m_offlinedata.EnableMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_POWERLAMP:			// 電源ランプ取得
					m_Param = m_offlinedata.PowerLampCurrent;
					m_MaxParam = m_offlinedata.PowerLampMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_POWERLAMP:			// 電源ランプ設定
					m_MaxParam = m_offlinedata.PowerLampMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_GROUPID:			// グループＩＤ取得
					m_Param = m_offlinedata.GroupIDCurrent;
					m_MaxParam = m_offlinedata.GroupIDMax;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_TOTALTIME:			// 積算時間取得
					m_Param = m_offlinedata.HoursRunningTotal;
					// The counters and the temperature have no offline maximum, so they use
					// 0xFFFF, the largest value four hex digits carry.
					m_MaxParam = 0xffff;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_ONTIME:			// ON時間取得
					m_Param = m_offlinedata.HoursRunningOnTime;
					m_MaxParam = 0xffff;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_DISPLAYID:			// 表示ＩＤ値設定設定
					m_MaxParam = 0x01;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_GET_TEMPERATURE:		// 温度取得
					// Cast to int because CreateOpCodeRes unboxes m_Param as int, which fails for
					// any other boxed type.
					m_Param = (int)m_offlinedata.Temperature1Val;
					m_MaxParam = 0xffff;
					bRet = true;
					break;
				case PD_COMMAND_ID.PDCMD_SET_TEMPERATURE:		// 温度設定
					m_MaxParam = 0xffff;
					bRet = true;
					break;
			}

			return bRet;
		}
		#endregion

		//----------------------------------------------------------------------
		//	解析
		//----------------------------------------------------------------------
		#region
		/// <summary>
		/// プロジェクターデータの解析（設定値保存）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeSaveData()
		{
			// The request body starts with "0C" at offset 8, and the reply carries "00" then "0C",
			// so the echoed code sits at offsets 10 and 11.
			byte[] btRes = this.m_ResBuff;
			byte[] btTrans = this.m_TransBuff;

			// レスポンスコード、パージコードチェック
			if( btRes[10] != btTrans[8] || btRes[11] != btTrans[9] )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}
			
			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}
		
		/// <summary>
		/// プロジェクターデータの解析（電源状態）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetPowerData()
		{
			// A power status reply reads "00" "00D6" "00" max state: offsets 10-11 and 12-13 are
			// the two halves of the op code "00D6", 14-15 are the type, 16-19 the maximum and
			// 20-23 the state, each group as ASCII hex.
			byte[] btRes = new byte[4];
			byte[] btTmp = this.m_ResBuff;

			// レスポンスコード、パージコードチェック
			if( btTmp[10] != 0x30 || btTmp[11] != 0x30 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_RESULT;
			}
			else if( btTmp[12] != 0x44 || btTmp[13] != 0x36 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}
			else if( btTmp[14] != 0x30 || btTmp[15] != 0x30 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_TYPECODE;
			}
			else
			{
				m_ResDataList = new ArrayList();
				
				// List index 0 gets the maximum and index 1 the state (PDDATA_POWER), so "0004"
				// "0001" gives 4 and 1.
				Array.Copy( m_ResBuff, 16, btRes, 0, btRes.Length );
				int iMaxPowerData = GetByteToNum( btRes );
				m_ResDataList.Add( iMaxPowerData );

				Array.Copy( m_ResBuff, 20, btRes, 0, btRes.Length );
				int iSetPowerData = GetByteToNum( btRes );
				m_ResDataList.Add( iSetPowerData );
				Trace.WriteLine( string.Format("電源状態:{0}", iSetPowerData ) );
				Trace.WriteLine("");
			}

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}
		
		/// <summary>
		/// プロジェクターデータの解析（電源設定）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeSetPowerData()
		{
			// Reply: result "00" at 8-9, then the echo of the request body, "C203D6" plus the
			// value, at 10-19, compared with offsets 8-17 of the request.
			byte[] btRes = this.m_ResBuff;
			byte[] btTrans = this.m_TransBuff;

			// Result値チェック
			if( btRes[8] != 0x30 || btRes[9] != 0x30 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_RESULT;
			}

			// Ten characters are compared: a mismatch among the first six, the code, gives
			// PDANA_ERROR_COMMAND, and one among the last four, the value, gives
			// PDANA_ERROR_SETVALUE. For example, sending "0001" and receiving "0000" fails at i =
			// 9.
			for( int i = 0; i < 10; i++ )
			{
				// 送信値と受信値比較
				if( btRes[i+10] != btTrans[i+8] )
				{
					if( i < 10 && i >= 6 )
					{
						return (int)PD_ANALIZE_ERROR.PDANA_ERROR_SETVALUE;
					}
					return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
				}
			}
			
			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}
		
		/// <summary>
		/// プロジェクターデータの解析（モデル名）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetNameData()
		{
			// Model name reply: "C317" at 8-11, then two hex digits per character from offset 12
			// up to ETX.
			byte[] btRes = this.m_ResBuff;

			// パージコードチェック
			if( btRes[8] != 0x43 || btRes[9] != 0x33 || btRes[10] != 0x31 || btRes[11] != 0x37 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}

			byte[] btLen = new byte[2];
			byte[] btCode;										//機種名配列
			string sCode;										//機種名
			
			// The length field counts STX, the four code characters, the name digits and ETX, so
			// length - 6 is the digit count: "AB" sent as "4142" gives length 0x0A and 4 digits. A
			// length below 6 makes the array size negative and throws.
			m_ResDataList = new ArrayList();
			
			// レスポンスバイト数取得
			Array.Copy(m_ResBuff, 5, btLen, 0, btLen.Length);

			// 機種名バイト数取得
			btCode = new byte[GetByteToNum(btLen) - 6];
			// 機種名取得
			Array.Copy(m_ResBuff, 12, btCode, 0, btCode.Length);
			
			// 機種名変換
			sCode = GetByteToString( btCode );
			m_ResDataList.Add( sCode );
			
			Trace.WriteLine( string.Format("機種名:{0}", sCode ) + "\r\n" );
			Trace.WriteLine("\r\n");

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}

		/// <summary>
		/// プロジェクターデータの解析（シリアルナンバー）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetSerialNumberData()
		{
			// Decodes the same way as the model name, with reply code "C316"; the list holds the
			// single decoded string at index 0.
			byte[] btRes = this.m_ResBuff;

			// パージコードチェック
			if( btRes[8] != 0x43 || btRes[9] != 0x33 || btRes[10] != 0x31 || btRes[11] != 0x36 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}

			byte[] btLen = new byte[2];
			byte[] btCode;										//シリアル番号配列
			string sCode;										//シリアル番号
			
			m_ResDataList = new ArrayList();
			
			// レスポンスバイト数取得
			Array.Copy(m_ResBuff, 5, btLen, 0, btLen.Length);

			// シリアルコードバイト数取得
			btCode = new byte[GetByteToNum(btLen) - 6];
			// シリアルコード取得
			Array.Copy(m_ResBuff, 12, btCode, 0, btCode.Length);
			
			// シリアル番号変換
			sCode = GetByteToString( btCode );
			m_ResDataList.Add( sCode );
			
			Trace.WriteLine( string.Format("シリアル番号:{0}", sCode ) + "\r\n" );
			Trace.WriteLine("\r\n");

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}

		/// <summary>
		/// プロジェクターデータの解析（エラー状態）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetErrorData()
		{
			// iRet is used as the read offset, starting at 10, just after "A1"; the method never
			// returns it.
			int		iRet		= 10;
			byte[]	btData;
			UInt32	unLoopCount;
			int		ierr;
			int		iErrCount;

			byte[] btRes = this.m_ResBuff;

			// パージコードチェック
			if( btRes[8] != 0x41 || btRes[9] != 0x31 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}

			m_ResDataList = new ArrayList();

			btData = new byte[2];
			Array.Copy( m_ResBuff, 5, btData, 0, btData.Length );
			// The length field minus 4 (STX, ETX and "A1"), halved, gives the error count, so
			// length "06" means (6 - 4) / 2 = 1 error.
			iErrCount = ( Convert.ToInt32( new ASCIIEncoding().GetString( btData ), 16 ) - 4 ) / 2;

			// A count of zero or less leaves the list empty; otherwise each error is two hex
			// digits, stored as an int in reply order.
			if( iErrCount > 0 )
			{
				unLoopCount = (UInt32)iErrCount;
				do
				{
					Array.Copy( m_ResBuff, iRet, btData, 0, btData.Length );
					ierr = Convert.ToInt32( new ASCIIEncoding().GetString( btData ), 16 );
					m_ResDataList.Add( ierr );
			
					iRet = iRet + 2;

					Trace.WriteLine( string.Format("エラー:{0:X}", ierr ) );
					unLoopCount--;
				}while( unLoopCount > 0 );
			}

			Trace.WriteLine("");

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}
		
		/// <summary>
		/// プロジェクターデータの解析（ＭＡＣアドレス）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetMacAddrData()
		{
			// Each of the four characters of "C31A" is checked at offsets 8 to 11 before any byte
			// is decoded; a mismatch leaves rcvDataList as it was.
			byte[] btCode = new ASCIIEncoding().GetBytes( MACADDR_RESCODE );
			byte[] btTemp = new byte[2];

			// 応答コードチェック
			for( int i = 0; i < btCode.Length; i++ )
			{
				if( m_ResBuff[i+8] != btCode[i] )
				{
					return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
				}
			}

			// Six bytes, two hex digits each from offset 12, become boxed bytes 0 to 5.
			m_ResDataList = new ArrayList();
			for( int i = 0; i < 6; i++ )
			{
				Array.Copy( m_ResBuff, 12 + i * 2, btTemp, 0, 2 );
				m_ResDataList.Add( (byte)GetByteToNum( btTemp ) );
			}

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}

		/// <summary>
		/// プロジェクターデータの解析（タイミング情報）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetTimingData()
		{
			// Timing reply: "4E" at 8-9, status as two hex digits at 10-11, horizontal frequency
			// at 12-15 and vertical frequency at 16-19; list indices 0, 1 and 2 follow
			// PD_RESDATA_ID.
			int	iTiming;
			int	iFrequencyH;
			int iFrequencyV;
			byte[] btTemp;
			byte[] btRes = this.m_ResBuff;

			// パージコードチェック
			if( btRes[8] != 0x34 || btRes[9] != 0x45 )
			{
				return (int)PD_ANALIZE_ERROR.PDANA_ERROR_COMMAND;
			}
			
			m_ResDataList = new ArrayList();

			btTemp = new byte[2];
			Array.Copy( m_ResBuff, 10, btTemp, 0, btTemp.Length );
			iTiming = Convert.ToInt32( new ASCIIEncoding().GetString( btTemp ), 16 );
			m_ResDataList.Add( iTiming );
			Trace.WriteLine( string.Format("タイミングステータス:{0}", iTiming ) );

			btTemp = new byte[4];
			Array.Copy( m_ResBuff, 12, btTemp, 0, btTemp.Length );
			iFrequencyH = Convert.ToInt32( new ASCIIEncoding().GetString( btTemp ), 16 );
			m_ResDataList.Add( iFrequencyH );
			Trace.WriteLine( string.Format("水平周波数:{0}", iFrequencyH ) );
			
			Array.Copy( m_ResBuff, 16, btTemp, 0, btTemp.Length );
			iFrequencyV = Convert.ToInt32( new ASCIIEncoding().GetString( btTemp ), 16 );
			m_ResDataList.Add( iFrequencyV );
			Trace.WriteLine( string.Format("垂直周波数:{0}", iFrequencyV ) );

			Trace.WriteLine("");

			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}

		/// <summary>
		/// プロジェクターデータの解析（オペレーションコード取得）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeGetOPCodeData()
		{
			// Op-code get reply: result at 8-9, the op code echo at 10-13 compared with the
			// request's code at 8-11, type at 14-15, maximum at 16-19 and current value at 20-23.
			// An echo mismatch returns PDANA_ERROR_PAGECODE.
			byte[] btTemp = new byte[4];
			int	iMaxValue;
			int iSetValue;
			byte[] btTransData;
			byte[] btResData;
			int i;

			btResData = m_ResBuff;
			btTransData = m_TransBuff;

			// パージコードチェック
			for( i = 0; i < 4; i++ )
			{
 				if( btResData[i+10] != btTransData[i+8] )
				{
					return (int)PD_ANALIZE_ERROR.PDANA_ERROR_PAGECODE;
				}
			}
		
			m_ResDataList = new ArrayList();

			// For a brightness reply of "0064" and "0032" the list becomes [100, 50]: index 0 is
			// the maximum and index 1 the current value.
			Array.Copy( btResData, 16, btTemp, 0, btTemp.Length );
			iMaxValue = Convert.ToInt32( new ASCIIEncoding().GetString( btTemp ), 16 );
			m_ResDataList.Add( iMaxValue );
			Trace.WriteLine( string.Format("オペレーションコード MAX値:{0}", iMaxValue ) );

			Array.Copy( btResData, 20, btTemp, 0, btTemp.Length );
			iSetValue = Convert.ToInt32( new ASCIIEncoding().GetString( btTemp ), 16 );
			m_ResDataList.Add( iSetValue );
			Trace.WriteLine( string.Format("オペレーションコード 設定値:{0}", iSetValue ) );

			Trace.WriteLine("");
			
			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}

		/// <summary>
		/// プロジェクターデータの解析（オペレーションコード設定）
		/// </summary>
		/// <returns>解析結果</returns>
		private int AnalyzeSetOPCodeData()
		{
			// A set reply echoes the op code at 10-13 and reports the value now in effect at
			// 20-23; the request holds the code at 8-11 and the sent value at 12-15.
			int i;
			byte[] btTransData;
			byte[] btResData;

			btTransData = this.m_TransBuff;
			btResData = this.m_ResBuff;

			// パージコードチェック
			for( i = 0; i < 4; i++ )
			{
 				if( btResData[i+10] != btTransData[i+8] )
				{
					return (int)PD_ANALIZE_ERROR.PDANA_ERROR_PAGECODE;
				}
			}

			// 設定値比較
			for( i = 0; i < 4; i++ )
			{
 				// Sending "0032" and reading back "0032" passes, and any differing digit gives
 				// PDANA_ERROR_SETVALUE. Only four value digits are compared, so a value sent with
 				// more digits is checked on its first four only.
 				if( btResData[i+20] != btTransData[i+12] )
				{
					return (int)PD_ANALIZE_ERROR.PDANA_ERROR_SETVALUE;
				}
			}
			
			return (int)PD_ANALIZE_ERROR.PDANA_ERROR_NON;
		}
		
		/// <summary>
		/// データ変換ストリーム→バイト配列
		/// </summary>
		/// <param name="strData">入力データ</param>
		/// <param name="arrayByte">出力データ</param>
		private void GetStringToByte( string strData, ref byte[] arrayByte )
		{
			// Produces the ASCII hex text of each character, two digits per byte, so "AB" gives
			// the bytes of "4142". Characters outside ASCII become '?' (0x3F) through
			// ASCIIEncoding. An empty string leaves arrayByte untouched, and a null string throws
			// on Length.
			int i;
			int j;
			int k=0;
			byte[] strGetByte;
			byte[] strGetByteNum;

			if( strData.Length > 0 )
			{
				// Sized for two digits per character; a character below 0x10 formats to a single
				// digit, which shifts the later digits and leaves trailing zero bytes.
				arrayByte = new byte[strData.Length<<1];
				strGetByte = new ASCIIEncoding().GetBytes( strData );
				
				i = 0;
				if( strGetByte.Length > 0 )
				{
					do
					{
						string strNum;
						byte	byNum;
						string strTemp;

						byte	byNumTemp = strGetByte[i];
						strTemp = string.Format( "{0:X}", byNumTemp );
						strGetByteNum = new ASCIIEncoding().GetBytes( strTemp );
						
						j = 0;
						if( strGetByteNum.Length > 0 )
						{
							do
							{
								byNum = strGetByteNum[j];
								// Formatting the digit's code and parsing it back yields the same
								// byte, so the array receives the digit character itself, e.g. '4'
								// is stored as 0x34.
								strNum = string.Format( "{0:X}", byNum );
								arrayByte[k] = Convert.ToByte(strNum, 16 );
								k++;
								j++;
							}while( j < strGetByteNum.Length );
						}

						i++;
					}while( i < strGetByte.Length );
				}
			}
		}
		
		/// <summary>
		/// データ変換バイト配列→ストリーム
		/// </summary>
		/// <param name="arrayByte">入力データ</param>
		/// <returns>出力データ</returns>
		private string GetByteToString(byte[] arrayByte)
		{
			// Reverses GetStringToByte: reads the bytes as ASCII text, parses each pair of hex
			// digits into a byte and decodes those as ASCII, so "4142" gives "AB". Empty input
			// gives an empty string; an odd count throws on the last Substring, and a non-hex
			// digit throws FormatException.
			int i = 0;
			string strCode;
			int j = 0;
			byte[] byteData = new byte[arrayByte.Length/2];

			strCode = new ASCIIEncoding().GetString(arrayByte);

			if( strCode.Length > 0 )
			{
				do
				{
					string strTemp = strCode.Substring( i, 2 );
					byteData[j] = Convert.ToByte( strTemp, 16 );
					j++;
					i = i + 2;
				}while( i < strCode.Length );
			}

			return new ASCIIEncoding().GetString( byteData );
		}

		/// <summary>
		/// データ変換ストリーム→バイト配列
		/// </summary>
		/// <param name="intData">入力データ</param>
		/// <param name="intFigure">入力データ</param>
		/// <param name="arrayByte">出力データ</param>
		private void GetNumToByte(int intData, int intFigure, ref byte[] arrayByte)
		{
			// Builds the format "{0:X4}" when intFigure is 4, so 50 gives "0032". The width is a
			// minimum, so larger values get more digits and negative ones eight, -1 giving
			// "FFFFFFFF".
			string strCom = string.Format( string.Concat( "{0:X", string.Format( "{0}}}", intFigure ) ), intData );
			
			arrayByte = new byte[strCom.Length];
			ASCIIEncoding asciiEncodeing = new ASCIIEncoding();
			arrayByte = asciiEncodeing.GetBytes(strCom);
		}
		
		/// <summary>
		/// データ変換バイト配列→ストリーム
		/// </summary>
		/// <param name="arrayByte">入力データ</param>
		/// <returns>出力データ</returns>
		private int GetByteToNum(byte[] arrayByte)
		{
			// Parses ASCII hex digits such as "0032" into 50; non-hex content throws
			// FormatException, and eight digits with the top bit set come back negative.
			return Convert.ToInt32( new ASCIIEncoding().GetString(arrayByte), 16 );
		}
		#endregion
		//----------------------------------------------------------------------
		// 破棄
		//----------------------------------------------------------------------
		#region
		protected virtual void Dispose(bool disposing)
		{
			// Both branches only drop the two buffers; rcvDataList and the offline data reference
			// are kept.
			if (disposing == true)
			{
				m_TransBuff = null;
				m_ResBuff = null;
			}
			else
			{
				ReleaseBuffers();
			}
		}
		
		/// <summary>
		/// 解放処理
		/// </summary>
		public void Dispose()
		{
			// Drops both buffers and calls GC.SuppressFinalize; afterwards sendData and rcvData
			// return null, and AnalyzeData or CreateDummyRes would fail on the null buffers.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
