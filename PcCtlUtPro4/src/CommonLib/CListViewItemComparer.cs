/*
 * Orders ListView rows for a WinForms sort by comparing the text of one sub-item column as a
 * string, integer, date, IP address or Celsius temperature, or by the row's image index. The
 * caller sets Column, Order and any per-column arrays before sorting, and Compare reads those
 * fields on every call. In the typed modes a parse failure falls back to a culture-sensitive
 * string comparison of the same two texts. The sign is then flipped for descending order. Each
 * constructor creates a resource accessor that supplies the Celsius unit text, and Dispose or the
 * finalizer releases it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CommonLib;

namespace CommonLib {
/// <summary>
/// ListViewItem のソートに使用するクラス
/// </summary>
    internal class CListViewItemComparer : IComparer, IDisposable {
        /// <summary>
        /// ソート対象とする列番号
        /// </summary>
        private int _column;
        /// <summary>
        /// 並べ替え方法
        /// </summary>
        private System.Windows.Forms.SortOrder _order;
        /// <summary>
        /// ソートのモード
        /// </summary>
        private ComparerMode _mode;

        /// <summary>
        /// Selects how Compare reads a column; every mode except String and ImageIndex falls back
        /// to a string comparison when parsing throws.
        /// </summary>
        public enum ComparerMode {
			String, Integer, DateTime, DateTime2, ImageIndex, IPAddress, Temperature
		}
        /// <summary>
        /// Optional per-column modes indexed by column number; when the array is long enough its
        /// entry overwrites _mode inside Compare, so Mode afterwards reports the mode of the last
        /// column sorted.
        /// </summary>
        private ComparerMode[] _columnModes;
        /// <summary>
        /// Parallel arrays indexed by column giving the exact format and culture name used by
        /// DateTime2; if either is null or too short the lookup throws inside the try, and that
        /// pair is compared as strings.
        /// </summary>
        private string[] _columnDateTime2Format;
        private string[] _columnDateTime2Culture;

        /// <summary>
        /// Used only by CompareTemperature to look up the Celsius unit string.
        /// </summary>
        private CResourceAccess m_Resources;
        #region Properties
        /// <summary>
        /// ソート対象とする列番号
        /// </summary>
            public int Column {
                set {
                    // Assigning the column already sorted on flips Ascending and Descending, so a
                    // second click on the same header reverses the order; a new column keeps the
                    // current order, and None stays None.
                    if (_column == value) {
                        switch (_order) {     // 逆順操作
                            case System.Windows.Forms.SortOrder.Ascending:
                                _order = System.Windows.Forms.SortOrder.Descending;
                                break;
                            case System.Windows.Forms.SortOrder.Descending:
                                _order = System.Windows.Forms.SortOrder.Ascending;
                                break;
                            default:
                                break;
                        }
                    }
                    _column = value;
                }
                get { return _column; }
            }

            /// <summary>
            /// ソート方法
            /// </summary>
            public System.Windows.Forms.SortOrder Order {
                set { _order = value; }
                get { return _order; }
            }

            /// <summary>
            /// ソートモード
            /// </summary>
            public ComparerMode Mode {
                set { _mode = value; }
                get { return _mode; }
            }

            /// <summary>
            /// カラムごとのソートモード
            /// </summary>
            public ComparerMode[] ColumnModes {
                set { _columnModes = value; }
            }

            /// <summary>
            /// カラムごとのソート（DateTime2）フォーマット文字列
            /// </summary>
            public string[] ColumnDateTime2Format {
                set { _columnDateTime2Format = value; }
            }

            /// <summary>
            /// カラムごとのソート（DateTime2）カルチャー文字列
            /// </summary>
            public string[] ColumnDateTime2Culture {
                set { _columnDateTime2Culture = value; }
            }
        #endregion
        #region Constructors
            /// <summary>
            /// 初期値コンストラクタ
            /// </summary>
            public CListViewItemComparer() {
                // Index 0 is SubItems[0], which in a ListView holds the item's own text.
                _column = 0;                                        // 初期値はColumn-1とする（コンストラクタは）
                _order = System.Windows.Forms.SortOrder.Ascending;  // 初期ソート順は昇順
                _mode = ComparerMode.String;
                m_Resources = new CResourceAccess("PJDataRes", "PJData");
            }

            /// <summary>
            /// パラメータつきコンストラクタ
            /// </summary>
            public CListViewItemComparer(int column, System.Windows.Forms.SortOrder order, ComparerMode mode) {
                // Values are taken as given; Compare indexes SubItems with column, so it must be
                // less than every item's sub-item count.
                _column = column;
                _order = order;
                _mode = mode;
                m_Resources = new CResourceAccess("PJDataRes", "PJData");
            }
            ~CListViewItemComparer() {
                DestroyResources();
            }

            /// <summary>
            /// Releases the accessor only when its runtime type implements IDisposable; otherwise
            /// nothing is released.
            /// </summary>
            private void DestroyResources() {
                CResourceAccess resources = this.m_Resources;
                IDisposable disposable = resources as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }

            private void ReleaseResources() {
                CResourceAccess resources = this.m_Resources;
                IDisposable disposable = resources as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        #endregion
        #region Comparer Methods
            /// <summary>
            /// 比較メソッド
            /// </summary>
            public virtual int Compare(object x, object y) {
                int returnVal = 0;
                // Both arguments must be ListViewItem, or the cast throws before any comparison.
                ListViewItem lvix = (ListViewItem)x;
                ListViewItem lviy = (ListViewItem)y;

                // カラムごとのソートモード設定があれば変更する
                if (_columnModes != null) {
                    // A ColumnModes array shorter than the column leaves the previous _mode in
                    // place.
                    if (_columnModes.Length > _column) {
                        _mode = _columnModes[_column];
                    }
                }

                switch (_mode) {
                    case ComparerMode.String:
                        returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        break;
                    case ComparerMode.Integer:
                        try {
                            // Example: "12" and "3" give 12 - 3 = 9, so 3 sorts first, where
                            // string order would put "12" first; a non-integer text makes
                            // int.Parse throw and the catch compares strings.
                            returnVal = int.Parse(lvix.SubItems[_column].Text) -
                                        int.Parse(lviy.SubItems[_column].Text);
                        }
                        catch (Exception) {
                            returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        break;
                    case ComparerMode.DateTime:
                        try {
                            // DateTime.Parse uses the current culture; a failure on either text
                            // leads to the same string fallback.
                            DateTime dtY = DateTime.Parse(lviy.SubItems[_column].Text);
                            returnVal = DateTime.Parse(lvix.SubItems[_column].Text).CompareTo(dtY);
                        }
                        catch (Exception) {
                            returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        break;
                    case ComparerMode.DateTime2:
                        try {
                            // The true argument lets the culture use the user's overridden
                            // settings; both texts must match the column's format exactly or
                            // ParseExact throws.
                            IFormatProvider culture = new System.Globalization.CultureInfo(_columnDateTime2Culture[_column], true);
                            DateTime dtY = DateTime.ParseExact(lviy.SubItems[_column].Text,
                                                                    _columnDateTime2Format[_column],
                                                                    culture);
                            returnVal = DateTime.ParseExact(lvix.SubItems[_column].Text,
                                                                    _columnDateTime2Format[_column],
                                                                    culture).CompareTo(dtY);
                        }
                        catch (Exception) {
                            returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        break;
                    case ComparerMode.ImageIndex:
                        // Ignores _column and the sub-item text and compares the whole row's
                        // ImageIndex, so rows with the same icon compare equal.
                        returnVal = lvix.ImageIndex - lviy.ImageIndex;
                        break;
                    case ComparerMode.IPAddress:
                        try {
                            returnVal = CompareIP(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        catch (Exception) {
                            returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        break;
                    case ComparerMode.Temperature:
                        try {
                            returnVal = CompareTemperature(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        catch (Exception) {
                            returnVal = string.Compare(lvix.SubItems[_column].Text, lviy.SubItems[_column].Text);
                        }
                        break;
                }
                // Applied after the mode comparison so that every mode shares one direction rule;
                // None reports all rows as equal.
                switch (_order) {
                    case System.Windows.Forms.SortOrder.Descending:
                        returnVal *= -1;
                        break;
                    case System.Windows.Forms.SortOrder.None:
                        returnVal = 0;
                        break;
                    case System.Windows.Forms.SortOrder.Ascending:
                    default:
                        break;
                }
                return returnVal;
            }

            /// <summary>
            /// IPアドレスの比較メソッド
            /// </summary>
            protected int CompareIP(string strX, string strY) {
                int nResult;
                int nValX, nValY;
                char[] chArray = { '.' };
                string[] strArrX = strX.Split(chArray);
                string[] strArrY = strY.Split(chArray);
                // Anything other than exactly four dot-separated parts, an empty string for
                // instance, throws so that Compare falls back to strings; a non-numeric part
                // throws from int.Parse with the same result.
                if (strArrX.Length == 4 && strArrY.Length == 4) {
                    nResult = 0;
                    for (int i = 0; i < 4; i++) {
                        nValX = int.Parse(strArrX[i]);
                        nValY = int.Parse(strArrY[i]);
                        if (nValX != nValY) {
                            nResult = nValX - nValY;
                            break;
                        }
                    }
                    return nResult;
                }
                throw new Exception();
            }

            /// <summary>
            /// 摂氏比較メソッド
            /// </summary>
            protected int CompareTemperature(string strX, string strY) {
                int nResult;
                float fX, fY;
                int nIndexX, nIndexY;
                // The number is everything before the first occurrence of the resource unit text,
                // so "25.5" followed by the unit parses as 25.5.
                string strC = m_Resources.GetString("UnitCelsius");
                nIndexX = strX.IndexOf(strC);
                nIndexY = strY.IndexOf(strC);
                // The unit must follow at least one character in both texts; a missing unit (-1)
                // or a unit at the very start (0) compares the whole texts as strings instead.
                if (nIndexX > 0 && nIndexY > 0) {
                    string strTempX = strX.Substring(0, nIndexX);
                    string strTempY = strY.Substring(0, nIndexY);
                    // float.Parse uses the current culture's decimal separator; a failure throws
                    // out to Compare, which then compares strings.
                    fX = float.Parse(strTempX);
                    fY = float.Parse(strTempY);
                    nResult = 0;
                    // Returns only -1, 0 or 1 rather than a difference, so a small gap such as
                    // 25.5 against 25.4 is not lost to integer truncation.
                    if (fX > fY) {
                        nResult = 1;
                    } else if (fX < fY) {
                        nResult = -1;
                    }
                    return nResult;
                }
                return string.Compare(strX, strY);
            }
            #endregion

            /// <summary>
            /// 初期化
            /// </summary>
            private void Initialize() {
                m_Resources = new CResourceAccess("PJDataRes", "PJData");
            }

            /// <summary>
            /// Both branches end by disposing the accessor; b only selects which path reaches it.
            /// </summary>
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool b) {
                if (b) {
                    CResourceAccess resources = this.m_Resources;
                    IDisposable disposable = resources as IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                } else {
                    this.ReleaseResources();
                }
            }

            /// <summary>
            /// Suppresses finalization after disposing so that the finalizer does not run the
            /// release a second time.
            /// </summary>
            public void Dispose() {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
}
