using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace PcCtlUtPro4
{
    /// <summary>
    /// スレッド間通信 基底クラス
    /// </summary>
    public class CDataThreadEventBase
    {

        #region "定数"
        /// <summary>
        /// スレッド間通信
        /// </summary>
        public enum DataThreadEvent
        {

            /// <summary>
            /// 自動全合わせ
            /// </summary>
            AutoAllUpdate = 3,

            /// <summary>
            /// ブライトネス設定
            /// </summary>
            SetBrightness = 15,

            /// <summary>
            /// コントラスト設定
            /// </summary>
            SetContrast = 16,

            /// <summary>
            /// シャープネス設定
            /// </summary>
            SetSharpness = 17,

            /// <summary>
            /// 黒レベル設定
            /// </summary>
            SetBlackLevel = 18,

            /// <summary>
            /// 色合い設定
            /// </summary>
            SetHue = 19,

            /// <summary>
            /// 色の濃さ設定
            /// </summary>
            SetColor = 20,

            /// <summary>
            /// 色温度設定
            /// </summary>
            SetColorTemperature = 21,

            /// <summary>
            /// 音量設定
            /// </summary>
            SetVolume = 22,

            /// <summary>
            /// ブライトネス取得
            /// </summary>
            GetBrightness = 23,

            /// <summary>
            /// コントラスト取得
            /// </summary>
            GetContrast = 24,

            /// <summary>
            /// シャープネス取得
            /// </summary>
            GetSharpness = 25,

            /// <summary>
            /// 黒レベル取得
            /// </summary>
            GetBlackLevel = 26,

            /// <summary>
            /// 色合い取得
            /// </summary>
            GetHue = 27,

            /// <summary>
            /// 色の濃さ取得
            /// </summary>
            GetColor = 28,

            /// <summary>
            /// 色温度取得
            /// </summary>
            GetColorTemperature = 29,

            /// <summary>
            /// 音量取得
            /// </summary>
            GetVolume = 30,

            /// <summary>
            /// 水平分配数設定
            /// </summary>
            SetHPartitionNumber = 31,

            /// <summary>
            /// 垂直分配数設定
            /// </summary>
            SetVPartitionNumber = 32,

            /// <summary>
            /// インストール位置変更
            /// </summary>
            SetPosition = 33,

            /// <summary>
            /// タイルカラー補正設定
            /// </summary>
            SetTileComp = 34,

            /// <summary>
            /// 自動調整設定
            /// </summary>
            SetEnable = 35,

            /// <summary>
            /// ランプ点灯時間アラーム表示/非表示設定
            /// </summary>
            SetPowerLamp = 36,

            /// <summary>
            /// 水平分配数取得
            /// </summary>
            GetHPartitionNumber = 37,

            /// <summary>
            /// 垂直分配数取得
            /// </summary>
            GetVPartitionNumber = 38,

            /// <summary>
            /// タイルカラー補正取得
            /// </summary>
            GetTileComp = 40,

            /// <summary>
            /// 自動調整設定取得
            /// </summary>
            GetEnable = 41,

            /// <summary>
            /// ランプ点灯時間アラーム表示/非表示取得
            /// </summary>
            GetPowerLamp = 42,

            /// <summary>
            /// 水平分配数・位置取得
            /// </summary>
            GetHPartNumAndPos = 43,

            /// <summary>
            /// 垂直分配数・位置取得
            /// </summary>
            GetVPartNumAndPos = 44,

            /// <summary>
            /// レイアウトフィックス設定
            /// </summary>
            SetLayoutFix = 45,

            /// <summary>
            /// インストール位置取得
            /// </summary>
            GetPosition = 39,

            /// <summary>
            /// ゲインのリストボックスを自動調整で新規入力時に表示させたため3から14に変更
            /// </summary>
            GetAllGain = 14,

            /// <summary>
            /// アスペクト設定
            /// </summary>
            SetAspect = 13,

            /// <summary>
            /// Tile補正のステータス切り替え
            /// </summary>
            SetTileCompStatus = 12,

            /// <summary>
            /// タイルマトリックス切り替え
            /// </summary>
            SetTileMatrix = 11,

            /// <summary>
            /// ピクチャーモード設定
            /// </summary>
            SetPictureMode = 10,

            /// <summary>
            /// 本体ファンモード設定
            /// </summary>
            SetFanMode = 9,

            /// <summary>
            /// OSDミュート設定
            /// </summary>
            SetOSDMute = 8,

            /// <summary>
            /// サウンドミュート設定
            /// </summary>
            SetSoundMute = 7,

            /// <summary>
            /// サウンド端子設定
            /// </summary>
            SetSoundTerminal = 6,

            /// <summary>
            /// 入力端子設定
            /// </summary>
            SetInputTerminal = 5,

            /// <summary>
            /// 電源設定
            /// </summary>
            SetPower = 4,

            /// <summary>
            /// 再接続を行う（TCP） 
            /// </summary>
            ReConnect = 2,

            /// <summary>
            /// 切断を行う（TCP） 
            /// </summary>
            Disconnect = 1,

            /// <summary>
            /// 接続を行う（TCP） 
            /// </summary>
            Connect = 0,

            /// <summary>
            /// コマンド停止
            /// </summary>
            Stop = 49,

            /// <summary>
            /// コマンド送信
            /// </summary>
            SendCommand = 48,

            /// <summary>
            /// 自動調整情報の保存
            /// </summary>
            SetSaveSettings = 47,

            /// <summary>
            /// ビデオ可視化On/Off
            /// </summary>
            Identification = 46,

           
            /// <summary>
            /// SMTP送信
            /// </summary>
            SMTPSend = 50,
          
            /// <summary>
            /// ログ追加(通信ログ)
            /// </summary>
            AddLog = 51,

            /// <summary>
            /// ログ生成中断
            /// </summary>
            Abort=54,

            /// <summary>
            /// ログ破棄
            /// </summary>
            Delete = 55,

            /// <summary>
            /// ログ保存先フォルダ設定(通信ログ)
            /// </summary>
            ChangeLogPath = 52,

            /// <summary>
            /// ログ生成可否設定(通信ログ)
            /// </summary>
            LogEnable = 53,


            /// <summary>
            /// コマンド正常終了(通信プロ)
            /// </summary>
            CommandCompleted = 56,

            /// <summary>
            /// コマンドエラー終了(通信プロ)
            /// </summary>
            CommandErrorEnd = 57,

            /// <summary>
            /// 進捗表示(通信プロ)
            /// </summary>
            CommandProgress = 58,

            /// <summary>
            /// コマンド送信(通信プロ)
            /// </summary>
            CommandSend = 59,

            /// <summary>
            /// 応答受信(通信プロ)
            /// </summary>
            CommandReceived = 60,

            /// <summary>
            /// コマンド正常終了(RunableSchedule)
            /// </summary>
            CommandCompletedSchedule = 61,

            /// <summary>
            /// コマンドエラー終了(RunableSchedule)
            /// </summary>
            CommandErrorEndSchedule = 62,


            /// <summary>
            /// 動作スケジュール開始
            /// </summary>
            ScheduleStart = 63,

            /// <summary>
            /// 動作スケジュール停止
            /// </summary>
            ScheduleStop = 64,

            /// <summary>
            /// 動作スケジュール：ログ出力設定
            /// </summary>
            ScheduleLogEnable = 65,

            /// <summary>
            /// 動作スケジュール：ログ出力先
            /// </summary>
            ScheduleChangeLogPath = 66,

            /// <summary>
            /// 動作スケジュール実行要求
            /// </summary>
            ScheduleExecute = 67,

            /// <summary>
            /// 通信プロイベント
            /// </summary>
            CommunicateGroupID = 68,

        }
        #endregion

        #region "変数"
        /// <summary>
        /// 分配数取得光源数
        /// </summary>
        public byte[] TargetList = null;

        /// <summary>
        /// ThreadEvent
        /// </summary>
        protected DataThreadEvent m_ThreadEvent;

        /// <summary>
        /// EventID
        /// </summary>
        protected int m_EventID;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ThreadEvent
        /// </summary>
        public DataThreadEvent ThreadEvent
        {
            // No constructor sets this value, so an instance starts at 0, which is
            // DataThreadEvent.Connect, until the sender assigns the real event.
            get { return m_ThreadEvent; }
            set { m_ThreadEvent = value; }
        }

        /// <summary>
        /// EventID
        /// </summary>
        public int EventID
        {
            // Defaults to 0 when the sender does not set it.
            get { return m_EventID; }
            set { m_EventID = value; }
        }
        #endregion
    }




    /// <summary>
    /// Like most classes below, this one declares its own int[] TargetList, which hides the byte[]
    /// TargetList field of CDataThreadEventBase. Which field a reader gets depends on the static
    /// type it uses, so a handler that receives the base type must cast to this class before it can
    /// read these targets.
    /// </summary>
    public class CDataThreadEventSetPower : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 電源状態
        /// </summary>
        private int m_PowerStatus;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 電源状態
        /// </summary>
        public int PowerStatus
        {
            get { return m_PowerStatus; }
            set { m_PowerStatus = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetInputTerminal : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 入力端子
        /// </summary>
        private int m_InputTerminal;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 入力端子
        /// </summary>
        public int InputTerminal
        {
            get { return m_InputTerminal; }
            set { m_InputTerminal = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetBrightness : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetContrast : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetColor : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetHue : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetSharpness : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetVolume : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetSoundMute : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_SoundMuteStatus;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int SoundMuteStatus
        {
            get { return m_SoundMuteStatus; }
            set { m_SoundMuteStatus = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetOSDMute : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_OSDMuteStatus;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int OSDMuteStatus
        {
            get { return m_OSDMuteStatus; }
            set { m_OSDMuteStatus = value; }
        }
        #endregion
    }

    /// <summary>
    /// ItemID defaults to 0 if it is not set.
    /// </summary>
    public class CDataThreadEventCommandCompleted : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 項目ID
        /// </summary>
        private int m_ItemID;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }
        #endregion
    }

    public class CDataThreadEventCommandErrorEnd : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 項目ID
        /// </summary>
        private int m_ItemID;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_ErrorMsg;

        /// <summary>
        /// エラーコード
        /// </summary>
        private int m_ErrorCode;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMsg
        {
            get { return m_ErrorMsg; }
            set { m_ErrorMsg = value; }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }
        #endregion
    }

    /// <summary>
    /// ProgressValue and ProgressMax are plain ints with no range check here. A receiver that feeds
    /// them to a progress bar must keep the value between 0 and the maximum itself.
    /// </summary>
    public class CDataThreadEventCommandProgress : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 項目ID
        /// </summary>
        private int m_ItemID;

        /// <summary>
        /// プログレスバーの進捗位置
        /// </summary>
        private int m_ProgressValue;

        /// <summary>
        /// プログレスバーの最大位置
        /// </summary>
        private int m_ProgressMax;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// プログレスバーの進捗位置
        /// </summary>
        public int ProgressValue
        {
            get { return m_ProgressValue; }
            set { m_ProgressValue = value; }
        }

        /// <summary>
        /// プログレスバーの最大位置
        /// </summary>
        public int ProgressMax
        {
            get { return m_ProgressMax; }
            set { m_ProgressMax = value; }
        }
        #endregion
    }

    /// <summary>
    /// SendDataLen is independent of SendData.Length, and nothing here keeps the two in step.
    /// Readers that use it as a byte count must make sure it does not exceed the array length.
    /// </summary>
    public class CDataThreadEventCommandSend : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 項目ID
        /// </summary>
        private int m_ItemID;

        /// <summary>
        /// 送信データ
        /// </summary>
        private byte[] m_SendData;

        /// <summary>
        /// データ長
        /// </summary>
        private int m_SendDataLen;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// 送信データ
        /// </summary>
        public byte[] SendData
        {
            get { return m_SendData; }
            set { m_SendData = value; }
        }

        /// <summary>
        /// データ長
        /// </summary>
        public int SendDataLen
        {
            get { return m_SendDataLen; }
            set { m_SendDataLen = value; }
        }
        #endregion
    }

    /// <summary>
    /// ReceivedDataLen is kept apart from ReceivedData.Length, and nothing here checks one against
    /// the other.
    /// </summary>
    public class CDataThreadEventCommandReceived : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 項目ID
        /// </summary>
        private int m_ItemID;

        /// <summary>
        /// 受信データ
        /// </summary>
        private byte[] m_ReceivedData;

        /// <summary>
        /// データ長
        /// </summary>
        private int m_ReceivedDataLen;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// 受信データ
        /// </summary>
        public byte[] ReceivedData
        {
            get { return m_ReceivedData; }
            set { m_ReceivedData = value; }
        }

        /// <summary>
        /// データ長
        /// </summary>
        public int ReceivedDataLen
        {
            get { return m_ReceivedDataLen; }
            set { m_ReceivedDataLen = value; }
        }
        #endregion

    }

    /// <summary>
    /// MailSetting, Subject and Body all start as null and are not validated here.
    /// </summary>
    public class CDataThreadEventSMTPSend : CDataThreadEventBase
    {
        #region "変数"

        /// <summary>
        /// メール設定
        /// </summary>
        protected CMailSetting m_MailSetting;

        /// <summary>
        /// 件名
        /// </summary>
        protected string m_strSubject;

        /// <summary>
        /// 本文
        /// </summary>
        protected string m_strBody;

        #endregion


        #region "プロパティ"

        /// <summary>
        /// メール設定
        /// </summary>
        public CMailSetting MailSetting
        {
            get { return m_MailSetting; }
            set { m_MailSetting = value; }
        }

        /// <summary>
        /// 件名
        /// </summary>
        public string Subject
        {
            get { return m_strSubject; }
            set { m_strSubject = value; }
        }

        /// <summary>
        /// 本文
        /// </summary>
        public string Body
        {
            get { return m_strBody; }
            set { m_strBody = value; }
        }

        #endregion

    }

    /// <summary>
    /// LogTime is a boxed System.ValueType, so the reader must unbox it to the same struct type the
    /// sender boxed. Length is stored separately from Data and is not checked against Data.Length.
    /// </summary>
    public class CDataThreadEventAddLog : CDataThreadEventBase
    {
        #region "変数"

        /// <summary>
        ///  通信日時
        /// </summary>
        protected System.ValueType m_dtLogTime;

        /// <summary>
        /// 通信先
        /// </summary>
        protected string m_strTarget;

        /// <summary>
        /// 送信受信
        /// </summary>
        protected int m_intDirection;

        /// <summary>
        /// コマンドデータ
        /// </summary>
        protected byte[] m_aryData;

        /// <summary>
        /// データ長
        /// </summary>
        protected int m_intLength;

        #endregion


        #region "プロパティ"
        /// <summary>
        /// コマンドデータ
        /// </summary>
        public byte[] Data
        {
            get { return m_aryData; }
            set { m_aryData = value; }
        }


        /// <summary>
        ///  送信受信
        /// </summary>
        public int Direction
        {
            get { return m_intDirection; }
            set { m_intDirection = value; }
        }


        /// <summary>
        ///  通信先
        /// </summary>
        public string Target
        {
            get { return m_strTarget; }
            set { m_strTarget = value; }
        }


        /// <summary>
        ///  通信日時
        /// </summary>
        public System.ValueType LogTime
        {
            // This returns the boxed value itself, and it is null until a value is set.
            get { return m_dtLogTime; }
            set { m_dtLogTime = value; }
        }

        /// <summary>
        ///  データ長
        /// </summary>
        public int Length
        {
            get { return m_intLength; }
            set { m_intLength = value; }
        }

        #endregion
    }

    /// <summary>
    /// Path is passed through as given, with no check that the folder exists. It may be null.
    /// </summary>
    public class CDataThreadEventChangeLogPath : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// ログファイルの保存するフォルダパス
        /// </summary>
        protected string m_strPath;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ログファイルの保存するフォルダパス
        /// </summary>
        public string Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }
        #endregion
    }

    public class CDataThreadEventLogEnable : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// ログ生成の是非
        /// </summary>
        protected bool m_blnEnable;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ログ生成の是非
        /// </summary>
        public bool Enable
        {
            // MarshalAs U1 only changes how the bool is marshalled across a native boundary, as a
            // single byte. Managed callers see an ordinary bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_blnEnable; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_blnEnable = value; }
        }
        #endregion
    }


    /// <summary>
    /// Date is a boxed System.ValueType, null until set. The receiver must unbox it to the exact
    /// type it was stored as.
    /// </summary>
    public class CDataThreadEventScheduleStart : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// スレッド起動日時
        /// </summary>
        protected System.ValueType m_Date;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// スレッド起動日時
        /// </summary>
        public System.ValueType Date
        {
            get { return m_Date; }
            set { m_Date = value; }
        }
        #endregion
    }
    public class CDataThreadEventScheduleLogEnable : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// ログ生成の是非
        /// </summary>
        protected bool m_blnEnable;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ログ生成の是非
        /// </summary>
        public bool Enable
        {
            // As with the log switch above, U1 affects only native marshalling of the bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_blnEnable; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_blnEnable = value; }
        }
        #endregion
    }


    /// <summary>
    /// Path is passed through as given, with no check, and may be null.
    /// </summary>
    public class CDataThreadEventScheduleChangeLogPath : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// ログファイルの保存するフォルダパス
        /// </summary>
        protected string m_strPath;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// ログファイルの保存するフォルダパス
        /// </summary>
        public string Path
        {
            get { return m_strPath; }
            set { m_strPath = value; }
        }
        #endregion
    }


    public class CDataThreadEventCommunicateGroupIDEnable : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 有効/無効
        /// </summary>
        protected bool m_blnEnable;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 有効/無効
        /// </summary>
        public bool Enable
        {
            // As with the log switch above, U1 affects only native marshalling of the bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_blnEnable; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_blnEnable = value; }
        }
        #endregion
    }

    /// <summary>
    /// Key and CommID default to 0 unless the sender sets them.
    /// </summary>
    public class CDataThreadEventScheduleExecute : CDataThreadEventBase
    {
        #region "変数"

        /// <summary>
        /// 一意なコマンドID
        /// </summary>
        protected UInt32 m_Key;

        /// <summary>
        /// 通信プロコマンドリストID
        /// </summary>
        protected int m_CommID;
        #endregion

        #region "プロパティ"

        /// <summary>
        /// The key is unsigned 32-bit, so it ranges from 0 to 4294967295. Keep it as UInt32 when
        /// you compare or store it, because a cast to int turns values above int.MaxValue negative.
        /// </summary>
        public UInt32 Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }
        /// <summary>
        /// 通信プロコマンドリストID
        /// </summary>
        public int CommID
        {
            get { return m_CommID; }
            set { m_CommID = value; }
        }
        #endregion
    }

    /// <summary>
    /// Inherits Key and CommID from CDataThreadEventScheduleExecute, so a handler that expects the
    /// base execute message can also accept this retry form. The fields added here start as null or
    /// 0 unless the sender sets them.
    /// </summary>
    public class CDataThreadEventScheduleExecuteRetry : CDataThreadEventScheduleExecute
    {
        #region "変数"

        /// <summary>
        /// リトライ用
        /// </summary>
        protected List<int> m_CommIDList;

        /// <summary>
        /// リトライ用
        /// </summary>
        protected PJData.CThreadCommandBase m_ErrorCmd;

        /// <summary>
        /// リトライ用
        /// </summary>
        protected int m_SendGroupID;

        #endregion

        #region "プロパティ"
        /// <summary>
        /// リトライ用
        /// </summary>
        public List<int> CommIDList
        {
            // This is the same list object the sender assigned, not a copy, so changes made on
            // either thread are seen by both.
            get { return m_CommIDList; }
            set { m_CommIDList = value; }
        }

        /// <summary>
        /// リトライ用
        /// </summary>
        public PJData.CThreadCommandBase ErrorCmd
        {
            get { return m_ErrorCmd; }
            set { m_ErrorCmd = value; }
        }

        /// <summary>
        /// リトライ用
        /// </summary>
        public int SendGroupID
        {
            get { return m_SendGroupID; }
            set { m_SendGroupID = value; }
        }

        #endregion
    }

    /// <summary>
    /// ExcDateTime is a boxed System.ValueType, so a reader must unbox it to the exact struct type
    /// the sender stored. Unboxing to any other type throws InvalidCastException.
    /// </summary>
    public class CDataThreadEventCommandCompletedSchedule : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 通信プロコマンドリストID
        /// </summary>
        private int m_ItemID;

        /// <summary>
        /// 動作スケジュールリストID
        /// </summary>
        private int m_ScheduleId;

        /// <summary>
        /// コマンドID
        /// </summary>
        private PJData.CThreadCommandBase.ThreadCommand m_cmdID;

        /// <summary>
        /// 実施日時
        /// </summary>
        private System.ValueType m_ExcDateTime;

        #endregion

        #region "プロパティ"
        /// <summary>
        /// 項目ID
        /// </summary>
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; }
        }

        /// <summary>
        /// スケジュールリストID
        /// </summary>
        public int ScheduleId
        {
            get { return m_ScheduleId; }
            set { m_ScheduleId = value; }
        }

        /// <summary>
        /// コマンドID
        /// </summary>
        public PJData.CThreadCommandBase.ThreadCommand CmdId
        {
            get { return m_cmdID; }
            set { m_cmdID = value; }
        }

        /// <summary>
        /// 実施日時
        /// </summary>
        public System.ValueType ExcDateTime
        {
            get { return m_ExcDateTime; }
            set { m_ExcDateTime = value; }
        }

        #endregion
    }

    /// <summary>
    /// ItemIDList, ErrorMsg and ErrorCmd start as null, and nothing here fills them in, so readers
    /// must handle null.
    /// </summary>
    public class CDataThreadEventCommandErrorEndSchedule : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// GroupIDのコマンドリストから通信プロコマンドリストID
        /// </summary>
        private List<int> m_ItemIDList;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        private string m_ErrorMsg;

        /// <summary>
        /// エラーコード
        /// </summary>
        private int m_ErrorCode;

        /// <summary>
        /// 動作スケジュールリストID
        /// </summary>
        private int m_ScheduleId;

        /// <summary>
        /// コマンドID
        /// </summary>
        private PJData.CThreadCommandBase.ThreadCommand m_cmdID;

        /// <summary>
        /// 実施日時
        /// </summary>
        private System.ValueType m_ExcDateTime;

        /// <summary>
        /// リトライのための情報
        /// </summary>
        private PJData.CThreadCommandBase m_ErrorCmd;

        /// <summary>
        /// リトライのための情報
        /// </summary>
        private int m_SendGroupID;

        #endregion

        #region "プロパティ"

        /// <summary>
        /// GroupIDのコマンドリストから通信プロコマンドリストID
        /// </summary>
        public List<int> ItemIDList
        {
            // This is the same list object the sender assigned, not a copy, so both threads share
            // it.
            get { return m_ItemIDList; }
            set { m_ItemIDList = value; }
        }


        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMsg
        {
            get { return m_ErrorMsg; }
            set { m_ErrorMsg = value; }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        /// <summary>
        /// スケジュールリストID
        /// </summary>
        public int ScheduleId
        {
            get { return m_ScheduleId; }
            set { m_ScheduleId = value; }
        }

        /// <summary>
        /// コマンドID
        /// </summary>
        public PJData.CThreadCommandBase.ThreadCommand CmdId
        {
            get { return m_cmdID; }
            set { m_cmdID = value; }
        }

        /// <summary>
        /// 実施日時
        /// </summary>
        public System.ValueType ExcDateTime
        {
            get { return m_ExcDateTime; }
            set { m_ExcDateTime = value; }
        }

        /// <summary>
        /// リトライのための情報
        /// </summary>
        public PJData.CThreadCommandBase ErrorCmd
        {
            get { return m_ErrorCmd; }
            set { m_ErrorCmd = value; }
        }

        /// <summary>
        /// リトライのための情報
        /// </summary>
        public int SendGroupID
        {
            get { return m_SendGroupID; }
            set { m_SendGroupID = value; }
        }

        #endregion
    }

    public class CDataThreadEventSetSoundTerminal : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// サウンド端子
        /// </summary>
        private int m_SoundTerminal;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// サウンド端子
        /// </summary>
        public int SoundSignal
        {
            // The public name is SoundSignal even though the stored field is m_SoundTerminal, so
            // code that looks up the value must use SoundSignal.
            get { return m_SoundTerminal; }
            set { m_SoundTerminal = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetFanMode : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetPictureMode : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetTileMatrix : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetTileCompStatus : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetAspect : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetBlackLevel : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetColorTemperature : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetHPartitionNumber : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetVPartitionNumber : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetPosition : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetTileComp : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetEnable : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    public class CDataThreadEventSetPowerLamp : CDataThreadEventBase
    {
        #region "変数"
        /// <summary>
        /// 対象光源リスト
        /// </summary>
        public int[] TargetList = null;

        /// <summary>
        /// 引数
        /// </summary>
        private int m_intParam;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 引数
        /// </summary>
        public int Param
        {
            get { return m_intParam; }
            set { m_intParam = value; }
        }
        #endregion
    }

    /// <summary>
    /// TargetPosList maps target ids to positions, and TargetList below is derived from its keys.
    /// UnTargetList is independent of TargetPosList.
    /// </summary>
    public class CDataThreadEventSetLayoutFix : CDataThreadEventBase
    {

        #region "変数"
        /// <summary>
        /// 対象光源リスト（光源位置も含める)
        /// </summary>
        public Hashtable TargetPosList = null;

        /// <summary>
        /// 対象外光源リスト
        /// </summary>
        public int[] UnTargetList = null;

        /// <summary>
        /// 水平分配数
        /// </summary>
        private int m_intHPartNum;

        /// <summary>
        /// 垂線分配数        
        /// </summary>
        private int m_intVPartNum;
        #endregion

        #region "プロパティ"

        /// <summary>
        /// Read-only view built fresh on every get from the keys of TargetPosList, so callers get a
        /// new array each time and writing to it does not change TargetPosList. If TargetPosList is
        /// null the result is an empty array, never null. The order follows Hashtable enumeration,
        /// not insertion order. For example, keys 3 and 7 give a two-element int[] holding 3 and 7
        /// in whatever order the table yields them. This property hides the base class byte[]
        /// TargetList field, so code holding a CDataThreadEventBase reference sees that field
        /// instead.
        /// </summary>
        public int[] TargetList
        {
            get
            {
                System.Collections.ArrayList AryTargetList = new System.Collections.ArrayList();

                if (TargetPosList != null && TargetPosList.Count >= 0)
                {
                    // The foreach casts every key to int, so TargetPosList must be keyed by boxed
                    // ints. A key of any other type, even long or short, throws
                    // InvalidCastException here.
                    foreach (int TargetId in TargetPosList.Keys)
                    {
                        AryTargetList.Add(TargetId);
                    }
                }
                // ToArray with typeof(int) builds a real int[], which makes this cast valid. An
                // empty list yields a zero-length int[].
                return (int[])AryTargetList.ToArray(typeof(int));
            }
        }

        /// <summary>
        /// 水平分配数
        /// </summary>
        public int HPartNum
        {
            get { return m_intHPartNum; }
            set { m_intHPartNum = value; }
        }

        /// <summary>
        /// 垂直分配数        
        /// </summary>
        public int VPartNum
        {
            get { return m_intVPartNum; }
            set { m_intVPartNum = value; }
        }
        #endregion
    }
}
