namespace DMP.MPC
{
    partial class FrmConfigChannel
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
            this.pnlChannel = new System.Windows.Forms.Panel();
            this.myGroupBox1 = new DMP.MPC.MyGroupBox();
            this.lblChannelName = new System.Windows.Forms.Label();
            this.mgrpPortA = new DMP.MPC.MyGroupBox();
            this.rdbPortA1 = new System.Windows.Forms.RadioButton();
            this.rdbPortA2 = new System.Windows.Forms.RadioButton();
            this.txtChannelName = new System.Windows.Forms.TextBox();
            this.mgrpPortB = new DMP.MPC.MyGroupBox();
            this.lblPortB = new System.Windows.Forms.Label();
            this.pnlButton.SuspendLayout();
            this.pnlChannel.SuspendLayout();
            this.myGroupBox1.SuspendLayout();
            this.mgrpPortA.SuspendLayout();
            this.mgrpPortB.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlButton.Controls.Add(this.btnOK);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 197);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(313, 39);
            this.pnlButton.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(166, 6);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(241, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlChannel
            // 
            this.pnlChannel.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlChannel.Controls.Add(this.myGroupBox1);
            this.pnlChannel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChannel.Font = new System.Drawing.Font("Arial", 9F);
            this.pnlChannel.Location = new System.Drawing.Point(0, 0);
            this.pnlChannel.Name = "pnlChannel";
            this.pnlChannel.Size = new System.Drawing.Size(313, 197);
            this.pnlChannel.TabIndex = 9;
            // 
            // myGroupBox1
            // 
            this.myGroupBox1.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox1.BackgroundGradientColor = System.Drawing.Color.White;
            this.myGroupBox1.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox1.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox1.BorderThickness = 1F;
            this.myGroupBox1.Controls.Add(this.lblChannelName);
            this.myGroupBox1.Controls.Add(this.mgrpPortA);
            this.myGroupBox1.Controls.Add(this.txtChannelName);
            this.myGroupBox1.Controls.Add(this.mgrpPortB);
            this.myGroupBox1.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox1.GroupImage = null;
            this.myGroupBox1.GroupTitle = "Channel";
            this.myGroupBox1.Location = new System.Drawing.Point(12, 3);
            this.myGroupBox1.Name = "myGroupBox1";
            this.myGroupBox1.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox1.PaintGroupBox = false;
            this.myGroupBox1.PaintTileBorder = false;
            this.myGroupBox1.RoundCorners = 3;
            this.myGroupBox1.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox1.ShadowControl = false;
            this.myGroupBox1.ShadowThickness = 3;
            this.myGroupBox1.Size = new System.Drawing.Size(290, 194);
            this.myGroupBox1.TabIndex = 24;
            // 
            // lblChannelName
            // 
            this.lblChannelName.AutoSize = true;
            this.lblChannelName.Font = new System.Drawing.Font("Arial", 9F);
            this.lblChannelName.ForeColor = System.Drawing.Color.Black;
            this.lblChannelName.Location = new System.Drawing.Point(11, 31);
            this.lblChannelName.Name = "lblChannelName";
            this.lblChannelName.Size = new System.Drawing.Size(44, 15);
            this.lblChannelName.TabIndex = 19;
            this.lblChannelName.Text = "Name:";
            this.lblChannelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // mgrpPortA
            // 
            this.mgrpPortA.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.mgrpPortA.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.mgrpPortA.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.mgrpPortA.BorderColor = System.Drawing.Color.DarkGray;
            this.mgrpPortA.BorderThickness = 1F;
            this.mgrpPortA.Controls.Add(this.rdbPortA1);
            this.mgrpPortA.Controls.Add(this.rdbPortA2);
            this.mgrpPortA.CustomGroupBoxColor = System.Drawing.Color.White;
            this.mgrpPortA.GroupImage = null;
            this.mgrpPortA.GroupTitle = "Port A";
            this.mgrpPortA.Location = new System.Drawing.Point(14, 54);
            this.mgrpPortA.Name = "mgrpPortA";
            this.mgrpPortA.Padding = new System.Windows.Forms.Padding(20);
            this.mgrpPortA.PaintGroupBox = false;
            this.mgrpPortA.PaintTileBorder = false;
            this.mgrpPortA.RoundCorners = 3;
            this.mgrpPortA.ShadowColor = System.Drawing.Color.DarkGray;
            this.mgrpPortA.ShadowControl = false;
            this.mgrpPortA.ShadowThickness = 3;
            this.mgrpPortA.Size = new System.Drawing.Size(266, 69);
            this.mgrpPortA.TabIndex = 22;
            // 
            // rdbPortA1
            // 
            this.rdbPortA1.AutoSize = true;
            this.rdbPortA1.Location = new System.Drawing.Point(7, 23);
            this.rdbPortA1.Name = "rdbPortA1";
            this.rdbPortA1.Size = new System.Drawing.Size(70, 19);
            this.rdbPortA1.TabIndex = 0;
            this.rdbPortA1.TabStop = true;
            this.rdbPortA1.Text = "Object 1";
            this.rdbPortA1.UseVisualStyleBackColor = true;
            this.rdbPortA1.Click += new System.EventHandler(this.rdbPortA1_Click);
            // 
            // rdbPortA2
            // 
            this.rdbPortA2.AutoSize = true;
            this.rdbPortA2.Location = new System.Drawing.Point(7, 45);
            this.rdbPortA2.Name = "rdbPortA2";
            this.rdbPortA2.Size = new System.Drawing.Size(70, 19);
            this.rdbPortA2.TabIndex = 1;
            this.rdbPortA2.TabStop = true;
            this.rdbPortA2.Text = "Object 2";
            this.rdbPortA2.UseVisualStyleBackColor = true;
            this.rdbPortA2.Click += new System.EventHandler(this.rdbPortA2_Click);
            // 
            // txtChannelName
            // 
            this.txtChannelName.AcceptsReturn = true;
            this.txtChannelName.Location = new System.Drawing.Point(58, 30);
            this.txtChannelName.Margin = new System.Windows.Forms.Padding(0);
            this.txtChannelName.Name = "txtChannelName";
            this.txtChannelName.Size = new System.Drawing.Size(146, 21);
            this.txtChannelName.TabIndex = 20;
            // 
            // mgrpPortB
            // 
            this.mgrpPortB.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.mgrpPortB.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.mgrpPortB.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.mgrpPortB.BorderColor = System.Drawing.Color.DarkGray;
            this.mgrpPortB.BorderThickness = 1F;
            this.mgrpPortB.Controls.Add(this.lblPortB);
            this.mgrpPortB.CustomGroupBoxColor = System.Drawing.Color.AliceBlue;
            this.mgrpPortB.GroupImage = null;
            this.mgrpPortB.GroupTitle = "Port B";
            this.mgrpPortB.Location = new System.Drawing.Point(14, 132);
            this.mgrpPortB.Name = "mgrpPortB";
            this.mgrpPortB.Padding = new System.Windows.Forms.Padding(20);
            this.mgrpPortB.PaintGroupBox = false;
            this.mgrpPortB.PaintTileBorder = false;
            this.mgrpPortB.RoundCorners = 3;
            this.mgrpPortB.ShadowColor = System.Drawing.Color.DarkGray;
            this.mgrpPortB.ShadowControl = false;
            this.mgrpPortB.ShadowThickness = 3;
            this.mgrpPortB.Size = new System.Drawing.Size(266, 49);
            this.mgrpPortB.TabIndex = 23;
            // 
            // lblPortB
            // 
            this.lblPortB.AutoSize = true;
            this.lblPortB.Location = new System.Drawing.Point(12, 24);
            this.lblPortB.Name = "lblPortB";
            this.lblPortB.Size = new System.Drawing.Size(41, 15);
            this.lblPortB.TabIndex = 0;
            this.lblPortB.Text = "label1";
            // 
            // FrmConfigChannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 236);
            this.Controls.Add(this.pnlChannel);
            this.Controls.Add(this.pnlButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigChannel";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuring a Channel";
            this.pnlButton.ResumeLayout(false);
            this.pnlChannel.ResumeLayout(false);
            this.myGroupBox1.ResumeLayout(false);
            this.myGroupBox1.PerformLayout();
            this.mgrpPortA.ResumeLayout(false);
            this.mgrpPortA.PerformLayout();
            this.mgrpPortB.ResumeLayout(false);
            this.mgrpPortB.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlChannel;
        private System.Windows.Forms.TextBox txtChannelName;
        private System.Windows.Forms.Label lblChannelName;
        private System.Windows.Forms.RadioButton rdbPortA2;
        private System.Windows.Forms.RadioButton rdbPortA1;
        private MyGroupBox mgrpPortA;
        private MyGroupBox mgrpPortB;
        private System.Windows.Forms.Label lblPortB;
        private MyGroupBox myGroupBox1;

    }
}
