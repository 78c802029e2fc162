/*
 * A modal dialog that shows a group name and asks for a user name. The constructor decides whether
 * the group name may be edited, and the setters fill both boxes before the dialog is shown. Only
 * the OK button clears mCancel, which GetUserName checks.
 */
using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.DMP.GUI.Util
{
    /// <summary>
    /// Asks for a user name to add to a group. The caller sets the group and user names, shows it
    /// modally and reads GetUserName, which is empty when the dialog was cancelled.
    /// </summary>
    public class subfrmInputUser : Form
    {
        #region Designer Members
        private System.Windows.Forms.Label lblGroupName;
        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        /// <summary>
        /// This starts true, so Cancel, Escape or closing the window all leave the dialog
        /// cancelled.
        /// </summary>
        bool mCancel = true;

        /// <summary>
        /// With aGroupFixed the group name is shown but cannot be changed.
        /// </summary>
        public subfrmInputUser(bool aGroupFixed)
        {
            InitializeComponent();
            // Only the user name is read back from this dialog, so an edited group name is not
            // returned to the caller.
            txtGroupName.ReadOnly = aGroupFixed;
        }

        public void SetGroupName(string aGroupName)
        {
            txtGroupName.Text = aGroupName;
        }

        public void SetUserName(string aUserName)
        {
            txtUserName.Text = aUserName;
        }

        /// <summary>
        /// Never null: empty when the dialog was cancelled.
        /// </summary>
        public string GetUserName()
        {
            if (mCancel)
                return string.Empty;

            // The typed text may itself be empty, so an empty result after OK cannot be told apart
            // from a cancel.
            return txtUserName.Text;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGroupName
            // 
            this.lblGroupName.AutoSize = true;
            this.lblGroupName.Location = new System.Drawing.Point(12, 18);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(50, 16);
            this.lblGroupName.TabIndex = 0;
            this.lblGroupName.Text = "Group:";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(96, 15);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(168, 22);
            this.txtGroupName.TabIndex = 1;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 50);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(80, 16);
            this.lblUserName.TabIndex = 2;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(96, 47);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(168, 22);
            this.txtUserName.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(96, 84);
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
            this.btnCancel.Location = new System.Drawing.Point(184, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // subfrmInputUser
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 124);
            this.Controls.Add(this.lblGroupName);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmInputUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add User";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            mCancel = false;
            // Setting DialogResult closes the modal dialog with OK; Enter reaches this too because
            // btnOK is the AcceptButton.
            this.DialogResult = DialogResult.OK;
        }
    }
}
