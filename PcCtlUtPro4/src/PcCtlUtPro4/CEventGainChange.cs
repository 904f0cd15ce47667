/*
 * Immutable record of one change to an adjustment value. It holds the value before and after and
 * which item changed, set once by the constructor and read back through getters, so that an undo
 * history can store it.
 */
namespace PcCtlUtPro4
{
    /// <summary>
    /// 調整値変更イベント（アンドゥスタックに積む）
    /// </summary>
    public class CEventGainChange
    {
        /// <summary>
        /// 変更した調整項目
        /// </summary>
        public enum CHANGE_GAIN
        {
            /// <summary>
            /// The members take the implicit values 0 to 13 in declaration order, so reordering
            /// them changes the number of any stored kind.
            /// </summary>
            CG_BRIGHTNESS,
            CG_CONTRAST,
            CG_SHARPNESS,
            CG_BLACKLEVEL,
            CG_HUE,
            CG_COLOR,
            CG_COLORTEMP,
            CG_VOLUME,
            CG_HPARTNUM,
            CG_VPARTNUM,
            CG_POSITION,
            CG_TILECOMP,
            CG_ENABLE,
            CG_POWERLAMP
        }

        protected int m_intOldValue;
        protected int m_intNewValue;
        protected CHANGE_GAIN m_Kind;

        public CEventGainChange(int intOldValue, int intNewValue, CHANGE_GAIN kind)
        {
            m_intOldValue = intOldValue;
            m_intNewValue = intNewValue;
            m_Kind = kind;
        }

        public int OldValue { get { return m_intOldValue; } }
        public int NewValue { get { return m_intNewValue; } }
        public CHANGE_GAIN Kind { get { return m_Kind; } }
    }
}
