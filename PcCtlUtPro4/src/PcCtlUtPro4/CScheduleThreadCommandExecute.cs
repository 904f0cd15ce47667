/*
 * Starts a schedule run: the constructor tags it Execute (0), and Date carries the interrupt time
 * as a boxed value, null until set.
 */
using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandExecute : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandExecute()
        {
            m_command = ThreadCommand.Execute;
        }

        /// <summary>
		/// 割込み時刻
		/// </summary>
		protected ValueType m_Date;

        public ValueType Date
        {
            get { return this.m_Date; }
            set { this.m_Date = value; }
        }
    }
}
