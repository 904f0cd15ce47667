/*
 * Shows a modal month calendar in which the user either marks and unmarks non-operating days in a
 * CNoOperatingDate collection or picks a single date. On load, f_InitCalendar binds the 42 day
 * labels to an array of CalenderDateControlProperty cells and sets the starting date, then
 * f_InitMode adjusts the layout for the chosen mode. Every navigation or edit sets
 * m_dtCurrentSelect, calls f_UpdateCarendar to redraw the grid, then calls f_UpdateButtonEnable.
 * Edits go straight into the NoOperatingDate object, and the caller reads the outcome from
 * DialogResult, NoOperatingDate and CurrentSelect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace PcCtlUtPro4
{
    public partial class FormSettingNoOperatingDate : Form
    {
        /// <summary>
        /// Multi-select lets the user toggle days in the non-operating set; single-select hides the
        /// Select and Deselect buttons, and a double click on a day closes the dialog with OK.
        /// </summary>
        public enum CALENDARMODE
        {
            CM_MULTISELECT,
            CM_SINGLESELECT
        }

        /// <summary>
        /// FIRST_YEAR and LAST_YEAR bound month navigation and decide which grid cells are enabled:
        /// only days from 1 January of FIRST_YEAR through 31 December of LAST_YEAR can be shown or
        /// clicked.
        /// </summary>
        public const Int32 FIRST_YEAR = 2000;
        public const Int32 LAST_YEAR = 2050;
        /// <summary>
        /// Six rows of seven days, so any month fits whatever weekday it starts on; it must equal
        /// the number of lblCalendarDayN fields.
        /// </summary>
        public const Int32 MAX_CALENDAR_DAYS = 42;

        /// <summary>
        /// Holds a boxed DateTime and is null until set; every method that reads it casts it to
        /// DateTime, so it must be set before the grid is drawn.
        /// </summary>
        private ValueType m_dtCurrentSelect = null;
        /// <summary>
        /// One entry per grid cell, in display order, created by f_InitCalendar and refilled with
        /// dates by each f_UpdateCarendar call.
        /// </summary>
        private CalenderDateControlProperty[] m_aryCalenderDateControlProperty = null;
        /// <summary>
        /// Edits are applied directly to this object, so closing with Cancel does not roll back
        /// days added or removed while the dialog was open.
        /// </summary>
        private CNoOperatingDate m_NoOperatingDate = null;
        private CALENDARMODE m_cmCalendarMode = CALENDARMODE.CM_MULTISELECT;
        private string m_strTitle = null;

        #region プロパティ

        /// <summary>
        /// A caller can replace the collection before showing the form to edit an existing set;
        /// each constructor starts with an empty one.
        /// </summary>
        public CNoOperatingDate NoOperatingDate
        {
            get { return m_NoOperatingDate; }
            set { m_NoOperatingDate = value; }
        }

        /// <summary>
        /// In multi-select mode a value set before the form loads is replaced by today's date; in
        /// single-select mode it is kept and must be a DateTime with no time part so its cell gets
        /// highlighted.
        /// </summary>
        public ValueType CurrentSelect
        {
            get { return m_dtCurrentSelect; }
            set { m_dtCurrentSelect = value; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// A non-null strTitle replaces the form caption when the form loads.
        /// </summary>
        public FormSettingNoOperatingDate(CALENDARMODE mode, 
                                          string strTitle)
        {
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            m_cmCalendarMode = mode;
            m_strTitle = strTitle;
        }

        public FormSettingNoOperatingDate(CALENDARMODE mode)
        {
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            m_cmCalendarMode = mode;
            m_strTitle = null;
        }

        public FormSettingNoOperatingDate()
        {
            InitializeComponent();
            m_NoOperatingDate = new CNoOperatingDate();
            m_cmCalendarMode = CALENDARMODE.CM_MULTISELECT;
            m_strTitle = null;
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Image index 0 of this list is the marker that f_UpdateCarendar puts on non-operating
        /// days.
        /// </summary>
        private System.Windows.Forms.ImageList imgNoOperatingDate;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnDeselect;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnToday;
        private System.Windows.Forms.Button btnLastMonth;
        private System.Windows.Forms.Button btnNextMonth;
        private System.Windows.Forms.Label lblCarendarMonth;
        private System.Windows.Forms.Label lblCalendarBorder;
        /// <summary>
        /// Column headers Sunday through Saturday, matching the order in which f_UpdateCarendar
        /// fills the day cells.
        /// </summary>
        private System.Windows.Forms.Label lblCalendarDOW0;
        private System.Windows.Forms.Label lblCalendarDOW1;
        private System.Windows.Forms.Label lblCalendarDOW2;
        private System.Windows.Forms.Label lblCalendarWOD3;
        private System.Windows.Forms.Label lblCalendarWOD4;
        private System.Windows.Forms.Label lblCalendarWOD5;
        private System.Windows.Forms.Label lblCalendarWOD6;
        /// <summary>
        /// These 42 fields must keep the exact names lblCalendarDay0 to lblCalendarDay41, because
        /// f_InitCalendar finds them by name through reflection.
        /// </summary>
        private System.Windows.Forms.Label lblCalendarDay0;
        private System.Windows.Forms.Label lblCalendarDay1;
        private System.Windows.Forms.Label lblCalendarDay2;
        private System.Windows.Forms.Label lblCalendarDay3;
        private System.Windows.Forms.Label lblCalendarDay4;
        private System.Windows.Forms.Label lblCalendarDay5;
        private System.Windows.Forms.Label lblCalendarDay6;
        private System.Windows.Forms.Label lblCalendarDay7;
        private System.Windows.Forms.Label lblCalendarDay8;
        private System.Windows.Forms.Label lblCalendarDay9;
        private System.Windows.Forms.Label lblCalendarDay10;
        private System.Windows.Forms.Label lblCalendarDay11;
        private System.Windows.Forms.Label lblCalendarDay12;
        private System.Windows.Forms.Label lblCalendarDay13;
        private System.Windows.Forms.Label lblCalendarDay14;
        private System.Windows.Forms.Label lblCalendarDay15;
        private System.Windows.Forms.Label lblCalendarDay16;
        private System.Windows.Forms.Label lblCalendarDay17;
        private System.Windows.Forms.Label lblCalendarDay18;
        private System.Windows.Forms.Label lblCalendarDay19;
        private System.Windows.Forms.Label lblCalendarDay20;
        private System.Windows.Forms.Label lblCalendarDay21;
        private System.Windows.Forms.Label lblCalendarDay22;
        private System.Windows.Forms.Label lblCalendarDay23;
        private System.Windows.Forms.Label lblCalendarDay24;
        private System.Windows.Forms.Label lblCalendarDay25;
        private System.Windows.Forms.Label lblCalendarDay26;
        private System.Windows.Forms.Label lblCalendarDay27;
        private System.Windows.Forms.Label lblCalendarDay28;
        private System.Windows.Forms.Label lblCalendarDay29;
        private System.Windows.Forms.Label lblCalendarDay30;
        private System.Windows.Forms.Label lblCalendarDay31;
        private System.Windows.Forms.Label lblCalendarDay32;
        private System.Windows.Forms.Label lblCalendarDay33;
        private System.Windows.Forms.Label lblCalendarDay34;
        private System.Windows.Forms.Label lblCalendarDay35;
        private System.Windows.Forms.Label lblCalendarDay36;
        private System.Windows.Forms.Label lblCalendarDay37;
        private System.Windows.Forms.Label lblCalendarDay38;
        private System.Windows.Forms.Label lblCalendarDay39;
        private System.Windows.Forms.Label lblCalendarDay40;
        private System.Windows.Forms.Label lblCalendarDay41;
        private System.Windows.Forms.Label lblCalendarHorizon;

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettingNoOperatingDate));
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnDeselect = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnToday = new System.Windows.Forms.Button();
            this.btnLastMonth = new System.Windows.Forms.Button();
            this.btnNextMonth = new System.Windows.Forms.Button();
            this.lblCarendarMonth = new System.Windows.Forms.Label();
            this.lblCalendarBorder = new System.Windows.Forms.Label();
            this.lblCalendarDOW0 = new System.Windows.Forms.Label();
            this.lblCalendarDOW1 = new System.Windows.Forms.Label();
            this.lblCalendarDOW2 = new System.Windows.Forms.Label();
            this.lblCalendarWOD3 = new System.Windows.Forms.Label();
            this.lblCalendarWOD4 = new System.Windows.Forms.Label();
            this.lblCalendarWOD5 = new System.Windows.Forms.Label();
            this.lblCalendarWOD6 = new System.Windows.Forms.Label();
            this.lblCalendarDay0 = new System.Windows.Forms.Label();
            this.imgNoOperatingDate = new System.Windows.Forms.ImageList(this.components);
            this.lblCalendarDay1 = new System.Windows.Forms.Label();
            this.lblCalendarDay2 = new System.Windows.Forms.Label();
            this.lblCalendarDay3 = new System.Windows.Forms.Label();
            this.lblCalendarDay4 = new System.Windows.Forms.Label();
            this.lblCalendarDay5 = new System.Windows.Forms.Label();
            this.lblCalendarDay6 = new System.Windows.Forms.Label();
            this.lblCalendarDay7 = new System.Windows.Forms.Label();
            this.lblCalendarDay8 = new System.Windows.Forms.Label();
            this.lblCalendarDay9 = new System.Windows.Forms.Label();
            this.lblCalendarDay10 = new System.Windows.Forms.Label();
            this.lblCalendarDay11 = new System.Windows.Forms.Label();
            this.lblCalendarDay12 = new System.Windows.Forms.Label();
            this.lblCalendarDay13 = new System.Windows.Forms.Label();
            this.lblCalendarDay14 = new System.Windows.Forms.Label();
            this.lblCalendarDay15 = new System.Windows.Forms.Label();
            this.lblCalendarDay16 = new System.Windows.Forms.Label();
            this.lblCalendarDay17 = new System.Windows.Forms.Label();
            this.lblCalendarDay18 = new System.Windows.Forms.Label();
            this.lblCalendarDay19 = new System.Windows.Forms.Label();
            this.lblCalendarDay20 = new System.Windows.Forms.Label();
            this.lblCalendarDay21 = new System.Windows.Forms.Label();
            this.lblCalendarDay22 = new System.Windows.Forms.Label();
            this.lblCalendarDay23 = new System.Windows.Forms.Label();
            this.lblCalendarDay24 = new System.Windows.Forms.Label();
            this.lblCalendarDay25 = new System.Windows.Forms.Label();
            this.lblCalendarDay26 = new System.Windows.Forms.Label();
            this.lblCalendarDay27 = new System.Windows.Forms.Label();
            this.lblCalendarDay28 = new System.Windows.Forms.Label();
            this.lblCalendarDay29 = new System.Windows.Forms.Label();
            this.lblCalendarDay30 = new System.Windows.Forms.Label();
            this.lblCalendarDay31 = new System.Windows.Forms.Label();
            this.lblCalendarDay32 = new System.Windows.Forms.Label();
            this.lblCalendarDay33 = new System.Windows.Forms.Label();
            this.lblCalendarDay34 = new System.Windows.Forms.Label();
            this.lblCalendarDay35 = new System.Windows.Forms.Label();
            this.lblCalendarDay36 = new System.Windows.Forms.Label();
            this.lblCalendarDay37 = new System.Windows.Forms.Label();
            this.lblCalendarDay38 = new System.Windows.Forms.Label();
            this.lblCalendarDay39 = new System.Windows.Forms.Label();
            this.lblCalendarDay40 = new System.Windows.Forms.Label();
            this.lblCalendarDay41 = new System.Windows.Forms.Label();
            this.lblCalendarHorizon = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnSelect
            // 
            this.btnSelect.AccessibleDescription = null;
            this.btnSelect.AccessibleName = null;
            resources.ApplyResources(this.btnSelect, "btnSelect");
            this.btnSelect.BackgroundImage = null;
            this.btnSelect.Font = null;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnDeselect
            // 
            this.btnDeselect.AccessibleDescription = null;
            this.btnDeselect.AccessibleName = null;
            resources.ApplyResources(this.btnDeselect, "btnDeselect");
            this.btnDeselect.BackgroundImage = null;
            this.btnDeselect.Font = null;
            this.btnDeselect.Name = "btnDeselect";
            this.btnDeselect.UseVisualStyleBackColor = true;
            this.btnDeselect.Click += new System.EventHandler(this.btnDeselect_Click);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = null;
            this.btnOK.AccessibleName = null;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.BackgroundImage = null;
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
            // btnToday
            // 
            this.btnToday.AccessibleDescription = null;
            this.btnToday.AccessibleName = null;
            resources.ApplyResources(this.btnToday, "btnToday");
            this.btnToday.BackgroundImage = null;
            this.btnToday.Font = null;
            this.btnToday.Name = "btnToday";
            this.btnToday.UseVisualStyleBackColor = true;
            this.btnToday.Click += new System.EventHandler(this.btnToday_Click);
            // 
            // btnLastMonth
            // 
            this.btnLastMonth.AccessibleDescription = null;
            this.btnLastMonth.AccessibleName = null;
            resources.ApplyResources(this.btnLastMonth, "btnLastMonth");
            this.btnLastMonth.BackgroundImage = null;
            this.btnLastMonth.Font = null;
            this.btnLastMonth.Name = "btnLastMonth";
            this.btnLastMonth.UseVisualStyleBackColor = true;
            this.btnLastMonth.Click += new System.EventHandler(this.btnLastMonth_Click);
            // 
            // btnNextMonth
            // 
            this.btnNextMonth.AccessibleDescription = null;
            this.btnNextMonth.AccessibleName = null;
            resources.ApplyResources(this.btnNextMonth, "btnNextMonth");
            this.btnNextMonth.BackgroundImage = null;
            this.btnNextMonth.Font = null;
            this.btnNextMonth.Name = "btnNextMonth";
            this.btnNextMonth.UseVisualStyleBackColor = true;
            this.btnNextMonth.Click += new System.EventHandler(this.btnNextMonth_Click);
            // 
            // lblCarendarMonth
            // 
            this.lblCarendarMonth.AccessibleDescription = null;
            this.lblCarendarMonth.AccessibleName = null;
            resources.ApplyResources(this.lblCarendarMonth, "lblCarendarMonth");
            this.lblCarendarMonth.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblCarendarMonth.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCarendarMonth.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblCarendarMonth.Name = "lblCarendarMonth";
            // 
            // lblCalendarBorder
            // 
            this.lblCalendarBorder.AccessibleDescription = null;
            this.lblCalendarBorder.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarBorder, "lblCalendarBorder");
            this.lblCalendarBorder.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCalendarBorder.Font = null;
            this.lblCalendarBorder.Name = "lblCalendarBorder";
            // 
            // lblCalendarDOW0
            // 
            this.lblCalendarDOW0.AccessibleDescription = null;
            this.lblCalendarDOW0.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW0, "lblCalendarDOW0");
            this.lblCalendarDOW0.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW0.ForeColor = System.Drawing.Color.Red;
            this.lblCalendarDOW0.Name = "lblCalendarDOW0";
            // 
            // lblCalendarDOW1
            // 
            this.lblCalendarDOW1.AccessibleDescription = null;
            this.lblCalendarDOW1.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW1, "lblCalendarDOW1");
            this.lblCalendarDOW1.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW1.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarDOW1.Name = "lblCalendarDOW1";
            // 
            // lblCalendarDOW2
            // 
            this.lblCalendarDOW2.AccessibleDescription = null;
            this.lblCalendarDOW2.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDOW2, "lblCalendarDOW2");
            this.lblCalendarDOW2.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDOW2.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarDOW2.Name = "lblCalendarDOW2";
            // 
            // lblCalendarWOD3
            // 
            this.lblCalendarWOD3.AccessibleDescription = null;
            this.lblCalendarWOD3.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD3, "lblCalendarWOD3");
            this.lblCalendarWOD3.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD3.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD3.Name = "lblCalendarWOD3";
            // 
            // lblCalendarWOD4
            // 
            this.lblCalendarWOD4.AccessibleDescription = null;
            this.lblCalendarWOD4.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD4, "lblCalendarWOD4");
            this.lblCalendarWOD4.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD4.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD4.Name = "lblCalendarWOD4";
            // 
            // lblCalendarWOD5
            // 
            this.lblCalendarWOD5.AccessibleDescription = null;
            this.lblCalendarWOD5.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD5, "lblCalendarWOD5");
            this.lblCalendarWOD5.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD5.ForeColor = System.Drawing.Color.Black;
            this.lblCalendarWOD5.Name = "lblCalendarWOD5";
            // 
            // lblCalendarWOD6
            // 
            this.lblCalendarWOD6.AccessibleDescription = null;
            this.lblCalendarWOD6.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarWOD6, "lblCalendarWOD6");
            this.lblCalendarWOD6.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarWOD6.ForeColor = System.Drawing.Color.Blue;
            this.lblCalendarWOD6.Name = "lblCalendarWOD6";
            // 
            // lblCalendarDay0
            // 
            this.lblCalendarDay0.AccessibleDescription = null;
            this.lblCalendarDay0.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay0, "lblCalendarDay0");
            this.lblCalendarDay0.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay0.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay0.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay0.Name = "lblCalendarDay0";
            this.lblCalendarDay0.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay0.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // imgNoOperatingDate
            // 
            this.imgNoOperatingDate.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgNoOperatingDate.ImageStream")));
            this.imgNoOperatingDate.TransparentColor = System.Drawing.Color.Transparent;
            this.imgNoOperatingDate.Images.SetKeyName(0, "NoOperationDate12.ico");
            // 
            // lblCalendarDay1
            // 
            this.lblCalendarDay1.AccessibleDescription = null;
            this.lblCalendarDay1.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay1, "lblCalendarDay1");
            this.lblCalendarDay1.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay1.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay1.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay1.Name = "lblCalendarDay1";
            this.lblCalendarDay1.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay1.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay2
            // 
            this.lblCalendarDay2.AccessibleDescription = null;
            this.lblCalendarDay2.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay2, "lblCalendarDay2");
            this.lblCalendarDay2.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay2.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay2.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay2.Name = "lblCalendarDay2";
            this.lblCalendarDay2.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay2.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay3
            // 
            this.lblCalendarDay3.AccessibleDescription = null;
            this.lblCalendarDay3.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay3, "lblCalendarDay3");
            this.lblCalendarDay3.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay3.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay3.Name = "lblCalendarDay3";
            this.lblCalendarDay3.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay3.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay4
            // 
            this.lblCalendarDay4.AccessibleDescription = null;
            this.lblCalendarDay4.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay4, "lblCalendarDay4");
            this.lblCalendarDay4.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay4.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay4.Name = "lblCalendarDay4";
            this.lblCalendarDay4.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay4.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay5
            // 
            this.lblCalendarDay5.AccessibleDescription = null;
            this.lblCalendarDay5.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay5, "lblCalendarDay5");
            this.lblCalendarDay5.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay5.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay5.Name = "lblCalendarDay5";
            this.lblCalendarDay5.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay5.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay6
            // 
            this.lblCalendarDay6.AccessibleDescription = null;
            this.lblCalendarDay6.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay6, "lblCalendarDay6");
            this.lblCalendarDay6.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay6.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay6.Name = "lblCalendarDay6";
            this.lblCalendarDay6.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay6.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay7
            // 
            this.lblCalendarDay7.AccessibleDescription = null;
            this.lblCalendarDay7.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay7, "lblCalendarDay7");
            this.lblCalendarDay7.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay7.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay7.Name = "lblCalendarDay7";
            this.lblCalendarDay7.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay7.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay8
            // 
            this.lblCalendarDay8.AccessibleDescription = null;
            this.lblCalendarDay8.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay8, "lblCalendarDay8");
            this.lblCalendarDay8.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay8.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay8.Name = "lblCalendarDay8";
            this.lblCalendarDay8.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay8.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay9
            // 
            this.lblCalendarDay9.AccessibleDescription = null;
            this.lblCalendarDay9.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay9, "lblCalendarDay9");
            this.lblCalendarDay9.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay9.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay9.Name = "lblCalendarDay9";
            this.lblCalendarDay9.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay9.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay10
            // 
            this.lblCalendarDay10.AccessibleDescription = null;
            this.lblCalendarDay10.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay10, "lblCalendarDay10");
            this.lblCalendarDay10.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay10.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay10.Name = "lblCalendarDay10";
            this.lblCalendarDay10.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay10.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay11
            // 
            this.lblCalendarDay11.AccessibleDescription = null;
            this.lblCalendarDay11.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay11, "lblCalendarDay11");
            this.lblCalendarDay11.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay11.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay11.Name = "lblCalendarDay11";
            this.lblCalendarDay11.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay11.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay12
            // 
            this.lblCalendarDay12.AccessibleDescription = null;
            this.lblCalendarDay12.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay12, "lblCalendarDay12");
            this.lblCalendarDay12.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay12.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay12.Name = "lblCalendarDay12";
            this.lblCalendarDay12.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay12.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay13
            // 
            this.lblCalendarDay13.AccessibleDescription = null;
            this.lblCalendarDay13.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay13, "lblCalendarDay13");
            this.lblCalendarDay13.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay13.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay13.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay13.Name = "lblCalendarDay13";
            this.lblCalendarDay13.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay13.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay14
            // 
            this.lblCalendarDay14.AccessibleDescription = null;
            this.lblCalendarDay14.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay14, "lblCalendarDay14");
            this.lblCalendarDay14.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay14.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay14.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay14.Name = "lblCalendarDay14";
            this.lblCalendarDay14.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay14.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay15
            // 
            this.lblCalendarDay15.AccessibleDescription = null;
            this.lblCalendarDay15.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay15, "lblCalendarDay15");
            this.lblCalendarDay15.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay15.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay15.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay15.Name = "lblCalendarDay15";
            this.lblCalendarDay15.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay15.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay16
            // 
            this.lblCalendarDay16.AccessibleDescription = null;
            this.lblCalendarDay16.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay16, "lblCalendarDay16");
            this.lblCalendarDay16.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay16.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay16.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay16.Name = "lblCalendarDay16";
            this.lblCalendarDay16.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay16.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay17
            // 
            this.lblCalendarDay17.AccessibleDescription = null;
            this.lblCalendarDay17.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay17, "lblCalendarDay17");
            this.lblCalendarDay17.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay17.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay17.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay17.Name = "lblCalendarDay17";
            this.lblCalendarDay17.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay17.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay18
            // 
            this.lblCalendarDay18.AccessibleDescription = null;
            this.lblCalendarDay18.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay18, "lblCalendarDay18");
            this.lblCalendarDay18.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay18.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay18.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay18.Name = "lblCalendarDay18";
            this.lblCalendarDay18.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay18.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay19
            // 
            this.lblCalendarDay19.AccessibleDescription = null;
            this.lblCalendarDay19.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay19, "lblCalendarDay19");
            this.lblCalendarDay19.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay19.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay19.Name = "lblCalendarDay19";
            this.lblCalendarDay19.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay19.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay20
            // 
            this.lblCalendarDay20.AccessibleDescription = null;
            this.lblCalendarDay20.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay20, "lblCalendarDay20");
            this.lblCalendarDay20.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay20.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay20.Name = "lblCalendarDay20";
            this.lblCalendarDay20.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay20.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay21
            // 
            this.lblCalendarDay21.AccessibleDescription = null;
            this.lblCalendarDay21.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay21, "lblCalendarDay21");
            this.lblCalendarDay21.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay21.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay21.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay21.Name = "lblCalendarDay21";
            this.lblCalendarDay21.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay21.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay22
            // 
            this.lblCalendarDay22.AccessibleDescription = null;
            this.lblCalendarDay22.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay22, "lblCalendarDay22");
            this.lblCalendarDay22.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay22.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay22.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay22.Name = "lblCalendarDay22";
            this.lblCalendarDay22.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay22.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay23
            // 
            this.lblCalendarDay23.AccessibleDescription = null;
            this.lblCalendarDay23.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay23, "lblCalendarDay23");
            this.lblCalendarDay23.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay23.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay23.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay23.Name = "lblCalendarDay23";
            this.lblCalendarDay23.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay23.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay24
            // 
            this.lblCalendarDay24.AccessibleDescription = null;
            this.lblCalendarDay24.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay24, "lblCalendarDay24");
            this.lblCalendarDay24.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay24.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay24.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay24.Name = "lblCalendarDay24";
            this.lblCalendarDay24.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay24.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay25
            // 
            this.lblCalendarDay25.AccessibleDescription = null;
            this.lblCalendarDay25.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay25, "lblCalendarDay25");
            this.lblCalendarDay25.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay25.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay25.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay25.Name = "lblCalendarDay25";
            this.lblCalendarDay25.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay25.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay26
            // 
            this.lblCalendarDay26.AccessibleDescription = null;
            this.lblCalendarDay26.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay26, "lblCalendarDay26");
            this.lblCalendarDay26.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay26.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay26.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay26.Name = "lblCalendarDay26";
            this.lblCalendarDay26.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay26.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay27
            // 
            this.lblCalendarDay27.AccessibleDescription = null;
            this.lblCalendarDay27.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay27, "lblCalendarDay27");
            this.lblCalendarDay27.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay27.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay27.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay27.Name = "lblCalendarDay27";
            this.lblCalendarDay27.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay27.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay28
            // 
            this.lblCalendarDay28.AccessibleDescription = null;
            this.lblCalendarDay28.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay28, "lblCalendarDay28");
            this.lblCalendarDay28.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay28.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay28.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay28.Name = "lblCalendarDay28";
            this.lblCalendarDay28.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay28.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay29
            // 
            this.lblCalendarDay29.AccessibleDescription = null;
            this.lblCalendarDay29.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay29, "lblCalendarDay29");
            this.lblCalendarDay29.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay29.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay29.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay29.Name = "lblCalendarDay29";
            this.lblCalendarDay29.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay29.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay30
            // 
            this.lblCalendarDay30.AccessibleDescription = null;
            this.lblCalendarDay30.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay30, "lblCalendarDay30");
            this.lblCalendarDay30.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay30.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay30.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay30.Name = "lblCalendarDay30";
            this.lblCalendarDay30.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay30.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay31
            // 
            this.lblCalendarDay31.AccessibleDescription = null;
            this.lblCalendarDay31.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay31, "lblCalendarDay31");
            this.lblCalendarDay31.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay31.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay31.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay31.Name = "lblCalendarDay31";
            this.lblCalendarDay31.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay31.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay32
            // 
            this.lblCalendarDay32.AccessibleDescription = null;
            this.lblCalendarDay32.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay32, "lblCalendarDay32");
            this.lblCalendarDay32.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay32.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay32.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay32.Name = "lblCalendarDay32";
            this.lblCalendarDay32.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay32.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay33
            // 
            this.lblCalendarDay33.AccessibleDescription = null;
            this.lblCalendarDay33.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay33, "lblCalendarDay33");
            this.lblCalendarDay33.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay33.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay33.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay33.Name = "lblCalendarDay33";
            this.lblCalendarDay33.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay33.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay34
            // 
            this.lblCalendarDay34.AccessibleDescription = null;
            this.lblCalendarDay34.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay34, "lblCalendarDay34");
            this.lblCalendarDay34.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay34.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay34.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay34.Name = "lblCalendarDay34";
            this.lblCalendarDay34.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay34.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay35
            // 
            this.lblCalendarDay35.AccessibleDescription = null;
            this.lblCalendarDay35.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay35, "lblCalendarDay35");
            this.lblCalendarDay35.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay35.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay35.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay35.Name = "lblCalendarDay35";
            this.lblCalendarDay35.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay35.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay36
            // 
            this.lblCalendarDay36.AccessibleDescription = null;
            this.lblCalendarDay36.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay36, "lblCalendarDay36");
            this.lblCalendarDay36.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay36.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalendarDay36.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay36.Name = "lblCalendarDay36";
            this.lblCalendarDay36.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay36.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay37
            // 
            this.lblCalendarDay37.AccessibleDescription = null;
            this.lblCalendarDay37.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay37, "lblCalendarDay37");
            this.lblCalendarDay37.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay37.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay37.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay37.Name = "lblCalendarDay37";
            this.lblCalendarDay37.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay37.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay38
            // 
            this.lblCalendarDay38.AccessibleDescription = null;
            this.lblCalendarDay38.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay38, "lblCalendarDay38");
            this.lblCalendarDay38.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay38.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay38.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay38.Name = "lblCalendarDay38";
            this.lblCalendarDay38.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay38.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay39
            // 
            this.lblCalendarDay39.AccessibleDescription = null;
            this.lblCalendarDay39.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay39, "lblCalendarDay39");
            this.lblCalendarDay39.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay39.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay39.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay39.Name = "lblCalendarDay39";
            this.lblCalendarDay39.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay39.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay40
            // 
            this.lblCalendarDay40.AccessibleDescription = null;
            this.lblCalendarDay40.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay40, "lblCalendarDay40");
            this.lblCalendarDay40.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay40.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay40.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay40.Name = "lblCalendarDay40";
            this.lblCalendarDay40.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay40.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarDay41
            // 
            this.lblCalendarDay41.AccessibleDescription = null;
            this.lblCalendarDay41.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarDay41, "lblCalendarDay41");
            this.lblCalendarDay41.BackColor = System.Drawing.SystemColors.Window;
            this.lblCalendarDay41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lblCalendarDay41.ImageList = this.imgNoOperatingDate;
            this.lblCalendarDay41.Name = "lblCalendarDay41";
            this.lblCalendarDay41.DoubleClick += new System.EventHandler(this.lblCalendarDay_DoubleClick);
            this.lblCalendarDay41.Click += new System.EventHandler(this.lblCalendarDay_Click);
            // 
            // lblCalendarHorizon
            // 
            this.lblCalendarHorizon.AccessibleDescription = null;
            this.lblCalendarHorizon.AccessibleName = null;
            resources.ApplyResources(this.lblCalendarHorizon, "lblCalendarHorizon");
            this.lblCalendarHorizon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCalendarHorizon.Font = null;
            this.lblCalendarHorizon.Name = "lblCalendarHorizon";
            // 
            // FormSettingNoOperatingDate
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnLastMonth);
            this.Controls.Add(this.lblCalendarHorizon);
            this.Controls.Add(this.lblCalendarDay41);
            this.Controls.Add(this.lblCalendarDay34);
            this.Controls.Add(this.lblCalendarDay27);
            this.Controls.Add(this.lblCalendarDay20);
            this.Controls.Add(this.lblCalendarDay13);
            this.Controls.Add(this.lblCalendarDay6);
            this.Controls.Add(this.lblCalendarWOD6);
            this.Controls.Add(this.lblCalendarDay40);
            this.Controls.Add(this.lblCalendarDay33);
            this.Controls.Add(this.lblCalendarDay26);
            this.Controls.Add(this.lblCalendarDay19);
            this.Controls.Add(this.lblCalendarDay12);
            this.Controls.Add(this.lblCalendarDay5);
            this.Controls.Add(this.lblCalendarWOD5);
            this.Controls.Add(this.lblCalendarDay39);
            this.Controls.Add(this.lblCalendarDay32);
            this.Controls.Add(this.lblCalendarDay25);
            this.Controls.Add(this.lblCalendarDay18);
            this.Controls.Add(this.lblCalendarDay11);
            this.Controls.Add(this.lblCalendarDay4);
            this.Controls.Add(this.lblCalendarWOD4);
            this.Controls.Add(this.lblCalendarDay38);
            this.Controls.Add(this.lblCalendarDay31);
            this.Controls.Add(this.lblCalendarDay24);
            this.Controls.Add(this.lblCalendarDay17);
            this.Controls.Add(this.lblCalendarDay10);
            this.Controls.Add(this.lblCalendarDay3);
            this.Controls.Add(this.lblCalendarWOD3);
            this.Controls.Add(this.lblCalendarDay37);
            this.Controls.Add(this.lblCalendarDay30);
            this.Controls.Add(this.lblCalendarDay23);
            this.Controls.Add(this.lblCalendarDay16);
            this.Controls.Add(this.lblCalendarDay9);
            this.Controls.Add(this.lblCalendarDay2);
            this.Controls.Add(this.lblCalendarDOW2);
            this.Controls.Add(this.lblCalendarDay36);
            this.Controls.Add(this.lblCalendarDay29);
            this.Controls.Add(this.lblCalendarDay22);
            this.Controls.Add(this.lblCalendarDay15);
            this.Controls.Add(this.lblCalendarDay8);
            this.Controls.Add(this.lblCalendarDay1);
            this.Controls.Add(this.lblCalendarDOW1);
            this.Controls.Add(this.lblCalendarDay35);
            this.Controls.Add(this.lblCalendarDay28);
            this.Controls.Add(this.lblCalendarDay21);
            this.Controls.Add(this.lblCalendarDay14);
            this.Controls.Add(this.lblCalendarDay7);
            this.Controls.Add(this.lblCalendarDay0);
            this.Controls.Add(this.lblCalendarDOW0);
            this.Controls.Add(this.lblCalendarBorder);
            this.Controls.Add(this.lblCarendarMonth);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnToday);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNextMonth);
            this.Controls.Add(this.btnDeselect);
            this.Controls.Add(this.btnSelect);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettingNoOperatingDate";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FormSettingNoOperatingDate_Load);
            this.ResumeLayout(false);

        }

        /// <summary> 
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// フォーム Loadイベント
        /// </summary>
        private void FormSettingNoOperatingDate_Load(object sender, EventArgs e)
        {
            // The calendar must be built before f_InitMode runs, since the array of cells is
            // created in f_InitCalendar.
            f_InitCalendar();
            f_InitMode();

            if (null != m_strTitle)
            {
                this.Text = m_strTitle;
            }
        }

        /// <summary>
        /// OKボタン Clickイベント
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {            
            // DialogResult is set to OK before closing, so the caller can tell this path from
            // Cancel.
            f_SubmitNoOperatingDate();

            this.Close();
        }

        /// <summary>
        /// Cancelボタン Clickイベント
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc ends up here as well.
            this.Close();
        }

        /// <summary>
        /// すべて解除メニュー Clickイベント
        /// </summary>
        private void ctxNoOperatingDateListDeselectAll_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 選択解除メニュー Clickイベント
        /// </summary>
        private void ctxNoOperatingDateListDeselect_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 先月ボタン Clickイベント
        /// </summary>
        private void btnLastMonth_Click(object sender, EventArgs e)
        {
            f_GoLastMonth();
        }

        /// <summary>
        /// 翌月ボタン Clickイベント
        /// </summary>
        private void btnNextMonth_Click(object sender, EventArgs e)
        {
            f_GoNextMonth();
        }

        /// <summary>
        /// 本日ボタン Clickイベント
        /// </summary>
        private void btnToday_Click(object sender, EventArgs e)
        {
           f_GoToday();
        }

        /// <summary>
        /// カレンダー外側ラベル Clickイベント
        /// 日付の選択します。
        /// </summary>
        private void lblCalendarDay_Click(object sender, EventArgs e)
        {
            // Finds which cell was clicked by comparing each stored label with the sender.
            foreach (CalenderDateControlProperty calDate in m_aryCalenderDateControlProperty)
            {
                if (calDate.ctlDayLabel == sender)
                {
                    // Cells outside the FIRST_YEAR to LAST_YEAR range are blank, and clicks on
                    // them leave the selection unchanged.
                    if (false == calDate.blnEnabled)
                    {
                        break;
                    }
                    f_SetCurrentDay(calDate.dtDate);
                    break;
                }
            }
        }

        /// <summary>
        /// カレンダー外側ラベル DoubleClickイベント
        /// 日付の選択を反転します。
        /// </summary>
        private void lblCalendarDay_DoubleClick(object sender, EventArgs e)
        {
            // The Click event fires before DoubleClick, so by now the selection has usually moved
            // to the double-clicked day; on a disabled cell it is still the previously selected
            // day.
            switch (m_cmCalendarMode)
            {
                case CALENDARMODE.CM_MULTISELECT:
                default:
                    //指定日の反転
                    f_ReverseCurrentDate();
                    f_UpdateCarendar();
                    f_UpdateButtonEnable();
                    break;
                // The date picked is whatever m_dtCurrentSelect holds, which the caller reads
                // through CurrentSelect.
                case CALENDARMODE.CM_SINGLESELECT:
                    //OKボタンの動作
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                    break;
            }
        }

        /// <summary>
        /// 選択ボタン Clickイベント
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Redrawing after the edit puts the marker on the day, and the button update swaps
            // which of Select and Deselect is enabled.
            f_AddCurrentDate();        
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        /// <summary>
        /// 削除ボタン Clickイベント
        /// </summary>
        private void btnDeselect_Click(object sender, EventArgs e)
        {
            f_RemoveCurrentDate();
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        /// <summary>
        /// リストビュー選択アイテム変更イベント
        /// </summary>
        private void lstNoOperatingDate_SelectedIndexChanged(object sender, EventArgs e)
        {
              
        }
        
        /// <summary>
        /// 非稼動日の確定
        /// </summary>
        private void f_SubmitNoOperatingDate()
        {
            // Only the result is set here; the edited dates are already in m_NoOperatingDate.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// 年月日に本日の日付を設定します。
        /// </summary>
        private void f_GoToday()
        {
            // DateTime.Today has no time part, so the cell compare in f_UpdateCarendar matches it.
            DateTime date = DateTime.Today;
            m_dtCurrentSelect = date;

            // カレンダー表示更新
            f_UpdateCarendar();
            f_UpdateButtonEnable();

        }

        /// <summary>
        /// FIRST_YEAR年1月1日から数えた指定日の日付を設定します。
        /// </summary>
        private void f_SetCurrentDay(Int32 intDayOffset)
        {
            // Counts intDayOffset whole days from 1 January of FIRST_YEAR; for example, 31 gives 1
            // February 2000 and 0 gives 1 January 2000.
            DateTime pddt = new DateTime(FIRST_YEAR, 1, 1);
            TimeSpan ps = new TimeSpan(intDayOffset, 0,0,0);
            DateTime dtSelect = new DateTime(ps.Ticks + pddt.Ticks);
            
            f_SetCurrentDay(dtSelect);
        }

        /// <summary>
        /// 指定日を選択日にしてカレンダーを更新します。
        /// </summary>
        private void f_SetCurrentDay(ValueType dtDate)
        {
            // The time of day is dropped so the date matches a grid cell exactly, then the grid
            // and buttons are refreshed.
            m_dtCurrentSelect = ((DateTime)dtDate).Date;
            f_UpdateCarendar();
            f_UpdateButtonEnable();
        }

        /// <summary>
        /// 前月の同じ日へ移動します（FIRST_YEAR年より前には行かない）。
        /// </summary>
        private void f_GoLastMonth()
        {
            // AddMonths clamps to the last valid day, so 31 March 2000 moves to 29 February 2000.
            DateTime dt = ((DateTime)m_dtCurrentSelect).AddMonths(-1);
            // Moving back from January of FIRST_YEAR would land in the previous year, so the move
            // is skipped and the view stays put.
            if (dt.Year >= FIRST_YEAR)
            {
                f_SetCurrentDay(dt);
            }
        }

        /// <summary>
        /// 翌月の同じ日へ移動します（LAST_YEAR年より後には行かない）。
        /// </summary>
        private void f_GoNextMonth()
        {
            // From December of LAST_YEAR the next month falls in the following year, so the button
            // does nothing there.
            DateTime dt = ((DateTime)m_dtCurrentSelect).AddMonths(1);
            if (dt.Year <= LAST_YEAR)
            {
                f_SetCurrentDay(dt);
            }
        }

        /// <summary>
        /// 選択日の月を日曜始まりの6週で表示します。非稼動日にはアイコンを付け、
        /// 範囲外(FIRST_YEAR～LAST_YEAR)の日は空欄で選べません。
        /// </summary>
        private void f_UpdateCarendar()
        {
            // All 42 cells are refilled from the first of the selected month, the grid start and
            // the allowed range.
            DateTime dtSelect = (DateTime)m_dtCurrentSelect;
            DateTime dtFirst = new DateTime(dtSelect.Year, dtSelect.Month, 1);
            DateTime dtMin = new DateTime(FIRST_YEAR, 1, 1);
            DateTime dtMax = new DateTime(LAST_YEAR, 12, 31);
            // Steps back to the Sunday on or before the 1st; for February 2024 the 1st is a
            // Thursday (DayOfWeek 4), so cell 0 is 28 January and cell 4 is 1 February.
            DateTime dtDay = dtFirst.AddDays(-(int)dtFirst.DayOfWeek);

            // The "Y" format gives the year and month in the current culture's pattern.
            lblCarendarMonth.Text = dtSelect.ToString("Y");
            foreach (CalenderDateControlProperty calDate in m_aryCalenderDateControlProperty)
            {
                Label lbl = calDate.ctlDayLabel;
                calDate.dtDate = dtDay;
                // Leading cells before the 1st, and trailing cells in the next month, are drawn in
                // gray text; in the February 2024 example cells 33 to 41 show 1 to 9 March.
                calDate.blnLastMonth = (dtDay < dtFirst);
                calDate.blnNextMonth = (dtDay.Month != dtFirst.Month) && !calDate.blnLastMonth;
                // For January 2000 the grid starts on 26 December 1999, so cells 0 to 5 are blank
                // and disabled.
                calDate.blnEnabled = (dtDay >= dtMin && dtDay <= dtMax);
                lbl.Text = calDate.blnEnabled ? dtDay.Day.ToString() : "";
                // An ImageIndex of -1 shows no image, so only enabled non-operating days carry the
                // marker.
                lbl.ImageIndex = (calDate.blnEnabled && m_NoOperatingDate.IsNoOperatingDate(dtDay)) ? 0 : -1;
                // The selected day takes the system highlight colors; this overrides the gray or
                // normal text color that other cells get.
                if (dtDay == dtSelect)
                {
                    lbl.BackColor = SystemColors.Highlight;
                    lbl.ForeColor = SystemColors.HighlightText;
                }
                else
                {
                    lbl.BackColor = SystemColors.Window;
                    // These colors overwrite whatever the designer set for the cell on every
                    // redraw.
                    lbl.ForeColor = (calDate.blnLastMonth || calDate.blnNextMonth) ? SystemColors.GrayText : SystemColors.WindowText;
                }
                dtDay = dtDay.AddDays(1);
            }
        }
        

        /// <summary>
        /// カレンダーの日付にラベルオブジェクトを設定します。
        /// </summary>
        private void f_InitCalendar()
        {
            Int32 i = 0; 
             
            // Cell i is shown at row i / 7 and column i % 7, which lines up with DayOfWeek because
            // the grid starts on a Sunday.
            m_aryCalenderDateControlProperty = new CalenderDateControlProperty[MAX_CALENDAR_DAYS];
            for (i = 0; i < MAX_CALENDAR_DAYS; i++)
            {
                m_aryCalenderDateControlProperty[i] = new CalenderDateControlProperty();
                // The lookup goes by field name, so renaming a designer field breaks it.
                Label objDay = (Label)f_FindControlByFieldName(this, "lblCalendarDay" + i.ToString());
                if (null == objDay)
                {
                    // If a label is not found the method returns at once: the remaining cells get
                    // no label and no starting date is set.
                    return;
                }
                m_aryCalenderDateControlProperty[i].ctlDayLabel = objDay;
            }

            // Multi-select always opens on today; single-select opens on the CurrentSelect date
            // the caller supplied.
            switch (m_cmCalendarMode)
            {
                case CALENDARMODE.CM_MULTISELECT:
                default:
                    // 今日を設定
                    f_GoToday();
                    break;
                // No starting date is set here, so m_dtCurrentSelect must already hold a DateTime
                // or the cast in f_UpdateCarendar fails.
                case CALENDARMODE.CM_SINGLESELECT:
                    
                    f_UpdateCarendar();
                    f_UpdateButtonEnable();
                    break;
            }
        }


        /// <summary>
        /// モードに応じてダイアログの初期状態を変更します。
        /// </summary>
        private void f_InitMode()
        {
            // Single-select removes the Select and Deselect buttons and moves OK and Cancel up
            // into their places.
            if (m_cmCalendarMode == CALENDARMODE.CM_SINGLESELECT)
            {
                this.btnDeselect.Visible = false;
                this.btnSelect.Visible = false;
                this.btnDeselect.Enabled = false;
                this.btnSelect.Enabled = false;

                //非表示に移動
                int x = this.Height - btnOK.Top;
                // Keeps the gap from the OK button's top to the form bottom, measured now from the
                // Select button's top; for example Height 400, OK top 340 and Select top 300 give
                // Height 360. The gap is taken before the buttons move.
                this.Height = (btnSelect.Top + x);
                // 上ボタンをずらす
                this.btnCancel.Top = this.btnDeselect.Top;
                // OK and Cancel take the rows of the hidden Select and Deselect buttons.
                this.btnOK.Top = this.btnSelect.Top;
            }
        }

        /// <summary>
        /// フォーム内に指定されたコントロールを取り出す
        /// </summary>
        /// <param name="frm">コントロールが含まれているフォーム</param>
        /// <param name="name">取り出したいコントロール名</param>
        /// <returns></returns>
        private object f_FindControlByFieldName(Form frm, string name)
        {
            FieldInfo f;
            PropertyInfo p;
            Type t = frm.GetType();

            // A declared property of that name is tried first, and only members declared on the
            // runtime type of frm itself are searched, not those of its base classes.
            p = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            if (null != p)
            {
                return p.GetValue(frm, null);
            }


            // The designer controls are private fields, so they are found by this second lookup.
            f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            if (null != f)
            {
                return f.GetValue(frm);
            }

            // Null when neither a property nor a field has the name; f_InitCalendar checks for
            // this.
            return null;
        }


        /// <summary>
        /// 非稼働日を反転します。
        /// </summary>
        private void f_ReverseCurrentDate()
        {
            // Toggles the selected date: removes it if it is already non-operating, otherwise adds
            // it.
            if (m_NoOperatingDate.IsNoOperatingDate(m_dtCurrentSelect))
            {
                m_NoOperatingDate.Remove(m_dtCurrentSelect);
            }
            else
            {
                m_NoOperatingDate.Add(m_dtCurrentSelect);
            }
        }
        
        /// <summary>
        /// 指定した日付を非稼働日として追加します。
        /// </summary>
        private void f_AddCurrentDate()
        {
            // Passes the boxed selected date; what happens with a date already in the set is up to
            // CNoOperatingDate.Add.
            m_NoOperatingDate.Add(m_dtCurrentSelect);
        }

        /// <summary>
        /// 指定した日付を非稼働日から削除します。 
        /// </summary>
        private void f_RemoveCurrentDate()
        {
            // Removes the selected date from the set; whether a date that is not in the set is
            // ignored is up to CNoOperatingDate.Remove.
            m_NoOperatingDate.Remove(m_dtCurrentSelect);
        }

        /// <summary>
        /// 非稼働日リストビューを更新します。
        /// </summary>
        private void f_UpdateListView()
        {
        }

        /// <summary>
        /// ボタンの表示を適切な状態に変更します。
        /// </summary>
        private void f_UpdateButtonEnable()
        {
            switch (m_cmCalendarMode)
            {
                case CALENDARMODE.CM_MULTISELECT:
                default:
                    // Exactly one of Select and Deselect is enabled: Deselect when the selected
                    // day is already non-operating, Select when it is not.
                    if (m_NoOperatingDate.IsNoOperatingDate(m_dtCurrentSelect))
                    {
                        //選択カレント日付が非稼働日
                        btnDeselect.Enabled = true;
                        // Focus moves to the other button before the focused one is disabled, so
                        // keyboard focus stays on the button that can act next instead of jumping
                        // elsewhere.
                        if (btnSelect.Focused)
                        {
                            btnDeselect.Focus();
                        }
                        btnSelect.Enabled = false;
                    }
                    else
                    {
                        //選択カレント日付が非稼働日でない
                        btnSelect.Enabled = true;
                        if (btnDeselect.Focused)
                        {
                            btnSelect.Focus();
                        }
                        btnDeselect.Enabled = false;
                    }
                    break;
                // In single-select mode both buttons stay hidden and disabled, as f_InitMode left
                // them.
                case CALENDARMODE.CM_SINGLESELECT:
                    break;
            }
        }
        
    }
}
