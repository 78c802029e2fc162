using System;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util.Logging;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void TreeFilledPerApplicationAndDeviceSearchRefills()
        {
            using (MainWindow lWindow = new MainWindow())
            {
                TreeNode lGroup = lWindow.Group("MNGR");
                Assert.Equal(new[] { "FakeID_153:MNGR", "FakeID_154:MNGR", "FakeID_27-1:MNGR" },
                             Array.ConvertAll(new TreeNode[3] { lGroup.Nodes[0], lGroup.Nodes[1], lGroup.Nodes[2] }, n => n.Text));
                MainWindow.Assert(() => lWindow.Group("PTCV") != null && lWindow.Group("PTCV").Nodes.Count == 2, "PTCV group");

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
                lFirst.Manager.WriteLog(LogType.SYSTEM, "", "", DateTime.Now, "older", LogStatus.SUCCESS, "");
                lFirst.Manager.WriteLog(LogType.Error, "MNGR", "FakeID_153:MNGR", DateTime.Now, "newer", LogStatus.ERROR, "detail");
                lFirst.LogFile = System.IO.Path.GetTempFileName();
            }
            using (MainWindow lSecond = new MainWindow(false, lLogFile))
            {
                Assert.Equal(2, lSecond.Manager.GetLogSize());
                DataGridView lViewer = lSecond.Find<DataGridView>("dgvLogViewer");
                Assert.Equal("newer", lViewer.Rows[0].Cells[lViewer.Columns.Count - 1].Value);
                Assert.Equal("older", lViewer.Rows[1].Cells[lViewer.Columns.Count - 1].Value);
                Assert.Equal("detail", ((Log)lViewer.Rows[0].Tag).Details);
            }
        }
    }
}
