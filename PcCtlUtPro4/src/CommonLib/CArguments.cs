using System.Windows.Forms;

namespace CommonLib
{
	/// <summary>
	/// Arguments のプロパティを強化したクラスです。
	/// </summary>
	public class CArguments
	{
		protected string[] m_args;

		public CArguments(string[] args)
		{
			m_args = args;
			// f_Analyze is virtual and runs here, before any derived constructor body, so
			// overrides must only read m_args.
			f_Analyze();
		}

		/// <summary>
		/// 既定のコンストラクター。
		/// </summary>
		public CArguments()
		{
		// Empty array rather than null, so an override's foreach never throws.
		m_args = new string[] {};
			f_Analyze();
		}

		/// <summary>
		/// テキストを解析します。
		/// </summary>
		protected virtual void f_Analyze()
		{
		}

		public string[] Arguments
		{
			get {return m_args;}
		}

	}
}
