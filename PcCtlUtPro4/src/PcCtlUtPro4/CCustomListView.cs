/*
 * A ListView whose DoubleBuffered property is pinned to true, so painting goes through an
 * off-screen buffer to reduce flicker.
 */
using System.Windows.Forms;        

namespace PcCtlUtPro4
{
    /// <summary>
    /// カスタムリストビュー
    /// 　DoubleBufferedの設定を含むタイプ
    /// </summary>
    public class CCustomListView : ListView
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CCustomListView()
        {
            bool blnCreate = false;
            try
            {
                DoubleBuffered = true;
                blnCreate = true;
            }
            finally
            {
                if (!blnCreate)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// プロパティ　DoubleBufferd
        /// </summary>
        protected override bool DoubleBuffered
        {
            // The getter always reports true and the setter discards its value, so no assignment
            // can turn double buffering off.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                return true;
            }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {}
        }
    }
}
