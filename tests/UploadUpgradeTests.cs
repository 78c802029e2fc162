/*
 * Drives the main window's device tree the way a user would. ClickMenu checks and selects nodes
 * under the MNGR group, then clicks a named context-menu item. An Answers instance, alive only
 * around that click, fills in and confirms the file dialog and the argument form from a Windows
 * Forms timer. Each test creates its own temporary files and removes them in finally, including
 * the firmware copy left in the temp path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// Upload to the selected devices and firmware upgrade, started from the MNGR group's context
    /// menu in the main window, over the simulated devices.
    /// </summary>
    public class UploadUpgradeTests
    {
        [Fact]
        public void UploadCopiesTheFileToTheCheckedDevicesAndClearsTheirStatus()
        {
            // A GUID in the name keeps repeated runs apart, and the source file and device
            // directory both live under it so the one recursive delete in finally removes
            // everything.
            string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dmp-upload-" + Guid.NewGuid())).FullName;
            string lTarget = Directory.CreateDirectory(Path.Combine(lDir, "device")).FullName;
            File.WriteAllText(Path.Combine(lDir, "notes.txt"), "uploaded");
            try
            {
                using (MainWindow lMain = new MainWindow())
                {
                    // The desktops are hidden after opening because the Answers timer skips
                    // invisible forms and would otherwise scan them.
                    lMain.OpenDesktop("FakeID_153:MNGR").Hide();
                    lMain.OpenDesktop("FakeID_154:MNGR").Hide();
                    // Answers is disposed before Dialogs, so forms are answered only during
                    // ClickMenu; a null selected ID leaves the MNGR group node selected with both
                    // devices checked.
                    using (new MainWindow.Dialogs())
                    using (new Answers(Path.Combine(lDir, "notes.txt"), "\\" + lTarget))
                        ClickMenu(lMain, null, "cmenuDvsUploadSelected", "FakeID_153:MNGR", "FakeID_154:MNGR");

                    // Passes only once the file is in the device directory, both checked devices
                    // show Open and the tree cursor is back to Default.
                    MainWindow.Assert(() => File.Exists(Path.Combine(lTarget, "notes.txt"))
                        && "Open" == (string)lMain.Cell("FakeID_153:MNGR", "dicolStatus").Value
                        && "Open" == (string)lMain.Cell("FakeID_154:MNGR", "dicolStatus").Value
                        && lMain.Tree.Cursor == Cursors.Default, "upload");
                    Assert.Equal("uploaded", File.ReadAllText(Path.Combine(lTarget, "notes.txt")));
                }
            }
            finally
            {
                Directory.Delete(lDir, true);
            }
        }

        [Fact]
        public void UpgradeOfTheSelectedDeviceEndsFirmwareUpgradedWithItsResult()
        {
            string lDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dmp-upfirm-" + Guid.NewGuid())).FullName;
            // The firmware name carries a GUID because the test looks for a file of that name
            // directly in the shared temp path.
            string lName = "fw-" + Guid.NewGuid() + ".bin";
            File.WriteAllText(Path.Combine(lDir, lName), "firmware");
            try
            {
                using (MainWindow lMain = new MainWindow())
                {
                    lMain.OpenDesktop("FakeID_153:MNGR").Hide();
                    // Here the device is selected rather than checked, and the device directory
                    // answer is null.
                    using (new MainWindow.Dialogs())
                    using (new Answers(Path.Combine(lDir, lName), null))
                        ClickMenu(lMain, "FakeID_153:MNGR", "cmnuiUpfirmSelected");

                    // The result form must be open before its list is read below; its first row
                    // should name the device with Upgraded in the second column.
                    MainWindow.Assert(() => "FirmwareUpgraded" == (string)lMain.Cell("FakeID_153:MNGR", "dicolStatus").Value
                        && MainWindow.OpenForm("subfrmUpfirmResult") != null, "upgrade");
                    ListView lResult = MainWindow.Get<ListView>(MainWindow.OpenForm("subfrmUpfirmResult"), "lvwResult");
                    Assert.Equal("FakeID_153:MNGR", lResult.Items[0].Text);
                    Assert.Equal("Upgraded", lResult.Items[0].SubItems[1].Text);
                    Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), lName)));
                }
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetTempPath(), lName));
                Directory.Delete(lDir, true);
            }
        }

        [Fact]
        public void UpgradeOfDevicesOfDifferentModelsIsRefused()
        {
            // No Answers is created because the refusal is expected before any file or argument
            // form appears.
            using (MainWindow lMain = new MainWindow())
            using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
            {
                ClickMenu(lMain, null, "cmnuiUpfirmSelected", "FakeID_153:MNGR", "FakeID_154:MNGR");
                // Relies on the two simulated devices counting as different models; the status
                // check after it confirms no upgrade started on the first.
                MainWindow.Assert(() => lDialogs.Answered("All selected device(s) must be the same model!"), "refusal");
                Assert.NotEqual("OnFirmwareUpgrading", (string)lMain.Cell("FakeID_153:MNGR", "dicolStatus").Value);
            }
        }

        /// <summary>
        /// Checks the given devices, selects the device (or, without one, the MNGR group) and
        /// clicks the item of the context menu the main window gives the tree for that node.
        /// </summary>
        static void ClickMenu(MainWindow aMain, string aSelectedID, string aItem, params string[] aCheckedIDs)
        {
            // The group node stays selected when aSelectedID is null or matches no child.
            TreeNode lSelected = aMain.Group("MNGR");
            foreach (TreeNode lNode in aMain.Group("MNGR").Nodes)
            {
                // Every child is set, not only the listed ones, so checks left from an earlier
                // call are cleared.
                lNode.Checked = Array.IndexOf(aCheckedIDs, lNode.Text) >= 0;
                if (lNode.Text == aSelectedID)
                    lSelected = lNode;
            }
            aMain.Tree.SelectedNode = lSelected;
            // The item is found by its Name; if no item has that name the indexer yields null and
            // the click throws.
            aMain.Tree.ContextMenuStrip.Items[aItem].PerformClick();
        }

        /// <summary>
        /// While it lives, picks the file in the file dialog and enters the device directory.
        /// </summary>
        sealed class Answers : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread, so it fires only while messages are
            /// pumped, for example while the menu action shows a dialog.
            /// </summary>
            Timer mTimer = new Timer { Interval = 50 };

            public Answers(string aFile, string aDeviceDir)
            {
                mTimer.Tick += delegate
                {
                    // Each tick answers at most one visible form and returns right after clicking,
                    // because the click can close a form and change Application.OpenForms
                    // mid-loop.
                    foreach (Form lForm in Application.OpenForms)
                    {
                        if (!lForm.Visible)
                            continue;
                        if (lForm.GetType().Name == "DialogForm")
                        {
                            // Only direct children are scanned, and only a ComboBox of exactly
                            // that type with the editable DropDown style receives the file path.
                            foreach (Control lControl in lForm.Controls)
                                if (lControl.GetType() == typeof(ComboBox) && ((ComboBox)lControl).DropDownStyle == ComboBoxStyle.DropDown)
                                    lControl.Text = aFile;
                            ((Button)lForm.AcceptButton).PerformClick();
                            return;
                        }
                        if (lForm.GetType().Name == "subfrmInputArgs")
                        {
                            MainWindow.Get<Control>(lForm, "txtArgs").Text = aDeviceDir;
                            MainWindow.Get<Button>(lForm, "btnOK").PerformClick();
                            return;
                        }
                    }
                };
                mTimer.Start();
            }

            public void Dispose()
            {
                // Disposing the timer stops it, so forms that open after the using block stay
                // unanswered.
                mTimer.Dispose();
            }
        }
    }
}
