/*
 * Tests for the PTCV plug-in. Some open its channel configuration window from the main window's
 * device tree; others build its port, driver and board controls directly. Protected Control
 * members (OnClick, OnMouseDown, WndProc, OnNodeMouseDoubleClick) are called through reflection to
 * simulate user input. WinForms timers answer modal dialogs from inside their message loops, which
 * lets PerformClick return. The model classes' validation rules are also checked without any
 * window.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// Selects Control's protected instance methods, which cannot be called directly from a
        /// test.
        /// </summary>
        static readonly BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Closes any config window left open, raises a double-click on the tree node, then polls
        /// until a new config window appears and returns it.
        /// </summary>
        static FrmMpcMainConfig Open(MainWindow aMain, TreeNode aNode)
        {
            foreach (Form lOld in Application.OpenForms)
                if (lOld is FrmMpcMainConfig) { lOld.Close(); break; }
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", NonPublic).Invoke(aMain.Tree,
                new object[] { new TreeNodeMouseClickEventArgs(aNode, MouseButtons.Left, 2, 0, 0) });
            FrmMpcMainConfig lFrm = null;
            // The assignment inside the lambda keeps the found form for the return below.
            MainWindow.Assert(() => (lFrm = Find<FrmMpcMainConfig>(Application.OpenForms)) != null, "PTCV window");
            return lFrm;
        }

        /// <summary>
        /// Depth-first search through nested Controls collections that returns the first item of
        /// type T, or null when there is none. Items that are neither T nor a Control are skipped.
        /// </summary>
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
            // The saved channel file sits next to the executable. It is deleted before the test so
            // the board starts with no channels, and deleted with its .bak copy afterwards.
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
                // Clicking serial port P1 and then the first TCP server joins them into one
                // channel, reloaded below under the name P1_S6001.
                lClick.Invoke(Find<MpcUartCtrl>(lBoard.Controls), new object[] { EventArgs.Empty });
                lClick.Invoke(Find<MpcEthernetCtrl>(lBoard.Controls), new object[] { EventArgs.Empty });
                Assert.Single(lBoard.ChannelList);

                // Add Driver, answered in its dialog
                Timer lTimer = new Timer { Interval = 100 };
                // Add Driver opens a modal dialog, so this timer fills it in and clicks OK. It
                // picks path index 0, which the reload shows is drivers\modbus.dll.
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
                // Line controls may exist hidden, so only a visible one is taken. With several
                // visible lines, the last one in the collection wins.
                foreach (Control lCtrl in lBoard.Controls)
                    if (lCtrl is MpcChannelLineCtrl && lCtrl.Visible) lLine = (MpcChannelLineCtrl)lCtrl;
                lLine.ContextMenuStrip.Items["tsmiAddDriver"].PerformClick();

                // Save sits on the board's top-level form, not on the board itself.
                MainWindow.Get<Button>(lBoard.TopLevelControl, "btnSave").PerformClick();
                Assert.True(File.Exists(lFile));

                // Reopening reads the channel back from the saved file.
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
            // Both the save and its .bak backup are removed, so later runs start with no channels.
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
                // Right button down and then up, sent straight to the port control's WndProc.
                foreach (int lMsg in new int[] { 0x204, 0x205 })
                    lWndProc.Invoke(lUart, new object[] { Message.Create(lUart.Handle, lMsg, IntPtr.Zero, (IntPtr)0x50005) });
                MainWindow.Assert(() => lUart.ContextMenuStrip.Visible, "port menu");
                Form lDlg = null;
                Timer lTimer = new Timer { Interval = 100 };
                // If the properties dialog is modal, PerformClick blocks until this timer closes
                // it; lDlg keeps the dialog that was found.
                lTimer.Tick += delegate { if ((lDlg = Find<FrmConfigUart>(Application.OpenForms)) != null) { lTimer.Stop(); lDlg.Close(); } };
                lTimer.Start();
                lUart.ContextMenuStrip.Items["tsmiPortProperties"].PerformClick();
                // Not null means the properties dialog had appeared by the time PerformClick
                // returned.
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
            // Parity "NONE" is rejected even though the other values are defaults.
            lUart.Parity = "NONE";
            Assert.False(lUart.HasValidAttributes());
            lUart.ResetToDefault();
            // ResetToDefault undoes the parity change, so the baud rate 921601 alone fails the
            // check.
            lUart.BaudRate = "921601";
            Assert.False(lUart.HasValidAttributes());

            PtcvTcpServer lServer = new PtcvTcpServer();
            Assert.True(lServer.HasValidAttributes());
            // Broadcast "yes" is not an accepted value.
            lServer.Broadcast = "yes";
            Assert.False(lServer.HasValidAttributes());
            lServer = new PtcvTcpServer();
            // A single unparsable entry invalidates the whole accepted-IP list.
            lServer.SetAcceptedIpsByString("127.0.0.1 no.such.ip");
            Assert.False(lServer.HasValidAttributes());

            PtcvTcpClient lClient = new PtcvTcpClient();
            Assert.True(lClient.HasValidAttributes());   // the defaults, reconnect period included
            // 65536 is one above the largest TCP port number, 65535.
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
                // The added line carries leading and trailing spaces, which must be trimmed when
                // stored.
                MainWindow.Get<Control>(lEthernet, "rchAcceptIP").Text += "\n 10.0.0.3 ";
                MainWindow.Get<Button>(lEthernet, "btnOK").PerformClick();
                Assert.True(lEthernet.IsOK);
                Assert.Equal("40000", lServer.Port);
                // Existing entries keep their order, and the new entry is appended after them.
                Assert.Equal(new[] { "192.168.1.10", "10.0.0.30", "10.0.0.3" }, lServer.AcceptedIPs);

                PtcvDriver lDriver = new PtcvDriver { DLL = "drivers\\modbus.dll", Prefix = "MB" };
                FrmConfigDriver lDriverDialog = new FrmConfigDriver(lDriver, new System.Collections.Generic.List<PtcvDriver> { lDriver }, null);
                lDriverDialog.Show();
                // "x" is a one-character interval that must be refused with a message box, leaving
                // the driver's field empty.
                MainWindow.Get<Control>(lDriverDialog, "txtTimerIntervalA2B").Text = "x";
                MainWindow.Get<Button>(lDriverDialog, "btnOK").PerformClick();
                Assert.Equal(1, lBoxes.MessageBoxes);
                Assert.Equal("", lDriver.TimerIntervalA2B);
                // A2B is cleared first, so only the B2A value can cause the second message box.
                MainWindow.Get<Control>(lDriverDialog, "txtTimerIntervalA2B").Text = "";
                MainWindow.Get<Control>(lDriverDialog, "txtTimerIntervalB2A").Text = "x";
                MainWindow.Get<Button>(lDriverDialog, "btnOK").PerformClick();
                Assert.Equal(2, lBoxes.MessageBoxes);
                Assert.Equal("", lDriver.TimerIntervalB2A);
                lDriverDialog.Close();
            }
        }

        [Fact]
        public void BoardReusesLinesAndPlacesDrivers()
        {
            // One built-in driver, so path index 0 in the driver dialog is always
            // drivers\modbus.dll.
            List<PtcvDriver> lBuiltIn = new List<PtcvDriver> { new PtcvDriver { DLL = "drivers\\modbus.dll" } };
            ToolTip lTip = new ToolTip();
            using (Timer lTimer = new Timer { Interval = 50 })
            using (MainWindow.Dialogs lBoxes = new MainWindow.Dialogs())
            using (Form lForm = new Form { ClientSize = new System.Drawing.Size(600, 500) })
            {
                // answers the confirmation with OK and the driver dialog with a driver "NEW"
                lTimer.Tick += delegate
                {
                    // The confirmation raised by deleting a channel and the driver dialog both
                    // have a btnOK. A driver dialog is also filled in before its OK is clicked.
                    Form lDlg = Find<FrmConfirm>(Application.OpenForms) ?? (Form)Find<FrmConfigDriver>(Application.OpenForms);
                    if (lDlg is FrmConfigDriver)
                    {
                        MainWindow.Get<ComboBox>(lDlg, "cboDriverPath").SelectedIndex = 0;
                        MainWindow.Get<Control>(lDlg, "txtDriverPrefix").Text = "NEW";
                    }
                    if (lDlg != null)
                        MainWindow.Get<Button>(lDlg, "btnOK").PerformClick();
                };
                lTimer.Start();
                // One port: two line ctrls, for a serial loop and an ethernet loop.
                MpcBoardCtrl lBoard = new MpcBoardCtrl(1, "X", lTip) { Dock = DockStyle.Fill };
                lForm.Controls.Add(lBoard);
                lForm.Show();
                lBoard.ResetValuesAndShowGui(lBuiltIn, new List<PtcvTrunk>());
                MethodInfo lClick = typeof(Control).GetMethod("OnClick", NonPublic);
                // Clicking the same port twice makes a channel from that port back to itself.
                Action<Control> lLoop = c => { lClick.Invoke(c, new object[] { EventArgs.Empty }); lClick.Invoke(c, new object[] { EventArgs.Empty }); };
                // Single throws unless exactly one line control is bound to the channel.
                Func<PtcvTrunk, MpcChannelLineCtrl> lLineOf = t => lBoard.Controls.OfType<MpcChannelLineCtrl>().Single(l => l.ChannelObject == t);
                lLoop(Find<MpcUartCtrl>(lBoard.Controls));
                lLoop(Find<MpcEthernetCtrl>(lBoard.Controls));
                // Deletes the serial loop made first; the timer confirms the deletion, leaving
                // only the ethernet loop.
                lLineOf(lBoard.ChannelList[0]).ContextMenuStrip.Items["tsmiDeleteChannel"].PerformClick();
                Assert.Single(lBoard.ChannelList);
                // the deleted channel's line draws the next one
                lLoop(Find<MpcUartCtrl>(lBoard.Controls));
                // The ethernet loop stays at index 0, so the re-created serial loop is at index 1.
                PtcvTrunk lUartLoop = lBoard.ChannelList[1];
                Assert.True(lLineOf(lUartLoop).Visible);

                // a second port row added later, and four drivers on the serial loop: two on its
                // top row, which runs right to left from driver 0
                for (int i = 0; i < 4; i++)
                    lUartLoop.Drivers.Add(new PtcvDriver { DLL = "drivers\\modbus.dll", Prefix = "D" + i });
                // Raising the port count and redrawing with the existing channels shows a second
                // serial port and keeps the channels.
                lBoard.DevicePortCount = 2;
                lBoard.ResetValuesAndShowGui(lBuiltIn, lBoard.ChannelList);
                Assert.Equal(2, lBoard.Controls.OfType<MpcUartCtrl>().Count(c => c.Visible));
                MpcChannelLineCtrl lLine = lLineOf(lUartLoop);
                MethodInfo lMouseDown = typeof(Control).GetMethod("OnMouseDown", NonPublic);
                // Driver 0 is the rightmost on the top row, so a right press just past its right
                // edge is expected to insert the new driver in front of it, at index 0.
                lMouseDown.Invoke(lLine, new object[] { new MouseEventArgs(MouseButtons.Right, 1, lLine.DriverCtrlList[0].Right + 1, 1, 0) });
                lLine.ContextMenuStrip.Items["tsmiAddDriver"].PerformClick();
                Assert.Equal("NEW", lUartLoop.Drivers[0].Prefix);

                // a channel between ports in different rows and columns, the left one lower
                MpcEthernetCtrl lEth = new MpcEthernetCtrl(new string[4], new string[4], lTip) { Bounds = new System.Drawing.Rectangle(10, 200, 60, 40), EthernetObject = new PtcvTcpServer() };
                MpcUartCtrl lUart = new MpcUartCtrl(new string[4], lTip) { Bounds = new System.Drawing.Rectangle(300, 100, 60, 40), UartObject = new PtcvUart() };
                PtcvTrunk lZ = new PtcvTrunk { PortA = lEth.EthernetObject, PortB = lUart.UartObject };
                lZ.Drivers.Add(new PtcvDriver { DLL = "drivers\\modbus.dll", Prefix = "Z" });
                MpcChannelLineCtrl lZLine = new MpcChannelLineCtrl(lBuiltIn, lTip);
                lForm.Controls.Add(lZLine);
                // The channel is drawn into a 300-pixel-wide panel between the two ports.
                lZLine.RedrawByNewData(lBuiltIn, new Panel { Width = 300 }, lZ, lEth, lUart);
                // Every segment of the line must lie within the line control's own client area.
                foreach (string lName in new[] { "lblHorizontalLine1", "lblHorizontalLine2", "lblVerticalLine" })
                    Assert.True(lZLine.ClientRectangle.Contains(MainWindow.Get<Control>(lZLine, lName).Bounds), lName);
                MpcDriverCtrl lZDriver = Assert.Single(lZLine.DriverCtrlList);
                Assert.True(lZDriver.Visible && lZLine.ClientRectangle.Contains(lZDriver.Bounds));
                // A right press at the line's top-left corner places the next driver before the
                // existing Z driver.
                lMouseDown.Invoke(lZLine, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0) });
                lZLine.ContextMenuStrip.Items["tsmiAddDriver"].PerformClick();
                Assert.Equal(new[] { "NEW", "Z" }, lZ.Drivers.Select(d => d.Prefix));
                // No message box was raised at any point in the test.
                Assert.Equal(0, lBoxes.MessageBoxes);
            }
        }

        [Fact]
        public void GroupAndDeviceSelectionFillTheGrid()
        {
            using (MainWindow lMain = new MainWindow())
            {
                MainWindow.Assert(() => lMain.Group("PTCV") != null && lMain.Group("PTCV").Nodes.Count == 2, "PTCV group");
                DataGridView lGrid = lMain.Find<DataGridView>("dgvDevices");
                // Selecting a group fills the grid with one row per device in that group: 3 for
                // MNGR.
                lMain.Tree.SelectedNode = lMain.Group("MNGR");
                Assert.Equal(3, lGrid.Rows.Count);
                lMain.Tree.SelectedNode = lMain.Group("PTCV");
                Assert.Equal(new[] { "FakeID_153:PTCV", "FakeID_27-1:PTCV" }, new[] { lGrid.Rows[0].Cells[0].Value, lGrid.Rows[1].Cells[0].Value });
                Assert.Equal(2, lGrid.Rows.Count);
                // Selecting a device keeps its group's rows in the grid and selects that device's
                // row, index 1 here.
                lMain.Tree.SelectedNode = lMain.Group("PTCV").Nodes[1];
                Assert.Equal(2, lGrid.Rows.Count);
                Assert.True(Assert.Single(lGrid.SelectedRows.Cast<DataGridViewRow>()).Index == 1);
            }
        }
    }
}
