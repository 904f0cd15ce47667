/*
 * Turns schedule logging on or off: the constructor tags it SetLogEnable (3), and LogEnable holds
 * the wanted state, which is false unless set.
 */
using System;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandSetLogEnable : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetLogEnable()
        {
            m_command = ThreadCommand.SetLogEnable;
        }

        /// <summary>
        /// ログ記録ON/OFF状態
        /// </summary>
        protected Boolean m_blnLogEnable;

        public Boolean LogEnable
        {
            get { return m_blnLogEnable; }
            set
            {
                m_blnLogEnable = value;
            }
        }
    }
}
