/*
 * Wraps a ResourceManager to fetch localized strings and objects by name from resources embedded
 * in this assembly. The constructor builds the manager and captures the current thread's culture.
 * Every lookup uses that captured culture, so InitCulture must be called again after the thread
 * culture changes.
 */
using System;

namespace CommonLib
{
	/// <summary>
	/// リソースマネージャのアクセスを司るクラス
	/// </summary>
	public class CResourceAccess : IDisposable
	{
		//////////////////
		// 定数
		//////////////////
		public const string DEFAULT_RESNAME = "PcCtlUtPro4Res";

		//////////////////
		// メンバ
		//////////////////
		/// <summary>
		/// カルチャ情報
		/// </summary>
		private System.Globalization.CultureInfo	m_ci;

		/// <summary>
		/// リソースマネージャ
		/// </summary>
		private System.Resources.ResourceManager	m_rm;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strResName">リソース名</param>
		/// <param name="strNameSpace">ネームスペース</param>
		public CResourceAccess(string strResName, string strNameSpace)
		{
			f_InitResourceManager(strResName, strNameSpace);
		}

		~CResourceAccess()
		{
			Dispose(false);
		}

		#region IDisposable Member

		protected virtual void Dispose(bool b)
		{
			if (b) {
				if (m_rm is IDisposable)
					((IDisposable)m_rm).Dispose();
			}
			else {
				if (m_rm is IDisposable)
					((IDisposable)m_rm).Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
		
		/// <summary>
		/// カルチャ情報、リソースマネージャを設定する
		/// </summary>
		/// <param name="strResName"></param>
		/// <param name="strNameSpace"></param>
		protected void f_InitResourceManager(string strResName, string strNameSpace)
		{
			// The base name joins namespace and resource name, e.g. "CommonLib" and
			// DEFAULT_RESNAME give "CommonLib.PcCtlUtPro4Res".
			string	strResourceName = strNameSpace + "." + strResName;
			// GetExecutingAssembly is the assembly holding this class, so resources are looked up
			// there rather than in the caller's assembly.
			m_rm = new System.Resources.ResourceManager((strResourceName),
				System.Reflection.Assembly.GetExecutingAssembly());
			m_ci = System.Threading.Thread.CurrentThread.CurrentCulture;
		}

		/// <summary>
		/// カルチャ情報を設定する
		/// </summary>
		public void InitCulture()
		{
			// Re-reads the thread culture so later lookups follow a changed language.
			m_ci = System.Threading.Thread.CurrentThread.CurrentCulture;
		}

		/// <summary>
		/// リソースを文字列で取り出す
		/// </summary>
		/// <param name="strName"></param>
		/// <returns></returns>
		public string GetString(string strName)
		{
			string	strRet = null;
			if (m_rm != null)
				strRet = m_rm.GetString(strName, m_ci);
			return strRet;
		}

		/// <summary>
		/// リソースをオブジェクトで取り出す
		/// </summary>
		/// <param name="strName"></param>
		/// <returns></returns>
		public object GetObject(string strName)
		{
			object	objRet = null;
			if (m_rm != null)
				objRet = m_rm.GetObject(strName, m_ci);
			return objRet;
		}
	}
}
