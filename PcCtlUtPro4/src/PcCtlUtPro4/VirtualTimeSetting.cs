namespace PcCtlUtPro4
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class VirtualTimeSetting : Form
    {
        private Button btnCancel;
        private Button btnOK;
        private TextBox txtAcceleration;
        private DateTimePicker dateStartTime;
        private DateTimePicker dateStartDate;
        private Label lblAcceleration;
        private Label lblStartTime;
        private Label lblStartDate;
        private CheckBox chkTimeBase;
        private Container components = null;
        protected bool m_VirtualDateMode;
        protected int m_VirtualTimeIncrease;
        /// <summary>
        /// Holds a boxed DateTime. Readers must unbox it with a (DateTime) cast.
        /// </summary>
        protected ValueType m_VirtualDate;

        public VirtualTimeSetting()
        {
            this.InitializeComponent();
            this.m_VirtualDateMode = false;
            this.m_VirtualTimeIncrease = 1;
            this.m_VirtualDate = DateTime.Now;
        }

        /// <summary>
        /// Shows the current settings (set through the properties before showing).
        /// </summary>
        private void VirtualTimeSetting_Load(object sender, EventArgs e)
        {
            DateTime dtVirtual = (DateTime)this.m_VirtualDate;
            this.dateStartDate.Value = dtVirtual.Date;
            this.dateStartTime.Value = dtVirtual;
            this.txtAcceleration.Text = this.m_VirtualTimeIncrease.ToString();
            this.chkTimeBase.Checked = this.m_VirtualDateMode;
            this.chkTimeBase_CheckedChanged(this.chkTimeBase, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When checked, the start is DateTime.Now at the moment OK is pressed, not when the
            // dialog was opened.
            if (this.chkTimeBase.Checked)
            {
                this.m_VirtualDateMode = true;
                this.m_VirtualDate = DateTime.Now;
            }
            else
            {
                this.m_VirtualDateMode = false;
                // The date comes from one picker and the time of day from the other, and
                // milliseconds are dropped. For example, 2010-03-05 and 14:30:15 give 2010-03-05
                // 14:30:15.
                this.m_VirtualDate = new DateTime(this.dateStartDate.Value.Year, this.dateStartDate.Value.Month, this.dateStartDate.Value.Day, this.dateStartTime.Value.Hour, this.dateStartTime.Value.Minute, this.dateStartTime.Value.Second);
            }
            // This runs after the mode and date are stored. If the text is not an integer, the
            // dialog stays open with DialogResult unset, and the caller reads nothing.
            if (!int.TryParse(this.txtAcceleration.Text, out this.m_VirtualTimeIncrease)) return;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The pickers are only read when the box is unchecked, so they are disabled while it is
        /// checked.
        /// </summary>
        private void chkTimeBase_CheckedChanged(object sender, EventArgs e)
        {
            this.dateStartDate.Enabled = !this.chkTimeBase.Checked;
            this.dateStartTime.Enabled = !this.chkTimeBase.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(VirtualTimeSetting));
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.txtAcceleration = new TextBox();
            this.dateStartTime = new DateTimePicker();
            this.dateStartDate = new DateTimePicker();
            this.lblAcceleration = new Label();
            this.lblStartTime = new Label();
            this.lblStartDate = new Label();
            this.chkTimeBase = new CheckBox();
            base.SuspendLayout();
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            manager.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            manager.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
            this.btnOK.Font = null;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.txtAcceleration.AccessibleDescription = null;
            this.txtAcceleration.AccessibleName = null;
            manager.ApplyResources(this.txtAcceleration, "txtAcceleration");
            this.txtAcceleration.BackgroundImage = null;
            this.txtAcceleration.Font = null;
            this.txtAcceleration.Name = "txtAcceleration";
            this.dateStartTime.AccessibleDescription = null;
            this.dateStartTime.AccessibleName = null;
            manager.ApplyResources(this.dateStartTime, "dateStartTime");
            this.dateStartTime.BackgroundImage = null;
            this.dateStartTime.CalendarFont = null;
            this.dateStartTime.CustomFormat = null;
            this.dateStartTime.Font = null;
            this.dateStartTime.Format = DateTimePickerFormat.Time;
            this.dateStartTime.Name = "dateStartTime";
            this.dateStartTime.ShowUpDown = true;
            this.dateStartDate.AccessibleDescription = null;
            this.dateStartDate.AccessibleName = null;
            manager.ApplyResources(this.dateStartDate, "dateStartDate");
            this.dateStartDate.BackgroundImage = null;
            this.dateStartDate.CalendarFont = null;
            this.dateStartDate.Font = null;
            DateTime time = new DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dateStartDate.MaxDate = new DateTime(0x802, 12, 0x1f, 0, 0, 0, 0);
            this.dateStartDate.MinDate = time;
            this.dateStartDate.Name = "dateStartDate";
            this.lblAcceleration.AccessibleDescription = null;
            this.lblAcceleration.AccessibleName = null;
            manager.ApplyResources(this.lblAcceleration, "lblAcceleration");
            this.lblAcceleration.Font = null;
            this.lblAcceleration.Name = "lblAcceleration";
            this.lblStartTime.AccessibleDescription = null;
            this.lblStartTime.AccessibleName = null;
            manager.ApplyResources(this.lblStartTime, "lblStartTime");
            this.lblStartTime.Font = null;
            this.lblStartTime.Name = "lblStartTime";
            this.lblStartDate.AccessibleDescription = null;
            this.lblStartDate.AccessibleName = null;
            manager.ApplyResources(this.lblStartDate, "lblStartDate");
            this.lblStartDate.Font = null;
            this.lblStartDate.Name = "lblStartDate";
            this.chkTimeBase.AccessibleDescription = null;
            this.chkTimeBase.AccessibleName = null;
            manager.ApplyResources(this.chkTimeBase, "chkTimeBase");
            this.chkTimeBase.BackgroundImage = null;
            this.chkTimeBase.Font = null;
            this.chkTimeBase.Name = "chkTimeBase";
            this.chkTimeBase.UseVisualStyleBackColor = true;
            this.chkTimeBase.CheckedChanged += new EventHandler(this.chkTimeBase_CheckedChanged);
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.txtAcceleration);
            base.Controls.Add(this.dateStartTime);
            base.Controls.Add(this.dateStartDate);
            base.Controls.Add(this.lblAcceleration);
            base.Controls.Add(this.lblStartTime);
            base.Controls.Add(this.lblStartDate);
            base.Controls.Add(this.chkTimeBase);
            this.Font = null;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "VirtualTimeSetting";
            base.Load += new EventHandler(this.VirtualTimeSetting_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public int VirtualTimeIncrease
        {
            get
            {
                return this.m_VirtualTimeIncrease;
            }
            set
            {
                this.m_VirtualTimeIncrease = value;
            }
        }

        public ValueType VirtualDate
        {
            get
            {
                return this.m_VirtualDate;
            }
            set
            {
                this.m_VirtualDate = value;
            }
        }

        public bool VirtualDateMode
        {
            get
            {
                return this.m_VirtualDateMode;
            }
            set
            {
                this.m_VirtualDateMode = value;
            }
        }
    }
}
