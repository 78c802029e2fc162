/*
 * Shows and edits the network settings of each adapter on a remote device by exchanging
 * NetworkMsgKey messages through a DeviceAppAgent. Reload sends an adapter-name query. Each name
 * reply is added to mAdapterList, and the end-of-list reply sorts that list and sends one info
 * query per adapter. Each info reply builds or refreshes one tab page by copying the designer's
 * template controls, and keeps the reply in the page's Tag for later handlers. Apply and restart
 * send a command and set mInNetworkStarting, so the next info reply starts a fresh query instead
 * of being drawn. RegisterHandlers must run before any reply can reach NetworkQueryHandler.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;


namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Setting up the network configuration of Device Server. The frame will ask the 
    /// device information from remote DeviceServer side and will list the network 
    /// adapter for user to configure. Moreover, user can use the "advance" function to
    /// see the more information about Device Server.
    /// </summary>
    public partial class FrmNetwork : NonCloseForm, InterfaceDvsFuncForm
    {
        /// <summary>
        /// Privated and protected members.
        /// </summary>
        private DeviceAppAgent mDeviceAgent = null;
        /// <summary>
        /// Holds the NetworkAdapterNameElement objects from the name replies of the current query.
        /// It is cleared before each query and while waiting for a restart, and it is handed to the
        /// advanced dialog.
        /// </summary>
        private ArrayList mAdapterList = null;
        /// <summary>
        /// True from waitNetworkRestart until the next adapter-info reply. That reply is then not
        /// rendered; it triggers a full reload.
        /// </summary>
        private bool mInNetworkStarting = false;
        /// <summary>
        /// Created on the first Advanced click and reused on every later click.
        /// </summary>
        private subfrmNetworkAdvance mFrmAdvance = null;
        /// <summary>
        /// Integer parsed from the text of the end-of-list reply. It is passed to the advanced
        /// dialog only when that dialog is first created.
        /// </summary>
        private int mAdvanceAttributes = 0;
        /// <summary>
        /// Tab index saved before Apply or Refresh and reselected as each rebuilt page arrives, so
        /// the user stays on the same adapter across a reload.
        /// </summary>
        private int mCurrentSelectedIndex = 0;

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="aDA"> parameters to
        /// </param>
        public FrmNetwork(DeviceAppAgent aDA)
        {
            // The controls built here act as templates that ParseAdapterInfoAndDisplay copies for
            // every adapter page.
            InitializeComponent();

            mDeviceAgent = aDA;
            mAdapterList = new ArrayList();
            mFrmAdvance = null;

            this.lblStatus.Visible = false;
            // The tab control stays hidden and Refresh and Advanced stay disabled until the first
            // adapter-info reply calls setupButtons(true).
            setupButtons(false);
        }

        /// <summary>
        /// Register the function handler "NetworkQueryHandler" to the function classes to
        /// handle the data returned by network managing messages.
        /// </summary>
        public void RegisterHandlers()
        {
            // Each key is registered as the decimal string of its enum value, which matches the
            // key text that NetworkQueryHandler turns back into a number with Convert.ToInt32. All
            // four keys go to the same handler.
            mDeviceAgent.RegisterGuiHandler(""+(int)NetworkMsgKey.RET_ADAPTER_NAME,
                this, new RecvDeviceMsgHandler(NetworkQueryHandler), false);
            mDeviceAgent.RegisterGuiHandler("" + (int)NetworkMsgKey.QUERY_ADAPTER_END,
                this, new RecvDeviceMsgHandler(NetworkQueryHandler), false);
            mDeviceAgent.RegisterGuiHandler("" + (int)NetworkMsgKey.RET_ADAPTER_INFO,
                this, new RecvDeviceMsgHandler(NetworkQueryHandler), false);

            mDeviceAgent.RegisterGuiHandler("" + (int)NetworkMsgKey.WARN_NET_RESTART,
                this, new RecvDeviceMsgHandler(NetworkQueryHandler), false);
        }

        /// <summary>
        /// Overload the inherited "Reload" function to re-query the Device Server to update 
        /// the network setting as inquiring from user's operating.
        /// </summary>
        public override void Reload()
        {
            // Only starts the exchange; the pages are rebuilt later, as replies arrive in
            // NetworkQueryHandler.
            SendQueryAdapterNameMsg();
        }

        /// <summary>
        /// Entry function to handling the data return from Device Server handling with network 
        /// managing message
        /// </summary>
        /// <param name="aSender"></param>
        /// <param name="aRecvMsg"></param>
        public void NetworkQueryHandler(System.Object aSender, DeviceAppMsgObj aRecvMsg)
        {
            // Every exception inside is caught below and only written to the trace. This covers
            // unknown keys and non-numeric key or content text, so a bad message leaves the form
            // as it was.
            using (MxTrace stk = new MxTrace())
            {
                try
                {
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        // Name replies only accumulate; nothing is drawn until the end-of-list
                        // reply arrives.
                        case (int)NetworkMsgKey.RET_ADAPTER_NAME:
                            {
                                NetworkAdapterNameElement net = new NetworkAdapterNameElement(aRecvMsg);
                                mAdapterList.Add(net);
                                break;
                            }
                        // The end reply carries the advance attribute bits as its trimmed text.
                        // Non-numeric text throws before the list is sorted or any info query is
                        // sent.
                        case (int)NetworkMsgKey.QUERY_ADAPTER_END:
                            {
                                //Getting the advance attributes expressed
                                //in bit-wise.
                                mAdvanceAttributes = Convert.ToInt32(aRecvMsg.Content.Trim());

                                // ArrayList.Sort orders the elements through their own comparison,
                                // and the info queries are then sent in that order.
                                mAdapterList.Sort();
                                //When this type received, it tell the clients that all the 
                                //message accepted, thus, it can render the adapter informations.

                                ParseAdapterListAndDisplay(mAdapterList);
                                btnClose.Enabled = true;
                                break;
                            }
                        case (int)NetworkMsgKey.RET_ADAPTER_INFO:
                            {
                                // After a restart the first info reply is not drawn. It clears the
                                // waiting state, re-enables Refresh and Advanced, and reloads, so
                                // the pages come from a fresh name query.
                                if (mInNetworkStarting == true)
                                {
                                    mInNetworkStarting = false;
                                    btnRefresh.Enabled = true;
                                    btnAdvance.Enabled = true;
                                    Reload();
                                }
                                else
                                {
                                    // Shows the tab control and enables Refresh and Advanced as
                                    // soon as any adapter page is built.
                                    setupButtons(true);
                                    NetworkAdapterInfoElement net = new NetworkAdapterInfoElement(aRecvMsg);
                                    ParseAdapterInfoAndDisplay(net);
                                    AdjustControlsPos();
                                    lblStatus.Text = SELMERIA.Systems.DMP.Dvs.GUI.Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
                                    // Runs for every info reply, so the saved index is applied
                                    // again each time a page is added.
                                    tabIPConfig.SelectedIndex = mCurrentSelectedIndex;
                                }
                                break;
                            }
                        case (int)NetworkMsgKey.WARN_NET_RESTART:
                            {
                                AskAndRestartNetwork();
                                break;
                            }
                        default:
                            {
                                // Caught below and logged like any other failure.
                                throw new Exception("Received unexpected message");
                            }
                    }


                }
                catch (Exception e)
                {
                    stk.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Allow or forbid the functions buttons on the frame.
        /// </summary>
        /// <param name="aEnable"></param>
        private void setupButtons(bool aEnable)
        {
            // Also serves as the busy state: while false, the tab control is hidden as well.
            btnRefresh.Enabled = aEnable;
            btnAdvance.Enabled = aEnable;
            tabIPConfig.Visible = aEnable;
        }

        /// <summary>
        /// Basic function to issue message to the DeviceServer
        /// </summary>
        private void SendQueryAdapterNameMsg()
        {
            // Clearing before sending keeps names from an earlier query out of the new list. The
            // buttons stay disabled until an info reply arrives.
            setupButtons(false);
            mAdapterList.Clear();
            mDeviceAgent.SendMsgToDeviceNoWait((int)NetworkMsgKey.QUERY_ADAPTER_NAME, "");
        }

        /// <summary>
        /// Render the received adapter configuration information to the TabControl on the Frame.
        /// </summary>
        /// <param name="aNAIE"></param>
        private void ParseAdapterInfoAndDisplay(NetworkAdapterInfoElement aNAIE)
        {
            using (MxTrace stk = new MxTrace())
            {
                TabPage tempTabPage = null;

                // A page's Name holds its adapter ID. A second info reply for the same adapter
                // therefore reuses and empties that page instead of adding a duplicate.
                foreach (TabPage tPage in tabIPConfig.Controls)
                {
                    if (tPage.Name.Equals(aNAIE.AdapterID))
                    {
                        tempTabPage = tPage;
                        if (tempTabPage.Controls != null)
                            tempTabPage.Controls.Clear();
                        break;
                    }
                }
                if (tempTabPage == null)
                {
                    tempTabPage = new TabPage();
                    tabIPConfig.Controls.Add(tempTabPage);
                }


                RadioButton rdbDhcp = new RadioButton();
                GroupBox grbIpStatic = new GroupBox();
                RadioButton rdbFixIP = new RadioButton();
                Label lblAddr = new Label();
                TextBox txtAddr = new TextBox();
                Label lblMask = new Label();
                TextBox txtMask = new TextBox();
                Label lblGateway = new Label();
                TextBox txtGateway = new TextBox();
                Button btnApply = new Button();
                Panel pnlDhcpSetting = new Panel();

                //Avoid the controls rendering by specific handler bothering
                this.tabIPConfig.SuspendLayout();
                // Layout is suspended on each container until all copied controls are added, then
                // resumed from the innermost container outward at the end.
                tempTabPage.SuspendLayout();
                grbIpStatic.SuspendLayout();
                pnlDhcpSetting.SuspendLayout();

                // Each template control is copied into a new control. AdjustControlsPos and the
                // click handlers later find the copies by the template names grbIpAddress,
                // pnlDhcpOpt, btnApply, txtIPAddr, txtSubMask, txtGateway and rdbDHCP, so they
                // depend on those names being present on the copies.
                MxUtil.CopyFormControls(this.btnApply, btnApply);
                MxUtil.CopyFormControls(this.lblMask, lblMask);
                MxUtil.CopyFormControls(this.lblIP, lblAddr);
                MxUtil.CopyFormControls(this.lblGateway, lblGateway);
                MxUtil.CopyFormControls(this.tabPage1, tempTabPage);

                MxUtil.CopyFormControls(this.rdbDHCP, rdbDhcp);
                MxUtil.CopyFormControls(this.grbIpAddress, grbIpStatic);
                grbIpStatic.Controls.Add(txtGateway);
                grbIpStatic.Controls.Add(lblGateway);
                grbIpStatic.Controls.Add(txtMask);
                grbIpStatic.Controls.Add(lblMask);
                grbIpStatic.Controls.Add(txtAddr);
                grbIpStatic.Controls.Add(lblAddr);

                MxUtil.CopyFormControls(this.rdbFixIP, rdbFixIP);
                MxUtil.CopyFormControls(this.txtIPAddr, txtAddr);
                MxUtil.CopyFormControls(this.txtSubMask, txtMask);
                MxUtil.CopyFormControls(this.txtGateway, txtGateway);
                MxUtil.CopyFormControls(this.pnlDhcpOpt, pnlDhcpSetting);
                pnlDhcpSetting.Controls.Add(rdbDhcp);
                pnlDhcpSetting.Controls.Add(rdbFixIP);

                //hook event
                rdbFixIP.Click += new EventHandler(rdbFixIP_Click);
                // The radio buttons, Apply button and address boxes of every page share the form's
                // handlers. Those handlers act on whichever page is currently selected.
                rdbDhcp.Click += new EventHandler(rdbDHCP_Click);

                btnApply.Click += new EventHandler(btnApply_Click);
                txtAddr.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                txtMask.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                txtGateway.KeyPress += new KeyPressEventHandler(txt_KeyPress);

                //data store
                tempTabPage.Tag = aNAIE;
                // The adapter ID becomes the page Name, which is the key the search at the top of
                // this method matches. The Tag set just above keeps the reply for btnApply_Click
                // and btnAdvance_Click.
                tempTabPage.Name = aNAIE.AdapterID;
                tempTabPage.Text = aNAIE.AdapterName;

                //find the name of adapter
                foreach (NetworkAdapterNameElement net in mAdapterList)
                {
                    if (net.AdapterName.Equals(aNAIE.AdapterName))
                        tempTabPage.Text = net.AdapterName;
                }

                //render the controls                
                txtAddr.Text = aNAIE.Addr;
                // The address fields are filled from the reply in both modes, so a DHCP adapter
                // still shows its current values.
                txtGateway.Text = aNAIE.Gateway;
                txtMask.Text = aNAIE.Mask;

                // With DHCP on, the static group is disabled and its boxes cannot be edited until
                // Fixed IP is clicked.
                if (aNAIE.IsDhcpEnabled())
                {
                    rdbDhcp.Checked = true;
                    grbIpStatic.Enabled = false;
                }
                else
                {
                    rdbFixIP.Checked = true;
                    grbIpStatic.Enabled = true;
                }

                // Clears anything left on the page before the three new containers are added.
                tempTabPage.Controls.Clear();
                tempTabPage.Controls.Add(pnlDhcpSetting);
                tempTabPage.Controls.Add(grbIpStatic);
                tempTabPage.Controls.Add(btnApply);

                pnlDhcpSetting.ResumeLayout();
                grbIpStatic.ResumeLayout();
                tempTabPage.ResumeLayout();

                // Makes the tab control visible even if setupButtons(false) had hidden it.
                tabIPConfig.Visible = true;
                tabIPConfig.ResumeLayout();
            } //using
        }

        /// <summary>
        /// Allocate available spaces for displaying each adapter in the TabControl.
        /// </summary>
        /// <param name="aAdapterList"></param>
        private void ParseAdapterListAndDisplay(ArrayList aAdapterList)
        {
            using (MxTrace stk = new MxTrace())
            {
                // Removes every page, including the designer's template pages; removal does not
                // dispose them, so they can still be copied. Each query is then sent without
                // waiting. With an empty list nothing is sent, no info reply comes, and the tab
                // control stays hidden.
                tabIPConfig.Controls.Clear();

                //Begining to query each adapter information.
                foreach (NetworkAdapterNameElement net in aAdapterList)
                {
                    //Just keep querying until all the adapters are rendered on the UI
                    mDeviceAgent.SendMsgToDeviceNoWait((int)NetworkMsgKey.QUERY_ADAPTER_INFO,
                                                       net.AdapterID);

                }// foreach
            } //using
        }

        /// <summary>
        /// Callback for the process of restarting the network.
        /// </summary>
        private void waitNetworkRestart()
        {
            // Replaces all pages with one placeholder page that holds a centered copy of
            // lblWaiting.
            TabPage tempTabPage = new TabPage();
            Label lblWncheck = new Label();
            tabIPConfig.Controls.Clear();
            mAdapterList.Clear();

            lblWaiting.Visible = true;

            MxUtil.CopyFormControls(lblWaiting, lblWncheck);
            // For a 492 by 416 tab control and a 134 by 16 label, x = (492 - 134) / 2 = 179 and y
            // = (416 - 16) / 2 - 50 = 150. This puts the label 50 pixels above center.
            int x = (tabIPConfig.Width - lblWncheck.Width) / 2;
            int y = (tabIPConfig.Height - lblWncheck.Height) / 2 - 50;
            lblWncheck.Location = new Point(x, y);
            lblWncheck.Visible = true;
            // The next adapter-info reply sees this flag and reloads instead of drawing.
            mInNetworkStarting = true;

            tempTabPage.Controls.Add(lblWncheck);
            tabIPConfig.Controls.Add(tempTabPage);

            // All function buttons are disabled here. Refresh and Advanced return when an info
            // reply clears the flag, and Close returns on the next end-of-list reply.
            btnRefresh.Enabled = false;
            btnAdvance.Enabled = false;
            btnClose.Enabled = false;
            btnCancel.Enabled = false;
        }

        /// <summary>
        /// Asking operator if getting prepared to restart the embedded device.
        /// </summary>
        private void AskAndRestartNetwork()
        {
            string message = "It needs restarting network to take effect.\nWould you like to restart network now?";
            string caption = "Network Restart";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;

            // Displays the MessageBox.
            result = MessageBox.Show(this, message, caption,
                                                         buttons, MessageBoxIcon.Question);

            // Choosing No leaves the pages and state untouched and sends nothing.
            if (result == DialogResult.No)
                return;

            // The restart command is sent first, and then the form enters the waiting state.
            mDeviceAgent.SendMsgToDeviceNoWait((int)NetworkMsgKey.CMD_NET_RESTART, "");
            waitNetworkRestart();
        }

        /// <summary>
        /// When form resized, this function is called to keep controls aligin as origin.
        /// </summary>
        private void AdjustControlsPos()
        {
            TabPage tempTabPage;
            GroupBox staticIP;
            Panel pnlDhcpOpt;
            Button btnApply;
            int x, y = 0;

            // Returns early when no tab is selected or when the selected page has no grbIpAddress,
            // as with the restart placeholder page.
            tempTabPage = this.tabIPConfig.SelectedTab;
            if (tempTabPage == null)
                return;

            staticIP = (GroupBox)tempTabPage.Controls["grbIpAddress"];
            if (staticIP == null)
                return;
            pnlDhcpOpt = (Panel)tempTabPage.Controls["pnlDhcpOpt"];
            btnApply = (Button)tempTabPage.Controls["btnApply"];
            // Centers the group, with a floor of 8 pixels. For a 484-wide page and a 359-wide
            // group, x = 62. The option panel goes to (76, 8), the group to (62, 44), and a
            // 64-wide Apply button to (62 + 359 - 64, 44 + 218 + 10) = (357, 272).
            x = (tempTabPage.Width - staticIP.Width) / 2;
            if (x < 8)
                x = 8;
            pnlDhcpOpt.Location = new System.Drawing.Point(x + 14, 8);
            staticIP.Location = new System.Drawing.Point(x, 20 + 24);

            btnApply.Location = new Point(
                staticIP.Location.X + staticIP.Width - btnApply.Width,
                staticIP.Location.Y + staticIP.Height + 10);
        }

        #region event handler

        /// <summary>
        /// Callback for the "DHCP" radio button. When the user changes the network
        /// setting to DHCP, the textbox for adjusting the IP address manually should
        /// be obsolete.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbDHCP_Click(System.Object sender, System.EventArgs e)
        {
            TabPage tempTabPage;
            tempTabPage = this.tabIPConfig.SelectedTab;
            // Acts on the selected page, which holds the clicked radio button. Switching to DHCP
            // disables the static fields and enables Apply.
            GroupBox ipAddr = (GroupBox)tempTabPage.Controls["grbIpAddress"];
            ipAddr.Enabled = false;
            Button btn = (Button)tempTabPage.Controls["btnApply"];
            btn.Enabled = true;
        }

        /// <summary>
        /// Callback for the "Fixed IP" radio button. When the user selects to change
        /// the network setting using specific IP address, the textbox for adjusting
        /// the IP address manually should be ready for use.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbFixIP_Click(System.Object sender, System.EventArgs e)
        {
            TabPage tempTabPage;
            tempTabPage = this.tabIPConfig.SelectedTab;
            // Only re-enables the static group; unlike the DHCP handler, it leaves Apply as it is.
            GroupBox ipAddr = (GroupBox)tempTabPage.Controls["grbIpAddress"];
            if (ipAddr != null)
                ipAddr.Enabled = true;
        }

        /// <summary>
        /// Callback for Button "Apply" event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(System.Object sender, System.EventArgs e)
        {
            TabPage tempTabPage;
            GroupBox staticIP;
            Panel pnlDhcpType;
            TextBox txtIpAddr;
            TextBox txtSubMask;
            TextBox txtGateway;
            RadioButton dhcp;
            string addr = "";
            string mask = "";
            string gtw = "";
            string isDhcp = "";
            string errMsg;

            // Every control below is looked up by its template name on the selected page.
            tempTabPage = this.tabIPConfig.SelectedTab;

            if (tempTabPage == null)
                return;

            staticIP = (GroupBox)tempTabPage.Controls["grbIpAddress"];
            pnlDhcpType = (Panel)tempTabPage.Controls["pnlDhcpOpt"];
            txtIpAddr = (TextBox)staticIP.Controls["txtIPAddr"];
            txtSubMask = (TextBox)staticIP.Controls["txtSubMask"];
            txtGateway = (TextBox)staticIP.Controls["txtGateway"];
            dhcp = (RadioButton)pnlDhcpType.Controls["rdbDHCP"];

            // In DHCP mode, addr, mask and gtw stay empty strings and are sent that way.
            if (dhcp.Checked == true)
            {
                isDhcp = "1";
            }
            else
            {
                isDhcp = "0";

                // ParseIPAddress returns null on success and writes the parsed text into the ref
                // argument. Any error shows a message and re-queries, which rebuilds the pages and
                // drops the edits.
                errMsg = MxUtil.ParseIPAddress(txtIpAddr.Text, ref addr);
                if (errMsg != null)
                {
                    MessageBox.Show("Invalid IP: " + errMsg);
                    SendQueryAdapterNameMsg();
                    return;
                }
                errMsg = MxUtil.ParseIPAddress(txtSubMask.Text, ref mask);
                if (errMsg != null)
                {
                    MessageBox.Show("Invalid Submask: " + errMsg);
                    SendQueryAdapterNameMsg();
                    return;
                }
                errMsg = MxUtil.ParseIPAddress(txtGateway.Text, ref gtw);
                // A blank gateway is accepted, because the parse error only counts when the
                // trimmed text is non-empty.
                if (txtGateway.Text.Trim().Length > 0 &&  errMsg!= null)
                {
                    MessageBox.Show("Invalid Gateway: " + errMsg);
                    SendQueryAdapterNameMsg();
                    return;
                }
            }

            // Saved so the reload after the change reselects this adapter's tab.
            mCurrentSelectedIndex = tabIPConfig.SelectedIndex;
            NetworkAdapterInfoElement adapter_info =
                (NetworkAdapterInfoElement)tempTabPage.Tag;

            string message;
            // When the adapter's current address equals the agent's DeviceID, the stronger warning
            // is shown.
            if (adapter_info.Addr == this.mDeviceAgent.DeviceInfo.DeviceID)
                message = "You are changing the network settings which Device Manager is using. Device Manager may take several minutes to refresh. Are you sure to update?";
            else
                message = "The new setting will take effect now. Are you sure to update?";

            string caption = "Update Network";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result;

            // Displays the MessageBox.
            result = MessageBox.Show(this, message, caption,
                                                         buttons, MessageBoxIcon.Question);

            if (result == DialogResult.No)
            {
                // Declining re-queries the device, which discards any unsaved edits.
                SendQueryAdapterNameMsg();
            }
            else
            {
                setupButtons(false);
                string data = "" + adapter_info.AdapterID + " \"" + adapter_info.AdapterName + "\" \"" + addr + "\" \""
                                + mask + "\" \"" + gtw + "\" " + isDhcp;
                mDeviceAgent.SendMsgToDeviceNoWait((int)NetworkMsgKey.SET_ADAPTER_INFO, data);
                // After sending, the form waits for the next info reply and then reloads.
                waitNetworkRestart();
            }
        }

        /// <summary>
        /// Callback for the address textboxes "KeyPress" event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_KeyPress(System.Object sender, System.EventArgs e)
        {
            TabPage tempTabPage;
            tempTabPage = this.tabIPConfig.SelectedTab;

            if (tempTabPage != null)
            {
                // Any key press in an address box enables Apply on the selected page; the key
                // itself is not filtered.
                Button btn = (Button)tempTabPage.Controls["btnApply"];
                btn.Enabled = true;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Keeps the current tab across the reload. The sleep then blocks the UI thread for 300
            // ms after the query is sent.
            mCurrentSelectedIndex = tabIPConfig.SelectedIndex;
            Reload();
            System.Threading.Thread.Sleep(300);
        }

        private void btnAdvance_Click(object sender, EventArgs e)
        {
            TabPage tempTabPage;
            tempTabPage = this.tabIPConfig.SelectedTab;

            if (tempTabPage != null)
            {
                NetworkAdapterInfoElement adapter_info =
                (NetworkAdapterInfoElement)tempTabPage.Tag;

                // A single dialog is reused. Later clicks refresh it with the agent and the
                // current adapter list, while the attribute bits reach it only through the
                // constructor on first use.
                if (mFrmAdvance != null)
                {                    
                    mFrmAdvance.ResetData(mDeviceAgent, mAdapterList);
                }
                else
                {
                    mFrmAdvance = new subfrmNetworkAdvance(mDeviceAgent, mAdapterList, mAdvanceAttributes);
                }
                // Modal: this form waits until the dialog closes.
                mFrmAdvance.ShowDialog();
            }
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            // Follows the same confirmation path as a WARN_NET_RESTART message.
            AskAndRestartNetwork();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hides instead of closing, so the form and its pages remain for the next time it is
            // shown.
            this.Hide();
            
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Also hides rather than closes, keeping the pages and state.
            this.Hide();
        }

        private void FrmNetwork_Resize(object sender, EventArgs e)
        {
            // Lays out the selected page again whenever the form size changes.
            AdjustControlsPos();
        }

        #endregion

        private void tabIPConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Layout only touches the selected page, so each newly selected page is positioned
            // here.
            AdjustControlsPos();
        }
    } //class
}
