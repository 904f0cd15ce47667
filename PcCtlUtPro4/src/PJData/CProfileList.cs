/*
 * Loads a projector profile INI file into a sorted list of CProfile objects keyed by model name,
 * and lets callers look profiles up by model name or by model code bytes. Each constructor picks
 * the source (a StreamReader, a file name beside the executing assembly, or the default
 * Profile.ini), sets the language and single-profile flags, and then calls f_LoadProfile. A failed
 * load is recorded in the error flag instead of being thrown back to the caller. Loading checks a
 * magic code in the header section, reads the version strings, then builds one CProfile per key in
 * the Models section. A placeholder profile is added first, and lookups return index 0 when no
 * profile matches.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using CommonLib;
using CultureLib;
using IniFile;

namespace PJData
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using CommonLib;
	using CultureLib;
	using IniFile;
	
	/// <summary>
	/// Construction performs the whole load, so an instance is only usable after checking IsError.
	/// </summary>
	public class CProfileList : IDisposable
	{
		// すべてのプロファイルの情報を格納したリストAll
		// C#化する際にHashtableからSortedListへ変更
		protected SortedList m_colProfiles;             // <string型プロファイル名, CProfileクラスの参照> 
		
		// CProfileList クラスの定数
		public const string PROFILE_NAME = "Profile.ini";
		public const string PROFILE_PATH = @"\Example Projector User Supportware\PC Control Utility Pro 4\";
		
		public const string HEAD_SECTION = "Header Info";
		public const string MODELS_SECTION = "Models";
		
		/// <summary>
		/// The load fails unless the header's MagicCode value equals this string exactly.
		/// </summary>
		public const string FILE_MAGIC_CODE = "258-0017-686-1-5F"; // ファイルマジックコード
		
		public const int PROFILE_VT80ID = 196614;
		public const int PROFILE_VT90ID = 196615;
		
		/// <summary>
		/// The default constructors set this to PROFILE_NAME, but f_LoadProfile ignores it unless
		/// m_blnUseSpecifiedProfileName is true.
		/// </summary>
		protected string m_strSpecifiedProfileName;     // 呼び出し元から指定されたプロファイルファイルパス
		
		protected StreamReader m_StreamReader;          // プロファイルの読み込みストリーム
		
		protected bool m_blnUseSpecifiedProfileName;    // ファイルパスが呼び出し元から指定されたフラグ
		/// <summary>
		/// When true, f_LoadProfile reads from m_StreamReader and skips both path building and
		/// encoding detection; the parameterless constructor leaves it at its default of false.
		/// </summary>
		protected bool m_blnUseProfileStream;
		
		protected CIniFileAccess m_IniFileAccess;       // INIファイルアクセスクラス
		
		protected string m_strProfileVersion;           // プロファイルバージョン
		protected string m_strExtraVersion;             // エクストラバージョン
		protected string m_strCopyrightYear;            // Copyright
		
		/// <summary>
		/// Set only by the constructors, from the result of f_LoadProfile.
		/// </summary>
		protected bool m_blnIsErr;
		
		/// <summary>
		/// When true, each CProfile is built with m_lcLanguageCode; only the three constructors
		/// that take a language set it.
		/// </summary>
		protected bool m_blnSingleProfileMode;          // シングルプロファイルモード
		
		protected CLanguageCodeTable.LANGUAGE_CODE m_lcLanguageCode; // マルチリンガル用言語コード
		
		public SortedList Profiles {
			get { return m_colProfiles; }
		}
		
		public bool IsError {
			get { return (m_blnIsErr); }
		}
		
		public string ProfileVersion {
			get { return m_strProfileVersion; }
		}
		
		public string ExtraVersion {
			get { return m_strExtraVersion; }
		}
		
		public string CopyrightYear {
			get { return m_strCopyrightYear; }
		}
		
		// コンストラクタ
		// 言語コード指定付き
		// プロファイルファイルストリームで指定
		public CProfileList(StreamReader stream, CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_StreamReader = stream;
			m_blnUseProfileStream = true;
			
			m_blnSingleProfileMode = true;
			
			m_lcLanguageCode = lcLanguage;
			
			// If the load returns false, the list keeps whatever was added before the failure and
			// IsError becomes true.
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// コンストラクタ
		// 言語コード指定付き
		// プロファイルファイル名を指定
		public CProfileList(string strFileName, CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_strSpecifiedProfileName = strFileName;
			m_blnUseSpecifiedProfileName = true;
			
			m_blnUseProfileStream = false;
			
			m_blnSingleProfileMode = true;
			
			m_lcLanguageCode = lcLanguage;
			
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// コンストラクタ
		// 言語コード指定付き
		public CProfileList(CLanguageCodeTable.LANGUAGE_CODE lcLanguage)
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_strSpecifiedProfileName = PROFILE_NAME;
			m_blnUseSpecifiedProfileName = false;
			
			m_blnUseProfileStream = false;
			
			m_blnSingleProfileMode = true;
			
			m_lcLanguageCode = lcLanguage;
			
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// プロファイルファイルストリームで指定
		public CProfileList(StreamReader stream)
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_StreamReader = stream;
			m_blnUseProfileStream = true;
			
			m_blnSingleProfileMode = false;
			
			// Because single-profile mode is off here, this language code reaches only the
			// placeholder profile.
			m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
			
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// プロファイルファイル名を指定
		public CProfileList(string strFileName)
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_strSpecifiedProfileName = strFileName;
			m_blnUseSpecifiedProfileName = true;
			
			m_blnUseProfileStream = false;
			
			m_blnSingleProfileMode = false;
			
			m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
			
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// パラメータ指定無し
		public CProfileList()
		{
			m_colProfiles = new SortedList();         // ソートリストを作成
			
			m_strSpecifiedProfileName = PROFILE_NAME;
			m_blnUseSpecifiedProfileName = false;
			
			m_blnSingleProfileMode = false;
			
			m_lcLanguageCode = CLanguageCodeTable.LANGUAGE_CODE.LC_ENGLISH;
			
			m_blnIsErr = (!f_LoadProfile());
		}
		
		// ファイナライズ時のリソース解放
		private void ReleaseProfiles() {
			if (m_colProfiles is IDisposable)      ((IDisposable)m_colProfiles).Dispose();
		}
		
		/// <summary>
		/// Joins the assembly's directory and the name with a backslash; with the assembly in
		/// C:\App and "a.ini", the result is C:\App\a.ini.
		/// </summary>
		protected string f_GetProfilePath(string filename)
		{
			string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			
			return (strPath + @"\" + filename);
		}
		
		protected string f_GetProfilePath()
		{
			string strProfile = PROFILE_NAME;
			
			string strPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			
			return (strPath + @"\" + strProfile);
		}
		
		// プロファイル読み込み
		[return:MarshalAs(UnmanagedType.U1)]
		protected bool f_LoadProfile()
		{
			string str = null;
			string strTitle = null;
			
			if (!m_blnUseProfileStream)
			{
				// プロファイルファイルパス取得
				if (m_blnUseSpecifiedProfileName)
				{
					string strFileName = m_strSpecifiedProfileName;
					// This builds the same path as f_GetProfilePath(filename), relative to the
					// executing assembly's directory.
					str = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\" + strFileName;
				}
				else
				{
					str = f_GetProfilePath();
				}
			}
			
			// プロファイル・リストを初期化する。
			m_colProfiles.Clear();
			
			// The placeholder is inserted before the source is opened, so even an early failure
			// leaves a profile for lookups to fall back on.
			m_colProfiles.Add(" Dummy", new CProfile(m_lcLanguageCode));
			
			try
			{
				// UnicodeファイルかShift_JISファイルかを判断する。
				if (m_blnUseProfileStream)
				{
					// プロファイルストリームのオープン
					m_IniFileAccess = new CIniFileAccess(m_StreamReader);
				}
				else if (CFileIO.IsUTF16LE(str))
					m_IniFileAccess = new CIniFileAccess(str, "UTF-16");
				else
					m_IniFileAccess = new CIniFileAccess(str, "shift_jis");
			}
			catch (Exception)
			{
				// An open failure returns with only the placeholder in the list and the version
				// fields unset.
				return (false);
			}
			
			// ファイルマジックコードをチェック
			m_IniFileAccess.GetIniString(HEAD_SECTION, "MagicCode", "", ref strTitle);
			// A missing MagicCode key yields the empty default, so it also fails here.
			if (strTitle != FILE_MAGIC_CODE)
				return (false);
			
			// プロファイルバージョンを取得
			m_IniFileAccess.GetIniString(HEAD_SECTION, "ProfileVersion", "---", ref strTitle);
			m_strProfileVersion = strTitle;
			
			// エクストラバージョンをを取得
			m_IniFileAccess.GetIniString(HEAD_SECTION, "ExtraVersion", "", ref strTitle);
			m_strExtraVersion = strTitle;
			
			// "CopyrightYear" 著作権年を取得
			m_IniFileAccess.GetIniString(HEAD_SECTION, "CopyrightYear", "", ref strTitle);
			m_strCopyrightYear = strTitle;
			
			// "Keys" をオープン
			var strKeys = new ArrayList();
			m_IniFileAccess.GetIniKeys(MODELS_SECTION, ref strKeys);
			// An empty or missing Models section counts as a failed load.
			if (strKeys.Count == 0)
				return (false);
			
			// SortedList m_colProfiles の0番目はダミーのプロファイル
			CProfile prfUnknown = (CProfile)m_colProfiles.GetByIndex(0);
			
			// 未対応コードを読み込む
			prfUnknown.f_LoadUnknownProfile(m_IniFileAccess);
			
			// Each key name read from Models is passed to CProfile.f_LoadProfile, and the profiles
			// are added in key order.
			foreach (string strSection in strKeys)
			{
				CProfile prfProfile;
				if (m_blnSingleProfileMode) {
					// シングルプロファイルモード
					prfProfile = new CProfile(m_IniFileAccess, m_lcLanguageCode);
				} else {
					prfProfile = new CProfile(m_IniFileAccess);
				}
				
				// One model that fails to load aborts the loop, but the models registered before
				// it stay in the list.
				if (!(prfProfile.f_LoadProfile(strSection)))
					return (false);
				
				// プロファイルリスト登録
				m_colProfiles.Add(prfProfile.ModelName, prfProfile);
			}
			
			return true;
		}
		
		// モデル名で検索
		[return:MarshalAs(UnmanagedType.U1)]
		public bool f_GetProfile(string strModel, ref CProfile dst)
		{
			// This is a linear scan using string.CompareTo, which also visits the placeholder; a
			// null strModel throws NullReferenceException.
			foreach (CProfile prfTmp in m_colProfiles.Values)
			{
				if (strModel.CompareTo(prfTmp.ModelName) == 0)
				{
					dst = prfTmp;
					return (true);
				}
			}
			
			// On a miss, dst still receives the index 0 profile, so callers get a usable object
			// and can use the return value to tell a real match from the fallback.
			dst = (CProfile)m_colProfiles.GetByIndex(0);
			return (false);
		}
		
		// モデル名で検索
		public string GetMonitorName(string strModel)
		{
			string strMonitorName = null;
			
			foreach (CProfile prfTmp in m_colProfiles.Values)
			{
				if (strModel.CompareTo(prfTmp.ModelName) == 0)
				{
					strMonitorName = prfTmp.MonitorName;
					break;
				}
			}
			
			// Both a missing model and a matching profile with a blank MonitorName fall back to
			// the ModelName of the profile at index 0.
			if (String.IsNullOrEmpty(strMonitorName)) {
				strMonitorName = ((CProfile)m_colProfiles.GetByIndex(0)).ModelName;
			}
			
			return strMonitorName;
		}
		
		// モデルコードで検索
		[return:MarshalAs(UnmanagedType.U1)]
		public bool f_GetProfile(byte bytModel, byte bytType, byte bytYear, byte bytBase, ref CProfile dst)
		{
			foreach (CProfile prfTmp in m_colProfiles.Values)
			{
				if (prfTmp.Model == bytModel &&
				    prfTmp.Type == bytType &&
				    prfTmp.Year == bytYear)  {
					// A profile whose ModelCodeLen is 6 ignores the base byte. For example, a
					// profile with Model 1, Type 2, Year 3 and length 6 matches (1,2,3,any base),
					// while other lengths also need Base to equal bytBase. The first match in key
					// order wins.
					if ((prfTmp.ModelCodeLen == 6) ||
					    (prfTmp.Base == bytBase)) {
						dst = prfTmp;
						return (true);
					}
				}
			}
			
			dst = (CProfile)m_colProfiles.GetByIndex(0);
			return (false);
		}
		
		/// <summary>
		/// Both branches release the profile list in the same way.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				if (m_colProfiles is IDisposable)      ((IDisposable)m_colProfiles).Dispose();
			} else {
				ReleaseProfiles();
			}
		}
		
		public void Dispose()
		{
			Dispose(true);
			// Called after the release so that the garbage collector skips finalization for an
			// object that has already been disposed.
			GC.SuppressFinalize(this);
		}
	}
}
