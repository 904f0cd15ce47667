/*
 * Keeps a capped list of input terminal entries: each Add overload builds or takes a
 * CInputTerminal and appends it only while fewer than TERM_MAX are held, and Terminals exposes
 * that same list.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace PJData
{
	/// <summary>
	/// InputTerminalList に関する概要の説明です。
	/// </summary>
	public class CInputTerminalList : IDisposable
	{
		// define
		public const int TERM_MAX = 35;

		/// <summary>
		/// Holds CInputTerminal objects in insertion order, with duplicates kept.
		/// </summary>
		protected ArrayList m_itTerminals;
	
		// constractor
		public CInputTerminalList()
		{
			m_itTerminals	= new ArrayList();
		}

		// finalize
		~CInputTerminalList()
		{
			this.Dispose(false);
		}
			
		// method	// public function
		public void Add(byte bytNum, string strName, [MarshalAs(UnmanagedType.U1)] bool enabled)
		{
			// Once 35 entries are held, further calls return without adding anything or reporting
			// it.
			if(m_itTerminals.Count < TERM_MAX)
			{
				m_itTerminals.Add(new CInputTerminal(bytNum, strName, enabled));
			}
		}
		/// <summary>
		/// Same as the overload above, with enabled passed as true.
		/// </summary>
		public void Add(byte bytNum, string strName)
		{
			if(m_itTerminals.Count < TERM_MAX)
			{
				m_itTerminals.Add(new CInputTerminal(bytNum, strName, true));
			}
		}
		public void Add(CInputTerminal itTerminal)
		{
			if(m_itTerminals.Count < TERM_MAX)
			{
				m_itTerminals.Add(itTerminal);
			}
		}
		public void Clear()
		{
			m_itTerminals.Clear();
		}

		// propty
		public ArrayList Terminals
		{
			get
			{
				// Returns the live list rather than a copy, so items added through it are not
				// checked against TERM_MAX.
				return m_itTerminals;
			}
		}

		// method	// protected member
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b)
		{
			if(!b)
			{
				IDisposable disposable = m_itTerminals as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			else
			{
				IDisposable disposable = m_itTerminals as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		// method	// public method
		public void Dispose()
		{
			this.Dispose(true);
			// Stops the finalizer from running Dispose(false) again after explicit disposal.
			GC.SuppressFinalize(this);
		}


	}
}
