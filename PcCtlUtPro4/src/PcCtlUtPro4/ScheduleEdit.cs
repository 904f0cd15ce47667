/*
 * Schedule entry dialog whose controls are all created and placed in code by InitializeComponent.
 * The Load handler then picks the first item of the mode list and of the function list. Those
 * picks fire the SelectedIndexChanged handlers, which call f_SelectDayOfWeekDate and
 * f_SelectFunction. These show either the weekday check boxes or the start and finish date
 * pickers, and refill the advanced setting list for the chosen function. Entry ends the dialog
 * with DialogResult.OK, and Cancel calls Close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace PcCtlUtPro4
{
    /// <summary>
    /// A dialog for schedule configuration.
    /// </summary>
    public class ScheduleEdit : System.Windows.Forms.Form
    {
        #region Private variables
        private System.Windows.Forms.Label lblDuration;
        /// <summary>
        /// Hour part of the execution time, limited to 0 through 23 by its Maximum, with the
        /// default minimum of 0.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        /// <summary>
        /// Minute part of the execution time, 0 through 59, placed after the ':' shown by label4.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDown5;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Its item order, Power, Signal Select and Mute, matches the case numbers 0, 1 and 2 in
        /// f_SelectFunction.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbFunction;

        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox edtComment;
        private System.Windows.Forms.Button btnEntry;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblDayOfTheWeekDate;
        /// <summary>
        /// Item 0 is Day of the Week and item 1 is Date; f_SelectDayOfWeekDate relies on that
        /// order.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDayOfTheWeekDate;
        private System.Windows.Forms.Label lblAdvancedSetting;
        private System.Windows.Forms.ComboBox cmbAdvancedSetting;
        /// <summary>
        /// Starts checked, as set in InitializeComponent, so a new event is enabled unless the user
        /// clears it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.Label lblExecutionTime;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.DateTimePicker dateStart;
        private System.Windows.Forms.DateTimePicker dateFinish;
        private System.Windows.Forms.CheckBox chkFinishDate;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkSaturday;
        /// <summary>
        /// Holds designer components for disposal; it stays null here because InitializeComponent
        /// never assigns it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region ctor, dtor
        public ScheduleEdit()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the ScheduleEdit instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit Dispose call, not on the finalizer
            // path.
            if (disposing)
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Initialize component
        /// <summary>
        /// The date pickers start out visible at x 309 and 311, and the weekday boxes start out
        /// hidden; the Load handler and f_SelectDayOfWeekDate then set the layout the user actually
        /// sees.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleEdit));
            this.lblDuration = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.numericUpDown5 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbFunction = new System.Windows.Forms.ComboBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.edtComment = new System.Windows.Forms.TextBox();
            this.btnEntry = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.lblDayOfTheWeekDate = new System.Windows.Forms.Label();
            this.cmbDayOfTheWeekDate = new System.Windows.Forms.ComboBox();
            this.lblAdvancedSetting = new System.Windows.Forms.Label();
            this.cmbAdvancedSetting = new System.Windows.Forms.ComboBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.lblExecutionTime = new System.Windows.Forms.Label();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.dateStart = new System.Windows.Forms.DateTimePicker();
            this.dateFinish = new System.Windows.Forms.DateTimePicker();
            this.chkFinishDate = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(12, 9);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(48, 12);
            this.lblDuration.TabIndex = 0;
            this.lblDuration.Text = "Duration";
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Location = new System.Drawing.Point(243, 146);
            this.numericUpDown4.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(49, 19);
            this.numericUpDown4.TabIndex = 8;
            // 
            // numericUpDown5
            // 
            this.numericUpDown5.Location = new System.Drawing.Point(311, 146);
            this.numericUpDown5.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDown5.Name = "numericUpDown5";
            this.numericUpDown5.Size = new System.Drawing.Size(42, 19);
            this.numericUpDown5.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 174);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "Function";
            // 
            // cmbFunction
            // 
            this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction.FormattingEnabled = true;
            this.cmbFunction.Items.AddRange(new object[] {
            "Power",
            "Signal Select",
            "Mute"});
            this.cmbFunction.Location = new System.Drawing.Point(197, 171);
            this.cmbFunction.Name = "cmbFunction";
            this.cmbFunction.Size = new System.Drawing.Size(156, 20);
            this.cmbFunction.TabIndex = 13;
            this.cmbFunction.SelectedIndexChanged += new System.EventHandler(this.cmbFunction_SelectedIndexChanged);
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(12, 227);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(53, 12);
            this.lblComment.TabIndex = 14;
            this.lblComment.Text = "Comment";
            // 
            // edtComment
            // 
            this.edtComment.Location = new System.Drawing.Point(80, 224);
            this.edtComment.Name = "edtComment";
            this.edtComment.Size = new System.Drawing.Size(273, 19);
            this.edtComment.TabIndex = 15;
            // 
            // btnEntry
            // 
            this.btnEntry.Location = new System.Drawing.Point(197, 272);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(75, 23);
            this.btnEntry.TabIndex = 16;
            this.btnEntry.Text = "&Entry";
            this.btnEntry.UseVisualStyleBackColor = true;
            this.btnEntry.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(278, 272);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(298, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(7, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = ":";
            // 
            // lblDayOfTheWeekDate
            // 
            this.lblDayOfTheWeekDate.AutoSize = true;
            this.lblDayOfTheWeekDate.Location = new System.Drawing.Point(12, 30);
            this.lblDayOfTheWeekDate.Name = "lblDayOfTheWeekDate";
            this.lblDayOfTheWeekDate.Size = new System.Drawing.Size(128, 12);
            this.lblDayOfTheWeekDate.TabIndex = 0;
            this.lblDayOfTheWeekDate.Text = "Day of the Week / Date";
            // 
            // cmbDayOfTheWeekDate
            // 
            this.cmbDayOfTheWeekDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDayOfTheWeekDate.FormattingEnabled = true;
            this.cmbDayOfTheWeekDate.Items.AddRange(new object[] {
            "Day of the Week",
            "Date"});
            this.cmbDayOfTheWeekDate.Location = new System.Drawing.Point(199, 30);
            this.cmbDayOfTheWeekDate.Name = "cmbDayOfTheWeekDate";
            this.cmbDayOfTheWeekDate.Size = new System.Drawing.Size(154, 20);
            this.cmbDayOfTheWeekDate.TabIndex = 19;
            this.cmbDayOfTheWeekDate.SelectedIndexChanged += new System.EventHandler(this.cmbDayOfTheWeekDate_SelectedIndexChanged);
            // 
            // lblAdvancedSetting
            // 
            this.lblAdvancedSetting.AutoSize = true;
            this.lblAdvancedSetting.Location = new System.Drawing.Point(12, 201);
            this.lblAdvancedSetting.Name = "lblAdvancedSetting";
            this.lblAdvancedSetting.Size = new System.Drawing.Size(95, 12);
            this.lblAdvancedSetting.TabIndex = 12;
            this.lblAdvancedSetting.Text = "Advanced Setting";
            // 
            // cmbAdvancedSetting
            // 
            this.cmbAdvancedSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdvancedSetting.FormattingEnabled = true;
            this.cmbAdvancedSetting.Location = new System.Drawing.Point(197, 198);
            this.cmbAdvancedSetting.Name = "cmbAdvancedSetting";
            this.cmbAdvancedSetting.Size = new System.Drawing.Size(156, 20);
            this.cmbAdvancedSetting.TabIndex = 13;
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Checked = true;
            this.chkEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEnable.Location = new System.Drawing.Point(14, 249);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(110, 16);
            this.chkEnable.TabIndex = 20;
            this.chkEnable.Text = "Enable the event";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // lblExecutionTime
            // 
            this.lblExecutionTime.AutoSize = true;
            this.lblExecutionTime.Location = new System.Drawing.Point(12, 148);
            this.lblExecutionTime.Name = "lblExecutionTime";
            this.lblExecutionTime.Size = new System.Drawing.Size(84, 12);
            this.lblExecutionTime.TabIndex = 0;
            this.lblExecutionTime.Text = "Execution Time";
            // 
            // lblStartDate
            // 
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(12, 62);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(58, 12);
            this.lblStartDate.TabIndex = 0;
            this.lblStartDate.Text = "Start Date";
            // 
            // dateStart
            // 
            this.dateStart.Location = new System.Drawing.Point(309, 83);
            this.dateStart.Name = "dateStart";
            this.dateStart.Size = new System.Drawing.Size(154, 19);
            this.dateStart.TabIndex = 21;
            // 
            // dateFinish
            // 
            this.dateFinish.Location = new System.Drawing.Point(311, 58);
            this.dateFinish.Name = "dateFinish";
            this.dateFinish.Size = new System.Drawing.Size(154, 19);
            this.dateFinish.TabIndex = 21;
            // 
            // chkFinishDate
            // 
            this.chkFinishDate.AutoSize = true;
            this.chkFinishDate.Location = new System.Drawing.Point(12, 86);
            this.chkFinishDate.Name = "chkFinishDate";
            this.chkFinishDate.Size = new System.Drawing.Size(83, 16);
            this.chkFinishDate.TabIndex = 20;
            this.chkFinishDate.Text = "Finish Date";
            this.chkFinishDate.UseVisualStyleBackColor = true;
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new System.Drawing.Point(114, 58);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(61, 16);
            this.chkSunday.TabIndex = 20;
            this.chkSunday.Text = "Sunday";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.Visible = false;
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new System.Drawing.Point(114, 80);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(63, 16);
            this.chkMonday.TabIndex = 20;
            this.chkMonday.Text = "Monday";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.Visible = false;
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new System.Drawing.Point(114, 102);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(67, 16);
            this.chkTuesday.TabIndex = 20;
            this.chkTuesday.Text = "Tuesday";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.Visible = false;
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new System.Drawing.Point(114, 124);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(81, 16);
            this.chkWednesday.TabIndex = 20;
            this.chkWednesday.Text = "Wednesday";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.Visible = false;
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new System.Drawing.Point(234, 58);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(71, 16);
            this.chkThursday.TabIndex = 20;
            this.chkThursday.Text = "Thursday";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.Visible = false;
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new System.Drawing.Point(234, 80);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(56, 16);
            this.chkFriday.TabIndex = 20;
            this.chkFriday.Text = "Friday";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.Visible = false;
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new System.Drawing.Point(234, 102);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(69, 16);
            this.chkSaturday.TabIndex = 20;
            this.chkSaturday.Text = "Saturday";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.Visible = false;
            // 
            // ScheduleEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(365, 309);
            this.Controls.Add(this.dateFinish);
            this.Controls.Add(this.dateStart);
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
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnEntry);
            this.Controls.Add(this.edtComment);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.cmbAdvancedSetting);
            this.Controls.Add(this.cmbFunction);
            this.Controls.Add(this.lblAdvancedSetting);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDown5);
            this.Controls.Add(this.numericUpDown4);
            this.Controls.Add(this.lblStartDate);
            this.Controls.Add(this.lblExecutionTime);
            this.Controls.Add(this.lblDayOfTheWeekDate);
            this.Controls.Add(this.lblDuration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Schedule";
            this.Load += new System.EventHandler(this.ScheduleEdit_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// For a dialog shown with ShowDialog, closing this way leaves DialogResult as Cancel,
        /// whereas btnEntry ends the dialog with OK through its DialogResult property.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void ScheduleEdit_Load(object sender, System.EventArgs e)
        {
            // Changing SelectedIndex from -1 to 0 raises SelectedIndexChanged, so this line runs
            // f_SelectDayOfWeekDate(0) and shows the weekday boxes.
            cmbDayOfTheWeekDate.SelectedIndex = 0;
            // Likewise runs f_SelectFunction(0) and fills cmbAdvancedSetting with the Power items;
            // without it the advanced list would stay empty.
            cmbFunction.SelectedIndex = 0;
        }

        #region f_SelectDayOfWeekDate
        /// <summary>
        /// Index 1 means Date; any other value, including -1 when nothing is selected, gives the
        /// day-of-week layout.
        /// </summary>
        private void f_SelectDayOfWeekDate(int index)
        {
            if (index != 1)
            {
                // Positions set in the Date branch are not undone here, which has no visible
                // effect because these controls are hidden in this layout.
                lblStartDate.Visible = false;
                chkFinishDate.Visible = false;
                dateStart.Visible = false;
                dateFinish.Visible = false;

                // Visible the day of the week
                chkSunday.Visible = true;
                chkMonday.Visible = true;
                chkTuesday.Visible = true;
                chkWednesday.Visible = true;
                chkThursday.Visible = true;
                chkFriday.Visible = true;
                chkSaturday.Visible = true;
            }
            else
            {
                lblStartDate.Visible = true;
                chkFinishDate.Visible = true;
                dateStart.Visible = true;
                dateFinish.Visible = true;

                // Hide the day of the week
                chkSunday.Visible = false;
                chkMonday.Visible = false;
                chkTuesday.Visible = false;
                chkWednesday.Visible = false;
                chkThursday.Visible =false;
                chkFriday.Visible = false;
                chkSaturday.Visible = false;

                // Rearrange the positioning
                lblStartDate.Left = 73;
                lblStartDate.Top = 59;
                chkFinishDate.Left = 57;
                chkFinishDate.Top = 83;
                // dateStart moves from x 309 to 199; with its width of 154 it then ends at 353,
                // inside the 365-pixel-wide client area.
                dateStart.Left = 199;
                dateStart.Top = 56; 
                dateFinish.Left = 199;
                dateFinish.Top = 81;
            }
        }
        #endregion

        private void cmbDayOfTheWeekDate_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            f_SelectDayOfWeekDate(cmbDayOfTheWeekDate.SelectedIndex);
        }

        private void cmbFunction_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            f_SelectFunction(cmbFunction.SelectedIndex);
        }


        #region f_SelectFunction
        /// <summary>
        /// Every case clears the list before adding, so switching functions never mixes items, and
        /// then selects item 0 so that one setting is always chosen.
        /// </summary>
        private void f_SelectFunction(int index)
        {
            // index 0 : Power, 1 : Signal Select, 2 : Mute

            // Change the advanced setting items
            switch (index)
            {
                case 0:
                // Index 0, -1 or any other unknown value falls here and gives the two Power items.
                default:
                    cmbAdvancedSetting.Items.Clear();
                    cmbAdvancedSetting.Items.Add("Power ON"); 
                    cmbAdvancedSetting.Items.Add("Power OFF"); 
                    cmbAdvancedSetting.SelectedIndex = 0;

                    break;

                // Signal Select offers 17 inputs, Computer1 through LAN2.
                case 1:
                    cmbAdvancedSetting.Items.Clear();
                    cmbAdvancedSetting.Items.Add("Computer1"); 
                    cmbAdvancedSetting.Items.Add("Computer2"); 
                    cmbAdvancedSetting.Items.Add("Computer3"); 
                    cmbAdvancedSetting.Items.Add("Digital"); 
                    cmbAdvancedSetting.Items.Add("Video1"); 
                    cmbAdvancedSetting.Items.Add("Video2"); 
                    cmbAdvancedSetting.Items.Add("Video3"); 
                    cmbAdvancedSetting.Items.Add("Video4"); 
                    cmbAdvancedSetting.Items.Add("S-Video1"); 
                    cmbAdvancedSetting.Items.Add("S-Video2"); 
                    cmbAdvancedSetting.Items.Add("S-Video3"); 
                    cmbAdvancedSetting.Items.Add("Component1"); 
                    cmbAdvancedSetting.Items.Add("Component2"); 
                    cmbAdvancedSetting.Items.Add("Component3"); 
                    cmbAdvancedSetting.Items.Add("Viewer"); 
                    cmbAdvancedSetting.Items.Add("LAN1");
                    cmbAdvancedSetting.Items.Add("LAN2");
                    cmbAdvancedSetting.SelectedIndex = 0;

                    break;
                // Mute offers ON and OFF for picture, sound, OSD and all, eight items in total.
                case 2:
                    cmbAdvancedSetting.Items.Clear();
                    cmbAdvancedSetting.Items.Add("Picture Mute ON"); 
                    cmbAdvancedSetting.Items.Add("Picture Mute OFF"); 
                    cmbAdvancedSetting.Items.Add("Sound Mute ON");
                    cmbAdvancedSetting.Items.Add("Sound Mute OFF");
                    cmbAdvancedSetting.Items.Add("OSD Mute ON");
                    cmbAdvancedSetting.Items.Add("OSD Mute OFF");
                    cmbAdvancedSetting.Items.Add("All Mute ON");
                    cmbAdvancedSetting.Items.Add("All Mute OFF");
                    cmbAdvancedSetting.SelectedIndex = 0;

                    break;
            }
        }
        #endregion
    }
}
