/*
 * Opens projector adjustment forms for the shared child-form manager base and connects each one to
 * its projector data and request callbacks. The base calls f_CreateForm to build a FormAdjustment
 * and then f_BeforeShow to wire it. f_BeforeShow reads the projector list and the three delegates
 * at that moment, so they must be assigned through the properties before a form is shown. When a
 * get-gain exchange completes, f_OnCompleteGetGain finds the open form for that data ID and tells
 * it to finish.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    /// <summary>
    /// 投写距離調整変管理クラス
    /// </summary>
    public class CAdjustmentFormManager : CChildFormManager
    {
        /// <summary>
        /// 標準の最大表示数
        /// </summary>
        public const int DEFAULT_MAX_ADJUSTMENT = 1;

        /// <summary>
        /// フォームを作成する
        /// </summary>
        /// <returns>フォームのインスタンス</returns>
        protected override Form f_CreateForm()
        {
            FormAdjustment frmAdjustment = new FormAdjustment();
            return frmAdjustment;
        }

        /// <summary>
        /// フォーム表示前の処理
        /// </summary>
        /// <param name="b">フォームデータ</param>
        protected override void f_BeforeShow(CChildFormManageData b)
        {
            FormAdjustment frmAdjustment = (FormAdjustment)b.FormChild;
            // IndexOfKey returns -1 when the ID is not a key in the projector list, and
            // GetByIndex(-1) then throws ArgumentOutOfRangeException, so the list must hold an
            // entry for every ID that is shown.
            frmAdjustment.ProjectorData = (PJData.CProjectorDataThread)m_colPjDatas.GetByIndex(m_colPjDatas.IndexOfKey(b.ID));
            frmAdjustment.ID = b.ID;
            // The delegate values held at this moment are the ones subscribed; reassigning a
            // property later does not change the handlers of forms already shown.
            frmAdjustment.OnGetGainRequest += m_GetGainReauestProc;
            frmAdjustment.OnSetGainRequest += m_SetGainReauestProc;
            frmAdjustment.OnSetSaveSetting += m_SetSaveSettingProc;
        }

        /// <summary>
        /// フォーム表示後の処理
        /// </summary>
        /// <param name="b">フォームデータ</param>
        protected override void f_AfterShow(CChildFormManageData b)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CAdjustmentFormManager() : base()
        { 
            bool blnCreate = false;
            try
            {
                // Stores the single-adjustment default in the inherited child-count limit.
                m_intMaxChildCount = DEFAULT_MAX_ADJUSTMENT;
                blnCreate = true;
            }
            finally
            {
                // If the try body throws, blnCreate is still false, so the base is disposed before
                // the exception propagates; on success nothing is disposed.
                if (!blnCreate)
                {
                    base.Dispose(true);
                }
            }
        }

        // プロパティー
        /// <summary>
        /// PJリスト　( ProjectorData
        /// </summary>
        public SortedList ProjectorList
        {
            get
            {
                return m_colPjDatas;
            }
            set
            {
                m_colPjDatas = value;
            }
        }

        /// <summary>
        /// Get調整値要求プロシージャ
        /// </summary>
        public FormAdjustment.GetGainRequestDelegate GetGainReauestProc
        {
            get
            {
                return m_GetGainReauestProc;
            }
            set
            {
                m_GetGainReauestProc = value;
            }
        }

        /// <summary>
        /// Set調整値要求プロシージャ
        /// </summary>
        public FormAdjustment.SetGainRequestDelegate SetGainReauestProc
        {
            get
            {
                return m_SetGainReauestProc;
            }
            set
            {
                m_SetGainReauestProc = value;
            }
        }

        /// <summary>
        /// プロジェクタ保存要求プロシージャ指定
        /// </summary>
        public FormAdjustment.SetSaveSettingDelegate SetSaveProc
        {
            get
            {
                return m_SetSaveSettingProc;
            }
            set
            {
                m_SetSaveSettingProc = value;
            }
        }

        // メンバー変数

        protected SortedList                     m_colPjDatas;
        protected FormAdjustment.GetGainRequestDelegate m_GetGainReauestProc;
        protected FormAdjustment.SetGainRequestDelegate m_SetGainReauestProc;
        protected FormAdjustment.SetSaveSettingDelegate m_SetSaveSettingProc;

        public FormAdjustment GetAdjustmentForm(int intID)
        {
            FormAdjustment frmAdjustment = null;

            // Linear scan over every managed child; the first entry with the given ID that still
            // reports IsExisting wins, and null comes back when none matches, including a matching
            // ID whose form no longer exists.
            foreach (CChildFormManageData ChildFormData in m_colChildForms.Values)
            {
                if (ChildFormData.ID == intID)
                {
                    if (ChildFormData.IsExisting)
                    {
                        frmAdjustment = (FormAdjustment)ChildFormData.FormChild;
                        break;
                    }
                }
            }

            return (frmAdjustment);
        }

        /// <summary>
        /// Get調整値通信完了通知
        /// </summary>
        /// <param name="dataID">データID</param>
        public void f_OnCompleteGetGain(int dataID)
        {
            FormAdjustment frmAdjustment = GetAdjustmentForm(dataID);
            // A completion for an ID with no open form is dropped silently.
            if (frmAdjustment != null)
            {
                frmAdjustment.f_CompleteGetGain();
            }
        }
    }
}
