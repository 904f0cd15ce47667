/*
 * Sends mail on a dedicated background thread that is fed by a command queue. Callers pass a
 * CSMTPSendThreadEventSMTPSend holding the mail settings, subject and body to EnqueCommand. The
 * worker started in the constructor dequeues it, builds a System.Net.Mail message, optionally
 * performs POP-before-SMTP or SMTP-AUTH, sends it and reports the outcome through ProcessEndEvent.
 * A ManualResetEvent wakes the worker when work arrives or when a stop is requested, and either a
 * shared flag or an Abort command ends its loop. ProcessEndEvent handlers run on the worker
 * thread, not on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace PcCtlUtPro4
{
	/// <summary>
	/// Base command type for the worker queue; ThreadEvent decides whether the worker sends mail or
	/// stops.
	/// </summary>
	public class CSMTPSendThreadEventBase
	{
		protected SMTPSendThreadEvent m_ThreadEvent;

		public CSMTPSendThreadEventBase()
		{ }

		public SMTPSendThreadEvent ThreadEvent
		{
			get { return m_ThreadEvent; }
			set { m_ThreadEvent = value; }
		}

		public enum SMTPSendThreadEvent
		{
			SMTPSend,
			Abort
		}
	}

	/// <summary>
	/// Payload for an SMTPSend command; SMTPSendProc casts to this type, so SMTPSend commands must
	/// be created as this class.
	/// </summary>
	public class CSMTPSendThreadEventSMTPSend : CSMTPSendThreadEventBase
	{
		protected CMailSetting				m_MailSetting;
		protected string m_strSubject;
		protected string m_strBody;
		/// <summary>
		/// メール設定
		/// </summary>
		public CMailSetting MailSetting
		{
			get { return m_MailSetting; }
			set { m_MailSetting = value; }
		}
		/// <summary>
		/// Sendメールのサブジェクトに付与する文字列
		/// </summary>
		public string Subject
		{
			get { return m_strSubject; }
			set { m_strSubject = value; }
		}

		/// <summary>
		/// Sendメールの本文
		/// </summary>
		public string Body
		{
			get { return m_strBody; }
			set { m_strBody = value; }
		}
	}

	public class CSMTPSendThread : IDisposable
	{
		public delegate void ProcessEndEventDelegate(SMTPThreads.SMTP_RESULT evt);

		/// <summary>
		/// Raised from the worker thread with each result, so UI handlers must marshal to their own
		/// thread before touching controls.
		/// </summary>
		public event ProcessEndEventDelegate ProcessEndEvent;

		private System.Collections.Queue		 m_ThreadEventQueue;
		/// <summary>
		/// The raw queue is used only through this Synchronized wrapper, which locks each Enqueue
		/// and Dequeue so that the caller and the worker can share it.
		/// </summary>
		private System.Collections.Queue		m_ThreadEventQueueSync;

		private Thread				 m_WorkThread;			// スレッドオブジェクト

		/// <summary>
		/// Starts unsignalled; EnqueCommand and the stop paths Set it, and the worker waits on it
		/// when the queue is empty.
		/// </summary>
		private ManualResetEvent m_ThreadWait = new ManualResetEvent(false);	// 同期用

		/// <summary>
		/// Checked at the top of each loop pass; once it is true the worker finishes any mail in
		/// progress and exits without draining the queue.
		/// </summary>
		private bool				 m_blThreadAbort = false;	// スレッドアボート要求

        /// <summary>
        /// リソースアクセス
        /// </summary>
        private CommonLib.CResourceAccess m_Resources;

		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		public CSMTPSendThread() 
		{
            m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
			// イベントキューを親スレッドでも見えるように
			m_ThreadEventQueue = new Queue();
			m_ThreadEventQueueSync = System.Collections.Queue.Synchronized(m_ThreadEventQueue);

			// スレッド起動用にインスタンス生成
			m_WorkThread = new Thread(CSMTPSendThreadProc);
			// The worker runs from construction on, so EnqueCommand can be called as soon as the
			// constructor returns.
			m_WorkThread.Start();
		}
		/// <summary>
		/// Only signals the worker to stop; it does not wait for the thread to exit.
		/// </summary>
		~CSMTPSendThread()
		{
			ReleaseThread();
		}

		private void DestroyThread() 
		{
			// イベントキューにいれてしまうとデッドロックする（ワーカーがデキューできないため）
			if (m_WorkThread != null) 
			{
				// スレッドアボート要求
				m_blThreadAbort = true;
				m_ThreadWait.Set();			// スレッド通知（スレッド内でKeepGoing==falseを拾うため）
			}
		}

		private void ReleaseThread() 
		{
			// イベントキューにいれてしまうとデッドロックする（ワーカーがデキューできないため）
			if (m_WorkThread != null) 
			{
				// スレッドアボート要求
				m_blThreadAbort = true;
				m_ThreadWait.Set();			// スレッド通知（スレッド内でKeepGoing==falseを拾うため）
			}
		}

		/// <summary>
		/// メール送信用ワーカースレッド
		/// </summary>
		private void CSMTPSendThreadProc()
		{
			CSMTPSendThreadEventBase ThreadEventBase;

			// スレッドアボート要求を確認
			while (!m_blThreadAbort) 
			{
				// コピー用のキューが消えていたらループを抜けて終了する
				// ここと初期化の時、外側でLockするのは競合がなくなるので
				// ほんとうはダメなんだけど、速さ優先で

				Queue Q=m_ThreadEventQueueSync;

				if(Q==null)
					break;

				// キューに溜まっているコマンドを１つ取り出す
				if (Q.Count > 0) 
				{
					// コマンドある
					ThreadEventBase = (CSMTPSendThreadEventBase)m_ThreadEventQueueSync.Dequeue();

					// An Abort command, or any value other than SMTPSend, leaves the loop here,
					// and commands queued behind it are never processed.
					if (ThreadEventBase.ThreadEvent != CSMTPSendThreadEventBase.SMTPSendThreadEvent.SMTPSend)
						break;

					// The send runs synchronously on this thread, so later commands wait until
					// this mail finishes or times out.
					SMTPSendProc(ThreadEventBase as CSMTPSendThreadEventBase);
				} 
				else 
				{
					// コマンドはない
					m_ThreadWait.WaitOne();
					// Reset after waking so that the next empty-queue pass blocks again; the count
					// is re-checked first, so a command queued just before the wake is still
					// picked up.
					m_ThreadWait.Reset();
					// スレッド通知待ち（スリープ状態へ移行）
					// 途中で中断命令が入ることを想定しておく
				}
			}

			// スレッドが終了することを通知
			m_WorkThread = null;
		}

		#region "SMTPSendProc"
		/// <summary>
		/// SMTP送信処理
		/// </summary>
		/// <param name="evt"></param>
		private void SMTPSendProc(CSMTPSendThreadEventBase evt)
		{
            // Succeeds only for the SMTPSend payload class.
            CSMTPSendThreadEventSMTPSend EventSMTPSend = (CSMTPSendThreadEventSMTPSend)evt;
			SMTPThreads.SMTP_RESULT SmtpResult;

			try
			{
                //メールメッセージの作成
                System.Net.Mail.MailMessage mailMessage = new System.Net.Mail.MailMessage();
                mailMessage.From = new System.Net.Mail.MailAddress(EventSMTPSend.MailSetting.SenderAddress);
                // Empty strings in ToAddress are skipped; a malformed address throws
                // FormatException from MailAddress, which is reported below as an invalid setting.
                if (EventSMTPSend.MailSetting.ToAddress.Count != 0) {
                    foreach (string address in EventSMTPSend.MailSetting.ToAddress) {
                        if (address.Length != 0) {
                            mailMessage.To.Add(new System.Net.Mail.MailAddress(address));
                        }
                    }
                }
                // With no usable recipient nothing is sent, and SR_INVALIDSETTING is reported
                // before any network access.
                if (mailMessage.To.Count == 0) {
                    raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
                    return;
                }

				// Subject and body use the encoding whose name comes from the application
				// resources; an unknown name throws ArgumentException, which is reported as an
				// invalid setting.
				mailMessage.SubjectEncoding = System.Text.Encoding.GetEncoding(m_Resources.GetString("MailEncode"));
				mailMessage.Subject = EventSMTPSend.Subject;
				mailMessage.BodyEncoding = System.Text.Encoding.GetEncoding(m_Resources.GetString("MailEncode"));
                mailMessage.Body = EventSMTPSend.Body;
	
				System.Net.Mail.SmtpClient smtpClient = new System.Net.Mail.SmtpClient();
                // A null server reports SR_INVALIDSETTING without sending.
                if (EventSMTPSend.MailSetting.SMTPServer != null) {
                    smtpClient.Host = EventSMTPSend.MailSetting.SMTPServer;
                    // Method 1 logs in to the POP3 server on port 110 before sending and sets no
                    // credentials on the SMTP client.
                    if (EventSMTPSend.MailSetting.nAuthorityMethod == 1) {    //POP before SMTP認証
                        CPop3Client pop = new CPop3Client();

                        SmtpResult = pop.Connect(EventSMTPSend.MailSetting.POP3Server, 110);
                        // Each POP step ends the send and reports its own result as soon as that
                        // result is not SR_COMPLETED.
                        if (SmtpResult != SMTPThreads.SMTP_RESULT.SR_COMPLETED) {
                            raise_ProcessEndEvent(SmtpResult);
                            return;
                        }

                        //ログイン
                        SmtpResult = pop.Login(EventSMTPSend.MailSetting.UserName, EventSMTPSend.MailSetting.Password);
                        if (SmtpResult != SMTPThreads.SMTP_RESULT.SR_COMPLETED) {
                            raise_ProcessEndEvent(SmtpResult);
                            pop.Close();	//クローズしないと制限をかけられる
                            return;
                        }
                        //エラーが無かった場合は終了
                        SmtpResult = pop.Close();
                        if (SmtpResult != SMTPThreads.SMTP_RESULT.SR_COMPLETED) {
                            raise_ProcessEndEvent(SmtpResult);
                            return;
                        }
                        // Timeout is in milliseconds, so 10000 gives the send ten seconds before
                        // SmtpClient throws SmtpException.
                        smtpClient.Timeout = 10000;
                    }

                    //SMTP-AUTH認証
                    if (EventSMTPSend.MailSetting.nAuthorityMethod == 2 &&
                        EventSMTPSend.MailSetting.UserName != null &&
                        EventSMTPSend.MailSetting.Password != null) {
                        // Method 2 applies credentials only when both user name and password are
                        // non-null; otherwise the mail goes out unauthenticated with the client's
                        // default timeout.
                        smtpClient.UseDefaultCredentials = false;
                        smtpClient.Credentials = new System.Net.NetworkCredential(EventSMTPSend.MailSetting.UserName, EventSMTPSend.MailSetting.Password);
                        smtpClient.Timeout = 10000;
                }

					// Blocks this worker until the server answers or the timeout expires.
					smtpClient.Send(mailMessage);
					raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_COMPLETED);
                } else {
                    raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
                    return;
                }
            } 
			catch (ArgumentException ex) 
			{
                // Also takes ArgumentNullException and ArgumentOutOfRangeException, and the empty
                // sender or server that MailAddress and Host refuse.
                Debug.Print("The Process Failed :{0}", ex);
                raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
            }
			catch (ObjectDisposedException ex) 
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILED);
			}
			catch(InvalidOperationException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILED);
			}
			catch (System.Net.Mail.SmtpFailedRecipientsException ex)
			{
				// SmtpFailedRecipientsException derives from SmtpFailedRecipientException, which
				// derives from SmtpException, so these catches must stay in most-specific-first
				// order or the compiler rejects them.
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILEDRECIPIENT);
			}
			catch (System.Net.Mail.SmtpFailedRecipientException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_FAILEDRECIPIENT);
			}
			catch (System.Net.Mail.SmtpException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_SMTPEXCEPTION);
			}
			catch (FormatException ex)
			{
				Debug.Print("The Process Failed :{0}", ex);
				// アドレスが不正なのでエラー終了とする
				raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT.SR_INVALIDSETTING);
			}
		}

		#endregion

		/// <summary>
		/// スレッド中断
		/// </summary>
		public void ThreadAbort() 
		{
			// イベントキューにいれてしまうとデッドロックする（ワーカーがデキューできないため）
			if (m_WorkThread != null) 
			{
				// スレッドアボート要求
				m_blThreadAbort = true;
				m_ThreadWait.Set();			// スレッド通知（スレッド内でKeepGoing==falseを拾うため）
			}
		}

		/// <summary>
		/// スレッド内にコマンド送信
		/// </summary>
		/// <param name="obj"></param>
		public void EnqueCommand(object obj) 
		{
			// Lock条件を使えないのでとりあえず
			if (m_ThreadEventQueueSync != null)
				m_ThreadEventQueueSync.Enqueue(obj);
			// The event is set even when no command was queued, so the worker wakes in either
			// case.
			m_ThreadWait.Set();			// スレッド通知
		}

		#region	"Dispose"
		/// <summary>
		/// Both branches raise the stop flag and wake the worker; neither waits for the thread to
		/// end.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
		{
			if(b){
				if (m_WorkThread != null) {
					// スレッドアボート要求
					m_blThreadAbort = true;
					m_ThreadWait.Set();			// スレッド通知（スレッド内でKeepGoing==falseを拾うため）
				}
			}else{
				ReleaseThread();
			}
		}

		protected void raise_ProcessEndEvent(SMTPThreads.SMTP_RESULT value0)
		{
			// Copying the delegate to a local first keeps a handler removed on another thread
			// between the check and the call from causing a NullReferenceException.
			CSMTPSendThread.ProcessEndEventDelegate handler = ProcessEndEvent;
			if (handler!= null)
				handler(value0);
		}

		/// <summary>
		/// インスタンスの破棄
		/// </summary>
		public void Dispose()
		{
			// Suppresses the finalizer because the stop request has already been made.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
