/*
 * Manages FormProperty windows keyed by projector ID, by default at most one at a time. Before
 * each form is shown, it is given its ID, the projector entry stored under that ID in
 * ProjectorList, and the handler in GetParamReauestProc for its parameter requests. Both
 * properties must be set before any form is shown.
 */
using System.Collections;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    public class CPropertyFormManager : CChildFormManager
    {
        public CPropertyFormManager()
        {
            try
            {
                m_intMaxChildCount = DEFAULT_MAX_PROPERTY;
            }
            catch
            {
                // Releases what the base manager holds before rethrowing the original exception.
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// プロパティ・フォームの生成
        /// ※オーバーライド
        /// </summary>
        protected override Form f_CreateForm()
        {
            // f_BeforeShow and GetPropertyForm cast FormChild to FormProperty, so this must return
            // that type.
            return new FormProperty();
        }

        /// <summary>
        /// プロパティ・フォームの表示前処理
        /// </summary>
        protected override void f_BeforeShow(CChildFormManageData colData)
        {
            FormProperty fmProperty = (FormProperty)colData.FormChild;

            // If the ID is not a key, IndexOfKey gives -1 and GetByIndex throws
            // ArgumentOutOfRangeException.
            fmProperty.ProjectorData = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(m_colPjDatas.IndexOfKey(colData.ID));
            fmProperty.ID = colData.ID;
            // The handler is read now, so a later change to GetParamReauestProc does not reach
            // forms already shown.
            fmProperty.OnGetParamRequest += GetParamReauestProc;
        }

        /// <summary>
        /// プロパティ・フォームの表示後処理
        /// </summary>
        protected override void f_AfterShow(CChildFormManageData colData)
        {
        }

        /// <summary>
        /// Returns the form of the first existing entry with a matching ID, or null if none
        /// matches.
        /// </summary>
        public FormProperty GetPropertyForm(int intID)
        {
            FormProperty fmProperty = null;

            foreach (CChildFormManageData colData in m_colChildForms.Values)
            {
                if (colData.ID == intID && colData.IsExisting)
                {
                    fmProperty = (FormProperty)colData.FormChild;
                    break;
                }
            }
            return fmProperty;
        }

        /// <summary>
        /// プロジェクタ表示情報
        /// </summary>
        protected SortedList m_colPjDatas;
        /// <summary>
        /// プロジェクタ表示情報
        /// </summary>
        public SortedList ProjectorList
        {
            get { return m_colPjDatas; }
            set { m_colPjDatas = value; }
        }

        /// <summary>
        /// パラメータ取得要求時のイベント
        /// </summary>
        protected FormProperty.GetParamRequestDelegate m_GetParamReauestProc;
        /// <summary>
        /// パラメータ取得要求時のイベント
        /// </summary>
        public FormProperty.GetParamRequestDelegate GetParamReauestProc
        {
            get { return m_GetParamReauestProc; }
            set { m_GetParamReauestProc = value; }
        }

        public const int DEFAULT_MAX_PROPERTY = 1;
    }
}
