/*
 * Pairs a display string with an integer value, both readable and writable through properties, so
 * one object carries a label and its number together.
 */
namespace CommonLib
{
	public class CListItem
	{
		#region 型宣言

		#endregion

		#region クラス定数

		#endregion

		#region クラス変数

		#endregion

		#region クラスコンストラクタ

		#endregion

		#region クラスメソッド

		#endregion

		#region オブジェクト変数

		protected string	m_strDisplay;
		protected int		m_intValue;

		#endregion

		#region プロパティ

		public string Display
		{
			get	{return m_strDisplay;	}
			set	{m_strDisplay = value;	}
		}

		public int Value
		{
			get	{return m_intValue;		}
			set	{m_intValue = value;	}
		}

		#endregion

		#region オブジェクトコンストラクタ

		public CListItem(string strDisplay, int intValue )
		{
			m_strDisplay	= strDisplay;
			m_intValue		= intValue;
		}

		/// <summary>
		/// Leaves the display string null and the value 0 until the properties are set.
		/// </summary>
		public CListItem()
		{
		}

		#endregion
		#region インスタンスメソッド

		#endregion
	}
}
