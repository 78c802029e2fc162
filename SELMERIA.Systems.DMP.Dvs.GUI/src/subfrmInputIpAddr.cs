/*
 * Collects one IP address in a modal dialog that can be reused. Before each showing, ResetData
 * puts in a new label and starting text and sets ResultCancel back to true. OK passes the text to
 * MxUtil.ParseIPAddress. Only a null error message lets it store the parsed address and close;
 * otherwise the message is shown and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Asks for one IP address. The caller reuses the dialog through ResetData, shows it modally
    /// and then reads ResultCancel and ResultIP.
    /// </summary>
    public class subfrmInputIpAddr : Form
    {
        #region Designer Members
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.TextBox txtIP;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        /// <summary>
        /// True unless the dialog was closed with a valid address.
        /// </summary>
        public bool ResultCancel = true;
        /// <summary>
        /// The address entered, in its normal form.
        /// </summary>
        public string ResultIP = "";

        public subfrmInputIpAddr(string aLabel)
            : this(aLabel, "")
        {
        }

        public subfrmInputIpAddr(string aLabel, string aIP)
        {
            InitializeComponent();
            ResetData(aLabel, aIP);
        }

        public void ResetData(string aLabel)
        {
            ResetData(aLabel, "");
        }

        public void ResetData(string aLabel, string aIP)
        {
            lblIP.Text = aLabel;
            txtIP.Text = aIP;
            // ResultIP takes the starting text unchecked, so a cancelled dialog reports back the
            // address it was given.
            ResultIP = aIP;
            // Resetting this matters when the same instance is shown again, since an earlier OK
            // would otherwise leave ResultCancel false.
            ResultCancel = true;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblIP = new System.Windows.Forms.Label();
            this.txtIP = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(12, 12);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(70, 16);
            this.lblIP.TabIndex = 0;
            // 
            // txtIP
            // 
            this.txtIP.Location = new System.Drawing.Point(15, 36);
            this.txtIP.Name = "txtIP";
            this.txtIP.Size = new System.Drawing.Size(240, 22);
            this.txtIP.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(87, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(175, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // subfrmInputIpAddr
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(270, 112);
            this.Controls.Add(this.lblIP);
            this.Controls.Add(this.txtIP);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmInputIpAddr";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IP Address";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// An invalid address is reported and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string addr = null;
            // ParseIPAddress returns an error text, or null with addr filled through the ref
            // argument. The parsed addr is stored below, not the raw box text.
            string errMsg = MxUtil.ParseIPAddress(txtIP.Text, ref addr);
            if (null != errMsg)
            {
                MessageBox.Show(errMsg);
                return;
            }
            ResultIP = addr;
            ResultCancel = false;
            this.DialogResult = DialogResult.OK;
        }
    }
}
