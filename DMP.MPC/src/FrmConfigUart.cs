/*
 * Dialog that edits the serial-port settings held by an MpcUartCtrl's UartObject. The constructor
 * loads each setting into the combo boxes and the timeout box. OK validates the timeout, writes
 * every field back into that object and refreshes the control's tooltip. Cancel closes without
 * writing anything. After the dialog closes, the caller reads IsOK to learn whether the settings
 * were applied.
 */
using System;
using System.Windows.Forms;

namespace DMP.MPC
{
    public partial class FrmConfigUart : Form
    {
        private MpcUartCtrl mUartCtrl;

        /// <summary>
        /// Becomes true only after OK passes validation, so closing from the title bar also reports
        /// that nothing was applied.
        /// </summary>
        private bool mIsOK = false;
        public bool IsOK
        {
            get { return mIsOK; }
        }

        public FrmConfigUart(MpcUartCtrl portCtrl)
        {
            InitializeComponent();

            mUartCtrl = portCtrl;
            fillDataToGui(mUartCtrl.UartObject);
        }


        public MpcUartCtrl UartCtrl
        {
            get { return mUartCtrl; }
        }


        #region Events---------------------------------------------------------------------------
        private void btnCancel_Click(object sender, EventArgs e)
        {
            mIsOK = false;
            this.Close();
        }
        #endregion-------------------------------------------------------------------------------


        #region internal functions

        private void fillDataToGui(PtcvUart uartObject)
        {
            // The title carries the port number, e.g. "Serial Port: P3" for a Port value of 3.
            grpSerial.GroupTitle = "Serial Port: P" + uartObject.Port;
            cboOpMode.Text = uartObject.Interface;
            cboBaudRate.Text = uartObject.BaudRate;
            cboDataBits.Text = uartObject.DataBit;
            cboParity.Text = uartObject.Parity;
            cboStopBits.Text = uartObject.StopBits;
            cboFlowControl.Text = uartObject.FlowControl;
            txtUartTimeout.Text = uartObject.Timeout;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // On an invalid timeout the dialog stays open and the UART object is left unchanged.
            if(!checkInputAndShowWarning())
                return;

            // Writes the values before refreshing the tooltip, so the tip text shows the new
            // settings.
            copyGuiToData(mUartCtrl.UartObject);
            if(mUartCtrl != null)
                mUartCtrl.RefreshTipString();


            mIsOK = true;
            this.Close();
        }

        /// <summary>
        /// Only the timeout is checked, because the other settings come from drop-down lists that
        /// allow only their listed items. A blank entry is replaced by the default before parsing.
        /// Convert.ToInt16 throws on non-numeric text or on values above 32767, such as "40000",
        /// and the catch reports these. "-5" parses but is rejected as negative.
        /// </summary>
        private bool checkInputAndShowWarning()
        {
            if (txtUartTimeout.Text.Trim().Length < 1)
                txtUartTimeout.Text = PtcvDefaultValues.UART_TIMEOUT;

            try
            {
                Int16 timeout = Convert.ToInt16(txtUartTimeout.Text.Trim());

                if (timeout < 0)
                {
                    MessageBox.Show("Invalid Timeout value!");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Invalid Timeout value!");
                return false;
            }            
        }

        private void copyGuiToData(PtcvUart uartObject)
        {
            // Values are stored as trimmed text, the same strings that fillDataToGui loads back
            // into the controls.
            uartObject.Interface = cboOpMode.Text.Trim();
            uartObject.BaudRate = cboBaudRate.Text.Trim();
            uartObject.DataBit = cboDataBits.Text.Trim();
            uartObject.Parity = cboParity.Text.Trim();
            uartObject.StopBits = cboStopBits.Text.Trim();
            uartObject.FlowControl = cboFlowControl.Text.Trim();
            uartObject.Timeout = txtUartTimeout.Text.Trim();
        }

        #endregion //internal functions
    }
}
