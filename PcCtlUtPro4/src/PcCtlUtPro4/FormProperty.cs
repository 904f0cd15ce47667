/*
 * Shows the read-only properties of one projector, held in a CProjectorDataThread, and lets the
 * user ask for fresh values. The owner must set ProjectorData and ID before the form is shown,
 * because f_UpdateParam does nothing while the data is null. Refresh puts the form into a waiting
 * state and raises OnGetParamRequest with the ID. Later calls to f_UpdateParam read the thread's
 * progress counters, leave the waiting state once they meet, and copy the formatted strings into
 * the labels. m_Resources supplies the title and hour-unit text and is released in Dispose.
 */
namespace PcCtlUtPro4
{
  using PJData;
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  public class FormProperty : Form
  {
    /// <summary>
    /// Carries the ID of the form that wants its projector's parameters fetched again.
    /// </summary>
    public delegate void GetParamRequestDelegate(int intID);
    protected CProjectorDataThread m_ProjectorData;
    protected int m_intID;
    /// <summary>
    /// True from a refresh request until f_UpdateParam sees ValueProgress equal to a non-zero
    /// MaxProgress; while true the Refresh button stays disabled.
    /// </summary>
    protected bool m_blnWaiting;
    private Label lblParamTemperature1;
    private Label lblTemperature1;
    private Label lblParamTemperature2;
    private Label lblTemperature2;
    private Label lblParamTemperature3;
    private Label lblTemperature3;
    protected CommonLib.CResourceAccess m_Resources;
    private Button btnExit;
    private Button btnRefresh;
    private TextBox edtRemark;
    private Label lblParamSyncPolarity;
    private Label lblSyncPolarity;
    private Label lblParamVerticalFrequency;
    private Label lblVerticalFrequency;
    private Label lblParamHorizontalFrequency;
    private Label lblHorizontalFrequency;
    private Label lblParamInputTerminal;
    private Label lblInputTerminal;
    private Label lblParamSourceName;
    private Label lblSourceName;
    private Label lblParamRemainingFilterUsage;
    private Label lblRemainingFilterUsage;
    private Label lblParamRemainingLampTime;
    private Label lblRemainingLampTime;
    private Label lblParamStatus;
    private Label lblStatus;
    private Label lblParamModelName;
    private Label lblModelName;
    private Label lblRemark;
    private Label lblParamProjectorName;
    private Label lblProjectorName;
    private Label lblGroup;
    private TextBox edtGroup;
    private Label lblSoundTeaminal;
    private Label lblParamSoundTeaminal;
    private Label lblHoursRunningTotal;
    private Label lblParamHoursRunningTotal;
    private Label lblHoursRunningOnTime;
    private Label lblParamHoursRunningOnTime;
    private Label lblParamSerialNumber;
    private Label lblSerialNumber;
    private Container components;

    public CProjectorDataThread ProjectorData
    {
      get
      {
        return this.m_ProjectorData;
      }
      set
      {
        this.m_ProjectorData = value;
      }
    }

    public int ID
    {
      get
      {
        return this.m_intID;
      }
      set
      {
        this.m_intID = value;
      }
    }

    /// <summary>
    /// Raised with m_intID by f_GetParam. With no subscriber the form still enters the waiting
    /// state and stays there until f_UpdateParam sees finished progress.
    /// </summary>
    public event FormProperty.GetParamRequestDelegate OnGetParamRequest;

    /// <summary>
    /// The flag is set only after every step succeeds, so if InitializeComponent or the resource
    /// loader throws, the finally block disposes the half-built form before the exception leaves.
    /// </summary>
    public FormProperty()
    {
      bool flag = false;
      try
      {
        this.InitializeComponent();
        this.m_blnWaiting = false;
        this.m_Resources = new CommonLib.CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
        flag = true;
      }
      finally
      {
        if (!flag)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Text, position and size of each control come from the form's resource file through
    /// ApplyResources. UseMnemonic is false on the value labels so an '&amp;' in projector data is
    /// shown as written, not as an access key.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (FormProperty));
      this.btnExit = new Button();
      this.btnRefresh = new Button();
      this.edtRemark = new TextBox();
      this.lblParamSyncPolarity = new Label();
      this.lblSyncPolarity = new Label();
      this.lblParamVerticalFrequency = new Label();
      this.lblVerticalFrequency = new Label();
      this.lblParamHorizontalFrequency = new Label();
      this.lblHorizontalFrequency = new Label();
      this.lblParamInputTerminal = new Label();
      this.lblInputTerminal = new Label();
      this.lblParamSourceName = new Label();
      this.lblSourceName = new Label();
      this.lblParamRemainingFilterUsage = new Label();
      this.lblRemainingFilterUsage = new Label();
      this.lblParamRemainingLampTime = new Label();
      this.lblRemainingLampTime = new Label();
      this.lblParamStatus = new Label();
      this.lblStatus = new Label();
      this.lblParamModelName = new Label();
      this.lblModelName = new Label();
      this.lblRemark = new Label();
      this.lblParamProjectorName = new Label();
      this.lblProjectorName = new Label();
      this.lblGroup = new Label();
      this.edtGroup = new TextBox();
      this.lblSoundTeaminal = new Label();
      this.lblParamSoundTeaminal = new Label();
      this.lblHoursRunningTotal = new Label();
      this.lblParamHoursRunningTotal = new Label();
      this.lblHoursRunningOnTime = new Label();
      this.lblParamHoursRunningOnTime = new Label();
      this.lblParamSerialNumber = new Label();
      this.lblSerialNumber = new Label();
      this.lblParamTemperature1 = new Label();
      this.lblTemperature1 = new Label();
      this.lblParamTemperature2 = new Label();
      this.lblTemperature2 = new Label();
      this.lblParamTemperature3 = new Label();
      this.lblTemperature3 = new Label();
      this.SuspendLayout();
      this.btnExit.AccessibleDescription = (string) null;
      this.btnExit.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.btnExit, "btnExit");
      this.btnExit.BackgroundImage = (Image) null;
      this.btnExit.DialogResult = DialogResult.Cancel;
      this.btnExit.Font = (Font) null;
      this.btnExit.Name = "btnExit";
      this.btnExit.UseVisualStyleBackColor = true;
      this.btnExit.Click += new EventHandler(this.btnExit_Click);
      this.btnRefresh.AccessibleDescription = (string) null;
      this.btnRefresh.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.btnRefresh, "btnRefresh");
      this.btnRefresh.BackgroundImage = (Image) null;
      this.btnRefresh.Font = (Font) null;
      this.btnRefresh.Name = "btnRefresh";
      this.btnRefresh.UseVisualStyleBackColor = true;
      this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
      this.edtRemark.AccessibleDescription = (string) null;
      this.edtRemark.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.edtRemark, "edtRemark");
      this.edtRemark.BackgroundImage = (Image) null;
      this.edtRemark.Font = (Font) null;
      this.edtRemark.Name = "edtRemark";
      this.edtRemark.ReadOnly = true;
      this.lblParamSyncPolarity.AccessibleDescription = (string) null;
      this.lblParamSyncPolarity.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamSyncPolarity, "lblParamSyncPolarity");
      this.lblParamSyncPolarity.Font = (Font) null;
      this.lblParamSyncPolarity.Name = "lblParamSyncPolarity";
      this.lblParamSyncPolarity.UseMnemonic = false;
      this.lblSyncPolarity.AccessibleDescription = (string) null;
      this.lblSyncPolarity.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblSyncPolarity, "lblSyncPolarity");
      this.lblSyncPolarity.Font = (Font) null;
      this.lblSyncPolarity.Name = "lblSyncPolarity";
      this.lblParamVerticalFrequency.AccessibleDescription = (string) null;
      this.lblParamVerticalFrequency.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamVerticalFrequency, "lblParamVerticalFrequency");
      this.lblParamVerticalFrequency.Font = (Font) null;
      this.lblParamVerticalFrequency.Name = "lblParamVerticalFrequency";
      this.lblParamVerticalFrequency.UseMnemonic = false;
      this.lblVerticalFrequency.AccessibleDescription = (string) null;
      this.lblVerticalFrequency.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblVerticalFrequency, "lblVerticalFrequency");
      this.lblVerticalFrequency.Font = (Font) null;
      this.lblVerticalFrequency.Name = "lblVerticalFrequency";
      this.lblParamHorizontalFrequency.AccessibleDescription = (string) null;
      this.lblParamHorizontalFrequency.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamHorizontalFrequency, "lblParamHorizontalFrequency");
      this.lblParamHorizontalFrequency.Font = (Font) null;
      this.lblParamHorizontalFrequency.Name = "lblParamHorizontalFrequency";
      this.lblParamHorizontalFrequency.UseMnemonic = false;
      this.lblHorizontalFrequency.AccessibleDescription = (string) null;
      this.lblHorizontalFrequency.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblHorizontalFrequency, "lblHorizontalFrequency");
      this.lblHorizontalFrequency.Font = (Font) null;
      this.lblHorizontalFrequency.Name = "lblHorizontalFrequency";
      this.lblParamInputTerminal.AccessibleDescription = (string) null;
      this.lblParamInputTerminal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamInputTerminal, "lblParamInputTerminal");
      this.lblParamInputTerminal.Font = (Font) null;
      this.lblParamInputTerminal.Name = "lblParamInputTerminal";
      this.lblParamInputTerminal.UseMnemonic = false;
      this.lblInputTerminal.AccessibleDescription = (string) null;
      this.lblInputTerminal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblInputTerminal, "lblInputTerminal");
      this.lblInputTerminal.Font = (Font) null;
      this.lblInputTerminal.Name = "lblInputTerminal";
      this.lblParamSourceName.AccessibleDescription = (string) null;
      this.lblParamSourceName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamSourceName, "lblParamSourceName");
      this.lblParamSourceName.Font = (Font) null;
      this.lblParamSourceName.Name = "lblParamSourceName";
      this.lblParamSourceName.UseMnemonic = false;
      this.lblSourceName.AccessibleDescription = (string) null;
      this.lblSourceName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblSourceName, "lblSourceName");
      this.lblSourceName.Font = (Font) null;
      this.lblSourceName.Name = "lblSourceName";
      this.lblParamRemainingFilterUsage.AccessibleDescription = (string) null;
      this.lblParamRemainingFilterUsage.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamRemainingFilterUsage, "lblParamRemainingFilterUsage");
      this.lblParamRemainingFilterUsage.Font = (Font) null;
      this.lblParamRemainingFilterUsage.Name = "lblParamRemainingFilterUsage";
      this.lblParamRemainingFilterUsage.UseMnemonic = false;
      this.lblRemainingFilterUsage.AccessibleDescription = (string) null;
      this.lblRemainingFilterUsage.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblRemainingFilterUsage, "lblRemainingFilterUsage");
      this.lblRemainingFilterUsage.Font = (Font) null;
      this.lblRemainingFilterUsage.Name = "lblRemainingFilterUsage";
      this.lblParamRemainingLampTime.AccessibleDescription = (string) null;
      this.lblParamRemainingLampTime.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamRemainingLampTime, "lblParamRemainingLampTime");
      this.lblParamRemainingLampTime.Font = (Font) null;
      this.lblParamRemainingLampTime.Name = "lblParamRemainingLampTime";
      this.lblParamRemainingLampTime.UseMnemonic = false;
      this.lblRemainingLampTime.AccessibleDescription = (string) null;
      this.lblRemainingLampTime.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblRemainingLampTime, "lblRemainingLampTime");
      this.lblRemainingLampTime.Font = (Font) null;
      this.lblRemainingLampTime.Name = "lblRemainingLampTime";
      this.lblParamStatus.AccessibleDescription = (string) null;
      this.lblParamStatus.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamStatus, "lblParamStatus");
      this.lblParamStatus.Font = (Font) null;
      this.lblParamStatus.Name = "lblParamStatus";
      this.lblParamStatus.UseMnemonic = false;
      this.lblStatus.AccessibleDescription = (string) null;
      this.lblStatus.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblStatus, "lblStatus");
      this.lblStatus.Font = (Font) null;
      this.lblStatus.Name = "lblStatus";
      this.lblParamModelName.AccessibleDescription = (string) null;
      this.lblParamModelName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamModelName, "lblParamModelName");
      this.lblParamModelName.Font = (Font) null;
      this.lblParamModelName.Name = "lblParamModelName";
      this.lblParamModelName.UseMnemonic = false;
      this.lblModelName.AccessibleDescription = (string) null;
      this.lblModelName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblModelName, "lblModelName");
      this.lblModelName.Font = (Font) null;
      this.lblModelName.Name = "lblModelName";
      this.lblRemark.AccessibleDescription = (string) null;
      this.lblRemark.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblRemark, "lblRemark");
      this.lblRemark.Font = (Font) null;
      this.lblRemark.Name = "lblRemark";
      this.lblParamProjectorName.AccessibleDescription = (string) null;
      this.lblParamProjectorName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamProjectorName, "lblParamProjectorName");
      this.lblParamProjectorName.Font = (Font) null;
      this.lblParamProjectorName.Name = "lblParamProjectorName";
      this.lblParamProjectorName.UseMnemonic = false;
      this.lblProjectorName.AccessibleDescription = (string) null;
      this.lblProjectorName.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblProjectorName, "lblProjectorName");
      this.lblProjectorName.Font = (Font) null;
      this.lblProjectorName.Name = "lblProjectorName";
      this.lblGroup.AccessibleDescription = (string) null;
      this.lblGroup.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblGroup, "lblGroup");
      this.lblGroup.Font = (Font) null;
      this.lblGroup.Name = "lblGroup";
      this.edtGroup.AccessibleDescription = (string) null;
      this.edtGroup.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.edtGroup, "edtGroup");
      this.edtGroup.BackgroundImage = (Image) null;
      this.edtGroup.Font = (Font) null;
      this.edtGroup.Name = "edtGroup";
      this.edtGroup.ReadOnly = true;
      this.lblSoundTeaminal.AccessibleDescription = (string) null;
      this.lblSoundTeaminal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblSoundTeaminal, "lblSoundTeaminal");
      this.lblSoundTeaminal.Font = (Font) null;
      this.lblSoundTeaminal.Name = "lblSoundTeaminal";
      this.lblParamSoundTeaminal.AccessibleDescription = (string) null;
      this.lblParamSoundTeaminal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamSoundTeaminal, "lblParamSoundTeaminal");
      this.lblParamSoundTeaminal.Font = (Font) null;
      this.lblParamSoundTeaminal.Name = "lblParamSoundTeaminal";
      this.lblParamSoundTeaminal.UseMnemonic = false;
      this.lblHoursRunningTotal.AccessibleDescription = (string) null;
      this.lblHoursRunningTotal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblHoursRunningTotal, "lblHoursRunningTotal");
      this.lblHoursRunningTotal.Font = (Font) null;
      this.lblHoursRunningTotal.Name = "lblHoursRunningTotal";
      this.lblParamHoursRunningTotal.AccessibleDescription = (string) null;
      this.lblParamHoursRunningTotal.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamHoursRunningTotal, "lblParamHoursRunningTotal");
      this.lblParamHoursRunningTotal.Font = (Font) null;
      this.lblParamHoursRunningTotal.Name = "lblParamHoursRunningTotal";
      this.lblParamHoursRunningTotal.UseMnemonic = false;
      this.lblHoursRunningOnTime.AccessibleDescription = (string) null;
      this.lblHoursRunningOnTime.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblHoursRunningOnTime, "lblHoursRunningOnTime");
      this.lblHoursRunningOnTime.Font = (Font) null;
      this.lblHoursRunningOnTime.Name = "lblHoursRunningOnTime";
      this.lblParamHoursRunningOnTime.AccessibleDescription = (string) null;
      this.lblParamHoursRunningOnTime.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamHoursRunningOnTime, "lblParamHoursRunningOnTime");
      this.lblParamHoursRunningOnTime.Font = (Font) null;
      this.lblParamHoursRunningOnTime.Name = "lblParamHoursRunningOnTime";
      this.lblParamHoursRunningOnTime.UseMnemonic = false;
      this.lblParamSerialNumber.AccessibleDescription = (string) null;
      this.lblParamSerialNumber.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamSerialNumber, "lblParamSerialNumber");
      this.lblParamSerialNumber.Font = (Font) null;
      this.lblParamSerialNumber.Name = "lblParamSerialNumber";
      this.lblParamSerialNumber.UseMnemonic = false;
      this.lblSerialNumber.AccessibleDescription = (string) null;
      this.lblSerialNumber.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblSerialNumber, "lblSerialNumber");
      this.lblSerialNumber.Font = (Font) null;
      this.lblSerialNumber.Name = "lblSerialNumber";
      this.lblParamTemperature1.AccessibleDescription = (string) null;
      this.lblParamTemperature1.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamTemperature1, "lblParamTemperature1");
      this.lblParamTemperature1.Font = (Font) null;
      this.lblParamTemperature1.Name = "lblParamTemperature1";
      this.lblParamTemperature1.UseMnemonic = false;
      this.lblTemperature1.AccessibleDescription = (string) null;
      this.lblTemperature1.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblTemperature1, "lblTemperature1");
      this.lblTemperature1.Font = (Font) null;
      this.lblTemperature1.Name = "lblTemperature1";
      this.lblParamTemperature2.AccessibleDescription = (string) null;
      this.lblParamTemperature2.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamTemperature2, "lblParamTemperature2");
      this.lblParamTemperature2.Font = (Font) null;
      this.lblParamTemperature2.Name = "lblParamTemperature2";
      this.lblParamTemperature2.UseMnemonic = false;
      this.lblTemperature2.AccessibleDescription = (string) null;
      this.lblTemperature2.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblTemperature2, "lblTemperature2");
      this.lblTemperature2.Font = (Font) null;
      this.lblTemperature2.Name = "lblTemperature2";
      this.lblParamTemperature3.AccessibleDescription = (string) null;
      this.lblParamTemperature3.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblParamTemperature3, "lblParamTemperature3");
      this.lblParamTemperature3.Font = (Font) null;
      this.lblParamTemperature3.Name = "lblParamTemperature3";
      this.lblParamTemperature3.UseMnemonic = false;
      this.lblTemperature3.AccessibleDescription = (string) null;
      this.lblTemperature3.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this.lblTemperature3, "lblTemperature3");
      this.lblTemperature3.Font = (Font) null;
      this.lblTemperature3.Name = "lblTemperature3";
      this.AccessibleDescription = (string) null;
      this.AccessibleName = (string) null;
      componentResourceManager.ApplyResources((object) this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackgroundImage = (Image) null;
      this.CancelButton = (IButtonControl) this.btnExit;
      this.Controls.Add((Control) this.lblParamTemperature3);
      this.Controls.Add((Control) this.lblTemperature3);
      this.Controls.Add((Control) this.lblParamTemperature2);
      this.Controls.Add((Control) this.lblTemperature2);
      this.Controls.Add((Control) this.lblParamTemperature1);
      this.Controls.Add((Control) this.lblTemperature1);
      this.Controls.Add((Control) this.lblParamSerialNumber);
      this.Controls.Add((Control) this.lblSerialNumber);
      this.Controls.Add((Control) this.lblParamHoursRunningOnTime);
      this.Controls.Add((Control) this.lblHoursRunningOnTime);
      this.Controls.Add((Control) this.lblParamHoursRunningTotal);
      this.Controls.Add((Control) this.lblHoursRunningTotal);
      this.Controls.Add((Control) this.lblParamSoundTeaminal);
      this.Controls.Add((Control) this.lblSoundTeaminal);
      this.Controls.Add((Control) this.edtGroup);
      this.Controls.Add((Control) this.edtRemark);
      this.Controls.Add((Control) this.lblParamSyncPolarity);
      this.Controls.Add((Control) this.lblSyncPolarity);
      this.Controls.Add((Control) this.lblParamVerticalFrequency);
      this.Controls.Add((Control) this.lblVerticalFrequency);
      this.Controls.Add((Control) this.lblParamHorizontalFrequency);
      this.Controls.Add((Control) this.lblHorizontalFrequency);
      this.Controls.Add((Control) this.lblParamInputTerminal);
      this.Controls.Add((Control) this.lblInputTerminal);
      this.Controls.Add((Control) this.lblParamSourceName);
      this.Controls.Add((Control) this.lblSourceName);
      this.Controls.Add((Control) this.lblParamRemainingFilterUsage);
      this.Controls.Add((Control) this.lblRemainingFilterUsage);
      this.Controls.Add((Control) this.lblParamRemainingLampTime);
      this.Controls.Add((Control) this.lblRemainingLampTime);
      this.Controls.Add((Control) this.lblParamStatus);
      this.Controls.Add((Control) this.lblStatus);
      this.Controls.Add((Control) this.lblParamModelName);
      this.Controls.Add((Control) this.lblModelName);
      this.Controls.Add((Control) this.lblGroup);
      this.Controls.Add((Control) this.lblRemark);
      this.Controls.Add((Control) this.lblParamProjectorName);
      this.Controls.Add((Control) this.lblProjectorName);
      this.Controls.Add((Control) this.btnExit);
      this.Controls.Add((Control) this.btnRefresh);
      this.Font = (Font) null;
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormProperty";
      this.ShowInTaskbar = false;
      this.Load += new EventHandler(this.FormProperty_Load);
      this.FormClosed += new FormClosedEventHandler(this.FormProperty_FormClosed);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Hides the source name, filter usage and lamp time rows, then fills the rest from data
    /// already held. No new request is sent here.
    /// </summary>
    private void FormProperty_Load(object obj, EventArgs ea)
    {
      this.lblSourceName.Visible = false;
      this.lblParamSourceName.Visible = false;
      this.lblRemainingFilterUsage.Visible = false;
      this.lblParamRemainingFilterUsage.Visible = false;
      this.lblRemainingLampTime.Visible = false;
      this.lblParamRemainingLampTime.Visible = false;
      this.f_UpdateParam();
    }

    private void FormProperty_FormClosed(object obj, FormClosedEventArgs ea)
    {
    }

    private void btnExit_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      this.f_GetParam();
    }

    /// <summary>
    /// The wait cursor and the disabled Refresh button are set before the subscriber check, so they
    /// apply even when no handler is attached.
    /// </summary>
    private void f_GetParam()
    {
      this.f_WaitingControl(true);
      if (this.OnGetParamRequest == null)
        return;
      this.OnGetParamRequest(this.m_intID);
    }

    private void f_UpdateButtons()
    {
      if (this.m_blnWaiting)
        this.btnRefresh.Enabled = false;
      else
        this.btnRefresh.Enabled = true;
      // Resets the Exit button's cursor so it stays a normal pointer while the form shows the wait
      // cursor.
      this.btnExit.Cursor = Cursors.Default;
    }

    private void f_WaitingControl(bool blnWaiting)
    {
      this.m_blnWaiting = blnWaiting;
      if (blnWaiting)
        this.Cursor = Cursors.WaitCursor;
      else
        this.Cursor = Cursors.Default;
      this.f_UpdateButtons();
    }

    /// <summary>
    /// With MaxProgress 0 the labels are filled at once. With MaxProgress 5 and ValueProgress 3 the
    /// method returns and changes nothing. At 5 it leaves the waiting state and fills the labels.
    /// At 0 it fills the labels but the form stays in the waiting state.
    /// </summary>
    public void f_UpdateParam()
    {
      if (this.m_ProjectorData == null)
        return;
      this.Text = this.m_Resources.GetString("PropertyWindowTitle") + " - " + this.m_ProjectorData.SettingName;
      CProjectorDataThread projectorData1 = this.m_ProjectorData;
      if (projectorData1.MaxProgress != 0)
      {
        if (projectorData1.ValueProgress == projectorData1.MaxProgress)
          this.f_WaitingControl(false);
        CProjectorDataThread projectorData2 = this.m_ProjectorData;
        if (projectorData2.ValueProgress != projectorData2.MaxProgress && projectorData2.ValueProgress != 0)
          return;
      }
      this.lblParamProjectorName.Text = this.m_ProjectorData.ProjectorName;
      this.lblParamModelName.Text = this.m_ProjectorData.f_GetModelNameString();
      this.lblParamSerialNumber.Text = this.m_ProjectorData.f_GetSerialNumberString();
      this.lblParamStatus.Text = this.m_ProjectorData.f_GetStatusString();
      CProjectorDataThread projectorData3 = this.m_ProjectorData;
      // When PowerState is 0, every signal field shows the "---" placeholder instead of being
      // queried.
      if (projectorData3.PowerState == 0)
      {
        this.lblParamInputTerminal.Text = "---";
        this.lblParamSoundTeaminal.Text = "---";
        this.lblParamHorizontalFrequency.Text = "---";
        this.lblParamVerticalFrequency.Text = "---";
        this.lblParamSyncPolarity.Text = "---";
      }
      else
      {
        this.lblParamInputTerminal.Text = projectorData3.f_GetInputTerminalString();
        this.lblParamSoundTeaminal.Text = this.m_ProjectorData.f_GetSoundTerminalString();
        this.lblParamHorizontalFrequency.Text = this.m_ProjectorData.f_GetFrequencyHString();
        this.lblParamVerticalFrequency.Text = this.m_ProjectorData.f_GetFrequencyVString();
        // Sync polarity is shown only when both frequencies have real values; if either one is
        // "---", polarity shows "---" too.
        if (this.lblParamHorizontalFrequency.Text == "---" || this.lblParamVerticalFrequency.Text == "---")
          this.lblParamSyncPolarity.Text = "---";
        else
          this.lblParamSyncPolarity.Text = this.m_ProjectorData.f_GetSyncPolarityString();
      }
      this.lblParamHoursRunningTotal.Text = this.m_ProjectorData.f_GetHoursRunningTotalString();
      // The hour unit is added only to real values, so a missing value stays exactly "---".
      if (this.lblParamHoursRunningTotal.Text != "---")
        this.lblParamHoursRunningTotal.Text = this.lblParamHoursRunningTotal.Text + this.m_Resources.GetString("PropertyLampHourUnit");
      this.lblParamHoursRunningOnTime.Text = this.m_ProjectorData.f_GetHoursRunningOnTimeString();
      if (this.lblParamHoursRunningOnTime.Text != "---")
        this.lblParamHoursRunningOnTime.Text = this.lblParamHoursRunningOnTime.Text + this.m_Resources.GetString("PropertyLampHourUnit");
      this.lblParamTemperature1.Text = this.m_ProjectorData.f_GetTemperature1String();
      this.lblParamTemperature2.Text = this.m_ProjectorData.f_GetTemperature2String();
      this.lblParamTemperature3.Text = this.m_ProjectorData.f_GetTemperature3String();
      this.edtRemark.Text = this.m_ProjectorData.f_GetRemarkString(false, false);
      this.edtGroup.Text = this.m_ProjectorData.f_GetGroupString();
    }

    /// <summary>
    /// When b is false, only the base cleanup runs. When b is true, the owned resources are
    /// released first, and the finally block calls base.Dispose(true) even if that release throws.
    /// </summary>
    protected override void Dispose(bool b)
    {
      if (!b)
      {
        base.Dispose(false);
        return;
      }
      try
      {
        this.ReleaseResources();
      }
      finally
      {
        base.Dispose(true);
      }
    }

    /// <summary>
    /// Each object is disposed only if it is not null, so disposal also works when an object was
    /// never created.
    /// </summary>
    private void ReleaseResources()
    {
      if (this.m_Resources != null)
        this.m_Resources.Dispose();
      if (this.components == null)
        return;
      this.components.Dispose();
    }
  }
}
