using System;

namespace PcCtlUtPro4
{
    /// <summary>
    /// スレッドコマンド[ログ追加]クラス
    /// </summary>
    public class CLogThreadCommandAddLog : CLogThreadCommandBase
    {
		// ===============
		// メンバ変数定義
		// ===============

		/// <summary>
		/// ログデータバッファ
		/// </summary>
		private Byte[] m_aryData;

		/// <summary>
		/// ログデータ長
		/// </summary>
		private int m_intLength;

		/// <summary>
		/// ログ送受信方向
		/// </summary>
		private int m_intDirection;

		/// <summary>
		/// 送受信相手
		/// </summary>
		private string m_strTarget;

		/// <summary>
		/// ログ格納時刻
		/// </summary>
		private ValueType m_dtLogTime;

		// ==============
		// プロパティ定義
		// ==============

		/// <summary>
		/// ログデータバッファ プロパティ
		/// </summary>
		public Byte[] Data
		{
			// The array is held by reference, not copied, so the sender must not reuse or change
			// it after queuing the command.
			get { return m_aryData; }
			set { m_aryData = value; }
		}

		/// <summary>
		/// ログ送受信方向 プロパティ
		/// </summary>
		public int Direction
		{
			// Direction is a plain int with no range rule in this class.
			get { return m_intDirection; }
			set { m_intDirection = value; }
		}

		/// <summary>
		/// 送受信相手 プロパティ
		/// </summary>
		public string Target
		{
			get { return m_strTarget; }
			set { m_strTarget = value; }
		}

		/// <summary>
		/// ログ書き込み日時プロパティ
		/// </summary>
		public ValueType LogTime
		{
			// Typed as ValueType, so a boxed time is stored and the reader must unbox it to the
			// exact struct type it was boxed from.
			get { return m_dtLogTime;}
			set { m_dtLogTime = value;}
		}

		/// <summary>
		/// ログデータ長プロパティ
		/// </summary>
		public int Length
		{
			// Length is kept apart from Data, so the valid bytes can be fewer than Data.Length;
			// the two are never checked against each other here.
			get { return m_intLength; }
			set { m_intLength = value; }
		}
    }
}
