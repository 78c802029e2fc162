/*
 * Channel tile for an Ethernet endpoint whose attached object is either a TCP client or a TCP
 * server; its background image and tooltip follow that object's type. The constructor builds
 * separate client and server image lists. The CtrlStatus setter picks an image from the list that
 * matches the object's type, using the status value as the index. RefreshTipString formats the
 * object's settings into the shared parent tooltip. The port side, channel membership and status
 * are fields inherited from MpcBaseCtrl.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using DMP.MPC.Properties;

namespace DMP.MPC
{
    public class MpcEthernetCtrl : MpcBaseCtrl
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Indexed by (int)MpcCtrlStatus. SetupBackImages fills it from the given name array and
        /// the matching default array.
        /// </summary>
        private List<Image> mBackClientImageList = new List<Image>();
        private List<Image> mBackServerImageList = new List<Image>();

        public MpcEthernetCtrl(string[] backClientImageNameArray, string[] backServerImageNameArray,
                               ToolTip parentTooltip)
        {
            InitializeComponent();

            // Four entries in status order; the last is null, so that status has no default image.
            Image[] defaultClientImageArray = new Image[] { Resources.tcpclient_empty, Resources.tcpclient_b4_apply,
                                                      Resources.tcpclient_conf, null };
            Image[] defaultServerImageArray = new Image[] { Resources.tcpserver_empty, Resources.tcpserver_b4_apply,
                                                      Resources.tcpserver_conf, null };

            SetupBackImages(backClientImageNameArray, mBackClientImageList, defaultClientImageArray);
            SetupBackImages(backServerImageNameArray, mBackServerImageList, defaultServerImageArray);

            // Must be set before RefreshTipString runs, because that method uses it without a null
            // check.
            mParentTooltip = parentTooltip;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Name = "MpcEthernetCtrl";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Typed as object because it holds a PtcvTcpClient or a PtcvTcpServer; any other type gets
        /// no tooltip text and no image change.
        /// </summary>
        private object mEthernetObject = null;
        public object EthernetObject
        {
            set { mEthernetObject = value; }
            get { return mEthernetObject; }
        }

        
        public override void RefreshTipString()
        {
           mParentTooltip.SetToolTip(this, GetTipString());
        }

        private string GetTipString()
        {
            // An empty tip is returned when there is no object or the tile is not placed in a
            // channel.
            if(mEthernetObject == null)
                return "";

            if(!mIsInChannel)
                return "";

            string headString = "";
            if (mIsPortA)
                headString = "<Port A>\n";
            else
                headString = "<Port B>\n";

            if (mEthernetObject is PtcvTcpClient)
            {
                PtcvTcpClient ptcvTcpClient = (PtcvTcpClient)mEthernetObject;

                // For a client, the Port value is shown under the label "Server IP&Port".
                return headString + "(TCP Client)\nServer IP&Port: " + ptcvTcpClient.Port +
                       "\nRT Timeout: " + ptcvTcpClient.RTTimeout + "\nRetry Interval: " + ptcvTcpClient.RetryInterval;
            }
            else if(mEthernetObject is PtcvTcpServer)
            {
                PtcvTcpServer ptcvTcpServer = (PtcvTcpServer)mEthernetObject;

                return headString + "(TCP Server)\nPort: " + ptcvTcpServer.Port + "\nRT Timeout: " +
                       ptcvTcpServer.RTTimeout + "\nMax Connections: " + ptcvTcpServer.MaxConnections + 
                       "\nBroadcast: " + ptcvTcpServer.Broadcast + "\nAccepted IPs: " +
                       ptcvTcpServer.GetAcceptedIpsXmlString();
            }
            else
                return "";
        }

        override public MpcCtrlStatus CtrlStatus
        {
            set
            {
                mCtrlStatus = value;

                // When selected, a border is drawn, and the image is replaced only if the list has
                // an entry for this status, so a null entry keeps the previous image.
                if (mCtrlStatus == MpcCtrlStatus.Selected)
                {
                    this.BorderStyle = BorderStyle.FixedSingle;

                    if (mEthernetObject is PtcvTcpServer)   //server
                    {
                        if (mBackServerImageList[(int)mCtrlStatus] != null)
                        {
                            this.BackgroundImage = mBackServerImageList[(int)mCtrlStatus];
                        }
                    }
                    else if (mEthernetObject is PtcvTcpClient)  //client
                    {
                        if (mBackClientImageList[(int)mCtrlStatus] != null)
                        {
                            this.BackgroundImage = mBackClientImageList[(int)mCtrlStatus];
                        }
                    }
                }
                else
                {
                    // This branch has no null check, so a null entry clears the background image.
                    this.BorderStyle = BorderStyle.None;


                    if (mEthernetObject is PtcvTcpServer)   //server
                    {
                        this.BackgroundImage = mBackServerImageList[(int)mCtrlStatus];
                    }
                    else if (mEthernetObject is PtcvTcpClient)  //client
                    {
                        this.BackgroundImage = mBackClientImageList[(int)mCtrlStatus];
                    }
                }
            }

            get
            {
                return mCtrlStatus;
            }
        }

        public void ResetObjectAndStatus()
        {
            // Reset always switches the tile to a new server object, whatever it held before. The
            // object is assigned before CtrlStatus, so the setter picks from the server image
            // list.
            mEthernetObject = new PtcvTcpServer();
            IsInChannel = false;
            this.CtrlStatus = MpcCtrlStatus.Empty;            
        }        
    }
}
