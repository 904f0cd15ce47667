/*
 * Edits one schedule entry in a dialog: its target (a single projector or a group), the function
 * with its advanced setting, the time of day, a weekday or date-range duration, the enable flag
 * and a comment. The caller builds the form with a schedule manager, an add or edit mode and the
 * projector data, and may set ScheduleData before showing it. Load fills the target, duration and
 * function lists in f_Init, then f_UpdateData(false) copies the schedule object into the controls.
 * Control events keep enable states, date limits and dependent lists in step. The Entry button
 * runs f_UpdateData(true), which writes the controls back into that same object, and closes the
 * dialog with OK.
 */
#define DEBUG
#undef DEBUGTRACE

using System;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using CommonLib;
using PJData;

namespace PcCtlUtPro4
{
	/// <summary>Form for Schedule Edit</summary>
	public partial class FormScheduleEdit : System.Windows.Forms.Form
	{
		#region Edit Mode

		/// <summary>Edit Mode</summary>
		public enum EDITMODE {
			/// <summary>New entry of Schedule</summary>
			EM_ADD,
			/// <summary>Edit of Schedule</summary>
			EM_EDIT
		}

		/// <summary>Edit Mode</summary>
		public EDITMODE Mode
		{
			// Set only by the constructor; f_UpdateEntryButton reads it, checking the manager's
			// schedule limit in EM_ADD and always enabling Entry in EM_EDIT.
			get { return m_emMode; }
		}

		#endregion Edit Modes

		#region Variables for Resources

		/// <summary>Schedule Data</summary>
		private CScheduleData m_ScheduleData;

		/// <summary>Manage Resources</summary>
		protected CResourceAccess m_Resources;

		#endregion Variables for Resources

		#region Variables for Dates
		
		/// <summary>Lower Limit of Start Date</summary>
		protected DateTime m_dtStartMin;
		
		/// <summary>Current Value of Start Date</summary>
		protected DateTime m_dtStartCurrent;
		
		/// <summary>Upper Limit of Start Date</summary>
		protected DateTime m_dtStartMax;
		
		/// <summary>Lower Limit of Finish Date</summary>
		protected DateTime m_dtFinishMin;

		/// <summary>Current Value of Finish Date</summary>
		protected DateTime m_dtFinishCurrent;

		/// <summary>Upper Limit of Finish Date</summary>
		protected DateTime m_dtFinishMax;

		#endregion	Variables for Dates

		#region Varibales for Form

		/// <summary>Form Title</summary>
		protected string m_strTitle;

		/// <summary>True-Form is initializing</summary>
		protected bool m_blnFormInit = false;

		/// <summary>Data of Projectors</summary>
		protected CPcCtlUtPro4Data m_Data;

		/// <summary>Projector DataThread List</summary>
		protected ArrayList m_aryProjectors;

		/// <summary>Form-Editing Mode</summary>
		protected EDITMODE m_emMode;

		/// <summary>Schedule Manager</summary>
		protected CScheduleManager m_smScheduleManager;

		#endregion Variables for Form

		#region Constructor

		/// <summary>Form Constructor</summary>
		public FormScheduleEdit( CScheduleManager manager
								, EDITMODE mode
								, CPcCtlUtPro4Data data
								, string strTitle )
		{
			// Becomes true only after every step below succeeds, so the finally block disposes the
			// base form only when construction throws; the exception still propagates.
			bool blnConstructed = false;
			try
			{
				InitializeComponent();
				m_smScheduleManager = manager;
				
				m_emMode = mode;
				
				// Management of Resource
				m_Resources = new CResourceAccess("PcCtlUtPro4Res",
													"PcCtlUtPro4");

				// Date setting
				m_dtStartMin = System.DateTime.Today;
				// Shared upper bound for start and finish dates; f_UpdateDateLimit clamps both
				// current dates to it.
				m_dtStartMax = new DateTime(2050, 12, 31);
				
				// Starting value only: f_UpdateDateLimit replaces the finish lower limit with the
				// current start date each time it runs.
				m_dtFinishMin =  System.DateTime.Today;
				m_dtFinishMax = new DateTime(2050, 12, 31);				
				
				// Form Title
				m_strTitle = strTitle;

				// Stays true while the form is being built and loaded; FormScheduleEdit_Load
				// clears it as its last step.
				m_blnFormInit = true;

				m_Data = data;

				// Filled by f_InitTargetProjector and bound as the projector combo's DataSource,
				// so an index in this list equals an index in cmbTargetProjector, which
				// f_UpdateData relies on when it restores a projector target.
				m_aryProjectors = new ArrayList();

				blnConstructed = true;
			}
			finally
			{
				if (false == blnConstructed) 
				{
					// Releases what the base form allocated when a step above threw.
					base.Dispose(true);
				}
			}
		}
		/// <summary>Form Constructor</summary>
		public FormScheduleEdit( CScheduleManager manager
								, EDITMODE mode
								, CPcCtlUtPro4Data data)
			:
			this (manager, mode, data, null)
		{
		}

		#endregion Constructor

		#region Destructor

		/// <summary>Destructor</summary>
		private void f_Destructor() 
		{
			// Called only from Dispose(true); the null checks cover a form whose constructor
			// stopped before these fields were assigned.
			if (null != m_Resources)
			{
				m_Resources.Dispose();
			}

			if (null != components) 
			{
				components.Dispose();
			}
		}
		#endregion Destructor
		#region [Windows Forms Designer generated code] 

		private System.Windows.Forms.TextBox edtFinish;
		private System.Windows.Forms.TextBox edtStart;
		private System.Windows.Forms.Button btnFinish;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.ComboBox cmbTargetProjector;
		private System.Windows.Forms.ComboBox cmbTargetGroup;
		private System.Windows.Forms.RadioButton optTargetProjector;
		private System.Windows.Forms.GroupBox grpTargetSelect;
		private System.Windows.Forms.RadioButton optTargetGroup;
		private System.Windows.Forms.ToolTip toolTipTarget;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chkGroupID;
		private System.Windows.Forms.ComboBox cmbTargetGroupID;
		private System.Windows.Forms.CheckBox chkSaturday;
		private System.Windows.Forms.CheckBox chkFriday;
		private System.Windows.Forms.CheckBox chkThursday;
		private System.Windows.Forms.CheckBox chkWednesday;
		private System.Windows.Forms.CheckBox chkTuesday;
		private System.Windows.Forms.CheckBox chkMonday;
		private System.Windows.Forms.CheckBox chkSunday;
		private System.Windows.Forms.CheckBox chkFinishDate;
		private System.Windows.Forms.CheckBox chkEnable;
		private System.Windows.Forms.ComboBox cmbDayOfTheWeekDate;
		private System.Windows.Forms.Label lblTimeColon;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnEntry;
		private System.Windows.Forms.TextBox edtComment;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.ComboBox cmbAdvancedSetting;
		private System.Windows.Forms.ComboBox cmbFunction;
		private System.Windows.Forms.Label lblAdvancedSetting;
		private System.Windows.Forms.Label lblFunction;
		private System.Windows.Forms.NumericUpDown udcMinute;
		private System.Windows.Forms.NumericUpDown udcHour;
		private System.Windows.Forms.Label lblStartDate;
		private System.Windows.Forms.Label lblExecutionTime;
		private System.Windows.Forms.Label lblDayOfTheWeekDate;
		private System.Windows.Forms.Label lblDuration;

		/// <summary>
		/// Owns toolTipTarget, which is created with this container, so disposing it releases the
		/// tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the controls, applies localized text and layout from the form's resources and
		/// wires the events; all seven weekday boxes share chkDayOfWeek_CheckedChanged. The hour
		/// spinner allows -1 to 24 and the minute spinner -1 to 60, one step past the valid range
		/// at each end, so the ValueChanged handlers can wrap the value around.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScheduleEdit));
			this.chkSaturday = new System.Windows.Forms.CheckBox();
			this.chkFriday = new System.Windows.Forms.CheckBox();
			this.chkThursday = new System.Windows.Forms.CheckBox();
			this.chkWednesday = new System.Windows.Forms.CheckBox();
			this.chkTuesday = new System.Windows.Forms.CheckBox();
			this.chkMonday = new System.Windows.Forms.CheckBox();
			this.chkSunday = new System.Windows.Forms.CheckBox();
			this.chkFinishDate = new System.Windows.Forms.CheckBox();
			this.chkEnable = new System.Windows.Forms.CheckBox();
			this.cmbDayOfTheWeekDate = new System.Windows.Forms.ComboBox();
			this.lblTimeColon = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnEntry = new System.Windows.Forms.Button();
			this.edtComment = new System.Windows.Forms.TextBox();
			this.lblComment = new System.Windows.Forms.Label();
			this.cmbAdvancedSetting = new System.Windows.Forms.ComboBox();
			this.cmbFunction = new System.Windows.Forms.ComboBox();
			this.lblAdvancedSetting = new System.Windows.Forms.Label();
			this.lblFunction = new System.Windows.Forms.Label();
			this.udcMinute = new System.Windows.Forms.NumericUpDown();
			this.udcHour = new System.Windows.Forms.NumericUpDown();
			this.lblStartDate = new System.Windows.Forms.Label();
			this.lblExecutionTime = new System.Windows.Forms.Label();
			this.lblDayOfTheWeekDate = new System.Windows.Forms.Label();
			this.lblDuration = new System.Windows.Forms.Label();
			this.edtFinish = new System.Windows.Forms.TextBox();
			this.edtStart = new System.Windows.Forms.TextBox();
			this.btnFinish = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.cmbTargetProjector = new System.Windows.Forms.ComboBox();
			this.cmbTargetGroup = new System.Windows.Forms.ComboBox();
			this.optTargetProjector = new System.Windows.Forms.RadioButton();
			this.grpTargetSelect = new System.Windows.Forms.GroupBox();
			this.cmbTargetGroupID = new System.Windows.Forms.ComboBox();
			this.chkGroupID = new System.Windows.Forms.CheckBox();
			this.optTargetGroup = new System.Windows.Forms.RadioButton();
			this.toolTipTarget = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.udcMinute)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udcHour)).BeginInit();
			this.grpTargetSelect.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.chkSaturday, "chkSaturday");
			this.chkSaturday.Name = "chkSaturday";
			this.chkSaturday.UseVisualStyleBackColor = true;
			this.chkSaturday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkFriday, "chkFriday");
			this.chkFriday.Name = "chkFriday";
			this.chkFriday.UseVisualStyleBackColor = true;
			this.chkFriday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkThursday, "chkThursday");
			this.chkThursday.Name = "chkThursday";
			this.chkThursday.UseVisualStyleBackColor = true;
			this.chkThursday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkWednesday, "chkWednesday");
			this.chkWednesday.Name = "chkWednesday";
			this.chkWednesday.UseVisualStyleBackColor = true;
			this.chkWednesday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkTuesday, "chkTuesday");
			this.chkTuesday.Name = "chkTuesday";
			this.chkTuesday.UseVisualStyleBackColor = true;
			this.chkTuesday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkMonday, "chkMonday");
			this.chkMonday.Name = "chkMonday";
			this.chkMonday.UseVisualStyleBackColor = true;
			this.chkMonday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkSunday, "chkSunday");
			this.chkSunday.Name = "chkSunday";
			this.chkSunday.UseVisualStyleBackColor = true;
			this.chkSunday.CheckedChanged += new System.EventHandler(this.chkDayOfWeek_CheckedChanged);
			resources.ApplyResources(this.chkFinishDate, "chkFinishDate");
			this.chkFinishDate.Name = "chkFinishDate";
			this.chkFinishDate.UseVisualStyleBackColor = true;
			this.chkFinishDate.CheckedChanged += new System.EventHandler(this.chkFinishDate_CheckedChanged);
			resources.ApplyResources(this.chkEnable, "chkEnable");
			this.chkEnable.Checked = true;
			this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnable.Name = "chkEnable";
			this.chkEnable.UseVisualStyleBackColor = true;
			this.cmbDayOfTheWeekDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDayOfTheWeekDate.FormattingEnabled = true;
			resources.ApplyResources(this.cmbDayOfTheWeekDate, "cmbDayOfTheWeekDate");
			this.cmbDayOfTheWeekDate.Name = "cmbDayOfTheWeekDate";
			this.cmbDayOfTheWeekDate.SelectedIndexChanged += new System.EventHandler(this.cmbDayOfTheWeekDate_SelectedIndexChanged);
			resources.ApplyResources(this.lblTimeColon, "lblTimeColon");
			this.lblTimeColon.Name = "lblTimeColon";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			resources.ApplyResources(this.btnEntry, "btnEntry");
			this.btnEntry.Name = "btnEntry";
			this.btnEntry.UseVisualStyleBackColor = true;
			this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
			resources.ApplyResources(this.edtComment, "edtComment");
			this.edtComment.Name = "edtComment";
			resources.ApplyResources(this.lblComment, "lblComment");
			this.lblComment.Name = "lblComment";
			this.cmbAdvancedSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAdvancedSetting.FormattingEnabled = true;
			resources.ApplyResources(this.cmbAdvancedSetting, "cmbAdvancedSetting");
			this.cmbAdvancedSetting.Name = "cmbAdvancedSetting";
			this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFunction.FormattingEnabled = true;
			resources.ApplyResources(this.cmbFunction, "cmbFunction");
			this.cmbFunction.Name = "cmbFunction";
			this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
			resources.ApplyResources(this.lblAdvancedSetting, "lblAdvancedSetting");
			this.lblAdvancedSetting.Name = "lblAdvancedSetting";
			resources.ApplyResources(this.lblFunction, "lblFunction");
			this.lblFunction.Name = "lblFunction";
			resources.ApplyResources(this.udcMinute, "udcMinute");
			this.udcMinute.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
			this.udcMinute.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
			this.udcMinute.Name = "udcMinute";
			this.udcMinute.ValueChanged += new System.EventHandler(this.udcMinute_ValueChanged);
			resources.ApplyResources(this.udcHour, "udcHour");
			this.udcHour.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
			this.udcHour.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
			this.udcHour.Name = "udcHour";
			this.udcHour.ValueChanged += new System.EventHandler(this.udcHour_ValueChanged);
			resources.ApplyResources(this.lblStartDate, "lblStartDate");
			this.lblStartDate.Name = "lblStartDate";
			resources.ApplyResources(this.lblExecutionTime, "lblExecutionTime");
			this.lblExecutionTime.Name = "lblExecutionTime";
			resources.ApplyResources(this.lblDayOfTheWeekDate, "lblDayOfTheWeekDate");
			this.lblDayOfTheWeekDate.Name = "lblDayOfTheWeekDate";
			resources.ApplyResources(this.lblDuration, "lblDuration");
			this.lblDuration.Name = "lblDuration";
			this.edtFinish.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edtFinish, "edtFinish");
			this.edtFinish.Name = "edtFinish";
			this.edtFinish.ReadOnly = true;
			this.edtStart.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edtStart, "edtStart");
			this.edtStart.Name = "edtStart";
			this.edtStart.ReadOnly = true;
			resources.ApplyResources(this.btnFinish, "btnFinish");
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.UseVisualStyleBackColor = true;
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			resources.ApplyResources(this.btnStart, "btnStart");
			this.btnStart.Name = "btnStart";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			this.cmbTargetProjector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTargetProjector.FormattingEnabled = true;
			resources.ApplyResources(this.cmbTargetProjector, "cmbTargetProjector");
			this.cmbTargetProjector.Name = "cmbTargetProjector";
			this.cmbTargetProjector.SelectedIndexChanged += new System.EventHandler(this.cmbTargetProjector_SelectedIndexChanged);
			this.cmbTargetGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTargetGroup.FormattingEnabled = true;
			resources.ApplyResources(this.cmbTargetGroup, "cmbTargetGroup");
			this.cmbTargetGroup.Name = "cmbTargetGroup";
			this.cmbTargetGroup.SelectedIndexChanged += new System.EventHandler(this.cmbTargetGroup_SelectedIndexChanged);
			resources.ApplyResources(this.optTargetProjector, "optTargetProjector");
			this.optTargetProjector.Name = "optTargetProjector";
			this.optTargetProjector.TabStop = true;
			this.optTargetProjector.UseVisualStyleBackColor = true;
			this.optTargetProjector.CheckedChanged += new System.EventHandler(this.optTargetProjector_CheckedChanged);
			this.grpTargetSelect.Controls.Add(this.cmbTargetGroupID);
			this.grpTargetSelect.Controls.Add(this.chkGroupID);
			this.grpTargetSelect.Controls.Add(this.cmbTargetProjector);
			this.grpTargetSelect.Controls.Add(this.cmbTargetGroup);
			this.grpTargetSelect.Controls.Add(this.optTargetProjector);
			this.grpTargetSelect.Controls.Add(this.optTargetGroup);
			resources.ApplyResources(this.grpTargetSelect, "grpTargetSelect");
			this.grpTargetSelect.Name = "grpTargetSelect";
			this.grpTargetSelect.TabStop = false;
			this.cmbTargetGroupID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTargetGroupID.FormattingEnabled = true;
			resources.ApplyResources(this.cmbTargetGroupID, "cmbTargetGroupID");
			this.cmbTargetGroupID.Name = "cmbTargetGroupID";
			resources.ApplyResources(this.chkGroupID, "chkGroupID");
			this.chkGroupID.Name = "chkGroupID";
			this.chkGroupID.UseVisualStyleBackColor = true;
			this.chkGroupID.CheckedChanged += new System.EventHandler(this.chkGroupID_CheckedChanged);
			resources.ApplyResources(this.optTargetGroup, "optTargetGroup");
			this.optTargetGroup.Name = "optTargetGroup";
			this.optTargetGroup.TabStop = true;
			this.optTargetGroup.UseVisualStyleBackColor = true;
			this.optTargetGroup.CheckedChanged += new System.EventHandler(this.optTargetGroup_CheckedChanged);
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.grpTargetSelect);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.btnFinish);
			this.Controls.Add(this.edtStart);
			this.Controls.Add(this.edtFinish);
			this.Controls.Add(this.chkSaturday);
			this.Controls.Add(this.chkFriday);
			this.Controls.Add(this.chkThursday);
			this.Controls.Add(this.chkWednesday);
			this.Controls.Add(this.chkTuesday);
			this.Controls.Add(this.chkMonday);
			this.Controls.Add(this.chkSunday);
			this.Controls.Add(this.chkFinishDate);
			this.Controls.Add(this.chkEnable);
			this.Controls.Add(this.cmbDayOfTheWeekDate);
			this.Controls.Add(this.lblTimeColon);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnEntry);
			this.Controls.Add(this.edtComment);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.cmbAdvancedSetting);
			this.Controls.Add(this.cmbFunction);
			this.Controls.Add(this.lblAdvancedSetting);
			this.Controls.Add(this.lblFunction);
			this.Controls.Add(this.udcMinute);
			this.Controls.Add(this.udcHour);
			this.Controls.Add(this.lblStartDate);
			this.Controls.Add(this.lblExecutionTime);
			this.Controls.Add(this.lblDayOfTheWeekDate);
			this.Controls.Add(this.lblDuration);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormScheduleEdit";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormScheduleEdit_Load);
			((System.ComponentModel.ISupportInitialize)(this.udcMinute)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udcHour)).EndInit();
			this.grpTargetSelect.ResumeLayout(false);
			this.grpTargetSelect.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion [Windows Forms Designer generated code] 

		#region Methods

		#region Data access

		/// <summary>Schedule Data</summary>
		public CScheduleData ScheduleData
		{
			get
			{
				return m_ScheduleData;
			}
			// Setting this before the form loads makes f_Init show this object instead of a new
			// one; on Entry the edits are written into this same instance, so the caller reads the
			// result here.
			set
			{
				m_ScheduleData = value;
			}
		}

		/// <summary>Data of Projectors</summary>
		public CPcCtlUtPro4Data ProjectorData
		{
			get
			{
				return m_Data;
			}
			// The target lists are built from this data during Load only, so replacing it later
			// does not refresh the combo boxes.
			set
			{
				m_Data = value;
			}
		}

		#endregion Data access

		#region System Event

		/// <summary>System Event</summary>
		private void FormScheduleEdit_Load(object sender, System.EventArgs e)
		{
			// Order matters: the spinner text hooks are set first, then f_Init fills the lists and
			// loads the schedule, and only then is the init flag cleared.
			f_InitNumericUpDown();

			f_Init();

			m_blnFormInit = false;
		}

		/// <summary>System Event</summary>
		private void cmbDayOfTheWeekDate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the weekday item and 1 the date item, in the order f_Init adds them.
			f_SelectDayOfWeekDate(cmbDayOfTheWeekDate.SelectedIndex);
		}

		/// <summary>System Event</summary>
		private void cmbFunction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 while the DataSource is being replaced, and SelectedValue then
			// cannot be cast, so nothing runs.
			if(cmbFunction.SelectedIndex != -1)
				f_SelectFunction((CScheduleData.FUNCTION_ID)cmbFunction.SelectedValue);
		}

		/// <summary>System Event</summary>
		private void cmbTargetGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// With no group selected, Entry is disabled and the tooltip cleared; otherwise the
			// tooltip shows the full selected text and the schedule limit is rechecked.
			if(cmbTargetGroup.SelectedIndex == -1)
			{
				btnEntry.Enabled = false;
				this.toolTipTarget.SetToolTip(cmbTargetGroup, "");
			}
			else
			{
				this.toolTipTarget.SetToolTip(cmbTargetGroup, cmbTargetGroup.Text );
				f_UpdateEntryButton();
			}
		}

		/// <summary>System Event</summary>
		private void cmbTargetProjector_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cmbTargetProjector.SelectedIndex == -1)
			{
				btnEntry.Enabled = false;
				this.toolTipTarget.SetToolTip(cmbTargetProjector, "");
			}
			else
			{
				this.toolTipTarget.SetToolTip(cmbTargetProjector, cmbTargetProjector.Text );
				f_UpdateEntryButton();
			}
		}

		/// <summary>System Event</summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// The designer also gives this button DialogResult.Cancel, so the dialog returns
			// Cancel.
			this.Close();
		}

		/// <summary>System Event</summary>
		private void btnEntry_Click(object sender, System.EventArgs e)
		{
			// f_Entry returns 0 after saving the controls, so this branch runs on every click and
			// the dialog closes with OK.
			if(f_Entry() >= 0)
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>System Event</summary>
		private void chkFinishDate_CheckedChanged(object sender, System.EventArgs e)
		{
			f_UpdateDateEnable();
		}

		/// <summary>System Event</summary>
		private void chkDayOfWeek_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any weekday change decides again whether chkEnable can be used.
			f_UpdateEnableCheckEnable();
		}

		/// <summary>System Event</summary>
		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// The current start date is passed by reference and changes only when the calendar
			// returns OK; the clamp afterwards may also move the finish date forward.
			if (f_SelectDate(ref m_dtStartCurrent))
			{
				f_UpdateDateLimit();
			}
		}

		/// <summary>System Event</summary>
		private void btnFinish_Click(object sender, System.EventArgs e)
		{
			if (f_SelectDate(ref m_dtFinishCurrent))
			{
				f_UpdateDateLimit();
			}
		}

		/// <summary>System Event</summary>
		private void dateFinish_ValueChanged(object sender, System.EventArgs e)
		{
			f_UpdateDateLimit();
		}

		/// <summary>System Event</summary>
		private void optTargetGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			// Radio buttons raise CheckedChanged both when checked and when unchecked, so only the
			// newly checked one triggers the update; this avoids running it twice.
			if (optTargetGroup.Checked == true) 
			{
				f_UpdateTargetSelectControls();
			}
		}

		/// <summary>System Event</summary>
		private void chkGroupID_CheckedChanged(object sender, System.EventArgs e)
		{
			f_UpdateTargetSelectControls();
		}

		/// <summary>System Event</summary> 
		private void optTargetProjector_CheckedChanged(object sender, System.EventArgs e)
		{
			if(optTargetProjector.Checked == true)
			{
				f_UpdateTargetSelectControls();
			}
		}

		/// <summary>System Event</summary> 
		private void udcHour_ValueChanged(object sender, System.EventArgs e)
		{
			// Wraps the hour: from 23 the up arrow gives 24, which becomes 0, and from 0 the down
			// arrow gives -1, which becomes 23. The assignment raises ValueChanged again, which
			// then finds an in-range value and stops.
			const int MAX_HOUR = 23;
			const int MIN_HOUR = 0;

			if (this.udcHour.Value > MAX_HOUR)
			{
				this.udcHour.Value = MIN_HOUR;
			}
			else if (this.udcHour.Value < MIN_HOUR)
			{
				this.udcHour.Value = MAX_HOUR;
			}
		}

		/// <summary>System Event</summary> 
		private void udcMinute_ValueChanged(object sender, System.EventArgs e)
		{
			// Same wrap for minutes: 59 stepping up to 60 becomes 0, and 0 stepping down to -1
			// becomes 59.
			const int MAX_MINUTE = 59;
			const int MIN_MINUTE = 0;

			if (this.udcMinute.Value > MAX_MINUTE)
			{
				this.udcMinute.Value = MIN_MINUTE;
			}
			else if (this.udcMinute.Value < MIN_MINUTE)
			{
				this.udcMinute.Value = MAX_MINUTE;
			}
		}

		#endregion System Event

		#region Function Managemnet

		/// <summary>Function Managemnet</summary>
		private void f_SelectDayOfWeekDate(int index)
		{
			// Index 1 is date mode: the start and finish controls are shown, the weekday boxes
			// hidden and chkEnable always enabled. Any other index, including -1, shows the
			// weekday boxes and enables chkEnable only if at least one day is checked.
			if(index == 1)
			{
				this.lblStartDate.Visible = true;
				chkFinishDate.Visible = true;
				edtStart.Visible = true;
				edtFinish.Visible = true;
				btnStart.Visible = true;
				btnFinish.Visible = true;
				chkSunday.Visible = false;
				chkMonday.Visible = false;
				chkTuesday.Visible = false;
				chkWednesday.Visible = false;
				chkThursday.Visible = false;
				chkFriday.Visible = false;
				chkSaturday.Visible = false;
				chkEnable.Enabled = true;
			}
			else
			{
				this.lblStartDate.Visible = false;
				chkFinishDate.Visible = false;
				edtStart.Visible = false;
				edtFinish.Visible = false;
				btnStart.Visible = false;
				btnFinish.Visible = false;
				chkSunday.Visible = true;
				chkMonday.Visible = true;
				chkTuesday.Visible = true;
				chkWednesday.Visible = true;
				chkThursday.Visible = true;
				chkFriday.Visible = true;
				chkSaturday.Visible = true;
				f_UpdateEnableCheckEnable();
			}
		}

		/// <summary>Form Title</summary>
		private void f_MoveControlInitialize()
		{
			// A null title keeps the caption that came from the designer resources.
			if(m_strTitle != null) this.Text = m_strTitle;
		}

		/// <summary>Form Initialize</summary>
		private void f_Init()
		{
			// The target lists must exist before f_UpdateData selects in them, and the duration
			// and function lists must be bound before it sets their SelectedValue.
			f_InitTargetGroup();
			f_InitTargetGroupID();
			f_InitTargetProjector();

			f_MoveControlInitialize();

			ArrayList	intselect		= new ArrayList();
			// The values 0 and 1 are cast to DURATION_TYPE when saving, and index 1 is treated as
			// date mode, so the order and values of these two items must stay as they are.
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemDayOfTheWeek"), 0) );
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemDate"), 1) );
				
			cmbDayOfTheWeekDate.ValueMember			= "Value";
			cmbDayOfTheWeekDate.DisplayMember		= "Display";
			cmbDayOfTheWeekDate.DataSource		= intselect;

			// Depends on optTargetGroup at this moment, because the Adjust Layout item is added
			// only for group targets.
			f_UpdateFunction();

			// In add mode without preset data, the defaults of a new CScheduleData flow into the
			// controls.
			if(m_ScheduleData == null)
				m_ScheduleData = new CScheduleData();

			f_UpdateData(false);
		}

		/// <summary>Date selection by the calendar (single-select mode); true when OK</summary>
		private bool f_SelectDate(ref DateTime dtDate)
		{
			// The calendar dialog is created in single-select mode and disposed by the using
			// block; dtDate is written only when it returns OK.
			using (FormSettingNoOperatingDate frm = new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_SINGLESELECT))
			{
				frm.CurrentSelect = dtDate;
				if (frm.ShowDialog(this) != DialogResult.OK)
				{
					return false;
				}
				dtDate = (DateTime)frm.CurrentSelect;
				return true;
			}
		}

		/// <summary>Keeps the start date within its limits and the finish date from it to its
		/// upper limit, and shows both</summary>
		private void f_UpdateDateLimit()
		{
			// Clamps the start date, makes it the finish lower limit, then clamps the finish date.
			// Example: start yesterday and finish on the 5th while today is the 10th gives start =
			// the 10th and finish = the 10th.
			if (m_dtStartCurrent < m_dtStartMin) m_dtStartCurrent = m_dtStartMin;
			if (m_dtStartCurrent > m_dtStartMax) m_dtStartCurrent = m_dtStartMax;
			m_dtFinishMin = m_dtStartCurrent;
			if (m_dtFinishCurrent < m_dtFinishMin) m_dtFinishCurrent = m_dtFinishMin;
			if (m_dtFinishCurrent > m_dtFinishMax) m_dtFinishCurrent = m_dtFinishMax;
			edtStart.Text = m_dtStartCurrent.ToLongDateString();
			edtFinish.Text = m_dtFinishCurrent.ToLongDateString();
		}

		/// <summary>false: schedule data to controls; true: controls to schedule data</summary>
		private void f_UpdateData(bool blnSave)
		{
			CScheduleData data = m_ScheduleData;
			// The array order Sunday to Saturday fixes bit positions 0 to 6, both when the bits
			// are saved and when they are restored.
			CheckBox[] chkDays = { chkSunday, chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday };
			int i;

			if (blnSave)
			{
				// Target
				if (optTargetProjector.Checked)
				{
					// The selected item is the projector object itself because m_aryProjectors is
					// the DataSource; Entry stays disabled while no projector is selected.
					CProjectorDataThread target = (CProjectorDataThread)cmbTargetProjector.SelectedItem;
					data.TargetType = CScheduleData.TARGET_TYPE.TT_PROJECTOR;
					data.TargetName = target.ConnectName;
					data.MonitorID = target.MonitorID;
					// Projector targets store GroupID 0, and on load a non-zero GroupID is what
					// re-checks the group ID box.
					data.GroupID = 0;
				}
				else
				{
					data.TargetType = CScheduleData.TARGET_TYPE.TT_GROUP;
					data.TargetName = cmbTargetGroup.Text;
					data.MonitorID = 0;
					// Returns 0 unless the group ID box is checked.
					data.GroupID = f_GetGroupIDValue();
				}

				// Function: the advanced value is the terminal/mode for the three selections,
				// otherwise the function ID itself
				int intAdvanced = (int)cmbAdvancedSetting.SelectedValue;
				// For input, sound and picture mode the function ID is kept and the advanced value
				// goes into its own field. For every other function the advanced value itself is
				// stored as the function, so choosing Power with the second item (value 2) stores
				// (FUNCTION_ID)2.
				switch ((CScheduleData.FUNCTION_ID)(int)cmbFunction.SelectedValue)
				{
					case CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
						data.Function = CScheduleData.FUNCTION_ID.FID_INPUTCHANGE;
						data.InputTerminal = (CScheduleData.INPUTTERMINAL_ID)intAdvanced;
						break;
					case CScheduleData.FUNCTION_ID.FID_SNDCHANGE:
						data.Function = CScheduleData.FUNCTION_ID.FID_SNDCHANGE;
						data.SoundSignal = (CScheduleData.SOUNDTERMINAL_ID)intAdvanced;
						break;
					case CScheduleData.FUNCTION_ID.FID_PICMODE:
						data.Function = CScheduleData.FUNCTION_ID.FID_PICMODE;
						data.PictureMode = (CScheduleData.PICMODE_ID)intAdvanced;
						break;
					default:
						data.Function = (CScheduleData.FUNCTION_ID)intAdvanced;
						break;
				}

				// Duration and time
				TimeSpan tsTime = new TimeSpan((int)udcHour.Value, (int)udcMinute.Value, 0);
				data.DurationType = (CScheduleData.DURATION_TYPE)(int)cmbDayOfTheWeekDate.SelectedValue;
				// Both dates carry the time of day; for example, a start date with 07:30 is stored
				// as that date at 07:30. The dates are stripped back to midnight on load.
				data.StartDay = m_dtStartCurrent.Add(tsTime);
				data.FinishDay = m_dtFinishCurrent.Add(tsTime);
				data.Time = tsTime;
				byte bytBits = 0;
				for (i = 0; i < chkDays.Length; i++)
				{
					// Bit i is set for chkDays[i]; Monday (1) and Friday (5) give 0x22, or 34.
					if (chkDays[i].Checked) bytBits |= (byte)(1 << i);
				}
				data.DayOfWeekBits = bytBits;
				data.UseFinishDay = chkFinishDate.Checked;
				data.Enable = chkEnable.Checked;
				data.Comment = edtComment.Text;
				return;
			}

			// Target (falls back to the group target when the projector is not in the list)
			int intProjector = -1;
			// Matches by connect name and monitor ID, and only for projector targets; the loop
			// index is the combo index.
			for (i = 0; i < m_aryProjectors.Count; i++)
			{
				CProjectorDataThread target = (CProjectorDataThread)m_aryProjectors[i];
				if (data.TargetType == CScheduleData.TARGET_TYPE.TT_PROJECTOR
						&& target.ConnectName == data.TargetName && target.MonitorID == data.MonitorID)
				{
					intProjector = i;
					break;
				}
			}
			if (intProjector >= 0)
			{
				cmbTargetProjector.SelectedIndex = intProjector;
				optTargetProjector.Checked = true;
			}
			else
			{
				// FindStringExact returns -1 for a missing name, and Math.Max turns that into item
				// 0, the all-monitors entry. A projector target whose projector is no longer
				// listed also ends up here.
				cmbTargetGroup.SelectedIndex = Math.Max(0, cmbTargetGroup.FindStringExact(data.TargetName));
				if (data.GroupID != 0)
				{
					// The stored numeric group ID is turned back into the string item shown in the
					// list.
					cmbTargetGroupID.SelectedItem = CPcCtlUtPro4Data.GetGroupIDStr(data.GroupID);
					chkGroupID.Checked = true;
				}
				optTargetGroup.Checked = true;
			}
			// Refreshes enable states and rebuilds the function list for the chosen target kind;
			// the first five function items are the same for both kinds.
			f_UpdateTargetSelectControls();

			// Function
			CScheduleData.FUNCTION_ID fidItem = data.Function;
			int intValue = (int)data.Function;
			switch (data.Function)
			{
				case CScheduleData.FUNCTION_ID.FID_POWERON:
				case CScheduleData.FUNCTION_ID.FID_POWEROFF:
					fidItem = CScheduleData.FUNCTION_ID.FID_PICMUTEON;
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEOFF:
					fidItem = CScheduleData.FUNCTION_ID.FID_SNDMUTEON;
					break;
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEOFF:
					fidItem = CScheduleData.FUNCTION_ID.FID_OSDMUTEON;
					break;
				case CScheduleData.FUNCTION_ID.FID_TILEMATRIXOFF:
					fidItem = CScheduleData.FUNCTION_ID.FID_TILEMATRIXON;
					break;
				case CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
					intValue = (int)data.InputTerminal;
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDCHANGE:
					intValue = (int)data.SoundSignal;
					break;
				case CScheduleData.FUNCTION_ID.FID_PICMODE:
					intValue = (int)data.PictureMode;
					break;
			}
			// This raises cmbFunction_SelectedIndexChanged, which rebuilds the advanced list and
			// picks a default, so the advanced value must be set after this line.
			cmbFunction.SelectedValue = (int)fidItem;
			cmbAdvancedSetting.SelectedValue = intValue;

			// Duration and time
			TimeSpan tsSet = (TimeSpan)data.Time;
			// Only hours and minutes are restored; any seconds in the stored time are dropped.
			udcHour.Value = tsSet.Hours;
			udcMinute.Value = tsSet.Minutes;
			for (i = 0; i < chkDays.Length; i++)
			{
				chkDays[i].Checked = (data.DayOfWeekBits & (1 << i)) != 0;
			}
			// .Date strips the time of day, which is added again on save.
			m_dtStartCurrent = ((DateTime)data.StartDay).Date;
			m_dtFinishCurrent = ((DateTime)data.FinishDay).Date;
			// When an old entry is edited, a start date before today is moved up to today by the
			// clamp.
			f_UpdateDateLimit();
			chkFinishDate.Checked = data.UseFinishDay;
			f_UpdateDateEnable();
			cmbDayOfTheWeekDate.SelectedValue = (int)data.DurationType;
			// Setting SelectedValue only raises the event when the index actually changes, so the
			// layout is applied explicitly here as well.
			f_SelectDayOfWeekDate(cmbDayOfTheWeekDate.SelectedIndex);
			// Set even when chkEnable is disabled; a disabled box keeps and saves its checked
			// state.
			chkEnable.Checked = data.Enable;
			edtComment.Text = data.Comment;
		}

		/// <summary>Enable/Disable of Finish Date</summary>
		private void f_UpdateDateEnable()
		{
			// The finish date can be picked only while the finish date box is checked.
			edtFinish.Enabled = chkFinishDate.Checked;
			btnFinish.Enabled = chkFinishDate.Checked;
		}

		/// <summary>Enable/Disable of Day-of-the-Week CheckBox</summary>
		private void f_UpdateEnableCheckEnable()
		{
			// Used in weekday mode: with no day checked, chkEnable is disabled but keeps its
			// Checked value.
			if((chkSunday.Checked == false)
			&&(chkMonday.Checked == false)
			&&(chkTuesday.Checked == false)
			&&(chkWednesday.Checked == false)
			&&(chkThursday.Checked == false)
			&&(chkFriday.Checked == false)
			&&(chkSaturday.Checked == false)
			)
				chkEnable.Enabled = false;
			else
				chkEnable.Enabled = true;
		}

		/// <summary>Selecting function and Data</summary>
		private void f_SelectFunction(CScheduleData.FUNCTION_ID value)
		{
			// The advanced list is rebuilt first, then each function gets its default item; the
			// off variants and unknown IDs keep the first item that DataSource binding selects.
			f_UpdateAdvancedSetting();

			switch(value)
			{
				case CScheduleData.FUNCTION_ID.FID_PICMUTEON:
					cmbAdvancedSetting.SelectedValue = 1;		// AdvancanedSetting:1
					break;
				case CScheduleData.FUNCTION_ID.FID_PICMUTEOFF:
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEON:
					cmbAdvancedSetting.SelectedValue = 5;	// AdvancanedSetting:5
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDMUTEOFF:
					break;
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEON:
					cmbAdvancedSetting.SelectedValue = 7;	// AdvancanedSetting:7
					break;
				case CScheduleData.FUNCTION_ID.FID_OSDMUTEOFF:
					break;
				case CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
					cmbAdvancedSetting.SelectedValue = 1;
					break;
				case CScheduleData.FUNCTION_ID.FID_SNDCHANGE:
					cmbAdvancedSetting.SelectedValue = 1;
					break;
				case CScheduleData.FUNCTION_ID.FID_PICMODE:
					cmbAdvancedSetting.SelectedValue = 1;
					break;
				case CScheduleData.FUNCTION_ID.FID_TILEMATRIXON:
					cmbAdvancedSetting.SelectedValue = 14;
					break;
				case CScheduleData.FUNCTION_ID.FID_ADJUSTLAYOUT:
					cmbAdvancedSetting.SelectedValue = 16;
					break;
			}
		}

		/// <summary>Advanced Setting Update</summary>
		private void f_UpdateAdvancedSetting()
		{
			ArrayList       intselect;

			// No function is selected while the function list is being rebound, so there is
			// nothing to build.
			if(cmbFunction.SelectedIndex == -1)
				return;

			intselect = new ArrayList();
			// Item values are what gets saved: terminal or mode IDs for input, sound and picture
			// mode, and function IDs for the mute, tile-matrix and power lists (see the save
			// switch in f_UpdateData).
			switch((int)cmbFunction.SelectedValue)
			{
				case (int)CScheduleData.FUNCTION_ID.FID_SNDMUTEON:
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundMuteON"), 5) );
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundMuteOFF"), 6) );
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_OSDMUTEON:
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemOSDMuteON"), 7) );
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemOSDMuteOFF"), 8) );
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE:
					// Source-List
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectVGA"), 1));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectRGBHV"), 2));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDVI"), 3));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDVI2"), 4));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectHDMI"), 17));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectHDMI2"), 18));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectHDMI3"), 130));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectHDMI4"), 131));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectVideo1PD"), 5));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectVideo2PD"), 6));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectSVideoPD"), 7));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDVDHD1_YPbPr"), 12));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDVDHD2_YPbPr2"), 14));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectOption"), 13));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDisplayPort"), 15));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDisplayPort2"), 16));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectDisplayPort3"), 128));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectPRESET1"), 132));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectPRESET2"), 133));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSignalSelectPRESET3"), 134));
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_SNDCHANGE:
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectAudio1"), 1));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectAudio2"), 2));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectAudio3"), 3));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectHDMI"), 4));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectHDMI2"), 10));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectHDMI3"), 11));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectHDMI4"), 12));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectOption"), 6));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectDisplayPort"), 7));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectDisplayPort2"), 8));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiSoundSelectDisplayPort3"), 9));
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_PICMODE:
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModesRGB"), 1));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeHiBright"), 3));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeStandard"), 4));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeCinema"), 5));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeCustom1"), 8));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeCustom2"), 9));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeSVESettings1"), 13));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeSVESettings2"), 14));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeSVESettings3"), 15));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeSVESettings4"), 16));
					intselect.Add(new CListItem(m_Resources.GetString("MainMultiPictureModeSVESettings5"), 17));
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_TILEMATRIXON:
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemTileMatrixON"), 14) );
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemTileMatrixOFF"), 15) );
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_ADJUSTLAYOUT:
					// One blank item with value 16; the combo is disabled below, so this function
					// always saves that value.
					intselect.Add(new CListItem("", 16));
					break;
				case (int)CScheduleData.FUNCTION_ID.FID_PICMUTEON:
				// Power and any function not listed share the power on/off items.
				default:
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemPowerOn"), 1) );
					intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemPowerOff"), 2) );
					break;
			}

			cmbAdvancedSetting.DisplayMember	= "Display";
			cmbAdvancedSetting.ValueMember		= "Value";
			// Replacing the DataSource selects the first item, which callers may then override.
			cmbAdvancedSetting.DataSource = intselect;
			if((int)cmbFunction.SelectedValue == (int)CScheduleData.FUNCTION_ID.FID_ADJUSTLAYOUT)
				cmbAdvancedSetting.Enabled = false;
			else
				cmbAdvancedSetting.Enabled = true;
		}

		///	<summary>Data setting for Manupilation </summary>
		/// <returns>entry</returns>
		private int f_Entry() 
		{
			// Writes every control into m_ScheduleData; nothing here rejects input, so the result
			// is always 0.
			f_UpdateData(true);
			return (0);
		}

		/// <summary>Group ID value of the selected target</summary>
		private int f_GetGroupIDValue() 
		{
			// 0 means no group ID, which is also what projector targets store.
			int intvalue = 0;

			if (true == this.optTargetGroup.Checked
					&& true == this.chkGroupID.Checked) 
			{
				// Items are the plain strings added in f_InitTargetGroupID, so ToString gives the
				// group ID text to convert.
				intvalue = CPcCtlUtPro4Data.GetGroupIDValue(this.cmbTargetGroupID.SelectedItem.ToString());
			}

			return intvalue;
		}

		/// <summary>Target group list</summary>
		private void f_InitTargetGroup() 
		{
			// The first entry has group ID 0 and the all-monitors label; f_UpdateData falls back
			// to index 0 when a saved group name is not found.
			ArrayList	aryGroups = new ArrayList();

			CProjectorGroup group = new CProjectorGroup();
			group.m_intGroupID = 0;
			group.m_FullPath = m_Resources.GetString("GroupTreeAllMonitors");
			aryGroups.Add(group);

			foreach (CProjectorGroup wkGroup in m_Data.m_ProjectorGroups) 
			{
				// Groups with an empty path or marked unavailable are left out of the list.
				if (wkGroup.m_FullPath == "" || false == wkGroup.IsAvailable) 
				{
					continue;
				}
				group = new CProjectorGroup();
				group.m_intGroupID = wkGroup.m_intGroupID;
				// The combo text is saved as TargetName and later matched with FindStringExact, so
				// a change to this label format stops saved entries from matching their group.
				group.m_FullPath = m_Resources.GetString("GroupTreeGroup")
						+ "\\" + wkGroup.m_FullPath;
				aryGroups.Add(group);
			}

			this.cmbTargetGroup.ValueMember = "GroupIDString";
			this.cmbTargetGroup.DataSource = aryGroups;
			this.cmbTargetGroup.DisplayMember = "DisplayString";
		}

		/// <summary>Target projector list</summary>
		private void f_InitTargetProjector() 
		{
			// A named system mutex guards the shared projector collection against other code using
			// the same name; WaitOne blocks with no timeout.
			Mutex mtxProjectors = new Mutex(false, "ProjectorListAccess");

			if (mtxProjectors.WaitOne(Timeout.Infinite, false)) 
			{
				try 
				{
					// With no projectors the combo stays unbound and empty, and
					// f_UpdateTargetSelectControls then forces group mode.
					if (m_Data.m_colPjDatas.Count > 0) 
					{
						foreach (CProjectorDataThread target in m_Data.m_colPjDatas.Values)
						{
							// Only projectors with CheckEnabled set are offered as targets.
							if (target.CheckEnabled)
							{
                                m_aryProjectors.Add( target );
							}
						}
					
						this.cmbTargetProjector.ValueMember = "ProjectorIDString";
						this.cmbTargetProjector.DisplayMember = "DisplayString";
						this.cmbTargetProjector.DataSource = m_aryProjectors;
					}
				}
				finally 
				{
					mtxProjectors.ReleaseMutex();
				}
			}
		}

		/// <summary>Function Update</summary>
		private void f_UpdateFunction()
		{
			ArrayList		intselect;
	
			// List for Combo-Box
			intselect = new ArrayList();
			// The Power item carries FID_PICMUTEON as its value; f_UpdateData shows stored power
			// on and off under this item.
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemPower"),			(int)CScheduleData.FUNCTION_ID.FID_PICMUTEON			) );
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemSignalSelect"),	(int)CScheduleData.FUNCTION_ID.FID_INPUTCHANGE				) );
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundSelect"),	(int)CScheduleData.FUNCTION_ID.FID_SNDCHANGE	) );
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemSoundMute"),		(int)CScheduleData.FUNCTION_ID.FID_SNDMUTEON			) );
			intselect.Add( new CListItem(m_Resources.GetString("ScheduleEditComboItemTileMatrix"),		(int)CScheduleData.FUNCTION_ID.FID_TILEMATRIXON			) );
			// Adjust Layout is offered only for group targets, and the list is rebuilt whenever
			// the target kind changes.
			if (true == this.optTargetGroup.Checked)
			{
				intselect.Add(	new CListItem(m_Resources.GetString("ScheduleEditComboItemAdjustLayout"), (int)CScheduleData.FUNCTION_ID.FID_ADJUSTLAYOUT));
			}

			// The handler is detached so that rebinding does not call f_SelectFunction and reset
			// the advanced choice; both indexes are captured before the rebind clears them.
			this.cmbFunction.SelectedIndexChanged -=
					new System.EventHandler(this.cmbFunction_SelectedIndexChanged);

			int selectedIndex = this.cmbFunction.SelectedIndex;
			int selectedAdvancedIndex = this.cmbAdvancedSetting.SelectedIndex;

			cmbFunction.ValueMember		= "Value";
			cmbFunction.DisplayMember	= "Display";
			cmbFunction.DataSource	= intselect;

			// The previous selection is restored by position. This keeps its meaning because the
			// first five items are the same in both lists. If the old index no longer exists, for
			// example Adjust Layout at index 5 after switching to a projector, Power is selected
			// as the default instead.
			if (selectedIndex >= 0)
			{
				if (selectedIndex < cmbFunction.Items.Count)
				{
					this.cmbFunction.SelectedIndex = selectedIndex;
					if (selectedAdvancedIndex >= 0)
					{
						this.cmbAdvancedSetting.SelectedIndex = selectedAdvancedIndex;
					}
				}
				else
				{
					f_SelectFunction(CScheduleData.FUNCTION_ID.FID_PICMUTEON);
				}
			}
			else
			{
				f_SelectFunction(CScheduleData.FUNCTION_ID.FID_PICMUTEON);
			}

			this.cmbFunction.SelectedIndexChanged +=
					new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
		}

		/// <summary>Enable/Disable of target selection controls</summary>
		private void f_UpdateTargetSelectControls() {
			this.cmbTargetGroup.Enabled = this.optTargetGroup.Checked;

			this.chkGroupID.Enabled = this.optTargetGroup.Checked;

			this.cmbTargetProjector.Enabled = this.optTargetProjector.Checked;

			// With no projectors, or none enabled, the projector option is disabled and group mode
			// forced; checking optTargetGroup raises its handler, which runs this method again
			// with group mode set.
			if (m_Data.f_GetProjectorCount() == 0
					|| (m_Data.f_GetProjectorCount() > 0
					&& m_aryProjectors.Count == 0))
			{
				this.optTargetProjector.Enabled = false;
				this.optTargetGroup.Checked = true;
			}

			if (true == this.optTargetGroup.Checked) 
			{
				if (-1 == this.cmbTargetGroup.SelectedIndex) {
					this.btnEntry.Enabled = false;
				}
				else {
					this.f_UpdateEntryButton();
				}
				// The group ID list is usable only while its box is checked.
				this.cmbTargetGroupID.Enabled = this.chkGroupID.Checked;
			}
			else 
			{
				this.cmbTargetGroupID.Enabled = false;
				if (-1 == this.cmbTargetProjector.SelectedIndex) {
					this.btnEntry.Enabled = false;
				}
				else {
					this.f_UpdateEntryButton();
				}
			}

			// Rebuilt last because the available functions depend on the target kind just settled
			// above.
			this.f_UpdateFunction();
		}

		/// <summary>Enable/Disable of entry button</summary>
		private void f_UpdateEntryButton() 
		{
			string strName = null;

			// In add mode, Entry is enabled only while the manager's f_IsMaxSchedule check for the
			// target name is false; both group branches pass the displayed group text. In edit
			// mode Entry is always enabled.
			if (EDITMODE.EM_ADD == m_emMode) 
			{
				if (true == this.optTargetGroup.Checked) 
				{
					if (true == this.chkGroupID.Checked) 
					{
						strName = this.cmbTargetGroup.Text;
					}
					else 
					{
						strName = this.cmbTargetGroup.Text;
					}
				}
				else {
					if (null != this.cmbTargetProjector.SelectedValue) 
					{
						// SelectedValue is the ProjectorIDString text, parsed here to look up the
						// projector's connect name.
						int intTargetID = int.Parse((string)this.cmbTargetProjector.SelectedValue);
						if (intTargetID >= 0) 
						{
							strName = m_Data.f_GetProjectorData(intTargetID).ConnectName;
						}
					}
				}

				// strName stays null when no projector ID was found, and is passed on as null.
				if (m_smScheduleManager.f_IsMaxSchedule(strName, true)) 
				{
					this.btnEntry.Enabled = false;
				}
				else 
				{
					this.btnEntry.Enabled = true;
				}
			}
			else {
				this.btnEntry.Enabled = true;
			}
		}

		/// <summary>Hook text change events of the time controls</summary>
		private void f_InitNumericUpDown() {
			// A NumericUpDown's text box is one of its child controls, so hooking the children
			// reports typed text as well as spinner steps.
			this.f_SetNumericUpDownTextChangedEvent(
					this.udcHour, new EventHandler(this.udcHour_TextChanged));
			this.f_SetNumericUpDownTextChangedEvent(
					this.udcMinute, new EventHandler(this.udcMinute_TextChanged));
		}

		/// <summary>Hook text change event of the child controls</summary>
		private void f_SetNumericUpDownTextChangedEvent(
				NumericUpDown nudControl, EventHandler function) {
			// Every child control of the spinner gets the handler.
			foreach (Control conChild in nudControl.Controls) 
			{
				conChild.TextChanged += function;
			}
		}

		/// <summary>Group ID list</summary>
		private void f_InitTargetGroupID() {
			// The list is cleared first, so calling this again does not duplicate the group ID
			// strings.
			this.cmbTargetGroupID.Items.Clear();

			foreach (CProjectorData.GROUP_ID_INFO info
					in CProjectorData.GROUP_ID_LIST) {
				this.cmbTargetGroupID.Items.Add(info.Str);
			}

			// "A" is selected by default when it is present in the list.
			this.cmbTargetGroupID.SelectedItem = "A";
		}
		private void udcHour_TextChanged(object sender, EventArgs e) {
			// Debug.Print is compiled only when DEBUG is defined, which the directive at the top
			// of this file does.
			Debug.Print("{0}", this.udcHour.Value);
		}
		private void udcMinute_TextChanged(object sender, EventArgs e) {
			Debug.Print("{0}", this.udcMinute.Value);
		}

		#endregion Function Managemnet

		#endregion Methods


		/// <summary>
		/// On disposal from code, f_Destructor releases the resources and container, and the
		/// finally block still runs the base disposal if it throws; finalizer disposal goes
		/// straight to the base class.
		/// </summary>
		protected override void Dispose( bool bDisposing )
		{
			if( bDisposing )
			{
				try 
				{
					f_Destructor();
				}
				finally 
				{
					base.Dispose( true );
				}
			}
			else 
			{
				base.Dispose( false );
			}
		}
	}
}
