namespace DMP.MPC
{
    partial class MpcBoardCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.picBoard = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.picArrow1 = new System.Windows.Forms.PictureBox();
            this.picArrow2 = new System.Windows.Forms.PictureBox();
            this.pnlEthernet = new System.Windows.Forms.Panel();
            this.pnlSerial = new System.Windows.Forms.Panel();
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.cmsPortCtrl = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiPortProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.picBoard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picArrow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picArrow2)).BeginInit();
            this.cmsPortCtrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // picBoard
            // 
            this.picBoard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picBoard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoard.Controls.Add(this.panel1);
            this.picBoard.Location = new System.Drawing.Point(73, 96);
            this.picBoard.Name = "picBoard";
            this.picBoard.Size = new System.Drawing.Size(253, 158);
            this.picBoard.TabIndex = 4;
            this.picBoard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoard_MouseMove);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(251, 156);
            this.panel1.TabIndex = 0;
            // 
            // picArrow1
            // 
            this.picArrow1.BackColor = System.Drawing.Color.Transparent;
            this.picArrow1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picArrow1.Location = new System.Drawing.Point(293, 294);
            this.picArrow1.Name = "picArrow1";
            this.picArrow1.Size = new System.Drawing.Size(49, 32);
            this.picArrow1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picArrow1.TabIndex = 5;
            this.picArrow1.TabStop = false;
            this.picArrow1.MouseLeave += new System.EventHandler(this.picRightArrow_MouseLeave);
            this.picArrow1.Click += new System.EventHandler(this.picArrow_Click);
            this.picArrow1.MouseEnter += new System.EventHandler(this.picRightArrow_MouseEnter);
            // 
            // picArrow2
            // 
            this.picArrow2.BackColor = System.Drawing.Color.Transparent;
            this.picArrow2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picArrow2.Location = new System.Drawing.Point(73, 294);
            this.picArrow2.Name = "picArrow2";
            this.picArrow2.Size = new System.Drawing.Size(73, 32);
            this.picArrow2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picArrow2.TabIndex = 6;
            this.picArrow2.TabStop = false;
            this.picArrow2.MouseLeave += new System.EventHandler(this.picLeftArrow_MouseLeave);
            this.picArrow2.Click += new System.EventHandler(this.picArrow_Click);
            this.picArrow2.MouseEnter += new System.EventHandler(this.picLeftArrow_MouseEnter);
            // 
            // pnlEthernet
            // 
            this.pnlEthernet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlEthernet.Location = new System.Drawing.Point(63, 31);
            this.pnlEthernet.Name = "pnlEthernet";
            this.pnlEthernet.Size = new System.Drawing.Size(40, 29);
            this.pnlEthernet.TabIndex = 7;
            // 
            // pnlSerial
            // 
            this.pnlSerial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlSerial.Location = new System.Drawing.Point(293, 34);
            this.pnlSerial.Name = "pnlSerial";
            this.pnlSerial.Size = new System.Drawing.Size(33, 26);
            this.pnlSerial.TabIndex = 8;
            // 
            // lblDeviceID
            // 
            this.lblDeviceID.AutoSize = true;
            this.lblDeviceID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceID.Location = new System.Drawing.Point(145, 34);
            this.lblDeviceID.Name = "lblDeviceID";
            this.lblDeviceID.Size = new System.Drawing.Size(104, 16);
            this.lblDeviceID.TabIndex = 9;
            this.lblDeviceID.Text = "255.255.255.255";
            // 
            // cmsPortCtrl
            // 
            this.cmsPortCtrl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPortProperties});
            this.cmsPortCtrl.Name = "cmsPortCtrl";
            this.cmsPortCtrl.Size = new System.Drawing.Size(153, 48);
            // 
            // tsmiPortProperties
            // 
            this.tsmiPortProperties.Name = "tsmiPortProperties";
            this.tsmiPortProperties.Size = new System.Drawing.Size(152, 22);
            this.tsmiPortProperties.Text = "Properties";
            this.tsmiPortProperties.Click += new System.EventHandler(this.tsmiPortProperties_Click);
            // 
            // MpcBoardCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.lblDeviceID);
            this.Controls.Add(this.pnlSerial);
            this.Controls.Add(this.picArrow1);
            this.Controls.Add(this.pnlEthernet);
            this.Controls.Add(this.picBoard);
            this.Controls.Add(this.picArrow2);
            this.DoubleBuffered = true;
            this.Name = "MpcBoardCtrl";
            this.Size = new System.Drawing.Size(399, 374);
            this.SizeChanged += new System.EventHandler(this.MpcBoardCtrl_SizeChanged);
            this.picBoard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picArrow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picArrow2)).EndInit();
            this.cmsPortCtrl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel picBoard;
        private System.Windows.Forms.PictureBox picArrow1;
        private System.Windows.Forms.PictureBox picArrow2;
        private System.Windows.Forms.Panel pnlEthernet;
        private System.Windows.Forms.Panel pnlSerial;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblDeviceID;
        private System.Windows.Forms.ContextMenuStrip cmsPortCtrl;
        private System.Windows.Forms.ToolStripMenuItem tsmiPortProperties;
    }
}
