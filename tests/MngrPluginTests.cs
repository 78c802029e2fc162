/*
 * Tests for the MNGR plug-in, driven through the main window helper and its Dialogs scope, which
 * supplies the login password and counts message boxes. The first test fails a login, then logs
 * in, checks the order of the desktop's function list, and checks that closing the desktop only
 * hides it. The second test feeds invalid host names into the device grid and expects each one to
 * be rejected with a message box and reverted.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The MNGR plug-in loaded by the main window: login to a simulated device, its desktop, and
    /// the host name rules of the device grid.
    /// </summary>
    public class MngrPluginTests
    {
        [Fact]
        public void WrongPasswordReportedThenLoginOpensDesktopInFuncIDOrder()
        {
            using (MainWindow lMain = new MainWindow())
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs { Password = "wrong" })
            {
                // With the password "wrong", this login must fail, leave the status at "Close" and
                // show exactly one message box.
                lMain.LogIn("FakeID_153:MNGR");
                DataGridViewCell lStatus = lMain.Cell("FakeID_153:MNGR", "dicolStatus");
                MainWindow.Assert(() => lDialogs.MessageBoxes == 1 && "Close" == (string)lStatus.Value, "failed login");
                DataGridView lLog = lMain.Find<DataGridView>("dgvLogViewer");
                // Row 0 of the log viewer is the newest entry, so the failure message is expected
                // there.
                Assert.Contains("Invalid User/Password", (string)lLog.Rows[0].Cells[lLog.Columns.Count - 1].Value);

                // Changing Password on the same Dialogs object takes effect for the next login.
                lDialogs.Password = "admin";
                lMain.LogIn("FakeID_153:MNGR");
                MainWindow.Assert(() => "Open" == (string)lStatus.Value && MainWindow.Desktop() != null, "desktop");
                List<string> lFuncs = new List<string>();
                foreach (ListViewItem lItem in MainWindow.Get<ListView>(MainWindow.Desktop(), "lvwFuncs").Items)
                    lFuncs.Add(lItem.Text);
                // Texts are compared exactly as the desktop lists them, in FuncID order.
                Assert.Equal(new[] { "Network Manager", "Shell", "System Manager", "File Manager", "Process Manager",
                    "Serivice Manager", "User Management", "Time Manager", "SerialPort Manager", "AutoLaunch Manager" },
                    lFuncs);

                // The window's close button (SC_CLOSE, then WM_CLOSE from Mono's driver) only hides
                // the desktop, and a double-click shows it again.
                Form lDesktop = MainWindow.Desktop();
                // WndProc is protected, so the two messages are fed to it through reflection, in
                // the order the window system delivers them.
                foreach (Message lMsg in new[] { Message.Create(lDesktop.Handle, 0x112, (IntPtr)0xF060, IntPtr.Zero), Message.Create(lDesktop.Handle, 0x10, IntPtr.Zero, IntPtr.Zero) })
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lDesktop, new object[] { lMsg });
                // Still undisposed, so the same form instance can be shown again.
                Assert.True(!lDesktop.Visible && !lDesktop.IsDisposed);
                // Logging in again reuses the hidden desktop rather than creating a new one.
                lMain.LogIn("FakeID_153:MNGR");
                Assert.True(lDesktop.Visible);
                lDesktop.Close();
            }
        }

        [Fact]
        public void HostNameRulesRejectEmptyLongSpaceAndDigits()
        {
            using (MainWindow lMain = new MainWindow())
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
            {
                lMain.OpenDesktop("FakeID_154:MNGR").Close();

                DataGridView lGrid = lMain.Find<DataGridView>("dgvDevices");
                int lBoxes = 0;
                // Empty, 33 characters, an embedded space, and all digits: each must be refused.
                foreach (string lName in new[] { "", new string('a', 33), "a b", "12345" })
                {
                    DataGridViewCell lHost = lMain.Cell("FakeID_154:MNGR", "dicolHostname");
                    // Each name goes through a real edit session on the host name cell, so the
                    // grid's end-of-edit validation runs.
                    lGrid.CurrentCell = lHost;
                    lGrid.BeginEdit(true);
                    lGrid.EditingControl.Text = lName;
                    lGrid.EndEdit();
                    // Every rejected name adds exactly one message box; lBoxes holds the count
                    // seen so far.
                    MainWindow.Assert(() => lDialogs.MessageBoxes == lBoxes + 1, "rejected " + lName);
                    lBoxes++;
                    // After each rejection, the cell keeps the value it had before the edit.
                    Assert.Equal("FakeID_154", lHost.Value);
                }
            }
        }
    }
}
