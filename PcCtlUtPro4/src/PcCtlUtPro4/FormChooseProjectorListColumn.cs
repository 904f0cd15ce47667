/*
 * Lets the user reorder, show, hide and resize the columns described by m_arrPjListDetailColumns.
 * On Load each CListViewColumnStatus becomes a row of lsvDetails, with its width, ID, display
 * index and visibility held as hidden sub-item text and its visibility mirrored in the check box.
 * The buttons and width box edit only those rows. The ArrayList changes only when OK writes the
 * rows back by ID, or when the reset button replaces it with copies of
 * m_arrPjListDetailColumnsDefault. Both lists must be filled before the form loads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using CommonLib;


namespace PcCtlUtPro4
{
    public class FormChooseProjectorListColumn : System.Windows.Forms.Form
    {
        /// <summary>
        /// ウィンドウに表示するカラム情報 
        /// </summary>
        public ArrayList m_arrPjListDetailColumns;
        /// <summary>
        /// 初期値（カラム）
        /// </summary>
        public ArrayList m_arrPjListDetailColumnsDefault;
        /// <summary>
        /// リソース
        /// </summary>
        public CResourceAccess m_Resources;

        /// <summary>
        /// Orders rows by the DisplayIndex sub-item; it is set up in Load and reused by every
        /// Sort() call after a move or rebuild.
        /// </summary>
        private CListViewItemComparer m_listViewItemSorter;

        private System.Windows.Forms.Button btnInit;

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblInformation;

        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.Button btnHide;
        private System.Windows.Forms.TextBox edtWidth;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblHorizon;
        private System.Windows.Forms.ListView lsvDetails;
        private System.ComponentModel.Container components = null;

        public FormChooseProjectorListColumn()
        {
            //
            // Windows フォーム デザイナ サポートに必要なメソッドです。
            //
            InitializeComponent();

            // Read by f_SetInitialize for the reset confirmation's message and title.
            m_Resources = new CResourceAccess("PcCtlUtPro4Res",
                                              "PcCtlUtPro4");

            // Both lists start empty; Load shows whatever the caller has put into the first one,
            // and reset copies from the second.
            this.m_arrPjListDetailColumns = new ArrayList();
            this.m_arrPjListDetailColumnsDefault = new ArrayList();
        }


        #region Windows フォーム デザイナで生成されたコード 

        #region Dispose

        private void DisposeManagedResources()
        {
            if (this.m_Resources != null)
            {
                this.m_Resources.Dispose();
            }

            if (this.components != null)
            {
                this.components.Dispose();
            }

            if (this.m_arrPjListDetailColumns is IDisposable)
            {
                ((IDisposable) this.m_arrPjListDetailColumns).Dispose();
            }

            if (this.m_arrPjListDetailColumnsDefault is IDisposable)
            {
                ((IDisposable) this.m_arrPjListDetailColumnsDefault).Dispose();
            }
        }

        /// <summary>
        /// The try/finally makes base.Dispose(true) run even if DisposeManagedResources throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #endregion


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (FormChooseProjectorListColumn));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblInformation = new System.Windows.Forms.Label();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.btnHide = new System.Windows.Forms.Button();
            this.edtWidth = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblHorizon = new System.Windows.Forms.Label();
            this.lsvDetails = new System.Windows.Forms.ListView();
            this.btnInit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblInformation
            // 
            this.lblInformation.AccessibleDescription = null;
            this.lblInformation.AccessibleName = null;
            resources.ApplyResources(this.lblInformation, "lblInformation");
            this.lblInformation.Font = null;
            this.lblInformation.Name = "lblInformation";
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.AccessibleDescription = null;
            this.btnMoveUp.AccessibleName = null;
            resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
            this.btnMoveUp.BackgroundImage = null;
            this.btnMoveUp.Font = null;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.AccessibleDescription = null;
            this.btnMoveDown.AccessibleName = null;
            resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
            this.btnMoveDown.BackgroundImage = null;
            this.btnMoveDown.Font = null;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
            // 
            // btnShow
            // 
            this.btnShow.AccessibleDescription = null;
            this.btnShow.AccessibleName = null;
            resources.ApplyResources(this.btnShow, "btnShow");
            this.btnShow.BackgroundImage = null;
            this.btnShow.Font = null;
            this.btnShow.Name = "btnShow";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnHide
            // 
            this.btnHide.AccessibleDescription = null;
            this.btnHide.AccessibleName = null;
            resources.ApplyResources(this.btnHide, "btnHide");
            this.btnHide.BackgroundImage = null;
            this.btnHide.Font = null;
            this.btnHide.Name = "btnHide";
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // edtWidth
            // 
            this.edtWidth.AccessibleDescription = null;
            this.edtWidth.AccessibleName = null;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.BackgroundImage = null;
            this.edtWidth.Font = null;
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.TextChanged += new System.EventHandler(this.edtWidth_TextChanged);
            // 
            // lblWidth
            // 
            this.lblWidth.AccessibleDescription = null;
            this.lblWidth.AccessibleName = null;
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Font = null;
            this.lblWidth.Name = "lblWidth";
            // 
            // lblHorizon
            // 
            this.lblHorizon.AccessibleDescription = null;
            this.lblHorizon.AccessibleName = null;
            resources.ApplyResources(this.lblHorizon, "lblHorizon");
            this.lblHorizon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblHorizon.Font = null;
            this.lblHorizon.Name = "lblHorizon";
            // 
            // lsvDetails
            // 
            this.lsvDetails.AccessibleDescription = null;
            this.lsvDetails.AccessibleName = null;
            resources.ApplyResources(this.lsvDetails, "lsvDetails");
            this.lsvDetails.BackgroundImage = null;
            this.lsvDetails.CheckBoxes = true;
            this.lsvDetails.Font = null;
            this.lsvDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lsvDetails.HideSelection = false;
            this.lsvDetails.MultiSelect = false;
            this.lsvDetails.Name = "lsvDetails";
            this.lsvDetails.UseCompatibleStateImageBehavior = false;
            this.lsvDetails.View = System.Windows.Forms.View.Details;
            this.lsvDetails.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lsvDetails_ItemChecked);
            this.lsvDetails.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lsvDetails_ItemCheck);
            this.lsvDetails.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lsvDetails_ItemSelectionChanged);
            // 
            // btnInit
            // 
            this.btnInit.AccessibleDescription = null;
            this.btnInit.AccessibleName = null;
            resources.ApplyResources(this.btnInit, "btnInit");
            this.btnInit.BackgroundImage = null;
            this.btnInit.Font = null;
            this.btnInit.Name = "btnInit";
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // FormChooseProjectorListColumn
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnInit);
            this.Controls.Add(this.lsvDetails);
            this.Controls.Add(this.lblHorizon);
            this.Controls.Add(this.edtWidth);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.lblInformation);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.btnShow);
            this.Controls.Add(this.btnMoveDown);
            this.Controls.Add(this.btnMoveUp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormChooseProjectorListColumn";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormChooseProjectorListColumn_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormChooseProjectorListColumn_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private void FormChooseProjectorListColumn_Load(object sender,
                                                        System.EventArgs e)
        {
            this.m_listViewItemSorter = new CListViewItemComparer();

            // One comparison mode per list-view column, in the order f_UpdateColumnData(false)
            // creates them: Name, Width, ID, DisplayIndex, Visible.
            this.m_listViewItemSorter.ColumnModes = new CListViewItemComparer.ComparerMode[]
                {
                    CListViewItemComparer.ComparerMode.String,
                    CListViewItemComparer.ComparerMode.Integer,
                    CListViewItemComparer.ComparerMode.Integer,
                    CListViewItemComparer.ComparerMode.Integer,
                    CListViewItemComparer.ComparerMode.String
                };
            // Column 3 is the DisplayIndex sub-item, compared as an integer, so Sort() lays rows
            // out in display order; f_ItemMove depends on this to make a swap of two indexes show
            // up as a move.
            this.m_listViewItemSorter.Column = 3;
            this.m_listViewItemSorter.Order = System.Windows.Forms.SortOrder.Ascending;
            // Assigned before f_InitDetailList runs, because the rebuild ends with Sort() and
            // relies on this comparer for row order.
            this.lsvDetails.ListViewItemSorter = this.m_listViewItemSorter;

            // 一覧ビューの初期化 
            this.f_InitDetailList();

            // ボタン初期化 
            this.f_UpdateButtons();
        }

        private void FormChooseProjectorListColumn_FormClosed(object sender,
                                                              FormClosedEventArgs e)
        {
        }

        private void btnOK_Click(object sender,
                                 System.EventArgs e)
        {
            // The list rows are copied back only here; the reset button has already refilled
            // m_arrPjListDetailColumns from the defaults, so the caller hands in a copy and keeps
            // its own list on Cancel.
            this.f_UpdateColumnData(true);

            this.Close();
        }

        private void btnCancel_Click(object sender,
                                     System.EventArgs e)
        {
            // Closes without calling f_UpdateColumnData(true), so reordering, visibility and width
            // edits made in the rows are dropped.
            this.Close();
        }

        private void btnMoveUp_Click(object sender,
                                     System.EventArgs e)
        {
            // 一覧表項目移動処理 
            this.f_ItemMove(true);
        }

        private void btnMoveDown_Click(object sender,
                                       System.EventArgs e)
        {
            // 一覧表項目移動処理 
            this.f_ItemMove(false);
        }

        private void btnShow_Click(object sender,
                                   System.EventArgs e)
        {
            // 表示状態を切替
            this.f_SetCheck(true);
        }

        private void btnHide_Click(object sender,
                                   System.EventArgs e)
        {
            // 表示状態を切替
            this.f_SetCheck(false);
        }

        private void btnInit_Click(object sender,
                                   System.EventArgs e)
        {
            this.f_SetInitialize();
        }

        private void lsvDetails_ItemChecked(object sender,
                                            System.Windows.Forms.ItemCheckedEventArgs e)
        {
            // ボタン表示を切替
            this.f_UpdateButtons();
        }

        private void lsvDetails_ItemSelectionChanged(object sender,
                                                     System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            // ボタン表示を切替
            this.f_UpdateButtons();

            // 幅の表示を更新
            this.f_UpdateWidth();
        }

        private void lsvDetails_ItemCheck(object sender,
                                          System.Windows.Forms.ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so lcnt counts the rows that were
            // checked before this click.
            long lcnt = 0;

            foreach (ListViewItem lvi in this.lsvDetails.Items)
            {
                if (lvi.Checked)
                {
                    lcnt = lcnt + 1;
                }
            }

            // With one or no row checked, the change is overridden to Checked, so the last visible
            // column cannot be unchecked; e.g. with A checked and B unchecked, unchecking A leaves
            // A checked. Checking a row is unaffected, since it ends up Checked anyway.
            if (lcnt <= 1)
            {
                e.NewValue = CheckState.Checked;
            }
        }

        private void edtWidth_TextChanged(object sender,
                                          System.EventArgs e)
        {
            // MultiSelect is off, so SelectedItems[0] is the single selected row; with nothing
            // selected, typed text is ignored.
            if (this.lsvDetails.SelectedItems.Count > 0)
            {
                // Text that does not parse as an int, including an emptied box, is stored as width
                // 0; e.g. typing "12a" writes "0" into the row.
                long lnum = this.f_GetValueStringInt(this.edtWidth);
                this.lsvDetails.SelectedItems[0].SubItems[1].Text = lnum.ToString();
            }
        }

        /// Ｆｕｎｃｔｉｏｎ一覧初期化【リストビューをクリアして、プロジェクタ一覧データを登録】
        private void f_InitDetailList()
        {
            // プロジェクタリスト表示用更新 
            this.f_UpdateColumnData(false);
        }

        /// ボタンメニュー更新
        private void f_UpdateButtons()
        {
            ListViewItem lvi;

            // With MultiSelect off the loop runs once. Each button is enabled only where its
            // action applies to the selected row; the first/last tests use list position, which
            // matches display order after each Sort().
            if (this.lsvDetails.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvitemTemp in this.lsvDetails.SelectedItems)
                {
                    lvi = lvitemTemp;

                    this.btnMoveUp.Enabled = (lvi != this.lsvDetails.Items[0] ? true : false);
                    this.btnMoveDown.Enabled = (lvi != this.lsvDetails.Items[this.lsvDetails.Items.Count - 1] ? true : false);
                    this.btnShow.Enabled = (lvi.Checked == false ? true : false);
                    this.btnHide.Enabled = (lvi.Checked == true ? true : false);
                }
            }
            else
            {
                this.btnMoveUp.Enabled = false;
                this.btnMoveDown.Enabled = false;
                this.btnShow.Enabled = false;
                this.btnHide.Enabled = false;
            }
        }

        private void f_UpdateWidth()
        {
            if (this.lsvDetails.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvi in this.lsvDetails.SelectedItems)
                {
                    // Setting the text raises edtWidth_TextChanged, which writes the same value
                    // straight back to the row, so no separate sync is needed.
                    this.f_SetValueStringInt(this.edtWidth, System.Int32.Parse(lvi.SubItems[1].Text));
                }
            }
            else
            {
                // Clearing the box with no selection does not touch any row, because
                // edtWidth_TextChanged checks for a selected item first.
                this.edtWidth.Text = "";
            }
        }

        private void f_SetValueStringInt(TextBox edtTarget,
                                         int num)
        {
            edtTarget.Text = num.ToString();
        }

        private int f_GetValueStringInt(TextBox edtTarget)
        {
            int ret = 0;

            // Any parse failure (empty, non-numeric or outside the int range) falls back to 0
            // rather than throwing to the caller.
            try
            {
                ret = System.Int32.Parse(edtTarget.Text);
            }
            catch (System.Exception)
            {
                ret = 0;
            }

            return ret;
        }

        /// /| 一覧表の各項目のチェック表示切替
        private void f_SetCheck(bool blChecked)
        {
            if (this.lsvDetails.SelectedItems.Count > 0)
            {
                foreach (ListViewItem lvi in this.lsvDetails.SelectedItems)
                {
                    // Setting Checked goes through lsvDetails_ItemCheck, so the last checked row
                    // cannot be hidden this way either.
                    lvi.Checked = blChecked;
                }
            }
        }

        /// /| 一覧表の各項目を移動
        private void f_ItemMove(bool blUp)
        {
            int lnPos1 = 0;
            int lnPos2 = 0;

            if (this.lsvDetails.SelectedItems.Count > 0)
            {
                // 選択項目を検索 
                foreach (ListViewItem lvi in this.lsvDetails.SelectedItems)
                {
                    // Positions come from the DisplayIndex sub-item, not the row's place in Items;
                    // the bounds checks assume the indexes run from 0 to Count-1.
                    lnPos1 = System.Int32.Parse(lvi.SubItems[3].Text);
                    if (blUp == true)
                    {
                        if (lnPos1 == 0)
                        {
                            // Returning here also skips the f_UpdateButtons call at the end.
                            return;
                        }
                        lnPos2 = lnPos1 - 1;
                    }
                    else
                    {
                        if (this.lsvDetails.Items.Count <= lnPos1 + 1)
                        {
                            return;
                        }
                        lnPos2 = lnPos1 + 1;
                    }
                }

                // ビュー更新を抑止 
                this.lsvDetails.BeginUpdate();

                // 入れ替え実行 
                foreach (ListViewItem lvi in this.lsvDetails.Items)
                {
                    // Swaps the two DisplayIndex values; e.g. moving up from 2 gives lnPos2 = 1,
                    // so the selected row becomes 1 and the row that held 1 becomes 2. With a
                    // plain if instead of else-if, a row just changed to lnPos2 would match the
                    // second test and be set back.
                    if (System.Int32.Parse(lvi.SubItems[3].Text) == lnPos1)
                    {
                        lvi.SubItems[3].Text = lnPos2.ToString();
                    }
                    else if (System.Int32.Parse(lvi.SubItems[3].Text) == lnPos2)
                    {
                        lvi.SubItems[3].Text = lnPos1.ToString();
                    }
                }

                // 表示順で反映 
                this.lsvDetails.Sort();

                // 可視状態に移動 
                this.lsvDetails.SelectedItems[0].EnsureVisible();

                // ビュー更新を許可 
                this.lsvDetails.EndUpdate();
            }

            // ボタン表示を切替 
            this.f_UpdateButtons();
        }

        private void f_UpdateColumnData(bool blView2Data)
        {
            if (blView2Data == true)
            {
                foreach (ListViewItem lvi in this.lsvDetails.Items)
                {
                    // Rows are matched to column objects by the ID sub-item; a row whose ID has no
                    // match is skipped, and objects with no row keep their values.
                    int lnId = System.Int32.Parse(lvi.SubItems[2].Text);
                    foreach (CListViewColumnStatus lvdcol in this.m_arrPjListDetailColumns)
                    {
                        if (lvdcol.ID == lnId)
                        {
                            // The objects in the ArrayList are updated in place, so anyone holding
                            // a reference to them sees the new values.
                            lvdcol.DisplayIndex = System.Int32.Parse(lvi.SubItems[3].Text);
                            lvdcol.Width = System.Int32.Parse(lvi.SubItems[1].Text);
                            lvdcol.Visible = lvi.Checked;
                            break;
                        }
                    }
                }
            }
            else
            {
                // One buffer serves every row: ListViewItem(string[]) builds its own sub-items
                // from the strings, so refilling lsas for the next row does not change rows
                // already added.
                string[] lsas = new string[5];

                this.lsvDetails.BeginUpdate();

                // リストビューをクリア 
                this.lsvDetails.Clear();

                // カラム設定 
                this.lsvDetails.Columns.Add("Name", this.lsvDetails.Width - 50);
                // Clear() removed the columns as well, so they are recreated; only Name is shown
                // (list width minus 50), and the other four hold data at zero width.
                this.lsvDetails.Columns.Add("Width", 0);
                this.lsvDetails.Columns.Add("ID", 0);
                this.lsvDetails.Columns.Add("DisplayIndex", 0);
                this.lsvDetails.Columns.Add("Visible", 0);

                foreach (CListViewColumnStatus lvdcol in this.m_arrPjListDetailColumns)
                {
                    lsas[0] = lvdcol.Name;
                    lsas[1] = lvdcol.Width.ToString();
                    lsas[2] = lvdcol.ID.ToString();
                    lsas[3] = lvdcol.DisplayIndex.ToString();
                    lsas[4] = lvdcol.Visible.ToString();


                    ListViewItem lvi = new ListViewItem(lsas);

                    this.lsvDetails.Items.Add(lvi);
                }

                // 表示状態反映処理 
                foreach (ListViewItem lvi in this.lsvDetails.Items)
                {
                    // Visible was stored as bool.ToString(), "True" or "False"; upper-casing makes
                    // the match case-insensitive. New rows start unchecked, so only visible
                    // columns need setting.
                    if (lvi.SubItems[4].Text.ToUpper() == "TRUE")
                    {
                        lvi.Checked = true;
                    }
                }

                // リストビューを順番に反映 
                this.lsvDetails.Sort();

                this.lsvDetails.EndUpdate();
            }
        }

        /// 初期化
        private void f_SetInitialize()
        {
            // The Cancel button is the default, so pressing Enter leaves the list unchanged; the
            // message text is formatted with the value 32.
            if (System.Windows.Forms.MessageBox.Show(
                        System.String.Format(this.m_Resources.GetString("ChooseColumnMsgSetDefaultMessage"), (int) 32),
                        this.m_Resources.GetString("PCConProPD1MsgTitle"),
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2
                        ) == System.Windows.Forms.DialogResult.OK)
            {
                // 追加管理配列に設定
                this.m_arrPjListDetailColumns.Clear();
                foreach (CListViewColumnStatus lvcoltemp in this.m_arrPjListDetailColumnsDefault)
                {
                    // Adds a new object built from each default rather than the default itself, so
                    // later writes to the objects in m_arrPjListDetailColumns do not reach the
                    // objects in the default list.
                    this.m_arrPjListDetailColumns.Add(new CListViewColumnStatus(lvcoltemp));
                }

                // Rebuilds every row from the refilled list, which also clears the selection.
                this.f_UpdateColumnData(false);
            }
        }
    }
}
