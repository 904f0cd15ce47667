/*
 * Reports the outcome of one schedule step: the constructor tags it SetResult (5), IdxKey picks
 * the schedule row, and Status carries its STATUS_TYPE.
 */
using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandSetResult : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetResult()
        {
            m_command = ThreadCommand.SetResult;
        }

        /// <summary>
        /// スケジュール列のindex番号
        /// </summary>
        protected UInt32 m_IdxKey;

        /// <summary>
        /// ステータス
        /// </summary>
        protected CScheduleData.STATUS_TYPE m_stStatus;

        /// <summary>
        /// Unsigned, so it cannot hold a negative index; if never set it stays 0, which looks the
        /// same as a real index of 0.
        /// </summary>
        public UInt32 IdxKey
        {
            get { return m_IdxKey; }
            set
            {
                m_IdxKey = value;
            }
        }

        public CScheduleData.STATUS_TYPE Status
        {
            get { return m_stStatus; }
            set
            {
                m_stStatus = value;
            }
        }
    }
}
