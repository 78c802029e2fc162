using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The MNGR plug-in loaded by the main window: login to a simulated device, its desktop, and
    /// the host name rules of the device grid.
    /// </summary>
    public class MngrPluginTests
    {
        static readonly BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// A main window whose plug-ins are loaded fresh, as at a program start: MxUtil keeps one
        /// plug-in instance per process, bound to the first main window.
        /// </summary>
        static MainWindow NewMainWindow()
        {
            ((System.Collections.IDictionary)typeof(MxUtil).GetField("mControlInstances",
                BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            return new MainWindow();
        }

        /// <summary>
        /// While shown, answers the login dialog with the given password and closes message
        /// boxes, counting them.
        /// </summary>
        sealed class Dialogs : IDisposable
        {
            public string Password = "admin";
            public int MessageBoxes;
            Timer mTimer = new Timer { Interval = 50 };

            public Dialogs()
            {
                mTimer.Tick += delegate
                {
                    foreach (Form lForm in Application.OpenForms)
                    {
                        if (lForm.GetType().Name == "subfrmLogin" && lForm.Visible)
                        {
                            lForm.Controls.Find("txtUserID", true)[0].Text = "admin";
                            lForm.Controls.Find("txtPassword", true)[0].Text = Password;
                            ((Button)lForm.Controls.Find("btnOK", true)[0]).PerformClick();
                            return;
                        }
                        if (lForm.GetType().Name.Contains("MessageBox") && lForm.Visible)
                        {
                            MessageBoxes++;
                            lForm.Close();
                            return;
                        }
                    }
                };
                mTimer.Start();
            }

            public void Dispose()
            {
                mTimer.Dispose();
            }
        }

        static DataGridViewCell Cell(MainWindow aMain, string aDeviceID, string aColumn)
        {
            foreach (DataGridViewRow lRow in aMain.Find<DataGridView>("dgvDevices").Rows)
                if (aDeviceID == (string)lRow.Cells[0].Value)
                    return lRow.Cells[aColumn];
            return null;
        }

        static Form Desktop()
        {
            foreach (Form lForm in Application.OpenForms)
                if (lForm.GetType().Name == "FrmDesktop")
                    return lForm;
            return null;
        }

        /// <summary>
        /// Selects the device and double-clicks it, as a user does; the Dialogs answer the login.
        /// </summary>
        static void LogIn(MainWindow aMain, string aDeviceID)
        {
            foreach (TreeNode lNode in aMain.Group("MNGR").Nodes)
            {
                if (lNode.Text != aDeviceID)
                    continue;
                aMain.Tree.SelectedNode = lNode;
                typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", NonPublic).Invoke(aMain.Tree,
                    new object[] { new TreeNodeMouseClickEventArgs(lNode, MouseButtons.Left, 2, 0, 0) });
            }
        }

        [Fact]
        public void WrongPasswordReportedThenLoginOpensDesktopInFuncIDOrder()
        {
            using (MainWindow lMain = NewMainWindow())
            using (Dialogs lDialogs = new Dialogs { Password = "wrong" })
            {
                LogIn(lMain, "FakeID_153:MNGR");
                DataGridViewCell lStatus = Cell(lMain, "FakeID_153:MNGR", "dicolStatus");
                MainWindow.Assert(() => lDialogs.MessageBoxes == 1 && "Close" == (string)lStatus.Value, "failed login");
                DataGridView lLog = lMain.Find<DataGridView>("dgvLogViewer");
                Assert.Contains("Invalid User/Password", (string)lLog.Rows[0].Cells[lLog.Columns.Count - 1].Value);

                lDialogs.Password = "admin";
                LogIn(lMain, "FakeID_153:MNGR");
                MainWindow.Assert(() => "Open" == (string)lStatus.Value && Desktop() != null, "desktop");
                List<string> lFuncs = new List<string>();
                foreach (ListViewItem lItem in ((ListView)Desktop().Controls.Find("lvwFuncs", true)[0]).Items)
                    lFuncs.Add(lItem.Text);
                Assert.Equal(new[] { "Network Manager", "System Manager", "File Manager", "Process Manager",
                    "Serivice Manager", "User Management", "Time Manager", "SerialPort Manager", "AutoLaunch Manager" },
                    lFuncs);
                Desktop().Close();
            }
        }

        [Fact]
        public void HostNameRulesRejectEmptyLongSpaceAndDigits()
        {
            using (MainWindow lMain = NewMainWindow())
            using (Dialogs lDialogs = new Dialogs())
            {
                LogIn(lMain, "FakeID_154:MNGR");
                MainWindow.Assert(() => "Open" == (string)Cell(lMain, "FakeID_154:MNGR", "dicolStatus").Value, "login");
                Desktop().Close();

                DataGridView lGrid = lMain.Find<DataGridView>("dgvDevices");
                int lBoxes = 0;
                foreach (string lName in new[] { "", new string('a', 33), "a b", "12345" })
                {
                    DataGridViewCell lHost = Cell(lMain, "FakeID_154:MNGR", "dicolHostname");
                    lGrid.CurrentCell = lHost;
                    lGrid.BeginEdit(true);
                    lGrid.EditingControl.Text = lName;
                    lGrid.EndEdit();
                    MainWindow.Assert(() => lDialogs.MessageBoxes == lBoxes + 1, "rejected " + lName);
                    lBoxes++;
                    Assert.Equal("FakeID_154", lHost.Value);
                }
            }
        }
    }
}
