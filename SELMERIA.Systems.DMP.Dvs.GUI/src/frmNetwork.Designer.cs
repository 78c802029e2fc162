namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    partial class FrmNetwork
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
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmNetwork));
            this.tabIPConfig = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblWaiting = new System.Windows.Forms.Label();
            this.lblAdapterName = new System.Windows.Forms.Label();
            this.btnRestart = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlDhcpOpt = new System.Windows.Forms.Panel();
            this.rdbFixIP = new System.Windows.Forms.RadioButton();
            this.rdbDHCP = new System.Windows.Forms.RadioButton();
            this.btnApply = new System.Windows.Forms.Button();
            this.grbIpAddress = new System.Windows.Forms.GroupBox();
            this.txtGateway = new System.Windows.Forms.TextBox();
            this.lblGateway = new System.Windows.Forms.Label();
            this.txtSubMask = new System.Windows.Forms.TextBox();
            this.lblMask = new System.Windows.Forms.Label();
            this.txtIPAddr = new System.Windows.Forms.TextBox();
            this.lblIP = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnAdvance = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.pnlFunc = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlFuncBtn = new System.Windows.Forms.Panel();
            this.tabIPConfig.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlDhcpOpt.SuspendLayout();
            this.grbIpAddress.SuspendLayout();
            this.pnlFunc.SuspendLayout();
            this.pnlFuncBtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabIPConfig
            // 
            this.tabIPConfig.Controls.Add(this.tabPage1);
            this.tabIPConfig.Controls.Add(this.tabPage2);
            this.tabIPConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabIPConfig.Location = new System.Drawing.Point(0, 0);
            this.tabIPConfig.Margin = new System.Windows.Forms.Padding(12);
            this.tabIPConfig.Multiline = true;
            this.tabIPConfig.Name = "tabIPConfig";
            this.tabIPConfig.SelectedIndex = 0;
            this.tabIPConfig.Size = new System.Drawing.Size(492, 416);
            this.tabIPConfig.TabIndex = 0;
            this.tabIPConfig.TabStop = false;
            this.tabIPConfig.Visible = false;
            this.tabIPConfig.SelectedIndexChanged += new System.EventHandler(this.tabIPConfig_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.btnCancel);
            this.tabPage1.Controls.Add(this.lblWaiting);
            this.tabPage1.Controls.Add(this.lblAdapterName);
            this.tabPage1.Controls.Add(this.btnRestart);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.pnlDhcpOpt);
            this.tabPage1.Controls.Add(this.btnApply);
            this.tabPage1.Controls.Add(this.grbIpAddress);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(484, 387);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(317, 322);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblWaiting
            // 
            this.lblWaiting.AutoSize = true;
            this.lblWaiting.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWaiting.Location = new System.Drawing.Point(48, 284);
            this.lblWaiting.Name = "lblWaiting";
            this.lblWaiting.Size = new System.Drawing.Size(134, 16);
            this.lblWaiting.TabIndex = 7;
            this.lblWaiting.Text = "Restarting Network ...";
            // 
            // lblAdapterName
            // 
            this.lblAdapterName.AutoSize = true;
            this.lblAdapterName.BackColor = System.Drawing.Color.Cornsilk;
            this.lblAdapterName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAdapterName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdapterName.Location = new System.Drawing.Point(485, 58);
            this.lblAdapterName.Name = "lblAdapterName";
            this.lblAdapterName.Size = new System.Drawing.Size(44, 18);
            this.lblAdapterName.TabIndex = 4;
            this.lblAdapterName.Text = "label2";
            this.lblAdapterName.Visible = false;
            // 
            // btnRestart
            // 
            this.btnRestart.Enabled = false;
            this.btnRestart.Location = new System.Drawing.Point(389, 320);
            this.btnRestart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(60, 25);
            this.btnRestart.TabIndex = 4;
            this.btnRestart.Text = "Restart Network";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Visible = false;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(299, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Interface Name: ";
            this.label1.Visible = false;
            // 
            // pnlDhcpOpt
            // 
            this.pnlDhcpOpt.BackColor = System.Drawing.Color.Transparent;
            this.pnlDhcpOpt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlDhcpOpt.Controls.Add(this.rdbFixIP);
            this.pnlDhcpOpt.Controls.Add(this.rdbDHCP);
            this.pnlDhcpOpt.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlDhcpOpt.Location = new System.Drawing.Point(57, 8);
            this.pnlDhcpOpt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlDhcpOpt.Name = "pnlDhcpOpt";
            this.pnlDhcpOpt.Size = new System.Drawing.Size(127, 63);
            this.pnlDhcpOpt.TabIndex = 2;
            // 
            // rdbFixIP
            // 
            this.rdbFixIP.AutoSize = true;
            this.rdbFixIP.BackColor = System.Drawing.Color.Transparent;
            this.rdbFixIP.Location = new System.Drawing.Point(6, 37);
            this.rdbFixIP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbFixIP.Name = "rdbFixIP";
            this.rdbFixIP.Size = new System.Drawing.Size(119, 20);
            this.rdbFixIP.TabIndex = 2;
            this.rdbFixIP.TabStop = true;
            this.rdbFixIP.Text = "Using Fixed IP :";
            this.rdbFixIP.UseVisualStyleBackColor = false;
            // 
            // rdbDHCP
            // 
            this.rdbDHCP.AutoSize = true;
            this.rdbDHCP.Location = new System.Drawing.Point(6, 8);
            this.rdbDHCP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbDHCP.Name = "rdbDHCP";
            this.rdbDHCP.Size = new System.Drawing.Size(113, 20);
            this.rdbDHCP.TabIndex = 0;
            this.rdbDHCP.TabStop = true;
            this.rdbDHCP.Text = "DHCP Enabled";
            this.rdbDHCP.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(402, 270);
            this.btnApply.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(64, 25);
            this.btnApply.TabIndex = 1;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            // 
            // grbIpAddress
            // 
            this.grbIpAddress.BackColor = System.Drawing.Color.Transparent;
            this.grbIpAddress.Controls.Add(this.txtGateway);
            this.grbIpAddress.Controls.Add(this.lblGateway);
            this.grbIpAddress.Controls.Add(this.txtSubMask);
            this.grbIpAddress.Controls.Add(this.lblMask);
            this.grbIpAddress.Controls.Add(this.txtIPAddr);
            this.grbIpAddress.Controls.Add(this.lblIP);
            this.grbIpAddress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbIpAddress.Location = new System.Drawing.Point(43, 44);
            this.grbIpAddress.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbIpAddress.Name = "grbIpAddress";
            this.grbIpAddress.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbIpAddress.Size = new System.Drawing.Size(359, 218);
            this.grbIpAddress.TabIndex = 1;
            this.grbIpAddress.TabStop = false;
            // 
            // txtGateway
            // 
            this.txtGateway.Location = new System.Drawing.Point(160, 112);
            this.txtGateway.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtGateway.Name = "txtGateway";
            this.txtGateway.Size = new System.Drawing.Size(174, 22);
            this.txtGateway.TabIndex = 6;
            // 
            // lblGateway
            // 
            this.lblGateway.AutoSize = true;
            this.lblGateway.Location = new System.Drawing.Point(19, 116);
            this.lblGateway.Name = "lblGateway";
            this.lblGateway.Size = new System.Drawing.Size(67, 16);
            this.lblGateway.TabIndex = 5;
            this.lblGateway.Text = "Gateway :";
            // 
            // txtSubMask
            // 
            this.txtSubMask.Location = new System.Drawing.Point(160, 75);
            this.txtSubMask.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtSubMask.Name = "txtSubMask";
            this.txtSubMask.Size = new System.Drawing.Size(174, 22);
            this.txtSubMask.TabIndex = 4;
            // 
            // lblMask
            // 
            this.lblMask.AutoSize = true;
            this.lblMask.Location = new System.Drawing.Point(19, 79);
            this.lblMask.Name = "lblMask";
            this.lblMask.Size = new System.Drawing.Size(71, 16);
            this.lblMask.TabIndex = 3;
            this.lblMask.Text = "SubMask :";
            // 
            // txtIPAddr
            // 
            this.txtIPAddr.Location = new System.Drawing.Point(160, 37);
            this.txtIPAddr.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtIPAddr.Name = "txtIPAddr";
            this.txtIPAddr.Size = new System.Drawing.Size(174, 22);
            this.txtIPAddr.TabIndex = 1;
            // 
            // lblIP
            // 
            this.lblIP.AutoSize = true;
            this.lblIP.Location = new System.Drawing.Point(19, 41);
            this.lblIP.Name = "lblIP";
            this.lblIP.Size = new System.Drawing.Size(80, 16);
            this.lblIP.TabIndex = 0;
            this.lblIP.Text = "IP Address :";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Size = new System.Drawing.Size(484, 387);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnAdvance
            // 
            this.btnAdvance.Location = new System.Drawing.Point(3, 4);
            this.btnAdvance.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnAdvance.Name = "btnAdvance";
            this.btnAdvance.Size = new System.Drawing.Size(96, 25);
            this.btnAdvance.TabIndex = 2;
            this.btnAdvance.Text = "Advanced...";
            this.btnAdvance.UseVisualStyleBackColor = true;
            this.btnAdvance.Click += new System.EventHandler(this.btnAdvance_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Enabled = false;
            this.btnRefresh.Location = new System.Drawing.Point(105, 4);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(60, 25);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(171, 4);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 25);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // pnlFunc
            // 
            this.pnlFunc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFunc.Controls.Add(this.lblStatus);
            this.pnlFunc.Controls.Add(this.pnlFuncBtn);
            this.pnlFunc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFunc.Location = new System.Drawing.Point(0, 381);
            this.pnlFunc.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.pnlFunc.Name = "pnlFunc";
            this.pnlFunc.Size = new System.Drawing.Size(492, 35);
            this.pnlFunc.TabIndex = 7;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(3, 4);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(231, 25);
            this.lblStatus.TabIndex = 8;
            this.lblStatus.Text = "Status:";
            // 
            // pnlFuncBtn
            // 
            this.pnlFuncBtn.Controls.Add(this.btnClose);
            this.pnlFuncBtn.Controls.Add(this.btnAdvance);
            this.pnlFuncBtn.Controls.Add(this.btnRefresh);
            this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlFuncBtn.Location = new System.Drawing.Point(252, 0);
            this.pnlFuncBtn.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.pnlFuncBtn.Name = "pnlFuncBtn";
            this.pnlFuncBtn.Size = new System.Drawing.Size(236, 31);
            this.pnlFuncBtn.TabIndex = 0;
            // 
            // FrmNetwork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 416);
            this.Controls.Add(this.pnlFunc);
            this.Controls.Add(this.tabIPConfig);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(400, 500);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmNetwork";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Network Manager";
            this.Resize += new System.EventHandler(this.FrmNetwork_Resize);
            this.Controls.SetChildIndex(this.tabIPConfig, 0);
            this.Controls.SetChildIndex(this.pnlFunc, 0);
            this.tabIPConfig.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.pnlDhcpOpt.ResumeLayout(false);
            this.pnlDhcpOpt.PerformLayout();
            this.grbIpAddress.ResumeLayout(false);
            this.grbIpAddress.PerformLayout();
            this.pnlFunc.ResumeLayout(false);
            this.pnlFuncBtn.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabIPConfig;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnAdvance;
        private System.Windows.Forms.RadioButton rdbFixIP;
        private System.Windows.Forms.GroupBox grbIpAddress;
        private System.Windows.Forms.Label lblIP;
        private System.Windows.Forms.RadioButton rdbDHCP;
        private System.Windows.Forms.TextBox txtIPAddr;
        private System.Windows.Forms.TextBox txtGateway;
        private System.Windows.Forms.Label lblGateway;
        private System.Windows.Forms.TextBox txtSubMask;
        private System.Windows.Forms.Label lblMask;
        private System.Windows.Forms.Panel pnlDhcpOpt;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblWaiting;
        private System.Windows.Forms.Label lblAdapterName;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel pnlFunc;
        private System.Windows.Forms.Panel pnlFuncBtn;
        private System.Windows.Forms.Label lblStatus;
    }
}
