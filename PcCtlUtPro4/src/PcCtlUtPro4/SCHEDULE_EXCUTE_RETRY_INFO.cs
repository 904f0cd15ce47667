/*
 * Bundles retry data in public fields with no constructor; CommIDList and ErrorCmd start null.
 */
using System;
using System.Collections.Generic;
using PJData;

namespace PcCtlUtPro4
{
    public class SCHEDULE_EXCUTE_RETRY_INFO
    {
        public UInt32 ScheduleKey;
        public List<Int32> CommIDList;
        public Int32 SendGroupID;
        public CThreadCommandBase ErrorCmd;
    }
}
