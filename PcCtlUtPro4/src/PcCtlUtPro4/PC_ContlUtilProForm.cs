/*
 * Main window of the projector control tool. It shows a group tree, a projector list or icon grid,
 * a schedule list and an error log. Menu actions become request events that f_Send queues to
 * CDataThread. Results come back on other threads through ThreadEventRaised and are moved onto the
 * UI thread with BeginInvoke before rows, icons and child windows are refreshed. OnLoad creates
 * the data thread and the child-window managers, and nothing may be sent before it runs.
 * OnFormClosed unhooks the handlers, saves layout and data, and shuts the threads down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Windows.Forms;
using CommonLib;
using PelviNex;
using PJData;
using ScheduleFile;
using StartServices;
using E = PcCtlUtPro4.CDataThreadEventBase.DataThreadEvent;
using TC = PJData.CThreadCommandBase.ThreadCommand;

namespace PcCtlUtPro4
{
    /// <summary>
    /// メイン画面：グループツリー・プロジェクタ一覧（またはアイコン表示）・スケジュール一覧・エラー欄とメニュー。
    /// 処理は CPcCtlUtPro4Data・CDataThread・各ダイアログが行い、ここは呼び出すだけ
    /// </summary>
    public class PC_ContlUtilProForm : Form
    {
        // 調整画面の要求項目（FormAdjustment.REQUESTED_GAIN の値を添字）ごとのデータスレッド要求
        static readonly Type[] s_GetGainEvents = { typeof(CDataThreadEventGetAllGain), typeof(CDataThreadEventGetBrightness), typeof(CDataThreadEventGetContrast),
            typeof(CDataThreadEventGetSharpness), typeof(CDataThreadEventGetBlackLevel), typeof(CDataThreadEventGetHue), typeof(CDataThreadEventGetColor),
            typeof(CDataThreadEventGetColorTemperature), typeof(CDataThreadEventGetVolume), typeof(CDataThreadEventGetHPartitionNumber),
            typeof(CDataThreadEventGetVPartitionNumber), typeof(CDataThreadEventGetPosition), typeof(CDataThreadEventGetTileComp),
            typeof(CDataThreadEventGetEnable), typeof(CDataThreadEventGetPowerLamp), typeof(CDataThreadEventGetHPartNumAndPos), typeof(CDataThreadEventGetVPartNumAndPos) };
        /// <summary>
        /// The index is an adjustment item number, matching s_GetGainEvents. Slot 0 is empty
        /// because only the get table has an all-items request, and the two combined get requests
        /// at 15 and 16 have no set entry.
        /// </summary>
        static readonly Type[] s_SetGainEvents = { null, typeof(CDataThreadEventSetBrightness), typeof(CDataThreadEventSetContrast),
            typeof(CDataThreadEventSetSharpness), typeof(CDataThreadEventSetBlackLevel), typeof(CDataThreadEventSetHue), typeof(CDataThreadEventSetColor),
            typeof(CDataThreadEventSetColorTemperature), typeof(CDataThreadEventSetVolume), typeof(CDataThreadEventSetHPartitionNumber),
            typeof(CDataThreadEventSetVPartitionNumber), typeof(CDataThreadEventSetPosition), typeof(CDataThreadEventSetTileComp),
            typeof(CDataThreadEventSetEnable), typeof(CDataThreadEventSetPowerLamp) };
        // 冷却ファンのモード値（メニュー mnuPjFan0, mnuPjFan1 の順）
        static readonly int[] s_FanModes = { (int)FAN_CTRL.NORMAL_FAN, 1 };

        protected CPcCtlUtPro4Data m_Data;
        protected CDataThread m_DataThread;
        /// <summary>
        /// Both managers are created in OnLoad, so they are null until the window has loaded.
        /// </summary>
        protected CPropertyFormManager m_PropertyManager;
        protected CAdjustmentFormManager m_AdjustmentManager;
        protected CResourceAccess m_Resources = new CResourceAccess("PcCtlUtPro4Res", "PcCtlUtPro4");
        protected ComponentResourceManager m_FormResources = new ComponentResourceManager(typeof(PC_ContlUtilProForm));
        // メニューの「終了」で閉じるとき真（閉じるボタンでは隠すだけのことがある）
        protected bool m_blnExit;

        /// <summary>
        /// Owns the auto-update timer, so disposing it also disposes the timer.
        /// </summary>
        private IContainer components = new Container();
        private MenuStrip mnuMain;
        private SplitContainer splMain, splRight, splBottom;
        private TreeView tvwGroups;
        private CCustomListView lsvProjectors;
        private Panel pnlIcons;
        private ListView lsvSchedules;
        private ListBox lstErrors;
        private Timer tmrAutoUpdate;
        private ToolStripMenuItem mnuFileOffline, mnuPjInput, mnuPjSound, mnuPjPictureMode, mnuPjAspect, mnuPjPowerOn, mnuPjAdjustment, mnuSchAuto, mnuSchVirtualTime;

        /// <summary>
        /// Only builds the controls; the data thread and managers are created later, in OnLoad.
        /// </summary>
        public PC_ContlUtilProForm(CPcCtlUtPro4Data data)
        {
            m_Data = data;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components.Dispose();
                m_Resources.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus through f_Menu, then nests the panes: the tree on the left; on the
        /// right the projector list with the hidden icon panel on top, and below them the schedule
        /// list over the error list. The Connect item builds the byte[] form of TargetList, so each
        /// ID is narrowed to a byte and only IDs 0 to 255 arrive unchanged. The fan menu captures
        /// each mode in a per-iteration local so that every item sends its own value.
        /// </summary>
        private void InitializeComponent()
        {
            mnuMain = new MenuStrip();
            ToolStripMenuItem m = f_Menu(mnuMain.Items, "mnuFile", null);
            f_Menu(m.DropDownItems, "mnuFileImport", mnuFileImport_Click);
            f_Menu(m.DropDownItems, "mnuFileExport", mnuFileExport_Click);
            mnuFileOffline = f_Menu(m.DropDownItems, "mnuFileOffline", mnuFileOffline_Click);
            f_Menu(m.DropDownItems, "mnuFileExit", (s, e) => f_Exit());

            m = f_Menu(mnuMain.Items, "mnuProjector", null);
            m.DropDownOpening += mnuProjector_DropDownOpening;
            f_Menu(m.DropDownItems, "mnuPjAdd", mnuPjAdd_Click);
            f_Menu(m.DropDownItems, "mnuPjSearchSerial", mnuPjSearchSerial_Click);
            f_Menu(m.DropDownItems, "mnuPjDelete", mnuPjDelete_Click);
            m.DropDownItems.Add(new ToolStripSeparator());
            f_Menu(m.DropDownItems, "mnuPjConnect", (s, e) => f_Send(new CDataThreadEventBase { ThreadEvent = E.Connect, TargetList = Array.ConvertAll(f_SelectedIDs(), id => (byte)id) }));
            f_Menu(m.DropDownItems, "mnuPjDisconnect", (s, e) => f_Send(new CDataThreadEventDisconnect { TargetList = f_SelectedIDs() }));
            f_Menu(m.DropDownItems, "mnuPjUpdate", (s, e) => f_Send(new CDataThreadEventAutoAllUpdate { TargetList = f_SelectedIDs() }));
            f_Menu(m.DropDownItems, "mnuPjIdentify", (s, e) => f_Send(new CDataThreadEventIdentification { TargetList = f_SelectedIDs() }));
            m.DropDownItems.Add(new ToolStripSeparator());
            mnuPjPowerOn = f_Menu(m.DropDownItems, "mnuPjPowerOn", (s, e) => f_Send(new CDataThreadEventSetPower { TargetList = f_SelectedIDs(), PowerStatus = (int)POWER_OFFON.POWER_ON }));
            f_Menu(m.DropDownItems, "mnuPjPowerOff", (s, e) => f_Send(new CDataThreadEventSetPower { TargetList = f_SelectedIDs(), PowerStatus = (int)OFF_ON.OFF }));
            mnuPjInput = f_Menu(m.DropDownItems, "mnuPjInput", null);
            mnuPjSound = f_Menu(m.DropDownItems, "mnuPjSound", null);
            f_Menu(m.DropDownItems, "mnuPjSoundMuteOn", (s, e) => f_Send(new CDataThreadEventSetSoundMute { TargetList = f_SelectedIDs(), SoundMuteStatus = (int)OFF_ON.ON }));
            f_Menu(m.DropDownItems, "mnuPjSoundMuteOff", (s, e) => f_Send(new CDataThreadEventSetSoundMute { TargetList = f_SelectedIDs(), SoundMuteStatus = (int)OFF_ON.OFF }));
            f_Menu(m.DropDownItems, "mnuPjOSDMuteOn", (s, e) => f_Send(new CDataThreadEventSetOSDMute { TargetList = f_SelectedIDs(), OSDMuteStatus = (int)OFF_ON.ON }));
            f_Menu(m.DropDownItems, "mnuPjOSDMuteOff", (s, e) => f_Send(new CDataThreadEventSetOSDMute { TargetList = f_SelectedIDs(), OSDMuteStatus = (int)OFF_ON.OFF }));
            mnuPjPictureMode = f_Menu(m.DropDownItems, "mnuPjPictureMode", null);
            ToolStripMenuItem fan = f_Menu(m.DropDownItems, "mnuPjFan", null);
            for (int i = 0; i < s_FanModes.Length; i++)
            {
                int mode = s_FanModes[i];
                f_Menu(fan.DropDownItems, "mnuPjFan" + i, (s, e) => f_Send(new CDataThreadEventSetFanMode { TargetList = f_SelectedIDs(), Param = mode }));
            }
            mnuPjAspect = f_Menu(m.DropDownItems, "mnuPjAspect", null);
            f_Menu(m.DropDownItems, "mnuPjTileMatrixOn", (s, e) => f_Send(new CDataThreadEventSetTileMatrix { TargetList = f_SelectedIDs(), Param = CProjectorDataThread.TILEMATRIX_ON }));
            f_Menu(m.DropDownItems, "mnuPjTileMatrixOff", mnuPjTileMatrixOff_Click);
            m.DropDownItems.Add(new ToolStripSeparator());
            f_Menu(m.DropDownItems, "mnuPjProperty", (s, e) => f_ShowChild(m_PropertyManager));
            mnuPjAdjustment = f_Menu(m.DropDownItems, "mnuPjAdjustment", (s, e) => f_ShowChild(m_AdjustmentManager));

            m = f_Menu(mnuMain.Items, "mnuGroup", null);
            f_Menu(m.DropDownItems, "mnuGrpCreate", mnuGrpCreate_Click);
            f_Menu(m.DropDownItems, "mnuGrpRename", mnuGrpRename_Click);
            f_Menu(m.DropDownItems, "mnuGrpDelete", (s, e) => f_GroupAction(path => m_Data.UpdateGroupDataAtDeleteGroup(path)));
            f_Menu(m.DropDownItems, "mnuGrpCopy", (s, e) => { m_Data.m_arrCopyProjectors.Clear(); m_Data.m_arrCopyProjectors.AddRange(f_SelectedIDs()); });
            f_Menu(m.DropDownItems, "mnuGrpPaste", (s, e) => f_GroupAction(path => m_Data.UpdateGroupDataAtPasteProjector(path)));
            f_Menu(m.DropDownItems, "mnuGrpRemove", (s, e) => f_GroupAction(path => { foreach (int id in f_SelectedIDs()) m_Data.UpdateGroupDataAtDeleteProjector(path, id); }));
            f_Menu(m.DropDownItems, "mnuGrpIconView", (s, e) => f_SetView(PD_VIEW.ICON));
            f_Menu(m.DropDownItems, "mnuGrpListView", (s, e) => f_SetView(PD_VIEW.LIST));
            f_Menu(m.DropDownItems, "mnuGrpLayoutFix", mnuGrpLayoutFix_Click);

            m = f_Menu(mnuMain.Items, "mnuSchedule", null);
            f_Menu(m.DropDownItems, "mnuSchAdd", (s, e) => f_EditSchedule(null));
            f_Menu(m.DropDownItems, "mnuSchEdit", (s, e) => { if (lsvSchedules.SelectedItems.Count > 0) f_EditSchedule(lsvSchedules.SelectedItems[0].Tag); });
            f_Menu(m.DropDownItems, "mnuSchDelete", mnuSchDelete_Click);
            f_Menu(m.DropDownItems, "mnuSchNoOperating", mnuSchNoOperating_Click);
            f_Menu(m.DropDownItems, "mnuSchLoad", mnuSchLoad_Click);
            f_Menu(m.DropDownItems, "mnuSchSave", mnuSchSave_Click);
            mnuSchAuto = f_Menu(m.DropDownItems, "mnuSchAuto", mnuSchAuto_Click);
            mnuSchVirtualTime = f_Menu(m.DropDownItems, "mnuSchVirtualTime", mnuSchVirtualTime_Click);

            m = f_Menu(mnuMain.Items, "mnuSettings", null);
            f_Menu(m.DropDownItems, "mnuSetOption", mnuSetOption_Click);
            f_Menu(m.DropDownItems, "mnuSetColumns", mnuSetColumns_Click);
            f_Menu(m.DropDownItems, "mnuSetMail", mnuSetMail_Click);
            f_Menu(m.DropDownItems, "mnuSetTestMail", mnuSetTestMail_Click);

            m = f_Menu(mnuMain.Items, "mnuHelp", null);
            f_Menu(m.DropDownItems, "mnuHelpAbout", mnuHelpAbout_Click);

            tvwGroups = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            tvwGroups.AfterSelect += (s, e) => f_RefreshList();
            lsvProjectors = new CCustomListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, AllowColumnReorder = true };
            lsvProjectors.SelectedIndexChanged += (s, e) => f_RefreshSchedules();
            lsvProjectors.DoubleClick += (s, e) => f_ShowChild(m_PropertyManager);
            pnlIcons = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Window, Visible = false };
            pnlIcons.Paint += pnlIcons_Paint;
            pnlIcons.MouseClick += pnlIcons_MouseClick;
            pnlIcons.Resize += (s, e) => pnlIcons.Invalidate();
            lsvSchedules = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            foreach (string name in new[] { "colSchTarget", "colSchDate", "colSchTime", "colSchTask", "colSchStatus", "colSchComment" })
            {
                ColumnHeader column = new ColumnHeader();
                m_FormResources.ApplyResources(column, name);
                lsvSchedules.Columns.Add(column);
            }
            lstErrors = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            splBottom = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            splBottom.Panel1.Controls.Add(lsvSchedules);
            splBottom.Panel2.Controls.Add(lstErrors);
            splRight = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            splRight.Panel1.Controls.Add(lsvProjectors);
            splRight.Panel1.Controls.Add(pnlIcons);
            splRight.Panel2.Controls.Add(splBottom);
            splMain = new SplitContainer { Dock = DockStyle.Fill };
            splMain.Panel1.Controls.Add(tvwGroups);
            splMain.Panel2.Controls.Add(splRight);

            tmrAutoUpdate = new Timer(components);
            tmrAutoUpdate.Tick += (s, e) => f_UpdateAll();

            m_FormResources.ApplyResources(this, "$this");
            Controls.Add(splMain);
            Controls.Add(mnuMain);
            MainMenuStrip = mnuMain;
        }

        /// <summary>メニュー項目を作る（表示文字列は resx の「名前.Text」）</summary>
        private ToolStripMenuItem f_Menu(ToolStripItemCollection parent, string name, EventHandler click)
        {
            // Name is set before ApplyResources, because the resources are looked up by that name.
            // A null click is used for items that only hold a submenu.
            ToolStripMenuItem item = new ToolStripMenuItem { Name = name };
            m_FormResources.ApplyResources(item, name);
            if (click != null) item.Click += click;
            parent.Add(item);
            return item;
        }

        #region 起動・終了
        /// <summary>
        /// The order matters. Saved bounds are applied before the splitter resources. The user list
        /// and schedule file are loaded before the data thread reads the options. The data thread
        /// exists before the managers' callbacks, ScheduleStart or f_UpdateAll can send anything.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (m_Data.ReadPosMain)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(m_Data.MainPosX, m_Data.MainPosY);
            }
            if (m_Data.ReadSizeMain) Size = new Size(m_Data.MainPosWidth, m_Data.MainPosHeight);
            m_FormResources.ApplyResources(splMain, "splMain");
            m_FormResources.ApplyResources(splRight, "splRight");
            m_FormResources.ApplyResources(splBottom, "splBottom");

            m_Data.LoadUserList();
            f_LoadScheduleFile(m_Data.ScheduleFilePath);
            m_DataThread = new CDataThread(m_Data);
            m_DataThread.ThreadEventRaised += f_OnThreadEventRaised;
            m_PropertyManager = new CPropertyFormManager { ProjectorList = m_Data.m_colPjDatas,
                GetParamReauestProc = id => f_Send(new CDataThreadEventAutoAllUpdate { TargetList = new[] { id } }) };
            m_AdjustmentManager = new CAdjustmentFormManager { ProjectorList = m_Data.m_colPjDatas,
                GetGainReauestProc = (id, item) => f_Send(f_GainEvent(s_GetGainEvents[(int)item], id)),
                SetGainReauestProc = f_OnSetGainRequest,
                SetSaveProc = (id, param) => f_Send(new CDataThreadEventSetSaveSettings { TargetList = new[] { id } }) };
            // Registers this window with the start service, so a second launch reaches
            // f_OnStartService instead of opening another copy.
            CStartServiceCtrl.GetInstance().SetControl(this);
            CStartServiceCtrl.GetInstance().StartServiceEvent += f_OnStartService;

            mnuFileOffline.Visible = m_Data.WorkOfflineVisible;
            mnuFileOffline.Checked = m_Data.WorkOfflineEnabled;
            mnuSchVirtualTime.Visible = m_Data.m_Arguments.VirtualTime;
            f_SetColumns();
            f_RefreshTree();
            f_SetAutoUpdate();
            // Schedules start running at load only when auto-execution is configured, using the
            // real clock.
            m_Data.ScheduleIsInExecution = m_Data.ScheduleAutoExecute;
            if (m_Data.ScheduleIsInExecution) f_Send(new CDataThreadEventScheduleStart { Date = DateTime.Now });
            mnuSchAuto.Checked = m_Data.ScheduleIsInExecution;
            f_UpdateAll();
            base.OnLoad(e);
        }

        /// <summary>メニューの「終了」</summary>
        public void f_Exit()
        {
            // The flag is set before Close, so OnFormClosing lets the window close instead of
            // hiding it.
            m_blnExit = true;
            Close();
        }

        /// <summary>
        /// Any close reason other than the user's, such as a system shutdown or an application
        /// exit, always closes the window even when it would otherwise only hide.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // オプション「メイン画面を閉じたら終了」（COptionSetting.Resident）が切なら隠して動き続ける。
            // もう一度起動すると f_OnStartService で再表示する
            if (!m_blnExit && e.CloseReason == CloseReason.UserClosing && !m_Data.OptionSetting.Resident)
            {
                e.Cancel = true;
                Hide();
                return;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The timer, start-service hook and thread events are detached first, so no late
            // callback reaches a window that is being torn down.
            tmrAutoUpdate.Stop();
            CStartServiceCtrl.GetInstance().StartServiceEvent -= f_OnStartService;
            CStartServiceCtrl.GetInstance().SetControl(null);
            m_DataThread.ThreadEventRaised -= f_OnThreadEventRaised;
            // Bounds are saved only in the normal state, so minimized or maximized sizes are never
            // stored.
            if (WindowState == FormWindowState.Normal)
            {
                m_Data.MainPosX = Left;
                m_Data.MainPosY = Top;
                m_Data.MainPosWidth = Width;
                m_Data.MainPosHeight = Height;
            }
            foreach (CListViewColumnStatus column in m_Data.m_arrPjListDetailColumns)
            {
                // Hidden columns have width 0, so only visible ones record their width, while
                // every column records its display order.
                if (column.Visible) column.Width = lsvProjectors.Columns[column.ID].Width;
                column.DisplayIndex = lsvProjectors.Columns[column.ID].DisplayIndex;
            }
            // Settings are persisted before the threads are shut down.
            m_Data.SaveUserList();
            m_Data.WriteRegistryAll();
            m_PropertyManager.Dispose();
            m_AdjustmentManager.Dispose();
            // This only queues Abort; the worker finishes its queue and then cleans up on its own
            // thread.
            m_DataThread.Dispose();
            // Every projector thread is disposed, working from a copy of the collection.
            foreach (CProjectorDataThread pj in new ArrayList(m_Data.m_colPjDatas.Values)) pj.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>二重起動：後から起動したプログラムの引数を受けて前面に出る</summary>
        private void f_OnStartService(object sender, CStartServiceEventArgs e)
        {
            // Brings a hidden or minimized window back, then gives it focus.
            Show();
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Activate();
        }
        #endregion

        #region データスレッド
        protected void f_Send(CDataThreadEventBase evt)
        {
            // Requires OnLoad to have run, since m_DataThread is created there.
            m_DataThread.ThreadEnqueue(evt);
        }

        /// <summary>結果はプロジェクタスレッドから届くので画面のスレッドへ回す</summary>
        private void f_OnThreadEventRaised(CDataThreadEventBase evt)
        {
            // BeginInvoke does not block the calling thread. Events are handled on the UI thread
            // in the order they were posted, and this needs the window handle to exist.
            BeginInvoke(new CDataThread.DataThreadEventDelegate(f_OnThreadEvent), evt);
        }

        protected void f_OnThreadEvent(CDataThreadEventBase evt)
        {
            int id;
            // Completions and errors fall through to the gain check and the row refresh below.
            // Progress only refreshes the row. Schedule results refresh their rows and the
            // schedule list. Send and receive traffic is ignored here.
            switch (evt)
            {
                case CDataThreadEventCommandCompleted done: id = done.ItemID; break;
                case CDataThreadEventCommandProgress progress: f_UpdateProjector(progress.ItemID); return;
                case CDataThreadEventCommandErrorEnd error: id = error.ItemID; f_AddError(id, error.ErrorMsg); break;
                case CDataThreadEventCommandCompletedSchedule done:
                    f_UpdateProjector(done.ItemID);
                    f_RefreshSchedules();
                    return;
                case CDataThreadEventCommandErrorEndSchedule error:
                    foreach (int item in error.ItemIDList)
                    {
                        f_AddError(item, error.ErrorMsg);
                        f_UpdateProjector(item);
                    }
                    f_RefreshSchedules();
                    return;
                default: return;
            }
            // EventID carries the projector command code set in CDataThread, so the adjustment
            // window learns when a get for this projector has finished.
            if (evt.EventID == (int)TC.GetGain || evt.EventID == (int)TC.GetAllGain) m_AdjustmentManager.f_OnCompleteGetGain(id);
            f_UpdateProjector(id);
        }

        /// <summary>行・アイコン・開いているプロパティ/調整画面を新しい状態にする</summary>
        protected void f_UpdateProjector(int id)
        {
            // The display item is rebuilt first. A projector that is not shown in the current list
            // still has its property and adjustment windows refreshed.
            CProjectorDataThread pj = m_Data.f_GetProjectorData(id);
            if (pj == null) return;
            pj.UpdateViewItem();
            // Rows are keyed by the ID string, so IndexOfKey finds the row by its Name.
            int index = lsvProjectors.Items.IndexOfKey(id.ToString());
            if (index >= 0)
            {
                bool selected = lsvProjectors.Items[index].Selected;
                ListViewItem item = pj.ViewItem;
                lsvProjectors.Items[index] = item;
                // Replacing the item drops its selection, so the previous state is restored on the
                // new item.
                item.Selected = selected;
                pnlIcons.Invalidate();
            }
            FormProperty property = m_PropertyManager.GetPropertyForm(id);
            if (property != null) property.f_UpdateParam();
            FormAdjustment adjustment = m_AdjustmentManager.GetAdjustmentForm(id);
            if (adjustment != null) adjustment.f_UpdateParam();
        }

        protected void f_AddError(int id, string msg)
        {
            CProjectorDataThread pj = m_Data.f_GetProjectorData(id);
            // The newest entry goes on top as time, name and message separated by two spaces. The
            // name is the setting name, empty for an unknown negative ID, and the bare number
            // otherwise.
            lstErrors.Items.Insert(0, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "  " + (pj != null ? pj.SettingName : id < 0 ? "" : id.ToString()) + "  " + msg);
        }

        /// <summary>有効なプロジェクタすべての状態更新（起動時とオプションの自動更新間隔ごと）</summary>
        protected void f_UpdateAll()
        {
            List<int> ids = new List<int>();
            foreach (CProjectorDataThread pj in m_Data.m_colPjDatas.Values)
            {
                // Only projectors with CheckEnabled are included, and nothing is sent when none
                // qualify.
                if (pj.CheckEnabled) ids.Add(pj.DataID);
            }
            if (ids.Count > 0) f_Send(new CDataThreadEventAutoAllUpdate { TargetList = ids.ToArray() });
        }

        protected void f_SetAutoUpdate()
        {
            // The option is in minutes and is raised to at least 1. For example, 0 gives 60000 ms
            // and 5 gives 300000 ms.
            tmrAutoUpdate.Interval = Math.Max(1, m_Data.OptionSetting.AutoUpdateInterval) * 60000;
            tmrAutoUpdate.Enabled = m_Data.OptionSetting.ProjectorInfoAutoUpdate;
        }

        // 調整画面の要求：要求クラスは型の表で選び、どれも TargetList（と Set なら Param）だけを持つ
        private static CDataThreadEventBase f_GainEvent(Type type, int id)
        {
            // Every class in the two tables has a public TargetList field, set here to a
            // one-element int array.
            CDataThreadEventBase evt = (CDataThreadEventBase)Activator.CreateInstance(type);
            type.GetField("TargetList").SetValue(evt, new[] { id });
            return evt;
        }

        private void f_OnSetGainRequest(int id, FormAdjustment.REQUESTED_GAIN item, int value)
        {
            CDataThreadEventBase evt = f_GainEvent(s_SetGainEvents[(int)item], id);
            // Param is a property on the set classes, unlike TargetList, which is reached as a
            // field.
            evt.GetType().GetProperty("Param").SetValue(evt, value, null);
            f_Send(evt);
        }
        #endregion

        #region プロジェクタ一覧・グループツリー
        protected int[] f_SelectedIDs()
        {
            List<int> ids = new List<int>();
            // Each row's Name is its projector ID, so the IDs come back in the order of
            // SelectedItems.
            foreach (ListViewItem item in lsvProjectors.SelectedItems) ids.Add(int.Parse(item.Name));
            return ids.ToArray();
        }

        protected CProjectorDataThread f_SelectedProjector()
        {
            int[] ids = f_SelectedIDs();
            // Single-projector actions use the first selected projector, or null when nothing is
            // selected.
            return ids.Length > 0 ? m_Data.f_GetProjectorData(ids[0]) : null;
        }

        /// <summary>列：ID は UpdateViewItem の列番号、非表示の列は幅0</summary>
        protected void f_SetColumns()
        {
            List<CListViewColumnStatus> columns = new List<CListViewColumnStatus>();
            foreach (CListViewColumnStatus column in m_Data.m_arrPjListDetailColumns) columns.Add(column);
            ColumnHeader[] headers = new ColumnHeader[columns.Count];
            // headers is indexed by column ID, so the IDs must be unique and run from 0 to one
            // less than the column count.
            foreach (CListViewColumnStatus column in columns) headers[column.ID] = new ColumnHeader { Text = column.Name, Width = column.Visible ? column.Width : 0 };
            lsvProjectors.Columns.Clear();
            lsvProjectors.Columns.AddRange(headers);
            // 表示位置は小さい順に入れれば入れた位置が後で動かない
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            // For example, display indices 2, 0 and 1 are assigned in the order 0, 1, 2.
            foreach (CListViewColumnStatus column in columns) headers[column.ID].DisplayIndex = column.DisplayIndex;
        }

        /// <summary>選んだグループの所属プロジェクタを表示する（表示方法はグループごと）</summary>
        protected void f_RefreshList()
        {
            PD_VIEW mode = PD_VIEW.LIST;
            Size layout = Size.Empty;
            // Fills in the view mode and icon layout for the selected tree path. A groupID of 0
            // shows every projector unfiltered.
            int groupID = m_Data.GetGroupLayout(f_SelectedNodePath(), ref mode, ref layout);
            lsvProjectors.BeginUpdate();
            lsvProjectors.Items.Clear();
            foreach (CProjectorDataThread pj in m_Data.m_colPjDatas.Values)
            {
                if (groupID != 0 && !pj.m_GroupList.ContainsKey(groupID)) continue;
                pj.UpdateViewItem();
                lsvProjectors.Items.Add(pj.ViewItem);
            }
            lsvProjectors.EndUpdate();
            // アイコン表示は一覧の上に重ねて出す
            pnlIcons.Visible = mode == PD_VIEW.ICON;
            // The icon panel lies over the list in the same pane, so it is raised every time;
            // Visible decides which of the two is seen.
            pnlIcons.BringToFront();
            pnlIcons.Invalidate();
            f_RefreshSchedules();
        }

        protected void f_RefreshTree()
        {
            // The selected path is kept before the nodes are cleared, so the same group can be
            // reselected after the rebuild.
            string selected = f_SelectedNodePath();
            tvwGroups.BeginUpdate();
            tvwGroups.Nodes.Clear();
            TreeNode root = tvwGroups.Nodes.Add(m_Resources.GetString("GroupTreeAllMonitors"));
            foreach (CProjectorGroup group in m_Data.m_ProjectorGroups)
            {
                // Groups with an empty path or that are not available get no node.
                if (group.m_FullPath == "" || !group.IsAvailable) continue;
                TreeNode node = root;
                // Each backslash-separated part reuses a child with the same text or adds a new
                // one, so shared prefixes merge into one branch.
                foreach (string name in group.m_FullPath.Split('\\'))
                {
                    TreeNode child = null;
                    foreach (TreeNode n in node.Nodes) if (n.Text == name) child = n;
                    node = child ?? node.Nodes.Add(name);
                }
            }
            tvwGroups.ExpandAll();
            tvwGroups.EndUpdate();
            // A path no longer found falls back to the root. Setting SelectedNode raises
            // AfterSelect, which refreshes the list.
            tvwGroups.SelectedNode = f_FindNode(root, selected) ?? root;
        }

        private static TreeNode f_FindNode(TreeNode node, string path)
        {
            // Depth-first search by full path; a null path never matches, so it yields null.
            if (node.FullPath == path) return node;
            foreach (TreeNode child in node.Nodes)
            {
                TreeNode hit = f_FindNode(child, path);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>ツリーのパス（先頭は「すべて」の節：GetGroupData がそのまま受ける形）</summary>
        protected string f_SelectedNodePath()
        {
            return tvwGroups.SelectedNode != null ? tvwGroups.SelectedNode.FullPath : null;
        }

        /// <summary>グループのパス（「すべて」を選んでいればnull）</summary>
        protected string f_SelectedGroupPath()
        {
            TreeNode node = tvwGroups.SelectedNode;
            // Drops the root's name and the first backslash. For example, the root's text followed
            // by "\A\B" gives "A\B", and the root itself gives null.
            return node == null || node.Parent == null ? null : node.FullPath.Substring(node.FullPath.IndexOf('\\') + 1);
        }

        // アイコン表示：グループの位置（GetMonitorIconPos、1から）、位置のないものは前から詰める
        private List<KeyValuePair<ListViewItem, int>> f_IconPlaces(out Size layout, out int groupID)
        {
            PD_VIEW mode = PD_VIEW.LIST;
            layout = Size.Empty;
            groupID = m_Data.GetGroupLayout(f_SelectedNodePath(), ref mode, ref layout);
            List<KeyValuePair<ListViewItem, int>> places = new List<KeyValuePair<ListViewItem, int>>();
            int next = 0;
            foreach (ListViewItem item in lsvProjectors.Items)
            {
                // Stored positions are 1-based and become 0-based here. For example, if the first
                // item is stored at 5 and two others have no position, they take cells 4, 0 and 1.
                int pos = m_Data.GetMonitorIconPos(m_Data.f_GetProjectorData(int.Parse(item.Name)), groupID) - 1;
                places.Add(new KeyValuePair<ListViewItem, int>(item, pos >= 0 ? pos : next++));
            }
            return places;
        }

        private Rectangle f_IconRect(int pos, Size layout)
        {
            // The layout must be at least 1 by 1. Cells are numbered row by row. For example, a
            // 400x300 panel with a 4x3 layout gives 100x100 cells, and cell 5 (column 1, row 1)
            // becomes (102,102) with size 96x96.
            int w = pnlIcons.ClientSize.Width / layout.Width, h = pnlIcons.ClientSize.Height / layout.Height;
            return new Rectangle(pos % layout.Width * w + 2, pos / layout.Width * h + 2, w - 4, h - 4);
        }

        private void pnlIcons_Paint(object sender, PaintEventArgs e)
        {
            Size layout;
            int groupID;
            List<KeyValuePair<ListViewItem, int>> places = f_IconPlaces(out layout, out groupID);
            // Every cell frame is drawn first, so empty cells also show.
            for (int i = 0; i < layout.Width * layout.Height; i++) e.Graphics.DrawRectangle(SystemPens.ControlDark, f_IconRect(i, layout));
            foreach (KeyValuePair<ListViewItem, int> place in places)
            {
                // Items whose cell lies beyond the grid are not drawn.
                if (place.Value >= layout.Width * layout.Height) continue;
                Rectangle r = f_IconRect(place.Value, layout);
                // Each row's Tag must be a CIconDispData.
                CIconDispData icon = (CIconDispData)place.Key.Tag;
                e.Graphics.FillRectangle(place.Key.Selected ? SystemBrushes.Highlight : SystemBrushes.Control, r);
                if (icon.Image != null) e.Graphics.DrawImage(icon.Image, r.Location);
                // Sub-item 1, plus " *" when CheckAstariskIcon is true, then sub-item 4 on a
                // second line.
                string text = place.Key.SubItems[1].Text + (m_Data.CheckAstariskIcon(icon, place.Value, layout) ? " *" : "") + "\n" + place.Key.SubItems[4].Text;
                e.Graphics.DrawString(text, Font, SystemBrushes.ControlText, r);
            }
        }

        /// <summary>アイコンを選ぶ。プロジェクタを一台選んだまま空いた枠を押すと、そのグループでの位置をそこにする</summary>
        private void pnlIcons_MouseClick(object sender, MouseEventArgs e)
        {
            Size layout;
            int groupID, cell = -1;
            List<KeyValuePair<ListViewItem, int>> places = f_IconPlaces(out layout, out groupID);
            for (int i = 0; i < layout.Width * layout.Height; i++) if (f_IconRect(i, layout).Contains(e.Location)) cell = i;
            // With exactly one projector selected, a click on an empty cell stores that cell,
            // 1-based, as the projector's position in this group. Any other click selects only the
            // item in the clicked cell, and a click outside the grid clears the selection.
            if (cell >= 0 && lsvProjectors.SelectedItems.Count == 1 && !places.Exists(place => place.Value == cell))
                m_Data.f_GetProjectorData(int.Parse(lsvProjectors.SelectedItems[0].Name)).m_GroupIconPosList[groupID] = cell + 1;
            else foreach (KeyValuePair<ListViewItem, int> place in places) place.Key.Selected = place.Value == cell;
            pnlIcons.Invalidate();
        }

        /// <summary>選んだグループのプロジェクタに、アイコン表示の位置（1から）と面数でレイアウト調整を送る</summary>
        private void mnuGrpLayoutFix_Click(object sender, EventArgs e)
        {
            Size layout;
            int groupID;
            Hashtable positions = new Hashtable();
            // Maps each shown projector ID to its 1-based cell and sends the grid's columns and
            // rows as the horizontal and vertical part counts.
            foreach (KeyValuePair<ListViewItem, int> place in f_IconPlaces(out layout, out groupID)) positions[int.Parse(place.Key.Name)] = place.Value + 1;
            if (positions.Count > 0) f_Send(new CDataThreadEventSetLayoutFix { TargetPosList = positions, HPartNum = layout.Width, VPartNum = layout.Height });
        }
        #endregion

        #region ファイル
        private void mnuFileImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = m_FormResources.GetString("FilterUserList"), InitialDirectory = m_Data.UserListImportPath })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // The file is loaded only when the check returns 0, and any nonzero result shows
                // the error box. The folder is remembered either way.
                if (m_Data.CheckUserList(dlg.FileName) != 0 || m_Data.LoadUserList(dlg.FileName) != 0) f_FileError();
                m_Data.UserListImportPath = System.IO.Path.GetDirectoryName(dlg.FileName);
            }
            f_RefreshTree();
            f_UpdateAll();
        }

        private void mnuFileExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = m_FormResources.GetString("FilterUserList"), InitialDirectory = m_Data.UserListExportPath, FileName = CPcCtlUtPro4Data.DEF_EXPORTUSERLIST_NAME })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // 書き出すのは保存済みの内容なので先に保存する
                m_Data.SaveUserList();
                if (m_Data.ExportUserList(dlg.FileName) != 0) f_FileError();
                m_Data.UserListExportPath = System.IO.Path.GetDirectoryName(dlg.FileName);
            }
        }

        private void mnuFileOffline_Click(object sender, EventArgs e)
        {
            // Toggles offline mode and stores only that registry section.
            m_Data.SetOfflineMode(!m_Data.WorkOfflineEnabled);
            m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.REG_SECT_OFFLINE_MODE);
            mnuFileOffline.Checked = m_Data.WorkOfflineEnabled;
            f_RefreshList();
        }

        private void f_FileError()
        {
            // The mail title doubles as the caption for message boxes.
            MessageBox.Show(this, m_FormResources.GetString("MsgFileError"), m_Data.MailSetting.MsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion

        #region プロジェクタ
        private void mnuPjAdd_Click(object sender, EventArgs e)
        {
            // Setting name and address start empty and the port starts from the resource default.
            string[] values = { "", "", m_FormResources.GetString("DefaultLanPort") };
            if (f_Prompt(new[] { "PromptSettingName", "PromptAddress", "PromptPort" }, values)) f_AddLanProjector(values[0], values[1], values[2]);
        }

        /// <summary>LANのプロジェクタを追加して選び、状態を読みに行く（設定名が空なら自動の名前）</summary>
        public CProjectorDataThread f_AddLanProjector(string settingName, string address, string port)
        {
            IPAddress ip;
            // Text that parses as an IP address is stored as type IP, and anything else as a host
            // name.
            CProjectorData.TYPE_LAN type = IPAddress.TryParse(address, out ip) ? CProjectorData.TYPE_LAN.IP : CProjectorData.TYPE_LAN.HOST;
            // An empty setting name is passed as null.
            return f_Added(m_Data.AddProjector(settingName == "" ? null : settingName, DeviceType.LAN_DEV, type, address, port, true, "", CProjectorData.MONITOR_ID_DEF));
        }

        private CProjectorDataThread f_Added(CProjectorDataThread pj)
        {
            // A null result, from a failed add, changes nothing. Otherwise only the new row ends
            // up selected and a full update is queued for it.
            if (pj == null) return null;
            f_RefreshList();
            foreach (ListViewItem item in lsvProjectors.Items) item.Selected = item.Name == pj.DataID.ToString();
            f_Send(new CDataThreadEventAutoAllUpdate { TargetList = new[] { pj.DataID } });
            return pj;
        }

        private void mnuPjSearchSerial_Click(object sender, EventArgs e)
        {
            using (FormAutoSearchSerial frm = new FormAutoSearchSerial())
            {
                // Each serial port found adds an RS-232C projector using the port as its address.
                frm.OnHitSerialSearch += (port, name) => f_Added(m_Data.AddProjector(null, DeviceType.RS232C_DEV, CProjectorData.TYPE_LAN.IP, port, "", true, "", CProjectorData.MONITOR_ID_DEF));
                frm.ShowDialog(this);
            }
        }

        private void mnuPjDelete_Click(object sender, EventArgs e)
        {
            ArrayList reconnect = new ArrayList();
            int[] ids = f_SelectedIDs();
            // 所属グループからも外す（IDは次に追加するプロジェクタが使う）
            foreach (int id in ids)
            {
                // The group paths are copied because removing the projector from a group edits
                // m_GroupList.
                foreach (string path in new ArrayList(m_Data.f_GetProjectorData(id).m_GroupList.Values)) m_Data.UpdateGroupDataAtDeleteProjector(path, id);
            }
            m_Data.DeleteModifyProjectors(new ArrayList(ids), null, null, ref reconnect);
            f_RefreshList();
        }

        private void mnuPjTileMatrixOff_Click(object sender, EventArgs e)
        {
            CProjectorDataThread pj = f_SelectedProjector();
            // Uses the profile's parameter for the first selected projector, or the default when
            // there is no projector or profile.
            int param = pj != null && pj.CurrentProfile != null ? pj.CurrentProfile.SetTileMatrixOffCmdParam : CProfile.DEF_VAL_SETTILEMATRIXOFFCMDPARAM;
            f_Send(new CDataThreadEventSetTileMatrix { TargetList = f_SelectedIDs(), Param = param });
        }

        /// <summary>端子・モードの選択肢は選んだプロジェクタのプロファイルから（未接続ならマルチ用の一覧）</summary>
        private void mnuProjector_DropDownOpening(object sender, EventArgs e)
        {
            // The submenus are rebuilt each time the menu opens. Picture mode and aspect stay
            // empty when the first selected projector has no profile.
            CProjectorDataThread pj = f_SelectedProjector();
            CProfile profile = pj != null ? pj.CurrentProfile : null;
            f_FillMenu(mnuPjInput, profile != null ? profile.Terminals : m_Data.MultiInputTerminalList, v => new CDataThreadEventSetInputTerminal { TargetList = f_SelectedIDs(), InputTerminal = v });
            f_FillMenu(mnuPjSound, profile != null ? profile.SoundTerminals : m_Data.MultiSoundTerminalList, v => new CDataThreadEventSetSoundTerminal { TargetList = f_SelectedIDs(), SoundSignal = v });
            f_FillMenu(mnuPjPictureMode, profile != null ? profile.PictureModeList : null, v => new CDataThreadEventSetPictureMode { TargetList = f_SelectedIDs(), Param = v });
            f_FillMenu(mnuPjAspect, profile != null ? profile.SizeSelectList : null, v => new CDataThreadEventSetAspect { TargetList = f_SelectedIDs(), Param = v });
            // 調整画面はプロファイル（最初の状態取得）のあるプロジェクタだけ
            mnuPjAdjustment.Enabled = profile != null;
        }

        private void f_FillMenu(ToolStripMenuItem menu, CInputTerminalList list, Func<int, CDataThreadEventBase> request)
        {
            menu.DropDownItems.Clear();
            if (list == null) return;
            foreach (CInputTerminal terminal in list.Terminals)
            {
                // Each handler captures its own number, and the request is built at click time, so
                // it uses the selection at that moment.
                int value = terminal.Number;
                menu.DropDownItems.Add(terminal.Name, null, (s, e) => f_Send(request(value)));
            }
        }

        private void f_ShowChild(CChildFormManager manager)
        {
            int[] ids = f_SelectedIDs();
            // Only the first selected projector gets a window.
            if (ids.Length > 0) manager.ShowChildForm(ids[0]);
        }
        #endregion

        #region グループ
        private void mnuGrpCreate_Click(object sender, EventArgs e)
        {
            string[] values = { "" };
            if (!f_Prompt(new[] { "PromptGroupName" }, values) || values[0] == "") return;
            string parent = f_SelectedGroupPath();
            // The new group goes under the selected group, or at the top level when the root is
            // selected; an empty name adds nothing.
            m_Data.UpdateGroupDataAtCreateGroup(parent == null ? values[0] : parent + "\\" + values[0]);
            f_RefreshTree();
        }

        private void mnuGrpRename_Click(object sender, EventArgs e)
        {
            string[] values = { tvwGroups.SelectedNode.Text };
            // On the root node f_GroupAction does nothing, so only real groups are renamed.
            if (f_Prompt(new[] { "PromptGroupName" }, values) && values[0] != "") f_GroupAction(path => { m_Data.UpdateGroupDataAtChangeGroupName(values[0], path); tvwGroups.SelectedNode.Text = values[0]; });
        }

        /// <summary>選んだグループ（「すべて」以外）への操作のあとツリーと一覧を作り直す</summary>
        private void f_GroupAction(Action<string> action)
        {
            string path = f_SelectedGroupPath();
            // Nothing happens while the root is selected.
            if (path == null) return;
            action(path);
            f_RefreshTree();
            f_RefreshList();
        }

        /// <summary>グループの表示方法（アイコン表示なら FormSetLayout で面数を選ぶ）</summary>
        private void f_SetView(PD_VIEW view)
        {
            PD_VIEW mode = PD_VIEW.LIST;
            Size layout = Size.Empty;
            int groupID = m_Data.GetGroupLayout(f_SelectedNodePath(), ref mode, ref layout);
            // A negative group ID changes nothing. The list view keeps the current layout, while
            // the icon view asks for a new one and cancelling keeps everything.
            if (groupID < 0) return;
            if (view == PD_VIEW.ICON)
            {
                using (FormSetLayout frm = new FormSetLayout(layout))
                {
                    if (frm.ShowDialog(this) != DialogResult.OK) return;
                    layout = frm.GetLayout();
                }
            }
            m_Data.SaveViewInfo(groupID, view, layout);
            f_RefreshList();
        }
        #endregion

        #region スケジュール
        /// <summary>スケジュールの対象：選んだプロジェクタ、なければ選んだグループ（「すべて」含む）</summary>
        protected string f_ScheduleTarget()
        {
            CProjectorDataThread pj = f_SelectedProjector();
            // A selected projector wins and is identified by its connection name. Otherwise the
            // selected group is used, or the root's text when nothing narrower is chosen.
            if (pj != null) return pj.ConnectName;
            // グループは FormScheduleEdit が保存する形（「グループ」\パス）
            string path = f_SelectedGroupPath();
            return path != null ? m_Resources.GetString("GroupTreeGroup") + "\\" + path : m_Resources.GetString("GroupTreeAllMonitors");
        }

        protected void f_RefreshSchedules()
        {
            lsvSchedules.BeginUpdate();
            lsvSchedules.Items.Clear();
            foreach (DictionaryEntry entry in m_Data.ScheduleManager.f_GetSchedules(f_ScheduleTarget()))
            {
                CScheduleData sd = (CScheduleData)entry.Value;
                string date = "";
                // Weekly schedules list a day name for each set bit, with bit 0 as the first entry
                // of AbbreviatedDayNames. For example, bits 34 (bits 1 and 5) give Monday and
                // Friday in the current culture.
                if (sd.DurationType == CScheduleData.DURATION_TYPE.DT_DATE) date = ((DateTime)sd.StartDay).ToShortDateString();
                else for (int i = 0; i < 7; i++) if ((sd.DayOfWeekBits & (1 << i)) != 0) date += CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[i] + " ";
                ListViewItem item = new ListViewItem(new[] { sd.GetsDispTargetName(), date, ((TimeSpan)sd.Time).ToString(@"hh\:mm"), sd.Function.ToString(), sd.Status.ToString(), sd.Comment });
                // The Tag keeps the schedule's key for editing and deleting.
                item.Tag = entry.Key;
                lsvSchedules.Items.Add(item);
            }
            lsvSchedules.EndUpdate();
        }

        /// <summary>追加（key が null）または編集。動作中なら実行予定を作り直す</summary>
        private void f_EditSchedule(object key)
        {
            CScheduleData sd = key != null ? (CScheduleData)m_Data.ScheduleManager.ScheduleData[key] : null;
            using (FormScheduleEdit frm = new FormScheduleEdit(m_Data.ScheduleManager, sd == null ? FormScheduleEdit.EDITMODE.EM_ADD : FormScheduleEdit.EDITMODE.EM_EDIT, m_Data))
            {
                // The dialog edits a copy, so cancelling leaves the stored schedule unchanged.
                if (sd != null) frm.ScheduleData = new CScheduleData(sd);
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                if (sd == null) m_Data.ScheduleManager.f_AddSchedule(frm.ScheduleData, true);
                else sd.f_SetData(frm.ScheduleData);
            }
            f_ScheduleChanged();
        }

        private void mnuSchDelete_Click(object sender, EventArgs e)
        {
            if (lsvSchedules.SelectedItems.Count == 0) return;
            // Keys are stored as uint, so the Tag is unboxed as uint.
            m_Data.ScheduleManager.f_RemoveSchedule((uint)lsvSchedules.SelectedItems[0].Tag);
            f_ScheduleChanged();
        }

        /// <summary>スケジュールか稼働しない日が変わった：スケジュールファイルに保存して実行予定を作り直す</summary>
        private void f_ScheduleChanged()
        {
            // Saves to the current schedule file. When schedules are running, it restarts them
            // from the schedule thread's own clock, which can be a virtual time.
            if (!f_SaveScheduleFile(m_Data.ScheduleFilePath)) f_FileError();
            f_RefreshSchedules();
            if (m_Data.ScheduleIsInExecution) f_Send(new CDataThreadEventScheduleStart { Date = m_DataThread.Schedule.Now });
        }

        private void mnuSchNoOperating_Click(object sender, EventArgs e)
        {
            using (FormSettingNoOperatingDate frm = new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_MULTISELECT))
            {
                // The dialog works on a copy and its result replaces the stored dates only on OK.
                frm.NoOperatingDate = new CNoOperatingDate(m_Data.NoOperatingDate);
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                m_Data.NoOperatingDate = frm.NoOperatingDate;
            }
            f_ScheduleChanged();
        }

        private void mnuSchLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = m_FormResources.GetString("FilterSchedule") })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                // f_ScheduleChanged runs even after a failed load, so the schedule that is still
                // in memory is written back to the current path.
                if (!f_LoadScheduleFile(dlg.FileName)) f_FileError();
            }
            f_ScheduleChanged();
        }

        /// <summary>スケジュールと稼働しない日を読む（起動時は前回のファイル）</summary>
        private bool f_LoadScheduleFile(string path)
        {
            // The path is split at the last slash or backslash. For example, "dir\x.dat" gives
            // folder "dir" and name "x.dat", and a bare name gives an empty folder.
            int split = path.LastIndexOfAny(new[] { '\\', '/' });
            CScheduleFile file = new CScheduleFile(path.Substring(0, Math.Max(split, 0)), path.Substring(split + 1));
            bool loaded = file.LoadScheduleFile(true);
            if (loaded)
            {
                // The loaded schedule is detached from the file object before it is disposed, and
                // the manager keeps it.
                m_Data.ScheduleManager = file.Schedule;
                file.Schedule = null;
                CNoOperatingDate days = new CNoOperatingDate();
                for (int i = 0; i < file.HolidayCnt; i++) days.Add(file.HolidayData[i]);
                m_Data.NoOperatingDate = days;
                // The path is remembered only when the load succeeded.
                m_Data.ScheduleFilePath = path;
            }
            file.Dispose();
            return loaded;
        }

        private void mnuSchSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = m_FormResources.GetString("FilterSchedule"), FileName = CScheduleFile.DEF_SCHEDULE_NAME })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                if (!f_SaveScheduleFile(dlg.FileName)) f_FileError();
                else m_Data.ScheduleFilePath = dlg.FileName;
            }
        }

        /// <summary>スケジュールと稼働しない日を書く</summary>
        private bool f_SaveScheduleFile(string path)
        {
            CScheduleFile file = new CScheduleFile();
            file.Schedule = m_Data.ScheduleManager;
            file.SetHolidayParam(m_Data.NoOperatingDate);
            bool saved = file.SaveScheduleFile(path, true);
            // The schedule is detached again before Dispose, so the manager's schedule is left
            // attached to m_Data only.
            file.Schedule = null;
            file.Dispose();
            return saved;
        }

        private void mnuSchAuto_Click(object sender, EventArgs e)
        {
            m_Data.ScheduleIsInExecution = !m_Data.ScheduleIsInExecution;
            // Stores only the auto-execute registry section, then starts from the schedule clock
            // or stops.
            m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.REG_SECT_SCHEDULE_AUTO_EXECUTE);
            if (m_Data.ScheduleIsInExecution) f_Send(new CDataThreadEventScheduleStart { Date = m_DataThread.Schedule.Now });
            else f_Send(new CDataThreadEventBase { ThreadEvent = E.ScheduleStop });
            mnuSchAuto.Checked = m_Data.ScheduleIsInExecution;
        }

        /// <summary>/VT：仮想時計の開始時刻と倍率（設定するとスケジュール動作を開始する）</summary>
        private void mnuSchVirtualTime_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current speed factor and the schedule clock. OK applies
            // the factor and restarts at the chosen date, while the running flag is not written to
            // the registry here.
            using (VirtualTimeSetting frm = new VirtualTimeSetting { VirtualTimeIncrease = m_DataThread.Schedule.TimeIncrease, VirtualDate = m_DataThread.Schedule.Now })
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                m_DataThread.Schedule.TimeIncrease = frm.VirtualTimeIncrease;
                f_Send(new CDataThreadEventScheduleStart { Date = frm.VirtualDate });
            }
            m_Data.ScheduleIsInExecution = true;
            mnuSchAuto.Checked = true;
        }
        #endregion

        #region 設定・ヘルプ
        private void mnuSetOption_Click(object sender, EventArgs e)
        {
            using (FormOptionSetting frm = new FormOptionSetting { OptionSetting = new COptionSetting(m_Data.OptionSetting) })
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                // The dialog edits a copy, and only OK replaces the settings and sends five
                // requests so that the data thread's logs and group option follow them. Cancel
                // returns before the timer is reset.
                COptionSetting option = m_Data.OptionSetting = frm.OptionSetting;
                f_Send(new CDataThreadEventChangeLogPath { Path = option.TransportLogPath });
                f_Send(new CDataThreadEventLogEnable { Enable = option.SaveTransportLog });
                f_Send(new CDataThreadEventScheduleChangeLogPath { Path = option.ScheduleLogPath });
                f_Send(new CDataThreadEventScheduleLogEnable { Enable = option.SaveScheduleLog });
                f_Send(new CDataThreadEventCommunicateGroupIDEnable { Enable = option.CommunicateGroupID });
            }
            f_SetAutoUpdate();
        }

        private void mnuSetColumns_Click(object sender, EventArgs e)
        {
            using (FormChooseProjectorListColumn frm = new FormChooseProjectorListColumn())
            {
                // Each column is copied, so cancelling leaves the stored list unchanged.
                foreach (CListViewColumnStatus column in m_Data.m_arrPjListDetailColumns) frm.m_arrPjListDetailColumns.Add(new CListViewColumnStatus(column));
                frm.m_arrPjListDetailColumnsDefault.AddRange(m_Data.m_arrPjListDetailColumnsDefault);
                if (frm.ShowDialog(this) != DialogResult.OK) return;
                m_Data.m_arrPjListDetailColumns = new ArrayList(frm.m_arrPjListDetailColumns);
            }
            f_SetColumns();
            f_RefreshList();
        }

        private void mnuSetTestMail_Click(object sender, EventArgs e)
        {
            CMailSetting mail = m_Data.MailSetting;
            // 結果が待ちより先に届いても残るよう、送る前に「実行中」にする
            mail.ProcessEndHanler(SMTPThreads.SMTP_RESULT.SR_EXECUTING);
            f_Send(new CDataThreadEventSMTPSend { MailSetting = mail, Subject = mail.MsgTitle, Body = m_FormResources.GetString("TestMailBody") });
            // This waits on the UI thread until the send reports its result.
            mail.SendMailProcessEndWait();
        }

        /// <summary>メール通知の設定（空の欄は未設定：送信スレッドが設定不正として知らせる）</summary>
        private void mnuSetMail_Click(object sender, EventArgs e)
        {
            CMailSetting mail = m_Data.MailSetting;
            string[] labels = { "PromptMailEnabled", "PromptSMTPServer", "PromptSender", "PromptRecipient1", "PromptRecipient2", "PromptRecipient3",
                "PromptAuthority", "PromptPOP3Server", "PromptUser", "PromptPassword", "PromptMailComment" };
            // Index 0 becomes a checkbox and index 6 a choice list; the others are text.
            // Recipients fill slots 3 to 5 from the first three addresses, and missing ones stay
            // null and show as empty boxes.
            string[] values = { mail.IsSendEnable.ToString(), mail.SMTPServer, mail.SenderAddress, null, null, null,
                mail.nAuthorityMethod.ToString(), mail.POP3Server, mail.UserName, mail.Password, mail.Comment };
            mail.ToAddress.CopyTo(0, values, 3, Math.Min(3, mail.ToAddress.Count));
            string[][] choices = new string[labels.Length][];
            choices[0] = new string[0];
            choices[6] = m_FormResources.GetString("AuthorityChoices").Split('|');
            if (!f_Prompt(labels, values, choices)) return;
            // Empty answers become null, and null recipients are skipped when the address list is
            // rebuilt.
            for (int i = 0; i < values.Length; i++) if (values[i] == "") values[i] = null;
            mail.IsSendEnable = bool.Parse(values[0]);
            mail.SMTPServer = values[1];
            mail.SenderAddress = values[2];
            mail.ToAddress.Clear();
            for (int i = 3; i < 6; i++) if (values[i] != null) mail.ToAddress.Add(values[i]);
            // The stored method is the index chosen in the list.
            mail.nAuthorityMethod = int.Parse(values[6]);
            mail.POP3Server = values[7];
            mail.UserName = values[8];
            mail.Password = values[9];
            mail.Comment = values[10];
            m_Data.WriteRegistryFunc(CPcCtlUtPro4Reg.REG_SECT_MAIL);
        }

        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            using (About frm = new About { ProfileVersion = m_Data.Profiles.ProfileVersion, ProfileExtraVersion = m_Data.Profiles.ExtraVersion, CopyrightYear = m_Data.Profiles.CopyrightYear })
            {
                frm.ShowDialog(this);
            }
        }
        #endregion

        /// <summary>
        /// 入力欄だけの小さな画面（見出しは resx の文字列名）。OKなら values に入力が入る。
        /// choices[i] が空の配列ならチェックボックス（値は True/False）、要素があればその選択肢（値は選んだ番号）
        /// </summary>
        private bool f_Prompt(string[] labels, string[] values, string[][] choices = null)
        {
            // The window grows 30 px per row plus 50. For example, three labels give a 330x140
            // client area.
            using (Form frm = new Form { Text = m_Data.MailSetting.MsgTitle, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, ClientSize = new Size(330, labels.Length * 30 + 50) })
            {
                Control[] boxes = new Control[labels.Length];
                for (int i = 0; i < labels.Length; i++)
                {
                    string[] items = choices != null ? choices[i] : null;
                    frm.Controls.Add(new Label { Text = m_FormResources.GetString(labels[i]), Location = new Point(10, 13 + i * 30), AutoSize = true });
                    if (items == null) boxes[i] = new TextBox { Text = values[i] };
                    else if (items.Length == 0) boxes[i] = new CheckBox { Checked = bool.Parse(values[i]) };
                    else
                    {
                        ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                        box.Items.AddRange(items);
                        // values[i] must hold a valid index as text.
                        box.SelectedIndex = int.Parse(values[i]);
                        boxes[i] = box;
                    }
                    boxes[i].Location = new Point(120, 10 + i * 30);
                    boxes[i].Width = 200;
                    frm.Controls.Add(boxes[i]);
                }
                // The buttons sit 15 px below the last row.
                Button ok = new Button { Text = m_FormResources.GetString("PromptOK"), DialogResult = DialogResult.OK, Location = new Point(160, labels.Length * 30 + 15) };
                Button cancel = new Button { Text = m_FormResources.GetString("PromptCancel"), DialogResult = DialogResult.Cancel, Location = new Point(245, labels.Length * 30 + 15) };
                frm.Controls.Add(ok);
                frm.Controls.Add(cancel);
                // Enter triggers OK and Esc triggers Cancel.
                frm.AcceptButton = ok;
                frm.CancelButton = cancel;
                // On cancel, values is left exactly as it was passed in.
                if (frm.ShowDialog(this) != DialogResult.OK) return false;
                for (int i = 0; i < labels.Length; i++)
                    values[i] = boxes[i] is CheckBox ? ((CheckBox)boxes[i]).Checked.ToString() : boxes[i] is ComboBox ? ((ComboBox)boxes[i]).SelectedIndex.ToString() : boxes[i].Text.Trim();
                return true;
            }
        }
    }
}
