/*
 * Turns command-line switches into a language code and a virtual-clock flag, exposed as read-only
 * properties. The base constructor calls the overridden f_Analyze, so parsing finishes before this
 * constructor's empty body runs.
 */
using CommonLib;

namespace PcCtlUtPro4
{
	/// <summary>
	/// PcCtlUtPro4 コマンドライン引数です。
	/// </summary>
	public class CPcCtlUtPro4Arguments : CArguments
	{
		/// <summary>
		/// 言語。
		/// </summary>
		protected string	m_Language;
		/// <summary>
		/// 仮想時計。
		/// </summary>
		protected bool m_VirtualTime;

		public CPcCtlUtPro4Arguments(string[] args) : base(args)
		{
		}

		/// <summary>
		/// コマンドライン引数文字列を解析します。
		/// </summary>
		protected override void f_Analyze()
		{
			base.f_Analyze();			// base実行して

			// 追加分の解析
			foreach(string arg in m_args)
			{
				// Matching ignores case, and a later switch overwrites an earlier one: "/E /L=fr"
				// leaves "FR". A bare "/L=" is three characters long, so it reaches the "/VT" test
				// instead and is ignored.
				if( arg.Length > 3 )
				{
					if ( arg.Substring(0,3).ToUpper() == "/L=" )
					{
						m_Language = arg.Substring(3).ToUpper();
					}
				}
				else if( arg.Length == 3 )
				{
					if( arg.ToUpper() ==	"/VT")
					{
						m_VirtualTime = true;
					}
				}
				else if( arg.Length == 2 )
				{
					if ( arg.ToUpper() == "/E" )
					{
						m_Language = "ENG";
					}
					else if ( arg.ToUpper() == "-E" )
					{
						m_Language = "ENG";
					}
					else if ( arg.ToUpper() == "/J" )
					{
						m_Language = "JPN";
					}
					else if ( arg.ToUpper() == "-J" )
					{
						m_Language = "JPN";
					}
				}
			}
		}

		/// <summary>
		/// 言語を取得します。
		/// </summary>
		public string Language
		{
			// Null when no language switch was given.
			get {return m_Language;}
		}
		/// <summary>
		/// 仮想時計を取得します。
		/// </summary>
		public bool VirtualTime
		{
			get {return m_VirtualTime;}
		}
	}

}
