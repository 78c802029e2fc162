using System;
using System.Collections;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The desktop's Network (with DNS), User management, Serial ports and Shell forms over the
    /// simulated devices, which report this machine.
    /// </summary>
    public class DesktopFunctionTests
    {
        static Form Open(Form aDesktop, int aFuncID)
        {
            return (Form)aDesktop.GetType().GetMethod("CreateOrRecallFuncForm").Invoke(aDesktop, new object[] { aFuncID });
        }

        /// <summary>
        /// Closes the desktops other tests left open, so the one opened here is the one found; the
        /// caller disposes it.
        /// </summary>
        static Form Desktop(MainWindow aMain, string aDeviceID)
        {
            while (MainWindow.Desktop() != null)
                MainWindow.Desktop().Close();
            return aMain.OpenDesktop(aDeviceID);
        }

        static T Get<T>(Control aParent, string aName) where T : Control
        {
            return (T)aParent.Controls.Find(aName, true)[0];
        }

        static Form Modal(string aTypeName)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == aTypeName);
        }

        /// <summary>
        /// Runs the click later, from the message loop, so a click that opens a modal dialog does
        /// not block the script.
        /// </summary>
        static bool Later(Action aClick)
        {
            Application.OpenForms[0].BeginInvoke(aClick);
            return true;
        }

        /// <summary>
        /// Answers the message box that shows aText with aButton; false while there is none.
        /// </summary>
        static bool Box(string aText, string aButton = "OK")
        {
            Form lBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            if (lBox == null)
                return false;
            Assert.Contains(aText, (string)lBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lBox));
            lBox.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == aButton).PerformClick();
            return true;
        }

        /// <summary>
        /// Runs the steps one after another from a timer, each until it returns true, so that they
        /// also answer modal dialogs; pumps until all are done.
        /// </summary>
        static void Script(params Func<bool>[] aSteps)
        {
            int lNext = 0;
            Exception lError = null;
            using (Timer lTimer = new Timer { Interval = 50 })
            {
                lTimer.Tick += delegate
                {
                    try
                    {
                        if (lNext < aSteps.Length && aSteps[lNext]())
                            lNext++;
                    }
                    catch (Exception e)
                    {
                        lError = e;
                    }
                };
                lTimer.Start();
                MainWindow.WaitFor(() => lNext == aSteps.Length, 30000);
            }
            Assert.True(lNext == aSteps.Length, "step " + lNext + ": " + lError);
        }

        static Func<bool> Pause(int aMilliseconds)
        {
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
            return (string)aElement.GetType().GetField(aName).GetValue(aElement);
        }

        /// <summary>
        /// A tab with addresses for each adapter of this machine that has an IPv4 address.
        /// </summary>
        static bool Listed(TabControl aTabs)
        {
            return aTabs.Visible && aTabs.TabPages.Count == NetworkInterface.GetAllNetworkInterfaces().Count(n =>
                n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork)) &&
                aTabs.TabPages.Cast<TabPage>().All(p => p.Controls.Find("txtIPAddr", true).Length == 1);
        }

        static TabPage Tab(TabControl aTabs, string aText)
        {
            return aTabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Text == aText);
        }

        static string[] Items(ListBox aList)
        {
            return aList.Items.Cast<string>().ToArray();
        }

        [Fact]
        public void NetworkAdaptersListedAddressAppliedAndDnsServerAdded()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Form lForm = Open(lDesktop, 1);
                TabControl lTabs = Get<TabControl>(lForm, "tabIPConfig");
                Func<bool> lListed = () => Listed(lTabs);
                MainWindow.Assert(lListed, "adapters");

                TabPage lPage = lTabs.TabPages[0];
                string lID = lPage.Name;
                Script(() => Later(Get<RadioButton>(lPage, "rdbFixIP").PerformClick),
                    () => { Get<TextBox>(lPage, "txtIPAddr").Text = "127.0.0.9"; Get<TextBox>(lPage, "txtSubMask").Text = "255.0.0.0"; return Later(Get<Button>(lPage, "btnApply").PerformClick); },
                    () => Box("Are you sure to update?", "Yes"));
                MainWindow.Assert(() => lListed() && lTabs.TabPages[lID] != null && "127.0.0.9" == Field(lTabs.TabPages[lID].Tag, "Addr"), "new address");
                Assert.Equal("127.0.0.9", Get<TextBox>(lTabs.TabPages[lID], "txtIPAddr").Text);
                Assert.Equal("255.0.0.0", Get<TextBox>(lTabs.TabPages[lID], "txtSubMask").Text);

                // Advanced: the adapter's DNS servers; one is added and applied.
                Form lDialog = null;
                ListBox lDns = null;
                string[] lBefore = null;
                Script(() => Later(Get<Button>(lForm, "btnAdvance").PerformClick),
                    () => (lDialog = Modal("subfrmNetworkAdvance")) != null && Get<Button>(lDialog, "btnEditDns").Enabled,
                    Pause(1000),
                    () => { lDns = Get<ListBox>(lDialog, "listbDns"); lBefore = Items(lDns); return Later(Get<Button>(lDialog, "btnAddDns").PerformClick); },
                    () => Modal("subfrmInputIpAddr") != null,
                    () => { Get<TextBox>(Modal("subfrmInputIpAddr"), "txtIP").Text = "127.0.0.53"; return Later(Get<Button>(Modal("subfrmInputIpAddr"), "btnOK").PerformClick); },
                    () => Items(lDns).Contains("127.0.0.53") && Later(Get<Button>(lDialog, "btnApply").PerformClick),
                    () => Box("Are you sure", "Yes"),
                    () => !Get<Button>(lDialog, "btnApply").Enabled && Later(Get<Button>(lDialog, "btnClose").PerformClick));
                Assert.Equal(lBefore.Concat(new[] { "127.0.0.53" }), Items(lDns));
            }
        }

        [Fact]
        public void UserAndGroupAddedPasswordChangedAndDeleted()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Form lForm = Open(lDesktop, 26);
                TabControl lTabs = Get<TabControl>(lForm, "tabGroups");
                Button lDelete = Get<Button>(lForm, "btnDelGroup");
                MainWindow.Assert(() => lTabs.TabPages.Count == 3 && lDelete.Enabled, "groups");
                Assert.Contains("ftpuser", ((TreeView)Tab(lTabs, "ftpd").Controls[0]).Nodes.Cast<TreeNode>().Select(n => n.Text));

                Get<TextBox>(lForm, "txtNewGroupName").Text = "dmptest";
                Get<Button>(lForm, "btnCreateNewGroup").PerformClick();
                MainWindow.Assert(() => Tab(lTabs, "dmptest") != null && lDelete.Enabled, "group added");

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                ContextMenuStrip lMenu = ((TreeView)lTabs.SelectedTab.Controls[0]).ContextMenuStrip;
                Script(() => Later(lMenu.Items["mnuiAddUser"].PerformClick),
                    () => Modal("subfrmInputUser") != null,
                    () => { Get<TextBox>(Modal("subfrmInputUser"), "txtUserName").Text = "u1"; return Later(Get<Button>(Modal("subfrmInputUser"), "btnOK").PerformClick); });
                Func<TreeView> lUsers = () => Tab(lTabs, "dmptest") == null ? null : (TreeView)Tab(lTabs, "dmptest").Controls[0];
                MainWindow.Assert(() => lUsers() != null && lUsers().Nodes.Count == 1 && lDelete.Enabled, "user added");
                Assert.Equal("u1", lUsers().Nodes[0].Text);

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                lUsers().SelectedNode = lUsers().Nodes[0];
                Script(() => Later(lMenu.Items["mnuiSetPwd"].PerformClick),
                    () => Modal("subfrmChangePwd") != null,
                    () => { Get<TextBox>(Modal("subfrmChangePwd"), "txtOldPwd").Text = "u1"; Get<TextBox>(Modal("subfrmChangePwd"), "txtNewPwd").Text = "p2"; return Later(Get<Button>(Modal("subfrmChangePwd"), "btnOK").PerformClick); },
                    () => Box("Change password successfully"),
                    // An empty new password leaves the request without its last value.
                    () => Later(lMenu.Items["mnuiSetPwd"].PerformClick),
                    () => Modal("subfrmChangePwd") != null,
                    () => { Get<TextBox>(Modal("subfrmChangePwd"), "txtOldPwd").Text = "p2"; Get<TextBox>(Modal("subfrmChangePwd"), "txtNewPwd").Text = ""; return Later(Get<Button>(Modal("subfrmChangePwd"), "btnOK").PerformClick); },
                    () => Box("Change password successfully"),
                    () => Later(lMenu.Items["mnuiDelUser"].PerformClick),
                    () => Box("Delete user \"u1\" from group \"dmptest\"?", "Yes"));
                MainWindow.Assert(() => lUsers() != null && lUsers().Nodes.Count == 0 && lDelete.Enabled, "user deleted");

                lTabs.SelectedTab = Tab(lTabs, "dmptest");
                lDelete.PerformClick();
                MainWindow.Assert(() => lTabs.TabPages.Count == 3 && Tab(lTabs, "dmptest") == null && lDelete.Enabled, "group deleted");
                // The user was deleted from that group only.
                Assert.Equal(3, ((TreeView)Tab(lTabs, "ftpd").Controls[0]).Nodes.Count);
            }
        }

        [Fact]
        public void SerialPortsListedAndBaudRateApplied()
        {
            int lPorts = System.IO.Ports.SerialPort.GetPortNames().Length > 0 ? System.IO.Ports.SerialPort.GetPortNames().Length : 2;
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Form lForm = Open(lDesktop, 28);
                TabControl lTabs = Get<TabControl>(lForm, "tbcSerial");
                Button lRefresh = Get<Button>(lForm, "btnRefresh");
                MainWindow.Assert(() => lTabs.Visible && lTabs.TabPages.Count == lPorts && lRefresh.Enabled, "ports");

                lTabs.SelectedIndex = lPorts - 1;
                string lPort = lTabs.SelectedTab.Text;
                Assert.Equal("9600", Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").Text);
                Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").SelectedItem = "115200";
                Get<Button>(lTabs.SelectedTab, "btnApply").PerformClick();
                Assert.False(lRefresh.Enabled);
                MainWindow.Assert(() => lTabs.Visible && lTabs.TabPages.Count == lPorts && lRefresh.Enabled, "ports again");
                Assert.Equal(lPort, lTabs.SelectedTab.Text);
                Assert.Equal("115200", Get<ComboBox>(lTabs.SelectedTab, "cboBaudRate").Text);
                Assert.All(lTabs.TabPages.Cast<TabPage>().Where(p => p != lTabs.SelectedTab),
                    p => Assert.Equal("9600", Get<ComboBox>(p, "cboBaudRate").Text));
            }
        }

        [Fact]
        public void ShellShowsCommandOutputAndWorkingDirectory()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_153:MNGR"))
            {
                Assert.Contains("Shell", Get<ListView>(lDesktop, "lvwFuncs").Items.Cast<ListViewItem>().Select(i => i.Text));
                Form lForm = Open(lDesktop, 2);
                RichTextBox lShell = Get<RichTextBox>(lForm, "rtxtShell");
                MainWindow.Assert(() => lShell.Text.EndsWith("\\> "), "prompt");

                // A typed Enter: its key events, then the line break the box puts in after them.
                Action<string> lEnter = aCmd =>
                {
                    lShell.AppendText(aCmd);
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lShell, new object[] { new KeyEventArgs(Keys.Enter) });
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lShell, new object[] { new KeyPressEventArgs('\r') });
                    lShell.AppendText("\n");
                };
                lEnter("cd / && echo $((6*7))");
                MainWindow.Assert(() => lShell.Text.EndsWith("\n/> "), "working directory");
                Assert.Contains("42", lShell.Lines);
                lEnter("");
                MainWindow.Assert(() => lShell.Text.EndsWith("\n/> \n/> "), "a new prompt");
                lEnter("cd /etc && echo two");
                MainWindow.Assert(() => lShell.Text.EndsWith("\ntwo\n/etc> "), "the next command");
            }
        }

        [Fact]
        public void FormsRefuseInvalidAddressesNamesAndSettings()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = Desktop(lMain, "FakeID_154:MNGR"))
            {

                // Network: an invalid address is refused and the form reloads from the device.
                Form lNet = Open(lDesktop, 1);
                TabControl lTabs = Get<TabControl>(lNet, "tabIPConfig");
                MainWindow.Assert(() => Listed(lTabs), "adapters");
                TabPage lPage = lTabs.TabPages[0];
                string lOld = Get<TextBox>(lPage, "txtIPAddr").Text;
                Script(() => Later(Get<RadioButton>(lPage, "rdbFixIP").PerformClick),
                    () => { Get<TextBox>(lPage, "txtIPAddr").Text = "127.0.0.256"; return Later(Get<Button>(lPage, "btnApply").PerformClick); },
                    () => Box("Invalid IP: 256 is greater than 255"));
                Assert.False(lTabs.Visible);
                MainWindow.Assert(() => Listed(lTabs), "reloaded");
                Assert.Equal(lOld, Get<TextBox>(lTabs.TabPages[0], "txtIPAddr").Text);

                // User management: no name, a name in use, an invalid name, a group with users, and
                // an empty user name (nothing is sent).
                Form lUsers = Open(lDesktop, 26);
                TabControl lGroups = Get<TabControl>(lUsers, "tabGroups");
                Button lDelete = Get<Button>(lUsers, "btnDelGroup");
                MainWindow.Assert(() => lGroups.TabPages.Count == 3 && lDelete.Enabled, "groups");
                TextBox lName = Get<TextBox>(lUsers, "txtNewGroupName");
                Button lAdd = Get<Button>(lUsers, "btnCreateNewGroup");
                lGroups.SelectedTab = Tab(lGroups, "telnetd");
                ContextMenuStrip lMenu = ((TreeView)lGroups.SelectedTab.Controls[0]).ContextMenuStrip;
                Script(() => { lName.Text = " "; return Later(lAdd.PerformClick); },
                    () => Box("No Input!"),
                    () => { lName.Text = "ftpd"; return Later(lAdd.PerformClick); },
                    () => Box("The group name is exist."),
                    () => { lName.Text = "a b"; return Later(lAdd.PerformClick); },
                    () => Box("Invalid group name."),
                    () => Later(lDelete.PerformClick),
                    () => Box("A group that still has users cannot be removed."),
                    () => Later(lMenu.Items["mnuiAddUser"].PerformClick),
                    () => Modal("subfrmInputUser") != null && Later(Get<Button>(Modal("subfrmInputUser"), "btnOK").PerformClick),
                    () => Modal("subfrmInputUser") == null);
                Assert.True(lDelete.Enabled);
                Assert.Equal(3, ((TreeView)Tab(lGroups, "telnetd").Controls[0]).Nodes.Count);

                // Serial ports: a port with no baud rate chosen (a value not in the list) is refused.
                Form lSerial = Open(lDesktop, 28);
                TabControl lPorts = Get<TabControl>(lSerial, "tbcSerial");
                MainWindow.Assert(() => lPorts.Visible && lPorts.TabPages.Count > 0 && Get<Button>(lSerial, "btnRefresh").Enabled, "ports");
                Script(() => { Get<ComboBox>(lPorts.SelectedTab, "cboBaudRate").SelectedIndex = -1; return Later(Get<Button>(lPorts.SelectedTab, "btnApply").PerformClick); },
                    () => Box("Invalid serial port setting."));
                Assert.True(Get<Button>(lSerial, "btnRefresh").Enabled);
            }
        }

        [Fact]
        public void SimulatorAnswersTheNextRequestAfterOneThatFails()
        {
            ArrayList lReplies = ArrayList.Synchronized(new ArrayList());
            FakeDeviceMngr lDevices = new FakeDeviceMngr();
            lDevices.RegisterMsgHandler(delegate(object aSender, DmpCommMessage aMsg) { lReplies.Add(aMsg.Content); });
            lDevices.ConnectToMsgFwdServer();
            lDevices.SendMsgToFwdServer(99, "\"NoSuchDevice:MNGR\" 248");
            lDevices.SendMsgToFwdServer(99, "\"FakeID_27-1:MNGR\" 242 \"ftpd\"");
            MainWindow.Assert(() => lReplies.Contains("\"FakeID_27-1:MNGR\" 244"), "users of ftpd");
            Assert.Contains("\"FakeID_27-1:MNGR\" 243 \"ftpd\" \"ftpuser\"", lReplies.Cast<string>());
        }
    }
}
