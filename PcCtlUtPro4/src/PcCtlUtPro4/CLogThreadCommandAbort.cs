/*
 * Thread command whose only behaviour is presetting its command code to Abort.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// スレッドコマンド[スレッド終了]クラス
    /// </summary>
    public class CLogThreadCommandAbort : CLogThreadCommandBase
    {
        public CLogThreadCommandAbort()
        {
            m_command = ThreadCommand.Abort;
        }
    }
}
