/*
 * Keeps at most m_intMaxChildCount modeless child windows, one per projector ID, in a SortedList
 * keyed by that ID. ShowChildForm either reuses the open window or makes room and creates one
 * through the f_CreateForm hook, calling f_BeforeShow before Show and f_AfterShow after it. Each
 * window's FormClosed handler frees its entry and removes it from the list, so the list stays in
 * step however the window is closed.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    /// <summary>
    /// 子フォーム管理クラス
    /// プロジェクタIDごとに1枚、最大m_intMaxChildCount枚の子フォームを表示する。
    /// </summary>
    public class CChildFormManager : IDisposable
    {
        /// <summary>
        /// 表示中の子フォーム（キー：プロジェクタID、値：CChildFormManageData）
        /// </summary>
        protected SortedList m_colChildForms = new SortedList();

        /// <summary>
        /// 最大表示数
        /// </summary>
        protected int m_intMaxChildCount;

        /// <summary>
        /// Override point that supplies the window for a new entry; the base version returns null.
        /// </summary>
        protected virtual Form f_CreateForm()
        {
            return null;
        }

        protected virtual void f_BeforeShow(CChildFormManageData b)
        {
        }

        protected virtual void f_AfterShow(CChildFormManageData b)
        {
        }

        /// <summary>
        /// 子フォームを表示する。表示中のIDならそのフォームを前面に出し、最大数に達していれば最初に開いたものを閉じてから開く。
        /// </summary>
        public Form ShowChildForm(int intID)
        {
            CChildFormManageData data = (CChildFormManageData)m_colChildForms[intID];
            if (data != null)
            {
                data.FormChild.Activate();
                return data.FormChild;
            }
            // When the list is full, the entry at index 0 of the SortedList is closed, and that is
            // the one with the smallest projector ID. Its FormClosed handler removes it from the
            // list before the new entry is added.
            if (m_colChildForms.Count >= m_intMaxChildCount)
            {
                ((CChildFormManageData)m_colChildForms.GetByIndex(0)).FormChild.Close();
            }
            data = new CChildFormManageData(f_CreateForm(), intID);
            m_colChildForms.Add(intID, data);
            data.FormChild.FormClosed += delegate
            {
                data.FreeChild();
                m_colChildForms.Remove(data.ID);
            };
            f_BeforeShow(data);
            data.FormChild.Show();
            f_AfterShow(data);
            return data.FormChild;
        }

        protected virtual void Dispose(bool disposing)
        {
            // The values are copied first because each Close runs the FormClosed handler, which
            // removes entries from m_colChildForms while the loop would still be enumerating it.
            foreach (CChildFormManageData data in new ArrayList(m_colChildForms.Values))
            {
                data.FormChild.Close();
            }
            m_colChildForms.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
