/*
 * Keeps every schedule in one SortedList keyed by uint, and adds them under a total cap and a
 * per-target-name cap. Callers can filter the schedules by target name and projector, look up
 * those due at a given minute, or expand each enabled schedule into the dated runs of the next
 * seven days. f_IsScheduleDate is the shared day test behind both the minute lookup and the weekly
 * expansion. Expanded lists use keys packed from day offset, a collision serial, hour and minute,
 * and every query builds a new SortedList rather than changing the stored one.
 */
using System;
using System.Collections;
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// スケジュール情報管理クラス
	/// </summary>
	public partial class CScheduleManager : IDisposable
	{
		#region 定数
		/// <summary>
		/// スケジュール最大管理件数
		/// </summary>
		public const int SCHEDULECOUNT_MAX = 1000;
		/// <summary>
		/// 一つのターゲットのスケジュールの最大管理件数
		/// </summary>
		public const int SCHEDULECOUNT_ONETARGETMAX = 1000;
		/// <summary>
		/// スケジュールキー11ビット目情報　（残り13ビット消費）
		/// </summary>
		public const int SCHEDULEKEYBIT_ENABLE = 11;
		/// <summary>
		/// スケジュールキー時情報　（残り5ビット消費）
		/// </summary>
		public const int SCHEDULEKEYBIT_HOUR = 6;
		/// <summary>
		/// スケジュールキー分情報　（残り6ビット消費）
		/// </summary>
		public const int SCHEDULEKEYBIT_MINUTE = 0;

		/// <summary>
		/// すべて展開したスケジュール最大登録数(スケジュール最大管理件数×７日分）
		/// </summary>
		public const int SCHEDULE_EXPAND_COUNT_MAX = (7 * CScheduleManager.SCHEDULECOUNT_MAX);
		#endregion

		#region メンバ変数
		/// <summary>
		/// スケジュールの実情報をスケジュールKEY毎に保持
		/// </summary>
		protected System.Collections.SortedList m_colScheduleData;
		/// <summary>
		/// リソースアクセスクラスポインター
		/// </summary>
		protected CResourceAccess m_Resources;
		#endregion

		#region プロパティ
		/// <summary>
		/// [RW] スケジュールの実情報をスケジュールKEY毎に保持
		/// </summary>
		public SortedList ScheduleData
		{
			get { return m_colScheduleData; }
			// Replacing the list swaps in the caller's object by reference; later Count-based key
			// generation then works on its contents.
			set { m_colScheduleData = value; }
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// このクラスのコピーコンストラクタ
		/// </summary>
		/// <param name="data">初期化情報を保持しているこのクラスのインスタンス</param>
		public CScheduleManager(CScheduleManager data)
		{
			// The source keys are not kept: each copied schedule gets key = current Count, so the
			// copies are renumbered 0, 1, 2… in the source's key order, and each copy gets a
			// freshly reset execution record.
			m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");

			m_colScheduleData = new SortedList();

			foreach( CScheduleData schedule in data.m_colScheduleData.Values)
			{
				CScheduleData buf = new CScheduleData(schedule);
				m_colScheduleData.Add( this.f_MakeScheduleKey( m_colScheduleData, false), buf);
			}
		}
		public CScheduleManager()
		{
			m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
			m_colScheduleData = new SortedList();
		}
		#endregion

		#region デストラクタ
		~CScheduleManager()
		{
			Dispose(false);
		}
		#endregion

		/// <summary>
		/// スケジュールのキー生成処理
		/// </summary>
		/// <param name="data">追加しようとしているスケジュールオブジェクト</param>
		/// <param name="EmptyCheck">trueで空きを探す</param>
		/// <returns>キー値</returns>
		unsafe protected uint f_MakeScheduleKey( System.Collections.SortedList data, bool EmptyCheck)
		{
			uint key;
			
			// Searches upward from 0 for the lowest unused key. If keys 0–999 are all taken, the
			// loop ends with key = 1000. Without the search, key = Count, e.g. 5 for a list
			// holding 5 entries.
			if( EmptyCheck )
			{
				// 登録数の上限に達していないので、空いている番号を探し出して利用する
				key = 0;
				do
				{
					if( !data.ContainsKey(key) )
					{
						break;
					}
					key++;
				}
				while(key<CScheduleManager.SCHEDULECOUNT_MAX);
			}
			else
			{
				// 登録数とＩＮＤＥＸ番号は空きが出ないので、そのままの数から順不同でPIKEYにして利用する
				key = (uint)data.Count;
			}
			return key;
		}
		
		/// <summary>
		/// 指定対象スケジュール判定処理
		/// </summary>
		/// <param name="data">対象オブジェクト</param>
		/// <param name="strTarget">スケジュール対象</param>
		/// <returns>対象のスケジュールの場合はtrueを返す</returns>
		/// strTargetで"すべてのモニタを実行"されているときに、グループIDが選択された場合は、引数GrpPjListは"すべてのモニタを実行"下に表示されているグループIDを含むPJのリストが入る
		/// strTargetで"すべてのモニタを実行"されているときに、PjIDが選択された場合は、引数MonitorIDListは"すべてのモニタを実行"下に表示されているPjIDのリストが入る
		unsafe protected bool f_IsTargetScheduleData( CScheduleData data, string strTarget, System.Collections.ArrayList GrpPjList, System.Collections.ArrayList MonitorIDList )
		{
			int i;
			bool blnMatch = false;
			if( data.TargetType == CScheduleData.TARGET_TYPE.TT_GROUP )
			{
				// Group schedules match on the exact target name only; the group ID plays no part.
				if(data.TargetName == strTarget)
				{
					blnMatch = true;
				}
			}
			else if( data.TargetType == CScheduleData.TARGET_TYPE.TT_PROJECTOR )
			{
				i =0;
				// GrpPjList and MonitorIDList are read as parallel lists, so index i in both must
				// describe the same projector. A projector schedule matches only when both its
				// name and its MonitorID equal one pair; empty lists give no match.
				if( i<GrpPjList.Count )
				{
					do
					{
						string PjName = (string)GrpPjList[i];
						int IntMonitorID = (int)MonitorIDList[i];
						if(data.TargetName == PjName && data.MonitorID == IntMonitorID)
						{
							blnMatch = true;
							break;
						}
						i++;
					}
					while(i<GrpPjList.Count);
				}
			}
			return blnMatch;
		}
		/// <summary>
		/// すべて展開最大判定処理
		/// </summary>
		/// <returns>上限を越えている場合はtrueを返す</returns>
		unsafe protected bool f_IsMaxExpandSchedule(string strTarget)
		{
			bool blnMaxObject = false;

			// Only the stored count against 7 × 1000 decides the result.
			if(m_colScheduleData.Count > SCHEDULE_EXPAND_COUNT_MAX )
			{
				blnMaxObject = true;
			}
			return blnMaxObject;
		}
		
		/// <summary>
		/// スケジュールのキー生成処理
		/// </summary>
		/// <param name="colList">追加しようとしているスケジュールオブジェクト</param>
		/// <param name="EmptyCheck">trueで空きを探す</param>
		/// <returns>キー値</returns>
		unsafe protected uint f_MakeExpandScheduleKey(System.Collections.SortedList colList, bool EmptyCheck)
		{
			uint key;
			
			if( EmptyCheck )
			{
				// 登録数の上限に達していないので、空いている番号を探し出して利用する
				key = 0;
				do
				{
					if( !colList.ContainsKey(key) )
					{
						break;
					}
					key++;
				}
				while(key<CScheduleManager.SCHEDULE_EXPAND_COUNT_MAX);
			}
			else
			{
				// 登録数とＩＮＤＥＸ番号は空きが出ないので、そのままの数から順不同でPIKEYにして利用する
				key = (uint)colList.Count;
			}
			return key;
		}

		/// <summary>
		/// スケジュール最大判定処理
		/// </summary>
		/// <param name="strTarget">スケジュール対象</param>
		/// <param name="EqualSign">trueで等しい</param>
		/// <returns>上限を越えている場合はtrueを返す</returns>
		unsafe public bool f_IsMaxSchedule(string strTarget ,bool EqualSign)
		{
			// EqualSign true asks whether the list is already at a limit, which is the test before
			// adding; false asks whether it is past one. Either the total (1000) or the same-name
			// count (1000) can trigger it.
			if(EqualSign)
			{
				if(m_colScheduleData.Count >= CScheduleManager.SCHEDULECOUNT_MAX)
				{
					return true;
				}
				if(f_GetSchedulesCount(strTarget) >= CScheduleManager.SCHEDULECOUNT_ONETARGETMAX)
				{
					return true;
				}
			}
			else
			{
				if(m_colScheduleData.Count > CScheduleManager.SCHEDULECOUNT_MAX)
				{
					return true;
				}
				if(f_GetSchedulesCount(strTarget) > CScheduleManager.SCHEDULECOUNT_ONETARGETMAX)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// スケジュール追加処理
		/// </summary>
		/// <param name="data">追加するスケジュールの情報</param>
		/// <param name="EmptyCheck">trueで空きを探す</param>
		unsafe public void f_AddSchedule( CScheduleData data, bool EmptyCheck)
		{
			string strTarget = data.TargetName;
			
			// At the limit (1000) the data is dropped without notice.
			if(m_colScheduleData.Count < CScheduleManager.SCHEDULECOUNT_MAX)
			{
				// The per-target count matches TargetName exactly, so group and projector
				// schedules that share a name count together.
				if(f_GetSchedulesCount(strTarget) < CScheduleManager.SCHEDULECOUNT_ONETARGETMAX)
				{
					m_colScheduleData.Add( this.f_MakeScheduleKey(m_colScheduleData, EmptyCheck), data);
				}
			}
		}

		/// <summary>
		/// スケジュール削除処理
		/// </summary>
		/// <param name="ulKey">削除するスケジュールのキー</param>
		unsafe public void f_RemoveSchedule( uint ulKey)
		{
			// A key that is not present gives index -1, and SortedList.RemoveAt then throws
			// ArgumentOutOfRangeException.
			m_colScheduleData.RemoveAt( m_colScheduleData.IndexOfKey(ulKey));
		}
		/// <summary>
		/// スケジュール取得処理
		/// </summary>
		/// <param name="strTarget">取得したいスケジュールのターゲット名</param>
		unsafe public System.Collections.SortedList f_GetSchedules( string strTarget)
		{
			CScheduleData data;
			System.Collections.SortedList br = new System.Collections.SortedList();
			foreach(CScheduleData buf in m_colScheduleData.Values)
			{
				data = buf;
				if(data.TargetName == strTarget)
				{
					// IndexOfValue finds the stored object itself, so the result keeps the
					// manager's own keys and can be passed back to f_RemoveSchedule.
					br.Add(m_colScheduleData.GetKey(m_colScheduleData.IndexOfValue(data)), data);
				}
			}
			return br;
		}
		
		/// <summary>
		/// スケジュール管理リスト格納用　１週間分のスケジュール展開処理(すべてのモニタを実行は含まない)
		/// </summary>
		/// <param name="strTarget">スケジュール対象</param>
		/// <param name="dtNow">実行日時決定ポインター</param>
		public System.Collections.SortedList f_GetExpandSchedulesAWeek( string strTarget, System.Collections.ArrayList GrpPjList, System.Collections.ArrayList MonitorIDList, System.ValueType dtNow )
		{
			CScheduleData data;
			bool blnMatch;
			System.Collections.SortedList br = new System.Collections.SortedList();
			foreach(CScheduleData buf in m_colScheduleData.Values)
			{
				data = buf;
				if( data.Enable )
				{
					// Only an exact match of the resource string for all monitors selects every
					// enabled schedule; any other name goes through f_IsTargetScheduleData.
					if( strTarget == m_Resources.GetString("GroupTreeAllMonitors") )
					{
						// すべて展開検索の場合
						blnMatch =true;
					}
					else
					{
						// 指定ターゲット展開検索の場合
						blnMatch = f_IsTargetScheduleData(data, strTarget, GrpPjList, MonitorIDList);
					}
					if( blnMatch)
					{
						// dateUpdate is false, so the weekly list holds the stored schedule
						// objects themselves, and a schedule appears once for each matching day.
						f_ExpandSchedules( dtNow, data, ref br, false );
					}
				}
			}
			return br;
		}

		/// <summary>
		/// スケジュールリスト作成・編集管理リスト格納用　指定日時に実行するスケジュールのみを取得（Enable スケジュールのみ）
		/// </summary>
		/// <param name="dtDateTime">指定日時</param>
		unsafe public System.Collections.SortedList GetSpecifiedDateTimeSchedule(System.ValueType dtDateTime )
		{
			CScheduleData data;
			System.Collections.SortedList br = new System.Collections.SortedList();
			foreach(CScheduleData buf in m_colScheduleData.Values)
			{
				data = buf;
				if( data.Enable )
				{
					if(f_IsSpecifiedDateTimeSchedule( data, dtDateTime))
					{
						br.Add(m_colScheduleData.GetKey(m_colScheduleData.IndexOfValue(data)), data);
					}
				}
			}
			return br;
		}
		
		/// <summary>
		/// マネージャ内の全スケジュール展開処理（同一スケジュール実行時間自動選択処理で利用）
		/// </summary>
		/// <param name="dtNow">実行日時決定ポインター</param>
		/// <param name="DateUpdate">trueの場合最新時刻更新</param>
		public System.Collections.SortedList MakeExpandSchedules( System.ValueType dtNow, bool DateUpdate )
		{
			CScheduleData data;
			System.Collections.SortedList br = new System.Collections.SortedList();
			foreach(CScheduleData buf in m_colScheduleData.Values)
			{
				data = buf;
				if( data.Enable )
				{
					// With DateUpdate true, each entry is a copy whose StartDay holds that run's
					// date and time.
					this.f_ExpandSchedules( dtNow, data, ref br, DateUpdate );
				}
			}
			return br;
		}
		
		/// <summary>
		/// スケジュールリスト以外のプロパティとスケジュール展開処理で利用
		/// </summary>
		/// <param name="strTarget">スケジュール管理ターゲット名</param>
		public System.Collections.SortedList GetExpandSchedulesTarget( string strTarget, System.Collections.ArrayList GrpPjList, System.Collections.ArrayList MonitorIDList )
		{
			CScheduleData data;
			bool blnMatch;
			System.Collections.SortedList br = new System.Collections.SortedList();
			foreach(CScheduleData buf in m_colScheduleData.Values)
			{
				data = buf;
				// Unlike the weekly expansion, disabled schedules are included here, and each
				// entry is keyed 0, 1, 2… in br rather than by its stored key.
				if( strTarget == m_Resources.GetString("GroupTreeAllMonitors") )
				{
					// すべて取得の場合
					blnMatch = true;
				}
				else
				{
					// 指定ターゲット取得の場合
					blnMatch = f_IsTargetScheduleData( data, strTarget, GrpPjList, MonitorIDList);
				}
				if( blnMatch )
				{
					br.Add(this.f_MakeExpandScheduleKey(br, false), data);
				}
			}
			return br;
		}

		/// <summary>
		/// 展開スケジュール追加処理
		/// </summary>
		/// <param name="data">追加する展開スケジュール情報</param>
		unsafe public void f_AddExpandSchedule( CScheduleData data)
		{
			uint key;
			
			// The test is <=, so an add is accepted while Count is 7000; the key is the count
			// before the add.
			if(m_colScheduleData.Count <= CScheduleManager.SCHEDULE_EXPAND_COUNT_MAX)
			{
				key = (uint)m_colScheduleData.Count;
				m_colScheduleData.Add( key, data);
			}
		}
		/// <summary>
		/// １スケジュールを now の日から７日分の実行日時に展開して list に追加する
		/// キー: (日オフセット×SCHEDULECOUNT_MAX＋空き番号) &lt;&lt; SCHEDULEKEYBIT_ENABLE | 時 &lt;&lt; SCHEDULEKEYBIT_HOUR | 分 &lt;&lt; SCHEDULEKEYBIT_MINUTE
		/// </summary>
		/// <param name="dateUpdate">trueで実行日時をStartDayに入れたコピーを格納する</param>
		protected void f_ExpandSchedules(System.ValueType now, CScheduleData data, ref System.Collections.SortedList list, bool dateUpdate)
		{
			// Only the date of now is used, so runs earlier on the current day are still included.
			DateTime today = ((DateTime)now).Date;
			TimeSpan time = (TimeSpan)data.Time;
			for(int day = 0; day < 7; day++)
			{
				DateTime date = today.AddDays(day);
				if( !f_IsScheduleDate(data, date) )
				{
					continue;
				}
				uint serial = (uint)(day * SCHEDULECOUNT_MAX);
				uint key;
				// The serial fills bits 11 and up, the hour bits 6–10 and the minute bits 0–5.
				// Example: day 2 at 09:30 gives serial 2000, key 2000·2048 + 9·64 + 30 =
				// 4,096,606. Another schedule at the same minute bumps the serial to 2001, so it
				// sorts after every serial-2000 entry of that day.
				while( list.ContainsKey(key = (serial << SCHEDULEKEYBIT_ENABLE) | ((uint)time.Hours << SCHEDULEKEYBIT_HOUR) | ((uint)time.Minutes << SCHEDULEKEYBIT_MINUTE)) )
				{
					serial++;
				}
				CScheduleData entry = data;
				if( dateUpdate )
				{
					// The copy constructor resets the copy's execution record, and seconds are
					// dropped from StartDay.
					entry = new CScheduleData(data);
					entry.StartDay = date + new TimeSpan(time.Hours, time.Minutes, 0);
				}
				list.Add(key, entry);
			}
		}

		/// <summary>
		/// 指定日時（時・分）に実行するスケジュールか判定する
		/// </summary>
		protected bool f_IsSpecifiedDateTimeSchedule(CScheduleData data, System.ValueType dtDateTime)
		{
			DateTime dt = (DateTime)dtDateTime;
			TimeSpan time = (TimeSpan)data.Time;
			// Seconds are ignored: a schedule at 09:30:45 matches any time from 09:30:00 through
			// 09:30:59 on a matching day.
			return f_IsScheduleDate(data, dt.Date) && time.Hours == dt.Hour && time.Minutes == dt.Minute;
		}

		/// <summary>
		/// 指定日に実行するスケジュールか判定する
		/// DT_DATE: 開始日（終了日を使う時は開始日～終了日の毎日）、DT_DAYOFWEEK: DayOfWeekBitsの曜日
		/// </summary>
		protected bool f_IsScheduleDate(CScheduleData data, DateTime date)
		{
			if( data.DurationType == CScheduleData.DURATION_TYPE.DT_DAYOFWEEK )
			{
				// DayOfWeek numbers Sunday as 0, so Sunday tests 0x01 and Wednesday tests 1 << 3 =
				// 0x08, matching DAYOFWEEK_BIT.
				return (data.DayOfWeekBits & (1 << (int)date.DayOfWeek)) != 0;
			}
			// Without a finish day the range collapses to the start date alone; with one, both
			// ends are inclusive and time of day is discarded.
			DateTime finish = data.UseFinishDay ? ((DateTime)data.FinishDay).Date : ((DateTime)data.StartDay).Date;
			return ((DateTime)data.StartDay).Date <= date && date <= finish;
		}

		/// <summary>
		/// スケジュールの数を戻す
		/// </summary>
		/// <param name="strTarget">スケジュール対象</param>
		/// <returns>スケジュールの数を戻す</returns>
		public int f_GetSchedulesCount(string strTarget)
		{
			int ret = 0;
			foreach(CScheduleData data in m_colScheduleData.Values)
			{
				// The comparison is exact and case-sensitive; a null target counts only schedules
				// whose TargetName is null.
				if(data.TargetName == strTarget)
				{
					ret ++;
				}
			}
			return ret;
		}

		#region IDisposable メンバ
		protected virtual void Dispose(bool b)
		{
			// The collection is disposed only if the object held implements IDisposable; the
			// schedules inside are not disposed here.
			IDisposable disposable = m_colScheduleData as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
