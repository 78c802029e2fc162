/*
 * Scripts the desktop's function forms as a user would, with this machine reported by the
 * simulated device. Each test opens a MainWindow, closes leftover desktops, opens one for a device
 * and then opens a function form by number. Clicks that show no dialog are made directly. Clicks
 * that may open a modal dialog are posted with Later and run as steps of Script, whose timer fires
 * each step in turn from the message loop that MainWindow.WaitFor pumps, so later steps can fill
 * in and close a dialog an earlier one opened. Message boxes are answered through
 * MainWindow.Dialogs by the text they are expected to show.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The desktop's Network (with DNS), User management, Serial ports and Shell forms over the
    /// simulated devices, which report this machine.
    /// </summary>
    public class DesktopFunctionTests
    {
        /// <summary>
        /// Closes the desktops other tests left open, so the one opened here is the one found; the
        /// caller disposes it.
        /// </summary>
        static Form Desktop(MainWindow aMain, string aDeviceID)
        {
            // Desktop() is asked again after every Close, so several leftover desktops are all
            // closed.
            while (MainWindow.Desktop() != null)
                MainWindow.Desktop().Close();
            return aMain.OpenDesktop(aDeviceID);
        }

        /// <summary>
        /// Runs the click later, from the message loop, so a click that opens a modal dialog does
        /// not block the script.
        /// </summary>
        static bool Later(Action aClick)
        {
            // OpenForms[0] only supplies the thread whose queue gets the click; BeginInvoke
            // returns before it runs, and returning true lets a step be written as () =>
            // Later(...), or as a condition && Later(...) that posts only once the condition
            // holds.
            Application.OpenForms[0].BeginInvoke(aClick);
            return true;
        }

        /// <summary>
        /// Runs the steps one after another from a timer, each until it returns true, so that they
        /// also answer modal dialogs; pumps until all are done.
        /// </summary>
        static void Script(params Func<bool>[] aSteps)
        {
            // lNext is the step now being tried; a step that returns false is tried again on the
            // next tick, 50 ms later.
            int lNext = 0;
            Exception lError = null;
            // The timer is disposed when the wait ends, so no step runs after Script returns.
            using (Timer lTimer = new Timer { Interval = 50 })
            {
                lTimer.Tick += delegate
                {
                    try
                    {
                        // The bound check covers ticks that come after the last step but before
                        // the wait notices it.
                        if (lNext < aSteps.Length && aSteps[lNext]())
                            lNext++;
                    }
                    catch (Exception e)
                    {
                        // The step that threw is tried again on later ticks; only the last
                        // exception is kept, for the failure message.
                        lError = e;
                    }
                };
                lTimer.Start();
                // All steps share one 30-second limit.
                MainWindow.WaitFor(() => lNext == aSteps.Length, 30000);
            }
            // On a timeout the message names the stuck step, e.g. "step 2: " followed by its last
            // exception, or by nothing if it only kept returning false.
            Assert.True(lNext == aSteps.Length, "step " + lNext + ": " + lError);
        }

        static Func<bool> Pause(int aMilliseconds)
        {
            // DateTime.MaxValue marks a deadline not yet set; it is set on the first call, so the
            // pause counts from when Script reaches the step, not from when the step was built.
            DateTime lEnd = DateTime.MaxValue;
            return () =>
            {
                if (lEnd == DateTime.MaxValue)
                    lEnd = DateTime.Now.AddMilliseconds(aMilliseconds);
                return DateTime.Now >= lEnd;
            };
        }

        static string Field(object aElement, string aName)
        {
            // The Tag's type is not known here, so its public field is read by reflection; for a
            // name with no such field GetField returns null and the call throws.
            return (string)aElement.GetType().GetField(aName).GetValue(aElement);
        }

        /// <summary>
        /// A tab with addresses for each adapter of this machine that has an IPv4 address.
        /// </summary>
        static bool Listed(TabControl aTabs)
        {
            // The tab count must equal the adapters of this machine that have at least one IPv4
            // unicast address, e.g. a loopback and one Ethernet adapter give 2, and each page must
            // hold exactly one txtIPAddr, searched through nested controls; the tabs are hidden
            // while the form reloads, so a half-filled list does not count.
            return aTabs.Visible && aTabs.TabPages.Count == NetworkInterface.GetAllNetworkInterfaces().Count(n =>
                n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork)) &&
                aTabs.TabPages.Cast<TabPage>().All(p => p.Controls.Find("txtIPAddr", true).Length == 1);
        }

        static TabPage Tab(TabControl aTabs, string aText)
        {
            // Matches the page's Text, not its Name; null when no page has it, which the tests use
            // to see that a group is gone.
            return aTabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Text == aText);
        }

        static string[] Items(ListBox aList)
        {
            // ToArray copies, so a list taken before a change keeps the old items.
            return aList.Items.Cast<string>().ToArray();
        }

        [Fact]
        public void NetworkAdaptersListedAddressAppliedAndDnsServerAdded()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
            {
                Form lForm = MainWindow.Open(lDesktop, 1);
                TabControl lTabs = MainWindow.Get<TabControl>(lForm, "tabIPConfig");
                Func<bool> lListed = () => Listed(lTabs);
                // Waits until the adapters are listed before the first page is read.
                MainWindow.Assert(lListed, "adapters");

                TabPage lPage = lTabs.TabPages[0];
                // The page is found again by its Name, since the pages are rebuilt after Apply and
                // the old TabPage object need not be the one shown.
                string lID = lPage.Name;
                // The radio click is posted, so the address and mask are typed on a later tick,
                // after it has run; the confirmation that Apply raises is then answered.
                Script(() => Later(MainWindow.Get<RadioButton>(lPage, "rdbFixIP").PerformClick),
                    () => { MainWindow.Get<TextBox>(lPage, "txtIPAddr").Text = "127.0.0.9"; MainWindow.Get<TextBox>(lPage, "txtSubMask").Text = "255.0.0.0"; return Later(MainWindow.Get<Button>(lPage, "btnApply").PerformClick); },
                    () => lDialogs.Answered("Are you sure to update?"));
                // Besides the list being rebuilt, the page's Tag must hold the new address in its
                // Addr field, so the reloaded page, not only the typed text, shows 127.0.0.9.
                MainWindow.Assert(() => lListed() && lTabs.TabPages[lID] != null && "127.0.0.9" == Field(lTabs.TabPages[lID].Tag, "Addr"), "new address");
                Assert.Equal("127.0.0.9", MainWindow.Get<TextBox>(lTabs.TabPages[lID], "txtIPAddr").Text);
                Assert.Equal("255.0.0.0", MainWindow.Get<TextBox>(lTabs.TabPages[lID], "txtSubMask").Text);

                // Advanced: the adapter's DNS servers; one is added and applied.
                Form lDialog = null;
                ListBox lDns = null;
                string[] lBefore = null;
                // The Advanced dialog is modal, so it is found by name; its DNS list is read only
                // once btnEditDns is enabled and a further second has passed, and it is copied
                // before the add. The input box is found again in each step, Apply is posted only
                // once the new server shows in the list, and Close only once Apply is disabled
                // again after the confirmation.
                Script(() => Later(MainWindow.Get<Button>(lForm, "btnAdvance").PerformClick),
                    () => (lDialog = MainWindow.OpenForm("subfrmNetworkAdvance")) != null && MainWindow.Get<Button>(lDialog, "btnEditDns").Enabled,
                    Pause(1000),
                    () => { lDns = MainWindow.Get<ListBox>(lDialog, "listbDns"); lBefore = Items(lDns); return Later(MainWindow.Get<Button>(lDialog, "btnAddDns").PerformClick); },
                    () => MainWindow.OpenForm("subfrmInputIpAddr") != null,
                    () => { MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmInputIpAddr"), "txtIP").Text = "127.0.0.53"; return Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmInputIpAddr"), "btnOK").PerformClick); },
                    () => Items(lDns).Contains("127.0.0.53") && Later(MainWindow.Get<Button>(lDialog, "btnApply").PerformClick),
                    () => lDialogs.Answered("Are you sure"),
                    () => !MainWindow.Get<Button>(lDialog, "btnApply").Enabled && Later(MainWindow.Get<Button>(lDialog, "btnClose").PerformClick));
                // The new server is appended; the earlier ones keep their order.
                Assert.Equal(lBefore.Concat(new[] { "127.0.0.53" }), Items(lDns));
            }
        }

        [Fact]
        public void UserAndGroupAddedPasswordChangedAndDeleted()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
            {
                Form lForm = MainWindow.Open(lDesktop, 26);
                TabControl lTabs = MainWindow.Get<TabControl>(lForm, "tabGroups");
                Button lDelete = MainWindow.Get<Button>(lForm, "btnDelGroup");
                // Three group tabs and an enabled Delete show the list has loaded; each tab's
                // first control is that group's tree of users.
                MainWindow.Assert(() => lTabs.TabPages.Count == 3 && lDelete.Enabled, "groups");
                Assert.Contains("ftpuser", ((TreeView)Tab(lTabs, "ftpd").Controls[0]).Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Creating a group opens no dialog, so the click is made directly and its result
                // awaited.
                MainWindow.Get<TextBox>(lForm, "txtNewGroupName").Text = "dmptest";
                MainWindow.Get<Button>(lForm, "btnCreateNewGroup").PerformClick();
                MainWindow.Assert(() => Tab(lTabs, "dmptest") != null && lDelete.Enabled, "group added");

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                // This menu is used again below for the other groups, after their tab and user
                // have been selected.
                ContextMenuStrip lMenu = ((TreeView)lTabs.SelectedTab.Controls[0]).ContextMenuStrip;
                // subfrmInputUser is found again in each step, since it opens only after the
                // posted click has run.
                Script(() => Later(lMenu.Items["mnuiAddUser"].PerformClick),
                    () => MainWindow.OpenForm("subfrmInputUser") != null,
                    () => { MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmInputUser"), "txtUserName").Text = "u1"; return Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmInputUser"), "btnOK").PerformClick); });
                // Looked up again on each call, as the tab may be rebuilt; null while the tab is
                // missing.
                Func<TreeView> lUsers = () => Tab(lTabs, "dmptest") == null ? null : (TreeView)Tab(lTabs, "dmptest").Controls[0];
                MainWindow.Assert(() => lUsers() != null && lUsers().Nodes.Count == 1 && lDelete.Enabled, "user added");
                Assert.Equal("u1", lUsers().Nodes[0].Text);

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                // Setting the password and deleting act on the selected tab and user, so both are
                // set first.
                lUsers().SelectedNode = lUsers().Nodes[0];
                Script(() => Later(lMenu.Items["mnuiSetPwd"].PerformClick),
                    () => MainWindow.OpenForm("subfrmChangePwd") != null,
                    () => { MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtOldPwd").Text = "u1"; MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtNewPwd").Text = "p2"; return Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmChangePwd"), "btnOK").PerformClick); },
                    () => lDialogs.Answered("Change password successfully"),
                    // An empty password keeps its place in the request, as the new one and then as the old.
                    () => Later(lMenu.Items["mnuiSetPwd"].PerformClick),
                    () => MainWindow.OpenForm("subfrmChangePwd") != null,
                    () => { MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtOldPwd").Text = "p2"; MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtNewPwd").Text = ""; return Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmChangePwd"), "btnOK").PerformClick); },
                    () => lDialogs.Answered("Change password successfully"),
                    () => Later(lMenu.Items["mnuiSetPwd"].PerformClick),
                    () => MainWindow.OpenForm("subfrmChangePwd") != null,
                    () => { MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtOldPwd").Text = ""; MainWindow.Get<TextBox>(MainWindow.OpenForm("subfrmChangePwd"), "txtNewPwd").Text = "p3"; return Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmChangePwd"), "btnOK").PerformClick); },
                    () => lDialogs.Answered("Change password successfully"),
                    () => Later(lMenu.Items["mnuiDelUser"].PerformClick),
                    () => lDialogs.Answered("Delete user \"u1\" from group \"dmptest\"?"));
                MainWindow.Assert(() => lUsers() != null && lUsers().Nodes.Count == 0 && lDelete.Enabled, "user deleted");

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                lDelete.PerformClick();
                // The count is back to the three groups there were at the start.
                MainWindow.Assert(() => lTabs.TabPages.Count == 3 && Tab(lTabs, "dmptest") == null && lDelete.Enabled, "group deleted");

                // Every user and then every group deleted: the device lists no groups, the empty
                // list is shown and a group can be added again.
                foreach (string lGroup in new[] { "administrators", "ftpd", "telnetd" })
                {
                    Func<TreeView> lTree = () => Tab(lTabs, lGroup) == null ? null : (TreeView)Tab(lTabs, lGroup).Controls[0];
                    // lLeft is the number of users expected after each deletion: a group of 3
                    // waits for 2, then 1, then 0; the first user is always the one deleted.
                    for (int lLeft = lTree().Nodes.Count - 1; lLeft >= 0; lLeft--)
                    {
                        lTabs.SelectedTab = Tab(lTabs, lGroup);
                        lTree().SelectedNode = lTree().Nodes[0];
                        // Only the start of the question is given, because the question names the
                        // user.
                        Script(() => Later(lMenu.Items["mnuiDelUser"].PerformClick), () => lDialogs.Answered("Delete user"));
                        MainWindow.Assert(() => lTree() != null && lTree().Nodes.Count == lLeft && lDelete.Enabled, "user deleted");
                    }
                    lTabs.SelectedTab = Tab(lTabs, lGroup);
                    lDelete.PerformClick();
                    MainWindow.Assert(() => Tab(lTabs, lGroup) == null && lDelete.Enabled, "group deleted");
                }
                // With every group deleted the form shows no tab at all.
                Assert.Equal(0, lTabs.TabPages.Count);
                MainWindow.Get<TextBox>(lForm, "txtNewGroupName").Text = "dmptest";
                MainWindow.Get<Button>(lForm, "btnCreateNewGroup").PerformClick();
                // The empty list still accepts a new group, which becomes the only tab.
                MainWindow.Assert(() => lTabs.TabPages.Count == 1 && Tab(lTabs, "dmptest") != null && lDelete.Enabled, "group added");
            }
        }

        [Fact]
        public void SerialPortsListedAndBaudRateApplied()
        {
            // The device is expected to report this machine's serial ports, or two when the
            // machine has none.
            int lPorts = System.IO.Ports.SerialPort.GetPortNames().Length > 0 ? System.IO.Ports.SerialPort.GetPortNames().Length : 2;
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Form lForm = MainWindow.Open(lDesktop, 28);
                TabControl lTabs = MainWindow.Get<TabControl>(lForm, "tbcSerial");
                Button lRefresh = MainWindow.Get<Button>(lForm, "btnRefresh");
                MainWindow.Assert(() => lTabs.Visible && lTabs.TabPages.Count == lPorts && lRefresh.Enabled, "ports");

                // The last port is chosen, and its name is kept to check that the selection
                // survives the reload.
                lTabs.SelectedIndex = lPorts - 1;
                string lPort = lTabs.SelectedTab.Text;
                // Each port starts at 9600.
                Assert.Equal("9600", MainWindow.Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").Text);
                MainWindow.Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").SelectedItem = "115200";
                MainWindow.Get<Button>(lTabs.SelectedTab, "btnApply").PerformClick();
                // Apply disables Refresh at once, until the answer comes back.
                Assert.False(lRefresh.Enabled);
                MainWindow.Assert(() => lTabs.Visible && lTabs.TabPages.Count == lPorts && lRefresh.Enabled, "ports again");
                Assert.Equal(lPort, lTabs.SelectedTab.Text);
                Assert.Equal("115200", MainWindow.Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").Text);
                // Only the applied port changed; every other port still shows 9600.
                Assert.All(lTabs.TabPages.Cast<TabPage>().Where(p => p != lTabs.SelectedTab),
                    p => Assert.Equal("9600", MainWindow.Get<ComboBox>(p, "cboBaudRate").Text));
            }
        }

        [Fact]
        public void ShellShowsCommandOutputAndWorkingDirectory()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Assert.Contains("Shell", MainWindow.Get<ListView>(lDesktop, "lvwFuncs").Items.Cast<ListViewItem>().Select(i => i.Text));
                Form lForm = MainWindow.Open(lDesktop, 2);
                RichTextBox lShell = MainWindow.Get<RichTextBox>(lForm, "rtxtShell");
                // The first prompt ends in a backslash before "> "; the prompt shows the working
                // directory.
                MainWindow.Assert(() => lShell.Text.EndsWith("\\> "), "prompt");

                // A typed Enter: its key events, then the line break the box puts in after them.
                Action<string> lEnter = aCmd =>
                {
                    lShell.AppendText(aCmd);
                    // OnKeyDown and OnKeyPress are protected, so they are called through
                    // reflection; the call dispatches virtually, so the shell box's own handling
                    // runs.
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lShell, new object[] { new KeyEventArgs(Keys.Enter) });
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lShell, new object[] { new KeyPressEventArgs('\r') });
                    lShell.AppendText("\n");
                };
                // cd and an arithmetic echo on one line: the output 42 is a line of its own, and
                // the next prompt shows /, so the directory is kept for later commands.
                lEnter("cd / && echo $((6*7))");
                MainWindow.Assert(() => lShell.Text.EndsWith("\n/> "), "working directory");
                Assert.Contains("42", lShell.Lines);
                // An empty line only adds a new prompt after the old one.
                lEnter("");
                MainWindow.Assert(() => lShell.Text.EndsWith("\n/> \n/> "), "a new prompt");
                // The directory changed by one command stays for the next prompt: /etc after
                // "two".
                lEnter("cd /etc && echo two");
                MainWindow.Assert(() => lShell.Text.EndsWith("\ntwo\n/etc> "), "the next command");

                // A Backspace on a bare prompt is dropped, its character included.
                KeyEventArgs lBack = new KeyEventArgs(Keys.Back);
                // The caret is put at the end, right after the prompt.
                lShell.Select(lShell.TextLength, 0);
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lShell, new object[] { lBack });
                Assert.True(lBack.SuppressKeyPress);

                // A program's output line keeps its words through its message form.
                Assert.Equal("two words", new Dvs.GUI.ProgOutputElement(new Dvs.GUI.ProgOutputElement(
                    new System.Collections.ArrayList { "FakeID_153:MNGR", "two words" }).ToMsgString()).OutputLine);
            }
        }

        [Fact]
        public void FormsRefuseInvalidAddressesNamesAndSettings()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_154:MNGR"))
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
            {

                // Network: an invalid address is refused and the form reloads from the device.
                Form lNet = MainWindow.Open(lDesktop, 1);
                TabControl lTabs = MainWindow.Get<TabControl>(lNet, "tabIPConfig");
                MainWindow.Assert(() => Listed(lTabs), "adapters");
                TabPage lPage = lTabs.TabPages[0];
                // The old address is kept to check that the reload brings it back.
                string lOld = MainWindow.Get<TextBox>(lPage, "txtIPAddr").Text;
                Script(() => Later(MainWindow.Get<RadioButton>(lPage, "rdbFixIP").PerformClick),
                    () => { MainWindow.Get<TextBox>(lPage, "txtIPAddr").Text = "127.0.0.256"; return Later(MainWindow.Get<Button>(lPage, "btnApply").PerformClick); },
                    () => lDialogs.Answered("Invalid IP: 256 is greater than 255"));
                // Right after the answer, the tabs are hidden while the form reloads.
                Assert.False(lTabs.Visible);
                MainWindow.Assert(() => Listed(lTabs), "reloaded");
                Assert.Equal(lOld, MainWindow.Get<TextBox>(lTabs.TabPages[0], "txtIPAddr").Text);

                // User management: no name, a name in use, an invalid name, a group with users, and
                // an empty user name (nothing is sent).
                Form lUsers = MainWindow.Open(lDesktop, 26);
                TabControl lGroups = MainWindow.Get<TabControl>(lUsers, "tabGroups");
                Button lDelete = MainWindow.Get<Button>(lUsers, "btnDelGroup");
                MainWindow.Assert(() => lGroups.TabPages.Count == 3 && lDelete.Enabled, "groups");
                TextBox lName = MainWindow.Get<TextBox>(lUsers, "txtNewGroupName");
                Button lAdd = MainWindow.Get<Button>(lUsers, "btnCreateNewGroup");
                lGroups.SelectedTab = Tab(lGroups, "telnetd");
                ContextMenuStrip lMenu = ((TreeView)lGroups.SelectedTab.Controls[0]).ContextMenuStrip;
                // Each bad case is typed, posted and answered by its message: a blank name counts
                // as none, ftpd exists, a name with a space is refused, telnetd still has users,
                // and an empty user name closes the input box with no message at all.
                Script(() => { lName.Text = " "; return Later(lAdd.PerformClick); },
                    () => lDialogs.Answered("No Input!"),
                    () => { lName.Text = "ftpd"; return Later(lAdd.PerformClick); },
                    () => lDialogs.Answered("The group name is exist."),
                    () => { lName.Text = "a b"; return Later(lAdd.PerformClick); },
                    () => lDialogs.Answered("Invalid group name."),
                    () => Later(lDelete.PerformClick),
                    () => lDialogs.Answered("A group that still has users cannot be removed."),
                    () => Later(lMenu.Items["mnuiAddUser"].PerformClick),
                    () => MainWindow.OpenForm("subfrmInputUser") != null && Later(MainWindow.Get<Button>(MainWindow.OpenForm("subfrmInputUser"), "btnOK").PerformClick),
                    () => MainWindow.OpenForm("subfrmInputUser") == null);
                // Delete stays enabled and telnetd keeps its 3 users: none of the cases changed
                // anything.
                Assert.True(lDelete.Enabled);
                Assert.Equal(3, ((TreeView)Tab(lGroups, "telnetd").Controls[0]).Nodes.Count);

                // Serial ports: a port with no baud rate chosen (a value not in the list) is refused.
                Form lSerial = MainWindow.Open(lDesktop, 28);
                TabControl lPorts = MainWindow.Get<TabControl>(lSerial, "tbcSerial");
                MainWindow.Assert(() => lPorts.Visible && lPorts.TabPages.Count > 0 && MainWindow.Get<Button>(lSerial, "btnRefresh").Enabled, "ports");
                // SelectedIndex -1 leaves no baud rate chosen before Apply.
                Script(() => { MainWindow.Get<ComboBox>(lPorts.SelectedTab, "cboBaudRate").SelectedIndex = -1; return Later(MainWindow.Get<Button>(lPorts.SelectedTab, "btnApply").PerformClick); },
                    () => lDialogs.Answered("Invalid serial port setting."));
                // Refresh is still enabled, so Apply, which disables it when it sends, sent
                // nothing.
                Assert.True(MainWindow.Get<Button>(lSerial, "btnRefresh").Enabled);
            }
        }

    }
}
