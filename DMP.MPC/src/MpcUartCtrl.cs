/*
 * Channel tile for a serial port. It builds its background image list from the given names and the
 * serial-port defaults, keeps the attached PtcvUart, and shows that object's settings in the
 * shared parent tooltip once the tile is in a channel. FrmConfigUart edits this same object and
 * then calls RefreshTipString.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DMP.MPC
{
    public class MpcUartCtrl : MpcBaseCtrl
    {
        private System.ComponentModel.IContainer components = null;

        public MpcUartCtrl(string[] backImageNameArray, ToolTip parentTooltip)
        {
            InitializeComponent();

            // Four entries in status order; the last is null.
            Image[] defaultImageArray = new Image[] { Properties.Resources.serialport_empty, Properties.Resources.serialport_b4_apply,
                                                  Properties.Resources.serialport_conf, null };

            SetupBackImages(backImageNameArray, mBackImageList, defaultImageArray);

            mParentTooltip = parentTooltip;
        }

        public void ResetObjectAndStatus()
        {
            // Keeps the same object and resets its fields in place, unlike the Ethernet tile,
            // which swaps in a new object; a null object is skipped.
            if(mUartObject != null)
                mUartObject.ResetToDefault();

            IsInChannel = false;
            this.CtrlStatus = MpcCtrlStatus.Empty;
        }

        private PtcvUart mUartObject = null;
        public PtcvUart UartObject
        {
            set { mUartObject = value; }
            get { return mUartObject; }
        }

        public override void RefreshTipString()
        {
            mParentTooltip.SetToolTip(this, GetTipString());
        }

        private string GetTipString()
        {
            if(mUartObject == null)
                return "";

            // Tiles outside a channel get an empty tip even when an object is attached.
            if(!mIsInChannel)
                return "";

            string headString = "";
            if (mIsPortA)
                headString = "<Port A>\n";
            else
                headString = "<Port B>\n";

            // One setting per line, with labels padded to the same width.
            return headString + "Interface    - " + mUartObject.Interface + "\nBaudrate     - " + mUartObject.BaudRate + 
                   "\nData Bits    - " + mUartObject.DataBit + "\nParity       - " + mUartObject.Parity + 
                   "\nStop Bits    - " + mUartObject.StopBits + "\nFlow Control - " + mUartObject.FlowControl + 
                   "\nTimeout      - " + mUartObject.Timeout;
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
            this.Name = "MpcUartCtrl";
            this.ResumeLayout(false);
        }

    }
}
