using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Text;
using System.Text.RegularExpressions;
using PelviNex;
using IniFile;
using PJData;
using CultureLib;
using CommonLib;
using System.Runtime.Remoting;

namespace PcCtlUtPro4
{
    /// <summary>
    /// データ保持クラス
    /// </summary>
    public partial class CPcCtlUtPro4Data : IDisposable
    {
        #region 定数
        // プロジェクタの設定ファイル
        public const string USERLIST_PATH = @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
        /// <summary>
        /// Appended directly to a folder path when the user list location is built, so its leading
        /// backslash supplies the separator and callers must not add another.
        /// </summary>
        public const string USERLIST_NAME = @"\user.lst";
        /// <summary>
        /// Stored under [Header Info] MagicCode by SetHeaderData. ReadUserListFile and
        /// CheckUserList compare a loaded file's value with it case-insensitively and answer -2
        /// when it differs, so a file without this exact header is never parsed as a user list.
        /// </summary>
        public const string USERLIST_MAGIC_CODE = "258-0017-686-1-5F";
        /// <summary>
        /// Written as RevCode next to the magic code each time SetHeaderData runs; no method in
        /// this class reads it back or checks it.
        /// </summary>
        public const string USERLIST_REVISION_CODE = "Rev.1.0";
        // 設定ファイルのデフォルトファイル名
        public const string DEF_EXPORTUSERLIST_NAME = "user.lst";

        // プロジェクタの最大IDは2256とする
        public const int MAX_PROJECTORIDNUM = 2256;
        // グループの最大IDは256とする
        public const int MAX_GROUPNUM = 256;
        // グループ名を格納できる文字数
        public const int MAX_GROUP_STRLEN = 64;
        // グループ名をTreeに表示できる深さ
        public const int MAX_GROUP_DEPTH = 5;
        // グループ名ツリーで表示できるグループ数
        public const int MAX_GROUP_COUNT = 100;

        // MAX_SETTINGNAMELENGTH(32文字)
        public const int MAX_SETTINGNAMELENGTH = 32;
        // MAX_HOSTNAMELENGTH(32文字)
        public const int MAX_HOSTNAMELENGTH = 32;
        // MAX_LASTPJNAMELENGTH(48文字)
        public const int MAX_LASTPJNAMELENGTH = 48;
        // MAX_COMMENTLENGTH(32文字)
        public const int MAX_COMMENTLENGTH = 32;
        // MAX_COMPORTNUM(256)
        public const int MAX_COMPORTNUM = 256;

        // MAX_PROJECTORS(2000)
        public const int MAX_PROJECTORS = 2000;

        /// <summary>
        /// Starting heights for the schedule pane and the error pane, assigned in the constructor;
        /// ReadRegistryAll restores pane visibility from the registry but leaves these heights as
        /// they are.
        /// </summary>
        public const int INIT_SCHEDULEPAIN = 179;
        public const int INIT_ERRORPAIN = 63;

        // プロジェクタ設定一覧のカラム表示ON/OFF、初期値
        public const bool COLUMN_ERRORICONS_DEFAULT_VISIBLE = true;
        /// <summary>
        /// Default visibility per list column; f_MakePjListColumns passes the matching flag into
        /// each CListViewColumnStatus it creates, and the registry values read later replace these
        /// for the working list.
        /// </summary>
        public const bool COLUMN_PJNAME_DEFAULT_VISIBLE = false;
        public const bool COLUMN_SETTINGNAME_DEFAULT_VISIBLE = true;
        public const bool COLUMN_DEVICE_DEFAULT_VISIBLE = false;
        public const bool COLUMN_SETTING_DEFAULT_VISIBLE = true;
        public const bool COLUMN_PORT_DEFAULT_VISIBLE = false;
        public const bool COLUMN_MODELNAME_DEFAULT_VISIBLE = false;
        public const bool COLUMN_STATUS_DEFAULT_VISIBLE = true;
        public const bool COLUMN_PICMUTE_DEFAULT_VISIBLE = false;
        public const bool COLUMN_SNDMUTE_DEFAULT_VISIBLE = false;
        public const bool COLUMN_OSDMUTE_DEFAULT_VISIBLE = false;
        public const bool COLUMN_LAMPMODE_DEFAULT_VISIBLE = true;
        public const bool COLUMN_LAMP1_DEFAULT_VISIBLE = true;
        public const bool COLUMN_LAMP2_DEFAULT_VISIBLE = false;
        public const bool COLUMN_FILTER_DEFAULT_VISIBLE = true;
        public const bool COLUMN_INPUT_DEFAULT_VISIBLE = true;
        public const bool COLUMN_MAC_DEFAULT_VISIBLE = true;
        public const bool COLUMN_MAC2_DEFAULT_VISIBLE = false;
        public const bool COLUMN_COMMENT_DEFAULT_VISIBLE = false;
        public const bool COLUMN_TIME_DEFAULT_VISIBLE = false;
        public const bool COLUMN_REMARK_DEFAULT_VISIBLE = false;
        public const bool COLUMN_SOUNDINPUT_DEFAULT_VISIBLE = true;
        public const bool COLUMN_MONITORID_DEFAULT_VISIBLE = true;
        public const bool COLUMN_SERIALNUMBER_DEFAULT_VISIBLE = false;
        public const bool COLUMN_TEMPERATURE1_DEFAULT_VISIBLE = false;
        public const bool COLUMN_TEMPERATURE2_DEFAULT_VISIBLE = false;
        public const bool COLUMN_TEMPERATURE3_DEFAULT_VISIBLE = false;

        // プロジェクタ設定一覧のカラム幅の初期値
        public const int COLUMN_ERRORICONS_DEFAULT_WIDTH = 28;
        /// <summary>
        /// Default pixel widths, paired with the visibility flags and display indices in each
        /// f_MakePjListColumns call.
        /// </summary>
        public const int COLUMN_PJNAME_DEFAULT_WIDTH = 131;
        public const int COLUMN_SETTINGNAME_DEFAULT_WIDTH = 120;
        public const int COLUMN_DEVICE_DEFAULT_WIDTH = 60;
        public const int COLUMN_SETTING_DEFAULT_WIDTH = 94;
        public const int COLUMN_PORT_DEFAULT_WIDTH = 60;
        public const int COLUMN_MODELNAME_DEFAULT_WIDTH = 120;
        public const int COLUMN_STATUS_DEFAULT_WIDTH = 70;
        public const int COLUMN_PICMUTE_DEFAULT_WIDTH = 34;
        public const int COLUMN_SNDMUTE_DEFAULT_WIDTH = 34;
        public const int COLUMN_OSDMUTE_DEFAULT_WIDTH = 34;
        public const int COLUMN_LAMPMODE_DEFAULT_WIDTH = 48;
        public const int COLUMN_LAMP1_DEFAULT_WIDTH = 48;
        public const int COLUMN_LAMP2_DEFAULT_WIDTH = 48;
        public const int COLUMN_FILTER_DEFAULT_WIDTH = 48;
        public const int COLUMN_INPUT_DEFAULT_WIDTH = 76;
        public const int COLUMN_MAC_DEFAULT_WIDTH = 120;
        public const int COLUMN_MAC2_DEFAULT_WIDTH = 120;
        public const int COLUMN_COMMENT_DEFAULT_WIDTH = 76;
        public const int COLUMN_TIME_DEFAULT_WIDTH = 120;
        public const int COLUMN_REMARK_DEFAULT_WIDTH = 200;
        public const int COLUMN_SOUNDINPUT_DEFAULT_WIDTH = 76;
        public const int COLUMN_MONITORID_DEFAULT_WIDTH = 65;
        public const int COLUMN_SERIALNUMBER_DEFAULT_WIDTH = 120;
        public const int COLUMN_TEMPERATURE1_DEFAULT_WIDTH = 160;
        public const int COLUMN_TEMPERATURE2_DEFAULT_WIDTH = 160;
        public const int COLUMN_TEMPERATURE3_DEFAULT_WIDTH = 160;

        /// <summary>
        /// Default display positions 0 to 20 for the 21 columns that f_MakePjListColumns creates.
        /// Because that method adds the columns in exactly this order and uses the list count as
        /// ID, each column's ID equals its default display index.
        /// </summary>
        public const int COLUMN_ERRORICONS_DEFAULT_INDEX = 0;
        public const int COLUMN_SETTINGNAME_DEFAULT_INDEX = 1;
        public const int COLUMN_SETTING_DEFAULT_INDEX = 2;
        public const int COLUMN_MONITORID_DEFAULT_INDEX = 3;
        public const int COLUMN_STATUS_DEFAULT_INDEX = 4;
        public const int COLUMN_INPUT_DEFAULT_INDEX = 5;
        public const int COLUMN_SOUNDINPUT_DEFAULT_INDEX = 6;
        public const int COLUMN_MAC_DEFAULT_INDEX = 7;
        public const int COLUMN_PJNAME_DEFAULT_INDEX = 8;
        public const int COLUMN_SERIALNUMBER_DEFAULT_INDEX = 9;
        public const int COLUMN_DEVICE_DEFAULT_INDEX = 10;
        public const int COLUMN_PORT_DEFAULT_INDEX = 11;
        public const int COLUMN_MODELNAME_DEFAULT_INDEX = 12;
        public const int COLUMN_SNDMUTE_DEFAULT_INDEX = 13;
        public const int COLUMN_OSDMUTE_DEFAULT_INDEX = 14;
        public const int COLUMN_TEMPERATURE1_DEFAULT_INDEX = 15;
        public const int COLUMN_TEMPERATURE2_DEFAULT_INDEX = 16;
        public const int COLUMN_TEMPERATURE3_DEFAULT_INDEX = 17;
        public const int COLUMN_COMMENT_DEFAULT_INDEX = 18;
        public const int COLUMN_TIME_DEFAULT_INDEX = 19;
        public const int COLUMN_REMARK_DEFAULT_INDEX = 20;

        // スケジュールファイルのパス
        public const string SCHEDULE_FILE_PATH = @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
        /// <summary>
        /// Has no leading backslash, unlike USERLIST_NAME, so the constructor and
        /// GetDefaultScheduleFilePath both insert the separator themselves before appending it.
        /// </summary>
        public const string SCHEDULE_FILE_NAME = @"Schedule.scd";

        // Mutex名
        public const string MUTEXKEYWORD_PJLISTACCESS = "ProjectorListAccess";

        // アイコンのID（個別、グループ用に使われる）
        public const int DUMMYICON_KEY = -100;
        #endregion // 定数

        #region 列挙型
        /// <summary>
        /// Subitem indices for the schedule list view. The declared order is not the index order
        /// (STATUS is 4, COMMENT is 5), and MAX_SUBITEM is the count, one past the highest index.
        /// </summary>
        public enum SCHEDULELIST_SUBITEMS : int
        {
            MAX_SUBITEM = 6,
            TARGET = 0,
            DATE = 1,
            TIME = 2,
            TASK = 3,
            COMMENT = 5,
            STATUS = 4
        }
        #endregion // 列挙型

        #region 変数定義
        /// <summary>
        /// In-memory INI image of the user list file. SetPjList, SetGroupList and DeletedPjSettings
        /// edit it, ReadUserListFile loads into it, WriteUserList flushes it, and f_ClearUserList
        /// swaps in a fresh instance.
        /// </summary>
        private IniFile.CIniFileAccess m_UserList;//プロジェクタ許可リスト
        /// <summary>
        /// Shared by every worker entry; f_AddProjectorThread hands this same instance to each new
        /// CProjectorDataThread.
        /// </summary>
        private PelviNex.PjManager m_PjManager;
        /// <summary>
        /// Holds exactly MAX_GROUPNUM GroupNameEditMode values; slot id-1 belongs to group id.
        /// GROUP_NOUSE marks a never-used slot and GROUP_DELETE a freed one, and
        /// UpdateGroupDataAtCreateGroup takes the first slot in either state.
        /// </summary>
        private ArrayList m_arrGroupIDUsed;
        /// <summary>
        /// Persisted as OfflineModeMenu by the registry methods.
        /// </summary>
        private bool m_blnWorkOfflineVisible;//オフラインメニューを表示するかどうか
        /// <summary>
        /// Also handed to each new worker in f_AddProjectorThread, so entries created after
        /// SetOfflineMode start in the same mode.
        /// </summary>
        private bool m_blnWorkOfflineEnabled;//オフラインモードかどうか
        private bool m_blnSchedulePainVisible;
        private bool m_blnErrorPainVisible;
        private bool m_blnErrorPainAlertEnable;
        /// <summary>
        /// Kept only as a flag for callers through IsModalChildExist; nothing in this class reads
        /// it.
        /// </summary>
        private bool m_blnModalChildExist;
        private COptionSetting m_optOptionSetting;
        /// <summary>
        /// Pane heights in pixels, seeded from INIT_SCHEDULEPAIN and INIT_ERRORPAIN.
        /// </summary>
        private int m_intSchedulePainHeight;
        private int m_intErrorPainHeight;
        //フォーム位置
        private int m_MainPosX;
        /// <summary>
        /// Main form position and size, copied from and to the registry by ReadRegistryAll and
        /// WriteRegistryAll without range checks.
        /// </summary>
        private int m_MainPosY;
        private int m_MainPosWidth;
        private int m_MainPosHeight;
        /// <summary>
        /// 入力端子情報
        /// </summary>
        private PJData.CProfileList m_Profiles;
        /// <summary>
        /// マルチ：入力ターミナル一覧
        /// </summary>
        private PJData.CInputTerminalList m_itMultiInputTerminalList;
        /// <summary>
        /// リソースアクセス
        /// </summary>
        private CommonLib.CResourceAccess m_Resources;
        /// <summary>
        /// 警告メール設定
        /// </summary>
        private CMailSetting m_MailSetting;
        /// <summary>
        /// レジストリアクセス
        /// </summary>
        private CPcCtlUtPro4Reg m_Registry;
        /// <summary>
        /// CSVエクスポートパス
        /// </summary>
        private string m_strCSVExportPath;
        /// <summary>
        /// 未使用日時
        /// </summary>
        private CNoOperatingDate m_nodNoOperatingDate;
        /// <summary>
        /// スケジュール
        /// </summary>
        private CScheduleManager m_smScheduleManager;
        /// <summary>
        /// 実行済みスケジュール
        /// </summary>
        private CScheduleManager m_smPassedSchedule;
        /// <summary>
        /// 実行スケジュール
        /// </summary>
        private CScheduleManager m_smExcuteSchedule;
        /// <summary>
        /// スケジュールファイルパス
        /// </summary>
        private string m_ScheduleFilePath;
        /// <summary>
        /// スケジュールファイルの保存先が未設定なら真
        /// </summary>
        private bool m_ScheduleFileSaved;
        /// <summary>
        /// 設定ファイル（user.lst）エクスポートパス
        /// </summary>
        private string m_strUserListExportPath;
        /// <summary>
        /// 設定ファイル（user.lst）インポートパス
        /// </summary>
        private string m_strUserListImportPath;
        /// <summary>
        /// スケジュールを実行しているかどうか
        /// </summary>
        private bool m_blnScheduleIsInExecution;
        /// <summary>
        /// PList : 最後に追加したアイテムのID
        /// </summary>
        private int m_intPjListLastAddItemID;
        /// <summary>
        /// PList : カラムをソートするコンペアファンクション
        /// </summary>
        private int m_intPjListSortID;
        /// <summary>
        /// PList : カラムのソート 昇順/降順 切り換え
        /// </summary>
        private bool m_blnPjListSortAssending;
        /// <summary>
        /// マルチ：サウンドターミナル一覧
        /// </summary>
        private PJData.CInputTerminalList m_itMultiSoundTerminalList;
        /// <summary>
        /// マルチ：モニターロック
        /// </summary>
        private PJData.MultiMonitorLock m_MultiMonitorLock;
        /// <summary>
        /// デフォルトビューモード
        ///  設定ファイル存在『しない』or
        ///  設定ファイルのグループ情報『未使用』or
        ///  設定ファイルのグループ情報（ビュー情報『未設定』）含む
        ///  これら３つの状況では、viewMode, layout の初期値が変わる。
        ///  ・ViewModeの初期値：　LIST
        ///  ・layoutの面数の初期値：　3*3=ICON
        /// </summary>
        private PD_VIEW m_viewModeAllMonitors;
        /// <summary>
        /// デフォルト状態：設定ファイル存在しない時、
        ///                 設定ファイル内グループ情報：無/未設定 の時→≪デフォルト≫
        ///                 設定ファイル内グループ情報：有/設定されている時→設定値
        /// </summary>
        private Size m_iconLayoutAllMonitors;
        /// <summary>
        /// 変更があったら設定ファイルに保存する必要あり。
        /// </summary>
        private bool m_bltUpdViewInfoAllMonitors;
        #endregion

        /// <summary>
        /// 言語コード
        /// </summary>
        public readonly CLanguageCodeTable m_LanguageCode = new CLanguageCodeTable();

        /// <summary>
        /// プロジェクター設定
        /// </summary>
        public SortedList m_colPjDatas;

        /// <summary>
        /// プロジェクタ登録一時データ
        /// </summary>
        public SortedList m_colTempPjDatas;

        /// <summary>
        /// 使用プロジェクターID
        /// </summary>
        public bool[] m_usedDataID = new bool[MAX_PROJECTORIDNUM + 1];

        /// <summary>
        /// 一時使用プロジェクターID
        /// </summary>
        public bool[] m_usedDataIDTemp = new bool[MAX_PROJECTORIDNUM + 1];

        /// <summary>
        /// 削除プロジェクターID
        /// </summary>
        public bool[] m_deletedDataID = new bool[MAX_PROJECTORIDNUM + 1];

        /// <summary>
        /// グループ設定
        /// </summary>
        public ArrayList m_ProjectorGroups;

        /// <summary>
        /// プロジェクターモデルイメージ情報
        /// </summary>
        public ArrayList m_PjModelImageInfo;

        /// <summary>
        /// コピー用　プロジェクター情報
        /// </summary>
        public ArrayList m_arrCopyProjectors;

        /// <summary>
        /// プロジェクタ一覧のカラム情報
        /// </summary>
        public ArrayList m_arrPjListDetailColumns;

        /// <summary>
        /// プロジェクタ一覧のカラム情報（初期値）
        /// </summary>
        public ArrayList m_arrPjListDetailColumnsDefault;

        /// <summary>
        /// 起動引数
        /// </summary>
        public CPcCtlUtPro4Arguments m_Arguments;

        #region プロパティ
        /// <summary>
        /// マルチ：パフォーマンスモニタ情報
        /// </summary>
        public PelviNex.PjManager PjManagerObj { get { return m_PjManager; } }
        /// <summary>
        /// Plain accessors over the fields. Setting one changes memory only; WriteRegistryAll or
        /// WriteRegistryFunc must run before the value reaches the registry.
        /// </summary>
        public bool WorkOfflineVisible { get { return m_blnWorkOfflineVisible; } set { m_blnWorkOfflineVisible = value; } }
        public bool WorkOfflineEnabled { get { return m_blnWorkOfflineEnabled; } set { m_blnWorkOfflineEnabled = value; } }
        public bool ScheduleIsInExecution { get { return m_blnScheduleIsInExecution; } set { m_blnScheduleIsInExecution = value; } }
        public bool SchedulePainVisible { get { return m_blnSchedulePainVisible; } set { m_blnSchedulePainVisible = value; } }
        public bool ErrorPainVisible { get { return m_blnErrorPainVisible; } set { m_blnErrorPainVisible = value; } }
        public bool ErrorPainAlertEnable { get { return m_blnErrorPainAlertEnable; } set { m_blnErrorPainAlertEnable = value; } }
        public bool IsModalChildExist { get { return m_blnModalChildExist; } set { m_blnModalChildExist = value; } }
        public int SchedulePainHeight { get { return m_intSchedulePainHeight; } set { m_intSchedulePainHeight = value; } }
        public int ErrorPainHeight { get { return m_intErrorPainHeight; } set { m_intErrorPainHeight = value; } }
        public int MainPosX { get { return m_MainPosX; } set { m_MainPosX = value; } }
        public int MainPosY { get { return m_MainPosY; } set { m_MainPosY = value; } }
        public int MainPosWidth { get { return m_MainPosWidth; } set { m_MainPosWidth = value; } }
        public int MainPosHeight { get { return m_MainPosHeight; } set { m_MainPosHeight = value; } }
        /// <summary>
        /// Replaced by LoadProfile only when a new profile load succeeds, so after construction
        /// this is never null.
        /// </summary>
        public PJData.CProfileList Profiles { get { return m_Profiles; } }
        public PJData.CInputTerminalList MultiInputTerminalList { get { return m_itMultiInputTerminalList; } }
        public CMailSetting MailSetting { get { return m_MailSetting; } set { m_MailSetting = value; } }
        public COptionSetting OptionSetting { get { return m_optOptionSetting; } set { m_optOptionSetting = value; } }
        /// <summary>
        /// These go straight to the registry object and report what its last Read produced, not a
        /// field of this class.
        /// </summary>
        public bool ReadPosMain { get { return m_Registry.ReadPosMain; } }
        public bool ReadSizeMain { get { return m_Registry.ReadSizeMain; } }
        public string CSVExportPath { get { return m_strCSVExportPath; } set { m_strCSVExportPath = value; } }
        public CNoOperatingDate NoOperatingDate { get { return m_nodNoOperatingDate; } set { m_nodNoOperatingDate = value; } }
        public CScheduleManager ScheduleManager { get { return m_smScheduleManager; } set { m_smScheduleManager = value; } }
        public CScheduleManager PassedSchedule { get { return m_smPassedSchedule; } set { m_smPassedSchedule = value; } }
        public CScheduleManager ExcuteSchedule { get { return m_smExcuteSchedule; } set { m_smExcuteSchedule = value; } }
        public string ScheduleFilePath { get { return m_ScheduleFilePath; } set { m_ScheduleFilePath = value; } }
        /// <summary>
        /// Also comes from the registry object; this class writes it back only through
        /// WriteRegistryFunc with mode 0x200.
        /// </summary>
        public bool ScheduleAutoExecute { get { return m_Registry.ScheduleAutoExecute; } }
        public string UserListExportPath { get { return m_strUserListExportPath; } set { m_strUserListExportPath = value; } }
        public string UserListImportPath { get { return m_strUserListImportPath; } set { m_strUserListImportPath = value; } }
        public bool ScheduleFileSaved { get { return m_ScheduleFileSaved; } set { m_ScheduleFileSaved = value; } }
        /// <summary>
        /// Read-only; AddProjector sets it to the ID it just took.
        /// </summary>
        public int PjListLastAddItemID { get { return m_intPjListLastAddItemID; } }
        public int PjListSortID { get { return m_intPjListSortID; } set { m_intPjListSortID = value; } }
        public bool IsPjListSortAssending { get { return m_blnPjListSortAssending; } set { m_blnPjListSortAssending = value; } }
        public PJData.CInputTerminalList MultiSoundTerminalList { get { return m_itMultiSoundTerminalList; } }
        public PJData.MultiMonitorLock MonitorLock { get { return m_MultiMonitorLock; } }
        /// <summary>
        /// Changed only by SaveViewInfo or by UpdatePjListByUserList when the user list holds a
        /// 000ViewStyle key.
        /// </summary>
        public PD_VIEW ViewModeAllMonitors { get { return m_viewModeAllMonitors; } }
        /// <summary>
        /// UI   PList : アイコンモード時のレイアウト（表示中の監視対象サイズ(面数)）
        /// </summary>
        public Size IconLayoutAllMonitors { get { return m_iconLayoutAllMonitors; } }
        #endregion

        #region ファンクション
        /// <summary>
        /// Builds every container first and then runs the dependent steps in a fixed order.
        /// Language comes before any resource string is read, both column lists come before
        /// ReadRegistryAll (which copies the working list as registry defaults), LoadProfile comes
        /// after the registry read, and the terminal lists need m_Resources. InitGroupIDUsedList
        /// must run before any group is added, because AddProjectorGroups indexes m_arrGroupIDUsed
        /// directly.
        /// </summary>
        public CPcCtlUtPro4Data(string[] args)
        {
            // 言語の初期化
            m_Arguments = new CPcCtlUtPro4Arguments(args);
            // Picks the language code from the arguments or the OS culture; SetCulture then
            // applies it so the resource strings loaded next match it.
            f_SelectLanguage();
            m_LanguageCode.SetCulture();

            //リソースアクセス
            m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");

            //プロジェクタ許可リストのNEW
            m_UserList = new IniFile.CIniFileAccess();

            //プロジェクタパフォーマンスモニター
            m_PjManager = new PelviNex.PjManager();

            //プロジェクタ設定のNEW
            m_colPjDatas = new SortedList();

            //プロジェクタ登録一時データのNEW
            m_colTempPjDatas = new SortedList();

            //グループリスト
            m_ProjectorGroups = new ArrayList();

            //プロジェクタモデルイメージ情報ファイル
            m_PjModelImageInfo = new ArrayList();

            //グループIDの使用状態
            m_arrGroupIDUsed = new ArrayList();

            //コピー用　プロジェクター情報
            m_arrCopyProjectors = new ArrayList();

            // The default list is kept untouched as a reset reference, while the working list is
            // replaced by whatever ReadRegistryAll gets from the registry.
            m_arrPjListDetailColumns = new ArrayList();
            m_arrPjListDetailColumnsDefault = new ArrayList();
            // Sort column 1, ascending, until the registry supplies stored values.
            m_intPjListSortID = 1;
            m_blnPjListSortAssending = true;
            // These setting objects are only placeholders; ReadRegistryAll replaces all three with
            // the registry's own instances.
            m_MailSetting = new CMailSetting();
            m_optOptionSetting = new COptionSetting();
            m_nodNoOperatingDate = new CNoOperatingDate();
            m_smScheduleManager = new CScheduleManager();
            m_smPassedSchedule = new CScheduleManager();
            m_smExcuteSchedule = new CScheduleManager();
            // The user's documents folder is the starting point for both export dialogs;
            // ReadRegistryAll overrides each one only when the registry value is non-empty.
            m_strCSVExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_strUserListExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // Default schedule file in the documents folder, replaced by a non-empty registry
            // value.
            m_ScheduleFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + SCHEDULE_FILE_NAME;
            // Starts true and is only changed through the ScheduleFileSaved property.
            m_ScheduleFileSaved = true;
            m_blnWorkOfflineVisible = false;
            m_blnWorkOfflineEnabled = false;
            m_blnScheduleIsInExecution = false;
            m_blnSchedulePainVisible = true;
            m_blnErrorPainVisible = true;
            m_blnErrorPainAlertEnable = false;
            m_blnModalChildExist = false;
            // Pane heights start at the constants and are only changed through the properties.
            m_intSchedulePainHeight = INIT_SCHEDULEPAIN;
            m_intErrorPainHeight = INIT_ERRORPAIN;
            // Until a user list with a 000ViewStyle key is loaded, the all-monitors view is a list
            // with a 3 by 3 icon layout, the same fallback GetGroupLayout returns.
            m_viewModeAllMonitors = PD_VIEW.LIST;
            m_iconLayoutAllMonitors = new Size(3, 3);
            // Cleared so SetGroupList writes no top-level view keys until SaveViewInfo reports a
            // real change.
            m_bltUpdViewInfoAllMonitors = false;

            //レジストリオブジェクト
            m_Registry = new CPcCtlUtPro4Reg();

            //プロジェクタ一覧のカラムを作る
            f_MakePjListColumns(m_arrPjListDetailColumnsDefault);
            // Both lists get identical content here; ReadRegistryAll then passes a copy of the
            // working list to the registry as its defaults.
            f_MakePjListColumns(m_arrPjListDetailColumns);

            // 設定情報を読み込む
            ReadRegistryAll();

            //入力端子情報ロード ※レジストリ読んだ後でないと使えない
            LoadProfile(false);

            // マルチ連動入力端子生成
            f_InitMultiInputTerminalList();

            // マルチ連動サウンド端子生成
            f_InitMultiSoundTerminalList();

            //モニターロック/アンロック
            this.m_MultiMonitorLock = new PJData.MultiMonitorLock();

            //グループIDの「使用可能状態」の初期化
            InitGroupIDUsedList();
        }

        /// <summary>
        /// Releases what this object owns and clears the three ID arrays, so any ID lookup after
        /// disposal fails. Collections are disposed only when their runtime type implements
        /// IDisposable; the rest are checked for null and disposed through their own Dispose.
        /// </summary>
        private void DisposeManaged()
        {
            if (this.m_colTempPjDatas is IDisposable) ((IDisposable)this.m_colTempPjDatas).Dispose();
            if (this.m_colPjDatas is IDisposable) ((IDisposable)this.m_colPjDatas).Dispose();
            if (this.m_PjManager is IDisposable) ((IDisposable)this.m_PjManager).Dispose();
            if (this.m_ProjectorGroups is IDisposable) ((IDisposable)this.m_ProjectorGroups).Dispose();
            this.m_deletedDataID = null;
            if (this.m_UserList is IDisposable) ((IDisposable)this.m_UserList).Dispose();
            this.m_usedDataID = null;
            this.m_usedDataIDTemp = null;
            if (this.m_PjModelImageInfo is IDisposable) ((IDisposable)this.m_PjModelImageInfo).Dispose();
            if (this.m_arrGroupIDUsed is IDisposable) ((IDisposable)this.m_arrGroupIDUsed).Dispose();
            if (this.m_arrCopyProjectors is IDisposable) ((IDisposable)this.m_arrCopyProjectors).Dispose();
            if (this.m_arrPjListDetailColumns is IDisposable) ((IDisposable)this.m_arrPjListDetailColumns).Dispose();
            if (this.m_arrPjListDetailColumnsDefault is IDisposable) ((IDisposable)this.m_arrPjListDetailColumnsDefault).Dispose();
            if (this.m_Profiles != null) m_Profiles.Dispose();
            if (this.m_Registry != null) m_Registry.Dispose();
            if (this.m_MailSetting != null) m_MailSetting.Dispose();
            if (this.m_optOptionSetting != null) m_optOptionSetting.Dispose();
            if (this.m_nodNoOperatingDate != null) m_nodNoOperatingDate.Dispose();
            if (this.m_smScheduleManager != null) m_smScheduleManager.Dispose();
            if (this.m_smPassedSchedule != null) m_smPassedSchedule.Dispose();
            if (this.m_smExcuteSchedule != null) m_smExcuteSchedule.Dispose();
        }

        /// <summary>
        /// レジストリから設定情報を読み込む
        /// </summary>
        public void ReadRegistryAll()
        {
            // m_arrPjListDetailColumns を初期値として渡す
            m_Registry.PjListColumnStatus = new ArrayList(m_arrPjListDetailColumns);

            // レジストリからの読込み
            m_Registry.Read();

            // An empty registry string means nothing was stored, so the constructor's
            // documents-folder default is kept.
            if (m_Registry.CSVExportPath != "")
            {
                // The registry value replaces the export folder only when it is non-empty.
                m_strCSVExportPath = m_Registry.CSVExportPath;
            }
            // Same rule for the user list export folder: an empty value keeps the default.
            if (m_Registry.UserListExportPath != "")
            {
                m_strUserListExportPath = m_Registry.UserListExportPath;
            }

            // Window geometry is taken as stored; no check is made that it fits the current
            // screens.
            m_MainPosX = m_Registry.MainX;
            m_MainPosY = m_Registry.MainY;
            m_MainPosWidth = m_Registry.MainW;
            m_MainPosHeight = m_Registry.MainH;
            // Pane visibility flags are restored from the registry.
            m_blnErrorPainVisible = m_Registry.ErrorVisible;
            m_blnSchedulePainVisible = m_Registry.ScheduleVisible;
            // メール設定情報
            m_MailSetting = m_Registry.MailSetting;
            // オプション設定情報
            m_optOptionSetting = m_Registry.OptionSetting;
            // 未操作検知機能
            m_nodNoOperatingDate = m_Registry.NoOperatingDate;
            // スケジュール
            if (m_Registry.ScheduleFilePath != "")
            {
                // Only a non-empty registry path replaces the default schedule file path.
                m_ScheduleFilePath = m_Registry.ScheduleFilePath;
            }

            // プロジェクタリストのカラム情報
            m_arrPjListDetailColumns = m_Registry.PjListColumnStatus;
            // プロジェクタリストのソートID
            m_intPjListSortID = m_Registry.PjListSortID;
            // プロジェクタリストの昇順、降順
            m_blnPjListSortAssending = m_Registry.IsPjListSortAssending;

            //オフラインモード
            m_blnWorkOfflineEnabled = m_Registry.OfflineModeOffline;
            // Both offline flags come from the registry; existing worker entries are not told
            // about it here, which SetOfflineMode does.
            m_blnWorkOfflineVisible = m_Registry.OfflineModeMenu;
        }

        /// <summary>
        /// スケジュールの自動実行（リセット）を次回起動時に適応させるかどうかを返す
        /// </summary>
        private bool GetScheduleAutoExecuteForWriteReg()
        {
            // Just reports whether a schedule is currently running.
            return m_blnScheduleIsInExecution;
        }

        /// <summary>
        /// レジストリに設定情報を書き込む
        /// </summary>
        public void WriteRegistryAll()
        {
            // Copies every persisted field into the registry object in the same set
            // ReadRegistryAll reads, except ScheduleAutoExecute, which only WriteRegistryFunc with
            // mode 0x200 sets. The column list is passed by reference, so the registry object and
            // this class share it afterwards.
            m_Registry.CSVExportPath = m_strCSVExportPath;
            m_Registry.UserListExportPath = m_strUserListExportPath;
            m_Registry.MainX = m_MainPosX;
            m_Registry.MainY = m_MainPosY;
            m_Registry.MainW = m_MainPosWidth;
            m_Registry.MainH = m_MainPosHeight;
            m_Registry.ErrorVisible = m_blnErrorPainVisible;
            m_Registry.ScheduleVisible = m_blnSchedulePainVisible;
            m_Registry.MailSetting = m_MailSetting;
            m_Registry.PjListColumnStatus = m_arrPjListDetailColumns;
            m_Registry.PjListSortID = m_intPjListSortID;
            m_Registry.IsPjListSortAssending = m_blnPjListSortAssending;
            m_Registry.OptionSetting = m_optOptionSetting;
            m_Registry.NoOperatingDate = m_nodNoOperatingDate;
            m_Registry.ScheduleFilePath = m_ScheduleFilePath;
            m_Registry.OfflineModeOffline = m_blnWorkOfflineEnabled;
            m_Registry.OfflineModeMenu = m_blnWorkOfflineVisible;
            // -1 has every bit set in two's complement, the same mask form that WriteRegistryFunc
            // tests bit by bit.
            m_Registry.Write(-1);
        }

        /// <summary>
        /// レジストリに設定情報を書き込む（指定範囲）
        /// </summary>
        public void WriteRegistryFunc(int mode)
        {
            // mode is a bit mask. For example, mode 0x120 copies both the mail settings (0x20) and
            // the offline flags (0x100) before the write.
            if ((mode & 0x20) != 0)
            {
                // メール設定情報
                m_Registry.MailSetting = m_MailSetting;
            }
            // Unlike the other two tests, this one needs mode to equal 0x200 exactly, so a
            // combined mode such as 0x300 does not copy ScheduleAutoExecute.
            if (mode == 0x200)
            {
                // スケジュール
                m_Registry.ScheduleAutoExecute = m_blnScheduleIsInExecution;
            }
            if ((mode & 0x100) != 0)
            {
                //オフラインモード
                m_Registry.OfflineModeOffline = m_blnWorkOfflineEnabled;
                m_Registry.OfflineModeMenu = m_blnWorkOfflineVisible;
            }
            // The same mask goes to Write, which decides which stored values it actually persists.
            m_Registry.Write(mode);
        }

        /// <summary>
        /// ソフトウェアのパスを取得する
        /// <br>例）レジストリから exeName=PCConPD.exe を指定して PCConPD.exe のパスを取得</br>
        /// </summary>
        /// <param name="exeName">ソフトウェアの実行形式ファイル名</param>
        /// <returns>検索したソフトウェアのパス</returns>
        public string ReadRegistryAppPaths(string exeName)
        {
            // Looks up the App Paths key for exeName under HKEY_LOCAL_MACHINE and reads its
            // default (empty-named) value.
            string strExeDir = null;
            string path;
            // The trailing backslash lets exeName be appended straight after, giving a key such as
            // App Paths\tool.exe.
            path = @"Software\Microsoft\Windows\CurrentVersion\App Paths" + @"\";

            strExeDir = String.Empty;
            // A zero result from the registry helper counts as success; any other result yields an
            // empty string, so callers test for empty instead of null.
            if (m_Registry.ReadRegistryStringLocalMachine(path + exeName, String.Empty, ref strExeDir) == 0)
            {
                return strExeDir;
            }
            return String.Empty;
        }

        /// <summary>
        /// 起動引数またはOSのカルチャから言語を決定する
        /// </summary>
        private void f_SelectLanguage()
        {
            // A negative result means the argument gave no usable language, so the OS culture
            // decides.
            if (m_LanguageCode.SetLanguageCodeByArg(m_Arguments.Language) < 0)
            {
                // The numeric culture ID is mapped exactly as listed; only these three values
                // choose a non-English language.
                switch (Application.CurrentCulture.LCID)
                {
                    case 1041:
                        m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_JAPANESE;
                        break;
                    case 2052:
                    case 4100:
                        m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE;
                        break;
                    // Every other culture falls back to English.
                    default:
                        m_LanguageCode.CurrentLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
                        break;
                }
            }
        }

        /// <summary>
        /// プロジェクタ一覧のカラム情報を作成する
        /// </summary>
        /// <param name="list">格納先のリスト</param>
        private void f_MakePjListColumns(ArrayList list)
        {
            // Cleared first so calling this again rebuilds the list instead of appending a second
            // set of 21 columns.
            list.Clear();
            // Adds columns in the display order given by the DEFAULT_INDEX constants; the overload
            // used derives each ID from the list count, so IDs run 0 to 20 in this same order.
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnError"), COLUMN_ERRORICONS_DEFAULT_WIDTH, COLUMN_ERRORICONS_DEFAULT_INDEX, COLUMN_ERRORICONS_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnSettingName"), COLUMN_SETTINGNAME_DEFAULT_WIDTH, COLUMN_SETTINGNAME_DEFAULT_INDEX, COLUMN_SETTINGNAME_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnSetting"), COLUMN_SETTING_DEFAULT_WIDTH, COLUMN_SETTING_DEFAULT_INDEX, COLUMN_SETTING_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnMonitorID"), COLUMN_MONITORID_DEFAULT_WIDTH, COLUMN_MONITORID_DEFAULT_INDEX, COLUMN_MONITORID_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnStatus"), COLUMN_STATUS_DEFAULT_WIDTH, COLUMN_STATUS_DEFAULT_INDEX, COLUMN_STATUS_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnInputTerminal"), COLUMN_INPUT_DEFAULT_WIDTH, COLUMN_INPUT_DEFAULT_INDEX, COLUMN_INPUT_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnSoundTerminal"), COLUMN_SOUNDINPUT_DEFAULT_WIDTH, COLUMN_SOUNDINPUT_DEFAULT_INDEX, COLUMN_SOUNDINPUT_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnMACAddress"), COLUMN_MAC_DEFAULT_WIDTH, COLUMN_MAC_DEFAULT_INDEX, COLUMN_MAC_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPJListColumnMonitorName"), COLUMN_PJNAME_DEFAULT_WIDTH, COLUMN_PJNAME_DEFAULT_INDEX, COLUMN_PJNAME_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPJListColumnSerialNumber"), COLUMN_SERIALNUMBER_DEFAULT_WIDTH, COLUMN_SERIALNUMBER_DEFAULT_INDEX, COLUMN_SERIALNUMBER_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnDevice"), COLUMN_DEVICE_DEFAULT_WIDTH, COLUMN_DEVICE_DEFAULT_INDEX, COLUMN_DEVICE_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnPort"), COLUMN_PORT_DEFAULT_WIDTH, COLUMN_PORT_DEFAULT_INDEX, COLUMN_PORT_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnModel"), COLUMN_MODELNAME_DEFAULT_WIDTH, COLUMN_MODELNAME_DEFAULT_INDEX, COLUMN_MODELNAME_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnSoundMute"), COLUMN_SNDMUTE_DEFAULT_WIDTH, COLUMN_SNDMUTE_DEFAULT_INDEX, COLUMN_SNDMUTE_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnOSDMute"), COLUMN_OSDMUTE_DEFAULT_WIDTH, COLUMN_OSDMUTE_DEFAULT_INDEX, COLUMN_OSDMUTE_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnTemperature1"), COLUMN_TEMPERATURE1_DEFAULT_WIDTH, COLUMN_TEMPERATURE1_DEFAULT_INDEX, COLUMN_TEMPERATURE1_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnTemperature2"), COLUMN_TEMPERATURE2_DEFAULT_WIDTH, COLUMN_TEMPERATURE2_DEFAULT_INDEX, COLUMN_TEMPERATURE2_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnTemperature3"), COLUMN_TEMPERATURE3_DEFAULT_WIDTH, COLUMN_TEMPERATURE3_DEFAULT_INDEX, COLUMN_TEMPERATURE3_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnComment"), COLUMN_COMMENT_DEFAULT_WIDTH, COLUMN_COMMENT_DEFAULT_INDEX, COLUMN_COMMENT_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnLastUpdate"), COLUMN_TIME_DEFAULT_WIDTH, COLUMN_TIME_DEFAULT_INDEX, COLUMN_TIME_DEFAULT_VISIBLE);
            f_AddPjListColumns(list, m_Resources.GetString("MainPjListColumnRemark"), COLUMN_REMARK_DEFAULT_WIDTH, COLUMN_REMARK_DEFAULT_INDEX, COLUMN_REMARK_DEFAULT_VISIBLE);
        }

        /// <summary>
        /// カラム情報を追加する（ID指定）
        /// </summary>
        private void f_AddPjListColumns(ArrayList list, int intID, string strName, int intWidth, int intDisplayIndex, bool blVisible)
        {
            // Overload for callers that already know the column ID; the arguments go into
            // CListViewColumnStatus unchanged.
            list.Add(new CListViewColumnStatus(intID, strName, intWidth, intDisplayIndex, blVisible));
        }

        /// <summary>
        /// カラム情報を追加する（IDはリストの要素数）
        /// </summary>
        private void f_AddPjListColumns(ArrayList list, string strName, int intWidth, int intDisplayIndex, bool blVisible)
        {
            // The ID is the count before the add: the first column gets 0 and the 21st gets 20.
            int intID = list.Count;
            list.Add(new CListViewColumnStatus(intID, strName, intWidth, intDisplayIndex, blVisible));
        }

        /// <summary>
        /// 入力端子情報をロードする
        /// </summary>
        /// <param name="blnRefLanguage">現在の言語を使うならtrue、英語ならfalse</param>
        /// <returns>成功すればtrue</returns>
        public bool LoadProfile(bool blnRefLanguage)
        {
            // Builds a fresh profile list in the current language or in English, then decides
            // whether to keep it.
            bool retVal = true;
            PJData.CProfileList profiles;
            if (blnRefLanguage)
            {
                profiles = new PJData.CProfileList(m_LanguageCode.CurrentLanguageCode);
            }
            else
            {
                profiles = new PJData.CProfileList(CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH);
            }
            // On the first load the result is kept even if it reports an error, so m_Profiles is
            // never null once the constructor has run.
            if (m_Profiles == null)
            {
                m_Profiles = profiles;
            }
            else if (!profiles.IsError)
            {
                // Later loads replace the current profiles only when the new load succeeded; a
                // failed reload keeps the old list in use.
                m_Profiles = profiles;
            }
            else
            {
                // The message uses the mail setting's resource accessor and title, so
                // m_MailSetting must be non-null when a reload fails.
                MessageBox.Show(m_MailSetting.m_Resources.GetString("MsgProfileError"), m_MailSetting.MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                retVal = false;
            }
            // Returns false only when a reload failed and the old profiles were kept.
            return retVal;
        }

        /// <summary>
        /// マルチ：入力Ｔｅｒｍｉｎａｌ作成
        /// </summary>
        public void f_InitMultiInputTerminalList()
        {
            // Created lazily and cleared every time, so LoadResource can rebuild the names in a
            // new language without leaving duplicates.
            if (m_itMultiInputTerminalList == null)
            {
                m_itMultiInputTerminalList = new CInputTerminalList();
            }

            m_itMultiInputTerminalList.Clear();

            // Each entry pairs a terminal code with a localized name; the list keeps the order of
            // these Add calls, not numeric order, so the HDMI3 and HDMI4 codes follow HDMI2 even
            // though they are larger than the video codes added after them.
            string strTerm = m_Resources.GetString("MainMultiSignalSelectVGA");
            m_itMultiInputTerminalList.Add(0x01, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectRGBHV");
            m_itMultiInputTerminalList.Add(0x02, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDVI");
            m_itMultiInputTerminalList.Add(0x03, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDVI2");
            m_itMultiInputTerminalList.Add(0x04, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectHDMI");
            m_itMultiInputTerminalList.Add(0x11, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectHDMI2");
            m_itMultiInputTerminalList.Add(0x12, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectHDMI3");
            m_itMultiInputTerminalList.Add(0x82, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectHDMI4");
            m_itMultiInputTerminalList.Add(0x83, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectVideo1PD");
            m_itMultiInputTerminalList.Add(0x05, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectVideo2PD");
            m_itMultiInputTerminalList.Add(0x06, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectSVideoPD");
            m_itMultiInputTerminalList.Add(0x07, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDVDHD1_YPbPr");
            m_itMultiInputTerminalList.Add(0x0C, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDVDHD2_YPbPr2");
            m_itMultiInputTerminalList.Add(0x0E, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectOption");
            m_itMultiInputTerminalList.Add(0x0D, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDisplayPort");
            m_itMultiInputTerminalList.Add(0x0F, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDisplayPort2");
            m_itMultiInputTerminalList.Add(0x10, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectDisplayPort3");
            m_itMultiInputTerminalList.Add(0x80, strTerm, true);

            strTerm = m_Resources.GetString("MainMultiSignalSelectPRESET1");
            m_itMultiInputTerminalList.Add(0x84, strTerm, true);

            // This entry uses the two-argument Add overload, unlike every other entry in this
            // list.
            m_itMultiInputTerminalList.Add(0x85, m_Resources.GetString("MainMultiSignalSelectPRESET2"));

            strTerm = m_Resources.GetString("MainMultiSignalSelectPRESET3");
            m_itMultiInputTerminalList.Add(0x86, strTerm, true);
        }
        #endregion

        #region SortedList用ファンクション
        /// <summary>
        /// プロジェクタを追加する
        /// </summary>
        /// <param name="strSettingName">設定名、nullなら自動生成</param>
        /// <param name="dtType">デバイス種別</param>
        /// <param name="ltLanType">LANの種別</param>
        /// <param name="strConnectName">LAN:アドレス, COM:ポート名</param>
        /// <param name="strConnectNum">LAN:ポート番号</param>
        /// <param name="blnEnabled">有効ならtrue</param>
        /// <param name="strComment">コメント</param>
        /// <param name="intMonitorID">モニターID：MIN=0、MAX=254</param>
        /// <returns>追加したスレッドのデータ</returns>
        public PJData.CProjectorDataThread AddProjector(string strSettingName, DeviceType dtType, PJData.CProjectorData.TYPE_LAN ltLanType, string strConnectName, string strConnectNum, bool blnEnabled, string strComment, int intMonitorID)
        {
            // Takes the lowest free ID from m_usedDataID and returns null when all 2256 are in
            // use, before anything is created.
            PJData.CProjectorDataThread retVal;
            int intIndex = f_GetUnusedID(m_colPjDatas);
            if (intIndex < 0) return null;

            // Creates the worker object, stores it under the ID and marks the ID used, all under
            // the list mutex.
            retVal = f_AddProjectorThread(intIndex);
            // Recorded even before the null check below; f_AddProjectorThread always returns an
            // object, so the ID here always names a real entry.
            m_intPjListLastAddItemID = intIndex;

            if (retVal != null)
            {
                // A null setting name asks for a generated one.
                if (null != strSettingName) retVal.SettingName = strSettingName;
                else
                {
                    // The new entry is already inside m_colPjDatas, so its name is cleared first;
                    // an empty name is not longer than the base, so GetUniqueSettingName skips it
                    // when it collects the numbers in use.
                    retVal.SettingName = "";
                    // Yields the base plus the smallest free number, for example Setting2 when
                    // Setting1 and Setting3 exist.
                    retVal.SettingName = GetUniqueSettingName(ref m_colPjDatas, "Setting");
                }
                // PreSection marks a placeholder section name. On the next save SetPjList assigns
                // a free three-digit "Setting NNN" section and clears the flag; for ID 12 the
                // placeholder is "Setting 12", not the three-digit form.
                retVal.PreSection = true;
                retVal.SectionName = "Setting " + intIndex;
                retVal.ConnectType = dtType;
                retVal.LanType = ltLanType;
                retVal.ConnectName = strConnectName;
                retVal.ConnectNumber = strConnectNum;
                retVal.CheckEnabled = blnEnabled;
                retVal.Comment = strComment;
                // Stored as given; the documented range 0 to 254 is not checked here.
                retVal.MonitorID = intMonitorID;
            }
            // Null only when no free ID existed.
            return retVal;
        }

        /// <summary>
        /// 使用されていないIDを取得
        /// </summary>
        /// <returns>未使用ID 失敗なら-1</returns>
        public int f_GetUnusedID()
        {
            // Public entry point; the scan always reads m_usedDataID.
            return f_GetUnusedID(m_colPjDatas);
        }

        /// <summary>
        /// 使用されていないIDを取得
        /// </summary>
        /// <param name="syncDst">対象のリスト</param>
        /// <returns>未使用ID 失敗なら-1</returns>
        private int f_GetUnusedID(SortedList syncDst)
        {
            // Starts at 1, so ID 0 is never handed out. With IDs 1, 2 and 4 in use the result is
            // 3; with every slot 1 to 2256 used it is -1.
            for (int i = 1, iE = m_usedDataID.Length; i < iE; i++)
            {
                if (m_usedDataID[i] == false) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// 未使用の設定名を作成する
        /// </summary>
        /// <param name="baseName">基本名</param>
        /// <returns>作成された名前</returns>
        private string GetUniqueSettingName(string baseName)
        {
            // Generates a unique name against the live list.
            return GetUniqueSettingName(ref m_colPjDatas, baseName);
        }

        /// <summary>
        /// 指定リスト内で未使用の設定名を作成する
        /// </summary>
        /// <param name="colDatas">対象のリスト</param>
        /// <param name="baseName">基本名</param>
        /// <returns>作成された名前、作成できなければnull</returns>
        private string GetUniqueSettingName(ref SortedList colDatas, string baseName)
        {
            // One flag per possible suffix 0 to 2256; only suffixes in that range are recorded.
            bool[] usedNum = new bool[MAX_PROJECTORIDNUM + 1];
            int baseLen = baseName.Length;
            int num;

            for (int i = 0; i < colDatas.Count; i++)
            {
                string name = ((PJData.CProjectorData)colDatas.GetByIndex(i)).SettingName;
                // Only names longer than the base can carry a numeric suffix; shorter or equal
                // names are ignored.
                if (name.Length > baseLen)
                {
                    string numStr = name.Substring(baseLen);
                    try
                    {
                        // Parse failures just skip the name, so suffixes like "A" or an empty
                        // remainder never mark a number.
                        num = Int32.Parse(numStr);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // The round-trip check rejects forms such as "03" or "+3", which Int32.Parse
                    // accepts but which do not print back identically, and the prefix must match
                    // the base exactly. Setting03 therefore does not block Setting3.
                    if (num >= 0 && num <= MAX_PROJECTORIDNUM && num.ToString() == numStr && baseName == name.Substring(0, baseLen))
                    {
                        usedNum[num] = true;
                    }
                }
            }
            // Numbering starts at 1, so a free suffix 0 is never produced.
            for (int i = 1; i <= MAX_PROJECTORIDNUM; i++)
            {
                if (!usedNum[i]) return baseName + i.ToString();
            }
            // Null when every suffix 1 to 2256 is taken.
            return null;
        }

        /// <summary>
        /// 【非】マルチ(IPアドレス、ホスト、コム)
        /// IPAddress,Host 名,COM ポート名から PJDATA を参照する
        /// </summary>
        /// <param name="strName">IP,Host名,ComPort名</param>
        /// <returns>該当するＰＪデータ、該当なしならnull</returns>
        public PJData.CProjectorData GetProjectorDataByConnectName(string strName)
        {
            // The mutex is named, so every instance opening MUTEXKEYWORD_PJLISTACCESS, in this
            // process or another, waits on the same lock.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    // Returns the first entry whose connect name is exactly equal; the return
                    // inside try still releases the mutex through finally.
                    foreach (PJData.CProjectorData data in m_colPjDatas.Values)
                    {
                        if (data.ConnectName == strName) { return data; }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            // Null when nothing matched.
            return null;
        }

        /// <summary>
        /// プロジェクタデータ一時用コレクションへ追加
        /// </summary>
        /// <param name="intID">追加箇所</param>
        /// <param name="data">追加データ</param>
        /// <returns>正常終了なら0異常が発生したら-1</returns>
        public int f_AddProjectorTemp(int intID, PJData.CProjectorData data)
        {
            // SortedList.Add throws when the key already exists, which maps to -1 before the ID is
            // marked used.
            try
            {
                m_colTempPjDatas.Add(intID, data);
            }
            catch ( Exception )
            {
                return -1;
            }
            // Marked only after a successful add, so the temp used-ID array matches the temp list.
            m_usedDataIDTemp[intID] = true;
            return 0;
        }

        /// <summary>
        /// 【非】マルチ(IPアドレス、ホスト、コム)
        /// 使用されていない、箇所のIDを取得（テンポラリ）
        /// </summary>
        /// <returns>未使用ID 失敗なら-1</returns>
        public int f_GetUnusedIDTemp()
        {
            // Same first-free scan as f_GetUnusedID, but over the temporary ID array; index 0 is
            // never returned.
            for (int i = 1, iE = m_usedDataIDTemp.Length; i < iE; i++) {
                if (m_usedDataIDTemp[i] == false) { return i; }
            }
            return -1;
        }

        /// <summary>
        /// 【非】マルチ(IPアドレス、ホスト、コム)
        /// 未使用の名前を作成する
        /// </summary>
        /// <param name="baseName">基本名</param>
        /// <returns>作成された名前</returns>
        public string GetUniqueSettingNameFromTemp(string baseName)
        {
            // Unique-name generation against the temporary list instead of the live one.
            return GetUniqueSettingName(ref m_colTempPjDatas, baseName);
        }

        /// <summary>
        /// プロジェクターデータ取得
        /// </summary>
        /// <param name="intKey">取得するプロジェクタデータのKEY（ID）</param>
        /// <returns>プロジェクタデータ</returns>
        public PJData.CProjectorData GetProjectorDataTemp(int intKey)
        {
            // A missing key returns null instead of letting GetByIndex throw.
            int i = m_colTempPjDatas.IndexOfKey(intKey);
            if (i < 0) return null;
            return (PJData.CProjectorData)m_colTempPjDatas.GetByIndex(i);
        }

        /// <summary>
        /// 【非】マルチ(IPアドレス、ホスト、コム)
        /// IPAddress,Host 名,COM ポート名から CProjectorData を参照する
        /// </summary>
        /// <param name="strName">IP,Host名,ComPort名</param>
        /// <returns>該当する データ</returns>
        public PJData.CProjectorData GetProjectorDataByConnectNameTemp(string strName)
        {
            // Reads the temporary list without the mutex, unlike the live-list lookups, and
            // returns the first exact connect-name match.
            foreach (PJData.CProjectorData data in m_colTempPjDatas.Values)
            {
                if (data.ConnectName == strName) { return data; }
            }
            return null;
        }

        /// <summary>
        /// プロジェクタ一時用データコレクションの初期化
        /// </summary>
        public void f_InitProjectorDataTemp()
        {
            //削除フラグ初期化
            Array.Clear(m_deletedDataID, 0, m_deletedDataID.Length);
            //プロジェクタコレクションをクリア
            m_colTempPjDatas.Clear();
            //使用済みIDをクリア
            Array.Clear(m_usedDataIDTemp, 0, m_usedDataIDTemp.Length);
        }

        /// <summary>
        /// プロジェクターを削除
        /// </summary>
        /// <param name="intKey">削除するキー</param>
        public void DeleteProjectorTemp(int intKey)
        {
            // The key must exist in the temporary list; DeleteProjector also flags it deleted for
            // the next save.
            DeleteProjector(ref m_colTempPjDatas, intKey);
        }

        /// <summary>
        /// プロジェクタをすべて削除する
        /// </summary>
        /// <returns>常に0</returns>
        public int DeleteAllProjectors()
        {
            // The keys are copied into a new list because DeleteModifyProjectors removes entries
            // from m_colPjDatas while it walks the targets.
            ArrayList aryIDList = new ArrayList(m_colPjDatas.Keys);
            ArrayList aryReconnectList = new ArrayList();
            // With no modify flags every listed projector takes the delete branch; the reconnect
            // list is created only to satisfy the ref parameter.
            return DeleteModifyProjectors(aryIDList, null, null, ref aryReconnectList);
        }

        /// <summary>
        /// 指定のプロジェクタを削除または変更する
        /// </summary>
        /// <param name="targetList">対象プロジェクタIDのリスト</param>
        /// <param name="aryModifyProjectorsID">変更するプロジェクタIDならtrue</param>
        /// <param name="aryNewDatas">変更後のデータ</param>
        /// <param name="aryReconnectList">再接続が必要なプロジェクタの格納先</param>
        /// <returns>常に0</returns>
        public int DeleteModifyProjectors(ArrayList targetList, bool[] aryModifyProjectorsID, SortedList aryNewDatas, ref ArrayList aryReconnectList)
        {
            // Walks the target IDs under the list mutex. Each ID either updates its live entry
            // from aryNewDatas or deletes that entry and frees its ID; IDs not present are
            // skipped.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    foreach (int key in targetList)
                    {
                        // Targets already gone from the live list are ignored, so duplicate or
                        // stale IDs do nothing.
                        int intIndex = m_colPjDatas.IndexOfKey(key);
                        if (intIndex < 0) continue;

                        PJData.CProjectorDataThread data = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(intIndex);
                        // An ID outside the flag array, or a null array, counts as not modified
                        // and is deleted.
                        if (aryModifyProjectorsID != null && aryModifyProjectorsID.Length > key && aryModifyProjectorsID[key])
                        {
                            // 変更
                            int intNewIndex = aryNewDatas.IndexOfKey(key);
                            // A flagged ID with no replacement data is left untouched.
                            if (intNewIndex >= 0)
                            {
                                PJData.CProjectorData newData = (PJData.CProjectorData)aryNewDatas.GetByIndex(intNewIndex);
                                // When the connection destination changed, the worker is reset
                                // with the new data, and enabled entries are queued so the caller
                                // can reconnect them.
                                if (!data.f_IsConnectDestinationCompare(newData))
                                {
                                    // 接続先が変わったので再接続
                                    data.ConnectionReset(newData);
                                    if (aryReconnectList != null && data.CheckEnabled)
                                    {
                                        aryReconnectList.Add(data);
                                    }
                                }
                                else
                                {
                                    // Same destination: only comment, setting name and monitor ID
                                    // are copied, then the list view item is refreshed; connection
                                    // fields stay as they are.
                                    data.Comment = newData.Comment;
                                    data.SettingName = newData.SettingName;
                                    data.MonitorID = newData.MonitorID;
                                    data.UpdateViewItem();
                                }
                                // The consumed entry is removed from aryNewDatas, so after the
                                // call the caller's list holds only entries no existing ID used.
                                aryNewDatas.RemoveAt(intNewIndex);
                            }
                        }
                        else
                        {
                            // 削除
                            data.Delete();
                            ((IDisposable)data).Dispose();
                            // The deleted flag lets the next save drop the "Setting NNN" section;
                            // the entry is then removed and its ID freed for f_GetUnusedID.
                            m_deletedDataID[key] = true;
                            m_colPjDatas.RemoveAt(intIndex);
                            m_usedDataID[key] = false;
                            // Debug output only; it is active only in debug builds.
                            System.Diagnostics.Debug.Print("■ Delete : {0}", key);
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            // Always 0; callers learn nothing from the return value.
            return 0;
        }

        #endregion // SortedList用ファンクション

        #region ファイル入出力
        /// <summary>
        /// 指定されたユーザーリストファイルが正しいかどうか
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <returns>正しければ0, 読み込めなければ-1, 正しいファイル形式でなければ-2</returns>
        public int CheckUserList(string path)
        {
            // Opens the file in a separate reader, so the current m_UserList contents are not
            // replaced by the check.
            IniFile.CIniFileAccess ini = null;
            string strMagicCode = null;
            try
            {
                ini = new IniFile.CIniFileAccess();
                ini.ReadIniFile(path);
            }
            catch (Exception )
            {
                // A read failure gives -1, after SetHeaderData has stamped the header into the
                // shared m_UserList.
                SetHeaderData();
                return -1;
            }
            ini.GetIniString("Header Info", "MagicCode", "", ref strMagicCode);
            // The comparison ignores case; a missing key leaves the empty default or null, which
            // never matches, so the result is -2.
            if (String.Compare(strMagicCode, USERLIST_MAGIC_CODE, true) != 0)
            {
                // Same null-argument call form DeletedPjSettings uses on m_UserList, here applied
                // to the temporary reader, followed by the header stamp on the shared list.
                ini.SetIniString(null, null, null, false);
                SetHeaderData();
                return -2;
            }
            // 0 only when the magic code matched.
            return 0;
        }

        /// <summary>
        /// ユーザーリストを初期化する
        /// </summary>
        public void f_ClearUserList()
        {
            // Projectors go first because their deletion reads m_colPjDatas; group IDs, the group
            // list and the INI image are then reset in that order.
            f_DeleteAllProjectors();
            InitGroupIDUsedList();
            if (m_ProjectorGroups != null)
            {
                // A new list replaces the old one.
                if (m_ProjectorGroups is System.IDisposable) ((System.IDisposable)m_ProjectorGroups).Dispose();
                m_ProjectorGroups = new ArrayList();
            }
            if (m_UserList != null)
            {
                if (m_UserList is System.IDisposable) ((System.IDisposable)m_UserList).Dispose();
                // A fresh INI object replaces the old one, so no section from the previous file
                // survives.
                m_UserList = new CIniFileAccess();
            }
        }

        /// <summary>
        /// ユーザーリストファイルのデータを削除する
        /// </summary>
        public void f_DeleteUserListFileData()
        {
            // Drops only the INI image; projectors and groups in memory are kept.
            if (m_UserList != null)
            {
                if (m_UserList is System.IDisposable) ((System.IDisposable)m_UserList).Dispose();
                m_UserList = new CIniFileAccess();
            }
        }

        /// <summary>
        /// グループをすべて削除する
        /// </summary>
        public void f_DeleteAllGroups()
        {
            // Resets all 256 ID slots to unused before replacing the group list, so new groups
            // start from ID 1 again.
            InitGroupIDUsedList();
            if (m_ProjectorGroups != null)
            {
                if (m_ProjectorGroups is System.IDisposable) ((System.IDisposable)m_ProjectorGroups).Dispose();
                m_ProjectorGroups = new ArrayList();
            }
        }

        /// <summary>
        /// プロジェクタをすべて削除する
        /// </summary>
        public void f_DeleteAllProjectors()
        {
            //削除プロジェクターＩＤ
            ArrayList aryIDList = new ArrayList(m_colPjDatas.Keys);

            // The reconnect list is never used afterwards; every live projector is deleted.
            ArrayList aryReconnectList = new ArrayList();
            DeleteModifyProjectors(aryIDList, null, null, ref aryReconnectList);

            if (m_arrCopyProjectors != null)
            {
                // The copy buffer is emptied because its IDs may refer to deleted projectors.
                if (m_arrCopyProjectors is System.IDisposable) ((System.IDisposable)m_arrCopyProjectors).Dispose();
                m_arrCopyProjectors = new ArrayList();
            }
            if (m_deletedDataID != null)
            {
                // Deleted flags are cleared after the deletion loop set them, so a following save
                // does not remove sections because of this reset.
                Array.Clear(m_deletedDataID, 0, m_deletedDataID.Length);
            }
        }

        /// <summary>
        /// ユーザーリストをロードする
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <returns>ファイルが存在しなければ-1, 正しいファイル形式でなければ-2, 成功すれば0</returns>
        public int LoadUserList(string path)
        {
            // Refuses unreadable (-1) or foreign (-2) files before touching current state, so a
            // failed load keeps everything as it was.
            int retVal = CheckUserList(path);
            if (retVal < 0) return retVal;
            // Only after the check passed is the existing data cleared and the file read into
            // m_UserList.
            f_ClearUserList();
            retVal = LoadUserList(path, ref m_colPjDatas, true);
            // The used-ID array is rebuilt from the keys now present, so IDs match the file's
            // section numbers.
            for (int i = m_usedDataID.Length - 1; i >= 0; i--) m_usedDataID[i] = false;
            foreach (int key in m_colPjDatas.Keys) { m_usedDataID[key] = true; }

            return retVal;
        }

        /// <summary>
        /// ユーザーリストをロードする(共通ファンクション)
        /// </summary>
        /// <returns>ファイルが存在しなければ-1, 正しいファイル形式でなければ-2, 成功すれば0</returns>
        public int LoadUserList()
        {
            // Loads from the default location into the live list and rebuilds the used-ID flags
            // the same way as the path overload. Unlike that overload, no check or clear runs
            // first.
            int retVal = LoadUserList(null, ref m_colPjDatas, true);
            int i;
            for (i = m_usedDataID.Length - 1; i >= 0; i--)
            {
                m_usedDataID[i] = false;
            }
            foreach (Int32 key in m_colPjDatas.Keys)
            {
                m_usedDataID[key] = true;
            }
            return retVal;
        }

        /// <summary>
        /// ユーザーリストをロードする(共通ファンクション)
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <param name="listDst">格納先のリスト</param>
        /// <param name="blDstThread">格納先がスレッドならtrue, データならfalse</param>
        /// <returns>ファイルが存在しなければ-1, 正しいファイル形式でなければ-2, 成功すれば0</returns>
        public int LoadUserList(string path, ref SortedList listDst, bool blDstThread)
        {
            // A null path means the default user list under the application-data folder, the same
            // path GetDefaultUserListPath builds.
            if (path == null)
            {
                String tmp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                tmp += @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
                path = tmp + USERLIST_NAME;
            }
            // Negative results stop here, leaving listDst as it was.
            int retVal = ReadUserListFile(path);
            if (retVal < 0) return retVal;
            // Groups and projectors are created from the INI image read just above.
            UpdatePjListByUserList(ref listDst, blDstThread);
            return 0;
        }

        /// <summary>
        /// ユーザーリストを同期する
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <param name="syncSrc">同期元</param>
        /// <param name="syncDst">同期先</param>
        /// <param name="blDstThread">同期先がスレッドならtrue, データならfalse</param>
        /// <param name="deleteID">削除されたプロジェクタID</param>
        /// <returns>正しいファイル形式でなければ-2, 書き込みエラー-3, 成功すれば0</returns>
        public int SyncUserList(string path, ref SortedList syncSrc, ref SortedList syncDst, bool blDstThread, bool[] deleteID)
        {
            // Same default-path rule as LoadUserList.
            if (path == null)
            {
                String tmp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                tmp += @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
                path = tmp + USERLIST_NAME;
            }
            int retVal = ReadUserListFile(path);
            // Only -2 (wrong header) aborts. A missing file (-1) continues, because
            // ReadUserListFile has already stamped a header, so a new file can be written.
            if (retVal < -1) return retVal;
            if (deleteID != null)
            {
                // Sections of deleted projectors are removed before the current entries are
                // written.
                DeletedPjSettings(deleteID);
            }
            // Writes syncSrc into the INI image, assigning real section names to new entries.
            SetPjList(ref syncSrc);
            // The no-argument write stores the image at the path it was read from; -3 is returned
            // on failure.
            retVal = WriteUserList();
            if (retVal < 0) return retVal;
            // Every live projector is disposed and freed, then the list is rebuilt from the file
            // just written, so syncDst ends up matching it.
            DeleteAllProjectors();
            UpdatePjListByUserList(ref syncDst, blDstThread);
            return 0;
        }

        /// <summary>
        /// ユーザーリストを一時データへロードする
        /// </summary>
        /// <returns>ファイルが存在しなければ-1, 正しいファイル形式でなければ-2, 成功すれば0</returns>
        public int LoadTempUserList()
        {
            // Same as LoadUserList() but into the temporary list with plain data objects, and the
            // temporary used-ID flags are rebuilt from its keys.
            int retVal = LoadUserList(null, ref m_colTempPjDatas, false);
            int i;
            for (i = m_usedDataIDTemp.Length - 1; i >= 0; i--)
            {
                m_usedDataIDTemp[i] = false;
            }
            foreach (Int32 key in m_colTempPjDatas.Keys)
            {
                m_usedDataIDTemp[key] = true;
            }
            return retVal;
        }

        /// <summary>
        /// ユーザーリストを保存する
        /// </summary>
        /// <returns>成功すれば0, 正しいファイル形式でなければ-2, 書き込みエラー-3</returns>
        public int SaveUserList()
        {
            // Saves the live list to the default file and drops sections flagged in
            // m_deletedDataID.
            return SaveUserList(null, ref m_colPjDatas, m_deletedDataID);
        }

        /// <summary>
        /// ユーザーリストを保存する(共通ファンクション)
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <param name="listSrc">保存するプロジェクタ情報</param>
        /// <param name="deleteID">削除されたプロジェクタID</param>
        /// <returns>成功すれば0, 正しいファイル形式でなければ-2, 書き込みエラー-3</returns>
        public int SaveUserList(string path, ref SortedList listSrc, bool[] deleteID)
        {
            // Default-path rule as in the other file methods.
            if (path == null)
            {
                String tmp = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                tmp += @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
                path = tmp + USERLIST_NAME;
            }
            if (deleteID != null)
            {
                // Removes sections of deleted projectors first, so a freed section number can be
                // assigned again by SetPjList.
                DeletedPjSettings(deleteID);
            }
            SetPjList(ref listSrc);
            // SetPjList runs first because it gives new entries their real SectionName, which
            // SetGroupList then uses as the section for GroupList and PositionList.
            SetGroupList(ref listSrc);
            // The target file is probed separately: -2 (file exists with a foreign header) blocks
            // the write, while -1 (unreadable, for example not yet created) still writes.
            int retVal = f_IsUserList(path);
            if (retVal != -2)
            {
                retVal = WriteUserList(path);
            }
            // 0 on success, -2 for a foreign file, -3 for a write failure.
            return retVal;
        }

        /// <summary>
        /// 一時データのユーザーリストを保存する
        /// </summary>
        public int SaveTempUserList()
        {
            // Saves the temporary list to the default file; deleted flags are shared with the live
            // list.
            return SaveUserList(null, ref m_colTempPjDatas, m_deletedDataID);
        }

        /// <summary>
        /// ユーザーリストファイルのデフォルトパスを取得する
        /// </summary>
        public static string GetDefaultUserListPath()
        {
            // The application-data folder plus the fixed subfolder, then USERLIST_NAME, whose
            // leading backslash supplies the separator.
            string retVal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            retVal += @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
            return retVal + USERLIST_NAME;
        }

        /// <summary>
        /// 指定されたユーザーリストファイルを読み込む
        /// </summary>
        /// <param name="path">ユーザーリストファイルのパス</param>
        /// <returns>ファイルが存在しなければ-1, 正しいファイル形式でなければ-2, 成功すれば0</returns>
        private int ReadUserListFile(string path)
        {
            // Loads into the shared m_UserList, so whatever it held before is what the read leaves
            // behind.
            string strMagicCode = null;
            try
            {
                // Any exception while reading, such as a missing file, maps to -1 after the header
                // is stamped, so a later write still produces a valid header.
                m_UserList.ReadIniFile(path);
            }
            catch (Exception )
            {
                SetHeaderData();
                return -1;
            }
            m_UserList.GetIniString("Header Info", "MagicCode", "", ref strMagicCode);
            // Case-insensitive magic-code check, as in CheckUserList.
            if (String.Compare(strMagicCode, USERLIST_MAGIC_CODE, true) != 0)
            {
                // On a header mismatch the image is given the null-argument call and the header is
                // stamped, then -2 tells callers the file is foreign.
                m_UserList.SetIniString(null, null, null, false);
                SetHeaderData();
                return -2;
            }
            // On success the header is written again, so RevCode always holds
            // USERLIST_REVISION_CODE before the next write.
            SetHeaderData();
            return 0;
        }

        /// <summary>
        /// ユーザーリストファイルから削除されたプロジェクタ設定があれば、セクションを削除する
        /// </summary>
        /// <param name="deletedPj">削除されたプロジェクタのリスト</param>
        private void DeletedPjSettings(bool[] deletedPj)
        {
            // Loops over the length of the passed array but reads the flags from m_deletedDataID,
            // so both must span the same ID range.
            int pjCnt = deletedPj.Length;
            for (int i = 0; i < pjCnt; i++)
            {
                if (m_deletedDataID[i])
                {
                    // IDs use three-digit padding to match the section names: ID 7 gives "Setting
                    // 007" and ID 1234 gives "Setting 1234".
                    string topName = "Setting " + String.Format("{0:D3}", i);
                    m_UserList.SetIniString(topName, null, null, false);
                }
            }
        }

        /// <summary>
        /// ユーザーリストを作成する
        /// </summary>
        /// <param name="syncSrc">プロジェクタ情報</param>
        private void SetPjList(ref SortedList syncSrc)
        {
            // Writes every entry of syncSrc into m_UserList. Entries still carrying a placeholder
            // name first get a free "Setting NNN" section, then all fields go under that section.
            string path = null;
            PJData.CProjectorData data;
            bool[] bUsedId = null;

            int  pjCnt = syncSrc.Count;
            for (int i = 0; i < pjCnt; i++)
            {
                data = (PJData.CProjectorData)syncSrc.GetByIndex(i);
                // Only placeholder entries need a section number; the others keep the section they
                // were loaded or saved with.
                if ( true == data.PreSection)
                {
                    // The free-section table is built once, on the first placeholder entry, and
                    // then updated as numbers are taken.
                    if (null==bUsedId)
                    {
                        bool[] bNowId = null;
                        bool[] bOldId = null;

                       //現在のセッションで使われているIDを取得（リスト側）
                       GetSectionIDUsedList("Setting ", ref bNowId, MAX_PROJECTORIDNUM);
                       // 前回のセッションで使われたIDを取得
                       GetSectionIDUsedListByPJData(ref bOldId, MAX_PROJECTORIDNUM, syncSrc);
                       //一時格納パレットの初期化
                       bUsedId = new bool[MAX_PROJECTORIDNUM+1];

                       //現在使っているIDを加味
                       for(int idx=0; idx<=MAX_PROJECTORIDNUM;idx++)
                       {
                           // A number counts as taken when either the INI image already has that
                           // section or an entry in syncSrc holds it, so a new entry never
                           // overwrites a section that belongs to another entry.
                           if(bNowId[idx]||bOldId[idx])
                               bUsedId[idx] = true;
                       }
                   }
                    //未使用IDから空きを見つける
                    for (int iPos = 1; iPos <= MAX_PROJECTORIDNUM; iPos++)
                    {
                        // Takes the lowest free number from 1 upward.
                        if (bUsedId[iPos] == false)  // 空きを見つけたら
                        {
                            // Number 5 becomes "Setting 005", the form GetSectionIDUsedList reads
                            // back.
                            path = String.Format("Setting {0:D3}", iPos);
                            data.SectionName = path;  //セクション名を登録
                            data.PreSection = false;
                            // Reserved at once so the next placeholder entry gets a different
                            // section.
                            bUsedId[iPos]=true;
                            break;
                        }
                   }
                }
                else
                {
                   // Entries that already have a section keep writing to it.
                   path = data.SectionName;
                }
                // Keys are written as plain strings; UpdatePjListByUserList reads the same key
                // names back.
                m_UserList.SetIniString(path, "SettingName", data.SettingName);
                m_UserList.SetIniString(path, "Comment", data.Comment);
                if (data.ConnectType == DeviceType.LAN_DEV)
                {
                    m_UserList.SetIniString(path, "DeviceType", "LAN");
                    // The LAN type decides both the LanType value and the key that holds the
                    // address. NETWORK and RANGE both store theirs under "Network", which is why
                    // only LanType tells them apart when reading.
                    switch (data.LanType)
                    {
                        case (PJData.CProjectorData.TYPE_LAN.HOST):
                            m_UserList.SetIniString(path, "LanType", "HOST");
                            m_UserList.SetIniString(path, "HostName", data.ConnectName);
                            break;
                        case (PJData.CProjectorData.TYPE_LAN.IP):
                            m_UserList.SetIniString(path, "LanType", "IP");
                            m_UserList.SetIniString(path, "IPAddress", data.ConnectName);
                            break;
                        case (PJData.CProjectorData.TYPE_LAN.NETWORK):
                            m_UserList.SetIniString(path, "LanType", "Network");
                            m_UserList.SetIniString(path, "Network", data.ConnectName);
                            break;
                        case (PJData.CProjectorData.TYPE_LAN.RANGE):
                            m_UserList.SetIniString(path, "LanType", "RANGE");
                            m_UserList.SetIniString(path, "Network", data.ConnectName);
                            break;
                    }
                    // The LAN port string is stored only for LAN entries.
                    m_UserList.SetIniString(path, "LanPort", data.ConnectNumber);
                }
                else
                {
                    // Any device type other than LAN is written as Serial with its port name under
                    // CommPort.
                    m_UserList.SetIniString(path, "DeviceType", "Serial");
                    m_UserList.SetIniString(path, "CommPort", data.ConnectName);
                }
                // Prefers the name last reported by the device and falls back to the stored local
                // name, so a value loaded from the file survives when the device never answered.
                if (data.ProjectorName != null)
                {
                    m_UserList.SetIniString(path, "LastPjName", data.ProjectorName);
                }
                else
                {
                    m_UserList.SetIniString(path, "LastPjName", data.LocalProjectorName);
                }
                // Stored as the literal strings True or False; loading compares case-insensitively
                // against True.
                if (data.CheckEnabled)
                {
                    m_UserList.SetIniString(path, "Enabled", "True");
                }
                else
                {
                    m_UserList.SetIniString(path, "Enabled", "False");
                }
                // Written in decimal; loading falls back to MONITOR_ID_DEF when the key is missing
                // or unreadable.
                m_UserList.SetIniString(path, "MonitorID", data.MonitorID.ToString());
            }
        }

        /// <summary>
        /// ユーザーリストからプロジェクタ情報とグループを作成する（SetPjList/SetGroupListの逆）
        /// </summary>
        /// <param name="listDst">格納先（スレッドならm_colPjDatas）</param>
        /// <param name="blDstThread">格納先がスレッドならtrue, データならfalse</param>
        private void UpdatePjListByUserList(ref SortedList listDst, bool blDstThread)
        {
            // Inverse of SetPjList and SetGroupList: rebuilds groups from [Group] and projectors
            // from the "Setting NNN" sections of m_UserList.
            const string strSecGroup = "Group";
            string strValue = null;
            string path;

            // 全モニタの表示方法（保存されていなければ現状のまま）
            m_UserList.GetIniString(strSecGroup, "000ViewStyle", null, ref strValue);
            // A missing key leaves the current all-monitors view unchanged, whatever earlier code
            // set.
            if (strValue != null)
            {
                // Only the exact string Icons selects icon view; any other value gives list view.
                m_viewModeAllMonitors = (strValue == "Icons") ? PD_VIEW.ICON : PD_VIEW.LIST;
                // Layout width and height default to 3 when their keys are absent.
                m_iconLayoutAllMonitors = new Size(m_UserList.GetIniInt(strSecGroup, "000LayoutH", 3),
                                                   m_UserList.GetIniInt(strSecGroup, "000LayoutV", 3));
            }

            // グループ [Group] NNN=フルパス（空は削除済み）
            for (int id = 1; id <= MAX_GROUPNUM; id++)
            {
                // Group keys are the ID padded to three digits: group 5 is read from key "005".
                path = String.Format("{0:D3}", id);
                m_UserList.GetIniString(strSecGroup, path, "", ref strValue);
                // An empty value marks a deleted or unused ID; IDs already present in
                // m_ProjectorGroups are skipped so a second load does not add duplicates.
                if (strValue == "" || f_GetProjectorGroup(id) != null) continue;
                CProjectorGroup group = AddProjectorGroups(strValue, id);
                // Same Icons/List and default-3 rules as the top level, with the group's key
                // prefix.
                m_UserList.GetIniString(strSecGroup, path + "ViewStyle", "", ref strValue);
                group.ViewMode = (strValue == "Icons") ? PD_VIEW.ICON : PD_VIEW.LIST;
                group.IconLayout = new Size(m_UserList.GetIniInt(strSecGroup, path + "LayoutH", 3),
                                            m_UserList.GetIniInt(strSecGroup, path + "LayoutV", 3));
            }

            // プロジェクタ [Setting NNN]、IDはセクション番号
            bool[] bUsedId = null;
            // Projector IDs are the section numbers present in the file, so the file's numbering
            // becomes the in-memory key.
            GetSectionIDUsedList("Setting ", ref bUsedId, MAX_PROJECTORIDNUM);
            for (int id = 1; id <= MAX_PROJECTORIDNUM; id++)
            {
                // Numbers without a matching section are skipped.
                if (!bUsedId[id]) continue;
                path = String.Format("Setting {0:D3}", id);
                PJData.CProjectorData data;
                // The thread branch always adds to m_colPjDatas through f_AddProjectorThread and
                // marks the ID used; only the data branch writes into listDst.
                if (blDstThread)
                {
                    data = f_AddProjectorThread(id);
                }
                else
                {
                    data = new PJData.CProjectorData(id);
                    // The add throws if listDst already holds this ID.
                    listDst.Add(id, data);
                }
                // The entry keeps the section it was read from, so a later save writes back into
                // the same section.
                data.SectionName = path;
                data.PreSection = false;
                m_UserList.GetIniString(path, "SettingName", "", ref strValue);
                data.SettingName = strValue;
                m_UserList.GetIniString(path, "Comment", "", ref strValue);
                data.Comment = strValue;
                m_UserList.GetIniString(path, "DeviceType", "", ref strValue);
                // Anything other than LAN, including a missing key, is treated as a serial
                // connection.
                if (strValue == "LAN")
                {
                    data.ConnectType = DeviceType.LAN_DEV;
                    m_UserList.GetIniString(path, "LanType", "", ref strValue);
                    switch (strValue)
                    {
                        case "HOST":
                            data.LanType = PJData.CProjectorData.TYPE_LAN.HOST;
                            m_UserList.GetIniString(path, "HostName", "", ref strValue);
                            break;
                        case "Network":
                            data.LanType = PJData.CProjectorData.TYPE_LAN.NETWORK;
                            m_UserList.GetIniString(path, "Network", "", ref strValue);
                            break;
                        case "RANGE":
                            data.LanType = PJData.CProjectorData.TYPE_LAN.RANGE;
                            m_UserList.GetIniString(path, "Network", "", ref strValue);
                            break;
                        // Unknown or missing LanType values become IP and read the address from
                        // IPAddress.
                        default:
                            data.LanType = PJData.CProjectorData.TYPE_LAN.IP;
                            m_UserList.GetIniString(path, "IPAddress", "", ref strValue);
                            break;
                    }
                    data.ConnectName = strValue;
                    m_UserList.GetIniString(path, "LanPort", "", ref strValue);
                    data.ConnectNumber = strValue;
                }
                else
                {
                    // Serial entries read only CommPort; LanType and LanPort are not read for
                    // them.
                    data.ConnectType = DeviceType.RS232C_DEV;
                    m_UserList.GetIniString(path, "CommPort", "", ref strValue);
                    data.ConnectName = strValue;
                }
                m_UserList.GetIniString(path, "LastPjName", "", ref strValue);
                data.LocalProjectorName = strValue;
                m_UserList.GetIniString(path, "Enabled", "", ref strValue);
                // True in any letter case enables the entry; anything else disables it.
                data.CheckEnabled = (String.Compare(strValue, "True", true) == 0);
                data.MonitorID = m_UserList.GetIniInt(path, "MonitorID", PJData.CProjectorData.MONITOR_ID_DEF);

                // 所属グループ（ID 0 は空き）と位置
                int[] groupList = new int[10];
                m_UserList.GetIniString(path, "GroupList", "", ref strValue);
                // Parses up to ten comma-separated group IDs into the array, sorted ascending.
                GroupListGet(strValue, ref groupList);
                foreach (int idGroup in groupList)
                {
                    CProjectorGroup group = (idGroup > 0) ? f_GetProjectorGroup(idGroup) : null;
                    // IDs of groups that do not exist and IDs already recorded for this projector
                    // are ignored.
                    if (group == null || data.m_GroupList.ContainsKey(idGroup)) continue;
                    data.m_GroupList.Add(idGroup, group.m_FullPath);
                    // Only worker entries are registered in the group's member table; plain data
                    // entries just record the group path.
                    if (blDstThread) AddRegisteredProjector(id, idGroup);
                }
                // Reset because the group list now matches the file.
                data.m_blGroupListChanged = false;
                m_UserList.GetIniString(path, "PositionList", "", ref strValue);
                // Clears the position list and refills it with (group, position) pairs.
                PositionListGet(strValue, ref data.m_GroupIconPosList);
            }
        }

        /// <summary>
        /// 指定IDのグループを取得する
        /// </summary>
        /// <returns>グループ、なければnull</returns>
        private CProjectorGroup f_GetProjectorGroup(int id)
        {
            // Linear search by ID; deleted groups stay in the list with an empty path and are
            // found too.
            foreach (CProjectorGroup group in m_ProjectorGroups)
            {
                if (group.m_intGroupID == id) return group;
            }
            return null;
        }

        /// <summary>
        /// ユーザーリストファイルを書き込む
        /// </summary>
        /// <param name="path">書き込み先となるファイルのパス</param>
        /// <returns>成功すれば0, 失敗すれば-3</returns>
        private int WriteUserList(string path)
        {
            // Writes the image to the given path; any exception maps to -3.
            try
            {
                m_UserList.WriteIniFile(path);
            }
            catch ( Exception )
            {
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// ユーザーリストファイルを書き込む
        /// </summary>
        /// <returns>成功すれば0, 失敗すれば-3</returns>
        private int WriteUserList()
        {
            // Writes to the path the image was last read from; any exception maps to -3.
            try
            {
                m_UserList.WriteIniFile();
            }
            catch (Exception )
            {
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// ユーザーリストファイルのヘッダーＡＳＣＩＩコードのセットする
        /// </summary>
        private void SetHeaderData()
        {
            // Stamps both header keys into m_UserList; the final false argument is passed through
            // unchanged to the INI helper.
            m_UserList.SetIniString("Header Info", "MagicCode", USERLIST_MAGIC_CODE, false);
            m_UserList.SetIniString("Header Info", "RevCode", USERLIST_REVISION_CODE, false);
        }
        #endregion // ファイル入出力

        #region IniFile依存ファンクション
        /// <summary>
        /// ユーザーリストの、指定のセクション名で使われている番号の一覧を取得する
        /// </summary>
        /// <param name="topName">セクション名先頭の文字</param>
        /// <param name="idList">格納用ビット列</param>
        /// <param name="maxnum">配列の最大数。取得できるIDの最大値</param>
        private void GetSectionIDUsedList(string topName, ref bool[] idList, int maxnum)
        {
            // Marks which numbered sections with the given prefix exist in m_UserList, so callers
            // can tell used section numbers from free ones.
            int idx;
            string strSecKey;
            int setting;
            int topNameLen = topName.Length;

            // A new array sized maxnum+1 is created when none was passed or the passed one is too
            // short.
            if (idList == null)
            {
                idList = new bool[maxnum + 1];
            }
            else if (idList.Length < maxnum)
            {
                idList = new bool[maxnum + 1];
            }

            // The existing contents are cleared before marking.
            for (idx = 0; idx < maxnum; idx++)
            {
                idList[idx] = false;
            }

            int intCnt = m_UserList.SectionList.Count;
            for (int i = 0; i < intCnt; i++)
            {
                // Section names are read by position from the INI object's section list.
                strSecKey = (String)m_UserList.SectionList.GetKey(i);
                try
                {
                    // The part after the prefix is parsed; when the name is not longer than the
                    // prefix, the whole name is parsed instead. Names that fail to parse are
                    // skipped.
                    if (strSecKey.Length > topNameLen)
                    {
                        setting = Int32.Parse(strSecKey.Substring(topNameLen));
                    }
                    else
                    {
                        setting = Int32.Parse(strSecKey);
                    }
                }
                catch (Exception )
                {
                    continue;
                }
                // The number must print back to the exact section name, ignoring case. "Setting
                // 007" gives 7 and matches, "Setting 7" becomes "Setting 007" and is skipped, and
                // "Setting 1234" matches because D3 does not shorten longer numbers.
                if (String.Compare(topName + String.Format("{0:D3}", setting), strSecKey, true) != 0) continue;
                // Numbers outside 1 to maxnum are dropped, so 0 is never marked.
                if (setting <= 0 || setting > maxnum ) continue;

                idList[setting] = true;
            }
        }

        /// <summary>
        /// 指定プロジェクタ情報で使われているセクション番号の一覧を取得する
        /// </summary>
        /// <param name="idList">格納用ビット列</param>
        /// <param name="maxnum">配列の最大数。取得できるIDの最大値</param>
        /// <param name="pjDatas">プロジェクタ情報</param>
        private void GetSectionIDUsedListByPJData(ref bool[] idList, int maxnum, SortedList pjDatas)
        {
            // Marks section numbers held by entries that already own a real section.
            int idx;
            int setting;

            PJData.CProjectorData data;

            if (idList == null)
            {
                idList = new bool[maxnum + 1];
            }
            else if (idList.Length < maxnum)
            {
                idList = new bool[maxnum + 1];
            }

            for (idx = 0; idx < maxnum; idx++)
            {
                idList[idx] = false;
            }

            int dtaCnt = pjDatas.Count;
            for (int dtaIdx = 0; dtaIdx < dtaCnt; dtaIdx++)
            {
                data = (PJData.CProjectorData)pjDatas.GetByIndex(dtaIdx);
                // Placeholder entries have no section number yet and are skipped.
                if (data.PreSection == true)
                {
                    continue;
                }

                // SectionNum comes from the entry's data class; values outside 1 to maxnum are
                // ignored.
                setting = data.SectionNum;
                if (setting <= 0 || setting > maxnum) continue;

                idList[setting] = true;
            }
        }
        #endregion // IniFile依存ファンクション

        #region グループファンクション
        /// <summary>
        /// 指定されたユーザーリストのセクションからグループリストを取得する
        /// </summary>
        /// <param name="strGroupListKey">取得元の文字列</param>
        /// <param name="groupList">取得したグループのID番号リスト</param>
        /// <returns>常に0</returns>
        private int GroupListGet(string strGroupListKey, ref int[] groupList)
        {
            // Parses a GroupList value into group IDs. At most ten fields are looked at,
            // unparsable fields are dropped without leaving a gap, and the parsed IDs are sorted.
            int	succs, i;
            String[] splt = null;

            if (strGroupListKey != null && strGroupListKey.Length != 0)
            {
                // Commas and vertical tabs both separate fields.
                splt = strGroupListKey.Split(new char[] { ',', '\v' });
                int	splLen = splt.Length;
                // Fields beyond the tenth are ignored, matching the ten-slot array the caller
                // passes.
                if (splLen > 10) splLen = 10;
                succs = 0;
                for (i = 0; i < splLen; i++)
                {
                    try
                    {
                        // succs counts failures so far, so each good value shifts left past them.
                        // "3,x,1" puts 3 in slot 0, skips x, and puts 1 in slot 1.
                        groupList[i - succs] = Int32.Parse(splt[i]);
                    }
                    catch (Exception )
                    {
                        succs++;
                    }
                }
                int n = splLen - succs;
                // Only the filled prefix is sorted; the example ends as 1, 3, then zeros.
                if (n != 0) { Array.Sort<int>(groupList, 0, n); }
            }
            // Always 0.
            return 0;
        }

        /// <summary>
        /// 指定されたユーザーリストのセクションから位置情報を取得する
        /// </summary>
        /// <param name="strPositionListKey">取得元の文字列</param>
        /// <param name="posList">グループIDと位置情報のリスト</param>
        private void PositionListGet(string strPositionListKey, ref SortedList posList)
        {
            // 登録済みならクリアしておく必要がある
            if (posList != null) posList.Clear();
            else posList = new SortedList();

            // Accepts the whole string only when every part is a well-formed (number,number) pair;
            // otherwise the list stays empty.
            int intGroupID;
            int intIconPos;
            if (String.IsNullOrEmpty(strPositionListKey) == false)
            {
                // Requires one or more groups of a comma followed by a parenthesised pair of digit
                // runs, covering the whole string.
                String strCheckPattern = @"^(,\(\d+,\d+\))+$";
                String strStackPattern = @"\((\d+),(\d+)\)";

                // A comma is prefixed so the first pair matches like the rest: "(2,5),(7,1)"
                // becomes ",(2,5),(7,1)", which passes the check and yields the pairs 2 to 5 and 7
                // to 1.
                String strText = "," + strPositionListKey;
                if (Regex.IsMatch(strText, strCheckPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    foreach (Match mchProduct in Regex.Matches(strText, strStackPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                    {
                        if (mchProduct.Success == false) continue;

                        intGroupID = -1;
                        intIconPos = -1;
                        int iParseWork = 0;

                        if (mchProduct.Groups.Count != 3) continue;

                        if (Int32.TryParse(mchProduct.Groups[1].Value, out iParseWork))
                        {
                            // Group IDs 0 to 255 are accepted; 0 is the all-monitors view used by
                            // GetMonitorIconPos.
                            if (iParseWork >= 0 && iParseWork < MAX_GROUPNUM)              // gr_IDの範囲内なら採用
                                intGroupID = iParseWork;
                        }
                        if (Int32.TryParse(mchProduct.Groups[2].Value, out iParseWork))
                        {
                            // Positions 1 to MAX_PROJECTORS are accepted; a pair with either value
                            // out of range is skipped.
                            if (iParseWork >= 1 && iParseWork <= MAX_PROJECTORS)            // 位置の範囲内なら採用
                                intIconPos = iParseWork;
                        }
                        // Each group ID may appear only once in the string, because SortedList.Add
                        // throws on a duplicate key.
                        if (intGroupID != -1 && intIconPos != -1) posList.Add(intGroupID, intIconPos);
                    }
                }
            }
        }

        /// <summary>
        /// ユーザーリストにグループ情報を登録する
        /// </summary>
        /// <param name="syncSrc">プロジェクタ情報</param>
        private void SetGroupList(ref SortedList syncSrc)
        {
            string path = null,
                gMemb = null;

            const string strSecGroup = "Group";

        /* トップレベル：表示方法と監視対象アイコン面数を保存*/
            if (m_bltUpdViewInfoAllMonitors) {           // 変更があったら保存する
                //書式 ./設定ファイル.cfg [Group] 000ViewStyle=List|Icons
                path = "000ViewStyle";
                // The top-level view keys are written only when SaveViewInfo recorded a change,
                // and the flag is then cleared, so unchanged settings are not rewritten.
                if (m_viewModeAllMonitors == PD_VIEW.ICON) {
                    gMemb = "Icons";
                }
                else {
                    gMemb = "List";
                }
                m_UserList.SetIniString(strSecGroup,path,gMemb,false);

                //書式 ./設定ファイル.cfg [Group] 000LayoutH=
                path = "000LayoutH";
                gMemb = m_iconLayoutAllMonitors.Width.ToString();
                m_UserList.SetIniString(strSecGroup, path,  gMemb, false);

                //書式 ./設定ファイル.cfg [Group] 000LayoutV=
                path = "000LayoutV";
                gMemb = m_iconLayoutAllMonitors.Height.ToString();
                m_UserList.SetIniString(strSecGroup,path,gMemb,false);

                // Cleared so the next save skips the top level until another change arrives.
                m_bltUpdViewInfoAllMonitors = false;
            }
        /* グループ毎の表示方法と監視対象アイコン面数を保存*/
            foreach (CProjectorGroup targetGroup in m_ProjectorGroups)
            {
                // Groups in GROUP_NOCHANGE are skipped; created, renamed, deleted and view-changed
                // groups are written.
                if (targetGroup.m_intGroupNameEditMode == CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE) continue;
                //書式 ./設定ファイル.cfg [Group] 000=gr_xxxxxx
                path = String.Format("{0:D3}",targetGroup.m_intGroupID);
                gMemb = targetGroup.m_FullPath;
                // A deleted group has an empty path, which the loader treats as a free slot, so
                // this write is how a deletion reaches the file.
                m_UserList.SetIniString(strSecGroup, path, gMemb, true);

                //書式 ./設定ファイル.cfg [Group] 000ViewStyle=List|Icons
                path = String.Format("{0:D3}{1}",targetGroup.m_intGroupID,"ViewStyle");
                if (targetGroup.ViewMode == PD_VIEW.ICON) {
                    gMemb = "Icons";
                }
                else {
                    gMemb = "List";
                }
                // View style and layout are written for every changed group, deleted ones
                // included; DeleteProjectorGroups reset those to list view and 3 by 3.
                m_UserList.SetIniString(strSecGroup,path,gMemb);

                //書式 ./設定ファイル.cfg [Group] 000LayoutH=
                path = String.Format("{0:D3}{1}",targetGroup.m_intGroupID,"LayoutH");
                gMemb = targetGroup.IconLayout.Width.ToString();
                m_UserList.SetIniString(strSecGroup, path,  gMemb);

                //書式 ./設定ファイル.cfg [Group] 000LayoutV=
                path = String.Format("{0:D3}{1}",targetGroup.m_intGroupID,"LayoutV");
                gMemb = targetGroup.IconLayout.Height.ToString();
                // After these writes the group is marked GROUP_NOCHANGE both on the object and in
                // m_arrGroupIDUsed slot id-1, so the next save skips it.
                m_UserList.SetIniString(strSecGroup, path,  gMemb);

                // 更新フラグを処理済状態にし
                targetGroup.m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE;

                // m_arrGroupIDUsed 配列にも状態を反映させる
               m_arrGroupIDUsed[targetGroup.m_intGroupID - 1] = CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE;
            }

            // Every entry gets its GroupList and PositionList rewritten under its section name,
            // which SetPjList must already have made real.
            foreach (PJData.CProjectorData data in syncSrc.Values)
            {
                path = data.SectionName;

                //書式 ./設定ファイル.cfg [Setting xxx] GroupList=GroupID(10進数表現)のカンマ区切り
                GetGroupListString(data.m_GroupList, ref gMemb);
                // GroupList is the comma-separated ascending group IDs; an empty list writes an
                // empty value.
                m_UserList.SetIniString(path, "GroupList", gMemb);
                data.m_blGroupListChanged = false;

                //書式 ./設定ファイル.cfg [Setting xxx] PositionList=(グループID,位置)の繰り返し
                GetPositionListString(data.m_GroupIconPosList, ref gMemb);
                // PositionList uses the "(group,position)" form that PositionListGet parses back.
                m_UserList.SetIniString(path, "PositionList", gMemb);
            }
        }

        /// <summary>
        /// グループリストを文字列化
        /// </summary>
        /// <param name="srcGroupList">元となるグループリスト</param>
        /// <param name="dstGroupListStr">作成されたグループリストの文字列</param>
        private void GetGroupListString(SortedList srcGroupList, ref string dstGroupListStr)
        {
            // Joins the keys in the SortedList's ascending order: keys 2, 5 and 9 give "2,5,9",
            // and an empty list gives "".
            int loopCnt = 0;

            dstGroupListStr = "";

            foreach (int Key in srcGroupList.Keys)
            {
                if (loopCnt != 0)
                {
                    dstGroupListStr += String.Format(",{0}", Key);
                }
                else
                {
                    dstGroupListStr += String.Format("{0}", Key);
                }
                loopCnt++;
            }
        }

        /// <summary>
        /// 位置情報リストを文字列化
        /// </summary>
        /// <param name="srcPosList">元となる位置情報リスト</param>
        /// <param name="dstPosListStr">作成された位置情報の文字列</param>
        private void GetPositionListString(SortedList srcPosList, ref string dstPosListStr)
        {
            // Pairs each key with its value: {2 to 1, 5 to 4} gives "(2,1),(5,4)". The value is
            // cast to int, so the list must hold ints.
            int keyValue,
                loopCnt = 0;

            dstPosListStr = "";

            foreach (int Key in srcPosList.Keys)
            {
                keyValue = (int)srcPosList[Key];
                if (loopCnt != 0)
                {
                    dstPosListStr += String.Format(",({0},{1})", Key, keyValue);
                }
                else
                {
                    dstPosListStr += String.Format("({0},{1})", Key, keyValue);
                }
                loopCnt++;
            }
        }

        /// <summary>
        /// グループ使用情報テーブルを初期化する
        /// </summary>
        private void InitGroupIDUsedList()
        {
            // Rebuilds the table with exactly MAX_GROUPNUM unused slots.
            m_arrGroupIDUsed.Clear();

            // The counter starts at 256 and the loop body runs for 256, 255, and so on down to 1,
            // giving 256 entries, one per group ID 1 to 256.
            uint i = CPcCtlUtPro4Data.MAX_GROUPNUM;
            do
            {
                m_arrGroupIDUsed.Add(CProjectorGroup.GroupNameEditMode.GROUP_NOUSE);
            }
            while (--i > 0);
        }

        /// <summary>
        /// プロジェクタグループのリストに新規グループを追加
        /// </summary>
        /// <param name="fullPath">グループ名</param>
        /// <param name="id">グループのID（ユーザーリストに登録されているもの）</param>
        private CProjectorGroup AddProjectorGroups(string fullPath, int id)
        {
            // Groups read from the file start unchanged, so the next save does not rewrite them.
            return AddProjectorGroups(fullPath, id, CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE);
        }

        /// <summary>
        /// グループをプロジェクタグループリストに追加するファンクション
        /// </summary>
        private CProjectorGroup AddProjectorGroups(string fullPath, int id, CProjectorGroup.GroupNameEditMode mode)
        {
            // Creates an available group with the given ID, path and edit mode.
            CProjectorGroup addObject = new CProjectorGroup();
            addObject.m_intGroupID = id;
            addObject.m_FullPath = fullPath;
            addObject.m_intGroupNameEditMode = mode;
            addObject.IsAvailable = true;

            m_ProjectorGroups.Add(addObject);
            // id must be 1 to 256, since slot id-1 is written directly; an ID outside that range
            // throws.
            m_arrGroupIDUsed[addObject.m_intGroupID - 1] = addObject.m_intGroupNameEditMode;

            return addObject;
        }

        /// <summary>
        /// プロジェクタグループのリストを変更
        /// </summary>
        /// <param name="fullPath">変更グループ名</param>
        /// <param name="id">グループのID</param>
        /// <returns>成功すれば0、該当グループがなければ-1</returns>
        private int ChangeProjectorGroups(string fullPath, int id)
        {
            // Renames with GROUP_NOCHANGE as the mode.
            return ChangeProjectorGroups(fullPath, id, CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE);
        }

        /// <summary>
        /// プロジェクタグループリストのグループを変更するファンクション
        /// </summary>
        private int ChangeProjectorGroups(string fullPath, int id, CProjectorGroup.GroupNameEditMode mode)
        {
            // Finds the group by ID, sets path, mode and availability, and rewrites the group path
            // stored in each member projector.
            int rtnval = -1;
            PJData.CProjectorDataThread pd;

            foreach (CProjectorGroup data in m_ProjectorGroups)
            {
                if (data.m_intGroupID == id)
                {
                    data.m_FullPath = fullPath;
                    data.m_intGroupNameEditMode = mode;
                    data.IsAvailable = true;
                    // Walks the group's registered member IDs; IDs without a live entry are
                    // skipped.
                    foreach (int key in data.m_RegisteredProjectorID.Values)
                    {
                        pd = f_GetProjectorData(key);
                        if (pd == null)
                            continue;
                        // SortedList has no replace-by-key call here, so the old entry is removed
                        // and added again with the new path; Remove does nothing if the key is
                        // absent.
                        pd.m_GroupList.Remove(id);
                        pd.m_GroupList.Add(id, fullPath);
                        pd.m_blGroupListChanged = true;
                    }
                    // The ID table gets the same mode, so a rename in GROUP_CREATE keeps the slot
                    // occupied.
                    m_arrGroupIDUsed[data.m_intGroupID - 1] = data.m_intGroupNameEditMode;
                    rtnval = 0;
                    break;
                }
            }

            // -1 when no group had that ID.
            return rtnval;
        }

        /// <summary>
        /// プロジェクタグループリストからグループを削除
        /// </summary>
        /// <param name="id">グループID</param>
        /// <returns>成功すれば0、該当グループがなければ-1</returns>
        private int DeleteProjectorGroups(int id)
        {
            // Blanks the group in place instead of removing it: empty path, default list view with
            // 3 by 3, unavailable and GROUP_DELETE, so the slot can be reused and the next save
            // writes the blank entry.
            int rtnval = -1, projid;
            foreach (CProjectorGroup data in m_ProjectorGroups)
            {
                if (data.m_intGroupID == id)
                {
                    data.m_FullPath = "";
                    data.ViewMode = PD_VIEW.LIST;
                    data.IconLayout = new Size(3, 3);
                    data.m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_DELETE;
                    data.IsAvailable = false;

                    // Member IDs are copied first because DeleteRegisteredProjector removes from
                    // m_RegisteredProjectorID, and enumerating a collection while changing it
                    // throws.
                    ArrayList lst = new ArrayList();

                    foreach (int key in data.m_RegisteredProjectorID.Values)
                    {
                        lst.Add(key);
                    }

                    // Each former member loses its registration and its group and position entries
                    // for this group.
                    foreach (int key in lst)
                    {
                        projid = key;
                        DeleteRegisteredProjector(projid, id);
                        RemoveGroupToProjectorData(projid, data);
                        // Stops early once the member table is empty.
                        if (data.m_RegisteredProjectorID.Count == 0) break;
                    }

                    // Slot id-1 becomes GROUP_DELETE, which UpdateGroupDataAtCreateGroup can hand
                    // out again.
                    m_arrGroupIDUsed[data.m_intGroupID - 1] = data.m_intGroupNameEditMode;
                    rtnval = 0;
                    break;
                }
            }

            return rtnval;
        }

        /// <summary>
        /// 指定のプロジェクタ用のProjectorDatas内グループリストに、グループ情報を追加する
        /// </summary>
        /// <param name="idPj">プロジェクタのID</param>
        /// <param name="gData">グループ情報を管理してるクラス</param>
        private int AddGroupToProjectorData(int idPj, CProjectorGroup gData)
        {
            // Adds the group to the live projector whose DataID matches, under the list mutex.
            // Adding one already present only leaves it as it was, and the result is still 0.
            int retVal = -1;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    foreach (PJData.CProjectorData pdata in m_colPjDatas.Values)
                    {
                        if (pdata.DataID == idPj)
                        {
                            // Only a real addition marks the group list as changed.
                            if (!pdata.m_GroupList.ContainsKey(gData.m_intGroupID))
                            {
                                pdata.m_GroupList.Add(gData.m_intGroupID, gData.m_FullPath);
                                pdata.m_blGroupListChanged = true;
                            }
                            retVal = 0;
                            break;
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            // -1 when no live projector had that ID.
            return retVal;
        }

        /// <summary>
        /// 指定のプロジェクタ用のProjectorDatas内グループリストから、グループ情報を削除する
        /// </summary>
        /// <param name="idPj">プロジェクタのID</param>
        /// <param name="gData">グループ情報を管理してるクラス</param>
        private int RemoveGroupToProjectorData(int idPj, CProjectorGroup gData)
        {
            // Removes the group and its icon position from the matching live projector under the
            // mutex and marks the list changed; missing keys are no-ops.
            int retVal = -1;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    foreach (PJData.CProjectorData pdata in m_colPjDatas.Values)
                    {
                        if (pdata.DataID == idPj)
                        {
                            pdata.m_GroupList.Remove(gData.m_intGroupID);
                            pdata.m_GroupIconPosList.Remove(gData.m_intGroupID);
                            pdata.m_blGroupListChanged = true;
                            retVal = 0;
                            break;
                        }
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            return retVal;
        }

        /// <summary>
        /// 指定のグループの登録プロジェクタリストに追加
        /// </summary>
        /// <param name="idPj">プロジェクタID</param>
        /// <param name="idGroup">グループID</param>
        private int AddRegisteredProjector(int idPj, int idGroup)
        {
            // Records idPj in the member table of the group with this ID.
            int retVal = -1;
            foreach (CProjectorGroup group in m_ProjectorGroups)
            {
                if (group.m_intGroupID == idGroup)
                {
                    // -2 when the projector is already a member, so a second registration changes
                    // nothing.
                    if (group.m_RegisteredProjectorID.ContainsKey(idPj))
                    {
                        retVal = -2;
                        break;
                    }
                    group.m_RegisteredProjectorID.Add(idPj, idPj);
                    retVal = 0;
                    break;
                }
            }
            // -1 when no group has that ID.
            return retVal;
        }

        /// <summary>
        /// 指定のグループの登録プロジェクタリストから削除
        /// </summary>
        /// <param name="idPj">プロジェクタID</param>
        /// <param name="idGroup">グループID</param>
        private int DeleteRegisteredProjector(int idPj, int idGroup)
        {
            // Removing a non-member is harmless; the result is 0 whenever the group exists.
            int retVal = -1;
            foreach (CProjectorGroup group in m_ProjectorGroups)
            {
                if (group.m_intGroupID == idGroup)
                {
                    group.m_RegisteredProjectorID.Remove(idPj);
                    retVal = 0;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// ユーザーリストをエクスポートする
        /// </summary>
        /// <param name="strPathName">エクスポート先のパス名</param>
        /// <returns>正常終了なら0、異常が発生すれば-3</returns>
        public int ExportUserList(string strPathName)
        {
            // Writes the current INI image to the chosen path; the true argument is passed
            // straight to the INI helper, and any exception maps to -3.
            try
            {
                m_UserList.WriteIniFile(strPathName, true);
            }
            catch (Exception )
            {
                return -3;
            }
            return 0;
        }

        /// <summary>
        /// グループを作成する
        /// </summary>
        /// <param name="fullPath">グループのパス</param>
        /// <returns>作成したグループID、空きがなければ-1</returns>
        public int UpdateGroupDataAtCreateGroup(string fullPath)
        {
            // Gives a new group the lowest usable ID: a freed slot is reused through
            // ChangeProjectorGroups, an untouched slot gets a new group object.
            int targetID = 0;
            int loopCnt = 0;

            targetID = 0;
            loopCnt = 0;
            do
            {
                // If slots 0 and 1 are in GROUP_NOCHANGE and slot 2 is GROUP_DELETE, the new group
                // reuses ID 3 with mode GROUP_CREATE.
                switch ((CProjectorGroup.GroupNameEditMode)m_arrGroupIDUsed[loopCnt])
                {
                    case CProjectorGroup.GroupNameEditMode.GROUP_DELETE:
                        targetID = loopCnt + 1;
                        ChangeProjectorGroups(fullPath, loopCnt + 1, CProjectorGroup.GroupNameEditMode.GROUP_CREATE);
                        break;

                    case CProjectorGroup.GroupNameEditMode.GROUP_NOUSE:
                        targetID = loopCnt + 1;
                        AddProjectorGroups(fullPath, loopCnt + 1, CProjectorGroup.GroupNameEditMode.GROUP_CREATE);
                        break;

                    // Slots in any other mode are in use and are passed over.
                    default:
                        break;
                }
                // Stops at the first slot taken.
                if (targetID != 0) break;

                loopCnt++;
            } while (loopCnt < 256);

            // When all 256 slots were in use the loop ran to the end, so -1 reports that no group
            // was created.
            if (loopCnt == 256) targetID = -1;

            return targetID;
        }

        /// <summary>
        /// 指定のグループ名を変える
        /// </summary>
        /// <param name="strLabel">新しいグループ名</param>
        /// <param name="strTargetPath">グループのパス</param>
        public int UpdateGroupDataAtChangeGroupName(string strLabel, string strTargetPath)
        {
            // Renames one path component in every group whose path begins with all the components
            // of strTargetPath, keeping deeper components. Target "A\B" with label "C" turns "A\B"
            // into "A\C" and "A\B\D" into "A\C\D", and leaves "A\BB" alone.
            string strSrcPathSplitStr;
            string strSrcPathMember;
            IEnumerator trgtPathSplitStr;
            char[] chSplitter = new char[] { '\\' };
            int chagedGroupID = -1;
            string[] strCTP = strTargetPath.Split(chSplitter);
            bool flgBreak;

            foreach (CProjectorGroup data in m_ProjectorGroups)
            {
                trgtPathSplitStr = data.m_FullPath.Split(chSplitter).GetEnumerator();
                flgBreak = false;
                strSrcPathSplitStr = strSrcPathMember = "";
                foreach (string strSplit in strCTP)
                {
                    // A group path shorter than the target cannot match.
                    if (false == trgtPathSplitStr.MoveNext())
                    {
                        flgBreak = true;
                        break;
                    }
                    // Components are compared exactly and case-sensitively.
                    if (strSplit != (string)trgtPathSplitStr.Current)
                    {
                        flgBreak = true;
                        break;
                    }
                    // Builds the prefix lagging one component behind. After "A" and "B" it holds
                    // "A\" and the pending member is "B", which is the one strLabel replaces.
                    strSrcPathSplitStr += strSrcPathMember;
                    if (strSrcPathSplitStr != "") strSrcPathSplitStr += chSplitter[0];
                    strSrcPathMember = (string)trgtPathSplitStr.Current;
                }
                if (flgBreak == false)
                {
                    // The new label replaces the last matched component, then the rest of the
                    // group's path is added back with backslashes.
                    strSrcPathSplitStr += strLabel;
                    while (trgtPathSplitStr.MoveNext())
                    {
                        strSrcPathSplitStr += chSplitter[0];
                        strSrcPathSplitStr += ((string)trgtPathSplitStr.Current);
                    }
                    // Marks the group GROUP_RENAME, updates member projectors and the ID table.
                    ChangeProjectorGroups(strSrcPathSplitStr, data.m_intGroupID, CProjectorGroup.GroupNameEditMode.GROUP_RENAME);
                    chagedGroupID = 0;
                }
            }
            // 0 if any group matched, else -1.
            return chagedGroupID;
        }

        /// <summary>
        /// 指定のグループを削除する
        /// </summary>
        /// <param name="strTargetPath">グループのパス</param>
        public int UpdateGroupDataAtDeleteGroup(string strTargetPath)
        {
            // Deletes every group whose path starts with all the components of strTargetPath, so
            // deleting "A" also deletes "A\B" and "A\B\C".
            IEnumerator trgtPathSplitStr;
            char[] chSplitter = new char[] { '\\' };
            int rtnval = -1;
            string[] strCTP = strTargetPath.Split(chSplitter);
            bool flgBreak;

            foreach (CProjectorGroup data in m_ProjectorGroups)
            {
                trgtPathSplitStr = data.m_FullPath.Split(chSplitter).GetEnumerator();
                flgBreak = false;
                foreach (string strSplit in strCTP)
                {
                    if (false == trgtPathSplitStr.MoveNext())
                    {
                        flgBreak = true;
                        break;
                    }
                    if (strSplit != (string)trgtPathSplitStr.Current)
                    {
                        flgBreak = true;
                        break;
                    }
                }
                if (flgBreak == false)
                {
                    // Blanks the group and removes its member links; the object stays in the list.
                    DeleteProjectorGroups(data.m_intGroupID);
                    rtnval = 0;
                }
            }
            // 0 if at least one group was deleted, -1 otherwise.
            return rtnval;
        }

        /// <summary>
        /// コピーしたプロジェクタのグループリストを作る
        /// </summary>
        /// <param name="pathGroup">追加先のグループのパス</param>
        public int UpdateGroupDataAtPasteProjector(string pathGroup)
        {
            // Adds every copied projector to the group with this path. A prepass rejects the paste
            // with -2 if a copied ID has no live entry, or -3 if one already belongs to ten
            // groups, the most GroupListGet reads back.
            PJData.CProjectorData pjd;
            int retVal = -1;
            foreach (int key in m_arrCopyProjectors)
            {
                // Placeholder icon IDs are ignored in the prepass.
                if (key == DUMMYICON_KEY) continue;
                pjd = f_GetProjectorData(key);
                if (pjd == null)
                {
                    retVal = -2;
                    break;
                }
                if (pjd.m_GroupList.Count >= 10)
                {
                    retVal = -3;
                    break;
                }
            }
            // Only a clean prepass, which leaves -1, goes on; -2 and -3 return at once.
            if (retVal >= -1)
            {
                // Stays -2 if no group has exactly this path.
                retVal = -2;
                foreach (CProjectorGroup group in m_ProjectorGroups)
                {
                    if (group.m_FullPath == pathGroup)
                    {
                        foreach (int ipd in m_arrCopyProjectors)
                        {
                            // Registers each copied ID in the group and adds the group to that
                            // projector's list; duplicates are ignored by both calls.
                            AddRegisteredProjector(ipd, group.m_intGroupID);
                            AddGroupToProjectorData(ipd, group);
                        }
                        retVal = 0;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// 指定のグループから指定のプロジェクタを削除する
        /// </summary>
        /// <param name="pathGroup">グループのパス</param>
        /// <param name="idPj">プロジェクタID</param>
        public int UpdateGroupDataAtDeleteProjector(string pathGroup, int idPj)
        {
            // Removes one projector from the group with the exact path, on both sides of the link;
            // -1 if the path is not found.
            int retVal = -1;
            foreach (CProjectorGroup group in m_ProjectorGroups)
            {
                if (group.m_FullPath == pathGroup)
                {
                    DeleteRegisteredProjector(idPj, group.m_intGroupID);
                    RemoveGroupToProjectorData(idPj, group);
                    retVal = 0;
                    break;
                }
            }
            return retVal;
        }
        #endregion

        #region オプション設定
        /// <summary>
        /// 指定パスのINIが正しい形式か調べる
        /// </summary>
        /// <param name="path">正しいか調べるINIのパス</param>
        /// <returns>正しい形式であれば0, 正しくなければ-2, INIファイルへのアクセスに失敗した場合-1</returns>
        public int f_IsUserList(string path)
        {
            // Probes a file's header without touching m_UserList. Unlike CheckUserList this
            // comparison is case-sensitive, and any exception, such as an unreadable file, gives
            // -1.
            int retVal = -1;
            string binVer = null;
            try {
                IniFile.CIniFileAccess tmp = new IniFile.CIniFileAccess(path);
                tmp.GetIniString("Header Info", "MagicCode", "", ref binVer);

                retVal = (binVer != USERLIST_MAGIC_CODE) ? -2 : 0;
            } catch (Exception ) {
                retVal = -1;
            }

            return retVal;
        }

        /// <summary>
        /// 言語データを読み込む
        /// </summary>
        public void LoadResource()
        {
            // Creates the resource accessor if needed, otherwise reloads it for the current
            // culture, then rebuilds the input terminal names in the new language.
            if (m_Resources == null)
            {
                //リソースアクセス
                m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
            }
            else
            {
                m_Resources.InitCulture();
            }
            f_InitMultiInputTerminalList();
        }

        /// <summary>
        /// モデルイメージ初期化
        /// </summary>
        /// <param name="path">モデルイメージファイルのフルパス</param>
        public void LoadModelImageNames(string path)
        {
            // Reads key pairs PJ1, PJ2 and so on from the sections "Projector Models" and "Model
            // Images" and appends one entry per pair; the list is not cleared first.
            PJ_MODEL_IMAGE_INFO data;
            string strWork = null;

            int i, modelYear;
            string strKey;

            IniFile.CIniFileAccess ini = new IniFile.CIniFileAccess(path);

            // Stops at the first index missing from either section, so numbering must have no
            // gaps.
            for (i = 1; i < 65536; i++)
            {
                //セクション「Projector Models」から
                //キー「PJ6」のモデル名を取得し
                strKey = String.Format("PJ{0}", i);
                ini.GetIniString("Projector Models", strKey, null, ref strWork);
                //文字列が空ならID割り当て失敗
                if (strWork == null)
                {
                    // A missing model key ends the scan.
                    break;
                }
                //情報変数にセット
                data = new PJ_MODEL_IMAGE_INFO();
                data.strModelID = strWork;
                //先頭が'('で、最後が')'なら共通の情報を探す
                if (strWork[0] == '(' && strWork[strWork.Length - 1] == ')')
                {
                    // A name wrapped in parentheses is a shared entry; its two letters after the
                    // parenthesis choose the common model code, and an unlisted prefix leaves that
                    // code at its default.
                    data.blnCommon = true;
                    //(XTxxxx) の開始位置は0でなく1
                    if (strWork.Substring(1, 2).ToUpper() == "XT")
                    {
                        data.bytCmnModelID = 0;
                    }
                    //(MTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "MT")
                    {
                        data.bytCmnModelID = 1;
                    }
                    //(LTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "LT")
                    {
                        data.bytCmnModelID = 2;
                    }
                    //(VTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "VT")
                    {
                        data.bytCmnModelID = 3;
                    }
                    //(GTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "GT")
                    {
                        data.bytCmnModelID = 4;
                    }
                    //(HTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "HT")
                    {
                        data.bytCmnModelID = 5;
                    }
                    //(WTxxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "WT")
                    {
                        data.bytCmnModelID = 6;
                    }
                    //(CExxxx) の開始位置は0でなく1
                    else if (strWork.Substring(1, 2).ToUpper() == "CE")
                    {
                        data.bytCmnModelID = 18;
                    }
                    try
                    {
                        // The four characters from index 3 are read as a year: "(AB2010)" gives
                        // 2010, which minus 1999 is 11 and fits a byte.
                        modelYear = Int32.Parse(data.strModelID.Substring(3, 4));
                    }
                    catch (Exception )
                    {
                        // A name too short or not numeric there gives -1, which becomes -2000 and
                        // is then rejected by the range check.
                        modelYear = -1;
                    }
                    modelYear -= 1999;
                    // Only offsets 0 to 254 are stored; otherwise the year field keeps its
                    // default.
                    if (modelYear >= 0 && modelYear <= 254)
                    {
                        data.bytCmnModelYear = (byte)modelYear;
                    }
                }
                else
                {
                    data.blnCommon = false;
                }

                //文字列が空ならID割り当て失敗
                ini.GetIniString("Model Images", strKey, null, ref strWork);
                if (strWork == null)
                {
                    // A model without an image key also ends the scan, and that model is not
                    // added.
                    break;
                }
                //情報変数にセット
                data.strModelImage = strWork;
                //リストに追加
                m_PjModelImageInfo.Add(data);
            }
        }
        #endregion

        #region オフラインモード
        /// <summary>
        ///  オフラインモードへの設定・解除
        /// </summary>
        /// <param name="blnOfflineMode">オフラインモードにするならtrue、そうでないならfalse</param>
        public void SetOfflineMode(bool blnOfflineMode)
        {
            // The flag is set before the workers are changed, so any entry created afterwards
            // through f_AddProjectorThread starts in the new mode.
            m_blnWorkOfflineEnabled = blnOfflineMode;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    foreach (PJData.CProjectorDataThread data in m_colPjDatas.Values)
                    {
                        // Every live entry is switched under the list mutex.
                        data.f_SetOfflineMode(blnOfflineMode);
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }
        #endregion

        #region スレッド処理
        /// <summary>
        /// 項目を追加(スレッド用)
        /// </summary>
        /// <returns>成功すればPjDataThread, 空きIDがなければnull</returns>
        private PJData.CProjectorDataThread f_AddProjectorThread()
        {
            //なければ-1
            int intIndex = f_GetUnusedID(m_colPjDatas);
            // No free ID means null and nothing created.
            if (intIndex < 0) return null;

            return f_AddProjectorThread(intIndex);
        }

        /// <summary>
        /// 指定IDで項目を追加(スレッド用)
        /// </summary>
        /// <param name="intID">プロジェクタID（未使用であること）</param>
        /// <returns>追加したPjDataThread</returns>
        private PJData.CProjectorDataThread f_AddProjectorThread(int intID)
        {
            // The worker gets the shared manager, the current profiles and the offline flag at
            // creation time.
            PJData.CProjectorDataThread data = new PJData.CProjectorDataThread(m_PjManager, m_Profiles, intID, m_blnWorkOfflineEnabled);
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    // The caller must pass an unused ID: SortedList.Add throws on a duplicate key,
                    // and the exception leaves this method after finally releases the mutex.
                    m_colPjDatas.Add(intID, data);
                    // Marked used together with the add, under the same lock.
                    m_usedDataID[intID] = true;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            return data;
        }

        /// <summary>
        /// 指定プロジェクタの情報を取得(スレッド用)
        /// </summary>
        /// <param name="intKey">指定キー</param>
        /// <returns>プロジェクタ情報を返す、失敗すればnull</returns>
        private PJData.CProjectorDataThread GetProjectorDataThread(int intKey)
        {
            // Looks up a live entry by key under the mutex; a missing key or a failed wait gives
            // null.
            PJData.CProjectorDataThread retVal;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    int i = m_colPjDatas.IndexOfKey(intKey);
                    if (i < 0) return null;
                    retVal = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(i);
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
                return retVal;
            }
            return null;
        }
        #endregion

        #region スケジュール
        /// <summary>
        /// Builds the default schedule file path under the application-data folder, adding the
        /// separator before SCHEDULE_FILE_NAME.
        /// </summary>
        public string GetDefaultScheduleFilePath()
        {
            string retVal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            retVal += @"\CALTETIX Monitor User Supportware\PC Control Utility PD 1";
            retVal += @"\";
            retVal += SCHEDULE_FILE_NAME;
            return retVal;
        }

        /// <summary>
        /// プロジェクタ情報返す(スレッド用)
        /// 　データに記録する数値をパレット配列化によるID直接指定で取得
        /// </summary>
        /// <param name="key">選択の数値</param>
        /// <returns>プロジェクタ情報、該当なしならnull</returns>
        public PJData.CProjectorDataThread f_GetProjectorData(int key)
        {
            // Returns the live entry for key under the mutex, or null.
            int intIndex;

            //プロジェクタ管理データアクセスの排他
            PJData.CProjectorDataThread rtnPjData = null;
            // The placeholder icon key never names an entry, so it returns at once without taking
            // the lock.
            if (key == DUMMYICON_KEY)
                return null;
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);
            if (mutex.WaitOne(-1, false))
            {
                //選択インデックスによりプロジェクタデータを取得
                try
                {
                    // A missing key leaves the result null.
                    intIndex = m_colPjDatas.IndexOfKey(key);
                    if (intIndex >= 0)
                    {
                        rtnPjData = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(intIndex);
                    }
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            return rtnPjData;
        }

        /// <summary>
        /// Parses the key as a decimal integer; text that does not parse gives null instead of an
        /// exception.
        /// </summary>
        public PJData.CProjectorDataThread f_GetProjectorData(string key)
        {
            PJData.CProjectorDataThread retval = null;
            try
            {
                retval = f_GetProjectorData(Int32.Parse(key));
            }
            catch (Exception )
            {
            }

            return retval;
        }

        /// <summary>
        /// プロジェクタ登録数を返す(スレッド用)
        /// </summary>
        public int f_GetProjectorCount()
        {
            // Counts live entries under the mutex; the return inside try still releases the lock,
            // and a failed wait gives 0.
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MUTEXKEYWORD_PJLISTACCESS);

            //プロジェクタ管理データアクセスの排他
            if (mutex.WaitOne(-1, false))
            {
                try
                {
                    return m_colPjDatas.Count;
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            return 0;
        }
        #endregion

        #region マルチ

        /// <summary>
        /// サウンド：入力Ｔｅｒｍｉｎａｌ作成
        /// </summary>
        public void f_InitMultiSoundTerminalList()
        {
            // Created lazily and cleared on every call, so calling it again rebuilds the sound
            // terminal names instead of appending to them.
            if (m_itMultiSoundTerminalList == null)
            {
                m_itMultiSoundTerminalList = new CInputTerminalList();
            }

            m_itMultiSoundTerminalList.Clear();

            // オーディオ１
            string strTerm = m_Resources.GetString("MainMultiSoundSelectAudio1");
            // Each sound source is paired with its code; the list keeps the order of these Add
            // calls.
            m_itMultiSoundTerminalList.Add(0x01, strTerm, true);

            // オーディオ２
            strTerm = m_Resources.GetString("MainMultiSoundSelectAudio2");
            m_itMultiSoundTerminalList.Add(0x02, strTerm, true);

            // オーディオ３
            strTerm = m_Resources.GetString("MainMultiSoundSelectAudio3");
            m_itMultiSoundTerminalList.Add(0x03, strTerm, true);

            // HDMI
            strTerm = m_Resources.GetString("MainMultiSoundSelectHDMI");
            m_itMultiSoundTerminalList.Add(0x04, strTerm, true);

            // HDMI 2
            strTerm = m_Resources.GetString("MainMultiSoundSelectHDMI2");
            m_itMultiSoundTerminalList.Add(0x0A, strTerm, true);

            // HDMI 3
            strTerm = m_Resources.GetString("MainMultiSoundSelectHDMI3");
            m_itMultiSoundTerminalList.Add(0x0B, strTerm, true);

            // HDMI 4
            strTerm = m_Resources.GetString("MainMultiSoundSelectHDMI4");
            m_itMultiSoundTerminalList.Add(0x0C, strTerm, true);

            // Option
            strTerm = m_Resources.GetString("MainMultiSoundSelectOption");
            m_itMultiSoundTerminalList.Add(0x06, strTerm, true);

            // DisplayPort
            strTerm = m_Resources.GetString("MainMultiSoundSelectDisplayPort");
            m_itMultiSoundTerminalList.Add(0x07, strTerm, true);

            // DisplayPort 2
            strTerm = m_Resources.GetString("MainMultiSoundSelectDisplayPort2");
            m_itMultiSoundTerminalList.Add(0x08, strTerm, true);

            // DisplayPort 3
            strTerm = m_Resources.GetString("MainMultiSoundSelectDisplayPort3");
            m_itMultiSoundTerminalList.Add(0x09, strTerm, true);
        }

        /// <summary>
        ///  ビュー情報 & アイコン数 の保存（変更を設定ファイルに保存するフラグもON）
        ///  ≪変更通知用インタフェース≫
        /// </summary>
        /// <param name="grpId">標的とするグループID（"全監視対象"は、grpId = 0）</param>
        /// <param name="viewMode">プロジェクター一覧のレイアウト</param>
        /// <param name="layout"> 一覧で表示する監視対象サイズ</param>
        public void SaveViewInfo(int grpId, PD_VIEW viewMode, Size layout)
        {
            // Group 0 is the all-monitors view. A change updates the fields and sets the flag that
            // makes SetGroupList write the top-level keys; the same values set nothing.
            if (grpId == 0)
            {   // ＡＬＬ状態で中身が変化しているか
                if ((m_viewModeAllMonitors != viewMode) || (m_iconLayoutAllMonitors != layout))
                {
                    m_viewModeAllMonitors = viewMode;
                    m_iconLayoutAllMonitors = layout;
                    m_bltUpdViewInfoAllMonitors = true;
                }
                return;
            }

            // For a real group, the first group with the ID is updated; unchanged values or an
            // unknown ID change nothing.
            foreach (CProjectorGroup group in m_ProjectorGroups)
            {
                if (group.m_intGroupID != grpId) continue;

                if ((group.ViewMode == viewMode) && (group.IconLayout == layout)) break;    // 中身が変わって無い

                group.ViewMode   = viewMode;
                group.IconLayout = layout;

                // GROUP_UPDATE_VIEWSTYLE is not GROUP_NOCHANGE, so the next save writes this
                // group's view keys.
                group.m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_UPDATE_VIEWSTYLE;

                break;  // 対象グループが見つかったらもうチェックしない
            }
        }

        #endregion

        #region 削除、辞書、他
        /// <summary>
        ///  1パレット＜全情報＞を削除
        /// </summary>
        /// <param name="colDatas">対象のリスト</param>
        /// <param name="intKey">削除する箇所</param>
        private void DeleteProjector(ref SortedList colDatas, int intKey)
        {
            // The key must exist: IndexOfKey gives -1 for a missing key, and GetByIndex then
            // throws.
            PJData.CProjectorData data;

            data = (PJData.CProjectorData)colDatas.GetByIndex(colDatas.IndexOfKey(intKey));
            colDatas.Remove(intKey);
            if (data is System.IDisposable)
            {
                ((System.IDisposable)data).Dispose();
            }
            // Flags the ID deleted for the next save and frees it for f_GetUnusedIDTemp; the
            // shared deleted array is also used by the live list.
            m_deletedDataID[intKey] = true;
            m_usedDataIDTemp[intKey] = false;
        }

        #endregion // 削除、辞書、他

        #region メイン画面ステータス情報加工

        /// <summary>
        /// 指定位置のアイコンにアスタリスクを表示するかどうかを判定する
        /// </summary>
        /// <param name="iconData">アイコン表示データ</param>
        /// <param name="idx">アイコン位置</param>
        /// <param name="layout">レイアウト</param>
        /// <returns>表示するならtrue</returns>
        public bool CheckAstariskIcon(CIconDispData iconData, int idx, Size layout)
        {
            // Positions outside the grid never get the mark: with a 3 by 3 layout, idx 9 and above
            // return false.
            if (idx < 0 || idx >= (layout.Width * layout.Height))
            {
                return false;
            }

            // Placeholder icons and disconnected entries never get the mark.
            if (iconData.IsDummy)
            {
                return false;
            }

            if (!iconData.IsConnected)
            {
                return false;
            }

            bool reqMultiSettingsEnabled;
            // Standby entries are judged by their standby request flag, others by the normal one.
            reqMultiSettingsEnabled = (iconData.IsStandby) ? iconData.ReqMultiSettingsStandbyEnabled : iconData.ReqMultiSettingsEnabled;

            // The mark appears when a tiling setting is requested and applied, unless the icon's
            // place matches that setting exactly.
            if (reqMultiSettingsEnabled && iconData.SetMultiSettingsEnabled)
            {
                // 位置・レイアウトがタイルマトリクスの設定と一致する場合はOFF
                int n;
                // Position is 1-based. With a 2 by 2 layout, idx 0, Position 1, HMonitors 2,
                // VMonitors 2 and TileMatrix 2 give false; if any of these differs the result is
                // true.
                if ((idx + 1) == iconData.Position)
                {
                    if (layout.Width == iconData.HMonitors)
                    {
                        n = iconData.VMonitors;
                        if (layout.Height == n && iconData.TileMatrix == 2)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            // Without both flags the mark is not shown.
            return false;
        }
        #endregion

        /// <summary>
        /// UI   PList : 現在選択中のグループに対応したプロジェクターリストの表示方法情報を取得する
        /// </summary>
        /// <param name="strCurrentGroup">現在選択中のグループのパス</param>
        /// <param name="viewMode">表示方法</param>
        /// <param name="layout">アイコンのレイアウト</param>
        /// <returns>0:＜すべての監視対象＞、１～：対象グループID、-1:対象グループが見つからない</returns>
        public int GetGroupLayout( string strCurrentGroup, ref PD_VIEW viewMode, ref Size layout )
        {
            // Defaults of list view with 3 by 3 are returned whenever no group matches.
            viewMode = PD_VIEW.LIST;
            layout = new Size(3,3);

            CProjectorGroup grpData = null;
            // 0 means all monitors, a positive value a group ID, and -1 not found, which returns
            // with the defaults still set.
            int grpId = this.GetGroupData(strCurrentGroup, ref grpData);
            if (grpId<0) return grpId;

            if (grpId == 0)	// すべての監視対象
            {
                // The all-monitors view comes from the fields that SaveViewInfo and the user-list
                // loader maintain.
                viewMode = m_viewModeAllMonitors;
                layout = m_iconLayoutAllMonitors;
                return grpId;
            }

            if (grpData != null)
            {
                // A found group supplies its own view and layout.
                viewMode = grpData.ViewMode;
                layout = grpData.IconLayout;
            }
            return grpId;
        }

        /// <summary>
        /// 現在選択中のグループのグループ情報を取得する
        /// </summary>
        /// <param name="strCurrentGroup">現在選択中のグループのパス</param>
        /// <param name="grp">該当するグループ情報、なければnull</param>
        /// <returns>0:＜すべての監視対象＞、１～：対象グループID、-1:対象グループが見つからない</returns>
        public int GetGroupData(string strCurrentGroup, ref CProjectorGroup grp)
        {
            // Maps a tree path to a group: empty gives -1, the localized all-monitors label gives
            // 0, otherwise the stored path is matched exactly.
            grp = null;
            int retVal = -1;
            if (String.IsNullOrEmpty(strCurrentGroup)) return -1;

            if (strCurrentGroup == m_Resources.GetString("GroupTreeAllMonitors"))
            {
                retVal = 0;
            }
            else
            {
                // Drops everything up to and including the first backslash, so "Root\A\B" becomes
                // "A\B". Without a backslash, IndexOf gives -1 and the whole string is kept.
                strCurrentGroup = strCurrentGroup.Substring(strCurrentGroup.IndexOf('\\') + 1);
                foreach (CProjectorGroup group in m_ProjectorGroups)
                {
                    if (group.m_FullPath == strCurrentGroup)
                    {
                        retVal = group.m_intGroupID;
                        grp = group;
                        break;
                    }
                }
            }
            // -1 when no group path matched.
            return retVal;
        }

        /// <summary>
        /// 指定グループ内での監視対象アイコンの位置を取得する
        /// </summary>
        /// <param name="data">対象プロジェクタ</param>
        /// <param name="intCurrentGroup">対象グループID</param>
        /// <returns>アイコンの位置、未登録なら0</returns>
        public int GetMonitorIconPos(PJData.CProjectorDataThread data, int intCurrentGroup)
        {
            // Returns the stored icon position for the group, or 0 when unset, for a null entry or
            // for a negative group ID.
            int retPos = 0;
            if (data == null || intCurrentGroup < 0) return 0;

            if (data.m_GroupIconPosList.ContainsKey(intCurrentGroup))
            {
                retPos = (int)data.m_GroupIconPosList[intCurrentGroup];
            }
            return retPos;
        }

        /// <summary>
        /// 指定グループ内での監視対象アイコンの位置を取得する
        /// </summary>
        /// <param name="data">対象プロジェクタ</param>
        /// <param name="strCurrentGroup">対象グループのパス</param>
        /// <returns>アイコンの位置、未登録なら0</returns>
        public int GetMonitorIconPos(PJData.CProjectorDataThread data, string strCurrentGroup)
        {
            // Resolves the path first; a not-found path gives -1, which the other overload turns
            // into 0, and the all-monitors view looks up key 0.
            if (data == null) return 0;

            CProjectorGroup grp = null;
            int retVal = this.GetGroupData(strCurrentGroup, ref grp);

            return GetMonitorIconPos(data, retVal);
        }

        #region IDisposable メンバ

        /// <summary>
        /// The disposing flag is ignored; managed cleanup always runs.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            this.DisposeManaged();
        }

        /// <summary>
        /// Disposes and suppresses finalization; calling it twice runs DisposeManaged twice.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region マルチプロフィール名から一意な階層を抽出

        /// <summary>
        /// グループIDの値に該当する名称を取得する
        /// </summary>
        /// <param name="val">グループIDの値</param>
        /// <returns>該当する名称（複数該当すれば空白区切り）</returns>
        public static String GetGroupIDStr(Int32 val)
        {
            // An exact match returns that entry's name alone. Otherwise the names of all entries
            // whose bits are all set in val are joined with spaces: for val 6 with entries of
            // value 2 and 4 and none of value 6, both names are returned.
            String retval = String.Empty;

            foreach (PJData.CProjectorData.GROUP_ID_INFO gi in PJData.CProjectorData.GROUP_ID_LIST)
            {
                if (val == gi.Val)
                {
                    retval = gi.Str;
                    break;
                }
                // An entry with value 0 passes this bit test for every val.
                if ((gi.Val & val) == gi.Val)
                {
                    if (String.IsNullOrEmpty(retval) == false) retval += " ";
                    retval += gi.Str;
                }
            }
            return retval;
        }

        /// <summary>
        /// Finds the value for a name with an exact, case-sensitive comparison; an unknown name
        /// gives 0.
        /// </summary>
        public static int GetGroupIDValue(String str)
        {
            int rtnval = 0;

            foreach (PJData.CProjectorData.GROUP_ID_INFO gi in PJData.CProjectorData.GROUP_ID_LIST)
            {
                if (gi.Str == str)
                {
                    rtnval = gi.Val;
                    break;
                }
            }

            return rtnval;
        }

        /// <summary>
        /// Returns the whole entry for an exact name, or GROUP_ID_INFO.Empty when none matches.
        /// </summary>
        public static PJData.CProjectorData.GROUP_ID_INFO GetGroupIDInfo(String str)
        {
            PJData.CProjectorData.GROUP_ID_INFO Rslt = PJData.CProjectorData.GROUP_ID_INFO.Empty;

            foreach (PJData.CProjectorData.GROUP_ID_INFO give in PJData.CProjectorData.GROUP_ID_LIST)
            {
                if (str == give.Str) { Rslt = give; break; }
            }

            return Rslt;
        }

        /// <summary>
        /// Returns the first entry with exactly this value, or Empty; no bitwise combination is
        /// attempted here.
        /// </summary>
        public static PJData.CProjectorData.GROUP_ID_INFO GetGroupIDInfo(Int32 val)
        {
            PJData.CProjectorData.GROUP_ID_INFO Rslt = PJData.CProjectorData.GROUP_ID_INFO.Empty;

            foreach (PJData.CProjectorData.GROUP_ID_INFO give in PJData.CProjectorData.GROUP_ID_LIST)
            {
                if (val == give.Val) { Rslt = give; break; }
            }

            return Rslt;
        }
        #endregion
    }
}
