namespace DMP.MPC
{
    partial class FrmConfigDriver
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlDriver = new System.Windows.Forms.Panel();
            this.mgrbDriverSettings = new DMP.MPC.MyGroupBox();
            this.txtDriverPrefix = new System.Windows.Forms.TextBox();
            this.lblTimerIntervalA2B = new System.Windows.Forms.Label();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.cboDriverPath = new System.Windows.Forms.ComboBox();
            this.txtTimerIntervalA2B = new System.Windows.Forms.TextBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtTimerIntervalB2A = new System.Windows.Forms.TextBox();
            this.lblTimerIntervalB2A = new System.Windows.Forms.Label();
            this.pnlButton.SuspendLayout();
            this.pnlDriver.SuspendLayout();
            this.mgrbDriverSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlButton.Controls.Add(this.btnOK);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 171);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(280, 37);
            this.pnlButton.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(142, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(208, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlDriver
            // 
            this.pnlDriver.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlDriver.Controls.Add(this.mgrbDriverSettings);
            this.pnlDriver.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDriver.Location = new System.Drawing.Point(0, 0);
            this.pnlDriver.Name = "pnlDriver";
            this.pnlDriver.Size = new System.Drawing.Size(280, 171);
            this.pnlDriver.TabIndex = 9;
            // 
            // mgrbDriverSettings
            // 
            this.mgrbDriverSettings.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.mgrbDriverSettings.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.mgrbDriverSettings.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.mgrbDriverSettings.BorderColor = System.Drawing.Color.DarkGray;
            this.mgrbDriverSettings.BorderThickness = 1F;
            this.mgrbDriverSettings.Controls.Add(this.txtDriverPrefix);
            this.mgrbDriverSettings.Controls.Add(this.lblTimerIntervalA2B);
            this.mgrbDriverSettings.Controls.Add(this.lblPrefix);
            this.mgrbDriverSettings.Controls.Add(this.cboDriverPath);
            this.mgrbDriverSettings.Controls.Add(this.txtTimerIntervalA2B);
            this.mgrbDriverSettings.Controls.Add(this.lblPath);
            this.mgrbDriverSettings.Controls.Add(this.txtTimerIntervalB2A);
            this.mgrbDriverSettings.Controls.Add(this.lblTimerIntervalB2A);
            this.mgrbDriverSettings.CustomGroupBoxColor = System.Drawing.Color.Transparent;
            this.mgrbDriverSettings.Font = new System.Drawing.Font("Arial", 9F);
            this.mgrbDriverSettings.GroupImage = null;
            this.mgrbDriverSettings.GroupTitle = "Driver";
            this.mgrbDriverSettings.Location = new System.Drawing.Point(12, 12);
            this.mgrbDriverSettings.Name = "mgrbDriverSettings";
            this.mgrbDriverSettings.Padding = new System.Windows.Forms.Padding(20);
            this.mgrbDriverSettings.PaintGroupBox = false;
            this.mgrbDriverSettings.PaintTileBorder = false;
            this.mgrbDriverSettings.RoundCorners = 3;
            this.mgrbDriverSettings.ShadowColor = System.Drawing.Color.DarkGray;
            this.mgrbDriverSettings.ShadowControl = false;
            this.mgrbDriverSettings.ShadowThickness = 1;
            this.mgrbDriverSettings.Size = new System.Drawing.Size(256, 159);
            this.mgrbDriverSettings.TabIndex = 31;
            // 
            // txtDriverPrefix
            // 
            this.txtDriverPrefix.Location = new System.Drawing.Point(63, 56);
            this.txtDriverPrefix.Name = "txtDriverPrefix";
            this.txtDriverPrefix.Size = new System.Drawing.Size(179, 21);
            this.txtDriverPrefix.TabIndex = 24;
            // 
            // lblTimerIntervalA2B
            // 
            this.lblTimerIntervalA2B.AutoSize = true;
            this.lblTimerIntervalA2B.Font = new System.Drawing.Font("Arial", 9F);
            this.lblTimerIntervalA2B.Location = new System.Drawing.Point(12, 95);
            this.lblTimerIntervalA2B.Name = "lblTimerIntervalA2B";
            this.lblTimerIntervalA2B.Size = new System.Drawing.Size(152, 15);
            this.lblTimerIntervalA2B.TabIndex = 25;
            this.lblTimerIntervalA2B.Text = "Timer interval (A2B) (ms) : ";
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Font = new System.Drawing.Font("Arial", 9F);
            this.lblPrefix.Location = new System.Drawing.Point(12, 55);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(40, 15);
            this.lblPrefix.TabIndex = 23;
            this.lblPrefix.Text = "Prefix:";
            // 
            // cboDriverPath
            // 
            this.cboDriverPath.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDriverPath.FormattingEnabled = true;
            this.cboDriverPath.Location = new System.Drawing.Point(63, 30);
            this.cboDriverPath.Name = "cboDriverPath";
            this.cboDriverPath.Size = new System.Drawing.Size(179, 23);
            this.cboDriverPath.TabIndex = 22;
            this.cboDriverPath.SelectionChangeCommitted += new System.EventHandler(this.cboDriverPath_SelectionChangeCommitted);
            // 
            // txtTimerIntervalA2B
            // 
            this.txtTimerIntervalA2B.Location = new System.Drawing.Point(170, 94);
            this.txtTimerIntervalA2B.Name = "txtTimerIntervalA2B";
            this.txtTimerIntervalA2B.Size = new System.Drawing.Size(72, 21);
            this.txtTimerIntervalA2B.TabIndex = 26;
            // 
            // lblPath
            // 
            this.lblPath.AutoSize = true;
            this.lblPath.Font = new System.Drawing.Font("Arial", 9F);
            this.lblPath.Location = new System.Drawing.Point(12, 31);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(35, 15);
            this.lblPath.TabIndex = 21;
            this.lblPath.Text = "Path:";
            // 
            // txtTimerIntervalB2A
            // 
            this.txtTimerIntervalB2A.Location = new System.Drawing.Point(170, 122);
            this.txtTimerIntervalB2A.Name = "txtTimerIntervalB2A";
            this.txtTimerIntervalB2A.Size = new System.Drawing.Size(72, 21);
            this.txtTimerIntervalB2A.TabIndex = 29;
            // 
            // lblTimerIntervalB2A
            // 
            this.lblTimerIntervalB2A.AutoSize = true;
            this.lblTimerIntervalB2A.Font = new System.Drawing.Font("Arial", 9F);
            this.lblTimerIntervalB2A.Location = new System.Drawing.Point(12, 123);
            this.lblTimerIntervalB2A.Name = "lblTimerIntervalB2A";
            this.lblTimerIntervalB2A.Size = new System.Drawing.Size(149, 15);
            this.lblTimerIntervalB2A.TabIndex = 28;
            this.lblTimerIntervalB2A.Text = "Timer interval (B2A) (ms): ";
            // 
            // FrmConfigDriver
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 208);
            this.Controls.Add(this.pnlDriver);
            this.Controls.Add(this.pnlButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigDriver";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuring a Driver";
            this.Shown += new System.EventHandler(this.FrmConfigDriver_Shown);
            this.pnlButton.ResumeLayout(false);
            this.pnlDriver.ResumeLayout(false);
            this.mgrbDriverSettings.ResumeLayout(false);
            this.mgrbDriverSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlDriver;
        private System.Windows.Forms.ComboBox cboDriverPath;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.TextBox txtDriverPrefix;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.TextBox txtTimerIntervalB2A;
        private System.Windows.Forms.Label lblTimerIntervalB2A;
        private System.Windows.Forms.TextBox txtTimerIntervalA2B;
        private System.Windows.Forms.Label lblTimerIntervalA2B;
        private MyGroupBox mgrbDriverSettings;
    }
}
