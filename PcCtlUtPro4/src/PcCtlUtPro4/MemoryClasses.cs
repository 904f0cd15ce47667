/*
 * Holds the in-memory objects the program works with: a projector group with its registered
 * projector list and view layout, SMTP mail settings with a wait for the send result, program
 * options with their defaults, and a set of non-operating days. For mail, a send result is handed
 * to ProcessEndHanler, which stores it in a static field. SendMailProcessEndWait polls that field
 * every 100 ms until it leaves SR_EXECUTING, then shows a localized message box. Non-operating
 * days are kept twice, in a SortedList and in a bool array, both indexed by days since 2000-01-01.
 * Add and Remove update both, so lookups read only the array. Each class implements IDisposable,
 * with Dispose() calling Dispose(true) and then GC.SuppressFinalize.
 */
using System;

using PcCtlUtPro4;
using CommonLib;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    #region CProjectorGroup

    /// <summary>
    /// プロジェクターグループクラス
    /// </summary>
    /// <remarks>
    /// <para>１つのプロジェクターグループをあらわすクラス</para>
    /// </remarks> 
    public class CProjectorGroup : System.IDisposable
    {
        #region 構造体定義

        /// <summary>
        /// グループ名操作モード列挙型
        /// </summary>
        /// <remarks>
        /// <para>プロジェクターグループに対して行う操作の種類を列挙します。</para>
        /// </remarks>
        public enum GroupNameEditMode : int
        {
            /// <summary>
            ///  グループ更新ビューステイル
            /// </summary>
            GROUP_UPDATE_VIEWSTYLE = 5,
            /// <summary>
            ///  グループ未使用
            /// </summary>
            GROUP_NOUSE = 4,
            /// <summary>
            /// グループ削除
            /// </summary>
            GROUP_DELETE = 3,
            /// <summary>
            ///  グループ名更新
            /// </summary>
            GROUP_RENAME = 2,
            /// <summary>
            ///  新規グループ作成
            /// </summary>
            GROUP_CREATE = 1,
            /// <summary>
            ///  何もしない
            /// </summary>
            GROUP_NOCHANGE = 0,
        }

        #endregion

        #region データメンバー

        /// <summary>
        /// プロジェクターグループIDフィールド
        /// </summary>
        public int m_intGroupID;
        /// <summary>
        /// グループ名操作イベントモード
        /// </summary>
        public CProjectorGroup.GroupNameEditMode m_intGroupNameEditMode;
        /// <summary>
        /// プロジェクターグループのフルパス名
        /// </summary>
        public string m_FullPath;
        /// <summary>
        /// プロジェクターグループに属するプロジェクターのリストへの参照
        /// </summary>
        /// <remarks>
        /// <para>プロジェクターグループに属するプロジェクターのリストを参照します。</para>
        /// </remarks>
        public System.Collections.SortedList m_RegisteredProjectorID;
        /// <summary>
        /// プロジェクターグループ選択可/不可フラグメンバー
        /// </summary>
        protected bool m_blnAvailable;


        /// <summary>
        /// プロジェクターグループ表示モード
        /// </summary>
        protected PD_VIEW m_viewMode;
        /// <summary>
        /// イメージ表示モードのイメージ表示ピッチ
        /// </summary>        
        protected System.Drawing.Size m_iconLayout;

        #endregion

        #region プロパティ

        /// <summary>
        /// プロジェクターグループID
        /// </summary>
        public string GroupIDString
        {
            // Formats the numeric group ID as a string, so a group ID of 12 gives "12".
            get { return m_intGroupID.ToString(); }
        }
        /// <summary>
        /// プロジェクターグループのフルパス名
        /// </summary>        
        public string FullPath
        {
            get { return m_FullPath; }
        }

        /// <summary>
        /// プロジェクターグループ表示名
        /// </summary>
        public string DisplayString
        {
            // No separate display name is stored, so this returns the same full path as FullPath.
            get { return m_FullPath; }
        }


        /// <summary>
        /// プロジェクターグループ選択可/不可フラグプロパティ
        /// </summary>
        public bool IsAvailable
        {
            // The constructor never sets this flag, so a new group reports false until a caller
            // sets it.
            get { return m_blnAvailable; }
            set { m_blnAvailable = value; }
        }

        /// <summary>
        /// プロジェクターグループ表示モード
        /// </summary>
        public PD_VIEW ViewMode
        {
            get { return m_viewMode; }
            set { m_viewMode = value; }
        }
        /// <summary>
        /// イメージ表示モードのイメージ表示ピッチ
        /// </summary>
        public System.Drawing.Size IconLayout
        {
            get { return m_iconLayout; }
            set { m_iconLayout = value; }
        }

        #endregion

        #region メソッド

        #region 構築/解体

        /// <summary>
        /// コンストラクタメソッド
        /// </summary>
        /// <remarks>
        /// <para>このクラスの新しいインスタンスを初期化します。</para>
        /// </remarks>
        public CProjectorGroup()
        {
            //プロジェクターグループに属するプロジェクターの登録リストを構築
            m_RegisteredProjectorID = new System.Collections.SortedList();
            //グループ名操作モードをグループ変更なしに設定
            m_intGroupNameEditMode = CProjectorGroup.GroupNameEditMode.GROUP_NOCHANGE;
            //表示モードの初期化をリスト表示モードに設定
            m_viewMode = PD_VIEW.LIST;
            //イメージ表示初期化の表示ピッチを3×3に設定
            System.Drawing.Size size = new System.Drawing.Size(3, 3);
            // A new group starts with no registered projectors, edit mode GROUP_NOCHANGE, list
            // view, and an icon pitch of 3 wide by 3 high for image view.
            m_iconLayout = size;
        }


		private void DtorProtectFrom()
		{
			if (m_RegisteredProjectorID is System.IDisposable)
			{
				((System.IDisposable)m_RegisteredProjectorID).Dispose();
			}
		}

		/// <summary>
		/// With Managed Resources Release
		/// </summary>
		private void DtorProtectTo()
		{
			// The list is disposed only if its runtime type implements IDisposable; otherwise
			// nothing happens.
			if (m_RegisteredProjectorID is System.IDisposable)
			{
				((System.IDisposable)m_RegisteredProjectorID).Dispose();
			}
		}


		/// <summary>
		/// ライフタイム終了イベント
		/// </summary>
		/// <param name="disposing">trueのときManagedリソース解体指示</param>
		protected virtual void Dispose(bool disposing)
		{
			// Both branches end the same way: the registered projector list is disposed when it
			// implements IDisposable, whether the call comes from Dispose() or from the false
			// path.
			if (disposing)
			{
				if (m_RegisteredProjectorID is System.IDisposable)
				{
					((System.IDisposable)m_RegisteredProjectorID).Dispose();
				}

			}else
			{
				DtorProtectTo();
			}
		}

		/// <summary>
		/// Managed Resource Release's method.
		/// </summary>
		public void Dispose()
        {
            // Dispose(true) runs before GC.SuppressFinalize, so the release work is done before
            // finalization is turned off for this object.
            Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion

		#endregion
	}

	#endregion

	#region CMailSetting

	/// <summary>
	/// SmtpメールクライアントSettingクラス
	/// </summary>
	/// <remarks>
	/// <para>プログラムの設定操作を行います。</para>
	/// </remarks>
	public class CMailSetting : System.IDisposable
	{
		#region データメンバー

		/// <summary>
		/// リソースデータアクセスフィールド
		/// </summary>
		public CResourceAccess m_Resources;
		/// <summary>
		/// 送信可/不可フィールド
		/// </summary>
		protected bool m_blnSendEnable;
		/// <summary>
        /// SMTPクライアント停止状態フィールド（True:停止,False:動作中）
		/// </summary>
        protected bool m_blnStop;
        /// <summary>
        /// メールアドレスのコレクションフィールド
        /// </summary>
        protected System.Collections.ArrayList m_aryToAddress;
        /// <summary>
        /// コメントフィールド
        /// </summary>
        protected string m_strComment;
        /// <summary>
        /// 送信サーバーのアドレスを格納するフィールド
        /// </summary>
        protected string m_strSMTPServer;
        /// <summary>
        /// 受信サーバーのアドレスを格納するフィールド
        /// </summary>
        protected string m_strPOP3Server;
		/// <summary>
		/// ユーザー名フィールド
		/// </summary>
		protected string m_strUserName;
		/// <summary>
		/// パスワードフィールド
		/// </summary>
		protected string m_strPassword;
		/// <summary>
		/// 送信元アドレスフィールド
		/// </summary>
		protected string m_strSenderAddress;
		/// <summary>
		/// 認証方法の選択フィールド
		/// </summary>
		protected int m_nAuthorityMethod;
		/// <summary>
		/// 送信結果フィールド
		/// </summary>
		protected static SMTPThreads.SMTP_RESULT m_ExecStatus;

        /// <summary>
        /// 通知メッセージのタイトル表示用フィールド
        /// </summary>
        protected string m_strMsgTitle;
        
        #endregion

        #region プロパティ

        /// <summary>
        /// SMTPクライアント停止状態プロパティ（True:停止,False:動作中）
        /// </summary>
        public bool Stop
        {
            // Only stores the flag. Nothing in these classes reads it to start or stop sending.
            get { return m_blnStop; }
            set { m_blnStop = value; }
        }

        /// <summary>
        /// 送信可/不可プロパティ
        /// </summary>
        public bool IsSendEnable
		{
			get { return m_blnSendEnable; }
			set { m_blnSendEnable = value; }
		}

        /// <summary>
        /// メールアドレスのコレクションプロパティ
        /// </summary>
        public System.Collections.ArrayList ToAddress
        {
            get { return m_aryToAddress; }
            set { m_aryToAddress = value; }
        }

        /// <summary>
        /// コメントプロパティ
        /// </summary>
        public string Comment
        {
            get { return m_strComment; }
            set { m_strComment = value; }
        }

        /// <summary>
        /// 送信サーバーのアドレスを格納するプロパティ
        /// </summary>
        public string SMTPServer
        {
            get { return m_strSMTPServer; }
            set { m_strSMTPServer = value; }
        }

        /// <summary>
        /// 受信サーバーのアドレスを格納するプロパティ
        /// </summary>
        public string POP3Server
        {
            get { return m_strPOP3Server; }
            set { m_strPOP3Server = value; }
        }

        /// <summary>
        /// ユーザー名プロパティ
        /// </summary>
        public string UserName
		{
			get { return m_strUserName; }
			set { m_strUserName = value; }
		}

        /// <summary>
        /// パスワードプロパティ
        /// </summary>
        public string Password
		{
			get { return m_strPassword; }
			set { m_strPassword = value; }
		}
        
        /// <summary>
		/// 送信元アドレスプロパティ
		/// </summary>
		public string SenderAddress
		{
			get { return m_strSenderAddress; }
			set { m_strSenderAddress = value; }
		}

		/// <summary>
        /// 認証方法の選択プロパティ
        /// </summary>
		public int nAuthorityMethod
		{
			get { return m_nAuthorityMethod; }
			set { m_nAuthorityMethod = value; }
		}

        /// <summary>
        /// 通知メッセージのタイトル表示用プロパティ
        /// </summary>
        public string  MsgTitle
        {
            get { return m_strMsgTitle; }
        }

        #endregion

        #region メソッド

        /// <summary>
		/// コピーコンストラクタメソッド
		/// </summary>
		/// <param name="setting">元となるオブジェクト</param>
		public CMailSetting(CMailSetting setting)
        {
            // フィールド初期化
            this.m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
            // The copy gets its own CResourceAccess and its own address list, so later edits to
            // either object's list do not reach the other.
            this.m_aryToAddress = new System.Collections.ArrayList();
            
            // 元となるオブジェクトの値をコピー
            if (setting.m_aryToAddress.Count != 0)
            {
                // Each entry is cast to string as it is read. An element of any other type would
                // throw InvalidCastException during the copy.
                foreach (string ToAddress in setting.m_aryToAddress)
                {
                    this.m_aryToAddress.Add(ToAddress);
                }
            }
			// Every setting field is copied, including the password. The message title is not
			// copied; it is loaded from resources again below.
			this.m_blnSendEnable = setting.m_blnSendEnable;
            this.m_blnStop = setting.m_blnStop;
			this.m_strComment = setting.m_strComment;
			this.m_strPassword = setting.m_strPassword;
			this.m_strSenderAddress = setting.m_strSenderAddress;
			this.m_strSMTPServer = setting.m_strSMTPServer;
            this.m_strPOP3Server = setting.m_strPOP3Server;
			this.m_strUserName = setting.m_strUserName;
			this.m_nAuthorityMethod = setting.m_nAuthorityMethod;
			
            // Both constructors load the title through the same resource key.
            // SendMailProcessEndWait looks that key up again for its box caption rather than
            // reading this field.
            this.m_strMsgTitle = this.m_Resources.GetString("PCConProPD1MsgTitle");
        }

		/// <summary>
        /// コンストラクタメソッド
		/// </summary>
		/// <remarks>
		/// <para>このクラスの新しいインスタンスを初期化します。</para>
		/// </remarks>
		public CMailSetting()
		{
            // The address list starts empty. The text fields and the authentication method keep
            // their defaults of null and 0 until the properties are set.
            this.m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
            m_aryToAddress = new System.Collections.ArrayList();

            this.m_strMsgTitle = this.m_Resources.GetString("PCConProPD1MsgTitle");
		}


		private void DtorProtectFrom()
		{
		if (m_aryToAddress != null)
			{
				if (m_aryToAddress is System.IDisposable)
				{
					((System.IDisposable)m_aryToAddress).Dispose();
				}
			}
		}

		/// <summary>
		/// With Managed Resources Release
		/// </summary>
		private void DtorProtectTo()
		{
		if (m_aryToAddress != null)
			{
				if (m_aryToAddress is System.IDisposable)
				{
					((System.IDisposable)m_aryToAddress).Dispose();
				}
			}
		}


		/// <summary>
		/// ライフタイム終了イベント
		/// </summary>
		/// <param name="disposing">trueのときManagedリソース解体指示</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(m_aryToAddress != null)
				{
					if (m_aryToAddress is System.IDisposable)
					{
						((System.IDisposable)m_aryToAddress).Dispose();
					}
				}

			}else
			{
				// Both branches end in the same address-list release; the false path goes through
				// DtorProtectTo, while the true path does it inline.
				DtorProtectTo();
			}
		}

		/// <summary>
		/// Managed Resource Release's method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}


        /// <summary>
        /// SMTPクライアント指示後、完了までのプロセス
        /// </summary>
        /// <param name="evt">送信結果</param>
        public void ProcessEndHanler(SMTPThreads.SMTP_RESULT evt)
        {
            // Overwrites the result shared by all instances. This store is what ends the polling
            // loop in SendMailProcessEndWait, which exits once the value is anything other than
            // SR_EXECUTING.
            m_ExecStatus = evt;
            System.Diagnostics.Debug.Print("CMailSetting::ProcessEndHanler:{0}", evt);
            return;
        }

        /// <summary>
        /// SMTPクライアント指示後ー完了までの待ち
        /// </summary>
        public void SendMailProcessEndWait()
        {
            string  strMsg;

            // The wait cursor stays on for the whole polling loop. It is put back before the
            // result message box appears.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // m_ExecStatus is static, so every CMailSetting instance shares one result and only
            // one send can be awaited at a time. The caller stores SR_EXECUTING through
            // ProcessEndHanler before it queues the send, so a result that arrives before this
            // wait starts is kept.

            // 実行中の間、処理を待ち
            if (m_ExecStatus == SMTPThreads.SMTP_RESULT.SR_EXECUTING)
		    {
                // Sleeps in steps of 100 ms on the calling thread. The loop can end only when
                // another thread changes m_ExecStatus, so a result that never arrives keeps this
                // call waiting.
                do
                {
                    System.Threading.Thread.Sleep(100);
                }while(m_ExecStatus == SMTPThreads.SMTP_RESULT.SR_EXECUTING);
            }
            
            // When the loop is reached, the status is no longer SR_EXECUTING. When the status was
            // already final on entry, the loop is skipped and the message is chosen at once.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			
            // 送信結果メッセージ取得
            switch (m_ExecStatus)
            {
                // Each known result maps to its own resource string key. For example,
                // SR_FAILEDRECIPIENT selects "SMTPMsgFaildRecipient" and SR_POP3_NOT_LOGIN selects
                // "SMTPMsgPop3NotLogin".
                case SMTPThreads.SMTP_RESULT.SR_COMPLETED:
                    strMsg = m_Resources.GetString("SMTPMsgCompleted");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_EXECUTING:  // ブロックしているので正常系ではここは通らない
                    strMsg = m_Resources.GetString("SMTPMsgError");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING:
                    strMsg = m_Resources.GetString("SMTPMsgInvalidSetting");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_FAILED:
                    strMsg = m_Resources.GetString("SMTPMsgFailed");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_ARGNULL:
                    strMsg = m_Resources.GetString("SMTPMsgArgNull");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_ARGOUTOFRANGE:
                    strMsg = m_Resources.GetString("SMTPMsgArgOutOfRange");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_INVALIDOPERATION:
                    strMsg = m_Resources.GetString("SMTPMsgInvalidOperation");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_SMTPEXCEPTION:
                    strMsg = m_Resources.GetString("SMTPMsgSmtpException");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_FAILEDRECIPIENT:
                    strMsg = m_Resources.GetString("SMTPMsgFaildRecipient");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_OK:     // POP3接続応答がOKでない
                    strMsg = m_Resources.GetString("SMTPMsgPop3NG");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_FOUND:  // POP3接続がNotFindである
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotFound");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_CONNECT:    // POP3接続結果の確認失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotConnect");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_USERNAME:   // POP-USER応答がOKではない
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotUserName");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_PASSWORD:   // POP-PASS応答がOKではない
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotPassword");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_LOGIN:  // POP3へのLogin結果のチェック失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotLogin");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_WRITE:  // ソケット書込失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotWrite");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_READ:   // ソケット読込失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotRead");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_TCP:    // TCP or Socket 失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotTcp");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_QUIT:   // Disconnect失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotQuit");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_SOCKET: // ソケット作成失敗
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotSocket");
                    break;
                case SMTPThreads.SMTP_RESULT.SR_POP3_NOT_RESPONSE:   // POP3サーバから応答なし
                    strMsg = m_Resources.GetString("SMTPMsgPop3NotResponse");
                    break;
                // Any result value not listed above gets the same generic error text as the
                // SR_EXECUTING case.
                default:
                    strMsg = m_Resources.GetString("SMTPMsgError");
                    break;
            }

            MessageBoxIcon  mbi;
            
            // Only SR_COMPLETED counts as success. Every other status, including the POP3 results,
            // is shown with the error icon.
            if(m_ExecStatus == SMTPThreads.SMTP_RESULT.SR_COMPLETED)
            {
                // アイコンに情報[i]を設定
                mbi = MessageBoxIcon.Information;
            }
            else
            {
                // アイコンにエラー[×]を設定
                mbi = MessageBoxIcon.Error;
            }

            // The box is modal with a single OK button. The call returns only after the user
            // closes it, so the whole method blocks until both the send and the acknowledgement
            // are done.
            System.Windows.Forms.MessageBox.Show(
                        strMsg,
                        m_Resources.GetString("PCConProPD1MsgTitle"),
                        MessageBoxButtons.OK,
                        mbi);
        }

		#endregion
	}

	#endregion

	#region COptionSetting

	/// <summary>
	/// プログラムの設定クラス
	/// </summary>
	/// <remarks>
	/// <para>プログラムの設定操作を行います。</para>
	/// </remarks>
	public class COptionSetting : System.IDisposable
	{
		#region 定数定義

		/// <summary>
		/// ファイルパスの最大文字列文字数定数
		/// </summary>
		public const int MAX_TRANSPORTLOGPATH = 242;

		/// <summary>
		/// スケジュールログファイルパスの最大文字列文字数定数
		/// </summary>
		public const int MAX_SCHEDULELOGPATH = 242;

		/// <summary>
		/// 自動更新スケジュールのデフォルト更新間隔（単位:分)
		/// </summary>
		public const int AUTOUPDATEINTERVAL_DEFAULT = 10;

		/// <summary>
		/// プログラムの常駐のデフォルト定数値
		/// </summary>
		public const bool RESIDENT_DEFAULT = false;
		/// <summary>
		///  Transportログを保存する最初のデフォルト定数値
		/// </summary>
		public const bool SAVETRANSPORTLOG_DEFAULT = false;
		/// <summary>
		/// 自動更新スケジュール有効/無効のデフォルト定数値
		/// </summary>
        public const bool PROJECTORINFOAUTOUPDATE_DEFAULT = false;

		/// <summary>
		/// スケジュールログを保存する最初のデフォルト定数値
		/// </summary>
		public const bool SAVESCHEDULELOG_DEFAULT = false;

		/// <summary>
		/// グループの状態を共有するプロジェクター群と通信するか否かのデフォルト定数値
		/// </summary>
		public const bool COMMUNICATEGROUPID_DEFAULT = false;

		/// <summary>
		/// Transportログのデフォルト保存パス（アプリケーションデータフォルダからの相対）
		/// </summary>
		public const string DEF_TRANSPORTLOGPATH = "\\Example Monitor Supportware\\PC Control Utility PD 1";

		/// <summary>
		/// スケジュールログのデフォルト保存パス（アプリケーションデータフォルダからの相対）
		/// </summary>
		public const string DEF_SCHEDULELOGPATH = "\\Example Monitor Supportware\\PC Control Utility PD 1";

        #endregion

        #region データメンバー

        /// <summary>
		/// プログラムを常駐して使用するか否かのフラグフィールド
		/// </summary>
		protected bool m_blnResident;
		
        /// <summary>
		/// Transportログを保存するか否かのフラグフィールド
		/// </summary>
		protected bool m_blnSaveTransportLog;

		/// <summary>
		/// プロジェクター情報を自動的に更新するかいなかのフラグフィールド
		/// </summary>
		protected bool m_blnProjectorInfoAutoUpdate;

		/// <summary>
		/// Transportログの保存パスを格納するフィールド
		/// </summary>
		protected string m_strTransportLogPath;
		
        /// <summary>
		/// プロジェクター情報の更新間隔をInt32で格納するフィールド
		/// </summary>
		protected int m_intAutoUpdateInterval;

		/// <summary>
		/// スケジュールログを保存するか否かのフラグフィールド
		/// </summary>
		protected bool m_blnSaveScheduleLog;

		/// <summary>
		/// スケジュールログの保存パスを格納するフィールド
		/// </summary>
		protected string m_strScheduleLogPath;

		/// <summary>
		/// グループの状態を共有するプロジェクター群と通信するか否かのフラグメンバ
		/// </summary>
		protected bool m_blnCommunicateGroupID;

		#endregion

		#region プロパティ

		/// <summary>
		/// プログラムを常駐して使用するか否かのフラグプロパティ
		/// </summary>
		public bool Resident
		{
			// Only stores the flag. The default comes from RESIDENT_DEFAULT in the parameterless
			// constructor.
			get { return m_blnResident; }
			set { m_blnResident = value; }
		}

        /// <summary>
        /// Transportログを保存するか否かのフラグプロパティ
        /// </summary>
        public bool SaveTransportLog
        {
            get { return m_blnSaveTransportLog; }
            set { m_blnSaveTransportLog = value; }
        }

		/// <summary>
		/// プロジェクター情報を自動的に更新するかいなかのフラグプロパティ
		/// </summary>
		public bool ProjectorInfoAutoUpdate
		{
			get { return m_blnProjectorInfoAutoUpdate; }
			set { m_blnProjectorInfoAutoUpdate = value; }
		}


        /// <summary>
        /// Transportログの保存パスを格納するプロパティ
        /// </summary>
        public string TransportLogPath
        {
            get { return m_strTransportLogPath; }
            set { m_strTransportLogPath = value; }
        }
		
        /// <summary>
		/// プロジェクター情報の更新間隔をInt32で格納するプロパティ
		/// </summary>
		public Int32 AutoUpdateInterval
		{
			get { return m_intAutoUpdateInterval; }
			set { m_intAutoUpdateInterval = value; }
		}

		/// <summary>
		/// スケジュールログを保存するか否かのフラグプロパティ
		/// </summary>
		public bool SaveScheduleLog
		{
			get { return m_blnSaveScheduleLog; }
			set { m_blnSaveScheduleLog = value; }
		}

		/// <summary>
		/// スケジュールログの保存パスを格納するプロパティ
		/// </summary>
		public string ScheduleLogPath
		{
			get { return m_strScheduleLogPath; }
			set { m_strScheduleLogPath = value; }
		}

		/// <summary>
		/// グループの状態を共有するプロジェクター群と通信するか否かのフラグプロパティ
		/// </summary>
		public bool CommunicateGroupID
		{
			get { return m_blnCommunicateGroupID; }
			set { m_blnCommunicateGroupID = value; }
		}

		#endregion

		#region メソッド

		/// <summary>
		/// コピーコンストラクタメソッド
		/// </summary>
		/// <param name="setting">元となるオブジェクト</param>
		public COptionSetting(COptionSetting setting)
		{
			// 元となるオブジェクトの値をコピー
			this.m_intAutoUpdateInterval = setting.m_intAutoUpdateInterval;
			// All eight option fields are copied, and strings are immutable, so the copy can be
			// edited without changing the source object.
			this.m_strTransportLogPath = setting.m_strTransportLogPath;
			this.m_blnResident = setting.m_blnResident;
            this.m_blnSaveTransportLog = setting.m_blnSaveTransportLog;
			this.m_blnProjectorInfoAutoUpdate = setting.m_blnProjectorInfoAutoUpdate;
			this.m_blnSaveScheduleLog = setting.m_blnSaveScheduleLog;
			this.m_strScheduleLogPath = setting.m_strScheduleLogPath;
			this.m_blnCommunicateGroupID = setting.m_blnCommunicateGroupID;

		}


		/// <summary>
		/// コンストラクタメソッド
		/// </summary>
		/// <remarks>
		/// <para>このクラスの新しいインスタンスを初期化します。</para>
		/// </remarks>
		public COptionSetting()
		{
			// フィールド初期化
			this.m_intAutoUpdateInterval = AUTOUPDATEINTERVAL_DEFAULT;
            // DEF_TRANSPORTLOGPATH starts with a backslash, so simple concatenation puts the log
            // folder directly under the user's ApplicationData folder. The path is built from that
            // folder each time an instance is created with this constructor.
            this.m_strTransportLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + DEF_TRANSPORTLOGPATH;
            this.m_blnResident = RESIDENT_DEFAULT;
			this.m_blnSaveTransportLog = SAVETRANSPORTLOG_DEFAULT;
			this.m_blnProjectorInfoAutoUpdate = PROJECTORINFOAUTOUPDATE_DEFAULT;
			this.m_blnSaveScheduleLog = SAVESCHEDULELOG_DEFAULT;
			// Built the same way as the transport log path. Both defaults use the same relative
			// folder, so both logs go to one directory unless changed.
			this.m_strScheduleLogPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + DEF_SCHEDULELOGPATH;
			this.m_blnCommunicateGroupID = COMMUNICATEGROUPID_DEFAULT;
		}


		private void DtorProtectFrom()
		{
		}

		/// <summary>
		/// With Managed Resources Release
		/// </summary>
		private void DtorProtectTo()
		{
		}


		/// <summary>
		/// ライフタイム終了イベント
		/// </summary>
		/// <param name="disposing">trueのときManagedリソース解体指示</param>
		protected virtual void Dispose(bool disposing)
		{
			// The class holds no disposable members, so both branches release nothing. Dispose
			// exists so callers can treat this class like the other settings classes.
			if (disposing)
			{
			}else
			{
				DtorProtectTo();
			}
		}

		/// <summary>
		/// Managed Resource Release's method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}


		#endregion
	}

	#endregion

    #region CNoOperatingDate

	/// <summary>
	/// 稼動しない日の情報を扱うクラス
	/// </summary>
	/// <remarks>
	/// <para>稼動しない日をSortedListと検索用配列で保持します。</para>
	/// </remarks>
    public partial class CNoOperatingDate : System.IDisposable
	{
		#region データメンバー

		/// <summary>
		/// 稼動しない日の情報を保持したコレクションフィールド
		/// </summary>
		/// <remarks>
		/// <para>基準日からの経過日数をキーとして、ソートされた状態でリストに格納されます。</para>
		/// </remarks>
		protected System.Collections.SortedList m_colNoOperatingDate;

	    /// <summary>
	    /// 稼動しない日の高速検索用の配列データフィールド
	    /// </summary>
	    /// <remarks>
	    /// <para>基準日からの経過日数をインデックスとして、稼動しない日かどうかを保持します。</para>
	    /// </remarks>
	    protected bool[] m_blnNoOperatingDateSearchList;

		#endregion

		#region プロパティ

		/// <summary>
		/// 稼動しない日を保持しているリストプロパティ
		/// </summary>
		public System.Collections.SortedList Data
		{
			get { return m_colNoOperatingDate; }
		}

		#endregion

		#region メソッド

		/// <summary>
		/// コピーコンストラクタメソッド
		/// </summary>
		/// <param name="nod">元となるオブジェクト</param>
		public CNoOperatingDate(CNoOperatingDate nod)
        {
			// SortedList(IDictionary) creates a new list holding the source's entries. Adding or
			// removing days in the copy does not change the source list.
			System.Collections.SortedList TempList = nod.m_colNoOperatingDate;
			m_colNoOperatingDate = new System.Collections.SortedList(TempList);
			// Array.Clone gives the copy its own bool array, so the lookup table stays in step
			// with the copy's own list rather than the source's.
			m_blnNoOperatingDateSearchList = (bool[])nod.m_blnNoOperatingDateSearchList.Clone();
        }

		/// <summary>
		/// コンストラクターメソッド
		/// </summary>
		/// <remarks>
        /// <para>このクラスの新しいインスタンスを初期化します。</para>
		/// </remarks>
		public CNoOperatingDate()
		{
			m_colNoOperatingDate = new System.Collections.SortedList();

            // These two dates fix the covered range: offset 0 is 2000-01-01, and the last offset
            // is 2050-12-31.
            System.DateTime dt = new System.DateTime(2050, 12, 31);
            System.DateTime dtBase = new System.DateTime(2000, 1, 1);
            System.TimeSpan ts = new System.TimeSpan(dt.Ticks - dtBase.Ticks);

            // 51 years with 13 leap days span 18628 days, so ts.Days is 18627 and the array holds
            // indices 0 through 18627. The last index stands for 2050-12-31.
            m_blnNoOperatingDateSearchList = new bool[ts.Days + 1];
		}


		private void DtorProtectFrom()
		{
            m_blnNoOperatingDateSearchList = null;
		}

		/// <summary>
		/// With Managed Resources Release
		/// </summary>
		private void DtorProtectTo()
        {
            m_blnNoOperatingDateSearchList = null;
		}


		/// <summary>
		/// ライフタイム終了イベント
		/// </summary>
		/// <param name="disposing">trueのときManagedリソース解体指示</param>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
                // Only the lookup array is released. The SortedList stays reachable through Data
                // after disposal.
                m_blnNoOperatingDateSearchList = null;
			}else
			{
				DtorProtectTo();
			}
		}

		/// <summary>
		/// Managed Resource Release's method.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 稼動しない日をリストに追加する処理
		/// </summary>
		/// <param name="intDayOffset">基準日からの経過日数</param>
		/// <remarks>
		/// 引数で受けた日を稼動しない日としてリストに追加する処理を行います。
		/// </remarks>
		public void Add(int intDayOffset)
        {
			// Turns the offset back into a date and goes through the date overload. Offset 3
			// becomes 2000-01-04 and is stored under the DayOffset that CNoOperatingDateData
			// derives from it.
			ValueType dt = this.ToDateTime(intDayOffset);
			this.Add(dt);
		}


		/// <summary>
		/// 稼動しない日をリストに追加する処理
		/// </summary>
		/// <param name="dtNoOperatingDate">稼動しない年月日</param>
		/// <remarks>
		/// <para>
		/// 引数で受けた日がまだ登録されていなければ、リストに追加する処理を行います。
		/// </para>
		/// </remarks>
		/// <exception cref="System.IndexOutOfRangeException"></exception>
		public void Add(ValueType dtNoOperatingDate)
        {
            // This check keeps the list and the array in step. It also prevents a duplicate key,
            // which SortedList.Add would reject with an ArgumentException. A date outside the
            // covered range reads as false here, so it reaches the array store below.
            if (!IsNoOperatingDate(dtNoOperatingDate))
            {
                CNoOperatingDateData nod = new CNoOperatingDateData();
                nod.Date = dtNoOperatingDate;
                // The DayOffset of the new record serves as both the list key and the array index,
                // so the two structures describe the same days.
                m_colNoOperatingDate.Add(nod.DayOffset, nod);
                // A DayOffset below 0 or above 18627 throws IndexOutOfRangeException here.
                m_blnNoOperatingDateSearchList[nod.DayOffset] = true;
            }
		}


		/// <summary>
		/// 稼動しない日をリストから削除する処理
		/// </summary>
		/// <param name="intDayOffset">基準日からの経過日数</param>
		/// <remarks>
		/// 引数で受けた日をリストから削除する処理を行います。
		/// </remarks>
		/// <exception cref="System.IndexOutOfRangeException"></exception>
        public void Remove(int intDayOffset)
        {
            // SortedList.Remove does nothing when the key is absent, so removing a day that was
            // never added only clears its array slot.
            m_colNoOperatingDate.Remove(intDayOffset);
            // An offset outside 0 to 18627 throws IndexOutOfRangeException here, unlike
            // IsNoOperatingDate, which returns false for such offsets.
            m_blnNoOperatingDateSearchList[intDayOffset] = false;
        }

		/// <summary>
		/// 稼動しない日かどうかを判定する処理
		/// </summary>
		/// <param name="intDayOffset">基準日からの経過日数</param>
		/// <returns>稼動しない日だったらTrue、そうでなかったらFalse</returns>
        /// <remarks>
        /// 引数で受けた日を配列で検索し、結果を返します。
        /// </remarks>
        public bool IsNoOperatingDate(int intDayOffset)
        {
            //経過日数が負値か、
            //配列データフィールドの適切なインデックス範囲外だったらFalseを返します。
            if (intDayOffset < 0 || intDayOffset >= m_blnNoOperatingDateSearchList.Length)
            {
                // Out-of-range offsets never throw here. For example, -1 (1999-12-31) and 18628
                // (2051-01-01) both report an operating day.
                return false;
            }

            //配列データフィールドのデータを返します。
            return m_blnNoOperatingDateSearchList[intDayOffset];
        }

        /// <summary>
        /// 稼動しない日かどうかを判定する処理（年月日指定）
        /// </summary>
        public bool IsNoOperatingDate(ValueType dtDate)
        {
            // The date is reduced to a whole-day offset before the array lookup, so any time of
            // day on a listed date matches.
            return IsNoOperatingDate(ToDayOffset(dtDate));
        }

        /// <summary>
        /// 稼動しない日をリストから削除する処理（年月日指定）
        /// </summary>
        public void Remove(ValueType dtDate)
        {
            Remove(ToDayOffset(dtDate));
        }

        /// <summary>
        /// 基準日(2000/01/01)からの経過日数を年月日にする
        /// </summary>
        public ValueType ToDateTime(int intDayOffset)
        {
            // Inverse of ToDayOffset: 0 gives 2000-01-01 and 366 gives 2001-01-01, because 2000 is
            // a leap year. The result is boxed as a ValueType holding a DateTime.
            return new DateTime(2000, 1, 1).AddDays(intDayOffset);
        }

        /// <summary>
        /// 年月日を基準日(2000/01/01)からの経過日数にする
        /// </summary>
        public static int ToDayOffset(ValueType dtDate)
        {
            // The argument must be a boxed DateTime, or unboxing throws InvalidCastException.
            // .Date drops the time part, so 2000-01-02 23:59 gives 1, and dates before the base
            // day give negative offsets.
            return (((DateTime)dtDate).Date - new DateTime(2000, 1, 1)).Days;
        }

		#endregion
	}

	#endregion
}
