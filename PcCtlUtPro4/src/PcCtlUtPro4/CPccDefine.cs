/*
 * Holds plain data records: the saved state of a list-view column (ID, name, width, display
 * position, visibility), and a date kept for a non-operating day. Column states come from field
 * values or are copied from another state. The date record stores its value untyped and hands it
 * to CNoOperatingDate.ToDayOffset whenever DayOffset is read.
 */
using System;

namespace PcCtlUtPro4
{
    #region CListViewColumnStatusクラス
    public class CListViewColumnStatus
    {
	    // メンバ変数
	    private int m_intID;
	    private string m_strName;
	    private int m_intWidth;
	    private int m_intDisplayIndex;
	    private bool m_blVisible;

        #region プロパティ
        // カラムID

	    public int ID {
            get{
                return this.m_intID;	
            }
	    }
    	
	    // カラム名
	    public string Name {
            get
            {
                return this.m_strName;
            }
	        set {
                this.m_strName = value;
            }
	    }
    	
	    // カラム幅
	    public int Width {
            get {
                return this.m_intWidth;
            }
	        set {
                this.m_intWidth = value;
            }
	    }
    	
	    // 表示位置
	    public int DisplayIndex {
		    get {
                return this.m_intDisplayIndex;
            }
	        set {
                this.m_intDisplayIndex = value;
            }
	    }    	
	    // 表示有無
	    public bool Visible {
		    get {
                return this.m_blVisible;
            }
	        set {
                this.m_blVisible = value;
            }
	    }    	
        #endregion
    	
	    // コンストラクタ
	    public CListViewColumnStatus(CListViewColumnStatus status)			// コピー
	    {
		    // Reads the other instance's private fields directly; a null argument throws
		    // NullReferenceException.
		    this.m_intID = status.m_intID;
		    this.m_strName = status.m_strName;
		    this.m_intWidth = status.m_intWidth;
		    this.m_intDisplayIndex = status.m_intDisplayIndex;
		    this.m_blVisible = status.m_blVisible;
	    }

        public CListViewColumnStatus(int intID, string strName, int intWidth, int intDisplayIndex, bool blVisible)	// 引数付きコンストラクタ
	    {
		    this.m_intID = intID;
		    this.m_strName = strName;
		    this.m_intWidth = intWidth;
		    this.m_intDisplayIndex = intDisplayIndex;
		    this.m_blVisible = blVisible;
	    }
	    /// <summary>
	    /// The display position defaults to the ID, so column 3 starts at position 3, and the
	    /// column starts visible.
	    /// </summary>
	    public CListViewColumnStatus(int intID, string strName, int intWidth) {		// 引数付きコンストラクタ
		    this.m_intID = intID;
		    this.m_strName = strName;
		    this.m_intWidth = intWidth;
		    this.m_intDisplayIndex = intID;
		    this.m_blVisible = true;
	    }    	
    }
    #endregion

    #region CNoOperatingDateDataクラス
    public class CNoOperatingDateData
    {
        /// <summary>
        /// Typed as System.ValueType, so any boxed value type can be stored; it stays null until
        /// Date is set.
        /// </summary>
        protected System.ValueType m_dtDate;

        public CNoOperatingDateData()
        {
        }


        public System.ValueType Date
        {
            get
            {
                return this.m_dtDate;
            }
            set
            {
                this.m_dtDate = value;
            }
        }

        /// <summary>
        /// 基準日(2000/01/01)からの経過日数
        /// </summary>
        public int DayOffset
        {
            // Worked out on every read from the current stored value and not cached, so a later
            // Date change shows at once.
            get { return CNoOperatingDate.ToDayOffset(this.m_dtDate); }
        }

    }
    #endregion
}
