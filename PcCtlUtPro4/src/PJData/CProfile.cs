/*
 * Holds one display model's capability profile. The profile is read from an INI file through
 * IniFile.CIniFileAccess into protected fields, and read-only properties expose it. f_LoadProfile
 * is the entry point: it looks the model up in the Models section to get a profile name, resets
 * every field with f_SetDefault, then reads the Functions, PictureSelect, SoundSelect, SizeSelect,
 * PictureModeSelect, Image and Resource sections named from that profile, and finally the monitor
 * name. The section loaders run as a chain that stops at the first false result, and a failed load
 * resets the fields again. The two constructors without an INI file build a dummy profile with
 * every capability flag on, and the four CInputTerminalList fields are released through Dispose or
 * the finalizer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PJData
{
    /// <summary>
    /// Implements IDisposable only to release the four terminal lists that each constructor
    /// creates. Dispose(bool) does that release for both the explicit path and the finalizer path.
    /// </summary>
    public class CProfile 
        :
            IDisposable
    {
        // デストラクタ
		~CProfile()
        {
            // The finalizer passes false, but Dispose(bool) never looks at the flag. The four
            // lists are therefore disposed here as well, unless Dispose() already ran and
            // suppressed finalization.
            Dispose(false);
        }

        //他から参照される定数
    
        public const string HEAD_SECTION	    = "Header Info";
        /// <summary>
        /// f_LoadProfile joins each section constant to the profile name with a space. For example,
        /// profile P1 and this constant give the section "P1 Functions".
        /// </summary>
        public const string FUNC_SECTION		= "Functions";
        /// <summary>
        /// This constant and HEAD_SECTION are public for reference from other code. The loaders in
        /// this class build their section names only from FUNC, PSEL, SSEL, SIZESEL, PICMODESEL,
        /// IMAGE and RESOURCE.
        /// </summary>
        public const string TERM_SECTION		= "InputTerminal";
        /// <summary>
        /// f_LoadProfileInputTerm reads this section into m_itTerminals. It is the first section
        /// whose failure can stop a load.
        /// </summary>
        public const string PSEL_SECTION		= "PictureSelect";
        /// <summary>
        /// f_LoadProfileSoundTerm reads this section into m_itSoundTerminals. Its Count key must be
        /// non-zero or the whole load fails.
        /// </summary>
        public const string SSEL_SECTION		= "SoundSelect";
        /// <summary>
        /// f_LoadProfileTermList reads this section, and unlike the two terminal sections it also
        /// reads an EnabledN flag for each entry.
        /// </summary>
        public const string SIZESEL_SECTION		= "SizeSelect";
        /// <summary>
        /// This section goes through the same f_LoadProfileTermList as the size section and fills
        /// m_itPictureModeList and m_intPictureModeCount.
        /// </summary>
        public const string PICMODESEL_SECTION	= "PictureModeSelect";
        /// <summary>
        /// f_LoadProfile reads this section after the success chain and ignores the result, so a
        /// missing Resource section never makes a load fail.
        /// </summary>
        public const string RESOURCE_SECTION	= "Resource";
        /// <summary>
        /// f_LoadProfileModelImage reads only the File key of this section and accepts any value,
        /// including an empty one.
        /// </summary>
        public const string IMAGE_SECTION		= "Image";

        /// <summary>
        /// The value begins with a space, so it does not match a key spelled Dummy without one.
        /// </summary>
        public const string DUMMY_PROFILECODE	= " Dummy";       // Sinacsでダミー値に使うプロファイルキー

        /// <summary>
        /// This section maps each model key to a profile name. When the model has no entry here,
        /// f_LoadProfile returns false before touching any field.
        /// </summary>
        public const string MODELS_SECTION      = "Models";
        /// <summary>
        /// This key is used twice: as the model key that f_LoadUnknownProfile loads, and as the
        /// fallback key in MONITORNAME_SECTION when the requested model has no monitor name of its
        /// own.
        /// </summary>
        public const string UNKNOWN_PROFILE     = "Unknown";      // 不明プロファイルコード値を持たない機種用のプロファイルキー
        /// <summary>
        /// This section is keyed by model name, and its value becomes MonitorName after a
        /// successful load. The Unknown entry serves as the fallback value.
        /// </summary>
        public const string MONITORNAME_SECTION = "MonitorName";

        /// ---------------------------------
        ///  デフォルト機種データ
        /// ---------------------------------
        // SetSoundMuteOffCmdParam
        public const int DEF_VAL_SETSOUNDMUTEOFFCMDPARAM  = 0;
        // SetTileMatrixOffCmdParam
        public const int DEF_VAL_SETTILEMATRIXOFFCMDPARAM = 3;
        // DelayMSecAfterPowerCtrl
        public const int DEF_VAL_DELAYMSECAFTERPOWERCTRL  = 0;
        // DelayMSecAfterPowerOnSchedule
        public const int DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE  = 0;

        // インスタンスメンバ

        protected IniFile.CIniFileAccess m_IniFileAccess;               // プロファイルINIファイルクラス

        /// <summary>
        /// Only the constructors set this field: it is true for the two constructors without an INI
        /// file. Loading a profile later, even through f_LoadUnknownProfile, does not clear it.
        /// </summary>
        protected bool m_blnDummyProfile;                               // ダミーのプロファイルであることを示すフラグ

        // プロファイルの定義データ
        // H01	データチェック
        protected bool m_blnReqRemark;                                  // 除外  データ形式	0/1	1
        // H02	電源位置チェック
        protected bool m_blnReqPowerSts;                                // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// f_LoadProfileFunction reads each Req/Set field from an INI key of the same name
        /// (ReqPowerSts, SetPowerOn, SetPowerOff). An empty value reads as true.
        /// </summary>
        protected bool m_blnSetPowerOn;                                 // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// Power-off is a separate key from power-on, so a profile can enable one and not the
        /// other.
        /// </summary>
        protected bool m_blnSetPowerOff;                                // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H03	水平周波数チェック
        protected bool m_blnReqHFrequency;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	上位1バイトは0
        // H04	垂直周波数チェック
        protected bool m_blnReqVFrequency;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	上位1バイトは0
        // H05	同期極性チェック
        protected bool m_blnReqSyncPolarity;                            // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H06	画質チェック
        protected bool m_blnReqGainPicture;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field pairs with m_blnReqGainPicture through the keys ReqGainPicture and
        /// SetGainPicture, and both read as true when empty.
        /// </summary>
        protected bool m_blnSetGainPicture;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H07	音質チェック
        protected bool m_blnReqGainVolume;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field is loaded from the SetGainVolume key with the same empty-means-true rule as
        /// its Req partner.
        /// </summary>
        protected bool m_blnSetGainVolume;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H08	MACアドレスの取得
        protected bool m_blnReqMACAddress;                              // 任意（省略時は1）	
        // H09	機種名の取得（CheckMode未サポート機種での取込）
        protected bool m_blnReqMonitorName;                             // 定義必須（省略時は1）
        // H10	設定保存
        protected bool m_blnSetSettingSave;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	機種不一致エラーが発生した場合に設定に成功していて不具合が有るのでその救済
        // H11	マルチ入力設定
        protected bool m_blnReqMultiSettings;                           // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetMultiSettings key. Its standby counterpart is a separate
        /// Req flag with its own key.
        /// </summary>
        protected bool m_blnSetMultiSettings;                           // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H12	ファン設定
        protected bool m_blnReqFanControl;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetFanControl key. f_SetDefault turns it off and f_SetDummy
        /// turns it on.
        /// </summary>
        protected bool m_blnSetFanControl;                              // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H13	入力切換
        protected bool m_blnReqPictureSelect;                           // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetPictureSelect key. It controls switching only; the list of
        /// inputs lives in m_itTerminals.
        /// </summary>
        protected bool m_blnSetPictureSelect;                           // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H14	音声切換
        protected bool m_blnReqSoundSelect;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetSoundSelect key. The choices for the sound input live in
        /// m_itSoundTerminals.
        /// </summary>
        protected bool m_blnSetSoundSelect;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H15	音声ミュート
        protected bool m_blnReqSoundMute;                               // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetSoundMute key. The data byte used for the off command is
        /// the separate m_intSetSoundMuteOffCmdParam.
        /// </summary>
        protected bool m_blnSetSoundMute;                               // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H16	機種専用ピクチャモード
        protected bool m_blnReqPictureMode;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetPictureMode key. The mode choices are in
        /// m_itPictureModeList, each carrying its own enabled flag.
        /// </summary>
        protected bool m_blnSetPictureMode;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H17	表示設定
        protected bool m_blnReqSize;                                    // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetSize key. The size choices are in m_itSizeSelectList.
        /// </summary>
        protected bool m_blnSetSize;                                    // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H18	電源ＯＦＦ中OSD表示設定
        protected bool m_blnReqDispOSD;                                 // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field comes from the SetDispOSD key and follows the same rule: empty means true,
        /// and only TRUE in any case means true.
        /// </summary>
        protected bool m_blnSetDispOSD;                                 // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H19	機器動作時間
        protected bool m_blnReqOnTime;                                  // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H20	累計動作時間
        protected bool m_blnReqTotalTime;                               // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H21	機器固有ID
        protected bool m_blnReqSerialNumber;                            // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H22	装置内部温度
        protected bool m_blnReqTemperature1;                            // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	吸気口温度
        /// <summary>
        /// Each of the three temperature flags is read from its own key, so a model can report some
        /// sensors and not others.
        /// </summary>
        protected bool m_blnReqTemperature2;                            // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	排気口温度
        /// <summary>
        /// ReqTemperature3 reads as true when empty, like the other two temperature keys.
        /// </summary>
        protected bool m_blnReqTemperature3;                            // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	色温度センサ基板温度
        // H27	SetSoundMute                                                        
        protected int m_intSetSoundMuteOffCmdParam;                     // 定義必須（省略時は0）	機種毎にOFFコマンドのデータ
        // H28	SetTileMatrix                                                       
        protected int m_intSetTileMatrixOffCmdParam;                    // 定義必須（省略時は3）	機種毎にOFFコマンドのデータ
        // H25	電源制御後のデータ送信間隔
        protected int m_intDelayMSecAfterPowerCtrl;                     // 定義必須（省略時は0）	機種毎に設定値	単位はｍｓＥＣ
        // H26	電源 ON 時自動応答対応
        protected bool m_blnReqMACAddressStandby;                       // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        /// <summary>
        /// Each Standby flag is read from its own key with Standby appended and defaults to true by
        /// itself. It does not inherit the matching non-standby flag; only the on-time and
        /// total-time standby flags do that.
        /// </summary>
        protected bool m_blnReqPictureSelectStandby;                    // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqSoundSelectStandby;                      // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqSoundMuteStandby;                        // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqDispOSDStandby;                          // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqPictureModeStandby;                      // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqSizeStandby;                             // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqFanControlStandby;                       // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqMultiSettingsStandby;                    // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqHFrequencyStandby;                       // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqVFrequencyStandby;                       // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqSyncPolarityStandby;                     // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqTemperature1Standby;                     // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqTemperature2Standby;                     // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqTemperature3Standby;                     // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqGainPictureStandby;                      // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        protected bool m_blnReqGainVolumeStandby;                       // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H29	251（FBh）（グループIDの取得・設定）によるチェック
        protected bool m_blnReqGroupID;                                 // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H30	（FB45）の電源ON時自動応答
        protected bool m_blnReqGroupIDStandby;                          // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H31	SinacS制御時の動作切り分け
        protected bool m_blnUseDisplayID;                               // 定義必須（省略時は0）	機種毎に 1:ディスプレイIDを使用する／ 0:使用しない	
        // H32	光源寿命の取得
        protected bool m_blnReqPowerLamp;                               // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H33	光源寿命の自動応答
        protected bool m_blnReqPowerLampStandby;                        // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H34	光源寿命のクリア
        protected bool m_blnSetPowerLamp;                               // 定義必須（省略時は1）	機種毎に 1:チェックする／0:チェックしない	
        // H35	機器動作時間の自動応答
        protected bool m_blnReqOnTimeStandby;                           // 定義必須（省略時はH19の値）	機種毎に 1:チェックする／0:チェックしない	
        // H36	累積動作時間の自動応答
        protected bool m_blnReqTotalTimeStandby;                        // 定義必須（省略時はH20の値）	機種毎に 1:チェックする／0:チェックしない	
        // H37	スケジュール対象機器のスタンバイ制御後のデータ送信間隔
        protected int m_intDelayMSecAfterPowerOnSchedule;               // 定義必須（省略時は0）	機種毎に設定値	単位はｍｓＥＣ
        // H38	プロジェクター名の取得と設定
        protected bool m_blnReqProjectorName;                           // 1:チェックする／0:チェックしない	
        /// <summary>
        /// f_LoadProfileFunction never reads this flag, or any flag after it down to
        /// m_blnReqLampMode, from the INI file. It sets them to true, while f_SetDefault sets them
        /// to false.
        /// </summary>
        protected bool m_blnSetProjectorName;                           // 1:チェックする／0:チェックしない	
        // H39	ランプ リモート 時間 取得
        protected bool m_blnReqRemainingLampTime;                       // 1:チェックする／0:チェックしない	
        // H40	ランプ リモート 2 時間 取得
        protected bool m_blnReqRemainingLamp2Time;                      // 1:チェックする／0:チェックしない	
        // H41	フィルター時間 リモート取得
        protected bool m_blnReqRemainingFilterUsage;                    // 1:チェックする／0:チェックしない	
        // H43	Input terminal切替
        protected bool m_blnReqInputTerminal;                           // 1:チェックする／0:チェックしない	
        /// <summary>
        /// This field is fixed to true by f_LoadProfileFunction whatever the section contains.
        /// </summary>
        protected bool m_blnSetInputTerminal;                           // 1:チェックする／0:チェックしない	
        // H44	Source Name取得
        protected bool m_blnReqSourceName;                              // 1:チェックする／0:チェックしない	
        // H45	ピクチャミュート制御
        protected bool m_blnReqPicMuteSts;                              // 1:チェックする／0:チェックしない	
        /// <summary>
        /// Picture-mute on and off are fixed to true by f_LoadProfileFunction, together with the
        /// status flag.
        /// </summary>
        protected bool m_blnSetPicMuteOn;                               // 1:チェックする／0:チェックしない	
        protected bool m_blnSetPicMuteOff;                              // 1:チェックする／0:チェックしない	
        // H46	音声ミュート制御
        protected bool m_blnReqSndMuteSts;                              // 1:チェックする／0:チェックしない	
        /// <summary>
        /// Sound-mute on and off are fixed to true by f_LoadProfileFunction. They are separate from
        /// the INI-driven m_blnSetSoundMute above.
        /// </summary>
        protected bool m_blnSetSndMuteOn;                               // 1:チェックする／0:チェックしない	
        protected bool m_blnSetSndMuteOff;                              // 1:チェックする／0:チェックしない	
        // H47	OSDミュート制御
        protected bool m_blnReqOsdMuteSts;                              // 1:チェックする／0:チェックしない	
        /// <summary>
        /// OSD-mute on and off are fixed to true by f_LoadProfileFunction, like the picture and
        /// sound mute flags.
        /// </summary>
        protected bool m_blnSetOsdMuteOn;                               // 1:チェックする／0:チェックしない	
        protected bool m_blnSetOsdMuteOff;                              // 1:チェックする／0:チェックしない	
        // H48	フリーズ対応可否設定
        protected int m_intFreezeSupported;                             // フリーズ対応可否
        // H49	プロジェクター名の長さ3
        protected bool m_blnReqLongModelName;                           // 1:チェックする／0:チェックしない	

        ///  H50	ラップタイム対応　 ②定義の追加  機種プロファイルに「lamp mode取得可否」を追加する。
        protected bool m_blnReqLampMode;                                // 1:チェックする／0:チェックしない	
        // 機種プロファイルのモデル画像
        protected string m_strModelImage;                               // 機種画像ファイルの名前

        // 機種プロファイルの入力する映像信号一覧
        protected int m_intTerminalCount;                               // 映像信号数
        /// <summary>
        /// This list holds the video inputs as code and name pairs. f_SetDefault and f_SetDummy
        /// clear it and f_LoadProfileInputTerm fills it. m_intTerminalCount is stored separately
        /// and equals the number of entries that the last load added.
        /// </summary>
        protected CInputTerminalList m_itTerminals;                     // 映像信号一覧

        // 機種プロファイルの入力する音声信号一覧
        protected int m_intSoundTerminalCount;                          // 音声信号数
        /// <summary>
        /// This list holds the sound inputs, filled by f_LoadProfileSoundTerm. Its count is kept in
        /// m_intSoundTerminalCount.
        /// </summary>
        protected CInputTerminalList m_itSoundTerminals;                // 音声信号一覧

        // 機種プロファイルの表示サイズ一覧
        protected int m_intSizeSelectCount;                             // 表示サイズ数
        /// <summary>
        /// This list holds the size choices, filled through f_LoadProfileTermList, which passes a
        /// per-entry enabled flag to Add.
        /// </summary>
        protected CInputTerminalList m_itSizeSelectList;                // 表示サイズ一覧

        // 機種プロファイルの機種専用ピクチャモード一覧
        protected int m_intPictureModeCount;                            // 機種専用ピクチャモード数
        /// <summary>
        /// This list holds the picture modes, filled through f_LoadProfileTermList from the
        /// PictureModeSelect section, each entry with its own enabled flag.
        /// </summary>
        protected CInputTerminalList m_itPictureModeList;               // 機種専用ピクチャモード一覧

        // 機種プロファイルの機種専用ピクチャモードの調整値の変更可否
        protected string m_strBrightnessName;                           // Brightnessの名称
        /// <summary>
        /// This flag is true only when the Resource section has a non-empty BrightnessName. After a
        /// reset it is false and the name is empty.
        /// </summary>
        protected bool m_blnIsDefinedBrightnessName;                    // Brightnessが定義されていればtrue
        protected string m_strBlackLevelName;                           // BlackLevelの名称
        /// <summary>
        /// This flag is set from the result of f_LoadProfileResourceName for the BlackLevelName
        /// key.
        /// </summary>
        protected bool m_blnIsDefinedBlackLevelName;                    // BlackLevelが定義されていればtrue
        protected string m_strHueName;                                  // Hueの名称
        /// <summary>
        /// This flag is set from the result of f_LoadProfileResourceName for the HueName key.
        /// </summary>
        protected bool m_blnIsDefinedHueName;                           // Hueが定義されていればtrue

        // 機種プロファイルの機種名と機種コード
        protected string m_strModelName;                                // プロファイル名   H0、H9
        /// <summary>
        /// f_IsEffectMdlCode sets this to 6 or 8 as soon as the length check passes, even if the
        /// hex parse fails afterwards. It stays 0 if that method is never called.
        /// </summary>
        protected int m_intModelCodeLen;                                // 機種コードのバイト数H3、H4
        /// <summary>
        /// Packed model code, highest byte first: Model, Type, Year, Base.
        /// </summary>
        protected int m_lngModelCode;                                   // 機種コード H0、H9
        /// <summary>
        /// This field is null until a load succeeds. f_SetDefault does not reset it, so a failed
        /// reload keeps the earlier name.
        /// </summary>
        protected string m_strMonitorName;                              // 機種名

        // プロファイルのロードモードフラグ
        protected bool m_blnSingleProfileMode;                          // プロファイル個別ロードモード

        // 言語パラメータ
        protected CultureLib.CLanguageCodeTable.LANGUAGE_CODE m_lcLanguageCode;    // 言語コード値

        // コンストラクタ

        /// <summary>
        /// 新規通常インスタンスを作成する
        /// </summary>
        /// <param name="iniFile">プロファイルINIファイルクラス</param>
        public CProfile(IniFile.CIniFileAccess iniFile, CultureLib.CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            // Creates a normal instance in single-profile mode: at load time, names that carry
            // comma-separated translations are reduced to the column for lcLanguage. The lists
            // must exist before any load, because f_SetDefault calls Clear on them.
            m_itTerminals = new CInputTerminalList();
            m_itSoundTerminals = new CInputTerminalList();
            m_itSizeSelectList = new CInputTerminalList();
            m_itPictureModeList = new CInputTerminalList();

            m_blnSingleProfileMode = true;
            m_lcLanguageCode = lcLanguage;
            m_IniFileAccess = iniFile;
            m_lngModelCode  = 0;
            m_blnDummyProfile = false;
        }

        /// <summary>
        /// 新規通常インスタンスを作成する
        /// </summary>
        /// <param name="iniFile">プロファイルINIファイルクラス</param>
        public CProfile(IniFile.CIniFileAccess iniFile)
        {
            // Works like the language constructor, but with single-profile mode off, so the
            // loaders keep the whole comma-separated name string. The language code is set to
            // English, but no loader consults it while this mode is off.
            m_itTerminals = new CInputTerminalList();
            m_itSoundTerminals = new CInputTerminalList();
            m_itSizeSelectList = new CInputTerminalList();
            m_itPictureModeList = new CInputTerminalList();

            m_blnSingleProfileMode = false;
            m_lcLanguageCode = CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            m_IniFileAccess = iniFile;
            m_lngModelCode  = 0;
            m_blnDummyProfile = false;
        }

        /// <summary>
        /// 新規ダミーインスタンスを作成する
        /// </summary>
        public CProfile(CultureLib.CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
        {
            // Creates a dummy instance with no INI file. The lists are created before f_SetDummy
            // runs, because it calls Clear on each of them.
            m_itTerminals = new CInputTerminalList();
            m_itSoundTerminals = new CInputTerminalList();
            m_itSizeSelectList = new CInputTerminalList();
            m_itPictureModeList = new CInputTerminalList();

            m_blnSingleProfileMode = true;
            m_lcLanguageCode = lcLanguage;
            // With no INI file set, any load must supply one first; f_LoadUnknownProfile does this
            // before calling f_LoadProfile.
            m_IniFileAccess = null;         
            m_lngModelCode = 0;       
            m_blnDummyProfile = true;
            // f_SetDummy runs last, so the flags it turns on are the instance's initial state.
            f_SetDummy();
        }

        /// <summary>
        /// 新規ダミーインスタンスを作成する
        /// </summary>
        public CProfile()
        {
            // Creates a dummy instance with single-profile mode off and English as the language,
            // then turns every capability flag on through f_SetDummy.
            m_itTerminals = new CInputTerminalList();
            m_itSoundTerminals = new CInputTerminalList();
            m_itSizeSelectList = new CInputTerminalList();
            m_itPictureModeList = new CInputTerminalList();

			m_blnSingleProfileMode = false;
           	m_lcLanguageCode = CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
            m_IniFileAccess = null;			
            m_lngModelCode  = 0;
            m_blnDummyProfile = true;
            f_SetDummy();
        }

        /// <summary>
        /// Forwards to f_ReleaseLists and releases the same four lists that Dispose(bool) releases.
        /// </summary>
        private void f_Destruct()
        {
            f_ReleaseLists();
        }

        /// <summary>
        /// Disposes the video, sound, size and picture-mode lists in turn and skips any field that
        /// is null. The fields are not set to null afterwards.
        /// </summary>
        private void f_ReleaseLists()
        {
            m_itTerminals?.Dispose();

            m_itSoundTerminals?.Dispose();

            m_itSizeSelectList?.Dispose();

            m_itPictureModeList?.Dispose();
        }

        // プロファイルクラスをデフォルト値でセットする
        protected void f_SetDefault()
        {
            // ファンクション値
            m_blnReqRemark = false;
            // Turns every capability flag off and sets the numeric parameters to the DEF_VAL
            // constants, freeze support to 0, all four lists and counts to empty, and the resource
            // names to empty and undefined. f_LoadProfile calls it before reading and again after
            // a failure. It leaves the model name, monitor name, model image, model code and dummy
            // flag as they are.
            m_blnReqPowerSts = false;
            m_blnSetPowerOn = false;
            m_blnSetPowerOff = false;
            m_blnReqHFrequency = false;
            m_blnReqVFrequency = false;
            m_blnReqSyncPolarity = false;
            m_blnReqGainPicture = false;
            m_blnSetGainPicture = false;
            m_blnReqGainVolume = false;
            m_blnSetGainVolume = false;
            m_blnReqMACAddress = false;
            m_blnReqMonitorName = false;
            m_blnSetSettingSave = false;
            m_blnReqMultiSettings = false;
            m_blnSetMultiSettings = false;
            m_blnReqFanControl = false;
            m_blnSetFanControl = false;
            m_blnReqPictureSelect = false;
            m_blnSetPictureSelect = false;
            m_blnReqSoundSelect = false;
            m_blnSetSoundSelect = false;
            m_blnReqSoundMute = false;
            m_blnSetSoundMute = false;
            m_blnReqPictureMode = false;
            m_blnSetPictureMode = false;
            m_blnReqSize = false;
            m_blnSetSize = false;
            m_blnReqDispOSD = false;
            m_blnSetDispOSD = false;
            m_blnReqOnTime = false;
            m_blnReqTotalTime = false;
            m_blnReqSerialNumber = false;
            m_blnReqTemperature1 = false;
            m_blnReqTemperature2 = false;
            m_blnReqTemperature3 = false;
            // The numeric parameters take the same DEF_VAL constants that GetIniInt falls back to
            // in f_LoadProfileFunction, so a reset instance and a profile with those keys absent
            // give equal values.
            m_intSetSoundMuteOffCmdParam = DEF_VAL_SETSOUNDMUTEOFFCMDPARAM;
            m_intSetTileMatrixOffCmdParam = DEF_VAL_SETTILEMATRIXOFFCMDPARAM;
            m_intDelayMSecAfterPowerCtrl = DEF_VAL_DELAYMSECAFTERPOWERCTRL;
            m_blnReqMACAddressStandby = false;
            m_blnReqPictureSelectStandby = false;
            m_blnReqSoundSelectStandby = false;
            m_blnReqSoundMuteStandby = false;
            m_blnReqDispOSDStandby = false;
            m_blnReqPictureModeStandby = false;
            m_blnReqSizeStandby = false;
            m_blnReqFanControlStandby = false;
            m_blnReqMultiSettingsStandby = false;
            m_blnReqHFrequencyStandby = false;
            m_blnReqVFrequencyStandby = false;
            m_blnReqSyncPolarityStandby = false;
            m_blnReqTemperature1Standby = false;
            m_blnReqTemperature2Standby = false;
            m_blnReqTemperature3Standby = false;
            m_blnReqGainPictureStandby = false;
            m_blnReqGainVolumeStandby = false;
            m_blnReqGroupID = false;                // グループID取得
            m_blnReqGroupIDStandby = false;        // グループIDの自動応答
            m_blnUseDisplayID = false;              // SinacS制御を使用する
            m_blnReqPowerLamp = false;              // 光源寿命の取得
            m_blnReqPowerLampStandby = false;       // 光源寿命の自動応答
            m_blnSetPowerLamp = false;              // 光源寿命のクリア
            m_blnReqOnTimeStandby = false;          // 機器動作時間の自動応答
            m_blnReqTotalTimeStandby = false;       // 累積動作時間の自動応答
            // The schedule delay resets to DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE, which is 0.
            m_intDelayMSecAfterPowerOnSchedule = DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE;  // スケジュール対象機器のスタンバイ制御後のデータ送信間隔
            m_blnReqProjectorName = false;          // プロジェクター名の取得と設定
            m_blnSetProjectorName = false;
            m_blnReqRemainingLampTime = false;      // ランプ リモート 時間 取得
            m_blnReqRemainingLamp2Time = false;     // ランプ リモート 2 時間 取得
            m_blnReqRemainingFilterUsage = false;   // フィルター時間 リモート取得
            m_blnReqInputTerminal = false;          // Input terminal切替
            m_blnSetInputTerminal = false;
            m_blnReqSourceName = false;             // Source Name取得
            m_blnReqPicMuteSts = false;             // ピクチャミュート制御
            m_blnSetPicMuteOn = false;
            m_blnSetPicMuteOff = false;
            m_blnReqSndMuteSts = false;             // 音声ミュート制御
            m_blnSetSndMuteOn = false;
            m_blnSetSndMuteOff = false;
            m_blnReqOsdMuteSts = false;             // OSDミュート制御
            m_blnSetOsdMuteOn = false;
            m_blnSetOsdMuteOff = false;
            // This is 0 here and in f_SetDummy, while f_LoadProfileFunction sets it to 1.
            // FreezeSupported is therefore 1 only after a function section has been read.
            m_intFreezeSupported = 0;               // フリーズ対応可否設定
            m_blnReqLongModelName = false;          // プロジェクター名の長さ3
            m_blnReqLampMode = false;               // ランプモードの取得

            // ファンクション以外
            m_intTerminalCount = 0;
            // Clear reuses the list objects created in the constructor, so references obtained
            // earlier through Terminals and similar properties stay the same objects and see the
            // new contents.
            m_itTerminals.Clear();
            m_intSoundTerminalCount = 0;
            m_itSoundTerminals.Clear();
            m_intSizeSelectCount = 0;
            m_itSizeSelectList.Clear();
            m_intPictureModeCount = 0;
            m_itPictureModeList.Clear();
            
            // リソース
            m_strBrightnessName = "";
            // Each name goes back to empty and undefined, so a later load that finds no Resource
            // entry leaves them in this state.
            m_blnIsDefinedBrightnessName = false;
            m_strBlackLevelName = "";
            m_blnIsDefinedBlackLevelName = false;
            m_strHueName = "";
            m_blnIsDefinedHueName = false;
        }


        /// <summary>
        /// Turns on every boolean capability flag, including m_blnUseDisplayID, whose INI default
        /// is false. The numeric parameters keep their DEF_VAL values and freeze support stays 0.
        /// The lists and resource names are emptied exactly as in f_SetDefault.
        /// </summary>
        protected void f_SetDummy()
        {
            // ファンクション値
            m_blnReqRemark = true;
            m_blnReqPowerSts = true;
            m_blnSetPowerOn = true;
            m_blnSetPowerOff = true;
            m_blnReqHFrequency = true;
            m_blnReqVFrequency = true;
            m_blnReqSyncPolarity = true;
            m_blnReqGainPicture = true;
            m_blnSetGainPicture = true;
            m_blnReqGainVolume = true;
            m_blnSetGainVolume = true;
            m_blnReqMACAddress = true;
            m_blnReqMonitorName = true;
            m_blnSetSettingSave = true;
            m_blnReqMultiSettings = true;
            m_blnSetMultiSettings = true;
            m_blnReqFanControl = true;
            m_blnSetFanControl = true;
            m_blnReqPictureSelect = true;
            m_blnSetPictureSelect = true;
            m_blnReqSoundSelect = true;
            m_blnSetSoundSelect = true;
            m_blnReqSoundMute = true;
            m_blnSetSoundMute = true;
            m_blnReqPictureMode = true;
            m_blnSetPictureMode = true;
            m_blnReqSize = true;
            m_blnSetSize = true;
            m_blnReqDispOSD = true;
            m_blnSetDispOSD = true;
            m_blnReqOnTime = true;
            m_blnReqTotalTime = true;
            m_blnReqSerialNumber = true;
            m_blnReqTemperature1 = true;
            m_blnReqTemperature2 = true;
            m_blnReqTemperature3 = true;
            m_intSetSoundMuteOffCmdParam = DEF_VAL_SETSOUNDMUTEOFFCMDPARAM;
            m_intSetTileMatrixOffCmdParam = DEF_VAL_SETTILEMATRIXOFFCMDPARAM;
            m_intDelayMSecAfterPowerCtrl = DEF_VAL_DELAYMSECAFTERPOWERCTRL;
            m_blnReqMACAddressStandby = true;
            m_blnReqPictureSelectStandby = true;
            m_blnReqSoundSelectStandby = true;
            m_blnReqSoundMuteStandby = true;
            m_blnReqDispOSDStandby = true;
            m_blnReqPictureModeStandby = true;
            m_blnReqSizeStandby = true;
            m_blnReqFanControlStandby = true;
            m_blnReqMultiSettingsStandby = true;
            m_blnReqHFrequencyStandby = true;
            m_blnReqVFrequencyStandby = true;
            m_blnReqSyncPolarityStandby = true;
            m_blnReqTemperature1Standby = true;
            m_blnReqTemperature2Standby = true;
            m_blnReqTemperature3Standby = true;
            m_blnReqGainPictureStandby = true;
            m_blnReqGainVolumeStandby = true;
            m_blnReqGroupID = true;                 // グループID取得
            m_blnReqGroupIDStandby = true;          // グループIDの自動応答
            // m_blnUseDisplayID is on here even though an empty INI value gives false in
            // f_LoadProfileFunction.
            m_blnUseDisplayID = true;               // SinacS制御を使用する
            m_blnReqPowerLamp = true;               // 光源寿命の取得
            m_blnReqPowerLampStandby = true;        // 光源寿命の自動応答
            m_blnSetPowerLamp = true;               // 光源寿命のクリア
            m_blnReqOnTimeStandby = true;           // 機器動作時間の自動応答
            m_blnReqTotalTimeStandby = true;        // 累積動作時間の自動応答
            m_intDelayMSecAfterPowerOnSchedule = DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE;  // スケジュール対象機器のスタンバイ制御後のデータ送信間隔
            m_blnReqProjectorName = true;           // プロジェクター名の取得と設定
            m_blnSetProjectorName = true;
            m_blnReqRemainingLampTime = true;       // ランプ リモート 時間 取得
            m_blnReqRemainingLamp2Time = true;      // ランプ リモート 2 時間 取得
            m_blnReqRemainingFilterUsage = true;    // フィルター時間 リモート取得
            m_blnReqInputTerminal = true;           // Input terminal切替
            m_blnSetInputTerminal = true;
            m_blnReqSourceName = true;              // Source Name取得
            m_blnReqPicMuteSts = true;              // ピクチャミュート制御
            m_blnSetPicMuteOn = true;
            m_blnSetPicMuteOff = true;
            m_blnReqSndMuteSts = true;              // 音声ミュート制御
            m_blnSetSndMuteOn = true;
            m_blnSetSndMuteOff = true;
            m_blnReqOsdMuteSts = true;              // OSDミュート制御
            m_blnSetOsdMuteOn = true;
            m_blnSetOsdMuteOff = true;
            m_intFreezeSupported = 0;               // フリーズ対応可否設定
            m_blnReqLongModelName = true;           // プロジェクター名の長さ3
            m_blnReqLampMode = true;
            // ファンクション以外
            m_intTerminalCount = 0;
            m_itTerminals.Clear();
            m_intSoundTerminalCount = 0;
            m_itSoundTerminals.Clear();
            m_intSizeSelectCount = 0;
            m_itSizeSelectList.Clear();
            m_intPictureModeCount = 0;
            m_itPictureModeList.Clear();

            // リソース
            m_strBrightnessName = "";
            m_blnIsDefinedBrightnessName = false;
            m_strBlackLevelName = "";
            m_blnIsDefinedBlackLevelName = false;
            m_strHueName = "";
            m_blnIsDefinedHueName = false;
        }

        // 機種コード文字列（6桁または8桁の16進）を数値に変換する（無効な場合は-1）
        protected int f_IsEffectMdlCode(string strMdlCode)
        {
            // Reads strMdlCode.Length first, so a null argument throws here. Only lengths of 6 or
            // 8 pass; any other length returns -1 without touching m_intModelCodeLen.
            int intLen = strMdlCode.Length;
            string strCode1;
            string strCode2;
            string strCode3;
            string strCode4;
            int intCode1, intCode2, intCode3, intCode4;

            switch (intLen)
            {
                case 8:
                case 6:
                    // The length is recorded before the parse, so it stays 6 or 8 even when the
                    // method later returns -1.
                    m_intModelCodeLen = intLen;
                    break;
                default:
                    return -1;
            }

            // Splits the code into two-digit fields, highest byte first. For 12345678 the fields
            // are 12, 34, 56 and 78.
            strCode1 = strMdlCode.Substring(0, 2);
            strCode2 = strMdlCode.Substring(2, 2);
            strCode3 = strMdlCode.Substring(4, 2);
            if (m_intModelCodeLen == 8)
            {
                strCode4 = strMdlCode.Substring(6, 2);
            }
            else
            {
                // A 6-digit code takes FF as its fourth byte, so 123456 packs as 0x123456FF.
                strCode4 = "FF";
            }

            // Convert.ToUInt32 with base 16 throws on non-hex text such as 12G456, and the catch
            // turns any such exception into -1.
            try
            {
                intCode1 = (int)Convert.ToUInt32(strCode1, 16);
                intCode2 = (int)Convert.ToUInt32(strCode2, 16);
                intCode3 = (int)Convert.ToUInt32(strCode3, 16);
                intCode4 = (int)Convert.ToUInt32(strCode4, 16);
            }
            catch (Exception)
            {
                return -1;
            }

            // Each shift moves the bytes already packed up by one byte, so 12345678 gives
            // 0x12345678. A first field of 80 or more lands in the sign bit and gives a negative
            // int. The packed value is only returned; this method does not store it in
            // m_lngModelCode.
            return ((intCode1 << 8 | intCode2) << 8 | intCode3) << 8 | intCode4;
        }

        // プロパティ

        // ダミーのプロファイルであることを示すフラグ
        public bool IsDummyProfile
        {
            // The value is fixed at construction: true only for the two constructors without an
            // INI file.
            get
            {
                return m_blnDummyProfile;
            }
        }

        // H01	データチェック

        // データチェック要否フラグ
        public bool ReqRemarkEnabled
        {
            get
            {
                // This getter, like the other capability getters, returns whatever was last
                // written by f_SetDefault (false), f_SetDummy (true) or f_LoadProfileFunction (the
                // INI value, true when empty).
                return m_blnReqRemark;
            }
        }

        // H02	電源位置チェック

        // 電源位置チェック要否フラグ
        public bool ReqPowerStsEnabled
        {
            get
            {
                // Comes from the ReqPowerSts key. A value of 1 reads as false, because only the
                // text TRUE counts.
                return m_blnReqPowerSts;
            }
        }
        // 電源オン実行指示の編集不可実行の有無フラグ
        public bool SetPowerOnEnabled
        {
            get
            {
                // Comes from the SetPowerOn key and is true when the key is empty.
                return m_blnSetPowerOn;
            }
        }

        // 電源オフ実行指示の編集不可実行の有無フラグ
        public bool SetPowerOffEnabled
        {
            get
            {
                return m_blnSetPowerOff;
            }
        }

        // H03	水平周波数チェック

        // 水平周波数チェック要否フラグ
        public bool ReqHFrequencyEnabled
        {
            get
            {
                // Comes from the ReqHorizontalFrequency key, so the INI spelling differs from the
                // short HFrequency name used here.
                return m_blnReqHFrequency;
            }
        }

        // H04	垂直周波数チェック

        // 垂直周波数チェック要否フラグ
        public bool ReqVFrequencyEnabled
        {
            get
            {
                // Comes from the ReqVerticalFrequency key and is true when the key is empty.
                return m_blnReqVFrequency;
            }
        }

        //	H05	同期極性チェック

        // 同期極性チェック要否フラグ
        public bool ReqSyncPolarityEnabled
        {
            get
            {
                return m_blnReqSyncPolarity;
            }
        }

        // H06	画質チェック

        // 画質設定値チェック要否フラグ
        public bool ReqGainPictureEnabled
        {
            get
            {
                return m_blnReqGainPicture;
            }
        }
        // 画質情報設定の編集不可実行の有無フラグ
        public bool SetGainPictureEnabled
        {
            get
            {
                return m_blnSetGainPicture;
            }
        }

        // H07	音質チェック

        // 音質設定値チェック要否フラグ
        public bool ReqGainVolumeEnabled
        {
            get
            {
                return m_blnReqGainVolume;
            }
        }
        // 音質情報設定の編集不可実行の有無フラグ
        public bool SetGainVolumeEnabled
        {
            get
            {
                return m_blnSetGainVolume;
            }
        }

        // H08	MACアドレスの取得
        // MACアドレスの取得の要否フラグ
        public bool ReqMACAddressEnabled
        {
            get
            {
                return m_blnReqMACAddress;
            }
        }

        // H09	機種名の取得（CheckMode未サポート機種での取込）

        // 機種名の取得の要否
        public bool ReqMonitorNameEnabled
        {
            get
            {
                // Backed by the ReqModelName key, not a key named ReqMonitorName.
                return m_blnReqMonitorName;
            }
        }

        // H10	設定保存

        // 設定保存指示の編集不可実行の有無フラグ
        public bool SetSettingSaveEnabled
        {
            get
            {
                // Comes from the SetSettingSave key; an empty value gives true.
                return m_blnSetSettingSave;
            }
        }

        // H11	マルチ入力設定

        //	マルチ入力設定取得の要否
        public bool ReqMultiSettingsEnabled
        {
            get
            {
                return m_blnReqMultiSettings;
            }
        }
        // マルチ入力設定指示の編集不可実行の有無フラグ
        public bool SetMultiSettingsEnabled
        {
            get
            {
                return m_blnSetMultiSettings;
            }
        }

        // H12	ファン設定

        //	ファン設定値取得の要否
        public bool ReqFanControlEnabled
        {
            get
            {
                return m_blnReqFanControl;
            }
        }
        // ファン設定指示の編集不可実行の有無フラグ
        public bool SetFanControlEnabled
        {
            get
            {
                return m_blnSetFanControl;
            }
        }

        // H13	入力切換

        // 入力切換値取得の要否
        public bool ReqPictureSelectEnabled
        {
            get
            {
                return m_blnReqPictureSelect;
            }
        }
        // 入力切換指示の編集不可実行の有無フラグ
        public bool SetPictureSelectEnabled
        {
            get
            {
                return m_blnSetPictureSelect;
            }
        }


        // H14	音声切換

        //	音声切換値取得の要否
        public bool ReqSoundSelectEnabled
        {
            get
            {
                return m_blnReqSoundSelect;
            }
        }
        // 音声切換指示の編集不可実行の有無フラグ
        public bool SetSoundSelectEnabled
        {
            get
            {
                return m_blnSetSoundSelect;
            }
        }

        // H15	音声ミュート

        // 音声ミュート取得の要否
        public bool ReqSoundMuteEnabled
        {
            get
            {
                return m_blnReqSoundMute;
            }
        }
        // 音声ミュート制御の編集不可実行の有無フラグ
        public bool SetSoundMuteEnabled
        {
            get
            {
                return m_blnSetSoundMute;
            }
        }

        // H16	機種専用ピクチャモード

        // 機種専用ピクチャモードの取得の要否
        public bool ReqPictureModeEnabled
        {
            get
            {
                return m_blnReqPictureMode;
            }
        }
        // 機種専用ピクチャモードの切換指示の編集不可実行の有無フラグ
        public bool SetPictureModeEnabled
        {
            get
            {
                return m_blnSetPictureMode;
            }
        }

        // H17	表示設定

        // 表示サイズの取得の要否
        public bool ReqSizeEnabled
        {
            get
            {
                return m_blnReqSize;
            }
        }
        // 表示サイズの切換指示の編集不可実行の有無フラグ
        public bool SetSizeEnabled
        {
            get
            {
                return m_blnSetSize;
            }
        }

        // H18	電源ＯＦＦ中OSD表示設定

        // OSD表示設定取得の要否
        public bool ReqDispOSDEnabled
        {
            get
            {
                return m_blnReqDispOSD;
            }
        }
        // ＯＳＤ表示指示の編集不可実行の有無フラグ
        public bool SetDispOSDEnabled
        {
            get
            {
                return m_blnSetDispOSD;
            }
        }

        // H19	機器動作時間

        // 機器動作時間取得の要否
        public bool ReqOnTimeEnabled
        {
            get
            {
                // Also supplies the default for ReqOnTimeStandbyEnabled when that key is empty.
                return m_blnReqOnTime;
            }
        }

        //	H20	累計動作時間

        // 累計動作時間取得の要否
        public bool ReqTotalTimeEnabled
        {
            get
            {
                // Also supplies the default for ReqTotalTimeStandbyEnabled when that key is empty.
                return m_blnReqTotalTime;
            }
        }

        // H21	機器固有ID

        // 機器固有ID取得の要否
        public bool ReqSerialNumberEnabled
        {
            get
            {
                return m_blnReqSerialNumber;
            }
        }

        // H22	装置内部温度

        // 装置内部温度1（吸気口温度）の取得要否
        public bool ReqTemperature1Enabled
        {
            get
            {
                return m_blnReqTemperature1;
            }
        }
        // 装置内部温度2（排気口温度）の取得要否
        public bool ReqTemperature2Enabled
        {
            get
            {
                return m_blnReqTemperature2;
            }
        }
        // 装置内部温度3（色温度センサ基板温度）の取得要否
        public bool ReqTemperature3Enabled
        {
            get
            {
                return m_blnReqTemperature3;
            }
        }

        // H27	SetSoundMute

        // 音声ミュートコマンドで使用するデータパラメータ取得
        public int SetSoundMuteOffCmdParam
        {
            get
            {
                // Read by GetIniInt with DEF_VAL_SETSOUNDMUTEOFFCMDPARAM, 0, as the fallback.
                // Reset and dummy instances hold the same 0.
                return m_intSetSoundMuteOffCmdParam;
            }
        }
        // H28	SetTileMatrix

        // タイルマトリックスコマンドで使用するデータパラメータ取得
        public int SetTileMatrixOffCmdParam
        {
            get
            {
                // The fallback is DEF_VAL_SETTILEMATRIXOFFCMDPARAM, 3, for a reset instance, a
                // dummy instance and a missing key alike.
                return m_intSetTileMatrixOffCmdParam;
            }
        }

        // H25	電源制御後のデータ送信間隔

        // 電源制御後のデータ送信間隔(msec)の取得
        public int DelayMSecAfterPowerCtrl
        {
            get
            {
                // The value is in milliseconds according to the field comment, and the fallback is
                // 0.
                return m_intDelayMSecAfterPowerCtrl;
            }
        }

        // H26	電源 ON 時自動応答対応

        //	MACアドレス 取得（スタンバイ制御） の実行要否
        public bool ReqMACAddressStandbyEnabled
        {
            get
            {
                // Comes from the ReqMACAddressStandby key. It defaults to true on its own and does
                // not follow ReqMACAddressEnabled.
                return m_blnReqMACAddressStandby;
            }
        }

        //	入力切替 取得（スタンバイ制御）の実行要否
        public bool ReqPictureSelectStandbyEnabled
        {
            get
            {
                return m_blnReqPictureSelectStandby;
            }
        }

        //	音声切替 取得（スタンバイ制御）の実行要否
        public bool ReqSoundSelectStandbyEnabled
        {
            get
            {
                return m_blnReqSoundSelectStandby;
            }
        }

        //	音声ミュート 取得（スタンバイ制御）の実行要否
        public bool ReqSoundMuteStandbyEnabled
        {
            get
            {
                return m_blnReqSoundMuteStandby;
            }
        }

        //	OSD表示値 取得（スタンバイ制御）の実行要否
        public bool ReqDispOSDStandbyEnabled
        {
            get
            {
                return m_blnReqDispOSDStandby;
            }
        }
        //	機種専用ピクチャモード 取得（スタンバイ制御）の実行要否
        public bool ReqPictureModeStandbyEnabled
        {
            get
            {
                return m_blnReqPictureModeStandby;
            }
        }

        //	表示サイズの取得要否（スタンバイ制御）の実行要否
        public bool ReqSizeStandbyEnabled
        {
            get
            {
                return m_blnReqSizeStandby;
            }
        }

        //	ファン設定 取得（スタンバイ制御）の実行要否
        public bool ReqFanControlStandbyEnabled
        {
            get
            {
                return m_blnReqFanControlStandby;
            }
        }

        //	マルチ入力設定取得 （スタンバイ制御）の実行要否
        public bool ReqMultiSettingsStandbyEnabled
        {
            get
            {
                return m_blnReqMultiSettingsStandby;
            }
        }

        //	水平周波数 取得（スタンバイ制御）の実行要否
        public bool ReqHFrequencyStandbyEnabled
        {
            get
            {
                // Comes from the ReqHorizontalFrequencyStandby key, the long spelling as for the
                // non-standby flag.
                return m_blnReqHFrequencyStandby;
            }
        }
        //	垂直周波数 取得（スタンバイ制御）の実行要否
        public bool ReqVFrequencyStandbyEnabled
        {
            get
            {
                return m_blnReqVFrequencyStandby;
            }
        }
        //	同極性 取得（スタンバイ制御）の実行要否
        public bool ReqSyncPolarityStandbyEnabled
        {
            get
            {
                return m_blnReqSyncPolarityStandby;
            }
        }

        //	装置内部温度1 取得設定（スタンバイ制御）の実行要否
        public bool ReqTemperature1StandbyEnabled
        {
            get
            {
                return m_blnReqTemperature1Standby;
            }
        }
        //	装置内部温度2 取得設定（スタンバイ制御）の実行要否
        public bool ReqTemperature2StandbyEnabled
        {
            get
            {
                return m_blnReqTemperature2Standby;
            }
        }
        //	装置内部温度3 取得設定（スタンバイ制御）の実行要否
        public bool ReqTemperature3StandbyEnabled
        {
            get
            {
                return m_blnReqTemperature3Standby;
            }
        }

        //	調整値 取得設定（スタンバイ制御）の実行要否
        public bool ReqGainPictureStandbyEnabled
        {
            get
            {
                return m_blnReqGainPictureStandby;
            }
        }

        //	音量設定値の取得・設定（スタンバイ制御）の実行要否
        public bool ReqGainVolumeStandbyEnabled
        {
            get
            {
                return m_blnReqGainVolumeStandby;
            }
        }

        // H29	251（FBh）（グループIDの取得・設定）によるチェック
        public bool ReqGroupIDEnabled
        {
            get
            {
                // Comes from the ReqGroupID key and is true when the key is empty.
                return m_blnReqGroupID;
            }
        }

        // H30	（FB45）の電源ON時自動応答
        public bool ReqGroupIDStandbyEnabled
        {
            get
            {
                return m_blnReqGroupIDStandby;
            }
        }

        // H31	SinacS制御時の動作切り分け
        public bool UseDisplayIDEnabled
        {
            get
            {
                // Unlike most flags, this one is false when its INI value is empty. f_SetDummy
                // sets it to true.
                return m_blnUseDisplayID;
            }
        }

        // H32	光源寿命の取得
        public bool ReqPowerLampEnabled
        {
            get
            {
                // Comes from the ReqPowerLamp key. It is independent of the standby and clear
                // flags that follow.
                return m_blnReqPowerLamp;
            }
        }

        // H33	光源寿命の自動応答
        public bool ReqPowerLampStandbyEnabled
        {
            get
            {
                return m_blnReqPowerLampStandby;
            }
        }

        // H34	光源寿命のクリア
        public bool SetPowerLampEnabled
        {
            get
            {
                return m_blnSetPowerLamp;
            }
        }
        // H35	機器動作時間の自動応答
        public bool ReqOnTimeStandbyEnabled
        {
            get
            {
                // When its key is empty this takes the value already loaded for ReqOnTimeEnabled,
                // rather than a fixed true.
                return m_blnReqOnTimeStandby;
            }
        }

        //  H36	累積動作時間の自動応答
        public bool ReqTotalTimeStandbyEnabled
        {
            get
            {
                // When its key is empty this copies ReqTotalTimeEnabled, as loaded earlier in the
                // same call.
                return m_blnReqTotalTimeStandby;
            }
        }

        // H37	スケジュール対象機器のスタンバイ制御後のデータ送信間隔
        public int DelayMSecAfterPowerOnSchedule
        {
            get
            {
                // Read by GetIniInt with a fallback of 0, in milliseconds according to the field
                // comment.
                return m_intDelayMSecAfterPowerOnSchedule;
            }
        }

        // H38	プロジェクター名の取得と設定
        public bool ReqProjectorNameEnabled
        {
            get
            {
                // True after any function-section load regardless of the INI file, and false after
                // f_SetDefault.
                return m_blnReqProjectorName;
            }
        }
        public bool SetProjectorNameEnabled
        {
            get
            {
                // This getter has the same fixed value as ReqProjectorNameEnabled: true after a
                // function load, false after a reset.
                return m_blnSetProjectorName;
            }
        }

        // H39	ランプ リモート 時間 取得
        public bool ReqRemainingLampTimeEnabled
        {
            get
            {
                // Fixed to true by f_LoadProfileFunction, like the other flags after the schedule
                // delay.
                return m_blnReqRemainingLampTime;
            }
        }

        // H40	ランプ リモート 2 時間 取得
        public bool ReqRemainingLamp2TimeEnabled
        {
            get
            {
                return m_blnReqRemainingLamp2Time;
            }
        }

        // H41	フィルター時間 リモート取得
        public bool ReqRemainingFilterUsageEnabled
        {
            get
            {
                return m_blnReqRemainingFilterUsage;
            }
        }

        // H43	Input terminal切替
        public bool ReqInputTerminalEnabled
        {
            get
            {
                // Fixed to true on load. The list of inputs is the separate Terminals property.
                return m_blnReqInputTerminal;
            }
        }
        public bool SetInputTerminalEnabled
        {
            get
            {
                return m_blnSetInputTerminal;
            }
        }

        // H44	Source Name取得
        public bool ReqSourceNameEnabled
        {
            get
            {
                return m_blnReqSourceName;
            }
        }

        // H45	ピクチャミュート制御
        public bool ReqPicMuteStsEnabled
        {
            get
            {
                // Fixed to true on load, together with the on and off picture-mute flags.
                return m_blnReqPicMuteSts;
            }
        }
        public bool SetPicMuteOnEnabled
        {
            get
            {
                return m_blnSetPicMuteOn;
            }
        }
        public bool SetPicMuteOffEnabled
        {
            get
            {
                return m_blnSetPicMuteOff;
            }
        }

        // H46	音声ミュート制御
        public bool ReqSndMuteStsEnabled
        {
            get
            {
                return m_blnReqSndMuteSts;
            }
        }
        public bool SetSndMuteOnEnabled
        {
            get
            {
                return m_blnSetSndMuteOn;
            }
        }
        public bool SetSndMuteOffEnabled
        {
            get
            {
                return m_blnSetSndMuteOff;
            }
        }

        // H47	OSDミュート制御
        public bool ReqOsdMuteStsEnabled
        {
            get
            {
                return m_blnReqOsdMuteSts;
            }
        }
        public bool SetOsdMuteOnEnabled
        {
            get
            {
                return m_blnSetOsdMuteOn;
            }
        }
        public bool SetOsdMuteOffEnabled
        {
            get
            {
                return m_blnSetOsdMuteOff;
            }
        }
        // H48	フリーズ対応可否設定
        /// <summary>
        /// フリーズ対応可否設定
        /// </summary>
        public int FreezeSupported
        {
            get
            {
                // The value is 0 after f_SetDefault or f_SetDummy and 1 after
                // f_LoadProfileFunction; no other value is assigned in this class.
                return m_intFreezeSupported;
            }
        }

        // H49	プロジェクター名の長さ3
        public bool ReqLongModelNameEnabled
        {
            get
            {
                // Fixed to true by f_LoadProfileFunction and by f_SetDummy.
                return m_blnReqLongModelName;
            }
        }

        // H50	ラップタイム対応
        public bool ReqLampMode
        {
            get
            {
                // The getter's name has no Enabled suffix, but it follows the same rule: true
                // after a function load or f_SetDummy, false after f_SetDefault.
                return m_blnReqLampMode;
            }
        }

        // 機種プロファイルのモデル画像
        public string ModelImage
        {
            get
            {
                // Holds whatever GetIniString returned for the File key. It is null until a load
                // reaches the Image section, and f_SetDefault does not reset it.
                return m_strModelImage;
            }
        }

        // 機種プロファイルの入力する映像信号一覧
        public int InputTerminalCount
        {
            get
            {
                // Counts only the entries that had both a code ending in H and a non-empty name,
                // so it can be lower than the section's Count key.
                return m_intTerminalCount;
            }
        }

        // 機種プロファイルの入力する音声信号一覧
        public int InputSoundTerminalCount
        {
            get
            {
                // Set by f_LoadProfileSoundTerm to the number of entries it added, and reset to 0
                // by f_SetDefault and f_SetDummy.
                return m_intSoundTerminalCount;
            }
        }
        public CInputTerminalList Terminals
        {
            get
            {
                // Returns the list object itself, which f_SetDefault clears and Dispose disposes
                // in place.
                return m_itTerminals;
            }
        }

        public int SizeSelectCount
        {
            get
            {
                // Written through the ref argument of f_LoadProfileTermList, and only after that
                // method's loop has run.
                return m_intSizeSelectCount;
            }
        }

        public CInputTerminalList SoundTerminals
        {
            get
            {
                // Returns the same list object that f_LoadProfileSoundTerm fills.
                return m_itSoundTerminals;
            }
        }
        public CInputTerminalList SizeSelectList
        {
            get
            {
                // Returns the live list. Each entry carries the enabled flag read from its
                // EnabledN key.
                return m_itSizeSelectList;
            }
        }

        // 機種プロファイルの機種専用ピクチャモード一覧
        public int PictureModeCount
        {
            get
            {
                // Written through f_LoadProfileTermList's ref argument; it keeps 0 from
                // f_SetDefault when the section's Count is zero.
                return m_intPictureModeCount;
            }
        }
        public CInputTerminalList PictureModeList
        {
            get
            {
                // Returns the live picture-mode list, cleared on reset and refilled on load.
                return m_itPictureModeList;
            }
        }

        // 機種プロファイルの機種専用ピクチャモードの調整値の変更可否
        public string BrightnessName
        {
            get
            {
                // Empty after a reset, and in single-profile mode reduced to one language column
                // when loaded.
                return m_strBrightnessName;
            }
        }
        public bool IsDefinedBrightnessName
        {
            get
            {
                // Distinguishes an undefined name from a defined one: after f_SetDefault this is
                // false and BrightnessName is empty.
                return m_blnIsDefinedBrightnessName;
            }
        }
        public string BlackLevelName
        {
            get
            {
                return m_strBlackLevelName;
            }
        }
        public bool IsDefinedBlackLevelName
        {
            get
            {
                return m_blnIsDefinedBlackLevelName;
            }
        }
        public string HueName
        {
            get
            {
                return m_strHueName;
            }
        }
        public bool IsDefinedHueName
        {
            get
            {
                return m_blnIsDefinedHueName;
            }
        }

        // 機種プロファイルの機種コードの長さ
        public int ModelCodeLen
        {
            get
            {
                // The value is 6 or 8 after a call to f_IsEffectMdlCode passed its length check,
                // and 0 before any such call.
                return m_intModelCodeLen;
            }
        }
        // 機種プロファイルの機種コード
        public int ModelCode
        {
            get
            {
                // Every constructor sets this to 0. f_IsEffectMdlCode returns a packed code but
                // does not assign it here; the field is protected, so a derived class can.
                return m_lngModelCode;
            }
        }
        public byte Model
        {
            get
            {
                // Highest byte of the model code, e.g. 0x12345678 gives 0x12.
                return (byte)(m_lngModelCode >> 24);
            }
        }
        public byte Type
        {
            get
            {
                // Second-highest byte of the model code, e.g. 0x12345678 gives 0x34.
                return (byte)(m_lngModelCode >> 16);
            }
        }
        public byte Year
        {
            get
            {
                // Third byte of the model code; for example, 0x12345678 gives 0x56.
                return (byte)(m_lngModelCode >> 8);
            }
        }
        public byte Base
        {
            get
            {
                // Lowest byte; the cast drops the higher bytes, so 0x12345678 gives 0x78. For a
                // code packed from 6 digits it is 0xFF.
                return (byte)(m_lngModelCode);
            }
        }

        // 機種プロファイル名
        public string ModelName
        {
            get
            {
                // Set at the start of f_LoadProfile before any check, so it holds the requested
                // key even when that load fails.
                return m_strModelName;
            }
        }
        public string MonitorName
        {
            get
            {
                // Taken from the MonitorName section by model key or, failing that, by the Unknown
                // key. It is set only when the load succeeds.
                return m_strMonitorName;
            }
        }

        /// <summary>
        /// プロファイルの多言語名称を参照する際のインデックス
        /// </summary>
        public enum PROFILE_LANGUAGE_CODE
        {
            /// <summary>
            /// Each value is the zero-based column in a comma-separated multilingual name, so a
            /// Name entry lists English first, then Japanese, Chinese, German and so on in this
            /// order. The numbering follows this enum, not the order of the cases in f_LC2PLC.
            /// </summary>
            PLC_ENGLISH = 0,
            PLC_JAPANESE = 1,
            PLC_CHINESE = 2,
            PLC_GERMAN = 3,
            PLC_FRENCH = 4,
            PLC_ITALIAN = 5,
            PLC_SPANISH = 6,
            PLC_SWEDISH = 7,
            PLC_FINNISH = 8,
            PLC_NORWEGIAN = 9,
            PLC_DUTCH = 10,
            PLC_TURKISH = 11,
            PLC_POLISH = 12,
            PLC_RUSSIAN = 13,
            PLC_GREEK = 14,
            PLC_KOREAN = 15,
            PLC_HUNGARIAN = 16,
            PLC_PORTUGUESE = 17,
            PLC_CZECH = 18,
            PLC_ARABIC = 19,
            PLC_DANISH = 20
        }

        // プロファイルINIセクションの解析
        // 機能ごとのロード

        // ファンクションの解析
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileFunction(string strSection)
        {
            // Reads every configurable capability from strSection with one pattern: read the key
            // into strData, replace an empty result with True, then compare the upper-cased text
            // with TRUE. Only that word, in any case, gives true; text such as 1, yes or 0 gives
            // false. The method always returns true.
            string strData = null;

            // strData is reused for every key and passed by ref to receive each value before it is
            // tested.
            m_IniFileAccess.GetIniString(strSection, "ReqRemark", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            // ToUpper makes the match case-insensitive: true, True and TRUE all count.
            m_blnReqRemark = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPowerSts", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPowerSts = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetPowerOn", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetPowerOn = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetPowerOff", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetPowerOff = strData.ToUpper() == "TRUE";

            // The INI key spells out ReqHorizontalFrequency, while the field and property use the
            // short HFrequency form.
            m_IniFileAccess.GetIniString(strSection, "ReqHorizontalFrequency", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqHFrequency = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqVerticalFrequency", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqVFrequency = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSyncPolarity", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSyncPolarity = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGainPicture", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGainPicture = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetGainPicture", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetGainPicture = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGainVolume", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGainVolume = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetGainVolume", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetGainVolume = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqMACAddress", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqMACAddress = strData.ToUpper() == "TRUE";

            // The INI key is ReqModelName, but the value fills m_blnReqMonitorName, which
            // ReqMonitorNameEnabled exposes.
            m_IniFileAccess.GetIniString(strSection, "ReqModelName", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqMonitorName = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetSettingSave", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetSettingSave = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqMultiSettings", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqMultiSettings = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetMultiSettings", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetMultiSettings = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqFanControl", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqFanControl = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetFanControl", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetFanControl = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPictureSelect", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPictureSelect = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetPictureSelect", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetPictureSelect = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSoundSelect", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSoundSelect = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetSoundSelect", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetSoundSelect = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSoundMute", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSoundMute = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetSoundMute", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetSoundMute = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPictureMode", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPictureMode = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetPictureMode", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetPictureMode = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSize", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSize = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetSize", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetSize = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqDispOSD", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqDispOSD = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetDispOSD", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetDispOSD = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqOnTime", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqOnTime = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTotalTime", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTotalTime = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSerialNumber", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSerialNumber = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature1", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature1 = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature2", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature2 = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature3", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature3 = strData.ToUpper() == "TRUE";

            // The numeric parameters go through GetIniInt with the DEF_VAL constants as the
            // default argument, so they match the values f_SetDefault uses.
            m_intSetSoundMuteOffCmdParam = m_IniFileAccess.GetIniInt(strSection, "SetSoundMuteOffCmdParam", DEF_VAL_SETSOUNDMUTEOFFCMDPARAM);
            m_intSetTileMatrixOffCmdParam = m_IniFileAccess.GetIniInt(strSection, "SetTileMatrixOffCmdParam", DEF_VAL_SETTILEMATRIXOFFCMDPARAM);
            m_intDelayMSecAfterPowerCtrl = m_IniFileAccess.GetIniInt(strSection, "DelayMSecAfterPowerCtrl", DEF_VAL_DELAYMSECAFTERPOWERCTRL);

            // Each Standby key defaults to true by itself, independent of the non-standby flag it
            // pairs with.
            m_IniFileAccess.GetIniString(strSection, "ReqMACAddressStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqMACAddressStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPictureSelectStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPictureSelectStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSoundSelectStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSoundSelectStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSoundMuteStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSoundMuteStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqDispOSDStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqDispOSDStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPictureModeStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPictureModeStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSizeStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSizeStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqFanControlStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqFanControlStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqMultiSettingsStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqMultiSettingsStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqHorizontalFrequencyStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqHFrequencyStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqVerticalFrequencyStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqVFrequencyStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqSyncPolarityStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqSyncPolarityStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature1Standby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature1Standby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature2Standby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature2Standby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqTemperature3Standby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqTemperature3Standby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGainPictureStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGainPictureStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGainVolumeStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGainVolumeStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGroupID", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGroupID = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqGroupIDStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqGroupIDStandby = strData.ToUpper() == "TRUE";

            // UseDisplayID is the only flag in this method whose empty value means False.
            m_IniFileAccess.GetIniString(strSection, "UseDisplayID", "", ref strData);
            if (strData == "")
            {
                strData = "False";
            }
            m_blnUseDisplayID = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPowerLamp", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPowerLamp = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "ReqPowerLampStandby", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnReqPowerLampStandby = strData.ToUpper() == "TRUE";

            m_IniFileAccess.GetIniString(strSection, "SetPowerLamp", "", ref strData);
            if (strData == "")
            {
                strData = "True";
            }
            m_blnSetPowerLamp = strData.ToUpper() == "TRUE";

            // ReqOnTimeStandby has no fixed default: an empty value copies m_blnReqOnTime, so
            // ReqOnTime must be read earlier in this method. For example, ReqOnTime=False with no
            // ReqOnTimeStandby key leaves both false.
            m_IniFileAccess.GetIniString(strSection, "ReqOnTimeStandby", "", ref strData);
            if (strData == "")
            {
                if (m_blnReqOnTime == true)
                {
                    strData = "True";
                }
                else
                {
                    strData = "False";
                }
            }
            m_blnReqOnTimeStandby = strData.ToUpper() == "TRUE";

            // ReqTotalTimeStandby follows the same rule, copying m_blnReqTotalTime when empty, so
            // it depends on ReqTotalTime having been read above.
            m_IniFileAccess.GetIniString(strSection, "ReqTotalTimeStandby", "", ref strData);
            if (strData == "")
            {
                if (m_blnReqTotalTime == true)
                {
                    strData = "True";
                }
                else
                {
                    strData = "False";
                }
            }
            m_blnReqTotalTimeStandby = strData.ToUpper() == "TRUE";

            // The schedule delay falls back to DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE, which is 0.
            m_intDelayMSecAfterPowerOnSchedule = m_IniFileAccess.GetIniInt(strSection, "DelayMSecAfterPowerOnSchedule", DEF_VAL_DELAYMSECAFTERPOWERONSCHEDULE);

            // プロジェクター名の取得と設定は、MP-CPといえばtrueなので、パラメータの設定はしない
            m_blnReqProjectorName = true;
            m_blnSetProjectorName = true;

            // ランプ リモート 時間 取得もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqRemainingLampTime = true;

            // ランプ リモート 2 時間取得もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqRemainingLamp2Time = true;

            // フィルター時間リモート取得もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqRemainingFilterUsage = true;
			
            // Input terminal切替もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqInputTerminal = true;
            // Every assignment from here to m_blnReqLampMode ignores strSection, so no profile can
            // turn these capabilities off.
            m_blnSetInputTerminal = true;

            // Source Name取得 もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqSourceName = true;

            // ピクチャミュート制御もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqPicMuteSts = true;
            m_blnSetPicMuteOn = true;
            m_blnSetPicMuteOff = true;

            // 音声ミュート制御もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqSndMuteSts = true;
            m_blnSetSndMuteOn = true;
            m_blnSetSndMuteOff = true;

            // OSDミュート制御もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqOsdMuteSts = true;
            m_blnSetOsdMuteOn = true;
            m_blnSetOsdMuteOff = true;

            // フリーズ対応可否設定もMP-CPでは固定値なので、
            // パラメータの設定はしない
            m_intFreezeSupported = 1;

            // プロジェクター名の長さ3もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqLongModelName = true;

            // ランプモードの取得もMP-CPといえばtrueなので、
            // パラメータの設定はしない
            m_blnReqLampMode = true;

            // The method returns true even if every key was absent, so in f_LoadProfile the first
            // step that can fail is the picture-select section.
            return true;
        }

        // 入力映像端子一覧セクションの解析
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileInputTerm(string strSection)
        {
            // Builds m_itTerminals from the keys Code1..CodeN and Name1..NameN, where N is the
            // Count key. It adds to the list without clearing it, so it relies on f_LoadProfile
            // calling f_SetDefault first.
            string strData = null;
            string[] arrstrData;
            int intCount;
            int intCnt;
            int i;
            PROFILE_LANGUAGE_CODE plcCode;

            bool blnResult = false;

            // A missing or zero Count returns false at once and leaves m_intTerminalCount
            // untouched. A negative Count skips the loop and stores 0.
            intCount = m_IniFileAccess.GetIniInt(strSection, "Count", 0);
            if (intCount == 0)
            {
                return false;
            }
            // Count is capped at 35, so Code36 and later keys are never read even if present.
            if (intCount > 35)      // 35以上は定義不可
            {
                intCount = 35;
            }

            intCnt = 0;
            // Entry numbers start at 1. An entry that fails a check is skipped and the loop
            // carries on, so gaps such as a missing Code2 are allowed.
            for (i = 1; i <= intCount; i++)
            {
                string strCode;
                string strName;
                int j;

                j = i;
                // The code and name keys share the loop index; for example, i = 3 reads Code3 and
                // Name3.
                strCode = "Code" + j.ToString();

                j = i;
                strName = "Name" + j.ToString();

                m_IniFileAccess.GetIniString(strSection, strCode, "", ref strData);
                if (strData != "")
                {
                    // Only codes ending in an upper-case H are accepted: 1AH is taken, while 1Ah
                    // or 1A is skipped.
                    if (strData.Substring(strData.Length - 1, 1) == "H")
                    {
                        string strHexCode;

                        // Drops the trailing H, so 1AH leaves 1A to be parsed as hex.
                        strHexCode = strData.Substring(0, strData.Length - 1);

                        // strData is reused, so from here on it holds the name and no longer the
                        // code.
                        m_IniFileAccess.GetIniString(strSection, strName, "", ref strData);
                        if (strData != "")
                        {
                            if (m_blnSingleProfileMode)
                            {
                                // In single-profile mode the name is split on commas and the
                                // column for the current language is used. Column 0 is the
                                // fallback when the list is too short or that column is empty. For
                                // Name1=Video,VideoJ the Japanese index 1 gives VideoJ, while the
                                // German index 3 falls back to Video.
                                arrstrData = strData.Split(',');

                                plcCode = f_LC2PLC(m_lcLanguageCode);
                                if (arrstrData.Length <= (int)plcCode)
                                {
                                    strData = arrstrData[0];
                                }
                                else if (arrstrData[(int)plcCode] != "")
                                {
                                    strData = arrstrData[(int)plcCode];
                                }
                                else
                                {
                                    strData = arrstrData[0];
                                }
                            }

                            // Convert.ToByte with base 16 throws for text that is not hex or is
                            // above FF, such as 1FFH. Nothing here catches it, so the exception
                            // also leaves f_LoadProfile.
                            m_itTerminals.Add(Convert.ToByte(strHexCode, 16), strData);
                            intCnt++;
                        }
                    }
                }
            }
            // The count is the number of entries actually added, and the method succeeds only if
            // at least one entry was added.
            m_intTerminalCount = intCnt;
            if (intCnt > 0)
            {
                blnResult = true;
            }

            return blnResult;
        }

        // リソースセクションの解析
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileResource(string strSection)
        {
            // Reads three optional display names. The result is true if any one of them is
            // defined, but f_LoadProfile ignores it.
            bool blnResult = false;
            bool blnDefined;

            // Each call writes the field by ref only when a value exists, so an undefined name
            // keeps the empty string set by f_SetDefault.
            blnDefined = f_LoadProfileResourceName(strSection, "BrightnessName", ref m_strBrightnessName);
            m_blnIsDefinedBrightnessName = blnDefined;
            if (blnDefined)
            {
                blnResult = true;
            }

            blnDefined = f_LoadProfileResourceName(strSection, "BlackLevelName", ref m_strBlackLevelName);
            m_blnIsDefinedBlackLevelName = blnDefined;
            if (blnDefined)
            {
                blnResult = true;
            }

            blnDefined = f_LoadProfileResourceName(strSection, "HueName", ref m_strHueName);
            m_blnIsDefinedHueName = blnDefined;
            if (blnDefined)
            {
                blnResult = true;
            }

            return blnResult;
        }

        // リソースセクション分の読み込み
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileResourceName(string strSection, string strKey, ref string resouneName)
        {
            // Reads one name with the same language-column rule as the terminal loaders. When the
            // value is empty it returns false and leaves resouneName unchanged.
            string strData = null;
            string[] arrstrData;
            PROFILE_LANGUAGE_CODE plcCode;
            bool blnResult = false;

            m_IniFileAccess.GetIniString(strSection, strKey, "", ref strData);
            if (strData != "")
            {
                // Outside single-profile mode the whole comma-separated string is stored as it is.
                if (m_blnSingleProfileMode)
                {
                    arrstrData = strData.Split(',');

                    plcCode = f_LC2PLC(m_lcLanguageCode);
                    if (arrstrData.Length <= (int)plcCode)
                    {
                        strData = arrstrData[0];
                    }
                    else if (arrstrData[(int)plcCode] != "")
                    {
                        strData = arrstrData[(int)plcCode];
                    }
                    else
                    {
                        strData = arrstrData[0];
                    }
                }
                resouneName = strData;
                blnResult = true;
            }
            return blnResult;
        }

        // 出力音声端子一覧セクションの解析
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileSoundTerm(string strSection)
        {
            // Follows the same steps as f_LoadProfileInputTerm but fills m_itSoundTerminals and
            // m_intSoundTerminalCount from the SoundSelect section. Count is capped at 35, codes
            // ending in H are parsed as a hex byte, and names are reduced to one language in
            // single-profile mode.
            string strData = null;
            string[] arrstrData;
            int intCount;
            int intCnt;
            int i;
            PROFILE_LANGUAGE_CODE plcCode;

            bool blnResult = false;

            // A Count of 0 returns false. In f_LoadProfile that skips every later section in the
            // chain and makes the whole load fail.
            intCount = m_IniFileAccess.GetIniInt(strSection, "Count", 0);
            if (intCount == 0)
            {
                return false;
            }
            if (intCount > 35)      // 35以上は定義不可
            {
                intCount = 35;
            }

            intCnt = 0;
            for (i = 1; i <= intCount; i++)
            {
                string strCode;
                string strName;
                int j;

                j = i;
                strCode = "Code" + j.ToString();

                j = i;
                strName = "Name" + j.ToString();

                m_IniFileAccess.GetIniString(strSection, strCode, "", ref strData);
                if (strData != "")
                {
                    // As for video inputs, the code must end in an upper-case H to be taken.
                    if (strData.Substring(strData.Length - 1, 1) == "H")
                    {
                        string strHexCode;

                        strHexCode = strData.Substring(0, strData.Length - 1);

                        m_IniFileAccess.GetIniString(strSection, strName, "", ref strData);
                        if (strData != "")
                        {
                            if (m_blnSingleProfileMode)
                            {
                                arrstrData = strData.Split(',');

                                plcCode = f_LC2PLC(m_lcLanguageCode);
                                if (arrstrData.Length <= (int)plcCode)
                                {
                                    strData = arrstrData[0];
                                }
                                else if (arrstrData[(int)plcCode] != "")
                                {
                                    strData = arrstrData[(int)plcCode];
                                }
                                else
                                {
                                    strData = arrstrData[0];
                                }
                            }

                            // The same hex rule applies: Convert.ToByte throws for a code above
                            // FF.
                            m_itSoundTerminals.Add(Convert.ToByte(strHexCode, 16), strData);
                            intCnt++;
                        }
                    }
                }
            }
            m_intSoundTerminalCount = intCnt;
            if (intCnt > 0)
            {
                blnResult = true;
            }

            return blnResult;
        }

        // 表示サイズ一覧セクションの解析
        // 機種専用ピクチャモード一覧セクションの解析
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileTermList(string strSection, CInputTerminalList termList, ref int intCount)
        {
            // Shared loader for the size and picture-mode sections: the caller passes the target
            // list and a ref to its count field. For each entry it also reads a third key,
            // EnabledN, and passes that flag to termList.Add with the code and name.
            String strData = null;
            String[] arrstrData;
            int intCnt, cnt;
            int i;
            PROFILE_LANGUAGE_CODE plcCode;

            bool blnResult = false;

            // On a Count of 0 it returns false before writing intCount, so the caller's count
            // keeps its earlier value, which is 0 after f_SetDefault.
            cnt = m_IniFileAccess.GetIniInt(strSection, "Count", 0);
            if (cnt == 0)
            {
                return false;
            }
            if (cnt > 35)      // 35以上は定義不可
            {
                cnt = 35;
            }

            intCnt = 0;
            for (i = 1; i <= cnt; i++)
            {
                String strCode;
                String strName;
                String strEnabled;
                int j;
                bool terminalEnabled;

                j = i;
                strCode = "Code" + j.ToString();

                j = i;
                strName = "Name" + j.ToString();

                j = i;
                // The Enabled key shares the entry index; for example, Enabled2 goes with Code2
                // and Name2.
                strEnabled = "Enabled" + j.ToString();

                m_IniFileAccess.GetIniString(strSection, strCode, "", ref strData);
                if (strData != "")
                {
                    if (strData.Substring(strData.Length - 1, 1) == "H")
                    {
                        String strHexCode;

                        strHexCode = strData.Substring(0, strData.Length - 1);

                        m_IniFileAccess.GetIniString(strSection, strName, "", ref strData);
                        if (strData != "")
                        {
                            if (m_blnSingleProfileMode)
                            {
                                arrstrData = strData.Split(',');

                                plcCode = f_LC2PLC(m_lcLanguageCode);
                                if (arrstrData.Length <= (int)plcCode)
                                {
                                    strData = arrstrData[0];
                                }
                                else if (arrstrData[(int)plcCode] != "")
                                {
                                    strData = arrstrData[(int)plcCode];
                                }
                                else
                                {
                                    strData = arrstrData[0];
                                }
                            }

                            // TerminalEnabled
                            String strDefault = "";
                            // Enabled follows the rule of the function flags: empty becomes True,
                            // and only TRUE in any case is true. It is read only for entries that
                            // passed the code and name checks.
                            string strEnabledData = strDefault;
                            m_IniFileAccess.GetIniString(strSection, strEnabled, strDefault, ref strEnabledData);
                            if (strEnabledData == "")
                            {
                                strEnabledData = "True";
                            }
                            terminalEnabled = strEnabledData.ToUpper() == "TRUE";

                            // Convert.ToByte throws here for a code that is not hex or is above
                            // FF, and the exception propagates.
                            termList.Add(Convert.ToByte(strHexCode, 16), strData, terminalEnabled);
                            intCnt++;
                        }
                    }
                }
            }
            // intCount refers to the caller's field, such as m_intSizeSelectCount, and is written
            // only after the loop ends.
            intCount = intCnt;
            if (intCnt > 0)
            {
                blnResult = true;
            }

            return blnResult;
        }

        // モデル画像の読み込み
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileModelImage(string strSection)
        {
            // Stores the File value without checking it and always returns true, so this step
            // never stops a load.
            string strData = null;

            m_IniFileAccess.GetIniString(strSection, "File", "", ref strData);
            m_strModelImage = strData;

            return true;
        }

        // AppDataからの設定情報の取得
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool f_LoadProfileAppData(string strSection)
        {
            // Returns true without reading strSection.
            return true;
        }

        // 言語コードをプロファイルの多言語名称参照用のインデックスに変換する
        protected PROFILE_LANGUAGE_CODE f_LC2PLC(CultureLib.CLanguageCodeTable.LANGUAGE_CODE lc)
        {
            // Maps the application language to the column index used in multilingual names. The
            // cases cover all twenty-one languages of PROFILE_LANGUAGE_CODE.
            PROFILE_LANGUAGE_CODE plc;

            switch (lc)
            {
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_ENGLISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_JAPANESE:
                    plc = PROFILE_LANGUAGE_CODE.PLC_JAPANESE;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_GERMAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_GERMAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_FRENCH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_FRENCH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_ITALIAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_ITALIAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_SPANISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_SPANISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_SWEDISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_SWEDISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_CHINESE:
                    plc = PROFILE_LANGUAGE_CODE.PLC_CHINESE;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_FINNISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_FINNISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_NORWEGIAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_NORWEGIAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_DUTCH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_DUTCH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_TURKISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_TURKISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_POLISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_POLISH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_RUSSIAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_RUSSIAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_GREEK:
                    plc = PROFILE_LANGUAGE_CODE.PLC_GREEK;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_KOREAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_KOREAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_HUNGARIAN:
                    plc = PROFILE_LANGUAGE_CODE.PLC_HUNGARIAN;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_PORTUGUESE:
                    plc = PROFILE_LANGUAGE_CODE.PLC_PORTUGUESE;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_CZECH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_CZECH;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_ARABIC:
                    plc = PROFILE_LANGUAGE_CODE.PLC_ARABIC;
                    break;
                case CultureLib.CLanguageCodeTable.LANGUAGE_CODE.LC_DANISH:
                    plc = PROFILE_LANGUAGE_CODE.PLC_DANISH;
                    break;
                default:        // 該当しない場合（未知の言語）は英語表示
                    plc = PROFILE_LANGUAGE_CODE.PLC_ENGLISH;
                    break;
            }

            return plc;
        }

        // プロファイルデータの読み込み
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool f_LoadProfile(string strModel)
        {
            // Entry point for loading by model key. The steps run in a fixed order, and each
            // section loader runs only if the earlier ones succeeded, except Resource, which
            // always runs. For example, a Models entry M1=P1 leads to the sections P1 Functions,
            // P1 PictureSelect, P1 SoundSelect, P1 SizeSelect, P1 PictureModeSelect, P1 Image and
            // P1 Resource.
            bool blnResult;

            string strProfile = null;

            string strData = null;

            // プロファイル名
            m_strModelName = strModel;

            // An unknown model returns false before f_SetDefault runs, so the fields keep whatever
            // an earlier load or constructor left, apart from the model name set above.
            m_IniFileAccess.GetIniString(MODELS_SECTION, strModel, "", ref strProfile);
            if (strProfile == "")
            {
                return false;
            }

            // ファンクションセクションの読込
            f_SetDefault();
            // f_SetDefault must run before this call, because the section loaders add to the lists
            // without clearing them and set only the counts they succeed with.
            blnResult = f_LoadProfileFunction(strProfile + " " + FUNC_SECTION);

            // 入力映像端子一覧セクションの読込
            if (blnResult)
            {
                // This is the first step whose result can be false, since f_LoadProfileFunction
                // always returns true.
                blnResult = f_LoadProfileInputTerm(strProfile + " " + PSEL_SECTION);
            }

            // 出力音声端子一覧セクションの読込
            if (blnResult)
            {
                blnResult = f_LoadProfileSoundTerm(strProfile + " " + SSEL_SECTION);
            }

            // 表示サイズ一覧セクションの解析
            if (blnResult)
            {
                // The size and picture-mode sections are both required: a zero Count in either one
                // makes the load fail.
                blnResult = f_LoadProfileTermList(strProfile + " " + SIZESEL_SECTION, m_itSizeSelectList, ref m_intSizeSelectCount);
            }

            // 機種専用ピクチャモード一覧セクションの解析
            if (blnResult)
            {
                blnResult = f_LoadProfileTermList(strProfile + " " + PICMODESEL_SECTION, m_itPictureModeList, ref m_intPictureModeCount);
            }

            // 画像セクションの読込
            if (blnResult)
            {
                blnResult = f_LoadProfileModelImage(strProfile + " " + IMAGE_SECTION);
            }

            // リソースセクションの読込
            f_LoadProfileResource(strProfile + " " + RESOURCE_SECTION);

            //機種名読み込み
            m_IniFileAccess.GetIniString(MONITORNAME_SECTION, strModel, "", ref strData);
            // The monitor name is looked up by model key, then under Unknown. If both are empty,
            // the load fails even when every section loaded.
            if (strData == "")
            {
                m_IniFileAccess.GetIniString(MONITORNAME_SECTION, UNKNOWN_PROFILE, "", ref strData);
                if (strData == "")
                {
                    blnResult = false;
                }
            }

            // On failure f_SetDefault clears the partly loaded flags and lists, but m_strModelName
            // and any model image already read stay set.
            if (blnResult)
            {
                m_strMonitorName = strData;
            }
            else
            {
                f_SetDefault();
            }

            return blnResult;
        }

        // 不明機種のプロファイルロード
        [return: System.Runtime.InteropServices.MarshalAs(
            System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool f_LoadUnknownProfile(IniFile.CIniFileAccess iniFile)
        {
            // Replaces the INI file before loading, so a dummy instance built without one can
            // still load the Unknown profile. The dummy flag stays true.
            m_IniFileAccess = iniFile;
            return f_LoadProfile(UNKNOWN_PROFILE);
        }

        /// <summary>
        /// The disposing flag is not consulted, so the finalizer and Dispose() release the same
        /// four lists.
        /// </summary>
        protected virtual void Dispose(
            [System.Runtime.InteropServices.MarshalAs(
                System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            f_ReleaseLists();
        }

        /// <summary>
        /// Suppressing finalization after the release keeps the finalizer from disposing the lists
        /// a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
