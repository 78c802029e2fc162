/*
 * Each test opens a MainWindow and a desktop for FakeID_153, then opens a function form by number.
 * The form is driven with Click, which waits until a button is enabled again before clicking, so
 * one request's answer is in before the next request is made. Results are checked in the form's
 * lists and, where the device acts on this machine, on the machine itself: a temporary directory,
 * a sleep process and the output of service --status-all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The desktop's System, File manager, Processes, Services, Clock and Auto launch forms over the
    /// simulated devices, which report this machine.
    /// </summary>
    public class FunctionFormTests
    {
        /// <summary>
        /// Waits until the button is enabled again (the form's answer arrived), then clicks it.
        /// </summary>
        static void Click(Form aForm, string aButton)
        {
            Button lButton = MainWindow.Get<Button>(aForm, aButton);
            // PerformClick does nothing on a disabled button, so waiting up to 30 seconds first
            // keeps the click from being lost.
            MainWindow.Assert(() => lButton.Enabled, aButton, 30000);
            lButton.PerformClick();
        }

        static ListViewItem Item(Form aForm, string aList, string aText)
        {
            // Searches afresh on each call because the forms refill their lists; the first item
            // with exactly that text wins, and null means none.
            foreach (ListViewItem lItem in MainWindow.Get<ListView>(aForm, aList).Items)
                if (lItem.Text == aText)
                    return lItem;
            return null;
        }

        [Fact]
        public void SystemInfoFromTheDeviceAndRebootedDeviceLogsInAgain()
        {
            using (MainWindow lMain = new MainWindow())
            {
                // Not disposed here, because the reboot closes it.
                Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR");
                Form lClock = MainWindow.Open(lDesktop, 27);
                MainWindow.Assert(() => MainWindow.Get<Label>(lClock, "lblStatus").Text == "Done.", "clock");
                // The clock is set first so that the system information shows the new time.
                MainWindow.Get<DateTimePicker>(lClock, "dtpSystemTime").Value = new DateTime(2030, 1, 2, 3, 4, 5);
                Click(lClock, "btnSetTime");
                // Click waits for btnRefresh as well, so the time has been set before the
                // information form opens.
                Click(lClock, "btnRefresh");

                Form lForm = MainWindow.Open(lDesktop, 21);
                MainWindow.Assert(() => MainWindow.Get<Button>(lForm, "btnReboot").Enabled, "system information");
                // Seven rows of information.
                Assert.Equal(7, MainWindow.Get<ListView>(lForm, "lvwSysInfo").Items.Count);
                Assert.Equal("V1.2.3", Item(lForm, "lvwSysInfo", "Firmware Version").SubItems[1].Text);
                // Only the minute is compared, since seconds pass between setting and reading.
                Assert.StartsWith("2030-01-02 03:04", Item(lForm, "lvwSysInfo", "System Time").SubItems[1].Text);

                // The reboot is confirmed with Yes, and the closed desktop's notice with OK.
                using (new MainWindow.Dialogs())
                {
                    Click(lForm, "btnReboot");
                    // The desktop closes and the MNGR group drops from three devices to two.
                    MainWindow.Assert(() => !lDesktop.Visible && lMain.Group("MNGR").Nodes.Count == 2, "device removed");
                }
                lMain.Find<Button>("btnRefresh").PerformClick();
                MainWindow.Assert(() => lMain.Group("MNGR").Nodes.Count == 3, "device found again");
                // The rebooted device logs in again and a desktop opens for it.
                lMain.OpenDesktop("FakeID_153:MNGR");
            }
        }

        [Fact]
        public void FileManagerMakesRenamesAndRemovesInATempDir()
        {
            // A unique directory, e.g. dmp-fm- followed by the first 8 hex digits of a Guid, keeps
            // runs apart.
            string lDir = Path.Combine(Path.GetTempPath(), "dmp-fm-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(lDir);
            File.WriteAllText(Path.Combine(lDir, "a.txt"), "a");
            try
            {
                using (MainWindow lMain = new MainWindow())
                using (Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR"))
                {
                    Form lForm = MainWindow.Open(lDesktop, 22);
                    // The device's root lists this machine's drive "/".
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "/") != null, "drives");
                    // The path starts at the device's root entry "/": /tmp/dmp-fm-1a2b3c4d is
                    // typed as \/\tmp\dmp-fm-1a2b3c4d.
                    MainWindow.Get<TextBox>(lForm, "txtPath").Text = "\\/" + lDir.Replace('/', '\\');
                    Click(lForm, "btnGo");
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "a.txt") != null, "directory listed");

                    MainWindow.Get<TextBox>(lForm, "txtName").Text = "sub";
                    Click(lForm, "btnMkdir");
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "sub") != null, "made");
                    // Rename acts on the selected item and takes the new name from txtName.
                    Item(lForm, "lvwFiles", "sub").Selected = true;
                    MainWindow.Get<TextBox>(lForm, "txtName").Text = "sub2";
                    Click(lForm, "btnRename");
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "sub2") != null, "renamed");
                    // The rename is checked on the disk too.
                    Assert.True(Directory.Exists(Path.Combine(lDir, "sub2")));

                    Item(lForm, "lvwFiles", "sub2").Selected = true;
                    Click(lForm, "btnDelete");
                    // The directory goes and the file stays.
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "sub2") == null && Item(lForm, "lvwFiles", "a.txt") != null, "removed");
                    Item(lForm, "lvwFiles", "a.txt").Selected = true;
                    Click(lForm, "btnDelete");
                    // Delete enabled again means the answer to the second delete has come in.
                    MainWindow.Assert(() => Item(lForm, "lvwFiles", "a.txt") == null && MainWindow.Get<Button>(lForm, "btnDelete").Enabled, "deleted");
                    Assert.Empty(Directory.GetFileSystemEntries(lDir));
                }
            }
            finally
            {
                // Removed recursively even if a step failed.
                Directory.Delete(lDir, true);
            }
        }

        [Fact]
        public void ProcessListedAndKilled()
        {
            // A long-running process of this machine; its ID is the list item's text.
            Process lSleep = Process.Start("sleep", "60");
            try
            {
                using (MainWindow lMain = new MainWindow())
                using (Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR"))
                {
                    Form lForm = MainWindow.Open(lDesktop, 24);
                    Func<ListViewItem> lItem = () => Item(lForm, "lvwProcs", "" + lSleep.Id);
                    // Waits up to a minute for the process to be listed.
                    MainWindow.Assert(() => lItem() != null, "process listed", 60000);
                    Assert.Equal("sleep", lItem().SubItems[1].Text);
                    lItem().Selected = true;
                    Click(lForm, "btnKill");
                    // HasExited shows the kill reached this machine; the list must then be read
                    // again without the process.
                    MainWindow.Assert(() => lSleep.HasExited && MainWindow.Get<Button>(lForm, "btnKill").Enabled && lItem() == null,
                        "killed and listed again", 60000);
                }
            }
            finally
            {
                // Killed here if the test failed before the form killed it.
                if (!lSleep.HasExited)
                    lSleep.Kill();
            }
        }

        /// <summary>
        /// Mono has no service manager: the device lists this machine's "service --status-all" and
        /// keeps the states set on it without touching this machine's services.
        /// </summary>
        [Fact]
        public void ServicesListedAndStateSetInTheDeviceOnly()
        {
            Func<string> lStatus = () =>
            {
                // Runs through /bin/sh with errors merged into the output, which is read to its
                // end.
                Process lProc = Process.Start(new ProcessStartInfo("/bin/sh", "-c \"service --status-all 2>&1\"") { UseShellExecute = false, RedirectStandardOutput = true });
                return lProc.StandardOutput.ReadToEnd();
            };
            string lBefore = lStatus();
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR"))
            {
                Form lForm = MainWindow.Open(lDesktop, 25);
                ListView lList = MainWindow.Get<ListView>(lForm, "lvwServices");
                MainWindow.Assert(() => MainWindow.Get<Button>(lForm, "btnRefresh").Enabled, "services");
                // Expected entries come from the lines with a "]": " [ + ]  abc" gives "abc
                // Running", " [ - ]  abc" gives "abc Stopped", and any other mark, such as "?", is
                // kept as the state text; both sides are sorted, so order does not matter.
                Assert.Equal(lBefore.Split('\n').Where(l => l.Contains("]")).Select(l => l.Split(']')[1].Trim() + " " +
                        (l.Contains("[ + ]") ? "Running" : l.Contains("[ - ]") ? "Stopped" : l.Split('[', ']')[1].Trim())).OrderBy(l => l),
                    lList.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[2].Text).OrderBy(l => l));

                // A service in a known state, so that it can be switched to the other one.
                ListViewItem lItem = lList.Items.Cast<ListViewItem>().First(i => i.SubItems[2].Text == "Running" || i.SubItems[2].Text == "Stopped");
                string lName = lItem.Text;
                bool lRunning = lItem.SubItems[2].Text == "Running";
                lItem.Selected = true;
                Click(lForm, lRunning ? "btnStop" : "btnStart");
                // Refresh reads the list back from the device.
                Click(lForm, "btnRefresh");
                MainWindow.Assert(() => MainWindow.Get<Button>(lForm, "btnRefresh").Enabled && Item(lForm, "lvwServices", lName) != null &&
                    Item(lForm, "lvwServices", lName).SubItems[2].Text == (lRunning ? "Stopped" : "Running"), "new state");
            }
            // The machine's own status output is unchanged, so the new state lives only in the
            // device.
            Assert.Equal(lBefore, lStatus());
        }

        [Fact]
        public void ClockReadAndSetKeptByTheDevice()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR"))
            {
                Form lForm = MainWindow.Open(lDesktop, 27);
                DateTimePicker lTime = MainWindow.Get<DateTimePicker>(lForm, "dtpSystemTime");
                DateTimePicker lRtc = MainWindow.Get<DateTimePicker>(lForm, "dtpRtc");
                ComboBox lZones = MainWindow.Get<ComboBox>(lForm, "cboTimeZone");
                // The RTC time is the last answer.
                MainWindow.Assert(() => lZones.SelectedIndex == 0 && lZones.Items.Count > 1 && MainWindow.Get<Label>(lForm, "lblStatus").Text == "Done.", "clock");
                // The device's time is this machine's, within a minute.
                Assert.True(Math.Abs((lTime.Value - DateTime.Now).TotalMinutes) < 1);

                lTime.Value = new DateTime(2030, 1, 2, 3, 4, 5);
                Click(lForm, "btnSetTime");
                lRtc.Value = new DateTime(2031, 1, 2, 3, 4, 5);
                Click(lForm, "btnSetRtc");
                // Index 1 is chosen because index 0 is what the device reported.
                lZones.SelectedIndex = 1;
                string lZone = lZones.Text;
                Click(lForm, "btnSetZone");

                Click(lForm, "btnRefresh");
                // The pickers are overwritten with now first, so the wait passes only once the
                // refreshed answers bring back 2030 and 2031.
                lTime.Value = lRtc.Value = DateTime.Now;
                MainWindow.Assert(() => lTime.Value.Year == 2030 && lRtc.Value.Year == 2031 && lZones.Text == lZone, "kept");
            }
        }

        [Fact]
        public void AutoLaunchListedAddedAndUpdated()
        {
            using (MainWindow lMain = new MainWindow())
            using (Form lDesktop = lMain.OpenDesktop("FakeID_153:MNGR"))
            {
                Form lForm = MainWindow.Open(lDesktop, 29);
                ListView lApps = MainWindow.Get<ListView>(lForm, "lvwApps");
                MainWindow.Assert(() => lApps.Items.Count == 3, "list");
                // The second entry's parameters column holds arg1.
                Assert.Equal("arg1", lApps.Items[1].SubItems[2].Text);

                // An order that is not a number is refused without a request.
                using (MainWindow.Dialogs lDialogs = new MainWindow.Dialogs())
                {
                    MainWindow.Get<TextBox>(lForm, "txtOrder").Text = "first";
                    MainWindow.Get<TextBox>(lForm, "txtAppPath").Text = "x.exe";
                    Click(lForm, "btnAdd");
                    MainWindow.Assert(() => lDialogs.Answered("The order must be a number."), "refused");
                }
                MainWindow.Get<TextBox>(lForm, "txtOrder").Text = "2";
                MainWindow.Get<TextBox>(lForm, "txtAppPath").Text = "bin\\new.exe";
                MainWindow.Get<TextBox>(lForm, "txtParam").Text = "-a b";
                Click(lForm, "btnAdd");
                // The new entry is listed last, with its path in the second column.
                MainWindow.Assert(() => lApps.Items.Count == 4 && lApps.Items[3].SubItems[1].Text == "bin\\new.exe", "added");

                lApps.Items[3].Selected = true;
                // Updating the selected entry to order 0 moves it to the top with its new
                // parameters.
                MainWindow.Get<TextBox>(lForm, "txtOrder").Text = "0";
                MainWindow.Get<TextBox>(lForm, "txtParam").Text = "-c";
                Click(lForm, "btnUpdate");
                MainWindow.Assert(() => lApps.Items[0].SubItems[1].Text == "bin\\new.exe" && lApps.Items[0].SubItems[2].Text == "-c", "updated");
            }
        }
    }
}
