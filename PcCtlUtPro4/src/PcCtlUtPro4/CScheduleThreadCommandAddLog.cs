/*
 * Carries one packet-log entry to the schedule thread: the constructor tags it with
 * ThreadCommand.AddLog (value 7 in the schedule enum), and the sender fills in the CommID,
 * schedule data, time, status and error text through plain properties that do no checking.
 */
using System;

namespace PcCtlUtPro4
{
    /// <summary>
    /// パケットログ追加用スレッドコマンド
    /// </summary>
    public class CScheduleThreadCommandAddLog : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandAddLog()
        {
            // ThreadCommand here is the nested enum inherited from CScheduleThreadCommandBase, not
            // the log thread's enum, where AddLog is 0.
            m_command = ThreadCommand.AddLog;
        }

        /// <summary>
        /// CommID
        /// </summary>
        protected int m_CommID;

        /// <summary>
        /// CScheduleData
        /// </summary>
        protected CScheduleData m_ScheduleData;

        /// <summary>
		/// 現在時刻
		/// </summary>
		protected ValueType m_dtTime;

        /// <summary>
        /// スケジュール実行結果
        /// </summary>
        protected CScheduleData.STATUS_TYPE m_Status;

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        protected string m_ErrorMsg;

        public int CommID
        {
            get { return m_CommID; }
            set { m_CommID = value; }
        }

        public CScheduleData ScheduleData
        {
            get { return m_ScheduleData; }
            set { m_ScheduleData = value; }
        }

        /// <summary>
        /// Boxed value that stays null until set, so unboxing it to a struct before it is assigned
        /// throws.
        /// </summary>
        public ValueType dtTime
        {
            get { return m_dtTime; }
            set { m_dtTime = value; }
        }

        public CScheduleData.STATUS_TYPE Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public string ErrorMsg
        {
            get { return m_ErrorMsg; }
            set { m_ErrorMsg = value; }
        }
    }
}
