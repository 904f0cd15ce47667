/*
 * Tracks how one schedule run is progressing on each projector. Detailes is a SortedList that maps
 * a projector communication ID (an int key) to a CScheduleExcuteAdminInfoSub holding that
 * projector's state. IsTergetPjCompleted answers for one projector, and IsExcuteScheduleCompleted
 * folds every entry into a single result and status. InitAdminInfo disposes every entry and
 * empties the list. CScheduleData.f_SetData calls it, so a copied schedule always starts with no
 * per-projector entries.
 */
using System;
using System.Collections;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// スケジュール実行管理情報クラス
	/// </summary>
	public class CScheduleExcuteAdminInfo : IDisposable
	{
		#region 構造体
		/// <summary>
		/// スケジュール実行管理情報全体の状態種別
		/// </summary>
		public enum EX_STATUS
		{
			/// <summary>
			/// 未実行
			/// </summary>
			ST_UNEXECUTION = 0,
			/// <summary>
			/// 実行中
			/// </summary>
			ST_PROCESSING,
			/// <summary>
			/// 完了
			/// </summary>
			ST_COMPLETED,
		}
		#endregion

		#region メンバー変数
		/// <summary>
		/// スケジュール実行管理情報全体の状態
		/// </summary>
		protected EX_STATUS	m_ExStatus;
		/// <summary>
		/// スケジュール実行管理情報サブクラス 
		/// </summary>
		protected SortedList m_Detailes;
		#endregion

		#region プロパティ
		/// <summary>
		/// [RW] スケジュール実行管理情報全体の状態種別
		/// </summary>
		public EX_STATUS ExStatus { get{ return m_ExStatus; } set{ m_ExStatus = value; } }
		/// <summary>
		/// [RW] スケジュール実行管理情報サブクラス 
		/// </summary>
		public SortedList Detailes { get{ return m_Detailes; } set{ m_Detailes = value; } }
		#endregion

		#region コンストラクタ
		public CScheduleExcuteAdminInfo()
		{
			m_ExStatus = EX_STATUS.ST_UNEXECUTION;
			m_Detailes = new SortedList();
		}
		#endregion

		#region デストラクタ
		~CScheduleExcuteAdminInfo()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// 実行管理データオブジェクトの初期化
		/// </summary>
		public void InitAdminInfo()
		{
			m_ExStatus = EX_STATUS.ST_UNEXECUTION;
			// Each sub-entry is disposed before Clear, and null values are skipped; ExStatus goes
			// back to ST_UNEXECUTION.
			foreach(CScheduleExcuteAdminInfoSub subData in m_Detailes.Values)
			{
				if(subData != null)
				{
					subData.Dispose();
				}
			}
			m_Detailes.Clear();
		}
		/// <summary>
		/// 対象プロジェクタの処理が終了しているかをチェックする
		/// </summary>
		/// <param name="CommId">プロジェクタ通信ID</param>
		/// <returns>指定したプロジェクタの処理を実行すべきかどうか</returns>
		public bool IsTergetPjCompleted(int CommId)
		{
			CScheduleExcuteAdminInfoSub subData;
			int	index;

			bool blnCompleted = false;

			// The lookup compares against an int, so entries must be stored under int keys. An
			// unknown ID (index -1) or a null entry leaves the result false.
			index = m_Detailes.IndexOfKey(CommId);
			if(index >= 0)
			{
				subData = (CScheduleExcuteAdminInfoSub)m_Detailes.GetByIndex(index);
				if(subData != null)
				{
					// Only EX_PROCESSING and EX_RETRY count as unfinished. EX_UNEXECUTION,
					// EX_SUCCESS, EX_ERROR and EX_NOACTION all report true.
					switch(subData.Status)
					{
						case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_PROCESSING:
						case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY:
							blnCompleted = false;
							break;
						default:
							blnCompleted = true;
							break;
					}
				}
			}
			return blnCompleted;
		}
		/// <summary>
		/// スケジュールの実行が完結しているかチェックする処理
		/// </summary>
		/// <param name="RsltSts">スケジュール実行状態格納ポインタ</param>
		/// <returns>全項目が実行完了したならtrue</returns>
		public unsafe bool IsExcuteScheduleCompleted(int* RsltSts)
		{
			CScheduleExcuteAdminInfoSub subData;
			bool blnCompleted = true;
			CScheduleData.STATUS_TYPE resultSts = CScheduleData.STATUS_TYPE.ST_COMPLETED;

			// An empty list skips the loop, so the method returns true and writes ST_COMPLETED
			// (1).
			foreach(CScheduleExcuteAdminInfoSub obj in m_Detailes.Values)
			{
				subData = (CScheduleExcuteAdminInfoSub)obj;
				switch(subData.Status)
				{
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_PROCESSING:
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_RETRY:
						blnCompleted = false;
						break;
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_SUCCESS:
						break;
					// Error or no-action marks the result failed, but scanning continues because a
					// later unfinished entry must still hold the result back. Example: success,
					// error, retry returns false and leaves RsltSts untouched; success, error
					// returns true with ST_FAILED (2).
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_ERROR:
					case CScheduleExcuteAdminInfoSub.EXCUTE_STATUS.EX_NOACTION:
						resultSts = CScheduleData.STATUS_TYPE.ST_FAILED;
						break;
					default:
						break;
				}
				if(!blnCompleted)
				{
					break;
				}
			}
			// The caller's status is written only on completion, so while false is returned it
			// keeps its previous value.
			if(blnCompleted)
			{
				*RsltSts = (int)resultSts;
			}
			return blnCompleted;
		}

		#region IDisposable メンバ
		protected virtual void Dispose(bool b)
		{
			// Disposing runs the same reset, which disposes and drops every sub-entry.
			InitAdminInfo();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
