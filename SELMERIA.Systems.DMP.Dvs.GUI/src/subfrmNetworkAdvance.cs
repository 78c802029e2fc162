/*
 * Lets the user view and edit the DNS server list of a device's network adapter by exchanging
 * messages through a DeviceAppAgent. Choosing an adapter in the combo box sends a query, and
 * DnsQueryHandler fills the list box from the device's reply. Adding, editing, removing and
 * reordering entries only change the list box and enable Apply. Apply sends the whole list as one
 * update message, and the device's update reply redraws the list. On Linux the adapter combo is
 * hidden, and the note says the DNS setting then applies to all adapters.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    public partial class subfrmNetworkAdvance : Form
    {
        /// <summary>
        /// Message IDs used both as keys for handler registration, turned into strings, and as
        /// cases in DnsQueryHandler, after the received Key is converted back with Convert.ToInt32.
        /// </summary>
        private const int KEY_DNS_QUERY_REQUEST = (int)EnumDmpMessageID.MSG_NETMGR_DNS_INFO_GET;
        private const int KEY_DNS_QUERY_RESPONSE = (int)EnumDmpMessageID.MSG_NETMGR_DNS_INFO;
        private const int KEY_DNS_UPDATE = (int)EnumDmpMessageID.MSG_NETMGR_DNS_INFO_UPDATE;
        private const int ERROR_BASE_NET = (int)EnumDmpMessageID.MSG_DEVICE_ERROR;
        /// <summary>
        /// When mAdvanceAttributes equals this value, ResetData hides and disables the adapter
        /// combo.
        /// </summary>
        private const int ADA_ATTR_LINUX = 1;

        private DeviceAppAgent mDeviceAgent = null;
        private ArrayList mAdapterList = null;
        private int mAdvanceAttributes = 0;
        /// <summary>
        /// The address-entry dialog is created on the first Add or Edit and reused after that,
        /// being relabelled through ResetData each time.
        /// </summary>
        private subfrmInputIpAddr mFrmIpAddr = null;

        public subfrmNetworkAdvance(DeviceAppAgent aDA, ArrayList aAdapterList, int aAdvanceAttributes)
        {
            // This must run first, because ResetData and Init both touch controls that it creates.
            InitializeComponent();
            // Stored before ResetData, which reads it to decide whether to show the adapter combo.
            mAdvanceAttributes = aAdvanceAttributes;
            ResetData(aDA, aAdapterList);
            // Filling the combo sets SelectedIndex to 0, which raises SelectedIndexChanged and
            // sends a query. Init then sends one more query itself.
            Init();
            // Only the DNS page stays in the tab control.
            this.tabIPConfig.TabPages.Remove(this.tabWins);
            lblNote.Text = "NOTE:\n  1.  For WinCE OS, the DNS setting is specified by network adapter.\n       Please use the combo box below to select proper network adapter.\n  2.  For Linux OS, the DNS setting will be applied for all network adapters,\n       no matter which netwrok adapter is specified.";
            // The same handler is registered for all three keys and tells them apart by switching
            // on the message key.
            mDeviceAgent.RegisterGuiHandler("" + KEY_DNS_QUERY_RESPONSE,
                        this, new RecvDeviceMsgHandler(DnsQueryHandler), false);
            mDeviceAgent.RegisterGuiHandler("" + KEY_DNS_UPDATE,
                        this, new RecvDeviceMsgHandler(DnsQueryHandler), false);
            mDeviceAgent.RegisterGuiHandler("" + ERROR_BASE_NET,
                        this, new RecvDeviceMsgHandler(DnsQueryHandler), false);
        }

        public void ResetData(DeviceAppAgent aDA, ArrayList aAdapterList)
        {
            this.mDeviceAgent = aDA;
            this.mAdapterList = aAdapterList;

            // The adapter selection is only supported in WinCE OS
            if (mAdvanceAttributes == ADA_ATTR_LINUX)
            {
                this.cboAdapter.Enabled = false;
                this.cboAdapter.Visible = false;
            }
            else
            {
                this.cboAdapter.Enabled = true;
                this.cboAdapter.Visible = true;
            }
            // On first construction the combo is still empty at this point, so the call returns
            // without sending anything.
            SendDnsInfoMsg();
        }

        public void Init()
        {
            // Enable or disable Buttons 'Up' 'Down'
            EnableUpDownArrorBtns();
            // Init Nic Card List
            InitAdapterComboBox(mAdapterList);
            SendDnsInfoMsg();
        }
        public void DnsQueryHandler(Object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace trace = new MxTrace())
            {
                try
                {
                    ArrayList dnsList = null;
                    DnsQueryElement elem = null;

                    // A query reply refills the list and turns the edit buttons back on. An update
                    // reply refills the list only. A device error triggers a new query, so the
                    // list shows the device's current state. Any other key throws, and the throw
                    // is caught below.
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        case KEY_DNS_QUERY_RESPONSE:
                            elem = new DnsQueryElement(aRecvMsg);
                            dnsList = elem.GetDnsArrayList();
                            ParseDnsListAndDisplay(dnsList);
                            // ParseDnsListAndDisplay enables Apply, but the list has just come
                            // from the device, so there is nothing to apply until the user changes
                            // it.
                            btnApply.Enabled = false;
                            btnEditDns.Enabled = true;
                            btnRemoveDns.Enabled = true;
                            btnAddDns.Enabled = true;
                            break;
                        case KEY_DNS_UPDATE:
                            elem = new DnsQueryElement(aRecvMsg);
                            dnsList = elem.GetDnsArrayList();
                            ParseDnsListAndDisplay(dnsList);
                            btnApply.Enabled = false;
                            break;
                        case ERROR_BASE_NET:
                            SendDnsInfoMsg();
                            break;
                        default:
                            throw new Exception("Received unexpected message");
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not rethrown, so a bad message leaves the form
                    // open. If parsing fails before the list is cleared, the previous list stays.
                    trace.WriteErrorLine("exception:" + ex.ToString()
                        + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }
        private void SendDnsInfoMsg()
        {
            string adapterName = GetSelectAdapterName();
            // With no adapter selected, nothing is cleared or sent.
            if (adapterName == null || adapterName.Length < 1) return;
            // The list is emptied and the edit buttons are disabled until the reply arrives. Add
            // stays as it was. Up and Down come back only after a later click on the list.
            listbDns.Items.Clear();
            btnApply.Enabled = false;
            btnEditDns.Enabled = false;
            btnRemoveDns.Enabled = false;
            btnUpDns.Enabled = false;
            btnDownDns.Enabled = false;
            mDeviceAgent.SendMsgToDeviceNoWait(
                KEY_DNS_QUERY_REQUEST,
                GetSelectAdapterName());
        }
        private string GetSelectAdapterName()
        {
            // The name is trimmed and wrapped in double quotes, so " eth0 " becomes "eth0" with
            // quotes. The device message expects this quoted form. With none selected it is empty.
            string selectAdapter = "";
            if (cboAdapter.SelectedIndex >= 0)
            {
                selectAdapter = "\"" + ((string)this.cboAdapter.Items[this.cboAdapter.SelectedIndex]).Trim() + "\"";
            }
            return selectAdapter;
        }
        private void InitAdapterComboBox(ArrayList aAdapterList)
        {
            this.cboAdapter.Items.Clear();
            // Each item must be a NetworkAdapterNameElement, or the cast throws. A null list
            // throws before any item is added.
            foreach (NetworkAdapterNameElement item in aAdapterList)
            {
                this.cboAdapter.Items.Add(item.AdapterName);
            }
            // The combo is sorted, so index 0 is the first name in sort order. With no adapters,
            // setting index 0 throws ArgumentOutOfRangeException.
            this.cboAdapter.SelectedIndex = 0;
        }
        private void ParseDnsListAndDisplay(ArrayList aDnsList)
        {
            using (MxTrace trace = new MxTrace())
            {
                this.listbDns.Items.Clear();
                // Each entry is cast to String, and any failure propagates to DnsQueryHandler's
                // catch.
                foreach (String ip in aDnsList)
                {
                    this.listbDns.Items.Add(ip);
                }
                this.btnApply.Enabled = true;
            }
        }

        private void EnableUpDownArrorBtns()
        {
            // Both arrows stay disabled unless there are at least two entries and exactly one is
            // selected. For example, with 3 entries, index 0 enables only Down, index 2 only Up,
            // and index 1 both.
            if (this.listbDns.Items.Count < 2
                || this.listbDns.SelectedItems.Count < 1
                || this.listbDns.SelectedItems.Count > 1)
            {
                btnDownDns.Enabled = false;
                btnUpDns.Enabled = false;
            }
            else
            {
                if (this.listbDns.SelectedIndex == 0)
                {
                    this.btnDownDns.Enabled = true;
                    this.btnUpDns.Enabled = false;
                }
                else
                {
                    if (this.listbDns.SelectedIndex == this.listbDns.Items.Count - 1)
                    {
                        this.btnDownDns.Enabled = false;
                        this.btnUpDns.Enabled = true;
                    }
                    else
                    {
                        this.btnDownDns.Enabled = true;
                        this.btnUpDns.Enabled = true;
                    }
                }
            }
        }
        private void listbDns_Click(object sender, EventArgs e)
        {
            EnableUpDownArrorBtns();
            // On an empty list, Edit and Remove keep whatever state they already had.
            if (this.listbDns.Items.Count < 1) return;
            this.btnEditDns.Enabled = true;
            this.btnRemoveDns.Enabled = true;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            string message = "Are you sure to update the advanced network setting?";
            string caption = "Update Advanced Network";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;

            DialogResult result;
            result = MessageBox.Show(this, message,
                                    caption, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.No) return;
            // The page is identified by its tab caption, not by its object.
            TabPage tp = this.tabIPConfig.SelectedTab;
            if (tp.Text.Equals("DNS"))
            {
                string selectAdapter = GetSelectAdapterName();
                // With no adapter selected, the confirmed update is dropped without sending.
                if (selectAdapter == null || selectAdapter.Length < 1) return;
                string dnsList = "\"";
                foreach (String ip in this.listbDns.Items)
                {
                    dnsList += ip + " ";
                }
                dnsList = dnsList.Trim() + "\"";
                string formatStr = selectAdapter + " " + dnsList;
                // Apply stays enabled here; the device's update reply is what disables it.
                mDeviceAgent.SendMsgToDeviceNoWait(
                    KEY_DNS_UPDATE, formatStr);
            }
            else if (tp.Text.Equals("WINS"))
            {
            }
        }

        private void btnUpDns_Click(object sender, EventArgs e)
        {
            // This returns when nothing is selected (-1) or the first entry is selected, because
            // there is no slot above it.
            if (this.listbDns.SelectedIndex < 1) return;
            this.btnApply.Enabled = true;
            // Swaps the selected entry's text with the one above and then selects the upper slot.
            // [A, B, C] with C selected becomes [A, C, B] with C still selected.
            string tmp = this.listbDns.Items[this.listbDns.SelectedIndex - 1].ToString();
            this.listbDns.Items[this.listbDns.SelectedIndex - 1] = this.listbDns.SelectedItem.ToString();
            this.listbDns.Items[this.listbDns.SelectedIndex] = tmp;
            this.listbDns.SetSelected(this.listbDns.SelectedIndex - 1, true);
            EnableUpDownArrorBtns();
        }

        private void btnDownDns_Click(object sender, EventArgs e)
        {
            // This returns when nothing is selected or the last entry is selected, because there
            // is no slot below it.
            if (this.listbDns.SelectedIndex < 0 || this.listbDns.SelectedIndex >= this.listbDns.Items.Count - 1) return;
            this.btnApply.Enabled = true;
            string tmp = this.listbDns.Items[this.listbDns.SelectedIndex + 1].ToString();
            this.listbDns.Items[this.listbDns.SelectedIndex + 1] = this.listbDns.SelectedItem.ToString();
            this.listbDns.Items[this.listbDns.SelectedIndex] = tmp;
            this.listbDns.SetSelected(this.listbDns.SelectedIndex + 1, true);
            EnableUpDownArrorBtns();
        }

        private void cboAdapter_SelectedIndexChanged(object sender, EventArgs e)
        {
            SendDnsInfoMsg();
        }

        private void btnAddDns_Click(object sender, EventArgs e)
        {
            if (mFrmIpAddr != null)
                mFrmIpAddr.ResetData(Properties.Resources.GUI_FUNC_LABEL_ADD_DNS);
            else
                mFrmIpAddr = new subfrmInputIpAddr(Properties.Resources.GUI_FUNC_LABEL_ADD_DNS);
            mFrmIpAddr.ShowDialog();

            // Cancelling the dialog leaves the list and Apply untouched.
            if (mFrmIpAddr.ResultCancel) return;
            btnApply.Enabled = true;
            // The new address is appended at the end, with no check against entries already
            // listed.
            this.listbDns.Items.Add(mFrmIpAddr.ResultIP);
            EnableUpDownArrorBtns();
        }

        private void btnEditDns_Click(object sender, EventArgs e)
        {
            if (listbDns.SelectedItems.Count < 1) return;
            // The current address is passed in so the dialog opens with it filled in.
            string oldIP = (string)this.listbDns.SelectedItem;
            if (mFrmIpAddr != null)
                mFrmIpAddr.ResetData(Properties.Resources.GUI_FUNC_LABEL_EDIT_DNS, oldIP);
            else
                mFrmIpAddr = new subfrmInputIpAddr(Properties.Resources.GUI_FUNC_LABEL_EDIT_DNS, oldIP);
            mFrmIpAddr.ShowDialog();

            if (mFrmIpAddr.ResultCancel) return;
            btnApply.Enabled = true;
            // The entry is replaced in place, so the server order is kept.
            this.listbDns.Items[this.listbDns.SelectedIndex] = mFrmIpAddr.ResultIP;
            EnableUpDownArrorBtns();
        }

        private void btnRemoveDns_Click(object sender, EventArgs e)
        {
            if (this.listbDns.SelectedItems.Count < 1) return;
            // Removal is by value, so with two equal entries the first of them is removed.
            this.listbDns.Items.Remove(this.listbDns.SelectedItem);
            btnApply.Enabled = true;
            EnableUpDownArrorBtns();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hiding keeps the instance, its registered agent handlers and its list, so the same
            // form can be shown again.
            this.Hide();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
