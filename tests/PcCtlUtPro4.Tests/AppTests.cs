/*
 * Tests for the projector control app's data object. They save and reload a projector list file
 * with a group and hand-written comment lines, refuse a list whose magic code does not match,
 * write settings to the current user's registry and read them back, and open each dialog form.
 * Every test builds a fresh CPcCtlUtPro4Data from an empty argument array and disposes it. Where
 * two instances run one after the other, data passes between them only through the list file or
 * the registry.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PelviNex;
using PJData;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one at a time, so tests that share these registry
    /// keys never overlap.
    /// </summary>
    [Collection("registry")]
    public class AppTests
    {
        static string TempFile()
        {
            // A fresh GUID name keeps each test's list file apart from other runs and tests.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lst");
        }

        [Fact]
        public void UserListSavedAndLoadedBack()
        {
            string path = TempFile();
            int idA, idB;
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                // The file does not exist yet, and loading it returns -1.
                Assert.Equal(-1, data.LoadUserList(path));
                // The last two arguments come back after reload as Comment and MonitorID, as the
                // assertion on a checks.
                idA = data.AddProjector("Hall A", DeviceType.LAN_DEV, CProjectorData.TYPE_LAN.IP, "127.0.0.1", "7142", false, "front", 3).DataID;
                idB = data.AddProjector("Hall B", DeviceType.LAN_DEV, CProjectorData.TYPE_LAN.HOST, "pjhost", "7143", false, "rear", 0).DataID;
                // Creates the empty group, puts B's ID in the copy buffer, then pastes it into
                // "Stage", so only B is a member.
                data.UpdateGroupDataAtCreateGroup("Stage");
                data.m_arrCopyProjectors.Add(idB);
                Assert.Equal(0, data.UpdateGroupDataAtPasteProjector("Stage"));
                // Saves the data object's own projector collection.
                Assert.Equal(0, data.SaveUserList(path, ref data.m_colPjDatas, null));
            }
            // Comment lines added by hand stay in their section when the list is saved again.
            string comments = "[Setting 001]\r\n; hall\r\n; left\r\n";
            // Puts two comment lines right after the first section header. This relies on CRLF
            // line ends and on Hall A being written first.
            File.WriteAllText(path, File.ReadAllText(path).Replace("[Setting 001]\r\n", comments));
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                Assert.Equal(0, data.LoadUserList(path));
                // The DataIDs from the first instance still find the projectors, so IDs survive
                // the save and load.
                CProjectorDataThread a = data.f_GetProjectorData(idA), b = data.f_GetProjectorData(idB);
                Assert.Equal(new object[] { "Hall A", "127.0.0.1", "7142", CProjectorData.TYPE_LAN.IP, 3, "front" },
                             new object[] { a.SettingName, a.ConnectName, a.ConnectNumber, a.LanType, a.MonitorID, a.Comment });
                Assert.Equal(new object[] { "Hall B", "pjhost", "7143", CProjectorData.TYPE_LAN.HOST, DeviceType.LAN_DEV },
                             new object[] { b.SettingName, b.ConnectName, b.ConnectNumber, b.LanType, b.ConnectType });
                // Index 0 is the single group created before the save.
                CProjectorGroup group = (CProjectorGroup)data.m_ProjectorGroups[0];
                Assert.Equal("Stage", group.m_FullPath);
                // The group's registered IDs hold only B, as the paste step set up.
                Assert.Equal(new object[] { idB }, new System.Collections.ArrayList(group.m_RegisteredProjectorID.Values).ToArray());
                Assert.Empty(a.m_GroupList);
                // A projector's group list is keyed by group ID and gives the group's path.
                Assert.Equal("Stage", b.m_GroupList[group.m_intGroupID]);
                // Saving again lets the final check show that the hand-added comments stay in
                // place, just before Hall A's first key.
                Assert.Equal(0, data.SaveUserList(path, ref data.m_colPjDatas, null));
            }
            Assert.Contains(comments + "SettingName=Hall A", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void UserListWithWrongMagicCodeIsRefused()
        {
            string path = TempFile();
            // The header carries a magic code the app does not accept.
            File.WriteAllText(path, "[Header Info]\r\nMagicCode=000-0000\r\n[Setting 001]\r\nSettingName=X\r\n");
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                // A projector added first shows whether the refused load changes the current list.
                data.AddProjector("Kept", DeviceType.LAN_DEV, CProjectorData.TYPE_LAN.IP, "127.0.0.1", "7142", false, "", 0);
                // The check and the load both return -2, and the count stays 1, so a refused file
                // leaves loaded projectors as they were.
                Assert.Equal(-2, data.CheckUserList(path));
                Assert.Equal(-2, data.LoadUserList(path));
                Assert.Equal(1, data.m_colPjDatas.Count);
            }
            File.Delete(path);
        }

        [Fact]
        public void RegistrySettingsReadBack()
        {
            // A no-operating date; the day after it is checked as an ordinary day.
            DateTime day = new DateTime(2031, 7, 4);
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                // Clearing first drops any recipients left in the registry by earlier runs, so the
                // list holds exactly one entry.
                data.MailSetting.ToAddress.Clear();
                data.MailSetting.ToAddress.Add("ops@example.com");
                data.MailSetting.SMTPServer = "127.0.0.1";
                data.MailSetting.nAuthorityMethod = 2;
                data.MailSetting.Password = "s3cret";
                data.OptionSetting.AutoUpdateInterval = 25;
                data.NoOperatingDate.Add(day);
                data.MainPosX = 40;
                data.ErrorPainVisible = false;
                data.PjListSortID = 5;
                data.WorkOfflineEnabled = true;
                ((CListViewColumnStatus)data.m_arrPjListDetailColumns[1]).Width = 333;
                // Writes every setting. The second instance picks them up while it is built.
                data.WriteRegistryAll();
            }
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                Assert.Equal(new object[] { "ops@example.com" }, data.MailSetting.ToAddress.ToArray());
                Assert.Equal("127.0.0.1", data.MailSetting.SMTPServer);
                Assert.Equal(2, data.MailSetting.nAuthorityMethod);
                Assert.Equal("s3cret", data.MailSetting.Password);
                // Reads the raw key directly to confirm the mail password is stored as a binary
                // value, not as a plain string.
                using (RegistryKey mail = Registry.CurrentUser.OpenSubKey(CPcCtlUtPro4Reg.APPREG_KEY_MAIL))
                    Assert.IsType<byte[]>(mail.GetValue(CPcCtlUtPro4Reg.APPREG_NAME_MAILPASS));
                Assert.Equal(25, data.OptionSetting.AutoUpdateInterval);
                Assert.True(data.NoOperatingDate.IsNoOperatingDate(day));
                Assert.False(data.NoOperatingDate.IsNoOperatingDate(day.AddDays(1)));
                Assert.Equal(40, data.MainPosX);
                Assert.False(data.ErrorPainVisible);
                Assert.Equal(5, data.PjListSortID);
                Assert.True(data.WorkOfflineEnabled);
                Assert.Equal(333, ((CListViewColumnStatus)data.m_arrPjListDetailColumns[1]).Width);
                // Turns offline mode back off and writes again, so later instances do not start in
                // offline mode.
                data.WorkOfflineEnabled = false;
                data.WriteRegistryAll();
            }
        }

        // Runs a projector request and waits for the Disconnect the thread queues after it.
        static void Run(CProjectorDataThread th, Action call)
        {
            // Completion events fire for each command. Only the Disconnect queued at the end of a
            // request sets the signal.
            ManualResetEvent done = new ManualResetEvent(false);
            CProjectorDataThread.ProcessCompletedDelegate onDone = (r, id, c) => { if (c == CThreadCommandBase.ThreadCommand.Disconnect) done.Set(); };
            th.ProcessCompleted += onDone;
            call();
            // Fails the test if no Disconnect arrives within 60 seconds.
            Assert.True(done.WaitOne(60000));
            // Removing the handler stops later requests on the same thread from signalling an
            // event nobody waits on.
            th.ProcessCompleted -= onDone;
        }

        [Fact]
        public void DialogsShow()
        {
            using (CPcCtlUtPro4Data data = new CPcCtlUtPro4Data(new string[0]))
            {
                // Offline mode is set before the projector is added, so the request below runs
                // without a reachable device.
                data.WorkOfflineEnabled = true;
                CProjectorDataThread pj = data.AddProjector("Offline", DeviceType.LAN_DEV, CProjectorData.TYPE_LAN.IP, "127.0.0.1", "7142", true, "", 0);
                // Waits for the gain request to finish before the forms are handed this projector.
                Run(pj, pj.GetAllGain);
                FormAdjustment adjustment = new FormAdjustment();
                adjustment.ProjectorData = pj;
                FormProperty property = new FormProperty();
                property.ProjectorData = pj;
                FormChooseProjectorListColumn columns = new FormChooseProjectorListColumn();
                columns.m_arrPjListDetailColumns = data.m_arrPjListDetailColumns;
                columns.m_arrPjListDetailColumnsDefault = data.m_arrPjListDetailColumnsDefault;
                // A single-select calendar with today preselected.
                FormSettingNoOperatingDate pickDate = new FormSettingNoOperatingDate(FormSettingNoOperatingDate.CALENDARMODE.CM_SINGLESELECT);
                pickDate.CurrentSelect = DateTime.Today;
                Form[] forms = { adjustment, new FormAutoSearchSerial(), columns, new FormOptionSetting(), property,
                                 new FormScheduleEdit(data.ScheduleManager, FormScheduleEdit.EDITMODE.EM_ADD, data), new FormSetLayout(),
                                 new FormSettingNoOperatingDate(), pickDate, new ScheduleEdit(), new VirtualTimeSetting() };
                // Every form is shown, gets a message pump pass, must be visible with a non-empty
                // caption, and is then closed and disposed.
                foreach (Form form in forms)
                {
                    form.Show();
                    // DoEvents lets pending window messages, such as the form's load handling, run
                    // before the checks.
                    Application.DoEvents();
                    Assert.True(form.Visible);
                    Assert.NotEqual("", form.Text);
                    form.Close();
                    form.Dispose();
                }
                // A speed factor that is no number leaves the virtual clock dialog open, unanswered.
                using (VirtualTimeSetting clock = new VirtualTimeSetting())
                {
                    clock.Show();
                    // The form is shown and pumped first, so its private controls are live before
                    // reflection reaches them.
                    Application.DoEvents();
                    ((TextBox)typeof(VirtualTimeSetting).GetField("txtAcceleration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clock)).Text = "x";
                    ((Button)typeof(VirtualTimeSetting).GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(clock)).PerformClick();
                    // A DialogResult of None means the OK click did not close the form, which the
                    // Visible check confirms.
                    Assert.Equal(DialogResult.None, clock.DialogResult);
                    Assert.True(clock.Visible);
                }
            }
        }
    }
}
