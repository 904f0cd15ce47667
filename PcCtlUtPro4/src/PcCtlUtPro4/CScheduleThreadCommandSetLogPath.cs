/*
 * Passes a log file path to the schedule thread: the constructor tags it SetLogPath (2); LogPath
 * is stored unchecked and starts null.
 */
namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandSetLogPath : CScheduleThreadCommandBase
    {
        public CScheduleThreadCommandSetLogPath()
        {
            m_command = ThreadCommand.SetLogPath;
        }

        protected string m_strLogPath;

        public string LogPath
        {
            get { return m_strLogPath; }
            set
            {
                m_strLogPath = value;
            }
        }
    }
}
