/*
 * Asks the schedule thread for a time update: the constructor tags it DateTimeUpdate (6),
 * DateUpdate starts false, and dtTime stays null until the sender sets it.
 */
using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandDateTimeUpdate : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandDateTimeUpdate()
        {
            m_command = ThreadCommand.DateTimeUpdate;
        }

        /// <summary>
        /// 時間更新要求
        /// </summary>
        protected Boolean m_DateUpdate = false;

        /// <summary>
        /// 現在時刻
        /// </summary>
        protected ValueType m_dtTime;

        public Boolean DateUpdate
        {
            get { return m_DateUpdate; }
            set { m_DateUpdate = value; }
        }

        /// <summary>
        /// Boxed value; cast it back to the expected struct before use.
        /// </summary>
        public ValueType dtTime
        {
            get { return m_dtTime; }
            set { m_dtTime = value; }
        }
    }
}
