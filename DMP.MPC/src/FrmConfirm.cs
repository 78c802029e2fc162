using System;
using System.Windows.Forms;

namespace DMP.MPC
{
    /// <summary>
    /// Yes/no question shown modally; OK tells the caller which button closed it.
    /// </summary>
    public partial class FrmConfirm : Form
    {
        /// <summary>
        /// Stays false unless the OK button closed the dialog, so the close box reads as a cancel.
        /// </summary>
        private bool mOK = false;

        public FrmConfirm(string caption, string message)
        {
            InitializeComponent();
            this.Text = caption;
            lblMessage.Text = message;
        }

        public bool OK
        {
            get { return mOK; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            mOK = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            mOK = false;
            Close();
        }
    }
}
