/*
 * Asks the schedule thread to retry: the constructor tags it ExcuteRetry (8), and the sender sets
 * the schedule index, the CommIDs to rerun, the failed command and the send group.
 */
using System;
using System.Collections.Generic;
using PJData;

namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandExcuteRetry : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandExcuteRetry()
        {
            m_command = ThreadCommand.ExcuteRetry;
        }

        /// <summary>
		/// スケジュール列のindex番号
		/// </summary>
		protected UInt32 m_IdxKey;

        /// <summary>
        /// 再実行対象CommIDリスト
        /// </summary>
        protected List<Int32> m_CommIDList;

        /// <summary>
        /// 発生したエラーのCommand
        /// </summary>
        protected CThreadCommandBase m_ErrorCmd;

        /// <summary>
        /// 送受信グループID
        /// </summary>
        protected Int32 m_SendGroupID;

        public UInt32 IdxKey
        {
            get { return this.m_IdxKey; }
            set { this.m_IdxKey = value; }
        }

        /// <summary>
        /// The setter keeps the list reference as given, so later changes by the caller show
        /// through this command; it is null until set.
        /// </summary>
        public List<Int32> CommIDList
        {
            get { return this.m_CommIDList; }
            set { this.m_CommIDList = value; }
        }

        /// <summary>
        /// Holds the failing command object itself, typed by the shared base so any command kind
        /// fits.
        /// </summary>
        public CThreadCommandBase ErrorCmd
        {
            get { return this.m_ErrorCmd; }
            set { this.m_ErrorCmd = value; }
        }

        public Int32 SendGroupID
        {
            get { return this.m_SendGroupID; }
            set { this.m_SendGroupID = value; }
        }
    }
}
