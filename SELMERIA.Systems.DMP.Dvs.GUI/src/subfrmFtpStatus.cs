/*
 * Shows one upload's progress in a fixed dialog. The constructor sets the bar's range to the total
 * size and starts it at zero. The caller then reports each new byte count through SetStatusValue,
 * which moves the bar and rewrites the "sent / total" text.
 */
using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Shows the progress of one file upload: the file name and the bytes sent of the total.
    /// </summary>
    public class subfrmFtpStatus : Form
    {
        #region Designer Members
        private System.Windows.Forms.Label lblFilename;
        private System.Windows.Forms.ProgressBar pgbStatus;
        private System.Windows.Forms.Label lblStatus;
        #endregion

        public subfrmFtpStatus(string aFilename, int aTotalSize)
        {
            InitializeComponent();
            lblFilename.Text = aFilename;
            pgbStatus.Maximum = aTotalSize;
            SetStatusValue(0);
        }

        /// <summary>
        /// aSentSize bytes of the total have been sent.
        /// </summary>
        public void SetStatusValue(int aSentSize)
        {
            // A count above the total given to the constructor, or below zero, makes the
            // ProgressBar throw, because Value must stay between Minimum and Maximum.
            pgbStatus.Value = aSentSize;
            // For example, 512 sent of 2048 shows "512 / 2048".
            lblStatus.Text = aSentSize + " / " + pgbStatus.Maximum;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblFilename = new System.Windows.Forms.Label();
            this.pgbStatus = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblFilename
            // 
            this.lblFilename.AutoEllipsis = true;
            this.lblFilename.Location = new System.Drawing.Point(12, 12);
            this.lblFilename.Name = "lblFilename";
            this.lblFilename.Size = new System.Drawing.Size(336, 20);
            this.lblFilename.TabIndex = 0;
            // 
            // pgbStatus
            // 
            this.pgbStatus.Location = new System.Drawing.Point(12, 38);
            this.pgbStatus.Name = "pgbStatus";
            this.pgbStatus.Size = new System.Drawing.Size(336, 22);
            this.pgbStatus.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 66);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(336, 20);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // subfrmFtpStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 96);
            this.Controls.Add(this.lblFilename);
            this.Controls.Add(this.pgbStatus);
            this.Controls.Add(this.lblStatus);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "subfrmFtpStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Uploading";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
