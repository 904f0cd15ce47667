using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Runtime.InteropServices;

using System.Collections;

using System.IO;

/// <summary>
/// Program configuration schedule file.
/// </summary>
namespace ScheduleFile
{
	public partial class CScheduleFile : System.IDisposable
	{
		/// <summary>
		/// Default schedule file name.
		/// </summary>
		public const string DEF_SCHEDULE_NAME = "Schedule.scd";

		// Name of an entry within an INI file.
		/// <summary>
		/// Header Info section name.
		/// </summary>
		public const string HEAD_SECTION = "Header Info";
		/// <summary>
		/// Schedule data section header.
		/// </summary>
		public const string SCHEDULE_DATA_SECTION = "ScheduleData ";
		/// <summary>
		/// Holiday section name.
		/// </summary>
		public const string HOLIDAY_SECTION = "Holiday";

		//  Key of  an entry within an INI file.

		//Header Info Key
		/// <summary>
		/// Magic code key name.
		/// </summary>
		public const string MagicCode_Key = "MagicCode";
		/// <summary>
		/// Revision code key name.
		/// </summary>
		public const string RevCode_Key = "RevCode";
		/// <summary>
		/// Total number of schedules key name.
		/// </summary>
		public const string ScheduleCount_Key = "ScheduleCount";

		//ScheduleData Key
		/// <summary>
		/// Schedule target type key name.
		/// </summary>
		public const string TargetType_Key = "TargetType";
		/// <summary>
		/// Schedule target name key name.
		/// </summary>
		public const string TargetName_Key = "TargetName";
		/// <summary>
		/// Schedule function key name.
		/// </summary>
		public const string Function_Key = "Function";
		/// <summary>
		/// Schedule input terminal key name.
		/// </summary>
		public const string InputTerminal_Key = "InputTerminal";
		/// <summary>
		/// Schedule sound signal key name.
		/// </summary>
		public const string SoundSignal_Key = "SoundSignal";
		/// <summary>
		/// Schedule picture mode key name.
		/// </summary>
		public const string PictureMode_Key = "PictureMode";
		/// <summary>
		/// Schedule type of duration key name. 
		/// </summary>
		public const string DurationType_Key = "DurationType";
		/// <summary>
		/// Schedule start day year key name.
		/// </summary>
		public const string StartDayYear_Key = "StartDay Year";
		/// <summary>
		/// Schedule start day month key name.
		/// </summary>
		public const string StartDayMonth_Key = "StartDay Month";
		/// <summary>
		/// Schedule start day day key name.
		/// </summary>
		public const string StartDayDay_Key = "StartDay Day";
		/// <summary>
		/// Schedule start day hour key name.
		/// </summary>
		public const string StartDayHour_Key = "StartDay Hour";
		/// <summary>
		/// Schedule start day minute key name.
		/// </summary>
		public const string StartDayMinute_Key = "StartDay Minute";
		/// <summary>
		/// Schedule start day second key name.
		/// </summary>
		public const string StartDaySecond_Key = "StartDay Second";
		/// <summary>
		/// Schedule finish day year key name.
		/// </summary>
		public const string FinishDayYear_Key = "FinishDay Year";
		/// <summary>
		/// Schedule finish day month key name.
		/// </summary>
		public const string FinishDayMonth_Key = "FinishDay Month";
		/// <summary>
		/// Schedule finish day day key name.
		/// </summary>
		public const string FinishDayDay_Key = "FinishDay Day";
		/// <summary>
		/// Schedule finish day hour key name.
		/// </summary>
		public const string FinishDayHour_Key = "FinishDay Hour";
		/// <summary>
		/// Schedule finish day minute key name.
		/// </summary>
		public const string FinishDayMinute_Key = "FinishDay Minute";
		/// <summary>
		/// Schedule finish day second key name.
		/// </summary>
		public const string FinishDaySecond_Key = "FinishDay Second";
		/// <summary>
		/// Schedule execute time hour key name.
		/// </summary>
		public const string ExecuteTimeHour_Key = "ExecuteTime Hour";
		/// <summary>
		/// Schedule execute time minute key name.
		/// </summary>
		public const string ExecuteTimeMinute_Key = "ExecuteTime Minute";
		/// <summary>
		/// Schedule execute time second key name.
		/// </summary>
		public const string ExecuteTimeSecond_Key = "ExecuteTime Second";
		/// <summary>
		/// Schedule day of week key name.
		/// </summary>
		public const string DayOfWeek_Key = "DayOfWeek";
		/// <summary>
		/// Status of schedule enable key name.
		/// </summary>
		public const string Enable_Key = "Enable";
		/// <summary>
		/// Flag of using Finish day key name.
		/// </summary>
		public const string UseFinishDay_Key = "UseFinishDay";
		/// <summary>
		/// Comment for schedule key name.
		/// </summary>
		public const string Comment_Key = "Comment";
		/// <summary>
		/// Execution status of schedule key name.
		/// </summary>
		public const string ExecuteStatus_Key = "ExecuteStatus";

		//Holiday Key
		/// <summary>
		/// Number of hollydays key name.
		/// </summary>
		public const string HolidayCount_Key = "Count";
		/// <summary>
		/// Holiday data key name.
		/// </summary>
		public const string HolidayDayData_Key = "DayData ";

		/// <summary>
		/// MonitorID of Internet Message key name.
		/// </summary>
		public const string MonitorID_Key = "MonitorID";
		/// <summary>
		/// GroupID of Internet Message key name.
		/// </summary>
		public const string GroupID_Key = "GroupID";

		protected const string MAGIC_CODE = "ScheduleData";
		protected const string REVISION_CODE = "Rev.1.0";

		protected IniFile.CIniFileAccess m_IniFileAccess;
		protected string m_FilePath;
		protected string m_FileName;

		protected PcCtlUtPro4.CScheduleManager m_Schedule;

		protected int m_HolidayCnt;
		protected int[] m_HolidayData;

		/// <summary>
		/// File path between the configuration schedule files.
		/// </summary>
		public string FilePath
		{
			get { return m_FilePath; }
			set { m_FilePath = value; }
		}
		/// <summary>
		/// Configuration schedule file name.
		/// </summary>
		public string FileName
		{
			get { return m_FileName; }
			set { m_FileName = value; }
		}
		/// <summary>
		/// Configuration schedule information.
		/// </summary>
		public PcCtlUtPro4.CScheduleManager Schedule
		{
			get { return m_Schedule; }
			set { m_Schedule = value; }
		}

		/// <summary>
		/// Number of holidays.
		/// </summary>
		public int HolidayCnt
		{
			get { return m_HolidayCnt; }
		}
		/// <summary>
		/// Holiday data.
		/// </summary>
		public int[] HolidayData
		{
			get { return m_HolidayData; }
		}

		public CScheduleFile(string FilePath, string FileName)
		{
			m_FilePath = FilePath;
			m_FileName = FileName;

			string fname = string.Format("{0}\\{1}", FilePath, FileName);

			m_IniFileAccess = new IniFile.CIniFileAccess();
			m_Schedule = new PcCtlUtPro4.CScheduleManager();

			// 祝日データ
			m_HolidayCnt = 0;

			// Sized for one slot per day from 2000-01-01 through 2050-12-31 inclusive: 18627 days
			// lie between the two dates, plus one gives 18628 entries. SetHolidayParam and
			// f_GetHolidayData fill it from the front.
			TimeSpan ts = new TimeSpan(new DateTime(2050,12,31).Ticks-new DateTime(2000,1,1).Ticks);
			m_HolidayData = new int[ts.Days + 1];
		}

		public CScheduleFile()
		{
			// ファイル情報設定
			m_IniFileAccess = new IniFile.CIniFileAccess();
			m_FilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			m_FileName = DEF_SCHEDULE_NAME;
			m_Schedule = new PcCtlUtPro4.CScheduleManager();

			// 祝日データ
			m_HolidayCnt = 0;
			TimeSpan ts = new TimeSpan(new DateTime(2050,12,31).Ticks-new DateTime(2000,1,1).Ticks);
			// Same size as in the other constructor. Both must stay in step, since SetHolidayParam
			// scans every index of this array.
			m_HolidayData = new int[ts.Days + 1];
		}
        ~CScheduleFile() {
            DestroyResources();
        }

        private void DestroyResources() {
            ReleaseResources();
        }

        private void ReleaseResources() {
            // After this HolidayData is null, so HolidayData must not be indexed once the object
            // is disposed or finalized.
            IniFile.CIniFileAccess iniFileAccess = this.m_IniFileAccess;
            IDisposable disposable = iniFileAccess as IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
            PcCtlUtPro4.CScheduleManager schedule = m_Schedule;
            if (schedule != null) {
                schedule.Dispose();
            }
            if (m_HolidayData != null) {
                m_HolidayData = null;
            }
        }

		[return: MarshalAs(UnmanagedType.U1)]
		public bool LoadScheduleFile([MarshalAs(UnmanagedType.U1)] bool Holiday)
		{
			string Section;
			int	nSchCnt;
			int	nSchdlIndex;
			PcCtlUtPro4.CScheduleData	ScheduleData;
			
			string MagicCode = null;
			string RevCode = null;
			
			// ファイルを読む
			string fname = string.Format("{0}\\{1}", m_FilePath, m_FileName);
			// ファイルが存在しなかった時復帰する関係からif文はつかわないで
			// 例外でチェックする
			try
			{
				// A read failure is handled here instead of testing for the file first. The
				// entries are reset to a fresh header and false is returned, so a later save
				// writes a valid file. Schedule is left as it was.
				m_IniFileAccess.ReadIniFile(fname);
			} 
			catch (Exception) 
			{
				// iniファイルとして読むのに失敗していた場合は一度リセットしてから
				// ID情報を設定する
				m_IniFileAccess.SetIniString(null, null, null);
				m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE);
				m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE);
				return false;
			}

			// 現在のID情報を読み出し
			m_IniFileAccess.GetIniString(HEAD_SECTION, MagicCode_Key, "", ref MagicCode);
			// Both ID values are compared ignoring case. A missing key reads the default and fails
			// the check, which discards every entry.
			m_IniFileAccess.GetIniString(HEAD_SECTION, RevCode_Key, "", ref RevCode);

			// ID情報が一致するかチェック
			if (string.Compare(MagicCode, MAGIC_CODE, true) == 0 &&
				string.Compare(RevCode, REVISION_CODE, true) == 0)
			{

				// Sections are read as "ScheduleData 000" up to ScheduleCount - 1, for example
				// index 12 gives "ScheduleData 012". A count of 0 or a missing key reads none.
				// Schedules are added to m_Schedule without clearing it first.
				nSchCnt = m_IniFileAccess.GetIniInt(HEAD_SECTION, ScheduleCount_Key, 0);

				nSchdlIndex=0;

				if(nSchdlIndex<nSchCnt)
				{
					do 

					{

						Section=string.Format("{0}{1:d3}",SCHEDULE_DATA_SECTION,nSchdlIndex);

						ScheduleData=f_GetScheduleData(Section);

						m_Schedule.f_AddSchedule(ScheduleData,false);

						nSchdlIndex++;

					} while(nSchdlIndex<nSchCnt);

				}

				// Holiday data is read only on request. When false, HolidayData and HolidayCnt
				// keep their current values.
				if( Holiday )
					f_GetHolidayData();

				return true;

			} 
			else 
			{
				// IDが不正だった場合は全クリアする
				m_IniFileAccess.SetIniString(null, null, null, false);
				// IDをセットする

				m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE, false);
				m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE, false);
				return false;

			}

		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SaveScheduleFile(string path, [MarshalAs(UnmanagedType.U1)] bool Holiday)
		{
			// ファイルをすべてクリアする
			m_IniFileAccess.SetIniString(null, null,null, false);

			// エントリをプログラム情報に合わせて再設定する
			m_IniFileAccess.SetIniString(HEAD_SECTION, MagicCode_Key, MAGIC_CODE, false);
			m_IniFileAccess.SetIniString(HEAD_SECTION, RevCode_Key, REVISION_CODE, false);

			// スケジュウールデータを設定
			int nCount = m_Schedule.ScheduleData.Count;
			// This count must match the sections written below, since loading reads exactly
			// sections 000 to ScheduleCount - 1.
			m_IniFileAccess.SetIniInt(HEAD_SECTION, ScheduleCount_Key, nCount);

			string strSection;
			IEnumerator ie = m_Schedule.ScheduleData.Values.GetEnumerator();
			while (ie.MoveNext())
			{
				PcCtlUtPro4.CScheduleData ScheduleData = (PcCtlUtPro4.CScheduleData)ie.Current;
				// The section number is the schedule's position in ScheduleData, so sections run
				// from 000 to Count - 1 without gaps. Load and save both use {1:d3}, which only
				// pads, so numbers above 999 still match.
				strSection = String.Format("{0}{1:d3}", SCHEDULE_DATA_SECTION, m_Schedule.ScheduleData.IndexOfValue(ScheduleData));
				f_SetScheduleData(strSection, ScheduleData);
			}
			// 祝日データを設定
			if( Holiday )
				f_SetHolidayData();
            try {
                // The entries were all cleared above, so sections of removed schedules are not
                // written back. With Holiday false, the holiday section is left out. Only this
                // write can make the method return false.
                m_IniFileAccess.WriteIniFile(path);
            } catch (System.Exception) {
                return false;
            }
            return true;
		}

		public void SetHolidayParam(PcCtlUtPro4.CNoOperatingDate NoOperatingDate)
		{
			// Rebuilds the list from scratch in ascending index order, so
			// HolidayData[0..HolidayCnt-1] is sorted afterwards.
			m_HolidayCnt = 0;
			for (int i = 0; i < m_HolidayData.Length; i++) {
				if (NoOperatingDate.IsNoOperatingDate(i)) {
					m_HolidayData[m_HolidayCnt] = i;
					m_HolidayCnt++;
				}
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool f_SetHolidayData()
		{
			string strKey;
			// Keys are numbered from 1, not 0: "DayData 00001" holds HolidayData[0].
			m_IniFileAccess.SetIniInt(HOLIDAY_SECTION, HolidayCount_Key, m_HolidayCnt);

			for (int i = 0; i < m_HolidayCnt; ) {
				// i is advanced here, so the key number is one ahead of the array index used
				// below.
				int nDayDataNum = ++i;
				strKey = String.Format("{0}{1:d5}", HolidayDayData_Key, nDayDataNum);
				m_IniFileAccess.SetIniInt(HOLIDAY_SECTION, strKey, m_HolidayData[i-1]);
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool f_GetHolidayData()
		{
			int	nCount;
			int	nNum;
			int	nDayDataNum;

			string strEntry;

			// 祝日の数をゲットしまーす
			nCount = m_IniFileAccess.GetIniInt(HOLIDAY_SECTION, HolidayCount_Key, 0);
			// Each valid entry takes the next free slot, so Count is expected to be at most
			// HolidayData.Length (18628).
			m_HolidayCnt = 0;

			int i;
			if(nCount > 0)
			{
				for(i = 0;i < nCount;)
				{
					nDayDataNum = i + 1;
					strEntry = String.Format("{0}{1:d5}", HolidayDayData_Key, nDayDataNum);
					string section = HOLIDAY_SECTION;
					// A missing key reads -1 and is skipped. HolidayCnt can therefore end below
					// Count, with the kept values packed without gaps.
					nNum = m_IniFileAccess.GetIniInt(section, strEntry, -1);
					if(nNum >= 0)
					{
						m_HolidayData[m_HolidayCnt] = nNum;
						m_HolidayCnt++;
					}
					i = nDayDataNum;
				}
			}
			return true;
		}

		protected PcCtlUtPro4.CScheduleData f_GetScheduleData(string Section)
		{
			// Missing keys keep the defaults of a new schedule.
			PcCtlUtPro4.CScheduleData data = new PcCtlUtPro4.CScheduleData();
			string str = null;
			data.TargetType = (PcCtlUtPro4.CScheduleData.TARGET_TYPE)m_IniFileAccess.GetIniInt(Section, TargetType_Key, (int)data.TargetType);
			m_IniFileAccess.GetIniString(Section, TargetName_Key, data.TargetName, ref str);
			data.TargetName = str;
			data.Function = (PcCtlUtPro4.CScheduleData.FUNCTION_ID)m_IniFileAccess.GetIniInt(Section, Function_Key, (int)data.Function);
			data.InputTerminal = (PcCtlUtPro4.CScheduleData.INPUTTERMINAL_ID)m_IniFileAccess.GetIniInt(Section, InputTerminal_Key, (int)data.InputTerminal);
			data.SoundSignal = (PcCtlUtPro4.CScheduleData.SOUNDTERMINAL_ID)m_IniFileAccess.GetIniInt(Section, SoundSignal_Key, (int)data.SoundSignal);
			data.PictureMode = (PcCtlUtPro4.CScheduleData.PICMODE_ID)m_IniFileAccess.GetIniInt(Section, PictureMode_Key, (int)data.PictureMode);
			data.DurationType = (PcCtlUtPro4.CScheduleData.DURATION_TYPE)m_IniFileAccess.GetIniInt(Section, DurationType_Key, (int)data.DurationType);
			data.StartDay = f_GetDateTime(Section, (DateTime)data.StartDay, StartDayYear_Key, StartDayMonth_Key, StartDayDay_Key, StartDayHour_Key, StartDayMinute_Key, StartDaySecond_Key);
			data.FinishDay = f_GetDateTime(Section, (DateTime)data.FinishDay, FinishDayYear_Key, FinishDayMonth_Key, FinishDayDay_Key, FinishDayHour_Key, FinishDayMinute_Key, FinishDaySecond_Key);
			TimeSpan ts = (TimeSpan)data.Time;
			data.Time = new TimeSpan(m_IniFileAccess.GetIniInt(Section, ExecuteTimeHour_Key, ts.Hours),
				m_IniFileAccess.GetIniInt(Section, ExecuteTimeMinute_Key, ts.Minutes),
				m_IniFileAccess.GetIniInt(Section, ExecuteTimeSecond_Key, ts.Seconds));
			data.DayOfWeekBits = (byte)m_IniFileAccess.GetIniInt(Section, DayOfWeek_Key, data.DayOfWeekBits);
			data.Enable = m_IniFileAccess.GetIniInt(Section, Enable_Key, data.Enable ? 1 : 0) != 0;
			data.UseFinishDay = m_IniFileAccess.GetIniInt(Section, UseFinishDay_Key, data.UseFinishDay ? 1 : 0) != 0;
			m_IniFileAccess.GetIniString(Section, Comment_Key, data.Comment, ref str);
			data.Comment = str;
			data.Status = (PcCtlUtPro4.CScheduleData.STATUS_TYPE)m_IniFileAccess.GetIniInt(Section, ExecuteStatus_Key, (int)data.Status);
			data.MonitorID = m_IniFileAccess.GetIniInt(Section, MonitorID_Key, data.MonitorID);
			data.GroupID = m_IniFileAccess.GetIniInt(Section, GroupID_Key, data.GroupID);
			return data;
		}

		protected DateTime f_GetDateTime(string Section, DateTime dt, string Year, string Month, string Day, string Hour, string Minute, string Second)
		{
			return new DateTime(m_IniFileAccess.GetIniInt(Section, Year, dt.Year), m_IniFileAccess.GetIniInt(Section, Month, dt.Month),
				m_IniFileAccess.GetIniInt(Section, Day, dt.Day), m_IniFileAccess.GetIniInt(Section, Hour, dt.Hour),
				m_IniFileAccess.GetIniInt(Section, Minute, dt.Minute), m_IniFileAccess.GetIniInt(Section, Second, dt.Second));
		}

		protected void f_SetScheduleData(string Section, PcCtlUtPro4.CScheduleData data)
		{
			// Names and comments are quoted so that leading or trailing blanks survive.
			m_IniFileAccess.SetIniInt(Section, TargetType_Key, (int)data.TargetType);
			m_IniFileAccess.SetIniString(Section, TargetName_Key, data.TargetName, true);
			m_IniFileAccess.SetIniInt(Section, Function_Key, (int)data.Function);
			m_IniFileAccess.SetIniInt(Section, InputTerminal_Key, (int)data.InputTerminal);
			m_IniFileAccess.SetIniInt(Section, SoundSignal_Key, (int)data.SoundSignal);
			m_IniFileAccess.SetIniInt(Section, PictureMode_Key, (int)data.PictureMode);
			m_IniFileAccess.SetIniInt(Section, DurationType_Key, (int)data.DurationType);
			f_SetDateTime(Section, (DateTime)data.StartDay, StartDayYear_Key, StartDayMonth_Key, StartDayDay_Key, StartDayHour_Key, StartDayMinute_Key, StartDaySecond_Key);
			f_SetDateTime(Section, (DateTime)data.FinishDay, FinishDayYear_Key, FinishDayMonth_Key, FinishDayDay_Key, FinishDayHour_Key, FinishDayMinute_Key, FinishDaySecond_Key);
			TimeSpan ts = (TimeSpan)data.Time;
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeHour_Key, ts.Hours);
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeMinute_Key, ts.Minutes);
			m_IniFileAccess.SetIniInt(Section, ExecuteTimeSecond_Key, ts.Seconds);
			m_IniFileAccess.SetIniInt(Section, DayOfWeek_Key, data.DayOfWeekBits);
			m_IniFileAccess.SetIniInt(Section, Enable_Key, data.Enable ? 1 : 0);
			m_IniFileAccess.SetIniInt(Section, UseFinishDay_Key, data.UseFinishDay ? 1 : 0);
			m_IniFileAccess.SetIniString(Section, Comment_Key, data.Comment, true);
			m_IniFileAccess.SetIniInt(Section, ExecuteStatus_Key, (int)data.Status);
			m_IniFileAccess.SetIniInt(Section, MonitorID_Key, data.MonitorID);
			m_IniFileAccess.SetIniInt(Section, GroupID_Key, data.GroupID);
		}

		protected void f_SetDateTime(string Section, DateTime dt, string Year, string Month, string Day, string Hour, string Minute, string Second)
		{
			m_IniFileAccess.SetIniInt(Section, Year, dt.Year);
			m_IniFileAccess.SetIniInt(Section, Month, dt.Month);
			m_IniFileAccess.SetIniInt(Section, Day, dt.Day);
			m_IniFileAccess.SetIniInt(Section, Hour, dt.Hour);
			m_IniFileAccess.SetIniInt(Section, Minute, dt.Minute);
			m_IniFileAccess.SetIniInt(Section, Second, dt.Second);
		}

		protected int f_GetHoliday(string Section, string Key)
		{
			// Returns -1 for a missing key, the same marker f_GetHolidayData treats as absent.
			return m_IniFileAccess.GetIniInt(Section, Key, -1);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b) {
            if (b) {
                DestroyResources();
            } else {
                this.ReleaseResources();
            }
        }

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
	}
}
