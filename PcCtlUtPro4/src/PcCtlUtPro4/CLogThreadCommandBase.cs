namespace PcCtlUtPro4
{
    /// <summary>
    /// ログ管理スレッドにアクセスするためのスレッドコマンドの基底クラスです
    /// </summary>
    public class CLogThreadCommandBase
    {
        /// <summary>
        /// スレッドコマンド
        /// </summary>
        protected CLogThreadCommandBase.ThreadCommand m_command;

        /// <summary>
        /// スレッドコマンド取得プロパティ
        /// </summary>
		public ThreadCommand Command
		{
			// The value is stored as set; no range check ties it to ThreadCommandMax, so callers
			// set one of AddLog or Abort.
			get { return m_command; }
			set { m_command = value; }
		}

		/// <summary>
		/// スレッドコマンド列挙型
		/// </summary>
		public enum ThreadCommand
		{
			/// <summary>
			/// ログ追加
			/// </summary>
			AddLog = 0,

			/// <summary>
			/// スレッド終了
			/// </summary>
			Abort,

			/// <summary>
			/// ダミーコマンド(使用不可)
			/// </summary>
			ThreadCommandMax
		};
    }
}
