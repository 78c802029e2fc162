using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm;

namespace DMP.MPC
{
    /// <summary>
    /// Channel configuration window of one device. The board is loaded from the device's XML file
    /// in the program's folder and Save writes it back; a missing file is an empty configuration.
    /// </summary>
    public partial class FrmMpcMainConfig : Form
    {
        /// <summary>
        /// The drivers FrmConfigDriver offers. The code names one driver DLL, and this fixed list
        /// holds it.
        /// </summary>
        private static readonly string[] mBuiltInDriverDLLs = { "drivers\\modbus.dll" };

        private DeviceAppAgent mDeviceAgent;
        private PtcvXmlConfigrator mXmlConfigrator;
        private MpcBoardCtrl mBoardCtrl;
        private List<PtcvDriver> mBuiltInDriverList = new List<PtcvDriver>();

        public FrmMpcMainConfig(DeviceAppManager aDeviceAppManager, DeviceAppAgent aDeviceAgent)
        {
            InitializeComponent();

            mDeviceAgent = aDeviceAgent;
            this.Text = this.Text + " - " + mDeviceAgent.DeviceInfo.DeviceID;

            foreach (string dll in mBuiltInDriverDLLs)
            {
                PtcvDriver drv = new PtcvDriver();
                drv.DLL = dll;
                mBuiltInDriverList.Add(drv);
            }

            mXmlConfigrator = new PtcvXmlConfigrator(getConfigFilename());
            mBoardCtrl = new MpcBoardCtrl(mXmlConfigrator.MaxPortNumber, mDeviceAgent.DeviceInfo.DeviceID, toolTip);
            mBoardCtrl.Dock = DockStyle.Fill;
            mBoardCtrl.PortClickHandler = new PortCtrlConfigHandler(portConfigHandler);
            mBoardCtrl.ChannelConfigHandler = new ChannelLineConfigHandler(channelConfigHandler);
            mBoardCtrl.DriverConfigHandler = new DriverConfigHandler(driverConfigHandler);
            pnlBoard.Controls.Add(mBoardCtrl);

            showChannels();
        }

        public DeviceAppAgent DeviceAgent
        {
            get { return mDeviceAgent; }
        }

        /// <summary>
        /// For example, device "FakeID_153:PTCV" gives "&lt;startup&gt;\FakeID_153_PTCV.xml".
        /// </summary>
        private string getConfigFilename()
        {
            return Application.StartupPath + "\\" + mDeviceAgent.DeviceInfo.DeviceID.Replace(':', '_') + ".xml";
        }

        /// <summary>
        /// The board shows the channels read from the file; a file that cannot be read is
        /// reported and shows what was read before the error.
        /// </summary>
        private void showChannels()
        {
            string error = "";
            List<PtcvTrunk> channelList = mXmlConfigrator.GetTrunks(ref error);
            if (error.Length > 0)
            {
                MessageBox.Show("Failed to read " + mXmlConfigrator.ConfigFile + ": " + error);
            }
            mBoardCtrl.ResetValuesAndShowGui(mBuiltInDriverList, channelList);
            mBoardCtrl.SetupToolTips(toolTip);
        }

        private bool portConfigHandler(object sender, EventArgs e)
        {
            if (sender is MpcUartCtrl)
            {
                FrmConfigUart dlg = new FrmConfigUart((MpcUartCtrl)sender);
                dlg.ShowDialog(this);
                return dlg.IsOK;
            }
            else if (sender is MpcEthernetCtrl)
            {
                FrmConfigEthernet dlg = new FrmConfigEthernet((MpcEthernetCtrl)sender);
                dlg.ShowDialog(this);
                // The dialog may have changed a server into a client, so the label and image follow.
                if (dlg.IsOK)
                {
                    mBoardCtrl.RedrawEthernetPortCtrl((MpcEthernetCtrl)sender);
                }
                return dlg.IsOK;
            }
            return false;
        }

        private void channelConfigHandler(MpcChannelLineCtrl sender)
        {
            FrmConfigChannel dlg = new FrmConfigChannel(mBoardCtrl.ChannelList, sender);
            dlg.ShowDialog(this);
        }

        private void driverConfigHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl)
        {
            FrmConfigDriver dlg = new FrmConfigDriver(driverCtrl.DriverObject, mBuiltInDriverList, driverCtrl);
            dlg.ShowDialog(this);
        }

        private bool isValidPort(object port)
        {
            if (port is PtcvUart)
                return ((PtcvUart)port).HasValidAttributes();
            if (port is PtcvTcpServer)
                return ((PtcvTcpServer)port).HasValidAttributes();
            if (port is PtcvTcpClient)
                return ((PtcvTcpClient)port).HasValidAttributes();
            return false;
        }

        /// <summary>
        /// Nothing is written while a port of any channel has invalid settings. After writing, the
        /// board is read back from the file with a new configrator, so it shows what was saved.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            using (MxTrace oTrace = new MxTrace())
            {
                foreach (PtcvTrunk channel in mBoardCtrl.ChannelList)
                {
                    if (!isValidPort(channel.PortA) || !isValidPort(channel.PortB))
                    {
                        MessageBox.Show("The port settings of channel " + channel.Name + " are invalid.");
                        return;
                    }
                }
                try
                {
                    mXmlConfigrator.WriteTrunks(mBoardCtrl.ChannelList);
                }
                catch (Exception ex)
                {
                    oTrace.WriteErrorLine("exception:" + ex.ToString());
                    MessageBox.Show("Failed to save " + mXmlConfigrator.ConfigFile + ": " + ex.Message);
                    return;
                }
                mXmlConfigrator = new PtcvXmlConfigrator(getConfigFilename());
                showChannels();
            }
        }
    }
}
