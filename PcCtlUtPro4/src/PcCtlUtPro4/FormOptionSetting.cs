/*
 * Dialog for editing a COptionSetting: the Resident flag, automatic projector-info update and its
 * interval, group-ID communication, and whether and where transport and schedule logs are saved.
 * The Load event copies the OptionSetting object into the controls, so callers must assign
 * OptionSetting before showing the form. OK copies the controls back through f_UpdateData(false),
 * which validates as it goes and returns a mask of ERROR_CODE bits. A non-zero mask shows one
 * combined message and keeps the dialog open; zero sets DialogResult.OK and closes. Browsing,
 * drag-and-drop and checkbox toggles change only the controls, not the object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
    /// <summary>
    /// オプション設定画面クラス
    /// </summary>
    public class FormOptionSetting : Form
    {
        /// <summary>
        /// 保存ログの最大文字数 ( 保存先の最大文字数からファイル名最大文字数引いた文字数 )
        /// </summary>
        private const int LOG_NAME_MAXLENGTH = 242;                           // MAX_PATH(260) - ファイル名の最大値
        /// <summary>
        /// Inclusive interval bounds; f_UpdateData flags values outside them only while auto update
        /// is checked, and btnOK_Click puts both bounds into the error message.
        /// </summary>
        public const int AUTOUPDATEINTERVAL_MAX = 60;                         // [分]
        public const int AUTOUPDATEINTERVAL_MIN = 1;                          // [分]

        /// <summary>
        /// 画面エラーコード
        /// </summary>
        public enum ERROR_CODE
        {
            /// <summary>
            /// Each value is a single bit, so several failures can be ORed into one int; an
            /// unrooted transport path plus an interval of 0 with auto update on gives 0x01 | 0x04
            /// = 0x05.
            /// </summary>
            EC_NONE = 0x00,
            EC_TRANSPORTLOGPATH = 0x01,
            EC_SCHEDULELOGPATH = 0x02,
            EC_UPDATEINTERVAL = 0x04,
            EC_OVERTRANSPORTLOGPATH = 0x10,
            EC_OVERSCHEDULELOGPATH = 0x20
        }
        ;

        /// <summary>
        /// オプション設定プロパティ
        /// </summary>
        public COptionSetting OptionSetting
        {
            get
            {
                return m_optOptionSetting;
            }

            set
            {
                m_optOptionSetting = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FormOptionSetting()
        {
            bool blnCreate = false;
            try
            {
                InitializeComponent();
                m_optOptionSetting = new COptionSetting();
                m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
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
        /// フォーム読み込みイベント
        /// </summary>
        private void FormOptionSetting_Load(object sender, EventArgs e)
        {
            // Fills the controls from the object assigned before showing.
            f_UpdateData(true);
        }

        /// <summary>
        /// OKボタンイベント
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
              int intError;

              string strErrorMessageText = "";

              // Writes the dialog back into the option object; checkbox states and every field
              // that passes are stored even when others fail, so the object can be partly updated
              // while the dialog stays open.
              intError = f_UpdateData(false);

              // Each set flag adds one line, always in the order transport path, transport length,
              // schedule path, schedule length, interval, with CRLF between lines but not before
              // the first.
              if ((intError & (int)ERROR_CODE.EC_TRANSPORTLOGPATH) != 0)
              {
                  if (strErrorMessageText.Length > 0)
                  {
                      strErrorMessageText += "\r\n";
                  }
                  strErrorMessageText += this.m_Resources.GetString("OptionMsgTransportLogPathErrorMessage");
              }

              if ((intError & (int)ERROR_CODE.EC_OVERTRANSPORTLOGPATH) != 0)
              {
                  if (strErrorMessageText.Length > 0)
                  {
                      strErrorMessageText += "\r\n";
                  }
                  strErrorMessageText += string.Format(m_Resources.GetString("OptionMsgOverFlowTransportLogPathMessage"), LOG_NAME_MAXLENGTH);
              }

              if ((intError & (int)ERROR_CODE.EC_SCHEDULELOGPATH) != 0)
              {
                  if (strErrorMessageText.Length > 0)
                  {
                      strErrorMessageText += "\r\n";
                  }
                  strErrorMessageText += this.m_Resources.GetString("OptionMsgScheduleLogPathErrorMessage");
              }

              if ((intError & (int)ERROR_CODE.EC_OVERSCHEDULELOGPATH) != 0)
              {
                  if (strErrorMessageText.Length > 0)
                  {
                      strErrorMessageText += "\r\n";
                  }
                  strErrorMessageText += string.Format(m_Resources.GetString("OptionMsgOverFlowScheduleLogPathMessage"), LOG_NAME_MAXLENGTH);
              }

              if ((intError & (int)ERROR_CODE.EC_UPDATEINTERVAL) != 0)
              {
                  if (strErrorMessageText.Length > 0)
                  {
                      strErrorMessageText += "\r\n";
                  }
                  strErrorMessageText += string.Format(m_Resources.GetString("OptionMsgUpdateIntervalErrorMessage"), AUTOUPDATEINTERVAL_MIN, AUTOUPDATEINTERVAL_MAX);
              }

              // Any error keeps the form open for correction; only an empty message accepts the
              // dialog.
              if (strErrorMessageText.Length > 0)
              {
                  MessageBox.Show(strErrorMessageText, this.m_Resources.GetString("PCConProPD1MsgTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              else
              {
                  this.DialogResult = DialogResult.OK;
                  this.Close();
              }
        }

        /// <summary>
        /// Cancelボタンイベント 
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not copy the controls back, but values stored by an earlier OK press
            // that failed validation remain in the object.
            this.Close();
        }

        /// <summary>
        /// 参照ボタンイベント
        /// </summary>
        private void btnSaveTransportLog_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog diaFolder;
            bool blnSchedule;

            
            // Both browse buttons are wired to this handler; the sender decides which text box,
            // description and message apply.
            blnSchedule = this.btnSaveScheduleLog.Equals(sender);
            diaFolder = new FolderBrowserDialog();

            if (blnSchedule)
            {
                diaFolder.Description = m_Resources.GetString("OptionMsgSelectScheduleLogPath");
            }
            else
            {
                diaFolder.Description = m_Resources.GetString("OptionMsgSelectTransportLogPath");									
            }

            // Browsing is rooted at the desktop with the current text box value preselected.
            diaFolder.RootFolder = Environment.SpecialFolder.Desktop;

            if (blnSchedule)
            {
                diaFolder.SelectedPath = this.edtSaveScheduleLog.Text;
            }
            else
            {
                diaFolder.SelectedPath = this.edtSaveTransportLog.Text;
            }

            diaFolder.ShowNewFolderButton = true;

            if (diaFolder.ShowDialog(this) == DialogResult.OK)
            {
				string path = diaFolder.SelectedPath;

                // A chosen folder longer than LOG_NAME_MAXLENGTH is not put into the text box; the
                // user sees the length message and the old text remains.
                if (path.Length > LOG_NAME_MAXLENGTH)
                {
                    path = path.Substring(0, LOG_NAME_MAXLENGTH);
                    string strErrorMessageText;
                    if (blnSchedule)
                    {
                        strErrorMessageText = string.Format(m_Resources.GetString("OptionMsgOverFlowScheduleLogPathMessage"), LOG_NAME_MAXLENGTH);
                    }
                    else
                    {
                        strErrorMessageText = string.Format(m_Resources.GetString("OptionMsgOverFlowTransportLogPathMessage"), LOG_NAME_MAXLENGTH);
                    }
                    MessageBox.Show(strErrorMessageText, this.m_Resources.GetString("PCConProPD1MsgTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (blnSchedule)
                    {
                        this.edtSaveScheduleLog.Text = path;
                    }
                    else
                    {
                        this.edtSaveTransportLog.Text = path;
                    }
                }
            }
        }

        /// <summary>
        /// 動作ログ保存チェックボックス変更イベント
        /// </summary>
        private void chkSaveTransportLog_CheckedChanged(object sender, EventArgs e)
        {
            f_UpdateEnable();
        }

        /// <summary>
        /// 予定ログ保存チェックボックス変更イベント
        /// </summary>
        private void chkSaveScheduleLog_CheckedChanged(object sender, EventArgs e)
        {
            f_UpdateEnable();
        }

        /// <summary>
        /// 自動表示更新チェックボックス変更イベント
        /// </summary>
        private void chkAutoUpdate_CheckedChanged(object sender, EventArgs e)
        {
            f_UpdateEnable();
        }

        /// <summary>
        /// 動作ログ保存先へのドラッグアンドドロップ
        /// </summary>
        private void edtSaveTransportLog_DragDrop(object sender, DragEventArgs e)
        {
            // String data is checked before a file drop; text longer than LOG_NAME_MAXLENGTH is
            // ignored without a message. Directory existence is not checked again here, since
            // DragOver only offers Copy for existing folders.
            if (e.Data.GetDataPresent(typeof(string)))
            {
                if (((string)e.Data.GetData(typeof(string))).Length <= LOG_NAME_MAXLENGTH)
                {
                    edtSaveTransportLog.Text = (string)e.Data.GetData(typeof(string));
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only the first dropped item is used.
                string[] fileDrop = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (((string)fileDrop.GetValue(0)).Length <= LOG_NAME_MAXLENGTH)
                {
                    edtSaveTransportLog.Text = (string)fileDrop.GetValue(0);
                }
            }
        }

        /// <summary>
        /// 動作ログ保存先へのドラッグオーバー
        /// </summary>
        private void edtSaveTransportLog_DragOver(object sender, DragEventArgs e)
        {
            // Copy is offered only for one existing folder path no longer than LOG_NAME_MAXLENGTH;
            // a file drop that also carries UniformResourceLocator data, such as a dragged link,
            // falls to the else branch and gets None.
            if (e.Data.GetDataPresent(typeof(string)))
            {
                if (Directory.Exists((string)e.Data.GetData(typeof(string))) &&
                   ((string)e.Data.GetData(typeof(string))).Length <= LOG_NAME_MAXLENGTH)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop) && !(e.Data.GetDataPresent("UniformResourceLocator")))
            {
                string[] fileDrop = (string[])e.Data.GetData(DataFormats.FileDrop);
                if ((fileDrop.Length == 1) && Directory.Exists((string)fileDrop.GetValue(0)) &&
                    ((string)fileDrop.GetValue(0)).Length <= LOG_NAME_MAXLENGTH)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 予定ログ保存先へのドラッグアンドドロップ
        /// </summary>
        private void edtSaveScheduleLog_DragDrop(object sender, DragEventArgs e)
        {
            // Same acceptance rules as the transport-log drop, applied to the schedule-log text
            // box.
            if (e.Data.GetDataPresent(typeof(string)))
            {
                if (((string)e.Data.GetData(typeof(string))).Length <= LOG_NAME_MAXLENGTH)
                {
                    edtSaveScheduleLog.Text = (string)e.Data.GetData(typeof(string));
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileDrop = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (((string)fileDrop.GetValue(0)).Length <= LOG_NAME_MAXLENGTH)
                {
                    edtSaveScheduleLog.Text = (string)fileDrop.GetValue(0);
                }
            }
        }

        /// <summary>
        /// 予定ログ保存先へのドラッグオーバー
        /// </summary>
        private void edtSaveScheduleLog_DragOver(object sender, DragEventArgs e)
        {
            // Same rules as the transport-log drag-over.
            if (e.Data.GetDataPresent(typeof(string)))
            {
                if (Directory.Exists((string)e.Data.GetData(typeof(string))) &&
                   ((string)e.Data.GetData(typeof(string))).Length <= LOG_NAME_MAXLENGTH)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop) && !(e.Data.GetDataPresent("UniformResourceLocator")))
            {
                string[] fileDrop = (string[])e.Data.GetData(DataFormats.FileDrop);
                if ((fileDrop.Length == 1) && Directory.Exists((string)fileDrop.GetValue(0)) &&
                    ((string)fileDrop.GetValue(0)).Length <= LOG_NAME_MAXLENGTH)
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The copy direction is chosen by blnSetControl: true loads the controls from the object
        /// and returns 0, and false stores the controls into the object and returns the ORed
        /// ERROR_CODE bits.
        /// </summary>
        int f_UpdateData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool blnSetControl)
        {
            int intError = 0;
            if (blnSetControl)
            {
                // オブジェクトからダイアログへ
                this.chkAppExitByMainClose.Checked = m_optOptionSetting.Resident;
                this.chkAutoUpdate.Checked = m_optOptionSetting.ProjectorInfoAutoUpdate;
                this.chkSaveTransportLog.Checked = m_optOptionSetting.SaveTransportLog;
                this.edtSaveTransportLog.Text = m_optOptionSetting.TransportLogPath;
                this.edtAutoUpdateInterval.Text = m_optOptionSetting.AutoUpdateInterval.ToString();
                this.chkSaveScheduleLog.Checked = m_optOptionSetting.SaveScheduleLog;
                this.edtSaveScheduleLog.Text = m_optOptionSetting.ScheduleLogPath;
                this.chkCommunicateGroupID.Checked = m_optOptionSetting.CommunicateGroupID;
                // CheckedChanged fires only when a value changes, so enabling is refreshed
                // explicitly in case the loaded values equal the designer defaults.
                f_UpdateEnable();
            }
            else
            {
                // ダイアログからオブジェクトへ
                m_optOptionSetting.Resident = this.chkAppExitByMainClose.Checked;
                m_optOptionSetting.ProjectorInfoAutoUpdate = this.chkAutoUpdate.Checked;
                m_optOptionSetting.SaveTransportLog = this.chkSaveTransportLog.Checked;
                m_optOptionSetting.CommunicateGroupID = this.chkCommunicateGroupID.Checked;

                // The rooted-path rule applies only while logging is checked, but the length rule
                // applies either way; an empty path with logging off passes both and is stored.
                // For example, a checked box with "logs\x" sets 0x01 and leaves the stored path
                // unchanged.
                if ((!Path.IsPathRooted(this.edtSaveTransportLog.Text)) && this.chkSaveTransportLog.Checked)
                {
                    intError |= (int)ERROR_CODE.EC_TRANSPORTLOGPATH;
                }
                else if (this.edtSaveTransportLog.Text.Length > LOG_NAME_MAXLENGTH)
                {
                    intError |= (int)ERROR_CODE.EC_OVERTRANSPORTLOGPATH;
                }
                else
                {
                    m_optOptionSetting.TransportLogPath = this.edtSaveTransportLog.Text;
                }

                try
                {
                    // If parsing fails, the previous interval stays in the object; a parsed value
                    // is stored even when it lies outside the bounds.
                    m_optOptionSetting.AutoUpdateInterval = int.Parse(this.edtAutoUpdateInterval.Text);
                }
                catch (Exception)
                {
                    if (this.chkAutoUpdate.Checked)
                    {
                         intError |= (int)ERROR_CODE.EC_UPDATEINTERVAL;
                    }
                }
                // The range test runs on whatever the object now holds, so after a failed parse it
                // checks the old value. Both failures set the same bit, and only while auto update
                // is checked; for example, "0" is stored as 0 and raises 0x04.
                if ((m_optOptionSetting.AutoUpdateInterval > FormOptionSetting.AUTOUPDATEINTERVAL_MAX) ||
                    (m_optOptionSetting.AutoUpdateInterval < FormOptionSetting.AUTOUPDATEINTERVAL_MIN))
                {
                    if (this.chkAutoUpdate.Checked)
                    {
                        intError |= (int)ERROR_CODE.EC_UPDATEINTERVAL;
                    }
                }

                // The schedule log follows the same rooted and length rules as the transport log,
                // with bits 0x02 and 0x20.
                m_optOptionSetting.SaveScheduleLog = this.chkSaveScheduleLog.Checked;
                if ((!Path.IsPathRooted(this.edtSaveScheduleLog.Text)) && this.chkSaveScheduleLog.Checked)
                {
                    intError |= (int)ERROR_CODE.EC_SCHEDULELOGPATH;
                }
                else if (this.edtSaveScheduleLog.Text.Length > LOG_NAME_MAXLENGTH)
                {
                    intError |= (int)ERROR_CODE.EC_OVERSCHEDULELOGPATH;
                }
                else
                {
                    m_optOptionSetting.ScheduleLogPath = this.edtSaveScheduleLog.Text;
                }
        
            }
            return intError;
        }

        /// <summary>
        /// 表示条件を設定する
        /// </summary>
        private void f_UpdateEnable()
        {
            // Each path box with its browse button, and the interval box, are enabled only while
            // their checkbox is checked.
            this.edtSaveTransportLog.Enabled = this.chkSaveTransportLog.Checked;
            this.btnSaveTransportLog.Enabled = this.chkSaveTransportLog.Checked;
            this.edtSaveScheduleLog.Enabled = this.chkSaveScheduleLog.Checked;
            this.btnSaveScheduleLog.Enabled = this.chkSaveScheduleLog.Checked;
            this.edtAutoUpdateInterval.Enabled = this.chkAutoUpdate.Checked;
        }

        /// <summary>
        /// 後始末処理
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool b)
        {
            // When disposing, components are released first, and the finally block makes the base
            // dispose even if that throws; otherwise only the base runs.
            if (b)
            {
                try
                {
                    lf();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
                return;
            }
        }

        private void lf()
        {
            var b = components;
            // A null container is skipped.
            if (b != null)
            {
                b.Dispose();
            }
        }

        /// <summary>
        /// Designer layout: builds each control, applies its localized resources and wires its
        /// events. Both browse buttons share btnSaveTransportLog_Click. btnCancel carries
        /// DialogResult.Cancel and is the form's CancelButton, so Escape closes the dialog as
        /// Cancel would.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptionSetting));
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkAppExitByMainClose = new System.Windows.Forms.CheckBox();
            this.chkSaveTransportLog = new System.Windows.Forms.CheckBox();
            this.edtSaveTransportLog = new System.Windows.Forms.TextBox();
            this.btnSaveTransportLog = new System.Windows.Forms.Button();
            this.chkAutoUpdate = new System.Windows.Forms.CheckBox();
            this.edtAutoUpdateInterval = new System.Windows.Forms.TextBox();
            this.lblAutoUpdateInterval = new System.Windows.Forms.Label();
            this.lblAutoUpdateInterval2 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.edtSaveScheduleLog = new System.Windows.Forms.TextBox();
            this.btnSaveScheduleLog = new System.Windows.Forms.Button();
            this.chkSaveScheduleLog = new System.Windows.Forms.CheckBox();
            this.chkCommunicateGroupID = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkAppExitByMainClose
            // 
            resources.ApplyResources(this.chkAppExitByMainClose, "chkAppExitByMainClose");
            this.chkAppExitByMainClose.Name = "chkAppExitByMainClose";
            this.chkAppExitByMainClose.UseVisualStyleBackColor = true;
            // 
            // chkSaveTransportLog
            // 
            resources.ApplyResources(this.chkSaveTransportLog, "chkSaveTransportLog");
            this.chkSaveTransportLog.Name = "chkSaveTransportLog";
            this.chkSaveTransportLog.UseVisualStyleBackColor = true;
            this.chkSaveTransportLog.CheckedChanged += new System.EventHandler(this.chkSaveTransportLog_CheckedChanged);
            // 
            // edtSaveTransportLog
            // 
            this.edtSaveTransportLog.AllowDrop = true;
            resources.ApplyResources(this.edtSaveTransportLog, "edtSaveTransportLog");
            this.edtSaveTransportLog.Name = "edtSaveTransportLog";
            this.edtSaveTransportLog.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtSaveTransportLog_DragDrop);
            this.edtSaveTransportLog.DragOver += new System.Windows.Forms.DragEventHandler(this.edtSaveTransportLog_DragOver);
            // 
            // btnSaveTransportLog
            // 
            resources.ApplyResources(this.btnSaveTransportLog, "btnSaveTransportLog");
            this.btnSaveTransportLog.Name = "btnSaveTransportLog";
            this.btnSaveTransportLog.UseVisualStyleBackColor = true;
            this.btnSaveTransportLog.Click += new System.EventHandler(this.btnSaveTransportLog_Click);
            // 
            // chkAutoUpdate
            // 
            resources.ApplyResources(this.chkAutoUpdate, "chkAutoUpdate");
            this.chkAutoUpdate.Name = "chkAutoUpdate";
            this.chkAutoUpdate.UseVisualStyleBackColor = true;
            this.chkAutoUpdate.CheckedChanged += new System.EventHandler(this.chkAutoUpdate_CheckedChanged);
            // 
            // edtAutoUpdateInterval
            // 
            resources.ApplyResources(this.edtAutoUpdateInterval, "edtAutoUpdateInterval");
            this.edtAutoUpdateInterval.Name = "edtAutoUpdateInterval";
            // 
            // lblAutoUpdateInterval
            // 
            resources.ApplyResources(this.lblAutoUpdateInterval, "lblAutoUpdateInterval");
            this.lblAutoUpdateInterval.Name = "lblAutoUpdateInterval";
            // 
            // lblAutoUpdateInterval2
            // 
            resources.ApplyResources(this.lblAutoUpdateInterval2, "lblAutoUpdateInterval2");
            this.lblAutoUpdateInterval2.Name = "lblAutoUpdateInterval2";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // edtSaveScheduleLog
            // 
            this.edtSaveScheduleLog.AllowDrop = true;
            resources.ApplyResources(this.edtSaveScheduleLog, "edtSaveScheduleLog");
            this.edtSaveScheduleLog.Name = "edtSaveScheduleLog";
            this.edtSaveScheduleLog.DragDrop += new System.Windows.Forms.DragEventHandler(this.edtSaveScheduleLog_DragDrop);
            this.edtSaveScheduleLog.DragOver += new System.Windows.Forms.DragEventHandler(this.edtSaveScheduleLog_DragOver);
            // 
            // btnSaveScheduleLog
            // 
            resources.ApplyResources(this.btnSaveScheduleLog, "btnSaveScheduleLog");
            this.btnSaveScheduleLog.Name = "btnSaveScheduleLog";
            this.btnSaveScheduleLog.UseVisualStyleBackColor = true;
            this.btnSaveScheduleLog.Click += new System.EventHandler(this.btnSaveTransportLog_Click);
            // 
            // chkSaveScheduleLog
            // 
            resources.ApplyResources(this.chkSaveScheduleLog, "chkSaveScheduleLog");
            this.chkSaveScheduleLog.Name = "chkSaveScheduleLog";
            this.chkSaveScheduleLog.UseVisualStyleBackColor = true;
            this.chkSaveScheduleLog.CheckedChanged += new System.EventHandler(this.chkSaveScheduleLog_CheckedChanged);
            // 
            // chkCommunicateGroupID
            // 
            resources.ApplyResources(this.chkCommunicateGroupID, "chkCommunicateGroupID");
            this.chkCommunicateGroupID.Name = "chkCommunicateGroupID";
            this.chkCommunicateGroupID.UseVisualStyleBackColor = true;
            // 
            // FormOptionSetting
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkCommunicateGroupID);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblAutoUpdateInterval2);
            this.Controls.Add(this.lblAutoUpdateInterval);
            this.Controls.Add(this.edtAutoUpdateInterval);
            this.Controls.Add(this.chkAutoUpdate);
            this.Controls.Add(this.btnSaveScheduleLog);
            this.Controls.Add(this.btnSaveTransportLog);
            this.Controls.Add(this.edtSaveScheduleLog);
            this.Controls.Add(this.edtSaveTransportLog);
            this.Controls.Add(this.chkSaveScheduleLog);
            this.Controls.Add(this.chkSaveTransportLog);
            this.Controls.Add(this.chkAppExitByMainClose);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptionSetting";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormOptionSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
       
        private Button btnCancel;
        private CheckBox chkAppExitByMainClose;
        private CheckBox chkSaveTransportLog;
        private TextBox edtSaveTransportLog;
        private Button btnSaveTransportLog;
        private CheckBox chkAutoUpdate;
        private TextBox edtAutoUpdateInterval;
        private Label lblAutoUpdateInterval;
        private Label lblAutoUpdateInterval2;
        private Button btnOK;
        private Container components;
        private TextBox edtSaveScheduleLog;
        private Button btnSaveScheduleLog;
        private CheckBox chkSaveScheduleLog;
        private CheckBox chkCommunicateGroupID;
        /// <summary>
        /// The object the dialog edits; the constructor starts it as a fresh COptionSetting and the
        /// OptionSetting property replaces it.
        /// </summary>
        protected COptionSetting m_optOptionSetting;
        /// <summary>
        /// Source of every message and title string the dialog shows.
        /// </summary>
        private CommonLib.CResourceAccess m_Resources;
  }
}
