/*
 * Adjustment dialog that lets a user change picture, volume, tiling and lamp settings for one
 * projector, and hands every change to its owner through events instead of talking to the device
 * itself. An edit on a scrollbar or radio button goes to f_SetGain. That method compares the
 * control with the value held in m_ProjectorData, raises OnSetGainRequest, records the old and new
 * values in an undo stack, and then raises OnGetGainRequest so the value is read back. The public
 * f_UpdateParam copies ranges and current values from m_ProjectorData into the controls, with
 * m_blnStopGainOut set so that those assignments do not send anything. m_blnIsGettingGain makes
 * f_UpdateParam ignore calls until f_CompleteGetGain clears it. Closing the form raises
 * OnSetSaveSetting when the undo stack holds a change.
 */
using CommonLib;
using PJData;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PcCtlUtPro4
{
	public class FormAdjustment : Form
	{
		/// <summary>
		/// Selects which setting a get or set request refers to, and is passed to the owner
		/// unchanged. RG_ALL asks for every value in a get request. f_SetGain treats RG_ALL as
		/// nothing to send. RG_HNUM_POS and RG_VNUM_POS are only used as the read-back item after a
		/// partition count is set.
		/// </summary>
		public enum REQUESTED_GAIN
		{
			RG_VNUM_POS = 16,
			RG_HNUM_POS = 15,
			RG_POWERLAMP = 14,
			RG_ENABLE = 13,
			RG_TILECOMP = 12,
			RG_POSITION = 11,
			RG_VPARTNUM = 10,
			RG_HPARTNUM = 9,
			RG_VOLUME = 8,
			RG_COLORTEMP = 7,
			RG_COLOR = 6,
			RG_HUE = 5,
			RG_BLACKLEVEL = 4,
			RG_SHARPNESS = 3,
			RG_CONTRAST = 2,
			RG_BRIGHTNESS = 1,
			RG_ALL = 0
		}

		/// <summary>
		/// Raised to ask the owner to read one setting, or every setting with RG_ALL, for the
		/// projector identified by intID.
		/// </summary>
		public delegate void GetGainRequestDelegate(int intID, REQUESTED_GAIN reqgItem);

		/// <summary>
		/// Raised to ask the owner to write intParam to one setting of the projector identified by
		/// intID. For the radio-button settings, intParam is the command code chosen in f_SetGain,
		/// not a slider value.
		/// </summary>
		public delegate void SetGainRequestDelegate(int intID, REQUESTED_GAIN reqgItem, int intParam);

		/// <summary>
		/// Raised when the form closes after changes were made. This class always passes 0 as
		/// intParam.
		/// </summary>
		public delegate void SetSaveSettingDelegate(int intID, int intParam);

		/// <summary>
		/// The constructor passes the literal 11 to CUndoStack, not this constant.
		/// </summary>
		public const int GAIN_CHANGE_UNDOSTACKS = 11;

		/// <summary>
		/// Source of the current, minimum and maximum values for every setting, and of the profile
		/// that decides which controls may be used. f_WaitingControl reads CurrentProfile without a
		/// null check, so this must be set, with a profile, before the form loads.
		/// </summary>
		protected CProjectorDataThread m_ProjectorData;

		/// <summary>
		/// Holds CEventGainChange entries with old and new values. It is filled only by user edits
		/// (blnAddUndoStack true), and is read by undo, redo and the save-on-close check.
		/// </summary>
		protected CUndoStack m_UndoStack;

		/// <summary>
		/// Projector identifier passed unchanged as the first argument of every request event.
		/// </summary>
		protected int m_intID;

		/// <summary>
		/// True while a request is outstanding. f_UpdateButtons then disables undo, redo and
		/// refresh, and f_WaitingControl disables the adjustment controls. It is cleared only by
		/// f_WaitingControl(false), which f_UpdateParam calls when progress reaches its maximum.
		/// </summary>
		protected bool m_blnWaiting;

		/// <summary>
		/// While true, f_SetGain returns at once. This lets f_UpdateParam, f_Undo and f_Redo assign
		/// Value or Checked on controls without their event handlers sending a new request or
		/// adding undo entries.
		/// </summary>
		protected bool m_blnStopGainOut;

		/// <summary>
		/// Set by f_GetGain and f_SetGain. While true, f_UpdateParam does nothing, so controls are
		/// not overwritten with stale values while a read is pending. The owner clears it through
		/// f_CompleteGetGain.
		/// </summary>
		protected bool m_blnIsGettingGain;

		/// <summary>
		/// Supplies the localized window title in f_UpdateParam. Free_Memory disposes it.
		/// </summary>
		protected CResourceAccess m_Resources;

		private MenuStrip mnuAdjustmentShortcut;

		private ToolStripMenuItem mnuAdjustmentShortcutUndo;

		private ToolStripMenuItem mnuAdjustmentShortcutRedo;

		private TabControl tabAdjustment;

		private TabPage tpgPictureAdjust;

		private TabPage tpgMultiSettings;

		private Label lblColorTemp;

		private Label lblParamColorTemp;

		private HScrollBar hscrollColorTemp;

		private Label lblPowerLamp;

		private Label lblEnable;

		private Label lblTileComp;

		private Label lblPosition;

		private Label lblVPartitionNum;

		private Label lblHPartitionNum;

		private Label lblParamHPartitionNum;

		private HScrollBar hscrollPosition;

		private HScrollBar hscrollVPartitionNum;

		private HScrollBar hscrollHPartitionNum;

		private Label lblParamPosition;

		private Label lblParamVPartitionNum;

		private BackgroundWorker backgroundWorker2;

		private BackgroundWorker backgroundWorker3;

		private RadioButton optPowerLampOFF;

		private RadioButton optPowerLampON;

		private RadioButton optEnableNO;

		private RadioButton optEnableYES;

		private RadioButton optTileCompOFF;

		private RadioButton optTileCompON;

		private BackgroundWorker backgroundWorker4;

		private BackgroundWorker backgroundWorker5;

		private BackgroundWorker backgroundWorker1;

		private Label lblParamBlackLevel;

		private HScrollBar hscrollBlackLevel;

		private Label lblBlackLevel;

		private Panel panel2;

		private Panel panel1;

		private Panel panel3;

		public CDataThread m_DataThread;

		private GetGainRequestDelegate onGetGainRequestEvent;

		private SetGainRequestDelegate onSetGainRequestEvent;

		private SetSaveSettingDelegate onSetSaveSettingEvent;

		private IContainer components;

		private Button btnExit;

		private Button btnRefresh;

		private HScrollBar hscrollVolume;

		private HScrollBar hscrollSharpness;

		private HScrollBar hscrollHue;

		private HScrollBar hscrollColor;

		private HScrollBar hscrollContrast;

		private HScrollBar hscrollBrightness;

		private Label lblParamVolume;

		private Label lblParamSharpness;

		private Label lblParamHue;

		private Label lblParamColor;

		private Label lblParamContrast;

		private Label lblParamBrightness;

		private Label lblVolume;

		private Label lblSharpness;

		private Label lblHue;

		private Label lblColor;

		private Label lblContrast;

		private Label lblBrightness;

		private Button btnRedo;

		private Button btnUndo;

		/// <summary>
		/// Must be assigned before the form is shown, because the load path dereferences it through
		/// f_WaitingControl.
		/// </summary>
		public CProjectorDataThread ProjectorData
		{
			get
			{
				return m_ProjectorData;
			}
			set
			{
				m_ProjectorData = value;
			}
		}

		public int ID
		{
			get
			{
				return m_intID;
			}
			set
			{
				m_intID = value;
			}
		}

		public event GetGainRequestDelegate OnGetGainRequest
		{
			// The add and remove accessors are synchronized on the instance, so subscriptions from
			// other threads do not lose each other's combined delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onGetGainRequestEvent = (GetGainRequestDelegate)Delegate.Combine(onGetGainRequestEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onGetGainRequestEvent = (GetGainRequestDelegate)Delegate.Remove(onGetGainRequestEvent, value);
			}
		}

		public event SetGainRequestDelegate OnSetGainRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onSetGainRequestEvent = (SetGainRequestDelegate)Delegate.Combine(onSetGainRequestEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onSetGainRequestEvent = (SetGainRequestDelegate)Delegate.Remove(onSetGainRequestEvent, value);
			}
		}

		public event SetSaveSettingDelegate OnSetSaveSetting
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				onSetSaveSettingEvent = (SetSaveSettingDelegate)Delegate.Combine(onSetSaveSettingEvent, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				onSetSaveSettingEvent = (SetSaveSettingDelegate)Delegate.Remove(onSetSaveSettingEvent, value);
			}
		}

		/// <summary>
		/// Resets the three state flags and creates the undo stack and resource access. No request
		/// is sent until Load.
		/// </summary>
		public FormAdjustment()
		{
			InitializeComponent();
			m_blnWaiting = false;
			m_blnStopGainOut = false;
			m_blnIsGettingGain = false;
			m_UndoStack = new CUndoStack(11);
			m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
		}

		/// <summary>
		/// Copies the delegate into a local before the null check, so a handler removed on another
		/// thread between the check and the call cannot cause a null invocation. Handlers run
		/// synchronously on the caller's thread.
		/// </summary>
		protected void raise_OnGetGainRequest(int intID, REQUESTED_GAIN reqgItem)
		{
			GetGainRequestDelegate handler = onGetGainRequestEvent;
			if (handler != null)
			{
				handler(intID, reqgItem);
			}
		}

		protected void raise_OnSetGainRequest(int intID, REQUESTED_GAIN reqgItem, int intParam)
		{
			SetGainRequestDelegate handler = onSetGainRequestEvent;
			if (handler != null)
			{
				handler(intID, reqgItem, intParam);
			}
		}

		protected void raise_OnSetSaveSetting(int intID, int intParam)
		{
			SetSaveSettingDelegate handler = onSetSaveSettingEvent;
			if (handler != null)
			{
				handler(intID, intParam);
			}
		}

		/// <summary>
		/// When disposing, Free_Memory releases the resources, designer components and undo stack.
		/// The finally block makes sure the base form is disposed even if one of those Dispose
		/// calls throws.
		/// </summary>
		protected override void Dispose(bool bolDisposing)
		{
			if (bolDisposing)
			{
				try
				{
					Free_Memory();
				}
				finally
				{
					base.Dispose(bolDisposing);
				}
			}
			else
			{
				base.Dispose(bolDisposing);
			}
		}

		/// <summary>
		/// Each member is null-checked separately, so a partly constructed form can still be
		/// disposed.
		/// </summary>
		private void Free_Memory()
		{
			if (m_Resources != null)
			{
				m_Resources.Dispose();
			}
			if (components != null)
			{
				components.Dispose();
			}
			if (m_UndoStack != null)
			{
				m_UndoStack.Dispose();
			}
		}

		/// <summary>
		/// Designer-generated layout. Each scrollbar uses LargeChange 1, so one click moves one
		/// step. The designer ranges (−31 to 31, volume 0 to 64, partitions −10 to 10, position
		/// from −100) are only initial values; f_UpdateParam replaces them with the projector's
		/// ranges. The Undo and Redo menu items share the button click handlers, and btnExit is the
		/// CancelButton, so Escape closes the form.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAdjustment));
			this.btnExit = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.hscrollVolume = new System.Windows.Forms.HScrollBar();
			this.hscrollSharpness = new System.Windows.Forms.HScrollBar();
			this.hscrollHue = new System.Windows.Forms.HScrollBar();
			this.hscrollColor = new System.Windows.Forms.HScrollBar();
			this.hscrollContrast = new System.Windows.Forms.HScrollBar();
			this.hscrollBrightness = new System.Windows.Forms.HScrollBar();
			this.lblParamVolume = new System.Windows.Forms.Label();
			this.lblParamSharpness = new System.Windows.Forms.Label();
			this.lblParamHue = new System.Windows.Forms.Label();
			this.lblParamColor = new System.Windows.Forms.Label();
			this.lblParamContrast = new System.Windows.Forms.Label();
			this.lblParamBrightness = new System.Windows.Forms.Label();
			this.lblVolume = new System.Windows.Forms.Label();
			this.lblSharpness = new System.Windows.Forms.Label();
			this.lblHue = new System.Windows.Forms.Label();
			this.lblColor = new System.Windows.Forms.Label();
			this.lblContrast = new System.Windows.Forms.Label();
			this.lblBrightness = new System.Windows.Forms.Label();
			this.btnRedo = new System.Windows.Forms.Button();
			this.btnUndo = new System.Windows.Forms.Button();
			this.mnuAdjustmentShortcut = new System.Windows.Forms.MenuStrip();
			this.mnuAdjustmentShortcutUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAdjustmentShortcutRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.tabAdjustment = new System.Windows.Forms.TabControl();
			this.tpgPictureAdjust = new System.Windows.Forms.TabPage();
			this.lblParamBlackLevel = new System.Windows.Forms.Label();
			this.hscrollBlackLevel = new System.Windows.Forms.HScrollBar();
			this.lblBlackLevel = new System.Windows.Forms.Label();
			this.lblParamColorTemp = new System.Windows.Forms.Label();
			this.hscrollColorTemp = new System.Windows.Forms.HScrollBar();
			this.lblColorTemp = new System.Windows.Forms.Label();
			this.tpgMultiSettings = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.optPowerLampON = new System.Windows.Forms.RadioButton();
			this.optPowerLampOFF = new System.Windows.Forms.RadioButton();
			this.panel2 = new System.Windows.Forms.Panel();
			this.optEnableYES = new System.Windows.Forms.RadioButton();
			this.optEnableNO = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.optTileCompOFF = new System.Windows.Forms.RadioButton();
			this.optTileCompON = new System.Windows.Forms.RadioButton();
			this.lblParamPosition = new System.Windows.Forms.Label();
			this.lblParamVPartitionNum = new System.Windows.Forms.Label();
			this.lblParamHPartitionNum = new System.Windows.Forms.Label();
			this.hscrollPosition = new System.Windows.Forms.HScrollBar();
			this.lblPowerLamp = new System.Windows.Forms.Label();
			this.hscrollVPartitionNum = new System.Windows.Forms.HScrollBar();
			this.lblEnable = new System.Windows.Forms.Label();
			this.hscrollHPartitionNum = new System.Windows.Forms.HScrollBar();
			this.lblTileComp = new System.Windows.Forms.Label();
			this.lblPosition = new System.Windows.Forms.Label();
			this.lblVPartitionNum = new System.Windows.Forms.Label();
			this.lblHPartitionNum = new System.Windows.Forms.Label();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
			this.backgroundWorker3 = new System.ComponentModel.BackgroundWorker();
			this.mnuAdjustmentShortcut.SuspendLayout();
			this.tabAdjustment.SuspendLayout();
			this.tpgPictureAdjust.SuspendLayout();
			this.tpgMultiSettings.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnExit
			// 
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnRefresh
			// 
			resources.ApplyResources(this.btnRefresh, "btnRefresh");
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// hscrollVolume
			// 
			this.hscrollVolume.LargeChange = 1;
			resources.ApplyResources(this.hscrollVolume, "hscrollVolume");
			this.hscrollVolume.Maximum = 64;
			this.hscrollVolume.Name = "hscrollVolume";
			this.hscrollVolume.TabStop = true;
			this.hscrollVolume.MouseCaptureChanged += new System.EventHandler(this.hscrollVolume_MouseCaptureChanged);
			this.hscrollVolume.ValueChanged += new System.EventHandler(this.hscrollVolume_ValueChanged);
			this.hscrollVolume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollVolume_KeyUp);
			// 
			// hscrollSharpness
			// 
			this.hscrollSharpness.LargeChange = 1;
			resources.ApplyResources(this.hscrollSharpness, "hscrollSharpness");
			this.hscrollSharpness.Maximum = 31;
			this.hscrollSharpness.Minimum = -31;
			this.hscrollSharpness.Name = "hscrollSharpness";
			this.hscrollSharpness.TabStop = true;
			this.hscrollSharpness.MouseCaptureChanged += new System.EventHandler(this.hscrollSharpness_MouseCaptureChanged);
			this.hscrollSharpness.ValueChanged += new System.EventHandler(this.hscrollSharpness_ValueChanged);
			this.hscrollSharpness.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollSharpness_KeyUp);
			// 
			// hscrollHue
			// 
			this.hscrollHue.LargeChange = 1;
			resources.ApplyResources(this.hscrollHue, "hscrollHue");
			this.hscrollHue.Maximum = 31;
			this.hscrollHue.Minimum = -31;
			this.hscrollHue.Name = "hscrollHue";
			this.hscrollHue.TabStop = true;
			this.hscrollHue.MouseCaptureChanged += new System.EventHandler(this.hscrollHue_MouseCaptureChanged);
			this.hscrollHue.ValueChanged += new System.EventHandler(this.hscrollHue_ValueChanged);
			this.hscrollHue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollHue_KeyUp);
			// 
			// hscrollColor
			// 
			this.hscrollColor.LargeChange = 1;
			resources.ApplyResources(this.hscrollColor, "hscrollColor");
			this.hscrollColor.Maximum = 31;
			this.hscrollColor.Minimum = -31;
			this.hscrollColor.Name = "hscrollColor";
			this.hscrollColor.TabStop = true;
			this.hscrollColor.MouseCaptureChanged += new System.EventHandler(this.hscrollColor_MouseCaptureChanged);
			this.hscrollColor.ValueChanged += new System.EventHandler(this.hscrollColor_ValueChanged);
			this.hscrollColor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollColor_KeyUp);
			// 
			// hscrollContrast
			// 
			this.hscrollContrast.LargeChange = 1;
			resources.ApplyResources(this.hscrollContrast, "hscrollContrast");
			this.hscrollContrast.Maximum = 31;
			this.hscrollContrast.Minimum = -31;
			this.hscrollContrast.Name = "hscrollContrast";
			this.hscrollContrast.TabStop = true;
			this.hscrollContrast.MouseCaptureChanged += new System.EventHandler(this.hscrollContrast_MouseCaptureChanged);
			this.hscrollContrast.ValueChanged += new System.EventHandler(this.hscrollContrast_ValueChanged);
			this.hscrollContrast.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollContrast_KeyUp);
			// 
			// hscrollBrightness
			// 
			this.hscrollBrightness.LargeChange = 1;
			resources.ApplyResources(this.hscrollBrightness, "hscrollBrightness");
			this.hscrollBrightness.Maximum = 31;
			this.hscrollBrightness.Minimum = -31;
			this.hscrollBrightness.Name = "hscrollBrightness";
			this.hscrollBrightness.TabStop = true;
			this.hscrollBrightness.MouseCaptureChanged += new System.EventHandler(this.hscrollBrightness_MouseCaptureChanged);
			this.hscrollBrightness.ValueChanged += new System.EventHandler(this.hscrollBrightness_ValueChanged);
			this.hscrollBrightness.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollBrightness_KeyUp);
			// 
			// lblParamVolume
			// 
			resources.ApplyResources(this.lblParamVolume, "lblParamVolume");
			this.lblParamVolume.Name = "lblParamVolume";
			// 
			// lblParamSharpness
			// 
			resources.ApplyResources(this.lblParamSharpness, "lblParamSharpness");
			this.lblParamSharpness.Name = "lblParamSharpness";
			// 
			// lblParamHue
			// 
			resources.ApplyResources(this.lblParamHue, "lblParamHue");
			this.lblParamHue.Name = "lblParamHue";
			// 
			// lblParamColor
			// 
			resources.ApplyResources(this.lblParamColor, "lblParamColor");
			this.lblParamColor.Name = "lblParamColor";
			// 
			// lblParamContrast
			// 
			resources.ApplyResources(this.lblParamContrast, "lblParamContrast");
			this.lblParamContrast.Name = "lblParamContrast";
			// 
			// lblParamBrightness
			// 
			resources.ApplyResources(this.lblParamBrightness, "lblParamBrightness");
			this.lblParamBrightness.Name = "lblParamBrightness";
			// 
			// lblVolume
			// 
			resources.ApplyResources(this.lblVolume, "lblVolume");
			this.lblVolume.Name = "lblVolume";
			// 
			// lblSharpness
			// 
			resources.ApplyResources(this.lblSharpness, "lblSharpness");
			this.lblSharpness.Name = "lblSharpness";
			// 
			// lblHue
			// 
			resources.ApplyResources(this.lblHue, "lblHue");
			this.lblHue.Name = "lblHue";
			// 
			// lblColor
			// 
			resources.ApplyResources(this.lblColor, "lblColor");
			this.lblColor.Name = "lblColor";
			// 
			// lblContrast
			// 
			resources.ApplyResources(this.lblContrast, "lblContrast");
			this.lblContrast.Name = "lblContrast";
			// 
			// lblBrightness
			// 
			resources.ApplyResources(this.lblBrightness, "lblBrightness");
			this.lblBrightness.Name = "lblBrightness";
			// 
			// btnRedo
			// 
			resources.ApplyResources(this.btnRedo, "btnRedo");
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.UseVisualStyleBackColor = true;
			this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
			// 
			// btnUndo
			// 
			resources.ApplyResources(this.btnUndo, "btnUndo");
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.UseVisualStyleBackColor = true;
			this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// mnuAdjustmentShortcut
			// 
			this.mnuAdjustmentShortcut.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAdjustmentShortcutUndo,
            this.mnuAdjustmentShortcutRedo});
			resources.ApplyResources(this.mnuAdjustmentShortcut, "mnuAdjustmentShortcut");
			this.mnuAdjustmentShortcut.Name = "mnuAdjustmentShortcut";
			// 
			// mnuAdjustmentShortcutUndo
			// 
			this.mnuAdjustmentShortcutUndo.Name = "mnuAdjustmentShortcutUndo";
			resources.ApplyResources(this.mnuAdjustmentShortcutUndo, "mnuAdjustmentShortcutUndo");
			this.mnuAdjustmentShortcutUndo.Click += new System.EventHandler(this.btnUndo_Click);
			// 
			// mnuAdjustmentShortcutRedo
			// 
			this.mnuAdjustmentShortcutRedo.Name = "mnuAdjustmentShortcutRedo";
			resources.ApplyResources(this.mnuAdjustmentShortcutRedo, "mnuAdjustmentShortcutRedo");
			this.mnuAdjustmentShortcutRedo.Click += new System.EventHandler(this.btnRedo_Click);
			// 
			// tabAdjustment
			// 
			this.tabAdjustment.Controls.Add(this.tpgPictureAdjust);
			this.tabAdjustment.Controls.Add(this.tpgMultiSettings);
			resources.ApplyResources(this.tabAdjustment, "tabAdjustment");
			this.tabAdjustment.Name = "tabAdjustment";
			this.tabAdjustment.SelectedIndex = 0;
			// 
			// tpgPictureAdjust
			// 
			this.tpgPictureAdjust.Controls.Add(this.lblParamBlackLevel);
			this.tpgPictureAdjust.Controls.Add(this.hscrollBlackLevel);
			this.tpgPictureAdjust.Controls.Add(this.lblBlackLevel);
			this.tpgPictureAdjust.Controls.Add(this.lblParamColorTemp);
			this.tpgPictureAdjust.Controls.Add(this.hscrollColorTemp);
			this.tpgPictureAdjust.Controls.Add(this.lblColorTemp);
			this.tpgPictureAdjust.Controls.Add(this.lblBrightness);
			this.tpgPictureAdjust.Controls.Add(this.lblParamVolume);
			this.tpgPictureAdjust.Controls.Add(this.hscrollVolume);
			this.tpgPictureAdjust.Controls.Add(this.lblVolume);
			this.tpgPictureAdjust.Controls.Add(this.hscrollBrightness);
			this.tpgPictureAdjust.Controls.Add(this.hscrollColor);
			this.tpgPictureAdjust.Controls.Add(this.lblParamColor);
			this.tpgPictureAdjust.Controls.Add(this.hscrollHue);
			this.tpgPictureAdjust.Controls.Add(this.hscrollSharpness);
			this.tpgPictureAdjust.Controls.Add(this.lblColor);
			this.tpgPictureAdjust.Controls.Add(this.lblParamHue);
			this.tpgPictureAdjust.Controls.Add(this.lblParamBrightness);
			this.tpgPictureAdjust.Controls.Add(this.lblContrast);
			this.tpgPictureAdjust.Controls.Add(this.lblParamSharpness);
			this.tpgPictureAdjust.Controls.Add(this.hscrollContrast);
			this.tpgPictureAdjust.Controls.Add(this.lblParamContrast);
			this.tpgPictureAdjust.Controls.Add(this.lblHue);
			this.tpgPictureAdjust.Controls.Add(this.lblSharpness);
			resources.ApplyResources(this.tpgPictureAdjust, "tpgPictureAdjust");
			this.tpgPictureAdjust.Name = "tpgPictureAdjust";
			this.tpgPictureAdjust.UseVisualStyleBackColor = true;
			// 
			// lblParamBlackLevel
			// 
			resources.ApplyResources(this.lblParamBlackLevel, "lblParamBlackLevel");
			this.lblParamBlackLevel.Name = "lblParamBlackLevel";
			// 
			// hscrollBlackLevel
			// 
			this.hscrollBlackLevel.LargeChange = 1;
			resources.ApplyResources(this.hscrollBlackLevel, "hscrollBlackLevel");
			this.hscrollBlackLevel.Maximum = 31;
			this.hscrollBlackLevel.Minimum = -31;
			this.hscrollBlackLevel.Name = "hscrollBlackLevel";
			this.hscrollBlackLevel.TabStop = true;
			this.hscrollBlackLevel.MouseCaptureChanged += new System.EventHandler(this.hscrollBlackLevel_MouseCaptureChanged);
			this.hscrollBlackLevel.ValueChanged += new System.EventHandler(this.hscrollBlackLevel_ValueChanged);
			this.hscrollBlackLevel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollBlackLevel_KeyUp);
			// 
			// lblBlackLevel
			// 
			resources.ApplyResources(this.lblBlackLevel, "lblBlackLevel");
			this.lblBlackLevel.Name = "lblBlackLevel";
			// 
			// lblParamColorTemp
			// 
			resources.ApplyResources(this.lblParamColorTemp, "lblParamColorTemp");
			this.lblParamColorTemp.Name = "lblParamColorTemp";
			// 
			// hscrollColorTemp
			// 
			this.hscrollColorTemp.LargeChange = 1;
			resources.ApplyResources(this.hscrollColorTemp, "hscrollColorTemp");
			this.hscrollColorTemp.Maximum = 31;
			this.hscrollColorTemp.Minimum = -31;
			this.hscrollColorTemp.Name = "hscrollColorTemp";
			this.hscrollColorTemp.TabStop = true;
			this.hscrollColorTemp.MouseCaptureChanged += new System.EventHandler(this.hscrollColorTemp_MouseCaptureChanged);
			this.hscrollColorTemp.ValueChanged += new System.EventHandler(this.hscrollColorTemp_ValueChanged);
			this.hscrollColorTemp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollColorTemp_KeyUp);
			// 
			// lblColorTemp
			// 
			resources.ApplyResources(this.lblColorTemp, "lblColorTemp");
			this.lblColorTemp.Name = "lblColorTemp";
			// 
			// tpgMultiSettings
			// 
			this.tpgMultiSettings.Controls.Add(this.panel3);
			this.tpgMultiSettings.Controls.Add(this.panel2);
			this.tpgMultiSettings.Controls.Add(this.panel1);
			this.tpgMultiSettings.Controls.Add(this.lblParamPosition);
			this.tpgMultiSettings.Controls.Add(this.lblParamVPartitionNum);
			this.tpgMultiSettings.Controls.Add(this.lblParamHPartitionNum);
			this.tpgMultiSettings.Controls.Add(this.hscrollPosition);
			this.tpgMultiSettings.Controls.Add(this.lblPowerLamp);
			this.tpgMultiSettings.Controls.Add(this.hscrollVPartitionNum);
			this.tpgMultiSettings.Controls.Add(this.lblEnable);
			this.tpgMultiSettings.Controls.Add(this.hscrollHPartitionNum);
			this.tpgMultiSettings.Controls.Add(this.lblTileComp);
			this.tpgMultiSettings.Controls.Add(this.lblPosition);
			this.tpgMultiSettings.Controls.Add(this.lblVPartitionNum);
			this.tpgMultiSettings.Controls.Add(this.lblHPartitionNum);
			resources.ApplyResources(this.tpgMultiSettings, "tpgMultiSettings");
			this.tpgMultiSettings.Name = "tpgMultiSettings";
			this.tpgMultiSettings.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.optPowerLampON);
			this.panel3.Controls.Add(this.optPowerLampOFF);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// optPowerLampON
			// 
			resources.ApplyResources(this.optPowerLampON, "optPowerLampON");
			this.optPowerLampON.Name = "optPowerLampON";
			this.optPowerLampON.TabStop = true;
			this.optPowerLampON.CheckedChanged += new System.EventHandler(this.optPowerLampON_CheckedChanged);
			// 
			// optPowerLampOFF
			// 
			resources.ApplyResources(this.optPowerLampOFF, "optPowerLampOFF");
			this.optPowerLampOFF.Name = "optPowerLampOFF";
			this.optPowerLampOFF.TabStop = true;
			this.optPowerLampOFF.CheckedChanged += new System.EventHandler(this.optPowerLampOFF_CheckedChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.optEnableYES);
			this.panel2.Controls.Add(this.optEnableNO);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// optEnableYES
			// 
			resources.ApplyResources(this.optEnableYES, "optEnableYES");
			this.optEnableYES.Name = "optEnableYES";
			this.optEnableYES.TabStop = true;
			this.optEnableYES.CheckedChanged += new System.EventHandler(this.optEnableYES_CheckedChanged);
			// 
			// optEnableNO
			// 
			resources.ApplyResources(this.optEnableNO, "optEnableNO");
			this.optEnableNO.Name = "optEnableNO";
			this.optEnableNO.TabStop = true;
			this.optEnableNO.CheckedChanged += new System.EventHandler(this.optEnableNO_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.optTileCompOFF);
			this.panel1.Controls.Add(this.optTileCompON);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// optTileCompOFF
			// 
			resources.ApplyResources(this.optTileCompOFF, "optTileCompOFF");
			this.optTileCompOFF.Name = "optTileCompOFF";
			this.optTileCompOFF.TabStop = true;
			this.optTileCompOFF.CheckedChanged += new System.EventHandler(this.optTileCompOFF_CheckedChanged);
			// 
			// optTileCompON
			// 
			resources.ApplyResources(this.optTileCompON, "optTileCompON");
			this.optTileCompON.Name = "optTileCompON";
			this.optTileCompON.TabStop = true;
			this.optTileCompON.CheckedChanged += new System.EventHandler(this.optTileCompON_CheckedChanged);
			// 
			// lblParamPosition
			// 
			resources.ApplyResources(this.lblParamPosition, "lblParamPosition");
			this.lblParamPosition.Name = "lblParamPosition";
			// 
			// lblParamVPartitionNum
			// 
			resources.ApplyResources(this.lblParamVPartitionNum, "lblParamVPartitionNum");
			this.lblParamVPartitionNum.Name = "lblParamVPartitionNum";
			// 
			// lblParamHPartitionNum
			// 
			resources.ApplyResources(this.lblParamHPartitionNum, "lblParamHPartitionNum");
			this.lblParamHPartitionNum.Name = "lblParamHPartitionNum";
			// 
			// hscrollPosition
			// 
			this.hscrollPosition.LargeChange = 1;
			resources.ApplyResources(this.hscrollPosition, "hscrollPosition");
			this.hscrollPosition.Minimum = -100;
			this.hscrollPosition.Name = "hscrollPosition";
			this.hscrollPosition.TabStop = true;
			this.hscrollPosition.MouseCaptureChanged += new System.EventHandler(this.hscrollPosition_MouseCaptureChanged);
			this.hscrollPosition.ValueChanged += new System.EventHandler(this.hscrollPosition_ValueChanged);
			this.hscrollPosition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollPosition_KeyUp);
			// 
			// lblPowerLamp
			// 
			resources.ApplyResources(this.lblPowerLamp, "lblPowerLamp");
			this.lblPowerLamp.Name = "lblPowerLamp";
			// 
			// hscrollVPartitionNum
			// 
			this.hscrollVPartitionNum.LargeChange = 1;
			resources.ApplyResources(this.hscrollVPartitionNum, "hscrollVPartitionNum");
			this.hscrollVPartitionNum.Maximum = 10;
			this.hscrollVPartitionNum.Minimum = -10;
			this.hscrollVPartitionNum.Name = "hscrollVPartitionNum";
			this.hscrollVPartitionNum.TabStop = true;
			this.hscrollVPartitionNum.MouseCaptureChanged += new System.EventHandler(this.hscrollVPartitionNum_MouseCaptureChanged);
			this.hscrollVPartitionNum.ValueChanged += new System.EventHandler(this.hscrollVPartitionNum_ValueChanged);
			this.hscrollVPartitionNum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollVPartitionNum_KeyUp);
			// 
			// lblEnable
			// 
			resources.ApplyResources(this.lblEnable, "lblEnable");
			this.lblEnable.Name = "lblEnable";
			// 
			// hscrollHPartitionNum
			// 
			this.hscrollHPartitionNum.LargeChange = 1;
			resources.ApplyResources(this.hscrollHPartitionNum, "hscrollHPartitionNum");
			this.hscrollHPartitionNum.Maximum = 10;
			this.hscrollHPartitionNum.Minimum = -10;
			this.hscrollHPartitionNum.Name = "hscrollHPartitionNum";
			this.hscrollHPartitionNum.TabStop = true;
			this.hscrollHPartitionNum.MouseCaptureChanged += new System.EventHandler(this.hscrollHPartitionNum_MouseCaptureChanged);
			this.hscrollHPartitionNum.ValueChanged += new System.EventHandler(this.hscrollHPartitionNum_ValueChanged);
			this.hscrollHPartitionNum.KeyUp += new System.Windows.Forms.KeyEventHandler(this.hscrollHPartitionNum_KeyUp);
			// 
			// lblTileComp
			// 
			resources.ApplyResources(this.lblTileComp, "lblTileComp");
			this.lblTileComp.Name = "lblTileComp";
			// 
			// lblPosition
			// 
			resources.ApplyResources(this.lblPosition, "lblPosition");
			this.lblPosition.Name = "lblPosition";
			// 
			// lblVPartitionNum
			// 
			resources.ApplyResources(this.lblVPartitionNum, "lblVPartitionNum");
			this.lblVPartitionNum.Name = "lblVPartitionNum";
			// 
			// lblHPartitionNum
			// 
			resources.ApplyResources(this.lblHPartitionNum, "lblHPartitionNum");
			this.lblHPartitionNum.Name = "lblHPartitionNum";
			// 
			// FormAdjustment
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnExit;
			this.Controls.Add(this.tabAdjustment);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnUndo);
			this.Controls.Add(this.btnRedo);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.mnuAdjustmentShortcut);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MainMenuStrip = this.mnuAdjustmentShortcut;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAdjustment";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(FormAdjustment_Load);
			this.Shown += new System.EventHandler(FormAdjustment_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormAdjustment_FormClosed);
			this.mnuAdjustmentShortcut.ResumeLayout(false);
			this.mnuAdjustmentShortcut.PerformLayout();
			this.tabAdjustment.ResumeLayout(false);
			this.tpgPictureAdjust.ResumeLayout(false);
			this.tpgPictureAdjust.PerformLayout();
			this.tpgMultiSettings.ResumeLayout(false);
			this.tpgMultiSettings.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Sets profile-specific label names and button states, then asks the owner for every value
		/// with RG_ALL. The controls stay disabled with a wait cursor until f_UpdateParam sees
		/// progress complete.
		/// </summary>
		private void FormAdjustment_Load(object sender, EventArgs e)
		{
			f_UpdateLabels();
			f_UpdateButtons();
			f_GetGain();
		}

		private void FormAdjustment_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Runs after the form has closed, whether it was closed with Exit, Escape or the window
		/// frame, so saving is requested on every close path.
		/// </summary>
		private void FormAdjustment_FormClosed(object sender, FormClosedEventArgs e)
		{
			f_SetSave();
		}

		/// <summary>
		/// Only refreshes the number shown next to the slider. The value is sent on key release or
		/// at the end of a mouse drag, so dragging sends one request instead of one per step.
		/// </summary>
		private void hscrollBrightness_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamBrightness, hscrollBrightness.Value);
		}

		/// <summary>
		/// Fires for any released key, including Tab. If the value did not change, f_SetGain drops
		/// the request by comparing it with the projector's current value.
		/// </summary>
		private void hscrollBrightness_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_BRIGHTNESS, blnAddUndoStack: true);
		}

		/// <summary>
		/// Capture becomes false when the mouse button is released after a click or drag, so this
		/// sends the final position once per gesture.
		/// </summary>
		private void hscrollBrightness_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollBrightness.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_BRIGHTNESS, blnAddUndoStack: true);
			}
		}

		private void hscrollContrast_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamContrast, hscrollContrast.Value);
		}

		private void hscrollContrast_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_CONTRAST, blnAddUndoStack: true);
		}

		private void hscrollContrast_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollContrast.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_CONTRAST, blnAddUndoStack: true);
			}
		}

		private void hscrollColor_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamColor, hscrollColor.Value);
		}

		private void hscrollColor_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_COLOR, blnAddUndoStack: true);
		}

		private void hscrollColor_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollColor.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_COLOR, blnAddUndoStack: true);
			}
		}

		private void hscrollHue_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamHue, hscrollHue.Value);
		}

		private void hscrollHue_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_HUE, blnAddUndoStack: true);
		}

		private void hscrollHue_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollHue.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_HUE, blnAddUndoStack: true);
			}
		}

		private void hscrollSharpness_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamSharpness, hscrollSharpness.Value);
		}

		private void hscrollSharpness_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_SHARPNESS, blnAddUndoStack: true);
		}

		private void hscrollSharpness_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollSharpness.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_SHARPNESS, blnAddUndoStack: true);
			}
		}

		private void hscrollVolume_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamVolume, hscrollVolume.Value);
		}

		private void hscrollVolume_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_VOLUME, blnAddUndoStack: true);
		}

		private void hscrollVolume_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollVolume.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_VOLUME, blnAddUndoStack: true);
			}
		}

		private void hscrollBlackLevel_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamBlackLevel, hscrollBlackLevel.Value);
		}

		private void hscrollBlackLevel_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_BLACKLEVEL, blnAddUndoStack: true);
		}

		private void hscrollBlackLevel_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollBlackLevel.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_BLACKLEVEL, blnAddUndoStack: true);
			}
		}

		/// <summary>
		/// Colour temperature shows a Kelvin figure derived from the slider, instead of the raw
		/// integer that the other sliders show.
		/// </summary>
		private void hscrollColorTemp_ValueChanged(object sender, EventArgs e)
		{
			SetColorTempValue();
		}

		private void hscrollColorTemp_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_COLORTEMP, blnAddUndoStack: true);
		}

		private void hscrollColorTemp_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollColorTemp.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_COLORTEMP, blnAddUndoStack: true);
			}
		}

		private void hscrollHPartitionNum_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamHPartitionNum, hscrollHPartitionNum.Value);
		}

		private void hscrollHPartitionNum_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_HPARTNUM, blnAddUndoStack: true);
		}

		private void hscrollHPartitionNum_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollHPartitionNum.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_HPARTNUM, blnAddUndoStack: true);
			}
		}

		private void hscrollVPartitionNum_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamVPartitionNum, hscrollVPartitionNum.Value);
		}

		private void hscrollVPartitionNum_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_VPARTNUM, blnAddUndoStack: true);
		}

		private void hscrollVPartitionNum_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollVPartitionNum.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_VPARTNUM, blnAddUndoStack: true);
			}
		}

		private void hscrollPosition_ValueChanged(object sender, EventArgs e)
		{
			f_SetValueStringInt(lblParamPosition, hscrollPosition.Value);
		}

		private void hscrollPosition_KeyUp(object sender, KeyEventArgs e)
		{
			f_SetGain(REQUESTED_GAIN.RG_POSITION, blnAddUndoStack: true);
		}

		private void hscrollPosition_MouseCaptureChanged(object sender, EventArgs e)
		{
			if (!hscrollPosition.Capture)
			{
				f_SetGain(REQUESTED_GAIN.RG_POSITION, blnAddUndoStack: true);
			}
		}

		/// <summary>
		/// Closing triggers FormClosed, which may raise OnSetSaveSetting.
		/// </summary>
		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Re-reads every setting from the owner. This also makes f_UpdateParam ignore calls until
		/// f_CompleteGetGain is called.
		/// </summary>
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			f_GetGain();
		}

		private void btnRedo_Click(object sender, EventArgs e)
		{
			f_Redo();
		}

		private void btnUndo_Click(object sender, EventArgs e)
		{
			f_Undo();
		}

		/// <summary>
		/// CheckedChanged fires on both buttons of a pair when the selection moves, so each handler
		/// acts only for the button that became checked. This gives one request per switch.
		/// </summary>
		private void optTileCompON_CheckedChanged(object sender, EventArgs e)
		{
			if (optTileCompON.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_TILECOMP, blnAddUndoStack: true);
			}
		}

		private void optTileCompOFF_CheckedChanged(object sender, EventArgs e)
		{
			if (optTileCompOFF.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_TILECOMP, blnAddUndoStack: true);
			}
		}

		private void optEnableYES_CheckedChanged(object sender, EventArgs e)
		{
			if (optEnableYES.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_ENABLE, blnAddUndoStack: true);
			}
		}

		private void optEnableNO_CheckedChanged(object sender, EventArgs e)
		{
			if (optEnableNO.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_ENABLE, blnAddUndoStack: true);
			}
		}

		private void optPowerLampON_CheckedChanged(object sender, EventArgs e)
		{
			if (optPowerLampON.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_POWERLAMP, blnAddUndoStack: true);
			}
		}

		private void optPowerLampOFF_CheckedChanged(object sender, EventArgs e)
		{
			if (optPowerLampOFF.Checked)
			{
				f_SetGain(REQUESTED_GAIN.RG_POWERLAMP, blnAddUndoStack: true);
			}
		}

		/// <summary>
		/// Shows the integer in decimal with the current culture, for example −5 as "-5".
		/// </summary>
		private void f_SetValueStringInt(Label lblTarget, int num)
		{
			int num2 = num;
			lblTarget.Text = num2.ToString();
		}

		/// <summary>
		/// Replaces the resource texts of the brightness, black level and hue labels only when the
		/// current profile defines its own names. Without data or a profile, the labels keep their
		/// designer text.
		/// </summary>
		private void f_UpdateLabels()
		{
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null && projectorData.CurrentProfile != null)
			{
				if (projectorData.CurrentProfile.IsDefinedBrightnessName)
				{
					lblBrightness.Text = projectorData.CurrentProfile.BrightnessName;
				}
				if (m_ProjectorData.CurrentProfile.IsDefinedBlackLevelName)
				{
					lblBlackLevel.Text = m_ProjectorData.CurrentProfile.BlackLevelName;
				}
				if (projectorData.CurrentProfile.IsDefinedHueName)
				{
					lblHue.Text = projectorData.CurrentProfile.HueName;
				}
			}
		}

		/// <summary>
		/// The menu items copy the button states, so the keyboard shortcuts are blocked in the same
		/// cases as the buttons. While waiting, refresh is disabled too, so a second read cannot be
		/// started on top of a pending one.
		/// </summary>
		private void f_UpdateButtons()
		{
			if (m_blnWaiting)
			{
				btnUndo.Enabled = false;
				btnRedo.Enabled = false;
				mnuAdjustmentShortcutUndo.Enabled = btnUndo.Enabled;
				mnuAdjustmentShortcutRedo.Enabled = btnRedo.Enabled;
				btnRefresh.Enabled = false;
			}
			else
			{
				btnUndo.Enabled = m_UndoStack.CanUndo();
				btnRedo.Enabled = m_UndoStack.CanRedo();
				mnuAdjustmentShortcutUndo.Enabled = btnUndo.Enabled;
				mnuAdjustmentShortcutRedo.Enabled = btnRedo.Enabled;
				btnRefresh.Enabled = true;
			}
			btnExit.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Sends one setting to the owner, then requests it back. It returns without doing anything
		/// when m_blnStopGainOut is set, or when the control already matches the projector's
		/// current value. When it sends, it enters the waiting state first, so the controls are
		/// disabled before the owner's synchronous handler runs.
		/// </summary>
		private void f_SetGain(REQUESTED_GAIN rgItem, bool blnAddUndoStack)
		{
			int intEqCondParam = 0;
			if (m_blnStopGainOut)
			{
				return;
			}
			// Set before the switch, so that from here on f_UpdateParam ignores calls until the
			// owner calls f_CompleteGetGain.
			m_blnIsGettingGain = true;
			// num receives the projector's value before the change and num2 the requested value.
			// Together they form the undo entry; for example, brightness 3 moved to 7 is stored as
			// old 3, new 7.
			int num = 0;
			int num2 = 0;
			CEventGainChange.CHANGE_GAIN kind = CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS;
			switch (rgItem)
			{
				case REQUESTED_GAIN.RG_BRIGHTNESS:
					// An unchanged value, such as Tab pressed on a slider, returns here without a
					// request or an undo entry.
					if (m_ProjectorData.BrightnessCurrent == hscrollBrightness.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_BRIGHTNESS, hscrollBrightness.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS;
					num = m_ProjectorData.BrightnessCurrent;
					num2 = hscrollBrightness.Value;
					break;
				case REQUESTED_GAIN.RG_CONTRAST:
					if (m_ProjectorData.ContrastCurrent == hscrollContrast.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_CONTRAST, hscrollContrast.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_CONTRAST;
					num = m_ProjectorData.ContrastCurrent;
					num2 = hscrollContrast.Value;
					break;
				case REQUESTED_GAIN.RG_SHARPNESS:
					if (m_ProjectorData.SharpCurrent == hscrollSharpness.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_SHARPNESS, hscrollSharpness.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_SHARPNESS;
					num = m_ProjectorData.SharpCurrent;
					num2 = hscrollSharpness.Value;
					break;
				case REQUESTED_GAIN.RG_BLACKLEVEL:
					if (m_ProjectorData.BlackLevelCurrent == hscrollBlackLevel.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_BLACKLEVEL, hscrollBlackLevel.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_BLACKLEVEL;
					num = m_ProjectorData.BlackLevelCurrent;
					num2 = hscrollBlackLevel.Value;
					break;
				case REQUESTED_GAIN.RG_HUE:
					if (m_ProjectorData.HueCurrent == hscrollHue.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_HUE, hscrollHue.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_HUE;
					num = m_ProjectorData.HueCurrent;
					num2 = hscrollHue.Value;
					break;
				case REQUESTED_GAIN.RG_COLOR:
					if (m_ProjectorData.ColorCurrent == hscrollColor.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_COLOR, hscrollColor.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_COLOR;
					num = m_ProjectorData.ColorCurrent;
					num2 = hscrollColor.Value;
					break;
				case REQUESTED_GAIN.RG_COLORTEMP:
					if (m_ProjectorData.ColorTempCurrent == hscrollColorTemp.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_COLORTEMP, hscrollColorTemp.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_COLORTEMP;
					num = m_ProjectorData.ColorTempCurrent;
					num2 = hscrollColorTemp.Value;
					break;
				case REQUESTED_GAIN.RG_VOLUME:
					if (m_ProjectorData.VolumeCurrent == hscrollVolume.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_VOLUME, hscrollVolume.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_VOLUME;
					num = m_ProjectorData.VolumeCurrent;
					num2 = hscrollVolume.Value;
					break;
				case REQUESTED_GAIN.RG_HPARTNUM:
					if (m_ProjectorData.HPartitionNumberCurrent == hscrollHPartitionNum.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_HPARTNUM, hscrollHPartitionNum.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_HPARTNUM;
					num = m_ProjectorData.HPartitionNumberCurrent;
					num2 = hscrollHPartitionNum.Value;
					break;
				case REQUESTED_GAIN.RG_VPARTNUM:
					if (m_ProjectorData.VPartitionNumberCurrent == hscrollVPartitionNum.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_VPARTNUM, hscrollVPartitionNum.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_VPARTNUM;
					num = m_ProjectorData.VPartitionNumberCurrent;
					num2 = hscrollVPartitionNum.Value;
					break;
				case REQUESTED_GAIN.RG_POSITION:
					if (m_ProjectorData.PositionCurrent == hscrollPosition.Value)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_POSITION, hscrollPosition.Value);
					kind = CEventGainChange.CHANGE_GAIN.CG_POSITION;
					num = m_ProjectorData.PositionCurrent;
					num2 = hscrollPosition.Value;
					break;
				case REQUESTED_GAIN.RG_TILECOMP:
					// Tile compensation is sent as 2 for ON and 1 for OFF. If neither button is
					// checked, the value stays 0.
					if (optTileCompON.Checked)
					{
						intEqCondParam = 2;
					}
					if (optTileCompOFF.Checked)
					{
						intEqCondParam = 1;
					}
					if (m_ProjectorData.TileCompCurrent == intEqCondParam)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_TILECOMP, intEqCondParam);
					kind = CEventGainChange.CHANGE_GAIN.CG_TILECOMP;
					num = m_ProjectorData.TileCompCurrent;
					num2 = intEqCondParam;
					break;
				case REQUESTED_GAIN.RG_ENABLE:
					// Enable is sent as 2 for YES. For NO, the profile's SetTileMatrixOffCmdParam
					// is sent, or 3 when there is no profile, so NO can map to different codes.
					// f_UpdateParam shows both 1 and 3 as NO.
					if (optEnableYES.Checked)
					{
						intEqCondParam = 2;
					}
					if (optEnableNO.Checked)
					{
						CProfile currentProfile = m_ProjectorData.CurrentProfile;
						intEqCondParam = ((currentProfile != null) ? currentProfile.SetTileMatrixOffCmdParam : 3);
					}
					if (m_ProjectorData.EnableCurrent == intEqCondParam)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_ENABLE, intEqCondParam);
					kind = CEventGainChange.CHANGE_GAIN.CG_ENABLE;
					num = m_ProjectorData.EnableCurrent;
					num2 = intEqCondParam;
					break;
				case REQUESTED_GAIN.RG_POWERLAMP:
					// Unlike the other two pairs, the lamp uses 1 for ON and 2 for OFF.
					if (optPowerLampON.Checked)
					{
						intEqCondParam = 1;
					}
					if (optPowerLampOFF.Checked)
					{
						intEqCondParam = 2;
					}
					if (m_ProjectorData.PowerLampCurrent == intEqCondParam)
					{
						return;
					}
					f_WaitingControl(true);
					raise_OnSetGainRequest(m_intID, REQUESTED_GAIN.RG_POWERLAMP, intEqCondParam);
					kind = CEventGainChange.CHANGE_GAIN.CG_POWERLAMP;
					num = m_ProjectorData.PowerLampCurrent;
					num2 = intEqCondParam;
					break;
				// Reached with RG_ALL, which undo and redo pass when the stack returned nothing.
				// It clears the getting flag and sends nothing.
				default:
					m_blnIsGettingGain = false;
					return;
			}
			// Undo and redo pass false, so replaying a change does not add a new entry that would
			// clear or reorder the stack.
			if (blnAddUndoStack)
			{
				m_UndoStack.AddEvent(new CEventGainChange(num, num2, kind));
			}
			f_UpdateButtons();
			// After a partition count is written, the follow-up read asks for RG_HNUM_POS or
			// RG_VNUM_POS instead of the item that was set. All other items are read back under
			// their own value.
			if (rgItem == REQUESTED_GAIN.RG_HPARTNUM)
			{
				rgItem = REQUESTED_GAIN.RG_HNUM_POS;
			}
			else if (rgItem == REQUESTED_GAIN.RG_VPARTNUM)
			{
				rgItem = REQUESTED_GAIN.RG_VNUM_POS;
			}
			raise_OnGetGainRequest(m_intID, rgItem);
		}

		/// <summary>
		/// Starts a full read. Waiting mode disables the controls and refresh, and
		/// m_blnIsGettingGain holds off f_UpdateParam until f_CompleteGetGain is called.
		/// </summary>
		private void f_GetGain()
		{
			f_WaitingControl(true);
			m_blnIsGettingGain = true;
			raise_OnGetGainRequest(m_intID, REQUESTED_GAIN.RG_ALL);
		}

		/// <summary>
		/// Save is requested only if at least one undoable change exists. It is skipped while
		/// f_UpdateParam is writing controls (m_blnStopGainOut true).
		/// </summary>
		private void f_SetSave()
		{
			if (!m_blnStopGainOut && m_UndoStack.CanUndo())
			{
				raise_OnSetSaveSetting(m_intID, 0);
			}
		}

		/// <summary>
		/// Sets every slider to the same state, without regard to the profile. Radio buttons are
		/// not affected.
		/// </summary>
		private void f_ScrollbarEnable(bool blEnable)
		{
			hscrollBrightness.Enabled = blEnable;
			hscrollContrast.Enabled = blEnable;
			hscrollColor.Enabled = blEnable;
			hscrollHue.Enabled = blEnable;
			hscrollSharpness.Enabled = blEnable;
			hscrollVolume.Enabled = blEnable;
			hscrollBlackLevel.Enabled = blEnable;
			hscrollColorTemp.Enabled = blEnable;
			hscrollHPartitionNum.Enabled = blEnable;
			hscrollVPartitionNum.Enabled = blEnable;
			hscrollPosition.Enabled = blEnable;
		}

		private void f_UpdateDefaultValueView()
		{
		}

		/// <summary>
		/// Moves one step back in the undo stack and writes the entry's old value into its control.
		/// It then calls f_SetGain without adding to the stack, so the old value is sent to the
		/// projector and read back.
		/// </summary>
		private void f_Undo()
		{
			REQUESTED_GAIN rgItem = REQUESTED_GAIN.RG_ALL;
			CEventGainChange cEventGainChange = (CEventGainChange)m_UndoStack.Undo();
			if (cEventGainChange != null)
			{
				switch (cEventGainChange.Kind)
				{
					case CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS:
						// Assigning Value raises only ValueChanged, which updates the label. The
						// send happens in the f_SetGain call at the end.
						hscrollBrightness.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_BRIGHTNESS;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_CONTRAST:
						hscrollContrast.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_CONTRAST;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_SHARPNESS:
						hscrollSharpness.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_SHARPNESS;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_BLACKLEVEL:
						hscrollBlackLevel.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_BLACKLEVEL;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_HUE:
						hscrollHue.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_HUE;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_COLOR:
						hscrollColor.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_COLOR;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_COLORTEMP:
						hscrollColorTemp.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_COLORTEMP;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_VOLUME:
						hscrollVolume.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_VOLUME;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_HPARTNUM:
						hscrollHPartitionNum.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_HPARTNUM;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_VPARTNUM:
						hscrollVPartitionNum.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_VPARTNUM;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_POSITION:
						hscrollPosition.Value = cEventGainChange.OldValue;
						rgItem = REQUESTED_GAIN.RG_POSITION;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_TILECOMP:
						rgItem = REQUESTED_GAIN.RG_TILECOMP;
						// Checking a radio button raises CheckedChanged, which would call
						// f_SetGain and add an undo entry. The flag makes that call return, so the
						// send happens once below without a new entry. An old value other than 1
						// or 2 leaves the buttons as they are.
						m_blnStopGainOut = true;
						switch (cEventGainChange.OldValue)
						{
							case 1:
								optTileCompOFF.Checked = true;
								break;
							case 2:
								optTileCompON.Checked = true;
								break;
						}
						break;
					case CEventGainChange.CHANGE_GAIN.CG_ENABLE:
						rgItem = REQUESTED_GAIN.RG_ENABLE;
						m_blnStopGainOut = true;
						switch (cEventGainChange.OldValue)
						{
							case 1:
								optEnableNO.Checked = true;
								break;
							case 2:
								optEnableYES.Checked = true;
								break;
						}
						break;
					case CEventGainChange.CHANGE_GAIN.CG_POWERLAMP:
						rgItem = REQUESTED_GAIN.RG_POWERLAMP;
						m_blnStopGainOut = true;
						switch (cEventGainChange.OldValue)
						{
							case 1:
								optPowerLampON.Checked = true;
								break;
							case 2:
								optPowerLampOFF.Checked = true;
								break;
						}
						break;
				}
			}
			// Cleared before the send, otherwise f_SetGain would return at once. With no entry
			// (rgItem still RG_ALL), f_SetGain only clears m_blnIsGettingGain.
			m_blnStopGainOut = false;
			f_SetGain(rgItem, blnAddUndoStack: false);
			f_UpdateButtons();
		}

		/// <summary>
		/// Mirrors f_Undo, but with the entry's new value and the stack's redo side. Radio buttons
		/// are again set with m_blnStopGainOut raised, so their handlers do not add entries.
		/// </summary>
		private void f_Redo()
		{
			REQUESTED_GAIN rgItem = REQUESTED_GAIN.RG_ALL;
			CEventGainChange cEventGainChange = (CEventGainChange)m_UndoStack.Redo();
			if (cEventGainChange != null)
			{
				switch (cEventGainChange.Kind)
				{
					case CEventGainChange.CHANGE_GAIN.CG_BRIGHTNESS:
						hscrollBrightness.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_BRIGHTNESS;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_CONTRAST:
						hscrollContrast.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_CONTRAST;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_SHARPNESS:
						hscrollSharpness.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_SHARPNESS;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_BLACKLEVEL:
						hscrollBlackLevel.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_BLACKLEVEL;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_HUE:
						hscrollHue.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_HUE;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_COLOR:
						hscrollColor.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_COLOR;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_COLORTEMP:
						hscrollColorTemp.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_COLORTEMP;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_VOLUME:
						hscrollVolume.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_VOLUME;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_HPARTNUM:
						hscrollHPartitionNum.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_HPARTNUM;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_VPARTNUM:
						hscrollVPartitionNum.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_VPARTNUM;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_POSITION:
						hscrollPosition.Value = cEventGainChange.NewValue;
						rgItem = REQUESTED_GAIN.RG_POSITION;
						break;
					case CEventGainChange.CHANGE_GAIN.CG_TILECOMP:
						rgItem = REQUESTED_GAIN.RG_TILECOMP;
						m_blnStopGainOut = true;
						switch (cEventGainChange.NewValue)
						{
							case 1:
								optTileCompOFF.Checked = true;
								break;
							case 2:
								optTileCompON.Checked = true;
								break;
						}
						break;
					case CEventGainChange.CHANGE_GAIN.CG_ENABLE:
						rgItem = REQUESTED_GAIN.RG_ENABLE;
						m_blnStopGainOut = true;
						switch (cEventGainChange.NewValue)
						{
							case 1:
								optEnableNO.Checked = true;
								break;
							case 2:
								optEnableYES.Checked = true;
								break;
						}
						break;
					case CEventGainChange.CHANGE_GAIN.CG_POWERLAMP:
						rgItem = REQUESTED_GAIN.RG_POWERLAMP;
						m_blnStopGainOut = true;
						switch (cEventGainChange.NewValue)
						{
							case 1:
								optPowerLampON.Checked = true;
								break;
							case 2:
								optPowerLampOFF.Checked = true;
								break;
						}
						break;
				}
			}
			m_blnStopGainOut = false;
			f_SetGain(rgItem, blnAddUndoStack: false);
			f_UpdateButtons();
		}

		/// <summary>
		/// Entering waiting disables every adjustment control, whatever the profile allows. Leaving
		/// waiting re-enables only the groups that the profile allows for the current power state
		/// (normal or standby). Groups the profile does not allow keep their current Enabled state.
		/// CurrentProfile is dereferenced without a null check.
		/// </summary>
		private void f_WaitingControl(bool blnWaiting)
		{
			m_blnWaiting = blnWaiting;
			if (blnWaiting)
			{
				base.Cursor = Cursors.WaitCursor;
			}
			else
			{
				base.Cursor = Cursors.Default;
			}
			CProjectorDataThread projectorData = m_ProjectorData;
			if (!projectorData.IsStandby)
			{
				if (projectorData.CurrentProfile.ReqGainPictureEnabled || m_blnWaiting)
				{
					hscrollBrightness.Enabled = !m_blnWaiting;
					hscrollContrast.Enabled = !m_blnWaiting;
					hscrollColor.Enabled = !m_blnWaiting;
					hscrollHue.Enabled = !m_blnWaiting;
					hscrollSharpness.Enabled = !m_blnWaiting;
					hscrollBlackLevel.Enabled = !m_blnWaiting;
					hscrollColorTemp.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqGainVolumeEnabled || m_blnWaiting)
				{
					hscrollVolume.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqMultiSettingsEnabled || m_blnWaiting)
				{
					hscrollHPartitionNum.Enabled = !m_blnWaiting;
					hscrollVPartitionNum.Enabled = !m_blnWaiting;
					hscrollPosition.Enabled = !m_blnWaiting;
					optTileCompON.Enabled = !m_blnWaiting;
					optTileCompOFF.Enabled = !m_blnWaiting;
					optEnableYES.Enabled = !m_blnWaiting;
					optEnableNO.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqPowerLampEnabled || m_blnWaiting)
				{
					optPowerLampON.Enabled = !m_blnWaiting;
					optPowerLampOFF.Enabled = !m_blnWaiting;
				}
			}
			else
			{
				if (projectorData.CurrentProfile.ReqGainPictureStandbyEnabled || m_blnWaiting)
				{
					hscrollBrightness.Enabled = !m_blnWaiting;
					hscrollContrast.Enabled = !m_blnWaiting;
					hscrollColor.Enabled = !m_blnWaiting;
					hscrollHue.Enabled = !m_blnWaiting;
					hscrollSharpness.Enabled = !m_blnWaiting;
					hscrollBlackLevel.Enabled = !m_blnWaiting;
					hscrollColorTemp.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqGainVolumeStandbyEnabled || m_blnWaiting)
				{
					hscrollVolume.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqMultiSettingsStandbyEnabled || m_blnWaiting)
				{
					hscrollHPartitionNum.Enabled = !m_blnWaiting;
					hscrollVPartitionNum.Enabled = !m_blnWaiting;
					hscrollPosition.Enabled = !m_blnWaiting;
					optTileCompON.Enabled = !m_blnWaiting;
					optTileCompOFF.Enabled = !m_blnWaiting;
					optEnableYES.Enabled = !m_blnWaiting;
					optEnableNO.Enabled = !m_blnWaiting;
				}
				if (m_ProjectorData.CurrentProfile.ReqPowerLampStandbyEnabled || m_blnWaiting)
				{
					optPowerLampON.Enabled = !m_blnWaiting;
					optPowerLampOFF.Enabled = !m_blnWaiting;
				}
			}
			// Also updates undo, redo and refresh, which f_UpdateButtons ties to m_blnWaiting.
			f_UpdateButtons();
		}

		/// <summary>
		/// Maps intData to a 0–100 percentage of the range with integer division. For example, data
		/// 0 with min −31 and max 31 gives 31 × 100 / 62 = 50. When intMax equals intMin, the
		/// division by zero throws DivideByZeroException.
		/// </summary>
		private int f_GetScrollbarPos(int intData, int intMax, int intMin)
		{
			return (intData - intMin) * 100 / (intMax - intMin);
		}

		/// <summary>
		/// Called from outside the form once a read has finished. Until then, f_UpdateParam returns
		/// without touching the controls.
		/// </summary>
		public void f_CompleteGetGain()
		{
			m_blnIsGettingGain = false;
		}

		/// <summary>
		/// True when the profile allows picture adjustment in the projector's current state, using
		/// the standby flag while in standby and the normal flag otherwise. False without data or
		/// profile. The other three f_Req methods follow the same pattern for their own groups.
		/// </summary>
		public bool f_ReqGainPicture()
		{
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null && projectorData.CurrentProfile != null)
			{
				if ((!projectorData.IsStandby && projectorData.CurrentProfile.ReqGainPictureEnabled) || (projectorData.IsStandby && projectorData.CurrentProfile.ReqGainPictureStandbyEnabled))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		public bool f_ReqMultiSettings()
		{
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null && projectorData.CurrentProfile != null)
			{
				if ((!projectorData.IsStandby && projectorData.CurrentProfile.ReqMultiSettingsEnabled) || (projectorData.IsStandby && projectorData.CurrentProfile.ReqMultiSettingsStandbyEnabled))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		public bool f_ReqGainVolume()
		{
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null && projectorData.CurrentProfile != null)
			{
				if ((!projectorData.IsStandby && projectorData.CurrentProfile.ReqGainVolumeEnabled) || (projectorData.IsStandby && projectorData.CurrentProfile.ReqGainVolumeStandbyEnabled))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		public bool f_ReqPowerLamp()
		{
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null && projectorData.CurrentProfile != null)
			{
				if ((!projectorData.IsStandby && projectorData.CurrentProfile.ReqPowerLampEnabled) || (projectorData.IsStandby && projectorData.CurrentProfile.ReqPowerLampStandbyEnabled))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Copies the projector's state into the controls. m_blnStopGainOut is raised for the
		/// duration, so the Value and Checked assignments do not raise new set requests.
		/// </summary>
		public void f_UpdateParam()
		{
			// Skipped while a read is pending, so half-updated data is not shown.
			if (m_blnIsGettingGain)
			{
				return;
			}
			CProjectorDataThread projectorData = m_ProjectorData;
			if (projectorData != null)
			{
				m_blnStopGainOut = true;
				base.Text = m_Resources.GetString("AdjustmentWindowTitle") + " - " + projectorData.SettingName;
				projectorData = m_ProjectorData;
				// When progress is tracked, reaching the maximum ends waiting mode, and any
				// intermediate value returns before the controls are touched. For example, with
				// MaxProgress 10, progress 4 returns here, progress 10 re-enables the controls and
				// continues, and progress 0 continues but stays in waiting mode.
				if (projectorData.MaxProgress != 0)
				{
					if (projectorData.ValueProgress == projectorData.MaxProgress)
					{
						f_WaitingControl(false);
					}
					projectorData = m_ProjectorData;
					if (projectorData.ValueProgress != 0 && projectorData.ValueProgress != projectorData.MaxProgress)
					{
						return;
					}
				}
				f_SetControlEnabled();
				if (f_ReqGainPicture())
				{
					// The range is set before the value, and the value is assigned only when it
					// lies inside the new range, because the ScrollBar Value setter throws
					// ArgumentOutOfRangeException outside Minimum to Maximum. A slider whose range
					// has zero width is disabled.
					hscrollBrightness.Minimum = m_ProjectorData.BrightnessMin;
					hscrollBrightness.Maximum = m_ProjectorData.BrightnessMax;
					int brightnessCurrent = m_ProjectorData.BrightnessCurrent;
					if (brightnessCurrent >= hscrollBrightness.Minimum && brightnessCurrent <= hscrollBrightness.Maximum)
					{
						hscrollBrightness.Value = brightnessCurrent;
					}
					hscrollBrightness.Enabled = (hscrollBrightness.Maximum - hscrollBrightness.Minimum > 0);
				}
				if (f_ReqGainPicture())
				{
					hscrollContrast.Minimum = m_ProjectorData.ContrastMin;
					hscrollContrast.Maximum = m_ProjectorData.ContrastMax;
					int contrastCurrent = m_ProjectorData.ContrastCurrent;
					if (contrastCurrent >= hscrollContrast.Minimum && contrastCurrent <= hscrollContrast.Maximum)
					{
						hscrollContrast.Value = contrastCurrent;
					}
					hscrollContrast.Enabled = (hscrollContrast.Maximum - hscrollContrast.Minimum > 0);
				}
				if (f_ReqGainPicture())
				{
					hscrollColor.Minimum = m_ProjectorData.ColorMin;
					hscrollColor.Maximum = m_ProjectorData.ColorMax;
					int colorCurrent = m_ProjectorData.ColorCurrent;
					if (colorCurrent >= hscrollColor.Minimum && colorCurrent <= hscrollColor.Maximum)
					{
						hscrollColor.Value = colorCurrent;
					}
					hscrollColor.Enabled = (hscrollColor.Maximum - hscrollColor.Minimum > 0);
				}
				if (f_ReqGainPicture())
				{
					hscrollHue.Minimum = m_ProjectorData.HueMin;
					hscrollHue.Maximum = m_ProjectorData.HueMax;
					int hueCurrent = m_ProjectorData.HueCurrent;
					if (hueCurrent >= hscrollHue.Minimum && hueCurrent <= hscrollHue.Maximum)
					{
						hscrollHue.Value = hueCurrent;
					}
					hscrollHue.Enabled = (hscrollHue.Maximum - hscrollHue.Minimum > 0);
				}
				if (f_ReqGainPicture())
				{
					hscrollSharpness.Minimum = m_ProjectorData.SharpMin;
					hscrollSharpness.Maximum = m_ProjectorData.SharpMax;
					int sharpCurrent = m_ProjectorData.SharpCurrent;
					if (sharpCurrent >= hscrollSharpness.Minimum && sharpCurrent <= hscrollSharpness.Maximum)
					{
						hscrollSharpness.Value = sharpCurrent;
					}
					hscrollSharpness.Enabled = (hscrollSharpness.Maximum - hscrollSharpness.Minimum > 0);
				}
				if (f_ReqGainVolume())
				{
					hscrollVolume.Minimum = m_ProjectorData.VolumeMin;
					hscrollVolume.Maximum = m_ProjectorData.VolumeMax;
					int volumeCurrent = m_ProjectorData.VolumeCurrent;
					if (volumeCurrent >= hscrollVolume.Minimum && volumeCurrent <= hscrollVolume.Maximum)
					{
						hscrollVolume.Value = volumeCurrent;
					}
					hscrollVolume.Enabled = (hscrollVolume.Maximum - hscrollVolume.Minimum > 0);
				}
				if (f_ReqGainPicture())
				{
					// Black level and colour temperature always start at 0, and only their maximum
					// comes from the projector.
					hscrollBlackLevel.Minimum = 0;
					hscrollBlackLevel.Maximum = m_ProjectorData.BlackLevelMax;
					int blackLevelCurrent = m_ProjectorData.BlackLevelCurrent;
					if (blackLevelCurrent >= hscrollBlackLevel.Minimum && blackLevelCurrent <= hscrollBlackLevel.Maximum)
					{
						hscrollBlackLevel.Value = blackLevelCurrent;
					}
					hscrollBlackLevel.Enabled = (hscrollBlackLevel.Maximum - hscrollBlackLevel.Minimum > 0);
					hscrollColorTemp.Minimum = 0;
					hscrollColorTemp.Maximum = m_ProjectorData.ColorTempMax;
					int colorTempCurrent = m_ProjectorData.ColorTempCurrent;
					if (colorTempCurrent >= hscrollColorTemp.Minimum && colorTempCurrent <= hscrollColorTemp.Maximum)
					{
						hscrollColorTemp.Value = colorTempCurrent;
					}
					hscrollColorTemp.Enabled = (hscrollColorTemp.Maximum - hscrollColorTemp.Minimum > 0);
					// Refreshes the Kelvin label even when Value was not reassigned, because
					// ValueChanged does not fire if the value is unchanged.
					if (hscrollColorTemp.Enabled)
					{
						SetColorTempValue();
					}
				}
				if (f_ReqMultiSettings())
				{
					// The partition counts and position start at 1. A projector value of 0, or one
					// above the maximum, leaves the slider where it was.
					hscrollHPartitionNum.Minimum = 1;
					hscrollHPartitionNum.Maximum = m_ProjectorData.HPartitionNumberMax;
					int hPartitionNumberCurrent = m_ProjectorData.HPartitionNumberCurrent;
					if (hPartitionNumberCurrent >= hscrollHPartitionNum.Minimum && hPartitionNumberCurrent <= hscrollHPartitionNum.Maximum)
					{
						hscrollHPartitionNum.Value = hPartitionNumberCurrent;
					}
					hscrollHPartitionNum.Enabled = (hscrollHPartitionNum.Maximum - hscrollHPartitionNum.Minimum > 0);
					hscrollVPartitionNum.Minimum = 1;
					hscrollVPartitionNum.Maximum = m_ProjectorData.VPartitionNumberMax;
					int vPartitionNumberCurrent = m_ProjectorData.VPartitionNumberCurrent;
					if (vPartitionNumberCurrent >= hscrollVPartitionNum.Minimum && vPartitionNumberCurrent <= hscrollVPartitionNum.Maximum)
					{
						hscrollVPartitionNum.Value = vPartitionNumberCurrent;
					}
					hscrollVPartitionNum.Enabled = (hscrollVPartitionNum.Maximum - hscrollVPartitionNum.Minimum > 0);
					hscrollPosition.Minimum = 1;
					hscrollPosition.Maximum = m_ProjectorData.PositionMax;
					int positionCurrent = m_ProjectorData.PositionCurrent;
					if (positionCurrent >= hscrollPosition.Minimum && positionCurrent <= hscrollPosition.Maximum)
					{
						hscrollPosition.Value = positionCurrent;
					}
					hscrollPosition.Enabled = (hscrollPosition.Maximum - hscrollPosition.Minimum > 0);
					// 1 selects OFF and 2 selects ON, matching the codes f_SetGain sends. Any
					// other value disables both buttons, because neither choice is known.
					switch (m_ProjectorData.TileCompCurrent)
					{
						case 1:
							optTileCompOFF.Checked = true;
							break;
						case 2:
							optTileCompON.Checked = true;
							break;
						default:
							optTileCompON.Enabled = false;
							optTileCompOFF.Enabled = false;
							break;
					}
					// Both 1 and 3 are shown as NO, which covers the profile-dependent code that
					// f_SetGain sends for NO.
					switch (m_ProjectorData.EnableCurrent)
					{
						case 1:
						case 3:
							optEnableNO.Checked = true;
							break;
						case 2:
							optEnableYES.Checked = true;
							break;
						default:
							optEnableYES.Enabled = false;
							optEnableNO.Enabled = false;
							break;
					}
				}
				if (f_ReqPowerLamp())
				{
					// Lamp codes are 1 for ON and 2 for OFF. An unknown value disables both
					// buttons.
					switch (m_ProjectorData.PowerLampCurrent)
					{
						case 1:
							optPowerLampON.Checked = true;
							break;
						case 2:
							optPowerLampOFF.Checked = true;
							break;
						default:
							optPowerLampON.Enabled = false;
							optPowerLampOFF.Enabled = false;
							break;
					}
				}
				m_blnStopGainOut = false;
			}
		}

		/// <summary>
		/// Brings each control's Enabled state in line with what the profile allows for the current
		/// power state. Each property is written only when it differs. Paired radio buttons are
		/// switched together if either one differs, so a pair never ends up half enabled.
		/// </summary>
		public void f_SetControlEnabled()
		{
			if (hscrollBrightness.Enabled != f_ReqGainPicture())
			{
				hscrollBrightness.Enabled = f_ReqGainPicture();
			}
			if (hscrollContrast.Enabled != f_ReqGainPicture())
			{
				hscrollContrast.Enabled = f_ReqGainPicture();
			}
			if (hscrollColor.Enabled != f_ReqGainPicture())
			{
				hscrollColor.Enabled = f_ReqGainPicture();
			}
			if (hscrollHue.Enabled != f_ReqGainPicture())
			{
				hscrollHue.Enabled = f_ReqGainPicture();
			}
			if (hscrollSharpness.Enabled != f_ReqGainPicture())
			{
				hscrollSharpness.Enabled = f_ReqGainPicture();
			}
			if (hscrollVolume.Enabled != f_ReqGainVolume())
			{
				hscrollVolume.Enabled = f_ReqGainVolume();
			}
			if (hscrollBlackLevel.Enabled != f_ReqGainPicture())
			{
				hscrollBlackLevel.Enabled = f_ReqGainPicture();
			}
			if (hscrollColorTemp.Enabled != f_ReqGainPicture())
			{
				hscrollColorTemp.Enabled = f_ReqGainPicture();
			}
			if (hscrollHPartitionNum.Enabled != f_ReqMultiSettings())
			{
				hscrollHPartitionNum.Enabled = f_ReqMultiSettings();
			}
			if (hscrollVPartitionNum.Enabled != f_ReqMultiSettings())
			{
				hscrollVPartitionNum.Enabled = f_ReqMultiSettings();
			}
			if (hscrollPosition.Enabled != f_ReqMultiSettings())
			{
				hscrollPosition.Enabled = f_ReqMultiSettings();
			}
			if (optTileCompON.Enabled != f_ReqMultiSettings() || optTileCompOFF.Enabled != f_ReqMultiSettings())
			{
				optTileCompON.Enabled = f_ReqMultiSettings();
				optTileCompOFF.Enabled = f_ReqMultiSettings();
			}
			if (optEnableYES.Enabled != f_ReqMultiSettings() || optEnableNO.Enabled != f_ReqMultiSettings())
			{
				optEnableYES.Enabled = f_ReqMultiSettings();
				optEnableNO.Enabled = f_ReqMultiSettings();
			}
			if (optPowerLampON.Enabled != f_ReqPowerLamp() || optPowerLampOFF.Enabled != f_ReqPowerLamp())
			{
				optPowerLampON.Enabled = f_ReqPowerLamp();
				optPowerLampOFF.Enabled = f_ReqPowerLamp();
			}
		}

		/// <summary>
		/// The Kelvin figure is the slider value plus 26, times 100. For example, slider 0 shows
		/// 2600K and slider 39 shows 6500K.
		/// </summary>
		public void SetColorTempValue()
		{
			int num = (hscrollColorTemp.Value + 26) * 100;
			lblParamColorTemp.Text = string.Format("{0}K", num);
		}
	}
}
