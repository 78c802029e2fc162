/*
 * A modal dialog that asks for an old and a new password in masked boxes. Only the OK button
 * clears mCancel, so the getters return the typed text after OK and null after Cancel, Escape or
 * closing the window.
 */
using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.DMP.GUI.Util
{
    /// <summary>
    /// Asks for a user's old and new password. Both getters return null when the dialog was
    /// cancelled.
    /// </summary>
    public class subfrmChangePwd : Form
    {
        #region Designer Members
        private System.Windows.Forms.Label lblOldPwd;
        private System.Windows.Forms.TextBox txtOldPwd;
        private System.Windows.Forms.Label lblNewPwd;
        private System.Windows.Forms.TextBox txtNewPwd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        /// <summary>
        /// This starts true, so any way of closing other than OK counts as cancelled.
        /// </summary>
        bool mCancel = true;

        public subfrmChangePwd()
        {
            InitializeComponent();
        }

        public string GetOldPwd()
        {
            if (mCancel)
                return null;

            return txtOldPwd.Text;
        }

        public string GetNewPwd()
        {
            if (mCancel)
                return null;

            return txtNewPwd.Text;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblOldPwd = new System.Windows.Forms.Label();
            this.txtOldPwd = new System.Windows.Forms.TextBox();
            this.lblNewPwd = new System.Windows.Forms.Label();
            this.txtNewPwd = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOldPwd
            // 
            this.lblOldPwd.AutoSize = true;
            this.lblOldPwd.Location = new System.Drawing.Point(12, 18);
            this.lblOldPwd.Name = "lblOldPwd";
            this.lblOldPwd.Size = new System.Drawing.Size(96, 16);
            this.lblOldPwd.TabIndex = 0;
            this.lblOldPwd.Text = "Old password:";
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.Location = new System.Drawing.Point(116, 15);
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.PasswordChar = '*';
            this.txtOldPwd.Size = new System.Drawing.Size(168, 22);
            this.txtOldPwd.TabIndex = 1;
            // 
            // lblNewPwd
            // 
            this.lblNewPwd.AutoSize = true;
            this.lblNewPwd.Location = new System.Drawing.Point(12, 50);
            this.lblNewPwd.Name = "lblNewPwd";
            this.lblNewPwd.Size = new System.Drawing.Size(102, 16);
            this.lblNewPwd.TabIndex = 2;
            this.lblNewPwd.Text = "New password:";
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.Location = new System.Drawing.Point(116, 47);
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            this.txtNewPwd.Size = new System.Drawing.Size(168, 22);
            this.txtNewPwd.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 84);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(204, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // subfrmChangePwd
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 124);
            this.Controls.Add(this.lblOldPwd);
            this.Controls.Add(this.txtOldPwd);
            this.Controls.Add(this.lblNewPwd);
            this.Controls.Add(this.txtNewPwd);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmChangePwd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            mCancel = false;
            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK; Enter also
            // comes here because btnOK is the AcceptButton.
            this.DialogResult = DialogResult.OK;
        }
    }
}
