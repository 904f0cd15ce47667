/*
 * Groups the day label control with the date and the enabled, last-month and next-month flags for
 * one calendar day, all as public fields.
 */
using System;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
	#region カレンダー日付コントロールプロパティクラス

	//************************************************************************
	//  Class     : CalenderDateControlProperty
	//  Content   : カレンダー日付コントロールプロパティクラス
	//************************************************************************

	//[イベント通知クラス推奨形式]
	// 1. 全員、public型で定義する
	// 2. プロパティは使用しない。プロパティが必要なら、フィールドに置き換える	
	public class CalenderDateControlProperty
	{
		#region フィールドの定義

		//------------------------------
		// デザイナで作成されるコントロールの定義
		//------------------------------
		public Label ctlDayLabel;

		//------------------------------
		// コントロールに渡すフィールドの定義
		//------------------------------
		public ValueType dtDate;
		public bool	blnEnabled;
		public bool	blnLastMonth;
		public bool	blnNextMonth;

		#endregion

		/// <summary>
		/// Leaves every field at its default: ctlDayLabel and dtDate null, and all three flags
		/// false.
		/// </summary>
		public CalenderDateControlProperty()
		{
		}

	}

	#endregion
}
