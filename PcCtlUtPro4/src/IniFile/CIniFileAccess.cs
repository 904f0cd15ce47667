/*
 * Parses INI text into an ordered list of IniData rows, plus a sorted map from each upper-cased
 * section name to the index of that section's first row, and writes the rows back out as text.
 * FileToIni builds both structures on read. _SetIniString handles adds, updates and deletes by key
 * and keeps the start indexes in step with each insert or removal. Deletions are also queued as
 * section/key pairs, so WriteIniFile can replay them on a reread copy of the file on disk before
 * merging the held rows in and saving. Lines that are not key=value pairs are kept as empty-key
 * rows, so comments and blank lines are written back.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections;
using System.Runtime.InteropServices;

namespace IniFile
{
	/// <summary>
	/// iniファイル内の１項目に対応するクラス
	/// </summary>
	
	public class IniData
	{
		#region 変数宣言
		/// <summary>
		/// Holds the section name as it was read or set. Lookups compare it case-insensitively,
		/// while IniToFile compares it exactly.
		/// </summary>
		private string m_Section;
		private string m_Key;
		/// <summary>
		/// When Key is the empty string, this holds the whole raw line (a comment, a blank line or
		/// unparsed text), and IniToFile writes it back unchanged.
		/// </summary>
		private string m_Parameter;
		/// <summary>
		/// When true, IniToFile writes the row as Key="Parameter". LineToKey reports true when it
		/// stripped such quotes on read.
		/// </summary>
		private bool m_blDoubleQuotation;
		#endregion

		#region コンストラクタ
		public IniData(string section, string key, string parameter,
						[MarshalAs(UnmanagedType.U1)] bool blDoubleQuotation)
		{
			m_Section = section;
			m_Key = key;
			m_Parameter = parameter;
			m_blDoubleQuotation = blDoubleQuotation;
		}
		public IniData(string section, string key, string parameter)
		{
			m_Section = section;
			m_Key = key;
			m_Parameter = parameter;
			m_blDoubleQuotation = false;
		}
		#endregion

		#region アクセサ
		public string	Section
		{
			get { return m_Section; }
			set	{ m_Section = value; }
		}
		public string	Key
		{
			get { return m_Key; }
			set	{ m_Key = value; }
		}
		public string	Parameter
		{
			get { return m_Parameter; }
			set	{ m_Parameter = value; }
		}
		public bool blDoubleQuotation
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get { return m_blDoubleQuotation; }
			[param: MarshalAs(UnmanagedType.U1)]
			set	{ m_blDoubleQuotation = value; }
		}
		#endregion
	}

	public partial class CIniFileAccess
	{
		#region 定数
		/// <summary>
		/// iniファイルの文字コード判別用の定数
		/// </summary>
		/// <remarks>Shift_JIS(コード 932)</remarks>
		public const string CODEPAGE_SHIFTJIS = "shift_jis";
		/// <summary>
		/// iniファイルの文字コード判別用の定数
		/// </summary>
		/// <remarks>Unicode リトルエディアン(コード 1200)</remarks>
		public const string CODEPAGE_UTF16 = "UTF-16";
		/// <summary>
		/// iniファイルの文字コード判別用の定数
		/// </summary>
		/// <remarks>既定(Shift_JIS)</remarks>
		public const string CODEPAGE_DEFAULT = CODEPAGE_SHIFTJIS;
		#endregion

		#region 変数宣言
		/// <summary>
		/// Raw text from the last read. WriteIniFile does not update it.
		/// </summary>
		protected string			m_FileData;
		/// <summary>
		/// Text built by the last WriteIniFile; this is what gets saved.
		/// </summary>
		protected string			m_FileDataW;
		/// <summary>
		/// Target of the WriteIniFile overloads that take no path. Only the path constructors and
		/// ReadIniFile(string) set it.
		/// </summary>
		protected string			m_FilePath;
		protected StreamReader		m_StreamReader;
		[MarshalAs(UnmanagedType.U1)]
		protected bool				m_blUseStream;
		[MarshalAs(UnmanagedType.U1)]
		protected bool				m_blReadOnly;
		/// <summary>
		/// Rows in file order, one IniData per line. Section header lines are not stored; IniToFile
		/// regenerates them from the rows.
		/// </summary>
		protected ArrayList			m_IniDataArray;
		/// <summary>
		/// Maps each upper-cased section name to the index of its first row in m_IniDataArray. Any
		/// insert or removal before a start index must shift that index, or lookups begin at the
		/// wrong row.
		/// </summary>
		protected SortedList		m_SectionList;
		/// <summary>
		/// Working copies that WriteIniFile merges into and serialises, so a write does not reorder
		/// or extend the held rows.
		/// </summary>
		protected ArrayList			m_IniDataArrayW;
		protected SortedList		m_SectionListW;
		/// <summary>
		/// Pending string[2] {section, key} pairs. A null key stands for a whole section and a null
		/// section for everything. They are replayed on the reread file at the next synced write.
		/// </summary>
		protected ArrayList			m_DeleteList;
		[MarshalAs(UnmanagedType.U1)]
		protected bool				m_blDeleteListLock;
		protected String			m_CodePageName;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// [コンストラクタ(ストリームデータからのオープン, ストリーム利用(読み込みのみ))
		/// </summary>
		/// <param name="stream">ストリームデータ</param>
		public CIniFileAccess(StreamReader stream)
		{
			m_blUseStream = true;
			m_blReadOnly = true;
			m_CodePageName = CODEPAGE_DEFAULT;
			m_IniDataArray = new ArrayList();
			m_SectionList = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW = new SortedList();
			m_DeleteList = new ArrayList();

			m_StreamReader = stream;
			// The stream is read and closed at once. Its own encoding applies here, not
			// m_CodePageName.
			this._ReadIniFile(stream, false/*blMsg*/, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// [コンストラクタ(ファイル名を指定してファイルをオープン)
		/// </summary>
		/// <param name="strPath">ファイル名をフルパスで指定</param>
		public CIniFileAccess(string strPath, string strCodePage)
		{
			m_blUseStream = false;
			m_blReadOnly = false;
			// The code page must be stored before _ReadIniFile, which decodes the file with it.
			// WriteIniFile uses it as the output encoding too.
			m_CodePageName = strCodePage;
			m_IniDataArray = new ArrayList();
			m_SectionList = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW = new SortedList();
			m_DeleteList = new ArrayList();
			m_FilePath = strPath;
			this._ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		public CIniFileAccess(string strPath)
		{
			m_blUseStream = false;
			m_blReadOnly = false;
			m_CodePageName = CODEPAGE_DEFAULT;
			m_IniDataArray = new ArrayList();
			m_SectionList = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW = new SortedList();
			m_DeleteList = new ArrayList();
			m_FilePath = strPath;
			this._ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// [コンストラクタ(白紙の状態から始める)
		/// </summary>
		public CIniFileAccess()
		{
			// Starts with no rows and no path. A path has to come from WriteIniFile(string) or
			// ReadIniFile(string) before the write overloads without a path have a target.
			m_blUseStream = false;
			m_blReadOnly = false;
			m_CodePageName = CODEPAGE_DEFAULT;
			m_IniDataArray = new ArrayList();
			m_SectionList = new SortedList();
			m_IniDataArrayW = new ArrayList();
			m_SectionListW = new SortedList();
			m_DeleteList = new ArrayList();
		}
		#endregion

		#region インスタンス変数メソッド
		/// <summary>
		/// The pair is recorded even when nothing was found in memory, because the key may still
		/// exist in the file on disk.
		/// </summary>
		protected void _AddDeleteList(string section, string key)
		{
			if (m_blDeleteListLock == false)
			{
				string[] data = new string[2];

				data[0] = section;
				data[1] = key;
				if (m_DeleteList.Contains(data) == false)
				{
					m_DeleteList.Add(data);
				}
			}
		}

		/// <summary>
		/// Replays each queued pair on the given working copy by calling _SetIniString with a null
		/// parameter, then empties the queue. A (null, null) pair clears the whole copy.
		/// </summary>
		protected void _ExecuteDeleteList(ref ArrayList iniDataArray, ref SortedList sectionList)
		{
			m_blDeleteListLock = true;
			foreach(string[] data in m_DeleteList)
			{
				this._SetIniString(data[0], data[1], null, ref iniDataArray, ref sectionList, false);
			}
			m_DeleteList.Clear();
			m_blDeleteListLock = false;
		}


		/// <summary>
		/// [private]ストリームからiniファイルのデータを読み込む。
		/// </summary>
		/// <param name="stream">読み込むファイルのStreamReader。</param>
		/// <param name="blMsg">true:エラー時にメッセージを表示する</param>
		protected void _ReadIniFile(StreamReader stream, [MarshalAs(UnmanagedType.U1)]bool blMsg,
									ref string fileData, ref ArrayList iniDataArray,
									ref SortedList sortedList)
		{
			// The whole stream is read and closed before parsing, so the caller's reader cannot be
			// read again afterwards. A null stream raises IOException.
			if (stream != null)
			{
				try
				{
					fileData = stream.ReadToEnd();
					stream.Close();
					this.FileToIni(ref fileData, ref iniDataArray, ref sortedList);
				}
				catch(Exception e)
				{
					// Failures are only written to debug output and then passed on to the caller.
					Debug.Print("■ INI Read Error   : ");
					Debug.Print("     - Message    : " + e.Message);
					Debug.Print("     - HelpLink   : " + e.HelpLink);
					Debug.Print("     - Source     : " + e.Source);
					Debug.Print("     - TargetSite : " + e.TargetSite.ToString());
					Debug.Print("     - StackTrace : " + e.StackTrace + "\r\n");
					throw e;
				}
				return;
			}
			throw new IOException();
		}
		/// <summary>
		/// [private]ファイル名を指定してファイルを開く。
		/// </summary>
		/// <param name="strPath">ファイル名をフルパスで指定</param>
		/// <param name="blMsg">true:エラー時にメッセージを表示する</param>
		protected void _ReadIniFile(string strPath, [MarshalAs(UnmanagedType.U1)]bool blMsg,
									ref string fileData, ref ArrayList iniDataArray,
									ref SortedList sortedList)
		{
			// A missing file raises IOException. WriteIniFile relies on this to fall back to the
			// held data when the target does not exist yet.
			if (File.Exists(strPath) == true)
			{
				try
				{
					// The reader goes to the stream overload, which closes it after reading.
					StreamReader	streamReader = new StreamReader(strPath, Encoding.GetEncoding(this.m_CodePageName));
					_ReadIniFile(streamReader, blMsg, ref fileData, ref iniDataArray, ref sortedList);
				}
				catch(Exception e)
				{
					Debug.Print("■ INI Read Error   : " + strPath);
					Debug.Print("     - Message    : " + e.Message);
					Debug.Print("     - HelpLink   : " + e.HelpLink);
					Debug.Print("     - Source     : " + e.Source);
					Debug.Print("     - TargetSite : " + e.TargetSite.ToString());
					Debug.Print("     - StackTrace : " + e.StackTrace + "\r\n");
					throw e;
				}
				return;
			}
			throw new IOException();
		}
		/// <summary>
		/// Appends one row without touching any section index; FileToIni registers indexes itself.
		/// </summary>
		protected void _AddIniData(string strSection, string strKey, string strParameter,
									ref ArrayList iniDataArray,
									[MarshalAs(UnmanagedType.U1)]bool blDoubleQuotation)
		{
			iniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
		}
		/// <summary>
		/// A null section clears everything, a null key removes the section's keyed rows, and a
		/// null parameter removes one key. Otherwise the key is updated in place or inserted at the
		/// end of its section. Deletions are also queued through _AddDeleteList.
		/// </summary>
		protected void _SetIniString(string strSection, string strKey, string strParameter,
									ref ArrayList iniDataArray, ref SortedList sectionList,
									[MarshalAs(UnmanagedType.U1)]bool blDoubleQuotation)
		{
			int		i, j, ii, jj, tmpSectionPos, ArrayCount, sectionIndex;
			int		delFollows, sectIndex, sectCount, seek, deleteCount;
			string	upperString;
			bool	blSectionMatch = false;
			IniData iniData;

			if (strSection == null)
			{
				/* セクションがnullのときはすべてをクリア */
				sectionList.Clear();
				iniDataArray.Clear();
				this._AddDeleteList(null, null);
				return;
			}
			/* セクションはアルファベットを大文字に変換してから判定 */
			upperString = strSection.ToUpper();
			// delFollows counts the run of empty-key rows directly before the scan position, so a
			// new key is inserted ahead of trailing comments and blank lines rather than after
			// them.
			delFollows = 0;
			ArrayCount = iniDataArray.Count;
			sectionIndex = sectionList.IndexOfKey(upperString);
			// An unknown section with a value is appended at the end of the array and its start
			// index is registered. Anything else for that section is only queued as a deletion,
			// since it may exist in the file on disk.
			if (sectionIndex == -1)
			{
				/* セクションがリストに無い */
				if(strKey != null && strParameter != null)
				{
					iniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
					sectionList.Add(strSection.ToUpper(), (iniDataArray.Count - 1));
				}
				else
				{
					_AddDeleteList(strSection, strKey);
				}
				return;
			}
			// Index of the section's first row; the section's rows follow contiguously from here.
			tmpSectionPos = (int)sectionList.GetByIndex(sectionIndex);

			/* キーがnullのときは、同じセクションを持つ行すべて消去 */
			if (strKey == null)
			{
				// Keyed rows are removed in place without advancing i, while empty-key rows are
				// stepped over and stay. The section's index entry is removed below, so lookups no
				// longer reach those remaining rows.
				deleteCount = 0;
				if (iniDataArray.Count > tmpSectionPos)
				{
					for(i = tmpSectionPos; iniDataArray.Count > i; )
					{
						iniData = (IniData)iniDataArray[i];
						if (string.Compare(iniData.Section, strSection, true) != 0)
						{
							break;
						}
						else
						{
							if (iniData.Key != "")
							{
								iniDataArray.RemoveAt(i);
								deleteCount ++;
							}
							else
							{
								i++;
							}
						}
					}
				}
				// Each section that starts after this one moves up by the number of removed rows.
				// Example: with starts A=0 and B=4, removing two keys of A gives B=2.
				sectCount = sectionList.Count;
				for(sectIndex = 0; sectCount > sectIndex; sectIndex++)
				{
					seek = (int)sectionList.GetByIndex(sectIndex);
					if (seek > tmpSectionPos)
					{
						sectionList.SetByIndex(sectIndex, seek - deleteCount);
					}
				}
				sectionList.RemoveAt(sectionIndex);
				_AddDeleteList(strSection, strKey);
				return;
			}

			/* KeyをiniDataArrayから検索する */
			i = tmpSectionPos;
			/* セクション先頭行からデータ終端まで scan */
			while(i < ArrayCount)
			{
				// Empty-key rows are skipped without checking their section. The scan can
				// therefore run over comments at the head of the next section and stop only at
				// that section's first keyed row.
				iniData = (IniData)iniDataArray[i];

				/* キー文字列が一致したらマッチングさせる */
				if ((string.Compare(iniData.Key, strKey, true) == 0) && (string.Compare(strSection, iniData.Section, true) == 0))
				{
					if (strParameter == null)
					{
						/* 該当要素を削除 */
						iniDataArray.RemoveAt(i);
						// Only later sections shift. If the removed row was the section's only
						// row, the following section now begins at tmpSectionPos, the same index
						// as this one; the insert case below allows for that.
						sectCount = sectionList.Count;
						for(sectIndex = 0; sectCount > sectIndex; sectIndex++)
						{
							seek = (int)sectionList.GetByIndex(sectIndex);
							if (seek > tmpSectionPos)
							{
								sectionList.SetByIndex(sectIndex, seek - 1);
							}
						}
						_AddDeleteList(strSection, strKey);
					}
					else
					{
						// An existing key keeps its position and spelling; only the value and the
						// quote flag change.
						iniData.Parameter = strParameter;
						iniData.blDoubleQuotation = blDoubleQuotation;
					}
					blSectionMatch = true;
					break;
				}
				/* 空行はスキップ */
				else if (iniData.Key == "")
				{
					delFollows++;
				}
				else
				{
					/* セクションが異なるならキーは存在しなかったことになる */
					if (string.Compare(strSection, iniData.Section, true) != 0)
					{
						break;
					}
					else
					{
						/* 空行でなくセクション内ならば先頭から数える */
						delFollows = 0;
					}
				}
				/* セクション先頭からarray終端まで check */
				i++;
			}
			/* 一致するキーがない場合は、セクション末尾にkey/data入れる */
			if ((i < ArrayCount) && (blSectionMatch == false))
			{
				// Example: rows A:k1, A:"", B:"", B:k2 with A at 0 and B at 2. Setting A:k3 stops
				// at i=3 with delFollows=2, so the row goes in at index 1, after k1 and before the
				// raw rows, and B's start moves to 3.
				if (strParameter == null)
				{
					_AddDeleteList(strSection, strKey);
				}
				else
				{
					// The insert sits inside this section, so sections starting after it shift by
					// one, and so does another section starting at the same row when this one holds no rows.
					iniDataArray.Insert(i - delFollows, new IniData(strSection, strKey, strParameter, blDoubleQuotation));
					sectCount = sectionList.Count;
					for(sectIndex = 0; sectCount > sectIndex; sectIndex++)
					{
						seek = (int)sectionList.GetByIndex(sectIndex);
						if ((seek > tmpSectionPos) || ((seek == tmpSectionPos) && (seek == i - delFollows) && (sectIndex != sectionIndex)))
						{
							sectionList.SetByIndex(sectIndex, seek + 1);
						}
					}
				}
				return;
			}
			/* key/data が見つからずデータ終端に達した場合はデータ終端に追加*/
			if (i == ArrayCount)
			{
				// No keyed row of another section follows this one. The new row still goes before
				// any trailing empty-key rows, and only sections starting above tmpSectionPos are
				// shifted.
				if (strParameter == null)
				{
					_AddDeleteList(strSection, strKey);
				}
				else
				{
					iniDataArray.Insert(i - delFollows, new IniData(strSection, strKey, strParameter, blDoubleQuotation));
					jj = sectionList.Count;
					for(j = 0; jj > j; j++)
					{
						ii = (int)sectionList.GetByIndex(j);
						if (ii > tmpSectionPos)
						{
							sectionList.SetByIndex(j, ii + 1);
						}
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds the rows and the section map from text. Lines are split on the first line-break
		/// style found, so in text with mixed endings the other break characters stay inside lines.
		/// A section gets its index entry at its first line after the header, so a header with
		/// nothing under it leaves no row and is gone after the next write. Lines before the first
		/// header are kept under section "".
		/// </summary>
		protected void FileToIni(ref string fileData, ref ArrayList iniDataArray,
							ref SortedList sectionList)
		{
			string		iniLine, tmpSection, lineSection;
			int			seek, lenTmp;
			string		feedCode, tmpKey, tmpParameter;
			bool		lastIsChain = false;
			bool		sectCheck;
			bool		blKeyProceed;

			/* scan position 初期化 */
			seek = 0;
			/* 改行文字取得 */
			feedCode = GetFeedCode(fileData);
			/* 一時変数の中身を一応クリアする */
			tmpKey = tmpParameter = tmpSection = "";
			/* 改行文字なしとか、ありえないことを仮定する */
			if (feedCode == "")
			{
				// Text with no line break is read as a single line.
				feedCode = "\r\n";
			}
			/* 元データのクリア */
			iniDataArray.Clear();
			sectionList.Clear();
			sectCheck = true;
			blKeyProceed = false;
			if (fileData.Length > 0)
			{
				do
				{
					/* 行の切り出し */
					lenTmp = fileData.IndexOf(feedCode, seek) - seek;
					if (lenTmp < 0)
					{
						lenTmp = fileData.Length - seek;
					}
					iniLine = fileData.Substring(seek, lenTmp);
					/* 切り出した行に含まれるセクション取り出し */
					lineSection = this.LineToSection(iniLine);
					if (lineSection != "")
					{
						// A repeated section name, compared case-insensitively, does not start a
						// new section. Its header line and each following line, up to a header
						// naming a new section, are stored as empty-key rows under the current
						// section. They are written back verbatim but are never looked up.
						if (sectionList.ContainsKey(lineSection.ToUpper()) == true)
						{
							/* 重複したセクションなので、以降の行はそのまま格納する */
							blKeyProceed = true;
							this._AddIniData(tmpSection, "", iniLine, ref iniDataArray, lastIsChain);
						}
						else
						{
							tmpSection = lineSection;
							sectCheck = true;
							blKeyProceed = false;
						}
					}
					else
					{
						/* 切り出した行に含まれるパラメータ取り出し */
						lastIsChain = this.LineToKey(iniLine, ref tmpKey, ref tmpParameter);
						// Lines without a usable key=value pair, such as comments, blank lines and
						// "[]", become empty-key rows holding the whole line. The quote flag
						// passed for them has no effect, since IniToFile never quotes empty-key
						// rows.
						if ((tmpKey != "") && (blKeyProceed == false))
						{
							/* iniDataにキーとパラメータを格納 */
							this._AddIniData(tmpSection, tmpKey, tmpParameter, ref iniDataArray, lastIsChain);
						}
						else
						{
							/* パルサエラーなのでパラメータにiniLineを突っ込んでおく */
							this._AddIniData(tmpSection, "", iniLine, ref iniDataArray, lastIsChain);
						}
						if (sectCheck == true)
						{
							sectionList.Add(tmpSection.ToUpper(), (iniDataArray.Count - 1));
							sectCheck = false;
						}
					}
					/* 読み出し位置調整 */
					seek = seek + feedCode.Length + lenTmp;
				}
				while (fileData.Length > seek);
			}
		}
		/// <summary>
		/// 最初の改行文字("\r\n", "\n", "\r")を返す。改行が無い場合は""。
		/// </summary>
		protected string GetFeedCode(string fileData)
		{
			// Example: "a\r\nb\nc" gives "\r\n", while "a\nb\r\nc" gives "\n".
			int i = fileData.IndexOfAny(new char[] { '\r', '\n' });
			if (i == -1)
			{
				return "";
			}
			if (fileData[i] == '\r' && i + 1 < fileData.Length && fileData[i + 1] == '\n')
			{
				return "\r\n";
			}
			return fileData.Substring(i, 1);
		}
		/// <summary>
		/// A line is a header only when '[' is its very first character. The name is the trimmed
		/// text up to the first ']', or to the end if there is none. Example: "[ Net ];x" gives
		/// "Net", and "[]" gives "", which callers treat as not a header.
		/// </summary>
		protected string LineToSection(string strLine)
		{
			int		i;
			string	strSection = "";

			if (strLine.Length == 0)
			{
				return strSection;
			}
			if (strLine.Substring(0,1) == "[")
			{
				i = strLine.IndexOf("]");
				if (i == -1)
				{
					/* 条件不正 */
					i = strLine.Length;
				}
				strSection = strLine.Substring(1, i - 1);
				strSection = strSection.Trim();
			}
			return strSection;
		}
		/// <summary>
		/// Splits at the first '=' unless a ';' comes before it, which marks a comment line. Both
		/// sides are trimmed, and a ';' after the '=' stays in the value. Example: Name = "a b"
		/// gives key Name, value a b and true; ";k=v" gives two empty strings and false. A line
		/// like "=v" also yields an empty key, so it becomes a raw row.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool LineToKey(string strLine, ref string strKey, ref string strParameter)
		{
			int		i, ii;
			string	tmpString;
			bool	LastIsChain = false;

			/* コメントか調べるため、「；」の位置を調べる。 */
			ii = strLine.IndexOf(";");
			/* キー行ではないのか調べるため、「＝」の位置を調べる。 */
			i = strLine.IndexOf("=");
			if (i != -1)
			{
				if ((ii == -1) || (ii > i))
				{
					strKey = strLine.Substring(0, i);
					strParameter = strLine.Substring(i + 1);
					strKey = strKey.Trim();
					tmpString = strParameter.Trim();
					strParameter = tmpString;
					// A lone quote character is not unwrapped. A value of exactly two quotes
					// becomes the empty string.
					if(tmpString.Length >= 2)
					{
						/* 最初のキャラクタが「"」で、最後のキャラクタも「"」か？ */
						if ((strParameter.Substring(0,1) == "\"") &&
							(strParameter.Substring(strParameter.Length - 1,1) == "\""))
						{
							/* true条件時動作 */
							strParameter = strParameter.Substring(1, strParameter.Length - 2);
							LastIsChain = true;
						}
					}
					return LastIsChain;
				}
			}
			strKey = "";
			strParameter = "";
			return LastIsChain;
		}
		/// <summary>
		/// [private]iniファイルのkey/dataを追加する。
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="strParameter">iniファイルのパラメータ</param>
		/// <param name="blDoubleQuotation">ダブルクォーテーションでラップを行うか否か</param>
		protected void AddIniData(string strSection, string strKey, string strParameter,
									[MarshalAs(UnmanagedType.U1)]bool blDoubleQuotation)
		{
			// Appends to the end of the held rows without updating m_SectionList. Lookups scan
			// from a section's start and stop at the first row of another section, so this row is
			// found only if it directly follows its own section's rows.
			m_IniDataArray.Add(new IniData(strSection, strKey, strParameter, blDoubleQuotation));
		}
		/// <summary>
		/// Always writes \r\n breaks, whatever the input used. Rows in section "" that come before
		/// any named section get no header, because tmpSection starts as "".
		/// </summary>
		protected void IniToFile(ref string fileData, ref ArrayList iniDataArray)
		{
			int			i, IniDataCount;
			IniData		iniData;
			StringBuilder tmpData;
			string		tmpSection;

			IniDataCount = iniDataArray.Count;
			tmpSection = "";
			tmpData = new StringBuilder();
			for(i = 0; i < IniDataCount; i++)
			{
				iniData = (IniData)iniDataArray[i];
				// A header is written whenever the section name differs from the previous
				// row. The comparison is case-sensitive, so the same section spelled in
				// another case gets a second header.
				if (tmpSection != iniData.Section)
				{
					tmpSection = iniData.Section;
					tmpData.Append("[" + tmpSection + "]" + "\r\n");
				}
				// Rows with an empty key are written as raw text, with no quoting.
				if (iniData.Key == "")
				{
					tmpData.Append(iniData.Parameter + "\r\n");
				}
				else
				{
					if (iniData.blDoubleQuotation == true)
					{
						tmpData.Append(iniData.Key + "=" +
										"\"" + iniData.Parameter +
										"\"" + "\r\n");
					}
					else
					{
						tmpData.Append(iniData.Key + "=" + iniData.Parameter + "\r\n");
					}
				}
			}
			fileData = tmpData.ToString();
		}
		#endregion

		#region 外部公開インスタンスメソッド
		/// <summary>
		/// ファイルをStreamReaderオープンしてiniファイルのデータを読み込む
		/// </summary>
		/// <param name="stream">読み込むファイルのStreamReader。</param>
		/// <param name="blMsg">true:エラー時にメッセージを表示する</param>
		public void ReadIniFile(StreamReader stream, [MarshalAs(UnmanagedType.U1)]bool blMsg)
		{
			// Reading again replaces the held rows and the section map but leaves the delete list
			// queued.
			m_StreamReader = stream;
			this._ReadIniFile(stream, blMsg, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// ファイルをStreamReaderオープンしてiniファイルのデータを読み込む
		/// </summary>
		/// <param name="stream">読み込むファイルのStreamReader。</param>
		public void ReadIniFile(StreamReader stream)
		{
			m_StreamReader = stream;
			this._ReadIniFile(stream, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// ファイルを開いてiniファイルのデータを読み込む
		/// </summary>
		/// <param name="strPath">オープンするファイル名。</param>
		/// <param name="blMsg">true:エラー時にメッセージを表示する</param>
		public void ReadIniFile(string strPath, [MarshalAs(UnmanagedType.U1)]bool blMsg)
		{
			// The path is stored before reading, so it is kept even when the read throws.
			m_FilePath = strPath;
			this._ReadIniFile(strPath, blMsg, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// ファイルを開いてiniファイルのデータを読み込む
		/// </summary>
		/// <param name="strPath">オープンするファイル名。</param>
		public void ReadIniFile(string strPath)
		{
			m_FilePath = strPath;
			this._ReadIniFile(strPath, false, ref m_FileData, ref m_IniDataArray, ref m_SectionList);
		}
		/// <summary>
		/// 保持しているiniファイルのデータをint値として返す。
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="intDefault">iniファイルにキーが存在しない場合に返す値</param>
		/// <returns>戻り値はint型で返す。１０進数に変換できない場合は、intDefaultの値を返す</returns>
		public int GetIniInt(string strSection, string strKey, int intDefault)
		{
			int intReturn;
			string strReturn = null;
			
			// GetIniString gets a null default so that a missing key can be told apart from a
			// stored value. Int32.Parse accepts surrounding whitespace and a sign but not hex. So
			// " -12 " gives -12, while "0x10" or an out-of-range number falls back to intDefault.
			intReturn = intDefault;
			this.GetIniString(strSection, strKey, null, ref strReturn);
			if (strReturn != null)
			{
				try
				{
					intReturn = Int32.Parse(strReturn);
				}
				catch(Exception)
				{
				}
			}
			return intReturn;
		}
		/// <summary>
		/// 保持しているiniファイルのデータをstring値として返す。
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="strDefault">iniファイルにキーが存在しない場合に返す値</param>
		/// <param name="strParameter">保持しているiniファイルの要素</param>
		public void GetIniString(string strSection, string strKey, string strDefault, ref string strParameter)
		{
			int i;
			int sectCount, sectPos;
			IniData iniData;

			// The scan starts at the section's first row and stops at the first row of another
			// section; keys match case-insensitively. Passing "" as the key matches the section's
			// first empty-key row and returns its raw line.
			strParameter = strDefault;
			i = m_SectionList.IndexOfKey(strSection.ToUpper());
			if (i != -1)
			{
				sectPos = (int)m_SectionList.GetByIndex(i);
				sectCount = m_IniDataArray.Count;
				for(i = sectPos; i < sectCount ; i++)
				{
					iniData = (IniData)m_IniDataArray[i];
					if (String.Compare(iniData.Section, strSection, true) != 0)
					{
						/* セクションが違ったのでキーを発見できなかった */
						break;
					}
					/* キー文字列が一致したらマッチとする */
					if (String.Compare(iniData.Key, strKey, true) == 0)
					{
						strParameter = iniData.Parameter;
						break;
					}
				}
			}
		}
		/// <summary>
		/// 掲示セクションのパラメータ一覧を返す
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="iniData">IniDataのArrayList</param>
		public void GetIniSectionParameters(string strSection, ref ArrayList iniData)
		{
			int i;
			int sectCount, sectPos;
			IniData iniDataWk;

			// The output list is cleared only when the section exists, so for an unknown section
			// the caller's list is left as it was. The rows added are the held IniData objects
			// themselves, empty-key rows included, so changing them changes the held data.
			i = m_SectionList.IndexOfKey(strSection.ToUpper());
			if (i != -1)
			{
				sectPos = (int)m_SectionList.GetByIndex(i);
				sectCount = m_IniDataArray.Count;
				iniData.Clear();
				for(i = sectPos; i < sectCount ; i++)
				{
					iniDataWk = (IniData)m_IniDataArray[i];
					if (String.Compare(iniDataWk.Section, strSection, true) != 0)
					{
						/* セクションが違ったのでキーを発見できなかった */
						break;
					}
					iniData.Add(iniDataWk);
				}
			}
		}
		/// <summary>
		/// iniファイルのセクションを取得する
		/// </summary>
		/// <param name="strSections">セクション名のIArrayList</param>
		public void GetIniSections(ref ArrayList strSections)
		{
			string strTemp;
			ArrayList iniData = new ArrayList();

			strSections.Clear();
			if (m_SectionList.Count == 0)
			{
				return;
			}
			// The map keys are upper-cased, so each section's first row is fetched to return the
			// name as spelled there. Names come in the map's sorted order, not in file order.
			foreach (String str in m_SectionList.Keys)
			{
				strTemp = str;
				this.GetIniSectionParameters(strTemp, ref iniData);
				if (iniData.Count!= 0)
				{
					strSections.Add(((IniData)iniData[0]).Section);
				}
			}
		}
		/// <summary>
		/// iniファイルのセクション内のキーを取得する
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strSections">キー名のIArrayList</param>
		public void GetIniKeys(string strSection, ref ArrayList strSections)
		{
			int i;
			int sectCount, sectPos;
			IniData iniData;

			strSections.Clear();
			i = m_SectionList.IndexOfKey(strSection.ToUpper());
			if (i != -1)
			{
				sectPos = (int)m_SectionList.GetByIndex(i);
				sectCount = m_IniDataArray.Count;
				for(i = sectPos; i < sectCount ; i++)
				{
					iniData = (IniData)m_IniDataArray[i];
					if (String.Compare(iniData.Section, strSection, true) != 0)
					{
						/* セクションが違ったのでキーを発見できなかった */
						break;
					}
					// Empty-key rows and keys made only of whitespace are left out.
					if(iniData.Key.Trim() != "")
					{
					strSections.Add(iniData.Key);
					}
				}
			}
		}
		/// <summary>
		/// iniファイルのリストにint値を格納する
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="intParameter">iniファイルの要素</param>
		/// <remarks>要素が存在する場合は値を更新し、存在しない場合はセクションの末尾に追加する</remarks>
		public void SetIniInt(string strSection, string strKey, int intParameter)
		{
			string strTemp;
			int    intTemp = intParameter;

			// Goes through the same path as strings, unquoted: an existing value is replaced,
			// otherwise the key is inserted at the end of its section.
			strTemp = Convert.ToString(intTemp);
			this._SetIniString(strSection, strKey, strTemp, ref m_IniDataArray, ref m_SectionList, false);
		}
		/// <summary>
		/// iniファイルのリストにstring値を格納する
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="strParameter">iniファイルの要素</param>
		/// <param name="blDoubleQuotation">ダブルクォーテーションでくくるか</param>
		public void SetIniString(string strSection, string strKey, string strParameter,
									[MarshalAs(UnmanagedType.U1)]bool blDoubleQuotation)
		{
			// A null parameter deletes the key, a null key deletes the section, and a null section
			// clears everything. Each of these also queues the deletion for the next synced write.
			this._SetIniString(strSection, strKey, strParameter, ref m_IniDataArray, ref m_SectionList, blDoubleQuotation);
		}
		/// <summary>
		/// iniファイルのリストにstring値を格納する
		/// </summary>
		/// <param name="strSection">iniファイルのセクション</param>
		/// <param name="strKey">iniファイルのキー</param>
		/// <param name="strParameter">iniファイルの要素</param>
		public void SetIniString(string strSection, string strKey, string strParameter)
		{
			this._SetIniString(strSection, strKey, strParameter, ref m_IniDataArray, ref m_SectionList, false);
		}
		/// <summary>
		/// iniファイルのファイルに文字列として書き込む
		/// </summary>
		/// <param name="strPath">書き込むファイル名。</param>
		/// <param name="blMsg">true:エラー時にメッセージを出力する。</param>
		/// <param name="blnNoSync">true:オンメモリのデータと同期しない。</param>
		public void WriteIniFile(string strPath, [MarshalAs(UnmanagedType.U1)]bool blMsg,
									[MarshalAs(UnmanagedType.U1)]bool blnNoSync)
		{
			int i;
			int intCount;
			IniData iniData;
			StreamWriter streamWriter;

			/* とりあえずログファイル上のすべての行がアップデート操作されるのを前提とする */
			/* ファイルを開く */
			if (blnNoSync == false)
			{
				// Sync mode rereads the target into the working copy, so entries on disk that are
				// not held in memory are kept. It then applies the queued deletions and lays each
				// held keyed row over the copy. No-sync mode skips the reread and leaves the
				// delete list queued.
				try
				{
					this._ReadIniFile(strPath, blMsg, ref m_FileDataW, ref m_IniDataArrayW, ref m_SectionListW);
				}
				catch (Exception)
				{
					// The file could not be read, so the copy starts from the data held in memory.
					m_IniDataArrayW = new ArrayList(m_IniDataArray);
					// These copies are shallow: both lists hold the same IniData objects as the
					// held data.
					m_SectionListW = new SortedList(m_SectionList);
				}
				// Deletions must come before the held rows are laid over. Otherwise a key deleted
				// and then set again in memory would be removed from the output.
				this._ExecuteDeleteList(ref m_IniDataArrayW, ref m_SectionListW);
			}
			intCount = m_IniDataArray.Count;
			for(i = 0; i < intCount; i ++)
			{
				iniData = (IniData)m_IniDataArray[i];
				// In sync mode raw rows (key "") are already in the copy, and an empty key would
				// match the first raw row of the section, so they are skipped.
				if ((blnNoSync == false) && (iniData.Key == "")) continue;
				// Each held row updates its key in the copy in place, or is inserted at the end of
				// its section there. The file's order is kept and new keys follow existing ones.
				this._SetIniString(iniData.Section, iniData.Key, iniData.Parameter, ref m_IniDataArrayW, ref m_SectionListW, iniData.blDoubleQuotation);
			}
			/* 操作結果のリストをファイルとしてメモリ上に構築 */
			this.IniToFile(ref m_FileDataW, ref m_IniDataArrayW);
			try
			{
			// GetDirectoryName returns "" for a bare file name and null for a root path; neither needs a folder made.
			string strDirectory = Path.GetDirectoryName(strPath);
			if (!string.IsNullOrEmpty(strDirectory) && !Directory.Exists(strDirectory))
			{
				Directory.CreateDirectory(strDirectory);
			}
			/* メモリ上に構築したファイルを出力 */
			streamWriter = new StreamWriter(strPath, false, Encoding.GetEncoding(this.m_CodePageName));
			streamWriter.Write(m_FileDataW);
			streamWriter.Close();
			}
			catch(Exception e)
			{
				Debug.Print("■ INI Write Error   : " + strPath);
				Debug.Print("     - Message    : " + e.Message);
				Debug.Print("     - HelpLink   : " + e.HelpLink);
				Debug.Print("     - Source     : " + e.Source);
				Debug.Print("     - TargetSite : " + e.TargetSite.ToString());
				Debug.Print("     - StackTrace : " + e.StackTrace + "\r\n");
				throw e;
			}
		}
		public void WriteIniFile(string strPath, [MarshalAs(UnmanagedType.U1)]bool blnNoSync)
		{
			this.WriteIniFile(strPath, false, blnNoSync);
		}
		/// <summary>
		/// iniファイルのファイルに文字列として書き込む
		/// </summary>
		/// <param name="strPath">書き込むファイル名。</param>
		/// <exception cref="System.IO.IOException">
		///	ファイルを開いていない。<br/>
		/// </exception>
		public void WriteIniFile(string strPath)
		{
			this.WriteIniFile(strPath, false, false);
		}
		/// <summary>
		/// iniファイルのファイルに文字列として書き込む
		/// </summary>
		public void WriteIniFile([MarshalAs(UnmanagedType.U1)]bool blnNoSync)
		{
			// m_FilePath is null after the stream or blank constructors unless ReadIniFile(string)
			// was called. In that case the write throws, and the failure is reported like any
			// other write error.
			this.WriteIniFile(m_FilePath, false, blnNoSync);
		}
		/// <summary>
		/// iniファイルのファイルに文字列として書き込む
		/// </summary>
		/// <exception cref="System.IO.IOException">
		///	ファイルを開いていない。<br/>
		/// </exception>
		public void WriteIniFile()
		{
			this.WriteIniFile(m_FilePath, false, false);
		}
		#endregion

		#region アクセサ
		/// <summary>
		/// [FileData]
		/// </summary>
		public string	FileData
		{
			// Reflects the last read only; writes build m_FileDataW instead.
			get { return m_FileData; }
			private set	{ m_FileData = value; }
		}
		/// <summary>
		/// [FilePath]
		/// </summary>
		public string	FilePath
		{
			get { return m_FilePath; }
			private set	{ m_FilePath = value; }
		}
		/// <summary>
		/// [IniDataArray]
		/// </summary>
		public ArrayList	IniDataArray
		{
			// Returns the live list, so changes made through it bypass the section map and the
			// delete list.
			get { return m_IniDataArray; }
		}
		/// <summary>
		/// [SectionList]
		/// </summary>
		public SortedList	SectionList
		{
			// Returns the live map, so altering it changes where lookups start.
			get { return m_SectionList; }
		}
		#endregion
	}
}
