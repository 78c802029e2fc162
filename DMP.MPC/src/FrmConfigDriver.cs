/*
 * Edits a driver object's library path, prefix and two timer intervals in a dialog. The
 * constructor loads the built-in drivers' DLL values into a drop-down list, then fills the
 * controls from the object. Only OK, once validation passes, writes trimmed values back, refreshes
 * the optional driver control and clears the cancel flag. Any other way of closing leaves the
 * object untouched and PressCancel true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DMP.MPC
{
    public partial class FrmConfigDriver : Form
    {
        /// <summary>
        /// Starts true, so closing by the title bar also counts as a cancel. Only a successful OK
        /// sets it false.
        /// </summary>
        private bool mPressCancel = true;
        private List<PtcvDriver> mBuiltInDriverList;
        private PtcvDriver mDriverObject;
        private MpcDriverCtrl mDriverCtrl;

        public FrmConfigDriver(PtcvDriver driverObject, List<PtcvDriver> builtInDriverList, MpcDriverCtrl driverCtrl)
        {
            InitializeComponent();

            mDriverObject   = driverObject;
            mBuiltInDriverList = builtInDriverList;
            mDriverCtrl = driverCtrl;

            initGui(builtInDriverList);
            fillDataToGui(mDriverObject);
        }

        /// <summary>
        /// If user closed this form via pressing cancel button. 
        /// </summary>
        public bool PressCancel
        {
            get
            {
                return mPressCancel;
            }
        }

        /// <summary>
        /// Loops over the field rather than the parameter. The constructor sets the field to the
        /// same list before calling this, so that order must be kept.
        /// </summary>
        private void initGui(List<PtcvDriver> builtInDriverList)
        {
            cboDriverPath.Items.Clear();
            foreach(PtcvDriver drv in mBuiltInDriverList)
            {
                cboDriverPath.Items.Add(drv.DLL);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            mPressCancel = true;
            Close();
        }

        private void fillDataToGui(PtcvDriver drvObject)
        {
            if (drvObject.DLL != null)
            {
                // IndexOf gives -1 when the DLL is not in the built-in list, which clears the
                // selection. The list is drop-down only, so its text is then empty and OK is
                // refused until the user picks a driver.
                cboDriverPath.SelectedIndex = cboDriverPath.Items.IndexOf(drvObject.DLL);
            }
            
            txtDriverPrefix.Text = drvObject.Prefix;
            txtTimerIntervalA2B.Text = drvObject.TimerIntervalA2B;
            txtTimerIntervalB2A.Text = drvObject.TimerIntervalB2A;
        }

        private void FrmConfigDriver_Shown(object sender, EventArgs e)
        {

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (checkInputAndShowWarning() == false)
            {
                return;
            }

            mPressCancel = false;
            copyGuiToData(mDriverObject);

            if (mDriverCtrl != null)
            {
                mDriverCtrl.RefreshTipString();
            }

            Close();
        }

        private bool checkInputAndShowWarning()
        {
            if (txtDriverPrefix.Text.Trim().Length < 1)
            {
                MessageBox.Show("Please give prefix name.");
                return false;
            }

            // The Text of a drop-down-only list is the selected item, so this test means "nothing
            // selected".
            if (cboDriverPath.Text.Trim().Length < 1)
            {
                MessageBox.Show("Please select a driver.");
                return false;
            }

            // An empty interval is accepted and saved as empty. Otherwise it must parse as a
            // 16-bit integer from 0 to 32767. "-5" is rejected by the sign check, while "abc" or
            // "40000" throws and is caught below. Both cases show the same warning.
            try
            {
                int val;
                if (txtTimerIntervalA2B.Text.Trim().Length > 0)
                {
                    val = Convert.ToInt16(txtTimerIntervalA2B.Text.Trim());
                    if (val < 0)
                    {
                        MessageBox.Show("Invalid value of timer interval.");
                        return false;
                    }
                }
                if (txtTimerIntervalB2A.Text.Trim().Length > 0)
                {
                    val = Convert.ToInt16(txtTimerIntervalB2A.Text.Trim());
                    if (val < 0)
                    {
                        MessageBox.Show("Invalid value of timer interval.");
                        return false;
                    }
                }
            }
            catch(Exception)
            {
                MessageBox.Show("Invalid value of timer interval.");
                return false;
            }

            return true;
        }

        private void copyGuiToData(PtcvDriver drvObject)
        {
            drvObject.Prefix           = txtDriverPrefix.Text.Trim();
            // The path is stored as listed, without trimming, so it still matches an item on the
            // next fillDataToGui.
            drvObject.DLL              = cboDriverPath.Text;
            drvObject.TimerIntervalA2B = txtTimerIntervalA2B.Text.Trim();
            drvObject.TimerIntervalB2A = txtTimerIntervalB2A.Text.Trim();
        }

        /// <summary>
        /// Fires only when the user changes the selection, not when fillDataToGui sets it in code.
        /// It overwrites any prefix already typed with the file name taken from the chosen path.
        /// </summary>
        private void cboDriverPath_SelectionChangeCommitted(object sender, EventArgs e)
        {
            txtDriverPrefix.Text = MpcUtil.GetFilenameFromFilePath(cboDriverPath.Text, false);
        }
    }
}
