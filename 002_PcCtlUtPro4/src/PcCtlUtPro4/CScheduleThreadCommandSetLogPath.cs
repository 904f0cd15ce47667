namespace PcCtlUtPro4
{
    public class CScheduleThreadCommandSetLogPath : CScheduleThreadCommandBase
    {
        protected string m_strLogPath;

        /// <summary>
        /// The path is stored as given; null or empty are passed through unchecked.
        /// </summary>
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
