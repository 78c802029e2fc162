/*
 * Lets the user rename a channel and choose which of its two ports becomes Port A, editing the
 * channel object held by the given channel control. The constructor fills the controls from that
 * object. The two radio buttons show Port A and Port B, and the Port B label always shows
 * whichever one is not checked. OK checks the name first, then writes it back, swaps the ports if
 * the second radio is checked, and refreshes the control. Cancel closes without touching the
 * object.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DMP.MPC
{
    public partial class FrmConfigChannel : Form
    {
        private List<PtcvTrunk> mChannelList;
        private MpcChannelLineCtrl mChannelCtrl;

        /// <summary>
        /// The channel list is used only to check for duplicate names.
        /// </summary>
        public FrmConfigChannel(List<PtcvTrunk> channelList, MpcChannelLineCtrl channelCtrl)
        {
            InitializeComponent();

            mChannelList = channelList;
            mChannelCtrl = channelCtrl;

            fillDataToGui(channelCtrl.ChannelObject);
        }

        /// <summary>
        /// Builds the text shown for a port from its runtime type. Null or any other type gives
        /// "&lt;empty&gt;", because `is` is false for null.
        /// </summary>
        private string getPortAbstract(Object portObj)
        {
            if (portObj is PtcvUart)
            {
                return "Serial Port  (P" + ((PtcvUart)portObj).Port + ")";
            }
            else if (portObj is PtcvTcpClient)
            {
                return "TCP Client  (" + ((PtcvTcpClient)portObj).Port + ")";
            }       
            else if (portObj is PtcvTcpServer)
            {
                return "TCP Server  (port:" + ((PtcvTcpServer)portObj).Port + ")";
            }
            else
            {
                return "<empty>";
            }
        }

        private void fillDataToGui(PtcvTrunk channelObject)
        {
            txtChannelName.Text = channelObject.Name;

            rdbPortA1.Text = getPortAbstract(channelObject.PortA);
            rdbPortA2.Text = getPortAbstract(channelObject.PortB);
            // Checking the first radio means "keep the current order", so an immediate OK leaves
            // the ports unswapped.
            rdbPortA1.Checked = true;
            lblPortB.Text = rdbPortA2.Text;
        }

        private bool checkInputAndShowWarning()
        {
            string newName = txtChannelName.Text.Trim();

            if (newName.Length < 1)
            {
                MessageBox.Show("Please input channel name.");
                return false;
            }

            // An unchanged name skips the duplicate scan. If the list holds this same channel, the
            // scan would otherwise match its own name and reject it.
            if (newName == mChannelCtrl.ChannelObject.Name)
            {
                // not change
                return true;
            }

            foreach (PtcvTrunk channel in mChannelList)
            {
                // The match is exact and case-sensitive. "Main" and "main" count as different
                // names.
                if (channel.Name == newName)
                {
                    MessageBox.Show("The channel name has been used. Please use another one.");
                    return false;
                }
            }

            return true;
        }

        private void copyGuiToData(PtcvTrunk channelObject)
        {
            channelObject.Name = txtChannelName.Text.Trim();

            // The swap runs only when the second radio is checked. Opening the dialog again shows
            // the new order, with the first radio checked once more.
            if (rdbPortA2.Checked == true)
            {
                Object swap;

                swap = channelObject.PortA;
                channelObject.PortA = channelObject.PortB;
                channelObject.PortB = swap;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (checkInputAndShowWarning() == false)
            {
                return;
            }
            
            copyGuiToData(mChannelCtrl.ChannelObject);

            // Runs after the data has been written, so the control redraws from the updated
            // object.
            mChannelCtrl.RefreshPortA();
            mChannelCtrl.RefreshTipString();
            
            Close();
        }

        /// <summary>
        /// Each radio sets the label to the other radio's text, so Port B always shows the port
        /// that was not picked.
        /// </summary>
        private void rdbPortA1_Click(object sender, EventArgs e)
        {
            lblPortB.Text = rdbPortA2.Text;
        }

        private void rdbPortA2_Click(object sender, EventArgs e)
        {
            lblPortB.Text = rdbPortA1.Text;
        }
    }
}
