using System;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// スケジュール実行管理情報サブクラス
	/// </summary>
	public class CScheduleExcuteAdminInfoSub : IDisposable
	{
		#region 定数
		/// <summary>
		/// リトライ回数設定値
		/// </summary>
		public const int EXCUTE_RETRY_MAX = 2;
		/// <summary>
		/// リトライ次回実行までの時間（分単位）
		/// </summary>
		public const int EXCUTE_RETRY_TIME = 3;
		/// <summary>
		/// サブクラス実行状態種別
		/// </summary>
		public enum EXCUTE_STATUS
		{
			/// <summary>
			/// 未実行
			/// </summary>
			EX_UNEXECUTION = 0,
			/// <summary>
			/// 実行中（反映中）
			/// </summary>
			EX_PROCESSING,
			/// <summary>
			/// リトライ中
			/// </summary>
			EX_RETRY,
			/// <summary>
			/// 正常終了
			/// </summary>
			EX_SUCCESS,
			/// <summary>
			/// エラー
			/// </summary>
			EX_ERROR,
			/// <summary>
			/// PJスケジュール記憶機能関連のスケジュール実行対象PJの外部制御信号設定状態未変更
			/// され、実行不要
			/// </summary>
			EX_NOACTION,
		}
		#endregion

		#region メンバ変数
		/// <summary>
		/// 実行状態
		/// </summary>
		protected EXCUTE_STATUS m_Status;
		/// <summary>
		/// リトライ回数
		/// </summary>
		protected int m_Retry;
		/// <summary>
		/// リトライ実行までの時間
		/// </summary>
		protected int m_RetryCounter;
		#endregion

		#region プロパティ
		/// <summary>
		/// [RW] 実行状態
		/// </summary>
		public EXCUTE_STATUS Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
			}
		}
		/// <summary>
		/// [RW]リトライ回数
		/// </summary>
		public int Retry
		{
			get
			{
				return m_Retry;
			}
			set
			{
				m_Retry = value;
			}
		}
		/// <summary>
		/// [RW]リトライ実行までの時間
		/// </summary>
		public int RetryCounter
        {
			get
			{
				return m_RetryCounter;
			}
			set
			{
				m_RetryCounter = value;
			}
		}
		#endregion

		#region コンストラクタ
		public CScheduleExcuteAdminInfoSub()
		{
			// A new entry starts as not executed with both counters at zero. InitStatus restores
			// exactly this state.
			m_Status = EXCUTE_STATUS.EX_UNEXECUTION;
			m_Retry = 0;
			m_RetryCounter = 0;
		}
		#endregion

		#region デストラクタ
		~CScheduleExcuteAdminInfoSub()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// 実行情報の初期化処理
		/// </summary>
		public void InitStatus()
		{
			// Returns the entry to its constructed state so it can be reused for the next run.
			m_Status = EXCUTE_STATUS.EX_UNEXECUTION;
			m_Retry = 0;
			m_RetryCounter = 0;
        }
		/// <summary>
		/// リトライ回数チェック処理
		/// </summary>
		public bool IsRetryMax()
        {
			// True once Retry reaches EXCUTE_RETRY_MAX. With the limit 2, Retry 0 and 1 return
			// false and Retry 2 returns true.
			return (m_Retry >= EXCUTE_RETRY_MAX);
		}
		/// <summary>
		/// リトライ実行までの時間チェック処理
		/// </summary>
		public bool IsRetryTime()
		{
			// True once RetryCounter reaches EXCUTE_RETRY_TIME. That constant is documented in
			// minutes, so the counter must be advanced in minute steps for the wait to be 3
			// minutes.
			return (m_RetryCounter >= EXCUTE_RETRY_TIME);
		}


		#region IDisposable メンバ
		/// <summary>
		/// This type holds nothing to release, so both Dispose and the finalizer end here.
		/// </summary>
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
