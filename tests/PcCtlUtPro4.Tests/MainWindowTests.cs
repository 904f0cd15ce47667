/*
 * Drives the whole program through its main window. MainProgram is a class fixture shared by all
 * MainWindowTests; it creates a separate AppDomain and builds MainWindowDriver there, whose
 * constructor runs Program.Main on its own thread and waits for the window. Tests call the driver
 * through a remoting proxy; each call reaches the form's private fields and methods by reflection
 * and runs on the UI thread through Invoke. Because one program instance serves every test,
 * projectors, groups and schedules added by one test remain for the next. Modal dialogs are
 * handled by a timer armed before the menu click that opens them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PJData;
using StartServices;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    /// <summary>
    /// The program started as a command line starts it, with the user list in a scratch folder. It runs in an
    /// AppDomain of its own: Main's single-instance guard registers a remoting server, which a domain holds once,
    /// and other tests register theirs in the test domain.
    /// </summary>
    public sealed class MainProgram : IDisposable
    {
        /// <summary>
        /// The caller's XDG_CONFIG_HOME, put back on Dispose.
        /// </summary>
        readonly string m_Config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        public readonly MainWindowDriver Window;

        public MainProgram()
        {
            // A new empty folder for each fixture, set before the domain is created so the program
            // sees it from its first start.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName);
            // The new domain copies the test domain's setup, so it loads the same assemblies from
            // the same folder.
            AppDomain domain = AppDomain.CreateDomain("main", null, AppDomain.CurrentDomain.SetupInformation);
            // The driver is constructed in the new domain, which starts the program there; since
            // it derives from MarshalByRefObject, the test domain gets a proxy.
            Window = (MainWindowDriver)domain.CreateInstanceAndUnwrap(typeof(MainWindowDriver).Assembly.FullName, typeof(MainWindowDriver).FullName);
        }

        public void Dispose()
        {
            // Exit waits for the program's thread to end before the variable is restored.
            Window.Exit();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", m_Config);
        }
    }

    /// <summary>In the program's domain: Program.Main on its own STA thread (under Xvfb) and calls on its window.</summary>
    public sealed class MainWindowDriver : MarshalByRefObject
    {
        /// <summary>
        /// Main runs with no arguments, as a plain start would.
        /// </summary>
        Thread m_Main = new Thread(() => Program.Main(new string[0]));
        /// <summary>
        /// Set by Start once the window's handle exists; every Run call goes through it.
        /// </summary>
        PC_ContlUtilProForm m_Form;
        /// <summary>
        /// The arguments of the last StartServiceEvent, read from the test domain through
        /// StartArgs.
        /// </summary>
        string[] m_StartArgs;

        public MainWindowDriver()
        {
            Start();
            // The event carries the arguments that a second start hands over.
            CStartServiceCtrl.GetInstance().StartServiceEvent += (s, e) => m_StartArgs = e.Args;
        }

        void Start()
        {
            // WinForms needs a single-threaded apartment, and it must be set before the thread
            // starts.
            m_Main.SetApartmentState(ApartmentState.STA);
            m_Main.Start();
            // Waits up to about a minute for an open main form whose handle exists, since Invoke
            // needs a handle.
            Assert.True(MainWindowTests.WaitUntil(() => (m_Form = Application.OpenForms.OfType<PC_ContlUtilProForm>().FirstOrDefault()) != null && m_Form.IsHandleCreated));
        }

        /// <summary>
        /// A null lease keeps the remoting proxy alive for as long as the fixture runs, however
        /// long a test waits.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// Runs func on the UI thread and hands back its result; all form and data access goes
        /// through here because the controls belong to that thread.
        /// </summary>
        object Run(Func<object> func) { return m_Form.Invoke(func); }

        object Field(string name)
        {
            // Reads a private instance field of the main form by name; callers run it inside Run.
            return typeof(PC_ContlUtilProForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_Form);
        }

        static object Call(object target, string name, params object[] args)
        {
            // Invokes a non-public instance method by name, looked up on the target's runtime
            // type.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        CPcCtlUtPro4Data Data { get { return (CPcCtlUtPro4Data)Field("m_Data"); } }

        ListView Schedules { get { return (ListView)Field("lsvSchedules"); } }

        /// <summary>Adds a projector with "All projectors" selected, so that its row is listed.</summary>
        public int AddLanProjector(string port)
        {
            return (int)Run(() =>
            {
                TreeView tree = (TreeView)Field("tvwGroups");
                tree.SelectedNode = tree.Nodes[0];
                // The returned projector's DataID is also the key of its row in the list.
                return m_Form.f_AddLanProjector("Stand-in", "127.0.0.1", port).DataID;
            });
        }

        /// <summary>
        /// Clicks the named item on the UI thread; if the item opens a modal dialog, this call
        /// waits until the dialog closes.
        /// </summary>
        public void Click(string menu) { Run(() => { FindMenu(((MenuStrip)Field("mnuMain")).Items, menu).PerformClick(); return null; }); }

        static ToolStripItem FindMenu(ToolStripItemCollection items, string name)
        {
            // Depth-first: each menu item is matched by Name, then its drop-down items are
            // searched; separators and other non-menu items are skipped, and null comes back when
            // no item has the name.
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                ToolStripItem hit = item.Name == name ? item : FindMenu(item.DropDownItems, name);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>Clicks a menu item that opens a modal dialog of type T, and acts on the dialog once it shows.</summary>
        void ClickWithDialog<T>(string menu, Action<T> act) where T : Form
        {
            Run(() =>
            {
                // The Invoke that runs the click does not return until the modal dialog closes, so
                // the dialog is handled from a timer armed first; its ticks run on the UI thread
                // because the modal loop keeps pumping messages.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                    // Polled every 200 ms until a visible dialog of type T exists.
                    if (dialog == null || !dialog.Visible) return;
                    // Disposed before act runs, so act is called once even if it takes longer than
                    // a tick.
                    timer.Dispose();
                    act(dialog);
                };
                timer.Start();
                return null;
            });
            // The click comes after the timer starts; act must close the dialog for this call to
            // return.
            Click(menu);
        }

        /// <summary>
        /// Rows are keyed by the projector ID as text; column 4 holds the status text, such as
        /// Standby or Running.
        /// </summary>
        public string RowStatus(int id) { return (string)Run(() => ((ListView)Field("lsvProjectors")).Items[id.ToString()].SubItems[4].Text); }

        public void Hide() { Run(() => { m_Form.Hide(); return null; }); }

        public bool Visible { get { return (bool)Run(() => m_Form.Visible); } }

        public string[] StartArgs { get { return m_StartArgs; } }

        /// <summary>A group with the given projectors, selected in the tree.</summary>
        public int SelectNewGroup(string name, params int[] ids)
        {
            return (int)Run(() =>
            {
                // Creates the group, then fills the copy buffer with ids and pastes it, as copy
                // and paste in the window would; with no ids the group stays empty.
                Data.UpdateGroupDataAtCreateGroup(name);
                Data.m_arrCopyProjectors.Clear();
                Data.m_arrCopyProjectors.AddRange(ids);
                Data.UpdateGroupDataAtPasteProjector(name);
                // The tree is refreshed and the group selected, so f_SelectedNodePath names it.
                SelectGroup(name);
                CProjectorGroup group = null;
                // The group's ID is looked up from the selected node's path.
                return Data.GetGroupData((string)Call(m_Form, "f_SelectedNodePath"), ref group);
            });
        }

        public void SelectGroup(string name)
        {
            Run(() =>
            {
                // Refreshes first so a group created through the data shows as a node; Single
                // fails unless exactly one child of the root has the name.
                Call(m_Form, "f_RefreshTree");
                TreeView tree = (TreeView)Field("tvwGroups");
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == name);
                return null;
            });
        }

        /// <summary>
        /// Selects the row named after id and deselects every other row, so menu commands act on
        /// that one projector.
        /// </summary>
        public void Select(int id) { Run(() => { foreach (ListViewItem item in ((ListView)Field("lsvProjectors")).Items) item.Selected = item.Name == id.ToString(); return null; }); }

        public int[] GroupMembers(int groupID)
        {
            // Single fails unless exactly one group has the ID; the members are the keys of its
            // registered-projector table.
            return (int[])Run(() => Data.m_ProjectorGroups.Cast<CProjectorGroup>().Single(g => g.m_intGroupID == groupID).m_RegisteredProjectorID.Keys.Cast<int>().ToArray());
        }

        /// <summary>
        /// The keys of the projector's group table.
        /// </summary>
        public int[] GroupsOf(int id) { return (int[])Run(() => Data.f_GetProjectorData(id).m_GroupList.Keys.Cast<int>().ToArray()); }

        /// <summary>Adds a schedule for the selected group through Schedule > Add, as a user fills the dialog in.</summary>
        public void AddGroupSchedule(string comment)
        {
            ClickWithDialog<FormScheduleEdit>("mnuSchAdd", dialog =>
            {
                ((RadioButton)Control(dialog, "optTargetGroup")).Checked = true;
                // Picks the last group in the combo box.
                ComboBox groups = (ComboBox)Control(dialog, "cmbTargetGroup");
                groups.SelectedIndex = groups.Items.Count - 1;
                Control(dialog, "edtComment").Text = comment;
                ((Button)Control(dialog, "btnEntry")).PerformClick();
            });
        }

        /// <summary>
        /// Reads a private control field of the dialog by name.
        /// </summary>
        static Control Control(Form form, string name) { return (Control)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form); }

        /// <summary>The comments of the rows in the schedule pane.</summary>
        public string[] ScheduleRows()
        {
            return (string[])Run(() => Schedules.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text).ToArray());
        }

        public void SelectSchedule(int index) { Run(() => { Schedules.Items[index].Selected = true; return null; }); }

        /// <summary>Schedule > Edit on the selected row, the dialog confirmed as it opens.</summary>
        public void EditSelectedSchedule()
        {
            // The dialog opens on the selected schedule and is confirmed unchanged.
            ClickWithDialog<FormScheduleEdit>("mnuSchEdit", dialog => ((Button)Control(dialog, "btnEntry")).PerformClick());
        }

        /// <summary>
        /// The projector's current brightness as stored in the data.
        /// </summary>
        public int Brightness(int id) { return (int)Run(() => Data.f_GetProjectorData(id).BrightnessCurrent); }

        /// <summary>Calls a handler of the open adjustment window; with a value, the brightness bar is moved there first.</summary>
        public void Adjust(int id, string handler, int value)
        {
            Run(() =>
            {
                // The projector's adjustment window, found through the form's adjustment manager.
                FormAdjustment form = ((CAdjustmentFormManager)Field("m_AdjustmentManager")).GetAdjustmentForm(id);
                HScrollBar bar = (HScrollBar)Control(form, "hscrollBrightness");
                // A value of -1 means no bar move; the handler then gets EventArgs.Empty, as the
                // undo and redo button handlers take, while otherwise a Right key-up goes to the
                // bar's key handler.
                if (value >= 0) bar.Value = value;
                Call(form, handler, bar, value >= 0 ? new KeyEventArgs(Keys.Right) : EventArgs.Empty);
                return null;
            });
        }

        public bool AdjustmentShowsBrightness(int id, int value)
        {
            return (bool)Run(() =>
            {
                FormAdjustment form = ((CAdjustmentFormManager)Field("m_AdjustmentManager")).GetAdjustmentForm(id);
                // False while the window is not open yet, so callers can wait for it.
                return form != null && ((HScrollBar)Control(form, "hscrollBrightness")).Value == value;
            });
        }

        /// <summary>Clicks the icon view's cell (0-based, row by row) for the given layout.</summary>
        public void ClickIconCell(int cell, int columns, int rows)
        {
            Run(() =>
            {
                Panel icons = (Panel)Field("pnlIcons");
                // The panel is split evenly and the click lands in the cell's centre: for cell 3
                // in a 2 × 2 layout on a 200 × 100 panel, w = 100 and h = 50, giving column 1, row
                // 1 and the point (150, 75).
                int w = icons.ClientSize.Width / columns, h = icons.ClientSize.Height / rows;
                // The click handler is called directly with a left click rather than through a
                // real mouse event.
                Call(m_Form, "pnlIcons_MouseClick", icons, new MouseEventArgs(MouseButtons.Left, 1, cell % columns * w + w / 2, cell / columns * h + h / 2, 0));
                return null;
            });
        }

        public void SetIconView(int groupID, int columns, int rows)
        {
            // Stores an icon view of columns × rows for the group, then refreshes the list so the
            // panel uses it.
            Run(() => { Data.SaveViewInfo(groupID, PD_VIEW.ICON, new System.Drawing.Size(columns, rows)); Call(m_Form, "f_RefreshList"); return null; });
        }

        public int IconPosition(int id, int groupID) { return (int)Run(() => Data.GetMonitorIconPos(Data.f_GetProjectorData(id), groupID)); }

        public int DevicePosition(int id) { return (int)Run(() => Data.f_GetProjectorData(id).PositionCurrent); }

        public void Exit()
        {
            // f_Exit runs on the UI thread; Join then waits for the program's thread to return
            // from its message loop.
            Run(() => { m_Form.f_Exit(); return null; });
            m_Main.Join();
        }

        /// <summary>File > Exit, then the program starts again in this domain (which already holds the single-instance port).</summary>
        public void Restart()
        {
            Exit();
            // Program.Main is not called again; the data and form are built directly and run the
            // same way.
            m_Main = new Thread(() =>
            {
                using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
                using (PC_ContlUtilProForm form = new PC_ContlUtilProForm(data))
                {
                    Application.Run(form);
                }
            });
            // Start waits for the new form and points m_Form at it.
            Start();
        }
    }

    [Collection("registry")]
    public class MainWindowTests : IClassFixture<MainProgram>
    {
        readonly MainWindowDriver m_Program;

        /// <summary>
        /// The driver proxy of the fixture's program, shared by every test in the class.
        /// </summary>
        public MainWindowTests(MainProgram program) { m_Program = program.Window; }

        /// <summary>
        /// About 60 seconds: 600 polls 100 ms apart, then a final check.
        /// </summary>
        internal static bool WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
            return done();
        }

        [Fact]
        public void LanProjectorAddedAndPoweredOnFromTheMenuShowsOn()
        {
            using (ProjectorThreadTests standIn = new ProjectorThreadTests())
            {
                // StartStandIn's returned text is used as the projector's port.
                int id = m_Program.AddLanProjector(standIn.StartStandIn());
                // Standby appears once the program has reached the projector; only then is
                // power-on clicked.
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Standby"));
                m_Program.Click("mnuPjPowerOn");
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Running"));
            }
        }

        [Fact]
        public void SecondStartHandsItsArgumentsToTheFirstAndShowsItsWindow()
        {
            // as closing the window does while "exit when the main window is closed" is off
            m_Program.Hide();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PcCtlUtPro4.exe");
            // A second copy of the program with /E second must hand its arguments to the running
            // instance and exit within a minute, or it is killed and the test fails.
            using (Process second = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" /E second") { UseShellExecute = false }))
            {
                bool exited = second.WaitForExit(60000);
                if (!exited) second.Kill();
                Assert.True(exited);
            }
            // The first instance received exactly the second start's arguments and showed its
            // hidden window again.
            Assert.Equal(new[] { "/E", "second" }, m_Program.StartArgs);
            Assert.True(m_Program.Visible);
        }

        [Fact]
        public void AdjustmentUndoAndRedoResendBrightnessThroughTheWindow()
        {
            using (ProjectorThreadTests standIn = new ProjectorThreadTests())
            {
                int id = m_Program.AddLanProjector(standIn.StartStandIn());
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Standby"));
                m_Program.Select(id);
                m_Program.Click("mnuPjAdjustment");
                // The starting brightness, which the adjustment window must show first.
                int oldValue = m_Program.Brightness(id);
                Assert.True(WaitUntil(() => m_Program.AdjustmentShowsBrightness(id, oldValue)));
                // A key-up after moving the bar up by 10 sends the new value; undo returns to the
                // old value and redo to the new one, each checked in the data.
                m_Program.Adjust(id, "hscrollBrightness_KeyUp", oldValue + 10);
                Assert.True(WaitUntil(() => m_Program.Brightness(id) == oldValue + 10));
                m_Program.Adjust(id, "btnUndo_Click", -1);
                Assert.True(WaitUntil(() => m_Program.Brightness(id) == oldValue));
                m_Program.Adjust(id, "btnRedo_Click", -1);
                Assert.True(WaitUntil(() => m_Program.Brightness(id) == oldValue + 10));
            }
        }

        [Fact]
        public void DeletedProjectorLeavesItsGroupsAndItsIDComesBackWithout()
        {
            // No server is started for port 1; this test uses only list and group data.
            int id = m_Program.AddLanProjector("1");
            int group = m_Program.SelectNewGroup("Hall", id);
            Assert.Equal(new[] { id }, m_Program.GroupMembers(group));
            m_Program.Select(id);
            m_Program.Click("mnuPjDelete");
            Assert.Empty(m_Program.GroupMembers(group));
            // The deleted projector's ID is handed out again to the next projector, and that
            // projector belongs to no group.
            Assert.Equal(id, m_Program.AddLanProjector("1"));
            Assert.Empty(m_Program.GroupsOf(id));
        }

        [Fact]
        public void IconPlacedInAnEmptyCellIsSentAsTheLayoutFix()
        {
            using (ProjectorThreadTests standIn = new ProjectorThreadTests())
            {
                int id = m_Program.AddLanProjector(standIn.StartStandIn());
                Assert.True(WaitUntil(() => m_Program.RowStatus(id) == "Standby"));
                int group = m_Program.SelectNewGroup("Wall", id);
                // A 2 × 2 icon view; cell 3 is the bottom-right one, and the test expects it
                // stored as icon position 4.
                m_Program.SetIconView(group, 2, 2);
                m_Program.Select(id);
                m_Program.ClickIconCell(3, 2, 2);
                Assert.Equal(4, m_Program.IconPosition(id, group));
                m_Program.Click("mnuGrpLayoutFix");
                // After layout fix, the device's reported position becomes 4 as well.
                Assert.True(WaitUntil(() => m_Program.DevicePosition(id) == 4));
            }
        }

        [Fact]
        public void GroupScheduleIsListedWithItsGroupAndKeptAfterARestart()
        {
            // A new empty group is selected in the tree, and the schedule is added for it through
            // the dialog.
            m_Program.SelectNewGroup("Floor1");
            m_Program.AddGroupSchedule("weekly");
            Assert.Equal(new[] { "weekly" }, m_Program.ScheduleRows());

            // After the restart the schedule must be read back, so its row shows again once the
            // group is selected.
            m_Program.Restart();
            m_Program.SelectGroup("Floor1");
            Assert.Equal(new[] { "weekly" }, m_Program.ScheduleRows());
            m_Program.SelectSchedule(0);
            // Editing and confirming leaves one row, not a duplicate.
            m_Program.EditSelectedSchedule();
            Assert.Equal(new[] { "weekly" }, m_Program.ScheduleRows());
            m_Program.SelectSchedule(0);
            // Deleting the only schedule empties the pane.
            m_Program.Click("mnuSchDelete");
            Assert.Empty(m_Program.ScheduleRows());
        }
    }
}
