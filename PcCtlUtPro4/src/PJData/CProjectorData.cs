/*
 * Holds what the program keeps about one registered projector: its connection settings (device
 * type, host or address text, port text, LAN check mode), its names, comment and section, and the
 * most recent status values stored for it, such as power, input, mutes, lamp and filter hours,
 * temperatures, MAC addresses and error bit sets. Both constructors apply the same defaults,
 * including a table of gain entries. The Brightness…, Contrast…, partition, position and similar
 * properties read that table through f_GetGainValue, and a few of them write it through
 * f_SetGainCurrent. CopyConnection builds a fresh instance that keeps only the connection and
 * setting fields, and f_IsOtherSettingCompare checks whether two instances agree on their
 * user-editable settings. The static f_IPAdrrCheck validates dotted IPv4 text in four modes, with
 * f_SDecCheck first screening the characters. Shared constants and enums describe error bits,
 * group bit flags with their letters and bytes, model families and status codes.
 */
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using PelviNex;

namespace PJData
{
    /*====================================================================================================*/
    /*!
     @brief		プロジェクタエントリデータクラス
     @note		1つのプロジェクタエントリ情報を各プロパティごとに格納保持する
     */
    /*====================================================================================================*/
    public class CProjectorData
    {
        /*==================================================================================================
        // 定数
        ==================================================================================================*/

        //!ランプ／フィルタ情報
        public enum LAMP_FILTER_ERROR					// bit
        {
            /// <summary>
            /// Each non-zero member is a separate bit, so several conditions combine with OR. For
            /// example, lamp 1 together with the filter gives 0x01 | 0x04 = 0x05, and 0 means no
            /// bit is set.
            /// </summary>
            LFE_NOERROR = 0x00,						// 正常
            LFE_LAMP1ERROR = 0x01,						// 寿命
            LFE_LAMP2ERROR = 0x02,						// 寿命
            LFE_FILTERERROR = 0x04						// usage
        };

        // エラー状態通知ビット定義
        public const int	ERRBIT0		= 0x00000001;	//!< bit0
        /// <summary>
        /// ERRBIT0 to ERRBIT31 each equal 1 shifted left by their number, so a status word is
        /// tested with (status &amp; ERRBITn) != 0. For example, a word of 0x06 has ERRBIT1 and
        /// ERRBIT2 set and nothing else.
        /// </summary>
        public const int	ERRBIT1		= 0x00000002;	//!< bit1
        public const int	ERRBIT2		= 0x00000004;	//!< bit2
        public const int	ERRBIT3		= 0x00000008;	//!< bit3
        public const int	ERRBIT4		= 0x00000010;	//!< bit4
        public const int	ERRBIT5		= 0x00000020;	//!< bit5
        public const int	ERRBIT6		= 0x00000040;	//!< bit6
        public const int	ERRBIT7		= unchecked((int) 0x00000080);	//!< bit7
        public const int	ERRBIT8		= 0x00000100;	//!< bit8
        public const int	ERRBIT9		= 0x00000200;	//!< bit9
        public const int	ERRBIT10	= 0x00000400;	//!< bit10
        public const int	ERRBIT11	= 0x00000800;	//!< bit11
        public const int	ERRBIT12	= 0x00001000;	//!< bit12
        public const int	ERRBIT13	= 0x00002000;	//!< bit13
        public const int	ERRBIT14	= 0x00004000;	//!< bit14
        public const int	ERRBIT15	= unchecked((int) 0x00008000);	//!< bit15
        public const int	ERRBIT16	= 0x00010000;	//!< bit16
        public const int	ERRBIT17	= 0x00020000;	//!< bit17
        public const int	ERRBIT18	= 0x00040000;	//!< bit18
        public const int	ERRBIT19	= 0x00080000;	//!< bit19
        public const int	ERRBIT20	= 0x00100000;	//!< bit20
        public const int	ERRBIT21	= 0x00200000;	//!< bit21
        public const int	ERRBIT22	= 0x00400000;	//!< bit22
        public const int	ERRBIT23	= unchecked((int) 0x00800000);	//!< bit23
        public const int	ERRBIT24	= 0x01000000;	//!< bit24
        public const int	ERRBIT25	= 0x02000000;	//!< bit25
        public const int	ERRBIT26	= 0x04000000;	//!< bit26
        public const int	ERRBIT27	= 0x08000000;	//!< bit27
        public const int	ERRBIT28	= 0x10000000;	//!< bit28
        public const int	ERRBIT29	= 0x20000000;	//!< bit29
        public const int	ERRBIT30	= 0x40000000;	//!< bit30
        /// <summary>
        /// Cast from 0x80000000, this constant is the sign bit of an int, so its value is
        /// int.MinValue and negative. A masked status that holds only this bit is less than zero,
        /// so test it with != 0 rather than &gt; 0.
        /// </summary>
        public const int	ERRBIT31	= unchecked((int) 0x80000000);	//!< bit31

        /// <summary>
        /// Fixes the length of GROUP_ID_LIST. The array initializer must list exactly this many
        /// entries or the code does not compile, so adding a group means changing both places.
        /// </summary>
        public const int	MAX_REGISTGROUPS	= 10;
        /// <summary>
        /// Name length limit of 16 characters. None of the setters in this class check a value
        /// against it.
        /// </summary>
        public const int	MAX_PJNAMELEN		= 16;

        /// <summary>
        /// Monitor ID 0 serves both as the all-projectors selection and as the default that every
        /// constructor assigns, so a new instance carries the same ID as the all selection. The
        /// MonitorID setter does not clamp values to MONITOR_ID_MAX.
        /// </summary>
        public const int	MONITOR_ID_ALL		= 0;		// プロジェクタ選択ボタンすべて時
        public const int	MONITOR_ID_DEF		= 0;		// デフォルトMonitorID
        public const int	MONITOR_ID_MAX		= 100;		// Monitor IDの最大値

        /// <summary>
        /// The group bytes run in order from BASE + 1 to BASE + 10, one per group. For group index
        /// i, counting A as 0, the byte is BASE + 1 + i, so index 2 gives 0x30 + 3 = 0x33, the
        /// value stored for C in GROUP_ID_LIST.
        /// </summary>
        public const byte	MONITOR_ID_GROUPID_BASE	= 0x30;		// Inner Group ID Ascii基底値
        public const byte	MONITOR_ID_GROUPID_A	= 0x31;		// Inner Group ID Ascii値 "A"
        public const byte	MONITOR_ID_GROUPID_B	= 0x32;		// Inner Group ID Ascii値 "B"
        public const byte	MONITOR_ID_GROUPID_C	= 0x33;		// Inner Group ID Ascii値 "C"
        public const byte	MONITOR_ID_GROUPID_D	= 0x34;		// Inner Group ID Ascii値 "D"
        public const byte	MONITOR_ID_GROUPID_E	= 0x35;		// Inner Group ID Ascii値 "E"
        public const byte	MONITOR_ID_GROUPID_F	= 0x36;		// Inner Group ID Ascii値 "F"
        public const byte	MONITOR_ID_GROUPID_G	= 0x37;		// Inner Group ID Ascii値 "G"
        public const byte	MONITOR_ID_GROUPID_H	= 0x38;		// Inner Group ID Ascii値 "H"
        public const byte	MONITOR_ID_GROUPID_I	= 0x39;		// Inner Group ID Ascii値 "I"
        public const byte	MONITOR_ID_GROUPID_J	= 0x3A;		// Inner Group ID Ascii値 "J"


        /// <summary>
        /// Each group value is a single bit, from A at bit 0 to J at bit 9, so a set of groups is
        /// the OR of its members. A and C together give 1 | 4 = 5, all ten give 1023, and 0 stands
        /// for the default.
        /// </summary>
        public const int	GROUP_ID_DEF		= 0;		// デフォルトGroupID (ALL)
        public const int	GROUP_ID_A			= 1;		// A
        public const int	GROUP_ID_B			= 2;		// B
        public const int	GROUP_ID_C			= 4;		// C
        public const int	GROUP_ID_D			= 8;		// D
        public const int	GROUP_ID_E			= 16;		// E
        public const int	GROUP_ID_F			= 32;		// F
        public const int	GROUP_ID_G			= 64;		// G
        public const int	GROUP_ID_H			= 128;		// H
        public const int	GROUP_ID_I			= 256;		// I
        public const int	GROUP_ID_J			= 512;		// J

        /// <summary>
        /// The letters follow the same order as the bit values. GROUP_ID_LIST ties index i to bit 1
        /// &lt;&lt; i, byte BASE + 1 + i and the i-th letter, so index 2 holds 4, 0x33 and "C".
        /// Being readonly fixes only the array reference, not its elements.
        /// </summary>
        public const string	GROUP_ID_A_STR		= "A";		// A
        public const string	GROUP_ID_B_STR		= "B";		// B
        public const string	GROUP_ID_C_STR		= "C";		// C
        public const string	GROUP_ID_D_STR		= "D";		// D
        public const string	GROUP_ID_E_STR		= "E";		// E
        public const string	GROUP_ID_F_STR		= "F";		// F
        public const string	GROUP_ID_G_STR		= "G";		// G
        public const string	GROUP_ID_H_STR		= "H";		// H
        public const string	GROUP_ID_I_STR		= "I";		// I
        public const string	GROUP_ID_J_STR		= "J";		// J

        //! 登録済みGroupID格納配列
        public static readonly GROUP_ID_INFO[]	GROUP_ID_LIST = new GROUP_ID_INFO[MAX_REGISTGROUPS] { new GROUP_ID_INFO(CProjectorData.GROUP_ID_A, MONITOR_ID_GROUPID_A, CProjectorData.GROUP_ID_A_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_B, MONITOR_ID_GROUPID_B, CProjectorData.GROUP_ID_B_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_C, MONITOR_ID_GROUPID_C, CProjectorData.GROUP_ID_C_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_D, MONITOR_ID_GROUPID_D, CProjectorData.GROUP_ID_D_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_E, MONITOR_ID_GROUPID_E, CProjectorData.GROUP_ID_E_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_F, MONITOR_ID_GROUPID_F, CProjectorData.GROUP_ID_F_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_G, MONITOR_ID_GROUPID_G, CProjectorData.GROUP_ID_G_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_H, MONITOR_ID_GROUPID_H, CProjectorData.GROUP_ID_H_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_I, MONITOR_ID_GROUPID_I, CProjectorData.GROUP_ID_I_STR),
                                                                                                    new GROUP_ID_INFO(CProjectorData.GROUP_ID_J, MONITOR_ID_GROUPID_J, CProjectorData.GROUP_ID_J_STR),
                                                                                                 };


        //! GroupID情報
        public struct GROUP_ID_INFO
        {
            /// <summary>
            /// Builds an entry with value 0, byte 0 and an empty string. Unlike
            /// default(GROUP_ID_INFO), whose Str is null, this Str is never null, so callers can
            /// compare or print it without a null check.
            /// </summary>
            public static GROUP_ID_INFO Empty
            {
                get
                {
                    int m_val = 0;
                    byte m_destID = 0;
                    string m_str = string.Empty;
                    return new GROUP_ID_INFO(m_val, m_destID, m_str);
                }
            }

            //! コンストラクタ
            public GROUP_ID_INFO(int val, int destId, string str)
            {
                // destId arrives as an int but is stored as a byte. In the default unchecked
                // context only its low eight bits survive, so 0x131 would be kept as 0x31. val and
                // str are stored exactly as given, including a null str.
                this.m_val = val;
                this.m_destID = (byte)destId;
                this.m_str = str;
            }
            /// <summary>
            /// For the ten GROUP_ID_LIST entries this holds exactly one GROUP_ID_* bit; Empty holds
            /// 0.
            /// </summary>
            private int	 m_val;			//!< GroupID格納領域値 (bitフィールド)

            public int Val
            {
                get
                {
                    return m_val;
                }
            }
            private byte m_destID;		//!< GroupID内部値
            /// <summary>
            /// Returns the stored byte widened to int, so the result is always between 0 and 255.
            /// </summary>
            public int DestID
            {
                get
                {
                    return m_destID;
                }
            }
            /// <summary>
            /// In GROUP_ID_LIST this is the group's display letter; Empty holds an empty string
            /// here.
            /// </summary>
            private string m_str;		//!< GroupID内部値
            public string Str
            {
                get
                {
                    return m_str;
                }
            }

        }



        /// <summary>
        /// The family values run from 0 to 6 and then jump to 18. Compare against the members by
        /// name rather than assuming a contiguous range or using the value as an index into a
        /// seven-slot table.
        /// </summary>
        public enum PJ_MODEL : int				// PROJECTOR MODEL
        {
            XT_MODEL = 0,
            MT_MODEL = 1,
            LT_MODEL = 2,
            VT_MODEL = 3,
            GT_MODEL = 4,
            HT_MODEL = 5,
            WT_MODEL = 6,
            NP_MODEL = 18,
        }
        /// <summary>
        /// The members are numbered 0 to 9 in year order, so an earlier year always has the smaller
        /// value and ordering comparisons follow the year.
        /// </summary>
        public enum PJ_MODEL_YEAR : int			// PROJECTOR MODEL
        {
            MODEL_1999 = 0,							// SX1 TYPE / 600P, 660P
            MODEL_2000 = 1,							// SX3
            MODEL_2001 = 2,							// SX7, SX9, SX10, SX11 / 560, 650, 600P, 660P, 550C
            MODEL_2002 = 3,							// SX2A,SX2D, (4116 dmy)
            MODEL_2003 = 4,							// SX5T, SX7A, SX7D, SX9A, SX9D, SX10D, SX11D, SX11A, SX3750D, SX4100D, 750C, 550D (DMD190)
            MODEL_2004 = 5,							// GT1130 / 	600D
            MODEL_2005 = 6,							// LT150Z, LT150Z_US2, LT150Z_Runco, LT150Z_Onkyo, GT2150, HT1150
            MODEL_2006 = 7,							// HT1150(MODEL_2005のdummy), GT2150
            MODEL_2007 = 8,
            MODEL_2008 = 9
        }
        /// <summary>
        /// Each family's sub-model enum starts again at 0 with its BASIC member. The same number
        /// therefore means different models in different families and has to be read together with
        /// the PJ_MODEL family.
        /// </summary>
        public enum XT_PJ_MODEL : int
        {
            MDL_SX_BASIC = 0,
            MDL_SX_DC = 1,
            MDL_SX4100 = 2,
            MDL_SX10000 = 3,
        }
        public enum MT_PJ_MODEL : int
        {
            MDL_MT_BASIC = 0,
        }
        /// <summary>
        /// The members are not declared in value order, but each value from 0 to 8 is used once.
        /// Switch on the member names, not on their position in the declaration.
        /// </summary>
        public enum LT_PJ_MODEL : int
        {
            MDL_LT_BASIC = 0,
            MDL_LT150Z = 3,
            MDL_LT156 = 2,
            MDL_LT155 = 1,
            MDL_LT150Z_U2 = 4,
            MDL_LT150Z_ONKYO = 5,
            MDL_LT150Z_RUNCO = 6,
            MDL_LT157 = 7,
            MDL_LT158 = 8
        }
        public enum VT_PJ_MODEL : int
        {
            MDL_VT_BASIC = 0,
        }
        public enum GT_PJ_MODEL : int
        {
            MDL_GT_BASIC = 0,
            MDL_GT2150 = 1,
        }
        public enum WT_PJ_MODEL : int
        {
            MDL_WT_BASIC = 0,
        }
        public enum NP_PJ_MODEL : int
        {
            MDL_NP_BASIC = 0,
            MDL_NP3151W = 1,
            MDL_NP_VT800 = 2,
        }
        /// <summary>
        /// The series numbering is independent of PJ_MODEL, even though both start at 0, so a value
        /// from one enum does not identify a member of the other.
        /// </summary>
        public enum PD_MODEL : int				// PROJECTOR SERIES
        {
            X_SERIES = 0,
            P_SERIES = 1,
            M_SERIES = 2,
            S_SERIES = 3,
            V_SERIES = 4,
        }
        /// <summary>
        /// These are distinct codes, not bit flags. INVERTER (0x90) and BACKLIGHT (0x91) differ
        /// only in the low four bits, so masking a received code with 0xF0 would merge them;
        /// compare for equality instead.
        /// </summary>
        public enum PD_ERROR_CODE : int
        {
            PD_ERROR_NON = 0x00,
            PD_ERROR_POWER = 0x70,
            PD_ERROR_FAN = 0x80,
            PD_ERROR_INVERTER = 0x90,
            PD_ERROR_BACKLIGHT = 0x91,
            PD_ERROR_TEMP = 0xA0,
            PD_ERROR_NO_SIGNAL = 0xB0,
            PD_ERROR_OPTION_BOARD = 0xC0,
        }
        /// <summary>
        /// The values are sparse: 2, 6, 7 and 10 have no member. A raw number cast to this enum
        /// therefore gives an unnamed value instead of failing; Enum.IsDefined tells the two cases
        /// apart.
        /// </summary>
        public enum PICMODE_CODE : int
        {
            PCD_SRGB = 1,			//!< 0x01 sRGB
            PCD_HIBRIGHT = 3,			//!< 0x03 HiBright
            PCD_STANDARD = 4,			//!< 0x04 Standard
            PCD_CINEMA = 5,			//!< 0x05 Cinema
            PCD_CUSTOM1 = 8,			//!< 0x08 Custom1
            PCD_CUSTOM2 = 9,			//!< 0x09 Custom2
            PCD_AMBIENT1 = 11,			//!< 0x0b Ambient1
            PCD_AMBIENT2 = 12,			//!< 0x0c Ambient2
            PCD_SVESETTINGS1 = 13,			//!< 0x0d Super Vivid Settings1
            PCD_SVESETTINGS2 = 14,			//!< 0x0e Super Vivid Settings2
            PCD_SVESETTINGS3 = 15,			//!< 0x0f Super Vivid Settings3
            PCD_SVESETTINGS4 = 16,			//!< 0x10 Super Vivid Settings4
            PCD_SVESETTINGS5 = 17			//!< 0x11 Super Vivid Settings5
        }

        /// <summary>
        /// Selects which extra separator f_SDecCheck accepts. NETWORK allows '/', RANGE allows '-',
        /// and HOST and IP allow neither, so both of them are checked as plain dotted digits.
        /// </summary>
        public enum TYPE_LAN : int
        {
            HOST = 0,
            IP = 1,
            NETWORK = 2,
            RANGE = 3,
        }


        #region 公開プロパティ

        //! プロジェクタＩＤ文字列
        public string ProjectorIDString
        {
            // Gives the decimal text of DataID, so 12 becomes "12". An instance built with the
            // parameterless constructor gives "0".
            get
            {
                return (DataID.ToString());
            }
        }

        //! プロジェクタ設定情報
        public PelviNex.PJ_SETTING_INFO PjSettingInfo
        {
            // Has no setter and returns whatever m_PjSettingInfo holds. Neither constructor
            // assigns that field.
            get { return (m_PjSettingInfo); }
        }

        /// <summary>
        /// Starts true from both the field initializer and the constructors. CopyConnection does
        /// not carry it over, so a copy is always true again.
        /// </summary>
        public bool CheckEnabled
        {
            get { return (m_blCheckEnabled); }
            set { m_blCheckEnabled = value; }
        }

        //! セクション番号
        public int SectionNum
        {
            // Changes only together with the section name, through the SectionName setter or
            // CopyConnection, and stays 0 until one of them runs.
            get { return (m_SectionNum); }
        }

        public string LastModelName
        {
            get { return (m_LastModelName); }
        }

        //! SerialNumber
        public string SerialNumber
        {
            get { return (m_strSerialNumber); }
        }

        public short Temperature1Val
        {
            // Returns srtVal whether or not blnGetVal was set, so a temperature never read shows
            // as 0, the same as a real reading of 0. The same holds for the other two sensors.
            get { return (m_Temperature1.srtVal); }
        }

        public short Temperature2Val
        {
            get { return (m_Temperature2.srtVal); }
        }

        public short Temperature3Val
        {
            get { return (m_Temperature3.srtVal); }
        }

        //! ランプモード
        public LAMP_MODE LampMode
        {
            get { return (m_LampMode); }
        }

        public byte RunningSense
        {
            get { return (m_bytRunningSense); }
        }

        public bool IsFreezed
        {
            get { return (m_blnFreezed); }
        }

        //! 通信するプロジェクタＩＤ値が有効かどうか
        public bool IsProjectorIDValid
        {
            // The backing flag is not assigned by either constructor, so a new instance reports
            // false.
            get { return (m_blnProjectorIDValidate); }
        }

        //! ユーザコメント
        public string Comment
        {
            get { return (m_Comment); }
            set { m_Comment = value; }
        }

        //! ローカル/リモート/ワールド判別
        public TYPE_LAN LanType
        {
            get { return (m_LanType); }
            set { m_LanType = value; }
        }

        //! プロジェクタ設定名
        public string SettingName
        {
            // Defaults to "Setting1". It appears in DisplayString, takes part in the
            // f_IsOtherSettingCompare match and is carried over by CopyConnection.
            get { return (m_SettingName); }
            set { m_SettingName = value; }
        }

        //! プロジェクタIDをセクションより登録していたらtrue
        public bool PreSection
        {
            // This flag is neither copied by CopyConnection nor compared by
            // f_IsOtherSettingCompare, so a copy always starts false.
            get { return (m_blPreSection); }
            set { m_blPreSection = value; }
        }

        public byte ModelID
        {
            // The four model bytes have no setters, the constructors leave them at 0, and
            // CopyConnection does not carry them over.
            get { return (m_bytModelID); }
        }

        public byte ModelType
        {
            get { return (m_bytModelType); }
        }

        public byte ModelYear
        {
            get { return (m_bytModelYear); }
        }

        public byte ModelBase
        {
            get { return (m_bytModelBase); }
        }

        //! ローカル設定名
        public string LocalProjectorName
        {
            // Not copied by CopyConnection, so a copy starts with a null local name.
            get { return (m_LocalProjectorName); }
            set { m_LocalProjectorName = value; }
        }

        //! セクション登録 (セクション番号も更新)
        public string SectionName
        {
            get { return (m_SectionName); }
            set
            {
                // A null value is ignored and leaves both the name and the number unchanged.
                // Otherwise the text after the first eight characters must parse as an int. A
                // ten-character name ending in "12" sets SectionNum to 12. A name of exactly eight
                // characters throws FormatException, and a shorter one throws
                // ArgumentOutOfRangeException from Substring.
                if (value != null)
                {
                    m_SectionName = value;
                    // The name is stored before parsing, so when the parse throws, the instance
                    // keeps the new name with the old number.
                    m_SectionNum = int.Parse(value.Substring(8));
                }
            }
        }

        //! プロジェクタ情報の通し番号
        public int DataID
        {
            // Fixed at construction: the int constructor stores its argument, the parameterless
            // one leaves 0, and CopyConnection passes the value on to the copy.
            get { return (m_DataID); }
        }

        public PelviNex.DeviceType ConnectType
        {
            // Defaults to LAN_DEV in both constructors and is carried over by CopyConnection.
            get { return (m_ConnectType); }
            set { m_ConnectType = value; }
        }

        //! ＨＯＳＴ名／ＩＰアドレス
        public string ConnectName
        {
            // Free text with no check on assignment. f_IPAdrrCheck is a separate static check that
            // callers can run on it.
            get { return (m_ConnectName); }
            set { m_ConnectName = value; }
        }

        //! セレクト番号（ポート番号）
        public string ConnectNumber
        {
            // Held as a string rather than a number, with no range or digit check on assignment.
            // Both constructors set a fixed default.
            get { return (m_ConnectNumber); }
            set { m_ConnectNumber = value; }
        }

        //! Product Name
        public string ProjectorName
        {
            get { return (m_LastProjectorName); }
        }

        public string SignalName
        {
            get { return (m_LastSignalName); }
        }

        public string FreqH
        {
            get { return (m_LastFreqH); }
        }

        public string FreqV
        {
            get { return (m_LastFreqV); }
        }

        public string SyncPol
        {
            get { return (m_LastSyncPol); }
        }

        //! Power state (1:ON / 0:その他)
        public int PowerState
        {
            get
            {
                // Only an exact 1 counts as on. Every other stored running state, such as 0 or 2,
                // maps to 0, so read LastRunningState when the difference between the other states
                // matters.
                if (m_LastRunningState == 1)
                {
                    return (1);
                }
                return (0);
            }
        }

        public int InputSignal
        {
            get { return (m_LastInputSignal); }
            set { m_LastInputSignal = value; }
        }

        public int InputTerminal
        {
            get { return (m_LastInputTerminal); }
        }

        public int PictureMuteState
        {
            get { return (m_LastPictureMuteState); }
        }

        public int SoundMuteState
        {
            get { return (m_LastSoundMuteState); }
            set { m_LastSoundMuteState = value; }
        }

        public int OSDMuteState
        {
            get { return (m_LastOSDMuteState); }
            set { m_LastOSDMuteState = value; }
        }

        public int LastRunningState
        {
            get { return (m_LastRunningState); }
            set { m_LastRunningState = value; }
        }

        public int LastConnectState
        {
            get { return (m_LastConnectState); }
        }

        public int LastExMode
        {
            get { return (m_LastExMode); }
        }

        // BRIGHTNESS
        public int BrightnessCurrent
        {
            // Every gain accessor works the same way. f_GetGainValue finds the table entry for
            // this ID and returns the field picked by the lambda, here intCurrent. An ID missing
            // from the table reads as 0 instead of throwing.
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intCurrent)); }
        }
        public int BrightnessMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intMax)); }
        }
        public int BrightnessMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intMin)); }
        }
        public int BrightnessStatus
        {
            // Status and the two center fields come from the same brightness entry as the current
            // value; only the lambda differs between these six properties.
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intStatus)); }
        }
        public int BrightnessCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intCenterAct)); }
        }
        public int BrightnessCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BRIGHTNESS, info => info.intCenterVal)); }
        }

        // CONTRAST
        public int ContrastCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intCurrent)); }
        }
        public int ContrastMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intMax)); }
        }
        public int ContrastMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intMin)); }
        }
        public int ContrastStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intStatus)); }
        }
        public int ContrastCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intCenterAct)); }
        }
        public int ContrastCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_CONTRAST, info => info.intCenterVal)); }
        }

        // COLOR
        public int ColorCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intCurrent)); }
        }
        public int ColorMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intMax)); }
        }
        public int ColorMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intMin)); }
        }
        public int ColorStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intStatus)); }
        }
        public int ColorCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intCenterAct)); }
        }
        public int ColorCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLOR, info => info.intCenterVal)); }
        }

        // HUE
        public int HueCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intCurrent)); }
        }
        public int HueMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intMax)); }
        }
        public int HueMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intMin)); }
        }
        public int HueStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intStatus)); }
        }
        public int HueCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intCenterAct)); }
        }
        public int HueCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HUE, info => info.intCenterVal)); }
        }

        // SHARPNESS
        public int SharpCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intCurrent)); }
        }
        public int SharpMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intMax)); }
        }
        public int SharpMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intMin)); }
        }
        public int SharpStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intStatus)); }
        }
        public int SharpCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intCenterAct)); }
        }
        public int SharpCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_SHARPNESS, info => info.intCenterVal)); }
        }

        // VOLUME
        public int VolumeCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intCurrent)); }
        }
        public int VolumeMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intMax)); }
        }
        public int VolumeMin
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intMin)); }
        }
        public int VolumeStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intStatus)); }
        }
        public int VolumeCenterAct
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intCenterAct)); }
        }
        public int VolumeCenterVal
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VOLUME, info => info.intCenterVal)); }
        }

        //! ランプ使用時間
        public int LampHourMeter
        {
            get { return (m_lngLampHourMeter); }
        }

        //! ランプ警告時間
        public int LampWarnTime
        {
            get { return (m_lngLampWarnTime); }
        }

        //! ランプ交換指示時間
        public int LampProtectTime
        {
            get { return (m_lngLampProtectTime); }
        }

        //! フィルタ使用時間
        public int FilterUsage
        {
            get { return (m_lngFilterUsage); }
        }

        //! フィルタ交換時間
        public int FilterWarnTime
        {
            get { return (m_lngFilterWarnTime); }
        }

        //! ランプ残り時間
        public int LampRemainTime
        {
            get { return (m_lngLampRemainTime); }
        }

        //! ランプ残り時間(%)
        public int LampRemainPercent
        {
            get { return (m_lngLampRemainPercent); }
        }

        //! ランプ２表示タイプ
        public byte DspLamp2Type
        {
            get { return (m_bytDspLamp2Type); }
        }

        public int Lamp2HourMeter
        {
            get { return (m_lngLamp2HourMeter); }
        }

        public int Lamp2WarnTime
        {
            get { return (m_lngLamp2WarnTime); }
        }

        public int lngLamp2ProtectTime
        {
            get { return (m_lngLamp2ProtectTime); }
        }

        public int Lamp2RemainTime
        {
            get { return (m_lngLamp2RemainTime); }
        }

        public int Lamp2RemainPercent
        {
            get { return (m_lngLamp2RemainPercent); }
        }

        public byte DspLampType
        {
            get { return (m_bytDspLampType); }
        }

        public byte[] MacAddress
        {
            get { return (m_MacAddress); }
        }

        public byte[] MacAddress2
        {
            get { return (m_MacAddress2); }
        }

        //! MACアドレス文字列 (取得できていなければ "---")
        public string MacAddressString
        {
            get
            {
                if ((m_MacAddress != null) && m_blnMacAddressAvailable)
                {
                    return (string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}",
                                          m_MacAddress[0], m_MacAddress[1], m_MacAddress[2],
                                          m_MacAddress[3], m_MacAddress[4], m_MacAddress[5]));
                }
                return ("---");
            }
        }

        //! MACアドレス2文字列 (取得できていなければ "---")
        public string MacAddress2String
        {
            get
            {
                if ((m_MacAddress2 != null) && m_blnMacAddress2Available)
                {
                    return (string.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}",
                                          m_MacAddress2[0], m_MacAddress2[1], m_MacAddress2[2],
                                          m_MacAddress2[3], m_MacAddress2[4], m_MacAddress2[5]));
                }
                return ("---");
            }
        }

        public bool IsMacAddressAvailable
        {
            get { return (m_blnMacAddressAvailable); }
        }

        public bool IsMacAddress2Available
        {
            get { return (m_blnMacAddress2Available); }
        }

        public bool IsRunningStateAvailable
        {
            get { return (m_blnRunningStateAvailable); }
        }

        //! 表示用文字列 "接続名(設定名)"
        public string DisplayString
        {
            get { return (m_ConnectName + "(" + m_SettingName + ")"); }
        }

        public int SoundSignal
        {
            get { return (m_LastSoundSignal); }
            set { m_LastSoundSignal = value; }
        }

        public int FanControl
        {
            get { return (m_LastFanControl); }
            set { m_LastFanControl = value; }
        }

        public int PictureMode
        {
            get { return (m_LastPictureMode); }
            set { m_LastPictureMode = value; }
        }

        public int Size
        {
            get { return (m_LastSize); }
            set { m_LastSize = value; }
        }

        // BLACKLEVEL
        public int BlackLevelCurrent
        {
            // BlackLevel and ColorTemp expose only current, max and status. The min and center
            // fields of their entries are not surfaced by any property.
            get { return (f_GetGainValue(GAIN_ID.GID_BLACKLEVEL, info => info.intCurrent)); }
        }
        public int BlackLevelMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BLACKLEVEL, info => info.intMax)); }
        }
        public int BlackLevelStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_BLACKLEVEL, info => info.intStatus)); }
        }

        // COLORTEMP
        public int ColorTempCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLORTEMP, info => info.intCurrent)); }
        }
        public int ColorTempMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLORTEMP, info => info.intMax)); }
        }
        public int ColorTempStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_COLORTEMP, info => info.intStatus)); }
        }

        // HPARTNUM
        public int HPartitionNumberCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HPARTNUM, info => info.intCurrent)); }
            // The setter goes through f_SetGainCurrent, which writes the first matching entry,
            // while the getter reads the last one. The two agree as long as the table holds one
            // entry per ID, as both constructors build it.
            set { f_SetGainCurrent(GAIN_ID.GID_HPARTNUM, value); }
        }
        public int HPartitionNumberMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HPARTNUM, info => info.intMax)); }
        }
        public int HPartitionNumberStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_HPARTNUM, info => info.intStatus)); }
        }

        // VPARTNUM
        public int VPartitionNumberCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VPARTNUM, info => info.intCurrent)); }
            set { f_SetGainCurrent(GAIN_ID.GID_VPARTNUM, value); }
        }
        public int VPartitionNumberMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VPARTNUM, info => info.intMax)); }
        }
        public int VPartitionNumberStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_VPARTNUM, info => info.intStatus)); }
        }

        // POSITION
        public int PositionCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POSITION, info => info.intCurrent)); }
            // Position, like the partition counts, starts at 1 for min, max and current on a new
            // instance, so reading it before any update gives 1, not 0.
            set { f_SetGainCurrent(GAIN_ID.GID_POSITION, value); }
        }
        public int PositionMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POSITION, info => info.intMax)); }
        }
        public int PositionStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POSITION, info => info.intStatus)); }
        }

        // TILECOMP
        public int TileCompCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_TILECOMP, info => info.intCurrent)); }
            set { f_SetGainCurrent(GAIN_ID.GID_TILECOMP, value); }
        }
        public int TileCompMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_TILECOMP, info => info.intMax)); }
        }
        public int TileCompStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_TILECOMP, info => info.intStatus)); }
        }

        // ENABLE
        public int EnableCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_ENABLE, info => info.intCurrent)); }
            // Partition, position, tile and enable are the gain values with setters; the rest are
            // read-only here.
            set { f_SetGainCurrent(GAIN_ID.GID_ENABLE, value); }
        }
        public int EnableMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_ENABLE, info => info.intMax)); }
        }
        public int EnableStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_ENABLE, info => info.intStatus)); }
        }

        // POWERLAMP
        public int PowerLampCurrent
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POWERLAMP, info => info.intCurrent)); }
        }
        public int PowerLampMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POWERLAMP, info => info.intMax)); }
        }
        public int PowerLampStatus
        {
            get { return (f_GetGainValue(GAIN_ID.GID_POWERLAMP, info => info.intStatus)); }
        }

        // GROUPID
        public int GroupIDCurrent
        {
            // Unlike the partition, position, tile and enable entries, the group entry has no
            // setter in this class.
            get { return (f_GetGainValue(GAIN_ID.GID_GROUPID, info => info.intCurrent)); }
        }
        public int GroupIDMax
        {
            get { return (f_GetGainValue(GAIN_ID.GID_GROUPID, info => info.intMax)); }
        }

        public int FrequencyH
        {
            get { return (m_LastFrequencyH); }
        }

        public int FrequencyV
        {
            get { return (m_LastFrequencyV); }
        }

        public int SyncPolarity
        {
            get { return (m_LastSyncPolarity); }
        }

        //! 使用時間積算
        public int HoursRunningTotal
        {
            // Both running-hour totals are zeroed by the constructors and have no setter in this
            // class.
            get { return (m_lngHoursRunningTotal); }
        }

        //! ON使用時間積算
        public int HoursRunningOnTime
        {
            get { return (m_lngHoursRunningOnTime); }
        }

        public ArrayList CurrentErrorList
        {
            // Returns the live ArrayList, not a snapshot, so a caller that adds or clears entries
            // changes this instance's list. The companion m_LastErrorList has no accessor.
            get { return (m_CurrentErrorList); }
        }

        public int MonitorID
        {
            // No range check: values above MONITOR_ID_MAX or below 0 are stored as given.
            get { return (m_MonitorID); }
            set { m_MonitorID = value; }
        }

        public MultiMonitorLock MonitorLock
        {
            // Write-only: the lock can be handed to the instance but cannot be read back through
            // this property.
            set { m_MonitorLock = value; }
        }

        #endregion

        #region インスタンス変数

        /// <summary>
        /// Set only by the int constructor and passed on by CopyConnection; there is no setter.
        /// </summary>
        protected int m_DataID;					//!< プロジェクタ情報の通し番号
        protected string		m_SettingName;					//!< プロジェクタ設定名
        protected string		m_LocalProjectorName;			//!< ローカル設定名
        protected string		m_SectionName;					//!< セクション登録
        protected string		m_Comment;						//!< ユーザコメント
        protected int			m_SectionNum;					//!< セクション番号
        protected bool			m_blPreSection;					//!< プロジェクタIDをセクションより登録していたらtrue
        /// <summary>
        /// Field initializers run before the constructor body, and both constructors set this to
        /// true again, so its starting value does not depend on this initializer alone.
        /// </summary>
        protected bool			m_blCheckEnabled = true;
        protected TYPE_LAN		m_LanType = CProjectorData.TYPE_LAN.IP;	//!< ローカル/リモート/ワールド判別

        /* 以下の通信情報はＩＤ文字列からの分解で求まるが、いちいち求めて渡すのは面倒なのでデータにもたせる */
        protected PelviNex.DeviceType m_ConnectType;					// Connection Type

        protected string		m_ConnectName;					//!< ＨＯＳＴ名／ＩＰアドレス
        protected string		m_ConnectNumber;				//!< セレクト番号（ポート番号）
        /// <summary>
        /// Together with the type, year and base bytes, this has no assignment in the constructors,
        /// so all four are 0 on a new instance.
        /// </summary>
        protected byte			m_bytModelID;					//!< 通信対象プロジェクタ（泥門プロジェクタ）識別値
        protected byte			m_bytModelType;
        protected byte			m_bytModelYear;
        protected byte			m_bytModelBase;

        /* 以下は通信する相手が無い（中身のないプロジェクタ）時はデフォルト値に固定されている値 */
        protected string		m_LastProjectorName;			//<! Product Name
        protected string		m_LastSignalName;				//!< Signal Name
        protected string		m_LastFreqH;					//!< Freq H
        protected string		m_LastFreqV;					//!< Freq. V
        protected string		m_LastSyncPol;					//!< sync polarity
        protected int			m_LastInputSignal;				//!< Input Signal
        protected int			m_LastInputTerminal;			//!< Input Terminal
        protected int			m_LastPictureMuteState;			//!< Picture mute state
        protected int			m_LastSoundMuteState;			//!< Audio mute state
        protected int			m_LastOSDMuteState;				//!< OSD mute state
        protected int			m_LastRunningState;				//!< Power state
        protected int			m_LastConnectState;				//!< Connect state
        protected int			m_LastExMode;

        /// <summary>
        /// Untyped list meant to hold only GAIN_INFO entries. f_GetGainValue casts every element,
        /// so any other object in the list makes every gain property throw InvalidCastException.
        /// </summary>
        protected ArrayList		m_GainCollection;
        protected int			m_lngLampHourMeter;				//!< ランプ使用時間
        protected int			m_lngLampWarnTime;				//!< ランプ警告時間
        protected int			m_lngLampProtectTime;			//!< ランプ交換指示時間
        protected int			m_lngFilterUsage;				//!< フィルタ使用時間
        protected int			m_lngFilterWarnTime;			//!< フィルタ交換時間
        protected int			m_lngLampRemainTime;			//!< ランプ残り時間
        protected int			m_lngLampRemainPercent;			//!< ランプ残り時間(%)
        protected byte			m_bytDspLamp2Type;				//!< ランプ２表示タイプ

        protected int			m_lngLamp2HourMeter;
        protected int			m_lngLamp2WarnTime;
        protected int			m_lngLamp2ProtectTime;
        protected int			m_lngLamp2RemainTime;
        protected int			m_lngLamp2RemainPercent;
        protected byte			m_bytDspLampType;

        protected byte			m_bytDspFilterType;
        protected string		m_LastModelName;

        /// <summary>
        /// Two parallel sets of error fields exist, one without and one with the Current suffix,
        /// each split into the same five parts. Both constructors zero every field of both sets.
        /// </summary>
        protected int			m_lngErrorSts;					//!< エラー状態ビットワイズ情報
        protected short			m_srtDmdErrorSts;				//!< エラー状態ビットワイズ情報(上16ビット:DMD)
        protected byte			m_bytSwErrorSts;				//!< エラー状態ビットワイズ情報(仮想ビット:12ビット目から)
        protected byte			m_bytPcErrorSts;				//!< エラー状態ビットワイズ情報(仮想ビット:16ビット目から)
        protected int			m_lngOtherErrorSts;				//!< エラー状態ビットワイズ情報(その他のエラー)

        protected int			m_lngErrorStsCurrent;			//!< エラー状態ビットワイズ情報
        protected short			m_srtDmdErrorStsCurrent;		//!< エラー状態ビットワイズ情報(上16ビット:DMD)
        protected byte			m_bytSwErrorStsCurrent;			//!< エラー状態ビットワイズ情報(仮想ビット:12ビット目から)
        protected byte			m_bytPcErrorStsCurrent;			//!< エラー状態ビットワイズ情報(仮想ビット:16ビット目から)
        protected int			m_lngOtherErrorStsCurrent;		//!< エラー状態ビットワイズ情報(その他のエラー)
        /// <summary>
        /// Zeroed by the constructors, which matches LFE_NOERROR.
        /// </summary>
        protected int			m_LampFilterTimeErrorStatusCurrent;	// ランプ／フィルタ情報用
        protected LAMP_MODE				m_LampMode= LAMP_MODE.LM_INVALID;						// ランプモード

        protected byte			m_bytRunningSense;
        protected byte			m_bytScnNo;				//!< DLP Link Scene Number
        protected bool			m_blnFreezed;


        protected bool			m_blnProjectorIDValidate;		//!< 通信するプロジェクタＩＤ値が有効かどうか
        protected byte[]		m_MacAddress;
        protected byte[]		m_MacAddress2;
        protected bool			m_blnMacAddressAvailable;
        protected bool			m_blnMacAddress2Available;

        /// <summary>
        /// Starts false in both the initializer and the constructors, so IsRunningStateAvailable is
        /// false on every new instance.
        /// </summary>
        protected bool			m_blnRunningStateAvailable = false;

        protected PelviNex.PJ_SETTING_INFO		m_PjSettingInfo;				//!< プロジェクタ設定情報

        protected int			m_LastSoundSignal;
        protected int			m_LastFanControl;
        protected int			m_LastPictureMode;
        protected int			m_LastSize;
        protected int			m_LastFrequencyH;
        protected int			m_LastFrequencyV;
        protected int			m_LastSyncPolarity;
        protected int			m_lngHoursRunningTotal;			//!< 使用時間積算
        protected int			m_lngHoursRunningOnTime;		//!< ON使用時間積算

        protected string		m_strSerialNumber;				//!< SerialNumber

        protected TEMPERATURE_INFO	m_Temperature1;
        protected TEMPERATURE_INFO	m_Temperature2;
        protected TEMPERATURE_INFO	m_Temperature3;

        /* エラー通知用データ */
        protected ArrayList		m_CurrentErrorList;
        /// <summary>
        /// Created empty by the constructors alongside m_CurrentErrorList; no property exposes it.
        /// </summary>
        protected ArrayList		m_LastErrorList;

        protected int			m_MonitorID;
        protected MultiMonitorLock	m_MonitorLock;

        /// <summary>
        /// Public and mutable; both constructors start it empty and leave m_blGroupListChanged
        /// false. SortedList keeps entries ordered by key, so all keys must be comparable with each
        /// other, and a null key throws.
        /// </summary>
        public SortedList		m_GroupList;
        public bool				m_blGroupListChanged;
        public SortedList		m_GroupIconPosList;

        /// <summary>
        /// Static, so one image is shared by every instance; assigning it anywhere changes it for
        /// all. It starts null.
        /// </summary>
        public static Image		DefaultImage = null;

        #endregion

        /// <summary>
        /// Both constructors run the same setup, and only this one stores the ID. A default changed
        /// in one constructor must also be changed in the other, or instances built the two ways
        /// will differ.
        /// </summary>
        public CProjectorData(int intID)
        {
            m_DataID = intID;

            if (m_GroupList == null)
            {
                m_GroupList = new SortedList();
            }
            if (m_GroupIconPosList == null)
            {
                m_GroupIconPosList = new SortedList();
            }

            // Builds 15 entries, one for each GAIN_ID the accessors use, all with subcategory
            // GSUB_VOLUME_VOLUME. f_GetGainValue and f_SetGainCurrent match only that subcategory,
            // so an entry added with another subcategory would be invisible to every accessor.
            if (m_GainCollection == null)
            {
                m_GainCollection = new ArrayList();

                // The order of the entries does not affect lookups, because both helpers match by
                // ID and subcategory.
                GAIN_INFO infoBrightness = new GAIN_INFO();			// BRIGTHNESS
                infoBrightness.ID = GAIN_ID.GID_BRIGHTNESS;
                infoBrightness.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoBrightness);

                GAIN_INFO infoContrast = new GAIN_INFO();			// CONTRAST
                infoContrast.ID = GAIN_ID.GID_CONTRAST;
                infoContrast.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoContrast);

                GAIN_INFO infoSharp = new GAIN_INFO();				// SHARPNESS
                infoSharp.ID = GAIN_ID.GID_SHARPNESS;
                infoSharp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoSharp);

                GAIN_INFO infoBlack = new GAIN_INFO();				// BLACKLEVEL
                infoBlack.ID = GAIN_ID.GID_BLACKLEVEL;
                infoBlack.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoBlack);

                GAIN_INFO infoHue = new GAIN_INFO();				// HUE
                infoHue.ID = GAIN_ID.GID_HUE;
                infoHue.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoHue);

                GAIN_INFO infoColor = new GAIN_INFO();				// COLOR
                infoColor.ID = GAIN_ID.GID_COLOR;
                infoColor.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoColor);

                // This entry carries GID_COLORTEMP, which is the ID the ColorTemp properties read.
                GAIN_INFO infoColor2 = new GAIN_INFO();				// COLOR2(WT)
                infoColor2.ID = GAIN_ID.GID_COLORTEMP;
                infoColor2.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoColor2);

                GAIN_INFO infoVolume = new GAIN_INFO();				// VOLUME
                infoVolume.ID = GAIN_ID.GID_VOLUME;
                infoVolume.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoVolume);

                GAIN_INFO infoHPartNum = new GAIN_INFO();			// HPARTNUM
                infoHPartNum.ID = GAIN_ID.GID_HPARTNUM;
                infoHPartNum.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                // The partition counts start at 1 for min, max and current, so a fresh instance
                // describes one horizontal and one vertical partition.
                infoHPartNum.intMin = 1;
                infoHPartNum.intMax = 1;
                infoHPartNum.intCurrent = 1;
                m_GainCollection.Add(infoHPartNum);

                GAIN_INFO infoVPartNum = new GAIN_INFO();			// VPARTNUM
                infoVPartNum.ID = GAIN_ID.GID_VPARTNUM;
                infoVPartNum.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                infoVPartNum.intMin = 1;
                infoVPartNum.intMax = 1;
                infoVPartNum.intCurrent = 1;
                m_GainCollection.Add(infoVPartNum);

                GAIN_INFO infoHVposition = new GAIN_INFO();			// POSITION
                infoHVposition.ID = GAIN_ID.GID_POSITION;
                infoHVposition.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                infoHVposition.intMin = 1;
                infoHVposition.intMax = 1;
                infoHVposition.intCurrent = 1;
                m_GainCollection.Add(infoHVposition);

                // This entry and the ones after it keep whatever values GAIN_INFO's parameterless
                // construction gives, apart from ID and subcategory.
                GAIN_INFO infoTileComp = new GAIN_INFO();			// TILECOMP
                infoTileComp.ID = GAIN_ID.GID_TILECOMP;
                infoTileComp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoTileComp);

                GAIN_INFO infoEnable = new GAIN_INFO();				//ENABLE
                infoEnable.ID = GAIN_ID.GID_ENABLE;
                infoEnable.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoEnable);

                GAIN_INFO infoPowerLamp = new GAIN_INFO();			//POWERLAMP
                infoPowerLamp.ID = GAIN_ID.GID_POWERLAMP;
                infoPowerLamp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoPowerLamp);

                GAIN_INFO infoPGroupID = new GAIN_INFO();			//GROUPID
                infoPGroupID.ID = GAIN_ID.GID_GROUPID;
                infoPGroupID.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoPGroupID);
            }

            // Both the plain and the Current error sets start at zero, so no error bit is reported
            // until new status values are stored.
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
            m_LampFilterTimeErrorStatusCurrent = 0;	// ランプ／フィルタ情報用
            m_blnFreezed = false;
            m_blCheckEnabled = true;
            m_blGroupListChanged = false;
            m_blnRunningStateAvailable = false;

            // These assignments ensure that ConnectName, ConnectNumber and SettingName are never
            // null on a new instance, so DisplayString has text on both sides of the parentheses.
            m_ConnectName = "192.168.0.10";
            m_ConnectNumber = "7142";
            m_ConnectType = PelviNex.DeviceType.LAN_DEV;
            m_LanType = CProjectorData.TYPE_LAN.IP;
            m_SettingName = "Setting1";
            m_LampMode = LAMP_MODE.LM_INVALID;						// ランプモード

            // Debug.Print is marked Conditional on DEBUG, so this trace is compiled out of release
            // builds.
            Debug.Print("CProjectorData::CProjectorData()");

            //	Set default value
            m_LastSoundSignal = 0;
            m_LastFanControl = 0;
            m_LastPictureMode = 0;
            m_LastSize = 0;
            m_LastFrequencyH = 0;
            m_LastFrequencyV = 0;
            m_LastSyncPolarity = 0;
            m_lngHoursRunningTotal = 0;
            m_lngHoursRunningOnTime = 0;

            // "---" is the same placeholder that the MAC address strings show when no address is
            // available.
            m_strSerialNumber = "---";

            m_Temperature1 = new TEMPERATURE_INFO();
            m_Temperature1.blnGetVal = false;
            m_Temperature1.srtVal = 0;
            m_Temperature2 = new TEMPERATURE_INFO();
            m_Temperature2.blnGetVal = false;
            m_Temperature2.srtVal = 0;
            m_Temperature3 = new TEMPERATURE_INFO();
            m_Temperature3.blnGetVal = false;
            m_Temperature3.srtVal = 0;

            // Both error lists start empty but not null, so CurrentErrorList can be enumerated on
            // a new instance without a null check.
            if (m_CurrentErrorList == null)
            {
                m_CurrentErrorList = new ArrayList();
            }
            if (m_LastErrorList == null)
            {
                m_LastErrorList = new ArrayList();
            }

            // This uses MONITOR_ID_DEF, which has the same value as MONITOR_ID_ALL.
            m_MonitorID = MONITOR_ID_DEF;
        }
        /// <summary>
        /// Applies the same defaults as the int constructor, but m_DataID is never assigned here,
        /// so it stays 0 and ProjectorIDString gives "0".
        /// </summary>
        public CProjectorData()
        {

            if (m_GroupList == null)
            {
                m_GroupList = new SortedList();
            }
            if (m_GroupIconPosList == null)
            {
                m_GroupIconPosList = new SortedList();
            }

            if (m_GainCollection == null)
            {
                m_GainCollection = new ArrayList();

                GAIN_INFO infoBrightness = new GAIN_INFO();			// BRIGTHNESS
                infoBrightness.ID = GAIN_ID.GID_BRIGHTNESS;
                infoBrightness.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoBrightness);

                GAIN_INFO infoContrast = new GAIN_INFO();			// CONTRAST
                infoContrast.ID = GAIN_ID.GID_CONTRAST;
                infoContrast.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoContrast);

                GAIN_INFO infoSharp = new GAIN_INFO();				// SHARPNESS
                infoSharp.ID = GAIN_ID.GID_SHARPNESS;
                infoSharp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoSharp);

                GAIN_INFO infoBlack = new GAIN_INFO();				// BLACKLEVEL
                infoBlack.ID = GAIN_ID.GID_BLACKLEVEL;
                infoBlack.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoBlack);

                GAIN_INFO infoHue = new GAIN_INFO();				// HUE
                infoHue.ID = GAIN_ID.GID_HUE;
                infoHue.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoHue);

                GAIN_INFO infoColor = new GAIN_INFO();				// COLOR
                infoColor.ID = GAIN_ID.GID_COLOR;
                infoColor.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoColor);

                GAIN_INFO infoColor2 = new GAIN_INFO();				// COLOR2(WT)
                infoColor2.ID = GAIN_ID.GID_COLORTEMP;
                infoColor2.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoColor2);

                GAIN_INFO infoVolume = new GAIN_INFO();				// VOLUME
                infoVolume.ID = GAIN_ID.GID_VOLUME;
                infoVolume.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoVolume);

                GAIN_INFO infoHPartNum = new GAIN_INFO();			// HPARTNUM
                infoHPartNum.ID = GAIN_ID.GID_HPARTNUM;
                infoHPartNum.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                infoHPartNum.intMin = 1;
                infoHPartNum.intMax = 1;
                infoHPartNum.intCurrent = 1;
                m_GainCollection.Add(infoHPartNum);

                GAIN_INFO infoVPartNum = new GAIN_INFO();			// VPARTNUM
                infoVPartNum.ID = GAIN_ID.GID_VPARTNUM;
                infoVPartNum.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                infoVPartNum.intMin = 1;
                infoVPartNum.intMax = 1;
                infoVPartNum.intCurrent = 1;
                m_GainCollection.Add(infoVPartNum);

                GAIN_INFO infoHVposition = new GAIN_INFO();			// POSITION
                infoHVposition.ID = GAIN_ID.GID_POSITION;
                infoHVposition.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                infoHVposition.intMin = 1;
                infoHVposition.intMax = 1;
                infoHVposition.intCurrent = 1;
                m_GainCollection.Add(infoHVposition);

                GAIN_INFO infoTileComp = new GAIN_INFO();			// TILECOMP
                infoTileComp.ID = GAIN_ID.GID_TILECOMP;
                infoTileComp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoTileComp);

                GAIN_INFO infoEnable = new GAIN_INFO();				//ENABLE
                infoEnable.ID = GAIN_ID.GID_ENABLE;
                infoEnable.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoEnable);

                GAIN_INFO infoPowerLamp = new GAIN_INFO();			//POWERLAMP
                infoPowerLamp.ID = GAIN_ID.GID_POWERLAMP;
                infoPowerLamp.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoPowerLamp);

                GAIN_INFO infoPGroupID = new GAIN_INFO();			//GROUPID
                infoPGroupID.ID = GAIN_ID.GID_GROUPID;
                infoPGroupID.SubCat = GAIN_SUBCAT.GSUB_VOLUME_VOLUME;
                m_GainCollection.Add(infoPGroupID);
            }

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
            m_LampFilterTimeErrorStatusCurrent = 0;	// ランプ／フィルタ情報用
            m_blnFreezed = false;
            m_blCheckEnabled = true;
            m_blGroupListChanged = false;
            m_blnRunningStateAvailable = false;

            m_ConnectName = "192.168.0.10";
            m_ConnectNumber = "7142";
            m_ConnectType = PelviNex.DeviceType.LAN_DEV;
            m_LanType = CProjectorData.TYPE_LAN.IP;
            m_SettingName = "Setting1";
            m_LampMode = LAMP_MODE.LM_INVALID;						// ランプモード

            Debug.Print("CProjectorData::CProjectorData()");

            //	Set default value
            m_LastSoundSignal = 0;
            m_LastFanControl = 0;
            m_LastPictureMode = 0;
            m_LastSize = 0;
            m_LastFrequencyH = 0;
            m_LastFrequencyV = 0;
            m_LastSyncPolarity = 0;
            m_lngHoursRunningTotal = 0;
            m_lngHoursRunningOnTime = 0;

            m_strSerialNumber = "---";

            m_Temperature1 = new TEMPERATURE_INFO();
            m_Temperature1.blnGetVal = false;
            m_Temperature1.srtVal = 0;
            m_Temperature2 = new TEMPERATURE_INFO();
            m_Temperature2.blnGetVal = false;
            m_Temperature2.srtVal = 0;
            m_Temperature3 = new TEMPERATURE_INFO();
            m_Temperature3.blnGetVal = false;
            m_Temperature3.srtVal = 0;

            if (m_CurrentErrorList == null)
            {
                m_CurrentErrorList = new ArrayList();
            }
            if (m_LastErrorList == null)
            {
                m_LastErrorList = new ArrayList();
            }

            m_MonitorID = MONITOR_ID_DEF;
        }

        /*==================================================================================================
        // ゲイン情報取得 (該当IDの最後の要素の値、無ければ0)
        ==================================================================================================*/
        private int f_GetGainValue(GAIN_ID id, Func<GAIN_INFO, int> selector)
        {
            // Overwrites val on every match instead of stopping at the first, so the last matching
            // entry wins. With no match the result stays 0, which callers cannot tell apart from a
            // stored 0. The selector picks which field to return, for example info => info.intMax.
            int val = 0;

            foreach (GAIN_INFO info in m_GainCollection)
            {
                if ((info.ID == id) && (info.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME))
                {
                    val = selector(info);
                }
            }

            return (val);
        }

        /*==================================================================================================
        // ゲイン現在値設定 (該当IDの最初の要素)
        ==================================================================================================*/
        private void f_SetGainCurrent(GAIN_ID id, int value)
        {
            // Stops at the first entry with this ID and subcategory. If none matches, nothing is
            // written and no error is raised.
            foreach (object obj in m_GainCollection)
            {
                GAIN_INFO info = (GAIN_INFO)obj;
                if ((info.ID == id) && (info.SubCat == GAIN_SUBCAT.GSUB_VOLUME_VOLUME))
                {
                    info.intCurrent = value;
                    break;
                }
            }
        }

        public CProjectorData CopyConnection()
        {
            // Built through the int constructor with the same DataID, so every status, gain and
            // error field of the copy is back at its default. CheckEnabled is true, and
            // LocalProjectorName and PreSection are at their initial values.
            CProjectorData CopyData = new CProjectorData(m_DataID);

            CopyData.m_ConnectType = this.m_ConnectType;
            CopyData.m_LanType = this.m_LanType;
            CopyData.m_ConnectName = this.m_ConnectName;
            CopyData.m_ConnectNumber = this.m_ConnectNumber;
            CopyData.m_Comment = this.m_Comment;
            CopyData.m_SettingName = this.m_SettingName;

            // Writes the fields directly instead of going through SectionName, with the same parse
            // rule. A null name leaves the copy with no section and number 0. A name whose text
            // after eight characters is not an int throws here, before the copy is returned.
            string sz = this.m_SectionName;
            if (sz != null)
            {
                CopyData.m_SectionName = sz;
                CopyData.m_SectionNum = int.Parse(sz.Substring(8));
            }

            CopyData.m_MonitorID = this.m_MonitorID;

            return (CopyData);
        }

        /// <summary>
        /// The I1 attribute only affects how the bool is marshalled, as one byte, when the method
        /// is called from unmanaged code. Managed callers see an ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        public bool f_IsOtherSettingCompare(CProjectorData data)
        {
            // Matches only when the setting name, comment and monitor ID all agree; connection
            // fields are not compared. String == is ordinal, so null equals only null and case
            // counts: "setting1" does not match "Setting1". A null data argument throws
            // NullReferenceException.
            bool match = true;

            string sz;
            sz = this.m_SettingName;
            if (data.m_SettingName != sz) match = false;

            sz = m_Comment;
            if (data.m_Comment != sz) match = false;

            // Every check runs even after an earlier mismatch, but since match only ever moves
            // from true to false, the result is the same as stopping early.
            if (data.m_MonitorID != m_MonitorID) match = false;

            return (match);
        }

        /*==================================================================================================
        // IPアドレス文字列フォーマットチェック (TRUE:正常／FALSE:異常)
        ==================================================================================================*/
        [return: MarshalAs(UnmanagedType.I1)]
        public static bool f_IPAdrrCheck(string ipaddr, TYPE_LAN CheckMode)
        {
            int i;
            string[] sz_dot;							//文字列分解ストア
            int val;

            bool ret = false;

            // Characters are screened first, so anything other than digits and dots, plus '/' in
            // NETWORK mode or '-' in RANGE mode, fails before any splitting. An empty string fails
            // there, and a null string throws NullReferenceException inside f_SDecCheck.
            if (false == f_SDecCheck(ipaddr, CheckMode)) return (false);

            // Everything from the first '/' and then from the first '-' is dropped, so only the
            // leading address is checked. A prefix after '/' or a range end after '-' passes on
            // its characters alone; for example, a suffix "/99" is accepted in NETWORK mode.
            sz_dot = ipaddr.Split(new [] { '/' });
            sz_dot = sz_dot[0].Split(new [] { '-' });

            sz_dot = sz_dot[0].Split(new [] { '.' });

            // Exactly four dot-separated parts are required, so three or five parts fail.
            if (sz_dot.Length != 4) return (false);

            for (i = 0; i < 4; i++)
            {
                try
                {
                    // An empty part, from doubled or trailing dots, throws FormatException. A run
                    // of digits too long for an int throws OverflowException. Both are caught and
                    // give false. Leading zeros parse normally, so "010" counts as 10.
                    val = int.Parse(sz_dot[i]);
                }
                catch (Exception)
                {
                    return (ret);
                }

                // The first part must be from 1 to 223, so 0 and anything from 224 up fail. The
                // last part must be from 1 to 254, so 0 and 255 fail.
                if (i == 0)
                {
                    if (!((1 <= val) && (val <= 223)))
                    {
                        return (ret);
                    }

                }
                else if (i == 3)
                {
                    if ((val < 1) || (val > 254))
                    {
                        return ret;
                    }
                }
                // The two middle parts have only the 255 upper limit. No part can be negative,
                // because any '-' was cut off by the earlier split.
                if (val > 255) return (ret);
            }

            return (true);
        }

        /*==================================================================================================
        // パラメータ文字列フォーマット整数チェック (TRUE:正常／FALSE:異常)
        ==================================================================================================*/
        [return: MarshalAs(UnmanagedType.I1)]
        protected static bool f_SDecCheck(string sdec, TYPE_LAN CheckMode)
        {
            // b becomes true on the first accepted character and never goes back. The method
            // therefore returns false only for a rejected character or an empty string; for
            // example, "." alone passes here and is left for f_IPAdrrCheck to reject.
            int i;
            bool b = false;

            // A null string throws NullReferenceException here, before any character is checked.
            int cnt = sdec.Length;

            for (i = 0; i < cnt; i++)
            {
                switch (sdec[i])
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                    case '.':
                        b = true;
                        break;
                    // '/' is accepted only in NETWORK mode and '-' only in RANGE mode, so no
                    // single mode lets a string contain both separators.
                    case '/':
                        if (CheckMode == CProjectorData.TYPE_LAN.NETWORK)
                        {
                            b = true;
                        }
                        else
                        {
                            return (false);
                        }
                        break;
                    case '-':
                        if (CheckMode == CProjectorData.TYPE_LAN.RANGE)
                        {
                            b = true;
                        }
                        else
                        {
                            return (false);
                        }
                        break;
                    default:
                        return (false);
                }
            }

            return (b);
        }
    }
}
