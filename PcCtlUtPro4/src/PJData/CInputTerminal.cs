using System.Runtime.InteropServices;

namespace PJData
{
	/// <summary>
	/// 入力系統情報(DSU-50/500および本体の入力端子情報)を格納するクラス
	/// </summary>
	public class CInputTerminal
	{
		/// <summary>
		/// 入力端子番号
		/// </summary>
		protected byte			m_bytNum;
		/// <summary>
		/// 入力端子標示名称
		/// </summary>
		protected string		m_strName;
		/// <summary>
		/// 入力端子の状態(使用可能 : true / 使用禁止 : false)
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		protected bool			m_bltEnabled;

		/// <summary>
		/// 入力端子番号を格納しているプロパティ
		/// </summary>
		public byte Number
		{
			get {return m_bytNum;}
		}
		/// <summary>
		/// 入力端子標示名称を格納しているプロパティ
		/// </summary>
		public string Name
		{
			get {return m_strName;}
		}
		/// <summary>
		/// 入力端子状態を格納しているプロパティ
		/// </summary>
		public bool Enabled
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get {return m_bltEnabled;}
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="bytNum">入力端子番号</param>
		/// <param name="strName">標示名称</param>
		/// <param name="enabled">入力端子状態</param>
		public CInputTerminal(byte bytNum, string strName, [MarshalAs(UnmanagedType.U1)]bool enabled)
		{
			m_bytNum = bytNum;
			m_strName = strName;
			m_bltEnabled = enabled;
		}
	}
}
