using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DMP.MPC;
using Xunit;

namespace SELMERIA.Systems.DMP.Tests
{
    /// <summary>
    /// The PTCV plug-in: its channel window opened from the main window's device tree, and the
    /// port rules that Save checks.
    /// </summary>
    public class PtcvTests
    {
        static readonly BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        static FrmMpcMainConfig Open(MainWindow aMain, TreeNode aNode)
        {
            foreach (Form lOld in Application.OpenForms)
                if (lOld is FrmMpcMainConfig) { lOld.Close(); break; }
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", NonPublic).Invoke(aMain.Tree,
                new object[] { new TreeNodeMouseClickEventArgs(aNode, MouseButtons.Left, 2, 0, 0) });
            FrmMpcMainConfig lFrm = null;
            MainWindow.Assert(() => (lFrm = Find<FrmMpcMainConfig>(Application.OpenForms)) != null, "PTCV window");
            return lFrm;
        }

        static T Find<T>(System.Collections.IEnumerable aItems) where T : class
        {
            foreach (object lItem in aItems)
            {
                if (lItem is T) return (T)lItem;
                T lFound = (lItem is Control) ? Find<T>(((Control)lItem).Controls) : null;
                if (lFound != null) return lFound;
            }
            return null;
        }

        [Fact]
        public void WindowSavesAndReloadsChannelWithDriver()
        {
            string lFile = Path.Combine(Application.StartupPath, "FakeID_153_PTCV.xml");
            File.Delete(lFile);
            using (MainWindow lMain = new MainWindow())
            {
                MainWindow.Assert(() => lMain.Group("PTCV") != null && lMain.Group("PTCV").Nodes.Count == 2, "PTCV group");
                TreeNode lNode = lMain.Group("PTCV").Nodes[0];
                Assert.Equal("FakeID_153:PTCV", lNode.Text);
                MpcBoardCtrl lBoard = Find<MpcBoardCtrl>(Open(lMain, lNode).Controls);
                Assert.Empty(lBoard.ChannelList);

                // serial P1 then the first TCP server: a channel
                MethodInfo lClick = typeof(Control).GetMethod("OnClick", NonPublic);
                lClick.Invoke(Find<MpcUartCtrl>(lBoard.Controls), new object[] { EventArgs.Empty });
                lClick.Invoke(Find<MpcEthernetCtrl>(lBoard.Controls), new object[] { EventArgs.Empty });
                Assert.Single(lBoard.ChannelList);

                // Add Driver, answered in its dialog
                Timer lTimer = new Timer { Interval = 100 };
                lTimer.Tick += delegate
                {
                    Form lDlg = Find<FrmConfigDriver>(Application.OpenForms);
                    if (lDlg == null) return;
                    lTimer.Stop();
                    MainWindow.Get<ComboBox>(lDlg, "cboDriverPath").SelectedIndex = 0;
                    MainWindow.Get<Control>(lDlg, "txtDriverPrefix").Text = "MB";
                    MainWindow.Get<Button>(lDlg, "btnOK").PerformClick();
                };
                lTimer.Start();
                MpcChannelLineCtrl lLine = null;
                foreach (Control lCtrl in lBoard.Controls)
                    if (lCtrl is MpcChannelLineCtrl && lCtrl.Visible) lLine = (MpcChannelLineCtrl)lCtrl;
                lLine.ContextMenuStrip.Items["tsmiAddDriver"].PerformClick();

                MainWindow.Get<Button>(lBoard.TopLevelControl, "btnSave").PerformClick();
                Assert.True(File.Exists(lFile));

                lBoard = Find<MpcBoardCtrl>(Open(lMain, lNode).Controls);
                PtcvTrunk lChannel = Assert.Single(lBoard.ChannelList);
                Assert.Equal("P1_S6001", lChannel.Name);
                Assert.Equal("1", ((PtcvUart)lChannel.PortA).Port);
                Assert.Equal("6001", ((PtcvTcpServer)lChannel.PortB).Port);
                PtcvDriver lDriver = Assert.Single(lChannel.Drivers);
                Assert.Equal("drivers\\modbus.dll", lDriver.DLL);
                Assert.Equal("MB", lDriver.Prefix);
                ((Form)lBoard.TopLevelControl).Close();
            }
            File.Delete(lFile);
            File.Delete(lFile + ".bak");
        }

        [Fact]
        public void RightClickOnPortOpensItsProperties()
        {
            using (MainWindow lMain = new MainWindow())
            {
                MainWindow.Assert(() => lMain.Group("PTCV") != null && lMain.Group("PTCV").Nodes.Count == 2, "PTCV group");
                MpcUartCtrl lUart = Find<MpcUartCtrl>(Open(lMain, lMain.Group("PTCV").Nodes[0]).Controls);
                MainWindow.Assert(() => lUart.Visible, "port shown");
                // right button down and up as the window system sends them: the up also raises Click
                MethodInfo lWndProc = typeof(Control).GetMethod("WndProc", NonPublic);
                foreach (int lMsg in new int[] { 0x204, 0x205 })
                    lWndProc.Invoke(lUart, new object[] { Message.Create(lUart.Handle, lMsg, IntPtr.Zero, (IntPtr)0x50005) });
                MainWindow.Assert(() => lUart.ContextMenuStrip.Visible, "port menu");
                Form lDlg = null;
                Timer lTimer = new Timer { Interval = 100 };
                lTimer.Tick += delegate { if ((lDlg = Find<FrmConfigUart>(Application.OpenForms)) != null) { lTimer.Stop(); lDlg.Close(); } };
                lTimer.Start();
                lUart.ContextMenuStrip.Items["tsmiPortProperties"].PerformClick();
                Assert.NotNull(lDlg);
                ((Form)lUart.TopLevelControl).Close();
            }
        }

        [Fact]
        public void PortValidationRules()
        {
            PtcvUart lUart = new PtcvUart();
            Assert.False(lUart.HasValidAttributes());    // port "0": none chosen
            lUart.Port = "1";
            Assert.True(lUart.HasValidAttributes());     // the defaults
            lUart.Parity = "NONE";
            Assert.False(lUart.HasValidAttributes());
            lUart.ResetToDefault();
            lUart.BaudRate = "921601";
            Assert.False(lUart.HasValidAttributes());

            PtcvTcpServer lServer = new PtcvTcpServer();
            Assert.True(lServer.HasValidAttributes());
            lServer.Broadcast = "yes";
            Assert.False(lServer.HasValidAttributes());
            lServer = new PtcvTcpServer();
            lServer.SetAcceptedIpsByString("127.0.0.1 no.such.ip");
            Assert.False(lServer.HasValidAttributes());

            PtcvTcpClient lClient = new PtcvTcpClient();
            Assert.True(lClient.HasValidAttributes());   // the defaults, reconnect period included
            lClient.Port = "127.0.0.1:65536";
            Assert.False(lClient.HasValidAttributes());

            // The dialogs: a reopened server keeps its accepted IPs, stores an added one trimmed and
            // takes the model's ports; a one-character timer interval is checked.
            using (MainWindow.Dialogs lBoxes = new MainWindow.Dialogs())
            {
                lServer = new PtcvTcpServer();
                lServer.SetAcceptedIpsByString("192.168.1.10 10.0.0.30");
                FrmConfigEthernet lEthernet = new FrmConfigEthernet(new MpcEthernetCtrl(new string[4], new string[4], new ToolTip()) { EthernetObject = lServer });
                lEthernet.Show();
                MainWindow.Get<Control>(lEthernet, "txtPortNumber").Text = "40000";
                MainWindow.Get<Control>(lEthernet, "rchAcceptIP").Text += "\n 10.0.0.3 ";
                MainWindow.Get<Button>(lEthernet, "btnOK").PerformClick();
                Assert.True(lEthernet.IsOK);
                Assert.Equal("40000", lServer.Port);
                Assert.Equal(new[] { "192.168.1.10", "10.0.0.30", "10.0.0.3" }, lServer.AcceptedIPs);

                PtcvDriver lDriver = new PtcvDriver { DLL = "drivers\\modbus.dll", Prefix = "MB" };
                FrmConfigDriver lDriverDialog = new FrmConfigDriver(lDriver, new System.Collections.Generic.List<PtcvDriver> { lDriver }, null);
                lDriverDialog.Show();
                MainWindow.Get<Control>(lDriverDialog, "txtTimerIntervalA2B").Text = "x";
                MainWindow.Get<Button>(lDriverDialog, "btnOK").PerformClick();
                Assert.Equal(1, lBoxes.MessageBoxes);
                Assert.Equal("", lDriver.TimerIntervalA2B);
                lDriverDialog.Close();
            }
        }

        [Fact]
        public void GroupAndDeviceSelectionFillTheGrid()
        {
            using (MainWindow lMain = new MainWindow())
            {
                MainWindow.Assert(() => lMain.Group("PTCV") != null && lMain.Group("PTCV").Nodes.Count == 2, "PTCV group");
                DataGridView lGrid = lMain.Find<DataGridView>("dgvDevices");
                lMain.Tree.SelectedNode = lMain.Group("MNGR");
                Assert.Equal(3, lGrid.Rows.Count);
                lMain.Tree.SelectedNode = lMain.Group("PTCV");
                Assert.Equal(new[] { "FakeID_153:PTCV", "FakeID_27-1:PTCV" }, new[] { lGrid.Rows[0].Cells[0].Value, lGrid.Rows[1].Cells[0].Value });
                Assert.Equal(2, lGrid.Rows.Count);
                lMain.Tree.SelectedNode = lMain.Group("PTCV").Nodes[1];
                Assert.Equal(2, lGrid.Rows.Count);
                Assert.True(Assert.Single(lGrid.SelectedRows.Cast<DataGridViewRow>()).Index == 1);
            }
        }
    }
}
