/*
 * Collects one text argument for a local file in a modal dialog. The constructor fills in the
 * title, path, notes, label and default text, and the caller reads Cancel and Args once ShowDialog
 * returns. Only the OK button copies the text box into Args and clears Cancel. Closing by Cancel,
 * Escape or the title bar leaves both as they were.
 */
using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Asks for one argument for a local file, e.g. the device directory an upload goes to. The
    /// caller shows it modally and reads Cancel and Args.
    /// </summary>
    public class subfrmInputArgs : Form
    {
        #region Designer Members
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.Label lblNotes;
        private System.Windows.Forms.Label lblParam;
        private System.Windows.Forms.TextBox txtArgs;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        /// <summary>
        /// True unless the dialog was closed with OK.
        /// </summary>
        public bool Cancel = true;
        /// <summary>
        /// The argument entered.
        /// </summary>
        public string Args = "";

        public subfrmInputArgs(string aTitle, string aLocalPath, string aNotes, string aParamLabel, string aDefault)
        {
            InitializeComponent();
            this.Text = aTitle;
            lblFile.Text = aLocalPath;
            lblNotes.Text = aNotes;
            lblParam.Text = aParamLabel;
            txtArgs.Text = aDefault;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblFile = new System.Windows.Forms.Label();
            this.lblNotes = new System.Windows.Forms.Label();
            this.lblParam = new System.Windows.Forms.Label();
            this.txtArgs = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AutoEllipsis = true;
            this.lblFile.Location = new System.Drawing.Point(12, 12);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(376, 20);
            this.lblFile.TabIndex = 0;
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(12, 38);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(376, 36);
            this.lblNotes.TabIndex = 1;
            // 
            // lblParam
            // 
            this.lblParam.AutoSize = true;
            this.lblParam.Location = new System.Drawing.Point(12, 84);
            this.lblParam.Name = "lblParam";
            this.lblParam.Size = new System.Drawing.Size(70, 16);
            this.lblParam.TabIndex = 2;
            // 
            // txtArgs
            // 
            this.txtArgs.Location = new System.Drawing.Point(150, 81);
            this.txtArgs.Name = "txtArgs";
            this.txtArgs.Size = new System.Drawing.Size(238, 22);
            this.txtArgs.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(220, 116);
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
            this.btnCancel.Location = new System.Drawing.Point(308, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // subfrmInputArgs
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 156);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.lblParam);
            this.Controls.Add(this.txtArgs);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmInputArgs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Args is copied only here, so after a cancel it keeps its empty starting value even
            // when a default was shown in the box.
            Args = txtArgs.Text;
            Cancel = false;
            // btnOK has no DialogResult of its own, so setting it here is what closes the modal
            // dialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
