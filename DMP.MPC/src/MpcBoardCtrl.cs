using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace DMP.MPC
{
    /// <summary>
    /// This class is focus on drawing the graph of controllers of a Selmeria device.
    /// It can show ports, channels and driver circles graphically on screen.
    /// </summary>
    public partial class MpcBoardCtrl : MpcBaseCtrl
    {
        // Define String Constant.
        private const string mTcpServerLabel = "Server";
        private const string mTcpClientLabel = "Client";

        // Define resource files.
        private const string mEthernetImageName = "ethernet_title.gif";
        private const string mSerialImageName = "serialport_title.gif";
        private const string mBoardImageName = "board_bg.gif";
        private const string mBackImageName = "main_bg.gif";

        // Define maximun port controllers' height
        private int mMaxPortHeight = 45;
        // Define device port count.
        private int mDevicePortCount = 4;
        // Define a list for store all channels view on screen.
        private List<PtcvTrunk> mChannelList = new List<PtcvTrunk>();
        // Define a list for store all built-in drivers.
        private List<PtcvDriver> mBuiltInDriverList = new List<PtcvDriver>();
        // Define a list for store all uart controllers.
        private List<MpcUartCtrl> mUartCtrlList = new List<MpcUartCtrl>();
        // Define a list for store all labels of uart controllers.
        private List<Label> mUartNameLabelList = new List<Label>();
        // Define a list for store all ethernet controllers.
        private List<MpcEthernetCtrl> mEthernetCtrlList = new List<MpcEthernetCtrl>();
        // Define a list for store all label of ethernet controllers.
        private List<Label> mEthernetNameLabelList = new List<Label>();
        // Define a list for store all channel controllers.
        private List<MpcChannelLineCtrl> mChannelLineCtrlList = new List<MpcChannelLineCtrl>();
        // Define a list for store all indexes which is corresponded to empty ctrls' index
        private List<int> mNonUsedIndexList = new List<int>();       
        // Define the left or at the middle of form panels.
        private bool mIsMiddle = true;
        // Define the current mouse down ethernet ctrl index.
        private int mCurrMouseDownEtherCtrlIndex = -1;
        // Define the device ID shown on the board.
        private string mDeviceID = ""; // Model Name field.   
        private Image mLeftArrowImage;
        private Image mRightArrowImage;

        // Define a handler which use to pass for calling back that some ection queue to show configuration GUI of Port Controller Ctrl.
        private PortCtrlConfigHandler mPortConfigHandler = null;
        // Define a handler which use to pass for calling back that some ection queue to show configuration GUI of Channel Line Ctrl.
        private ChannelLineConfigHandler mChannelConfigHandler = null;
        // Define a handler which use to pass for calling back that some action queue to reset selected Channel Line Ctrl status.
        private ChannelLineMouseDownHandler mChannelMouseDownHandler = null;
        // Define a handler which use to pass for calling back that some ection queue to show configuration GUI of Driver Ctrl.
        private DriverConfigHandler mDriverConfigHandler = null;
        // Define a handler which use to pass for calling back that some action queue to reset selected Driver Ctrl status.
        private DriverMouseDownHandler mDriverMouseDownHandler = null;
        // Define a handler which use to pass for calling back that some ection queue to fill some necessary data after adding Driver Ctrl.
        private DriverAfterAddHandler mDriverAfterAddHandler = null;
        // Define a handler which use to pass for calling back that some ection queue to fill some necessary data after deleting Driver Ctrl.
        private DriverAfterDeleteHandler mDriverAfterDeleteHandler = null;
        // Define a handler which use to pass for calling back that some action queue to reset selected Channel Line Ctrl status.
        private ChannelLineAddedHandler mChannelLineAddedHandler = null;
  
        // Define the last selected ctrl.
        private MpcBaseCtrl mLastSelectedCtrl = null;
        // Define the last selected control original status.
        private MpcCtrlStatus mLastSelectedCtrlStatus = MpcCtrlStatus.Empty;
        // Define the last mouse down ctrl.
        private MpcBaseCtrl mLastMouseDownCtrl = null;
        // Define the flag for telling us if we shouldn't move board.
        private bool mAfterCreateCtrls = false;

        /// <summary>
        /// Constructor, automatically create controllers by given port count.
        /// </summary>
        /// <param name="devicePortCount">The serial/ethernet port count.</param>
        public MpcBoardCtrl(int devicePortCount, string deviceID, ToolTip parentTooltip)
        {
            // InitializeComponent must run first, because createEmptyCtrls uses the designer
            // panels and the menu. mParentTooltip must be set before the port ctrls are built with
            // it.
            InitializeComponent();
            mDevicePortCount = devicePortCount;
            mDeviceID = deviceID;
            mParentTooltip = parentTooltip;
            createEmptyCtrls(mDevicePortCount);            
        }

        /// <summary>
        /// Get/Set DevicePortCount property.
        /// </summary>
        public int DevicePortCount
        {
            get
            {
                return mDevicePortCount;
            }
            set
            {
                mDevicePortCount = value;
                // The free-row list is rebuilt here, and the ctrls of rows beyond those already
                // built are created.
                if (mDevicePortCount > mUartCtrlList.Count)
                {
                    createEmptyCtrls(mDevicePortCount);
                }
                mNonUsedIndexList.Clear();
                for (int i = 0; i < mDevicePortCount; i++)
                {
                    mNonUsedIndexList.Add(i);
                }
            }
        }

        /// <summary>
        /// Get/Set DefaultDriverList property.
        /// </summary>
        public List<PtcvDriver> BuiltInDriverList
        {
            get
            {
                return mBuiltInDriverList;
            }
            set
            {
                mBuiltInDriverList = value;
                // Every line ctrl receives this same list object.
                foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
                {
                    channelCtrl.BuiltInDriverList = mBuiltInDriverList;
                }
            }
        }

        /// <summary>
        /// Get/Set ChannelList property.
        /// </summary>
        public List<PtcvTrunk> ChannelList
        {
            get
            {
                return mChannelList;
            }
            set
            {
                mChannelList = value;
            }
        }

        /// <summary>
        /// Get/Set PortClickHandler property.
        /// </summary>
        public PortCtrlConfigHandler PortClickHandler
        {
            get
            {
                return mPortConfigHandler;
            }
            set
            {
                mPortConfigHandler = value;
            }
        }

        /// <summary>
        /// Get/Set ChannelConfigHandler property.
        /// </summary>
        public ChannelLineConfigHandler ChannelConfigHandler
        {
            get
            {
                return mChannelConfigHandler;
            }
            set
            {
                mChannelConfigHandler = value;
            }
        }

        /// <summary>
        /// Get/Set DriverConfigHandler property.
        /// </summary>
        public DriverConfigHandler DriverConfigHandler
        {
            get
            {
                return mDriverConfigHandler;
            }
            set
            {
                mDriverConfigHandler = value;
            }
        }

        /// <summary>
        /// Get/Set DriverAfterAddedHandler property.
        /// </summary>
        public DriverAfterAddHandler DriverAfterAddHandler
        {
            get
            {
                return mDriverAfterAddHandler;
            }
            set
            {
                mDriverAfterAddHandler = value;
            }
        }

        /// <summary>
        /// Get/Set DriverAfterDeleteHandler property.
        /// </summary>
        public DriverAfterDeleteHandler DriverAfterDeleteHandler
        {
            get
            {
                return mDriverAfterDeleteHandler;
            }
            set
            {
                mDriverAfterDeleteHandler = value;
            }
        }

        /// <summary>
        /// Get/Set IsMiddle property to decide its position.
        /// </summary>
        public bool IsMiddle
        {
            get
            {
                return mIsMiddle;

            }
            set
            {
                mIsMiddle = value;
            }
        }
        /// <summary>
        /// Get/Set ChannelMouseDownHandler property.
        /// </summary>
        public ChannelLineMouseDownHandler ChannelMouseDownHandler
        {
            get
            {
                return mChannelMouseDownHandler;
            }
            set
            {
                mChannelMouseDownHandler = value;
            }
        }

        /// <summary>
        /// Get/Set DriverMouseDownHandler property.
        /// </summary>
        public DriverMouseDownHandler DriverMouseDownHandler
        {
            get
            {
                return mDriverMouseDownHandler;
            }
            set
            {
                mDriverMouseDownHandler = value;
            }
        }

        /// <summary>
        /// Get/Set ChannelAddedHandler property.
        /// </summary>
        public ChannelLineAddedHandler ChannelAddedHandler
        {
            get
            {
                return mChannelLineAddedHandler;
            }
            set
            {
                mChannelLineAddedHandler = value;
            }
        }

        /// <summary>
        /// Method for create and add empty ctrls to this UI component according to given devicePortCount.
        /// </summary>
        /// <param name="devicePortCount">The serial/ethernet port count.</param>
        private void createEmptyCtrls(int devicePortCount)
        {
            // Define the uart port controllers' state image.
            string[] uartCtrlStateImageNames = 
            {
                "serialport_empty.gif",
                "serialport_b4_apply.gif",
                "serialport_conf.gif",
                "serialport_sel.gif"
            };
            // Define the tcpClient port controllers' state image.
            string[] etherClientStateImageNames = 
            {
                "tcpclient_empty.gif",
                "tcpclient_b4_apply.gif",
                "tcpclient_conf.gif",
                "tcpclient_sel.gif"
            };
            // Define the tcpServer port controllers' state image.
            string[] etherServerStateImageNames = 
            {
                "tcpserver_empty.gif",
                "tcpserver_b4_apply.gif",
                "tcpserver_conf.gif",
                "tcpserver_sel.gif"
            };

            // Try to read GUI images if it existed.
            if (File.Exists(mBackImageName))
            {
                // Each image is optional. Without the file, the designer setting stays.
                this.BackgroundImage = Image.FromFile(mBackImageName, true);
            }
            if (File.Exists(mEthernetImageName))
            {
                pnlEthernet.BackgroundImage = Image.FromFile(mEthernetImageName, true);
            }
            if (File.Exists(mSerialImageName))
            {
                pnlSerial.BackgroundImage = Image.FromFile(mSerialImageName, true);
            }
            if (File.Exists(mBoardImageName))
            {
                picBoard.BackgroundImage = Image.FromFile(mBoardImageName, true);
            }

            // Rows already built are kept, so a larger count adds only the missing ones.
            for (int i = mUartCtrlList.Count; i < devicePortCount; i++)
            {
                // Create Uart port controller.
                MpcUartCtrl uartCtrl = new MpcUartCtrl(uartCtrlStateImageNames, mParentTooltip);
                // The ctrl stays hidden until reLocatePortCtrls gives it a size and a location.
                uartCtrl.Visible = false;
                // Add events function handler.
                uartCtrl.MouseEnter += new EventHandler(portCtrl_MouseEnter);
                uartCtrl.MouseLeave += new EventHandler(portCtrl_MouseLeave);
                uartCtrl.MouseDown += new MouseEventHandler(portCtrl_MouseDown);
                uartCtrl.Click += new EventHandler(portCtrl_Click);
                // Setup context menu strip to enable port properties.
                uartCtrl.ContextMenuStrip = cmsPortCtrl;
                // Default the uart_ctrl state will be at "Empty" state.
                uartCtrl.CtrlStatus = MpcCtrlStatus.Empty;              
                // Set default PtcvUart object for this component to get/set required data.
                uartCtrl.UartObject = new PtcvUart();
                // Uart port numbers are 1-based strings: row 0 is "1" and row 3 is "4".
                uartCtrl.UartObject.Port = "" + (i + 1);
                // Add uart control to list.
                mUartCtrlList.Add(uartCtrl);
                // Add uart control as a controls to the innerpanel.
                this.Controls.Add(uartCtrl);

                // Create Uart port lable.
                Label uartNameLabel = new Label();
                uartNameLabel.Visible = false;
                uartNameLabel.Text = "P" + (i + 1);
                uartNameLabel.ForeColor = Color.Black;
                uartNameLabel.BackColor = Color.Transparent;
                uartNameLabel.Font = new Font("Arial", 9, FontStyle.Bold);
                uartNameLabel.Name = "lblUartName" + (i);
                uartNameLabel.AutoSize = true;
                // Add uart control's labels to the list.
                mUartNameLabelList.Add(uartNameLabel);
                // Add lable to controls.
                this.Controls.Add(uartNameLabel);

                // Create ethernet port controller.
                MpcEthernetCtrl ethernetCtrl = new MpcEthernetCtrl(etherClientStateImageNames, etherServerStateImageNames, mParentTooltip);
                ethernetCtrl.Visible = false;
                // Add events function handler.
                ethernetCtrl.MouseEnter += new EventHandler(portCtrl_MouseEnter);
                ethernetCtrl.MouseLeave += new EventHandler(portCtrl_MouseLeave);                
                ethernetCtrl.MouseDown += new MouseEventHandler(portCtrl_MouseDown);
                // Setup context menu strip to enable port properties.
                ethernetCtrl.ContextMenuStrip = cmsPortCtrl;
                ethernetCtrl.Click += new EventHandler(portCtrl_Click);
                // Default the ethernet_ctrl as a tcp_server object.
                PtcvTcpServer tcpServerObj = new PtcvTcpServer();
                // Default server ports count up from 5001: row 0 gets "5001" and row 3 gets
                // "5004".
                tcpServerObj.Port = "" + (5001 + i);
                ethernetCtrl.EthernetObject = tcpServerObj;
                // Default the ethernet_ctrl state will be at "Empty" state.
                ethernetCtrl.CtrlStatus = MpcCtrlStatus.Empty;
                // Add ethernet control to list.
                mEthernetCtrlList.Add(ethernetCtrl);
                // Add ethernet controls to panel.                
                this.Controls.Add(ethernetCtrl);

                // Create ethernet port lable.
                Label etherNameLabel = new Label();
                etherNameLabel.Visible = false;
                etherNameLabel.Text = mTcpServerLabel;
                etherNameLabel.ForeColor = Color.Black;
                etherNameLabel.BackColor = Color.Transparent;
                etherNameLabel.Font = new Font("Arial", 9, FontStyle.Bold);
                etherNameLabel.Name = "lblEthernetName" + (i);
                etherNameLabel.AutoSize = true;
                // Add ethernet control's labels to the list.
                mEthernetNameLabelList.Add(etherNameLabel);
                // Add lable to controls.
                this.Controls.Add(etherNameLabel);
            }

            // Create line ctrls to prepare drawing functions.
            // Creates 2 * port count line ctrls, e.g. 8 for 4 ports. Line ctrl i is the one that
            // draws channel i.
            for (int i = mChannelLineCtrlList.Count; i < devicePortCount * 2; i++)
            {
                MpcChannelLineCtrl lineCtrl = new MpcChannelLineCtrl(mBuiltInDriverList, mParentTooltip);
                lineCtrl.Visible = false;
                // Add line lable select event handler.
                lineCtrl.LineMouseEnterHandler = new ChannelLineMouseEnterHandler(channelLineMouseEnterHandler);
                lineCtrl.LineMouseLeaveHandler = new ChannelLineMouseLeaveHandler(channelLineMouseLeaveHandler);
                lineCtrl.LineMouseDownHandler = new ChannelLineMouseDownHandler(channelLineMouseDownHandler);
                lineCtrl.LineConfigHandler = new ChannelLineConfigHandler(channelLineClickHandler);
                lineCtrl.DriverConfigHandler = new DriverConfigHandler(myDriverClickHandler);
                lineCtrl.DriverAfterAddHandler = new DriverAfterAddHandler(myDriverAfterAddHandler);
                lineCtrl.DriverMouseDownHandler = new DriverMouseDownHandler(myDriverMouseDownHandler);
                lineCtrl.DriverAfterDeleteHandler = new DriverAfterDeleteHandler(myDriverAfterDeleteHandler);
                lineCtrl.LineDeleteHandler = new ChannelLineDeleteHandler(channelLineDeleteHandler);
                mChannelLineCtrlList.Add(lineCtrl);
                // Add as a control to panel.
                this.Controls.Add(lineCtrl);
            }

            // Try to read left/right arrow images if it existed.
            if (File.Exists("left_arrow.gif"))
            {
                // Falls back to the embedded resource when no file exists.
                mLeftArrowImage = Image.FromFile("left_arrow.gif");
            }
            else
            {
                mLeftArrowImage = global::DMP.MPC.Properties.Resources.left_arrow;
            }
            if (File.Exists("right_arrow.gif"))
            {
                mRightArrowImage = Image.FromFile("right_arrow.gif");
            }
            else
            {
                mRightArrowImage = global::DMP.MPC.Properties.Resources.right_arrow;
            }

            lblDeviceID.Text = mDeviceID;
        }

        /// <summary>
        /// Method for refresh GUI position.
        /// </summary>
        public void RefreshGUIBySize()
        {
            if (mAfterCreateCtrls)
            {
                // The control is hidden while the board, ports and lines are moved, and shown
                // again afterwards.
                this.Visible = false;
                reLocateBoardPic();
                reLocatePortCtrls();
                reLocateChannelLines();
                this.Visible = true;
            }

        }
        /// <summary>
        /// Method for relocate the board pic.
        /// </summary>
        private void reLocateBoardPic()
        {
            int weight = 5;
            int borderW = 3;
            // Integer math for a 399x374 control: 399 * 2 / 5 / 2 = 79 px on each side.
            float borderWidth = this.Width * (weight - borderW) / weight / 2;
            // Integer division: 374 / 15 = 24 px band at the top.
            float borderHeight = this.Height / 15;
            // Centres the label in the top band. With a label of 104x16 this gives x = 199 - 52 =
            // 147 and y = 12 - 8 = 4.
            lblDeviceID.Location = new Point(this.Width / 2 - lblDeviceID.Width / 2,
                                            (int)(borderHeight / 2 - lblDeviceID.Height / 2));
            if (mIsMiddle)
            {
                picBoard.Location = new Point((int)borderWidth, (int)borderHeight);
            }
            else
            {
                // When not centred, the board is pushed right, e.g. 79 * 4 / 3 = 105 px.
                picBoard.Location = new Point((int)(borderWidth * 4 / 3), (int)borderHeight);
            }
            picBoard.Width = this.Width * borderW / weight;
            // For example, 374 * 13 / 15 = 324, plus 12 gives 336 px.
            picBoard.Height = (int)(this.Height * 13 / 15 + borderHeight / 2);
            // Keeps the board behind the port ctrls and lines that sit over its edges.
            picBoard.SendToBack();
        }

        /// <summary>
        /// Method for initialize empty GUI.
        /// </summary>
        private void reInitBoardGui()
        {
            // Setup the drawings of arrow 1 and arrow 2.
            picArrow2.Visible = false;
            picArrow2.Tag = null;
            picArrow1.Visible = false;
            picArrow1.Tag = null;
            // Setup default port ctrl images.
            for (int i = 0; i < mDevicePortCount; i++)
            {
                mUartCtrlList[i].ResetObjectAndStatus();
                mEthernetCtrlList[i].ResetObjectAndStatus();
                mEthernetNameLabelList[i].Text = mTcpServerLabel;
            }

            // Hide all the channel lines.
            foreach (MpcChannelLineCtrl lineCtrl in mChannelLineCtrlList)
            {
                lineCtrl.Visible = false;
                lineCtrl.CleanData();
            }
        }

        /// <summary>
        /// Method for redraw all apply setting ports.
        /// </summary>
        private void redrawAppliedPortCtrlByChannelList()
        {
            // Nothing to draw for a null or empty list.
            if (mChannelList == null || mChannelList.Count < 1)
            {
                return;
            }
            foreach (PtcvTrunk channelObject in mChannelList)
            {
                redrawPortCtrlByChannelObject(channelObject, MpcCtrlStatus.Applied);
            }
        }

        private void redrawPortCtrlByChannelObject(PtcvTrunk channelObject, MpcCtrlStatus ctrlStatus)
        {
            redrawPortCtrlByChannelObject(null, null, channelObject, ctrlStatus);
        }

        /// <summary>
        /// Method for redraw port ctrl by given port number.
        /// </summary>
        /// <param name="portCtrla">The port controler which is in arrow 1 position.</param>
        /// <param name="portCtrlb">The port controler which is in arrow 2 position.</param>
        private void redrawPortCtrlByChannelObject(MpcBaseCtrl portCtrla, MpcBaseCtrl portCtrlb, PtcvTrunk channelObject, MpcCtrlStatus ctrlStatus)
        {
            // The uart side decides where the channel is drawn. A channel with only ethernet ends
            // needs its ctrls passed in; when they are null nothing is drawn here, and those
            // channels are drawn by createEthernetLineByEthernetObject.
            if (channelObject.PortA is PtcvUart)
            {
                redrawUartCtrlByObject((PtcvUart)channelObject.PortA, channelObject.PortB, ctrlStatus);
            }
            else if (channelObject.PortB is PtcvUart)
            {
                redrawUartCtrlByObject((PtcvUart)channelObject.PortB, channelObject.PortA, ctrlStatus);
            }
            else if (channelObject.PortA is PtcvTcpServer || channelObject.PortA is PtcvTcpClient)
            {
                if (portCtrla == null || portCtrlb == null)
                {
                    // Without the ctrls, an ethernet-only channel has no row to draw in.
                    return;
                }
                int ethCtrlIndex = getIndexByCtrl(portCtrla);
                updateAndDrawEthernetCtrlByObject(ethCtrlIndex, channelObject.PortA, ctrlStatus);
                // When one ctrl stands for both ends, it is updated only once.
                if (portCtrla != portCtrlb)
                {
                    ethCtrlIndex = getIndexByCtrl(portCtrlb);
                    updateAndDrawEthernetCtrlByObject(ethCtrlIndex, channelObject.PortB, ctrlStatus);
                }
            }
        }

        /// <summary>
        /// Method for redraw uart port ctrl by given uart port number.
        /// </summary>
        /// <param name="uartObject">The Uart port object.</param>
        /// <param name="port2">The the another side of port2.</param>
        private void redrawUartCtrlByObject(PtcvUart uartObject, object port2, MpcCtrlStatus ctrlStatus)
        {
            // Uart port numbers are 1-based strings, as set in createEmptyCtrls. A number above
            // the port count is skipped.
            int uart1PortIdx = Convert.ToInt16(uartObject.Port);
            if (uart1PortIdx > mDevicePortCount)
            {
                return;
            }
            updateUartCtrlByObject(uart1PortIdx, uartObject, ctrlStatus);

            if (port2 is PtcvUart)
            {
                PtcvUart uartObject2 = (PtcvUart)port2;
                int uart2PortIdx = Convert.ToInt16(uartObject2.Port);
                updateUartCtrlByObject(uart2PortIdx, uartObject2, ctrlStatus);
            }
            else if (port2 is PtcvTcpServer || port2 is PtcvTcpClient)
            {
                // The ethernet end of a uart channel is drawn in the same row as the uart, at
                // index port - 1.
                updateAndDrawEthernetCtrlByObject(uart1PortIdx - 1, port2, ctrlStatus);
            }
        }

        /// <summary>
        /// Method update UartCtrl's uart object and redraw.
        /// </summary>
        /// <param name="uartPortIndex">The uart port number.</param>
        /// <param name="uartObject">The PtcvUart object.</param>
        private void updateUartCtrlByObject(int uartPortIndex, PtcvUart uartObject, MpcCtrlStatus ctrlStatus)
        {
            if (uartPortIndex > mDevicePortCount)
            {
                return;
            }
            mUartCtrlList[uartPortIndex - 1].CtrlStatus = ctrlStatus;
            // Keeps the port ctrl above any line ctrl that overlaps it.
            mUartCtrlList[uartPortIndex - 1].BringToFront();
            mUartCtrlList[uartPortIndex - 1].UartObject = uartObject;
            if (ctrlStatus == MpcCtrlStatus.Applied)
            {
                mUartCtrlList[uartPortIndex - 1].IsInChannel = true;
            }
        }

        /// <summary>
        /// Method update and draw EthernetCtrl by channel object.
        /// </summary>
        /// <param name="ctrlIndex">The ether net controler index.</param>
        /// <param name="ethernetObject">The PtcvTcpClient or PtcvTcpServer object.</param>
        private void updateAndDrawEthernetCtrlByObject(int ctrlIndex, object ethernetObject, MpcCtrlStatus ctrlStatus)
        {
            mEthernetCtrlList[ctrlIndex].CtrlStatus = ctrlStatus;
            if (ethernetObject is PtcvTcpServer)
            {
                mEthernetNameLabelList[ctrlIndex].Text = mTcpServerLabel;
            }
            else
            {
                mEthernetNameLabelList[ctrlIndex].Text = mTcpClientLabel;
            }
            // Label widths change with their text, so the label is repositioned to end 15 px left
            // of its ctrl.
            mEthernetNameLabelList[ctrlIndex].Location = new Point(mEthernetCtrlList[ctrlIndex].Location.X - mEthernetNameLabelList[ctrlIndex].Width - 15, mEthernetCtrlList[ctrlIndex].Location.Y);
            mEthernetCtrlList[ctrlIndex].EthernetObject = ethernetObject;
            if (ctrlStatus == MpcCtrlStatus.Applied)
            {
                mEthernetCtrlList[ctrlIndex].IsInChannel = true;
            }
        }

        /// <summary>
        /// Method for relocate port ctrls on UI by size.
        /// </summary>
        private void reLocatePortCtrls()
        {
            // Change ctrls size and location according to control size and panel size.
            float h = picBoard.Height / (mDevicePortCount * 2 + 1) * 5 / 4;
            // Divides the board height into 2N + 1 parts, scaled by 5/4, with integer math before
            // the float. For a 336 px board and 4 ports: 336 / 9 = 37, then 37 * 5 / 4 = 46, which
            // the cap reduces to 45.
            if (h > mMaxPortHeight)
            {
                h = mMaxPortHeight;
            }

            // Preset panel ethernet, serial at (0,0).
            pnlEthernet.Height = pnlSerial.Height = 10;
            pnlEthernet.Width = pnlSerial.Width = 20;
            // For example, x = 79 - 10 = 69 and y = (24 - 10) / 2 = 7.
            pnlEthernet.Location = new Point(picBoard.Location.X - pnlEthernet.Width / 2, (picBoard.Location.Y - pnlEthernet.Height) / 2);
            pnlSerial.Location = new Point(picBoard.Location.X + picBoard.Width - pnlSerial.Width / 2, pnlEthernet.Location.Y);

            // Define port ctrls width/height and center between panels.
            float w = h * 3f / 2f;
            // Spreads the rows evenly over the board height. For example, (336 - 4 * 45) / 5 =
            // 31.2 px between rows.
            float gapH = (picBoard.Height - mDevicePortCount * h) / (mDevicePortCount + 1);
            float pointX = picBoard.Location.X + picBoard.Width;
            for (int i = 0; i < mDevicePortCount; i++)
            {
                // Setup position for uart ctrls.
                mUartCtrlList[i].Visible = true;
                mUartCtrlList[i].Width = (int)w;
                mUartCtrlList[i].Height = (int)h;
                // Uart ctrls are centred on the right edge of the board. For example, x = 318 -
                // 33.75 → 284, and y for row 0 = 24 + 31.2 → 55.
                mUartCtrlList[i].Location = new Point((int)(pointX - w / 2), (int)(picBoard.Location.Y + gapH + i * (h + gapH)));
                // Setup position for uart name labels.
                mUartNameLabelList[i].Visible = true;
                mUartNameLabelList[i].Location = new Point(mUartCtrlList[i].Location.X + mUartCtrlList[i].Width + 15, mUartCtrlList[i].Location.Y);

                // Setup position for ethernet ctrls.
                mEthernetCtrlList[i].Visible = true;
                mEthernetCtrlList[i].Width = (int)w;
                mEthernetCtrlList[i].Height = (int)h;
                // The ethernet ctrl in row i is centred on the left edge of the board, at the same
                // y as uart i.
                mEthernetCtrlList[i].Location = new Point((int)(picBoard.Location.X - w / 2), mUartCtrlList[i].Location.Y);
                // Setup position for ethernet name labels.
                mEthernetNameLabelList[i].Visible = true;
                mEthernetNameLabelList[i].Location = new Point(mEthernetCtrlList[i].Location.X - mEthernetNameLabelList[i].Width - 15, mEthernetCtrlList[i].Location.Y);
            }
        }

        /// <summary>
        /// Copy data from GUI to Channel object.
        /// </summary>
        /// <param name="portCtrl1">The stady port controler.</param>
        /// <param name="portCtrl2">The traveler port controler.</param>
        private void copyPortCtrlDataToChannelObject(MpcBaseCtrl portCtrl1, MpcBaseCtrl portCtrl2, PtcvTrunk channelObject)
        {
            if (portCtrl1 is MpcEthernetCtrl)
            {
                if (portCtrl2 is MpcUartCtrl)
                {
                    channelObject.PortA = ((MpcEthernetCtrl)portCtrl1).EthernetObject;
                    channelObject.PortB = ((MpcUartCtrl)portCtrl2).UartObject;
                }
                else if (portCtrl2 is MpcEthernetCtrl)
                {
                    channelObject.PortA = ((MpcEthernetCtrl)portCtrl1).EthernetObject;
                    channelObject.PortB = ((MpcEthernetCtrl)portCtrl2).EthernetObject;
                }
            }
            else if (portCtrl1 is MpcUartCtrl)
            {
                if (portCtrl2 is MpcUartCtrl)
                {
                    channelObject.PortA = ((MpcUartCtrl)portCtrl1).UartObject;
                    channelObject.PortB = ((MpcUartCtrl)portCtrl2).UartObject;
                }
                else if (portCtrl2 is MpcEthernetCtrl)
                {
                    channelObject.PortA = ((MpcUartCtrl)portCtrl1).UartObject;
                    channelObject.PortB = ((MpcEthernetCtrl)portCtrl2).EthernetObject;
                }
            }
        }

        /// <summary>
        /// Method for auto pair two ports which is selected and create a channel line for them.
        /// </summary>
        private void createChannelLineByTwoArrows(bool pressOK)
        {

            // A channel needs two picked ends.
            if (!picArrow2.Visible || !picArrow1.Visible)
            {
                return;
            }
            // This runs before the confirmation, so the ethernet ctrl has already been moved even
            // if the user declines. It returns -1 when both arrows point at ports of the same
            // kind, and in that case no ethernet row is reserved.
            int ethernetCtrlIndex = adjustSelectedArrowAndCtrl();

            if (!pressOK && !MpcUtil.ConfirmContinue(this, "Do you want to link the two ports to be a new channel?", "Create New Channel"))
            {
                return;
            }

            // Fill port a.
            PtcvTrunk channelObject = new PtcvTrunk();
            copyPortCtrlDataToChannelObject((MpcBaseCtrl)picArrow1.Tag, (MpcBaseCtrl)picArrow2.Tag, channelObject);
            channelObject.Name = channelObject.GetDefaultNameByPorts();
            // The channel is appended, so it is at index Count - 1.
            mChannelList.Add(channelObject);

            // Create line between port ctrl 1 and 2.
            setupChannelCtrlByPortCtrl(mChannelList.Count - 1, channelObject, (MpcBaseCtrl)picArrow1.Tag, (MpcBaseCtrl)picArrow2.Tag, ethernetCtrlIndex);

            // Redraw.
            redrawPortCtrlByChannelObject((MpcBaseCtrl)picArrow1.Tag, (MpcBaseCtrl)picArrow2.Tag, channelObject, MpcCtrlStatus.NonApplied);
            reLocateChannelLines();
            cleanArrowStatus();
            mLastSelectedCtrl = null;
            mLastSelectedCtrlStatus = MpcCtrlStatus.Empty;
            this.Refresh();

            // Callback.
            if (mChannelLineAddedHandler != null)
            {
                // The new channel was appended, so its line ctrl is the one at the same index,
                // Count - 1.
                mChannelLineAddedHandler(mChannelLineCtrlList[mChannelList.Count - 1]);
            }
        }

        /// <summary>
        /// Reload data from channel list and GUI.
        /// </summary>
        private void reDrawChannelLinesByChannelList()
        {
            // This is set before the null check. From now on, resizing relocates everything;
            // before the first ResetValuesAndShowGui, RefreshGUIBySize does nothing.
            mAfterCreateCtrls = true;

            if (mChannelList == null)
            {
                return;
            }
            // Redraw channel lines.
            for (int i = 0; i < mChannelList.Count; i++)
            {
                PtcvTrunk channelObject = mChannelList[i];
                if (channelObject.PortA is PtcvUart)
                {
                    createUartLineByUartObject(i, ((PtcvUart)channelObject.PortA), channelObject.PortB, channelObject);
                }
                else if (mChannelList[i].PortB is PtcvUart)
                {
                    createUartLineByUartObject(i, ((PtcvUart)channelObject.PortB), channelObject.PortA, channelObject);
                }
            }
            for (int i = 0; i < mChannelList.Count; i++)
            {
                PtcvTrunk channelObject = mChannelList[i];
                if ((channelObject.PortA is PtcvTcpServer || channelObject.PortA is PtcvTcpClient)
                    && (channelObject.PortB is PtcvTcpServer || channelObject.PortB is PtcvTcpClient))
                {
                    createEthernetLineByEthernetObject(i, channelObject.PortA, channelObject.PortB, channelObject, MpcCtrlStatus.Applied);
                }
            }
        }

        /// <summary>
        /// For redraw channelLines.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="uartObject"></param>
        /// <param name="port2"></param>
        /// <param name="channelObject"></param>
        /// 
        private void createUartLineByUartObject(int index, PtcvUart uartObject, object port2, PtcvTrunk channelObject)
        {
            int uart1PortIdx = Convert.ToInt16(uartObject.Port);
            if (uart1PortIdx > mDevicePortCount)
            {
                MessageBox.Show("The serial port number must be less than the maximun serial port number.");
                return;
            }
            else if(port2 is PtcvTcpServer || port2 is PtcvTcpClient)
            {
                if (mNonUsedIndexList.Count < 1)
                {
                    MessageBox.Show("The number of ethernet ports cannot exceed the number of serial ports.");
                    return;
                }
            }
            
            // With no second uart port, or with the same port number, both ends are the same uart
            // ctrl.
            int uart2PortIdx = uart1PortIdx;
            if (port2 is PtcvUart && uartObject.Port != ((PtcvUart)port2).Port)
            {
                uart2PortIdx = Convert.ToInt16(((PtcvUart)port2).Port);
                if (uart2PortIdx > mDevicePortCount)
                {
                    MessageBox.Show("The serial port number must be less than the maximun serial port number.");
                    return;
                }
            }
            
            if(port2 is PtcvTcpServer || port2 is PtcvTcpClient)
            {
                // Pairs the uart with the ethernet ctrl in its own row and passes that row so it
                // gets reserved.
                setupChannelCtrlByPortCtrl(index, channelObject, mEthernetCtrlList[uart1PortIdx - 1], mUartCtrlList[uart1PortIdx - 1], uart1PortIdx - 1);
            }
            else if (port2 is PtcvUart)
            {
                // A uart-to-uart channel uses no ethernet row, hence -1.
                setupChannelCtrlByPortCtrl(index, channelObject,
                mUartCtrlList[uart1PortIdx - 1], mUartCtrlList[uart2PortIdx - 1], -1);
            }
        }
        /// <summary>
        /// For redrawing channelLines.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="port1"></param>
        /// <param name="port2"></param>
        /// <param name="channelObject"></param>
        /// <param name="ctrlStatus"></param>
        private void createEthernetLineByEthernetObject(int index, object port1, object port2, PtcvTrunk channelObject, MpcCtrlStatus ctrlStatus)
        {
            // Every ethernet-to-ethernet channel needs at least one free row. Otherwise the
            // channel is skipped with a message.
            if (mNonUsedIndexList.Count < 1)
            {
                MessageBox.Show("The number of ethernet ports cannot exceed the number of serial ports.");
                return;
            }
            int ethCtrlIndex1 = -1;
            int ethCtrlIndex2 = -1;
            if (port1 is PtcvTcpServer )
            {
                // Two server objects with the same port number are treated as one ctrl standing
                // for both ends, so only one free row is used.
                if(port2 is PtcvTcpServer && ((PtcvTcpServer)port1).Port == ((PtcvTcpServer)port2).Port)
                {
                    ethCtrlIndex1 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex1);
                    ethCtrlIndex2 = ethCtrlIndex1;
                }
                else
                {
                    // Two distinct ends need two free rows. The lowest free rows are used first.
                    if (mNonUsedIndexList.Count < 2)
                    {
                        MessageBox.Show("The number of ethernet ports cannot exceed the number of serial ports.");
                        return;
                    }
                    ethCtrlIndex1 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex1);
                    ethCtrlIndex2 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex2);
                }
                
            }
            else if (port1 is PtcvTcpClient)
            {
                if (port2 is PtcvTcpClient && ((PtcvTcpClient)port1).Port == ((PtcvTcpClient)port2).Port)
                {
                    ethCtrlIndex1 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex1);
                    ethCtrlIndex2 = ethCtrlIndex1;
                }
                else
                {
                    if (mNonUsedIndexList.Count < 2)
                    {
                        MessageBox.Show("The number of ethernet ports cannot exceed the number of serial ports.");
                        return;
                    }
                    ethCtrlIndex1 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex1);
                    ethCtrlIndex2 = mNonUsedIndexList[0];
                    mNonUsedIndexList.Remove(ethCtrlIndex2);
                }
                
            }
            updateAndDrawEthernetCtrlByObject(ethCtrlIndex1, port1, ctrlStatus);
            if (ethCtrlIndex2 != ethCtrlIndex1)
            {
                updateAndDrawEthernetCtrlByObject(ethCtrlIndex2, port2, ctrlStatus);
            }
            // Passes -1 because the rows were already taken out of mNonUsedIndexList above.
            setupChannelCtrlByPortCtrl(index, channelObject, mEthernetCtrlList[ethCtrlIndex1], mEthernetCtrlList[ethCtrlIndex2], -1);
        }


        /// <summary>
        /// Method for relocate line ctrls on UI by size.
        /// </summary>
        private void reLocateChannelLines()
        {
            // Setup drawing parameters for all channel lines.
            foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
            {
                channelCtrl.ReLocateLines();
                channelCtrl.ReLocateDriversByCtrlList();
            }
        }

        /// <summary>
        /// Method for setup channel ctrl by given port ctrls and port indexies.
        /// </summary>
        /// <param name="index">The channel line controler index.</param>
        /// <param name="ethernetCtrlIndex">The ether net controler index.</param>
        private void setupChannelCtrlByPortCtrl(int index, PtcvTrunk channelObject, MpcBaseCtrl portCtrl1, MpcBaseCtrl portCtrl2, int ethernetCtrlIndex)
        {
            mChannelLineCtrlList[index].RedrawByNewData(mBuiltInDriverList, picBoard, channelObject, portCtrl1, portCtrl2);
            // Make line ctrl visible.
            mChannelLineCtrlList[index].Visible = true;
            // Keeps the line above the board and the ports.
            mChannelLineCtrlList[index].BringToFront();
            if (ethernetCtrlIndex >= 0)
            {
                // mNonUsedIndexList holds the ethernet rows not yet used by any channel. A
                // uart-to-ethernet channel always uses the row of its uart port, so that row is
                // taken out of the list here.
                mNonUsedIndexList.Remove(ethernetCtrlIndex);
            }
        }

        /// <summary>
        /// Method for remove channel and line ctrls on UI and list.
        /// </summary>
        private void removeChannelLineRelated(MpcChannelLineCtrl channelLine)
        {
            // Reset ctrls style and object.
            resetPortCtrlAfterDeleteChannel(channelLine.PortCtrl1);
            // A channel whose two ends are the same ctrl resets that ctrl only once.
            if (channelLine.PortCtrl1 != channelLine.PortCtrl2)
            {
                resetPortCtrlAfterDeleteChannel(channelLine.PortCtrl2);
            }

            // Remove channel ctrls.
            mChannelLineCtrlList.Remove(channelLine);
            // The line ctrl and its channel are removed together. This keeps channel i paired with
            // line ctrl i for the channels that remain.
            mChannelList.Remove(channelLine.ChannelObject);
            // The emptied line ctrl goes back to the end of the pool, so the pool keeps its size.
            channelLine.Visible = false;
            channelLine.CleanData();
            mChannelLineCtrlList.Add(channelLine);
        }

        /// <summary>
        /// Method for clean arrow pic visible and content.
        /// </summary>
        private void cleanArrowStatus()
        {
            cleanArrowStatus(1);
            cleanArrowStatus(2);
        }

        /// <summary>
        /// Method for clean arrow pic visible and content.
        /// 1: Uart device port ctrl.
        /// 2: Ethernet device port ctrl.
        /// </summary>
        private void cleanArrowStatus(int portType)
        {
            // 1 clears arrows that point at uart ctrls. 2 clears arrows that point at ethernet
            // ctrls.
            switch (portType)
            {
                case 1:
                    // Uart device port ctrl.
                    if (picArrow1.Tag is MpcUartCtrl)
                    {
                        picArrow1.Visible = false;
                        picArrow1.Tag = null;
                    }
                    if (picArrow2.Tag is MpcUartCtrl)
                    {
                        picArrow2.Visible = false;
                        picArrow2.Tag = null;
                    }
                    break;
                case 2:
                    // Ethernet device port ctrl.
                    if (picArrow1.Tag is MpcEthernetCtrl)
                    {
                        picArrow1.Visible = false;
                        picArrow1.Tag = null;
                    }
                    if (picArrow2.Tag is MpcEthernetCtrl)
                    {
                        picArrow2.Visible = false;
                        picArrow2.Tag = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// Method for show arrow pic around port ctrl.
        /// </summary>
        private void showArrowPicAtCtrl(PictureBox arrowPic, object portCtrl)
        {
            if (portCtrl == null)
            {
                return;
            }
            if (portCtrl is MpcUartCtrl)
            {
                MpcUartCtrl uartCtrl = (MpcUartCtrl)portCtrl;
                // Half the port height, twice as wide. For example, a 45 px port gives a 22x44
                // arrow.
                arrowPic.Height = uartCtrl.Height / 2;
                arrowPic.Width = arrowPic.Height * 2;
                arrowPic.Image = mLeftArrowImage;
                arrowPic.Location = new Point(uartCtrl.Location.X - arrowPic.Width, uartCtrl.Location.Y + uartCtrl.Height / 2 - arrowPic.Height / 2);
            }
            else if (portCtrl is MpcEthernetCtrl)
            {
                MpcEthernetCtrl etherCtrl = (MpcEthernetCtrl)portCtrl;
                arrowPic.Height = etherCtrl.Height / 2;
                arrowPic.Width = arrowPic.Height * 2;
                arrowPic.Image = mRightArrowImage;
                arrowPic.Location = new Point(etherCtrl.Location.X + etherCtrl.Width, etherCtrl.Location.Y + etherCtrl.Height / 2 - arrowPic.Height / 2);
            }
            arrowPic.Visible = true;
            arrowPic.Tag = portCtrl;
        }

        /// <summary>
        /// Method for show both arrow pic around port ctrl.
        /// </summary>
        private void showBothArrowPicAtSameCtrl(Object portCtrl)
        {
            if (portCtrl is MpcUartCtrl)
            {
                MpcUartCtrl uartCtrl = (MpcUartCtrl)portCtrl;
                // Both arrows share one ctrl, so each is a third of its height. For example, 15x30
                // at the top and 30 px lower.
                picArrow1.Height = uartCtrl.Height / 3;
                picArrow1.Width = picArrow1.Height * 2;
                picArrow1.Image = mLeftArrowImage;
                picArrow1.Location = new Point(uartCtrl.Location.X - picArrow1.Width, uartCtrl.Location.Y);

                picArrow2.Height = picArrow1.Height;
                picArrow2.Width = picArrow2.Height * 2;
                picArrow2.Image = mLeftArrowImage;
                picArrow2.Location = new Point(uartCtrl.Location.X - picArrow2.Width, uartCtrl.Location.Y + (uartCtrl.Height * 2 / 3));
            }
            else if (portCtrl is MpcEthernetCtrl)
            {
                MpcEthernetCtrl etherCtrl = (MpcEthernetCtrl)portCtrl;
                picArrow1.Height = etherCtrl.Height / 3;
                picArrow1.Width = picArrow1.Height * 2;
                picArrow1.Image = mRightArrowImage;
                picArrow1.Location = new Point(etherCtrl.Location.X + etherCtrl.Width, etherCtrl.Location.Y);

                picArrow2.Height = picArrow1.Height;
                picArrow2.Width = picArrow2.Height * 2;
                picArrow2.Image = mRightArrowImage;
                picArrow2.Location = new Point(etherCtrl.Location.X + etherCtrl.Width, etherCtrl.Location.Y + (etherCtrl.Height * 2 / 3));
            }
            picArrow1.Visible = true;
            picArrow1.Tag = portCtrl;
            picArrow2.Visible = true;
            picArrow2.Tag = portCtrl;
        }

        private Image getPortCtrlImage(Object portCtrl)
        {
            if (portCtrl is MpcUartCtrl)
            {
                return ((MpcUartCtrl)portCtrl).BackgroundImage;
            }
            else if (portCtrl is MpcEthernetCtrl)
            {
                return ((MpcEthernetCtrl)portCtrl).BackgroundImage;
            }
            else if (portCtrl is MpcDriverCtrl)
            {
                return ((MpcDriverCtrl)portCtrl).BackgroundImage;
            }
            return null;
        }

        /// <summary>
        /// Only port ctrls and driver ctrls are marked. Other ctrls keep their status.
        /// </summary>
        private void setPortCtrlStatusSelected(MpcBaseCtrl portCtrl)
        {
            if (portCtrl is MpcUartCtrl)
            {
                ((MpcUartCtrl)portCtrl).CtrlStatus = MpcCtrlStatus.Selected;
            }
            if (portCtrl is MpcEthernetCtrl)
            {
                ((MpcEthernetCtrl)portCtrl).CtrlStatus = MpcCtrlStatus.Selected;
            }
            if (portCtrl is MpcDriverCtrl)
            {
                ((MpcDriverCtrl)portCtrl).CtrlStatus = MpcCtrlStatus.Selected;
            }
        }

        /// <summary>
        /// Adjust ArrowPic1 and ArrowPic2 and reset the position to get the right map.
        /// </summary>
        /// <returns>Final GUI port index after swap.</returns>
        private int adjustSelectedArrowAndCtrl()
        {
            if (picArrow1.Tag == null || picArrow2.Tag == null)
            {
                return -1;
            }
            bool ethernetForShow = false; // true:show the ether net selected Ctrl, false:show the uart selected Ctrl.
            int ethernetCtrlIndex = -1;
            MpcUartCtrl uartCtrl = null;
            MpcEthernetCtrl etherCtrl = null;

            // Check what the correct ethernet_ctrl and uart_ctrl are.
            if (picArrow1.Tag is MpcUartCtrl)
            {
                uartCtrl = (MpcUartCtrl)picArrow1.Tag;
                if (picArrow2.Tag is MpcEthernetCtrl)
                {
                    etherCtrl = (MpcEthernetCtrl)picArrow2.Tag;
                    ethernetForShow = false;
                }
                else
                {
                    return -1;
                }
            }
            else if (picArrow1.Tag is MpcEthernetCtrl)
            {
                etherCtrl = (MpcEthernetCtrl)picArrow1.Tag;
                ethernetForShow = true;
                if (picArrow2.Tag is MpcUartCtrl)
                {
                    uartCtrl = (MpcUartCtrl)picArrow2.Tag;
                }
                else
                {
                    return -1;
                }
            }
            if (uartCtrl == null || etherCtrl == null)
            {
                MessageBox.Show("Error! Both uart_ctrl and ethernet_ctrl should not be empty!");
                return -1;
            }

            // Keep the correct index for moving ethernet_ctrl.
            int retUartCtrlIdx = Convert.ToInt16(uartCtrl.UartObject.Port) - 1;

            // Check if uart_ctrl port location is different from ethernet_port, if so, we should swap both ethernet_port and uart_port locations.
            if (uartCtrl.Location.X != etherCtrl.Location.X)
            {
                // Swap ethernet_port position.
                ethernetCtrlIndex = getIndexByCtrl(etherCtrl);
                // Moves the chosen ethernet ctrl into the row of the selected uart. For example,
                // uart port "3" gives index 2, so an ethernet ctrl at index 0 trades both its list
                // slot and its location with the ctrl at index 2.
                swapTwoEthernetCtrls(ethernetCtrlIndex, retUartCtrlIdx);

                // Reset pic show location.
                if (ethernetForShow)
                {
                    showArrowPicAtCtrl(picArrow1, mEthernetCtrlList[retUartCtrlIdx]);
                }
                else
                {
                    showArrowPicAtCtrl(picArrow2, mEthernetCtrlList[retUartCtrlIdx]);
                }
                // Check if old channel line should be changed.
                if (mEthernetCtrlList[ethernetCtrlIndex].IsInChannel)
                {
                    // The ctrl now at ethernetCtrlIndex may already belong to a channel. Its line
                    // and drivers are relocated to follow it to its new row.
                    foreach (MpcChannelLineCtrl channelLine in mChannelLineCtrlList)
                    {
                        if (channelLine.PortCtrl1 == mEthernetCtrlList[ethernetCtrlIndex] || channelLine.PortCtrl2 == mEthernetCtrlList[ethernetCtrlIndex])
                        {
                            channelLine.ReLocateLines();
                            channelLine.ReLocateDriversByCtrlList();
                            this.Refresh();
                            break;
                        }
                    }
                }

            }
            return retUartCtrlIdx;
        }

        /// <summary>
        /// Get index based on given Ctrl.
        /// Return -1 if ctrl type isn't what wanted.
        /// </summary>
        /// <param name="ctrl">MpcBaseCtrl</param>
        /// <returns>Index</returns>
        private int getIndexByCtrl(MpcBaseCtrl ctrl)
        {
            if (ctrl is MpcEthernetCtrl)
            {
                // Matches by reference. Returns -1 when the ctrl is not in the list.
                return mEthernetCtrlList.FindIndex(delegate (MpcEthernetCtrl element) { return element == (MpcEthernetCtrl)ctrl; });
            }
            else if (ctrl is MpcUartCtrl)
            {
                return mUartCtrlList.FindIndex(delegate (MpcUartCtrl element) { return element == (MpcUartCtrl)ctrl; });
            }
            else if (ctrl is MpcChannelLineCtrl)
            {
                return mChannelLineCtrlList.FindIndex(delegate (MpcChannelLineCtrl element) { return element == (MpcChannelLineCtrl)ctrl; });
            }
            return -1;
        }

        /// <summary>
        /// Swap two ethernet ctrls.
        /// </summary>
        /// <param name="index1">The first ethernet ctrl's index.</param>
        /// <param name="index2">The second ethernet ctrl's index.</param>
        private void swapTwoEthernetCtrls(int index1, int index2)
        {
            // Swap label text first.
            string tempLabelText = mEthernetNameLabelList[index1].Text;
            // The labels themselves stay in place. Only their text moves, so label i keeps
            // describing the ctrl in row i.
            mEthernetNameLabelList[index1].Text = mEthernetNameLabelList[index2].Text;
            mEthernetNameLabelList[index2].Text = tempLabelText;

            // Define two swap ethernet ctrls for swapping.
            MpcEthernetCtrl temp1 = mEthernetCtrlList[index1];
            MpcEthernetCtrl temp2 = mEthernetCtrlList[index2];

            // First swap two locations.
            Point p1 = temp1.Location;
            Point p2 = temp2.Location;
            temp1.Location = p2;
            temp2.Location = p1;

            // Save back.
            mEthernetCtrlList[index1] = temp2;
            mEthernetCtrlList[index2] = temp1;
        }

        /// <summary>
        /// Reset ctrl image and object when deleting channel.
        /// </summary>
        /// <param name="portCtrl">The port ctrl.</param>
        private void resetPortCtrlAfterDeleteChannel(MpcBaseCtrl portCtrl)
        {
            // Reset ctrls image and objects.
            if (portCtrl is MpcEthernetCtrl)
            {
                ((MpcEthernetCtrl)portCtrl).ResetObjectAndStatus();
            }
            else if (portCtrl is MpcUartCtrl)
            {
                ((MpcUartCtrl)portCtrl).ResetObjectAndStatus();
            }            

            int idx = getIndexByCtrl(portCtrl);
            // The index is returned to the free list only if it is not already there, so it never
            // appears twice. A uart index equals the row of its ethernet partner.
            bool isExist = mNonUsedIndexList.Exists(delegate (int value) { return value == idx; });
            if (!isExist)
            {
                mNonUsedIndexList.Add(idx);
            }
        }
        

        /// <summary>
        /// Method for reset default values GUI after device replacement.
        /// </summary>
        /// <param name="defaultDrivers">A new built-in driver list.</param>
        /// <param name="channelList">A new channel list.</param>
        public void ResetValuesAndShowGui(List<PtcvDriver> defaultDrivers, List<PtcvTrunk> channelList)
        {
            mBuiltInDriverList = defaultDrivers;
            mChannelList = channelList;
            // Every ethernet row starts free. The rows are claimed again while the channel list is
            // redrawn.
            mNonUsedIndexList.Clear();
            for (int i = 0; i < mDevicePortCount; i++)
            {
                mNonUsedIndexList.Add(i);
            }            
            reInitBoardGui();
            reLocateBoardPic();
            reLocatePortCtrls();
            // Port ctrls must be sized and placed before the lines are built from them. Applied
            // port states are set before the lines are drawn.
            redrawAppliedPortCtrlByChannelList();                              
            reDrawChannelLinesByChannelList();
        }

        /// <summary>
        /// Method for get a new port ctrl point, and show arrow pics around it.
        /// </summary>
        /// <param name="portCtrl">A new port ctrl</param>
        public void SetAndShowNewChannelPoint(Object portCtrl)
        {
            // Picking the same ctrl twice shows both arrows on it, which makes a channel whose two
            // ends are that one port. When both arrows are already taken, the previous second pick
            // becomes the first and the new ctrl becomes the second.
            if (picArrow1.Tag == null)
            {
                if (picArrow2.Tag != null && portCtrl == picArrow2.Tag)
                {
                    showBothArrowPicAtSameCtrl(portCtrl);
                    return;
                }
                showArrowPicAtCtrl(picArrow1, portCtrl);
            }
            else if (picArrow2.Tag == null)
            {
                if (picArrow1.Tag != null && portCtrl == picArrow1.Tag)
                {
                    showBothArrowPicAtSameCtrl(portCtrl);
                    return;
                }
                showArrowPicAtCtrl(picArrow2, portCtrl);
            }
			else
            {
                if (portCtrl == picArrow2.Tag)
                {
                    showBothArrowPicAtSameCtrl(portCtrl);
                    return;
                }
                showArrowPicAtCtrl(picArrow1, picArrow2.Tag);
                showArrowPicAtCtrl(picArrow2, portCtrl);
            }
        }

        /// <summary>
        /// Method for deleted last selected channel or driver.
        /// </summary>
        /// <returns>The deleted ctrl. Null when do nothing</returns>
        public MpcBaseCtrl DeleteSelectedChannelOrDriver()
        {
            // With nothing selected, nothing is deleted and null is returned.
            if (mLastSelectedCtrl == null)
            {
                return null;
            }
            else if (mLastSelectedCtrl is MpcChannelLineCtrl)
            {
                MpcChannelLineCtrl selectedCtrl = (MpcChannelLineCtrl)mLastSelectedCtrl;
                if (!MpcUtil.ConfirmContinue(this, "Are you sure to remove the channel?", "Deleting Channel"))
                {
                    return null;
                }
                removeChannelLineRelated(selectedCtrl);
                return selectedCtrl;
            }
            else if (mLastSelectedCtrl is MpcDriverCtrl)
            {
                foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
                {
                    // Finds the channel that owns the selected driver. Only that channel deletes
                    // it.
                    bool isExist = channelCtrl.DriverCtrlList.Exists(delegate (MpcDriverCtrl element) { return element == (MpcDriverCtrl)mLastSelectedCtrl; });
                    if (isExist)
                    {
                        if (!MpcUtil.ConfirmContinue(this, "Are you sure to remove the driver?", "Deleting Driver"))
                        {
                            return null;
                        }
                        channelCtrl.DeleteDriverCtrl((MpcDriverCtrl)mLastSelectedCtrl);
                        return mLastSelectedCtrl;
                    }
                }
            }
            return null;
        }

        public void RedrawEthernetPortCtrl(MpcEthernetCtrl ethernetCtrl)
        {
            // Update and redraw.
            int ethernetIndex = getIndexByCtrl(ethernetCtrl);
            // The index found for the ctrl is also the index of its name label.
            updateAndDrawEthernetCtrlByObject(ethernetIndex, ethernetCtrl.EthernetObject, ethernetCtrl.CtrlStatus);           
        }

        /// <summary>
        /// Method for setup tooltips string
        /// </summary>
        /// <param name="toolTip"></param>
        public void SetupToolTips(ToolTip toolTip)
        {            
            // Setup tool tip for ethernet ctrls.
            foreach (MpcEthernetCtrl ethernetCtrl in mEthernetCtrlList)
            {                
                ethernetCtrl.RefreshTipString();
               
            }
            // Setup tool tip for uart ctrls
            foreach (MpcUartCtrl uartCtrl in mUartCtrlList)
            {
                uartCtrl.RefreshTipString();
            }
            // Setup tool tip for channel ctrls.
            foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
            {
                channelCtrl.RefreshTipString();
               
            }
        }

        /// <summary>
        /// Handle self resize event to relocate all ctrls.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MpcBoardCtrl_SizeChanged(object sender, EventArgs e)
        {
            RefreshGUIBySize();            
        }

        /// <summary>
        /// Handle mouse move event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picBoard_MouseMove(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Handle mouse enter event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void portCtrl_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Handle portCtrl mouse leave event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void portCtrl_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handle portCtrl click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void portCtrl_Click(object sender, EventArgs e)
        {
            // A right-click only opens the port's context menu (changing the selection there
            // recreates the port's handle under Mono, and the menu is lost).
            if (e is MouseEventArgs && ((MouseEventArgs)e).Button == MouseButtons.Right)
                return;
            // Restores the previous selection's real status before the new ctrl is marked
            // Selected.
            if (mLastSelectedCtrl != null)
            {
                mLastSelectedCtrl.CtrlStatus = mLastSelectedCtrlStatus;
            }
            mLastSelectedCtrl = (MpcBaseCtrl)sender;
            // The status is saved before it is overwritten, so it can be restored on the next
            // selection.
            mLastSelectedCtrlStatus = mLastSelectedCtrl.CtrlStatus;
            setPortCtrlStatusSelected((MpcBaseCtrl)sender);
            // Get and show arrows around it.
            if (sender is MpcUartCtrl && !((MpcUartCtrl)sender).IsInChannel)
            {
                SetAndShowNewChannelPoint(sender);
            }
            else if (sender is MpcEthernetCtrl && !((MpcEthernetCtrl)sender).IsInChannel)
            {
                SetAndShowNewChannelPoint(sender);
            }
            else if (!(sender is MpcDriverCtrl))
            {
                // Clicking a port that is already in a channel clears the arrows. Clicking a
                // driver leaves them.
                cleanArrowStatus();
            }
            // Every click tries to finish a channel. Nothing happens until both arrows are
            // visible. Passing true skips the confirmation dialog.
            createChannelLineByTwoArrows(true);           
        }

        /// <summary>
        /// Handle portCtrl mouse down event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void portCtrl_MouseDown(object sender, MouseEventArgs e)
        {            
            if (sender is MpcEthernetCtrl && e.Button == MouseButtons.Right)
            {
                // Only a right-click on an ethernet ctrl records its index.
                mCurrMouseDownEtherCtrlIndex = getIndexByCtrl((MpcBaseCtrl)sender);
            }
            mLastMouseDownCtrl = (MpcBaseCtrl)sender;
        }

        /// <summary>
        /// Handle right arrow picBox mouse enter event which handler by the same method.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picRightArrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }       

        /// <summary>
        /// Handle left arrow picBox mouse enter event which handler by the same method.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picLeftArrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Handle arrow right picBox mouse leave event which handler by the same method.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picRightArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handle arrow left picBox mouse leave event which handler by the same method.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picLeftArrow_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handle arrow picBox click event.
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void picArrow_Click(object sender, EventArgs e)
        {

            if (!picArrow2.Visible || !picArrow1.Visible)
            {
                return;
            }

            createChannelLineByTwoArrows(true);
        }

        /// <summary>
        /// Handle channel line ctrl mouse hoover event.
        /// </summary>
        /// <param name="sender">MpcChannelLineCtrl</param>
        /// <param name="e">EventArgs</param>
        private void channelLineMouseEnterHandler(MpcChannelLineCtrl sender, EventArgs e)
        {
            foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
            {
                if (channelCtrl == sender)
                {
                    // Only the hovered line gets a border.
                    channelCtrl.SetLineBorderStyle(BorderStyle.FixedSingle);
                }
                else
                {
                    channelCtrl.SetLineBorderStyle(BorderStyle.None);
                }
            }
        }

        /// <summary>
        /// Handle channel line ctrl mouse hoover event to clear border.
        /// </summary>
        /// <param name="sender">MpcChannelLineCtrl</param>
        /// <param name="e">EventArgs</param>
        private void channelLineMouseLeaveHandler(MpcChannelLineCtrl sender, EventArgs e)
        {            
            sender.SetLineBorderStyle(BorderStyle.None);
        }

        /// <summary>
        /// Mark the given channel line ctrl as selected.
        /// </summary>
        /// <param name="sender">MpcChannelLineCtrl</param>
        private void resetSelectChannelColor(MpcChannelLineCtrl sender)
        {
            if (mLastSelectedCtrl != null)
            {
                mLastSelectedCtrl.CtrlStatus = mLastSelectedCtrlStatus;
            }
            sender.SetLineBorderStyle(BorderStyle.None);
            mLastSelectedCtrl = sender;
            mLastSelectedCtrlStatus = sender.CtrlStatus;
            foreach (MpcChannelLineCtrl channelCtrl in mChannelLineCtrlList)
            {
                if (channelCtrl == sender)
                {
                    // The selected line is cyan and all the others are light gray.
                    channelCtrl.LineColor = Color.Cyan;
                }
                else
                {
                    channelCtrl.LineColor = Color.LightGray;
                }
            }
        }

        private void resetSelectDriverImage(MpcDriverCtrl driverCtrl)
        {
            if (mLastSelectedCtrl != null)
            {
                mLastSelectedCtrl.CtrlStatus = mLastSelectedCtrlStatus;
            }
            mLastSelectedCtrl = driverCtrl;
            mLastSelectedCtrlStatus = mLastSelectedCtrl.CtrlStatus;
            setPortCtrlStatusSelected(driverCtrl);
        }
        /// <summary>
        /// Handle channel line ctrl line mouse down event.
        /// </summary>
        /// <param name="sender">MpcChannelLineCtrl</param>
        /// <param name="e">EventArgs</param>
        private void channelLineMouseDownHandler(MpcChannelLineCtrl sender, EventArgs e)
        {
            resetSelectChannelColor(sender);
        }

        /// <summary>
        /// Define a method to respond to the event Click of  MpcChannelLineCtrl
        /// </summary>
        /// <param name="sender">MpcChannelLineCtrl</param>
        private void channelLineClickHandler(MpcChannelLineCtrl sender)
        {
            resetSelectChannelColor(sender);
            if (mChannelConfigHandler != null)
            {
                mChannelConfigHandler(sender);
            }
        }

        private void channelLineDeleteHandler(MpcChannelLineCtrl sender)
        {
            // Call delete again to do.
            mLastSelectedCtrl = sender;
            // Makes the sender the selection and goes through the normal delete path, including
            // the confirmation.
            DeleteSelectedChannelOrDriver();
        }

        /// <summary>
        /// Define a method to respond to the event Click of  MpcDriverCtrl
        /// </summary>
        /// <param name="channelCtrl">MpcChannelLineCtrl</param>
        /// <param name="driverCtrl">MpcDriverCtrl</param>
        private void myDriverClickHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl)
        {
            resetSelectDriverImage(driverCtrl);
            if (mDriverConfigHandler != null)
            {
                mDriverConfigHandler(channelCtrl, driverCtrl);
            }
        }

        /// <summary>
        /// Define a method to respond to adding a MpcDriverCtrl
        /// </summary>
        /// <param name="channelCtrl">MpcChannelLineCtrl</param>
        /// <param name="driverCtrl">MpcDriverCtrl</param>
        private void myDriverAfterAddHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl)
        {
            resetSelectDriverImage(driverCtrl);
            if (mDriverAfterAddHandler != null)
            {
                mDriverAfterAddHandler(channelCtrl, driverCtrl);
            }
        }

        /// <summary>
        /// Define a method to respond to the event MouseDown of  MpcDriverCtrl
        /// </summary>
        /// <param name="channelCtrl">MpcChannelLineCtrl</param>
        /// <param name="driverCtrl">MpcDriverCtrl</param>
        private void myDriverMouseDownHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl)
        {
            resetSelectDriverImage(driverCtrl);
            if (mDriverMouseDownHandler != null)
            {
                mDriverMouseDownHandler(channelCtrl, driverCtrl);
            }
        }

        /// <summary>
        /// Define a method to respond to deleting a MpcDriverCtrl
        /// </summary>
        /// <param name="channelCtrl">MpcChannelLineCtrl</param>
        /// <param name="driverCtrl">MpcDriverCtrl</param>
        private void myDriverAfterDeleteHandler(MpcChannelLineCtrl channelCtrl, MpcDriverCtrl driverCtrl)
        {
            // The deleted driver's status is not restored. Any other previously selected ctrl gets
            // its status back.
            if (mLastSelectedCtrl != null && mLastSelectedCtrl != driverCtrl)
            {
                mLastSelectedCtrl.CtrlStatus = mLastSelectedCtrlStatus;
            }
            mLastSelectedCtrl = null;
            mLastSelectedCtrlStatus = MpcCtrlStatus.Empty;
            if (mDriverAfterDeleteHandler != null)
            {
                mDriverAfterDeleteHandler(channelCtrl, driverCtrl);
            }
        }

        private void tsmiPortProperties_Click(object sender, EventArgs e)
        {
            if (mPortConfigHandler != null)
            {
                // The port ctrl comes from the last mouse down, which is the right-click that
                // opened the context menu.
                mPortConfigHandler(mLastMouseDownCtrl, e);
            }
            // After the handler runs, the channel is pointed at the ctrl's current EthernetObject.
            // The handler may have assigned a different object to the ctrl.
            if (mLastMouseDownCtrl is MpcEthernetCtrl)
            {
                if (((MpcEthernetCtrl)mLastMouseDownCtrl).IsInChannel)
                {
                    MpcEthernetCtrl ctrl = (MpcEthernetCtrl)mLastMouseDownCtrl;
                    foreach (MpcChannelLineCtrl channelLine in mChannelLineCtrlList)
                    {
                        // When one ctrl forms both ends, both sides of the channel take its
                        // object.
                        if (ctrl == channelLine.PortCtrl1 && ctrl == channelLine.PortCtrl2)
                        {
                            channelLine.ChannelObject.PortA = ctrl.EthernetObject;
                            channelLine.ChannelObject.PortB = ctrl.EthernetObject;
                            break;
                        }
                        else if (ctrl == channelLine.PortCtrl1)
                        {
                            // IsPortA decides which side of the channel this ctrl stands for.
                            if (ctrl.IsPortA) channelLine.ChannelObject.PortA = ctrl.EthernetObject;
                            else channelLine.ChannelObject.PortB = ctrl.EthernetObject;
                            break;
                        }
                        else if (ctrl == channelLine.PortCtrl2)
                        {
                            if (ctrl.IsPortA) channelLine.ChannelObject.PortA = ctrl.EthernetObject;
                            else channelLine.ChannelObject.PortB = ctrl.EthernetObject;
                            break;
                        }
                    }
                }
            }
        }
    }
}
