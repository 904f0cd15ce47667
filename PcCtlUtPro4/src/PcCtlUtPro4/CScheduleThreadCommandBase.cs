namespace PcCtlUtPro4
{
    /// <summary>
    /// Each derived command carries the fields one ThreadCommand value needs; the Command value,
    /// not the class, names the action.
    /// </summary>
    public class CScheduleThreadCommandBase
    {
        /// <summary>
        /// 基底スレッドコマンド
        /// </summary>
        protected CScheduleThreadCommandBase.ThreadCommand m_command;

        /// <summary>
        /// Command defaults to Execute, value 0, until it is set, because the field starts at zero.
        /// </summary>
        public CScheduleThreadCommandBase.ThreadCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        /// <summary>
        /// スレッドコマンドリスト
        /// </summary>
        public enum ThreadCommand
        {
            /// <summary>
            /// 実行
            /// </summary>
            Execute = 0,
            /// <summary>
            /// 中止
            /// </summary>
            Cancel,
            /// <summary>
            /// ログファイルパス
            /// </summary>
            SetLogPath,
            /// <summary>
            /// ログ出力ON/OFF
            /// </summary>
            SetLogEnable,
            /// <summary>
            /// スレッド終了
            /// </summary>
            Abort,
            /// <summary>
            /// 実行結果設定コマンド
            /// </summary>
            SetResult,
            /// <summary>
            /// 時間更新要求
            /// </summary>
            DateTimeUpdate,
            /// <summary>
            /// パケットログ追加
            /// </summary>
            AddLog,
            /// <summary>
            /// リトライ実行スケジュール
            /// </summary>
            ExcuteRetry,
            /// <summary>
            /// リトライ実行の判定
            /// </summary>
            ExcuteRetryCheck,
            /// <summary>
            /// スレッドコマンド最大値
            /// </summary>
            ThreadCommandMax,
        }
    }
}
