/*
 * End-to-end tests of the device manager's main window, driven through the MainWindow helper. One
 * test runs the real program entry point and watches both the processes and the XML log it writes.
 * The others build the window directly to check how the device tree is filled and refilled, and
 * how log entries written by one window are reloaded by the next. Tree, gateway and process
 * changes arrive asynchronously, so the tests poll for them with MainWindow.Assert instead of
 * checking once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// The IDs of the running gateway stand-ins (Mono names every managed program "mono").
        /// </summary>
        static int[] Gateways()
        {
            // Matches on each process's /proc command line, so this works only where /proc exists.
            // A process that exits between the listing and the read throws an IOException, and it
            // is counted as not a gateway.
            return Process.GetProcesses().Where(p =>
            {
                try { return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains("APPSONPC.exe"); }
                catch (IOException) { return false; }
            }).Select(p => p.Id).ToArray();
        }

        [Fact]
        public void MainStartsGatewayAndWindowAndLogsStartAndStop()
        {
            // Deleted first, so the log read at the end holds only this run's entries.
            string lLogFile = Path.Combine(Environment.CurrentDirectory, "dmp-test-main-log.xml");
            File.Delete(lLogFile);
            MainWindow.FreshPlugIns();
            // Snapshot of gateways already running, so the set difference taken later isolates the
            // one gateway Main itself launched.
            int[] lBefore = Gateways();
            int[] lStarted = null;
            // Main blocks in its message loop until its form closes, so a WinForms timer on the
            // same thread checks the window every 100 ms and closes it from inside that loop.
            using (Timer lClose = new Timer { Interval = 100 })
            {
                lClose.Tick += delegate
                {
                    // Closed once it shows the devices of both applications, the last answer to its login.
                    Form lForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is InterfaceDmpMainForm && f.Visible);
                    // Child nodes are summed over all groups: 3 MNGR devices plus 2 PTCV devices
                    // give the 5 awaited here, the same counts the tree test below expects.
                    if (lForm == null || MainWindow.Get<TreeView>(lForm, "tvwDevices").Nodes.Cast<TreeNode>().Sum(n => n.Nodes.Count) < 5)
                        return;
                    lClose.Stop();
                    // Taken before Close, while the gateway started by Main is still alive.
                    lStarted = Gateways().Except(lBefore).ToArray();
                    lForm.Close();
                };
                lClose.Start();
                // Main is non-public and static, and it is invoked with no arguments. It returns
                // only after the timer has closed the form.
                Assembly.LoadFrom("SELMERIA.Systems.DeviceManager.exe").GetType("SELMERIA.Systems.DeviceManager.MainProgram")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            // Fails if the timer never fired (lStarted still null) or if Main started more than
            // one gateway.
            Assert.Single(lStarted);
            // Polled, because the gateway exits some time after the window closes.
            MainWindow.Assert(() => !Gateways().Contains(lStarted[0]), "gateway stopped");
            string lLog = File.ReadAllText(lLogFile);
            // The start entry must exist (index at least 0) and come no later than the stop entry.
            // A missing stop entry gives -1 as the upper bound, so the check fails.
            Assert.InRange(lLog.IndexOf("Device Manager started"), 0, lLog.IndexOf("Device Manager stopped"));
            File.Delete(lLogFile);
        }

        [Fact]
        public void TreeFilledPerApplicationAndDeviceSearchRefills()
        {
            using (MainWindow lWindow = new MainWindow())
            {
                // The MNGR group lists its devices in this exact order: FakeID_153, FakeID_154,
                // then FakeID_27-1.
                TreeNode lGroup = lWindow.Group("MNGR");
                Assert.Equal(new[] { "FakeID_153:MNGR", "FakeID_154:MNGR", "FakeID_27-1:MNGR" },
                             Array.ConvertAll(new TreeNode[3] { lGroup.Nodes[0], lGroup.Nodes[1], lGroup.Nodes[2] }, n => n.Text));
                // The PTCV group is polled because it may appear after the MNGR group is filled.
                MainWindow.Assert(() => lWindow.Group("PTCV") != null && lWindow.Group("PTCV").Nodes.Count == 2, "PTCV group");
                Assert.Equal(new[] { "FakeID_153:PTCV", "FakeID_27-1:PTCV" }, new[] { lWindow.Group("PTCV").Nodes[0].Text, lWindow.Group("PTCV").Nodes[1].Text });

                // A state message from a device that has no agent here is passed over.
                SafeInvokeHelper.Invoke(lWindow.Form, "DeviceStateHandler",
                    new object[] { lWindow.Manager, new DeviceAppMsgObj { DeviceID = "FakeID_999", Key = "101" } });

                // Removing a node only from the view shows that Refresh rebuilds the group from
                // the devices, bringing it back to 3 nodes.
                lGroup.Nodes[1].Remove();
                lWindow.Find<Button>("btnRefresh").PerformClick();
                MainWindow.Assert(() => lWindow.Group("MNGR").Nodes.Count == 3, "refilled group");
            }
        }

        [Fact]
        public void LogsSurviveRestartNewestFirst()
        {
            string lLogFile;
            using (MainWindow lFirst = new MainWindow(false))
            {
                lLogFile = lFirst.LogFile;
                // Written in order, older first, so the newest-first display can be checked after
                // the reload.
                lFirst.Manager.WriteLog(LogType.SYSTEM, "", "", DateTime.Now, "older", LogStatus.SUCCESS, "");
                lFirst.Manager.WriteLog(LogType.Error, "MNGR", "FakeID_153:MNGR", DateTime.Now, "newer", LogStatus.ERROR, "detail");
                lFirst.LogFile = System.IO.Path.GetTempFileName();
            }
            // The second window is opened on the path the first window used.
            using (MainWindow lSecond = new MainWindow(false, lLogFile))
            {
                // Both entries survive the restart.
                Assert.Equal(2, lSecond.Manager.GetLogSize());
                DataGridView lViewer = lSecond.Find<DataGridView>("dgvLogViewer");
                // The message is in the last column, and row 0 holds the most recent entry.
                Assert.Equal("newer", lViewer.Rows[0].Cells[lViewer.Columns.Count - 1].Value);
                Assert.Equal("older", lViewer.Rows[1].Cells[lViewer.Columns.Count - 1].Value);
                // Each row's Tag carries its Log object, which keeps the details text that the
                // grid does not show.
                Assert.Equal("detail", ((Log)lViewer.Rows[0].Tag).Details);
            }
        }
    }
}
