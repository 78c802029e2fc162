namespace DMP.MPC
{
    partial class MpcChannelLineCtrl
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
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 元件設計工具產生的程式碼

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.lblHorizontalLine1 = new System.Windows.Forms.Label();
            this.cmsChannelLine = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.tsmiDeleteChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiConfigChannel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.lblHorizontalLine2 = new System.Windows.Forms.Label();
            this.lblVerticalLine = new System.Windows.Forms.Label();
            this.cmsDriver = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.tsmiDeleteDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiDriverProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer( this.components );
            this.cmsChannelLine.SuspendLayout();
            this.cmsDriver.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHorizontalLine1
            // 
            this.lblHorizontalLine1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblHorizontalLine1.ContextMenuStrip = this.cmsChannelLine;
            this.lblHorizontalLine1.Location = new System.Drawing.Point( 29, 21 );
            this.lblHorizontalLine1.Name = "lblHorizontalLine1";
            this.lblHorizontalLine1.Size = new System.Drawing.Size( 75, 23 );
            this.lblHorizontalLine1.TabIndex = 0;
            this.lblHorizontalLine1.MouseLeave += new System.EventHandler( this.labelLine1_MouseLeave );
            this.lblHorizontalLine1.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lblLine_MouseDown );
            this.lblHorizontalLine1.MouseClick += new System.Windows.Forms.MouseEventHandler( this.lblLine_MouseClick );
            this.lblHorizontalLine1.MouseEnter += new System.EventHandler( this.labelLine1_MouseEnter );
            // 
            // cmsChannelLine
            // 
            this.cmsChannelLine.BindingContext = null;
            this.cmsChannelLine.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddDriver,
            this.toolStripSeparator1,
            this.tsmiDeleteChannel,
            this.toolStripSeparator3,
            this.tsmiConfigChannel} );
            this.cmsChannelLine.Name = "cmsChannelLine";
            this.cmsChannelLine.Size = new System.Drawing.Size( 153, 104 );
            this.cmsChannelLine.Region = null;
            // 
            // tsmiDeleteChannel
            // 
            this.tsmiDeleteChannel.Name = "tsmiDeleteChannel";
            this.tsmiDeleteChannel.Size = new System.Drawing.Size( 152, 22 );
            this.tsmiDeleteChannel.Text = "Delete Channel";
            this.tsmiDeleteChannel.Click += new System.EventHandler( this.tsmiDeleteChannel_Click );
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size( 149, 6 );
            // 
            // tsmiConfigChannel
            // 
            this.tsmiConfigChannel.Name = "tsmiConfigChannel";
            this.tsmiConfigChannel.Size = new System.Drawing.Size( 152, 22 );
            this.tsmiConfigChannel.Text = "Properties";
            this.tsmiConfigChannel.Click += new System.EventHandler( this.tsmiConfigChannel_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 149, 6 );
            // 
            // tsmiAddDriver
            // 
            this.tsmiAddDriver.Name = "tsmiAddDriver";
            this.tsmiAddDriver.Size = new System.Drawing.Size( 152, 22 );
            this.tsmiAddDriver.Text = "Add Driver";
            this.tsmiAddDriver.Click += new System.EventHandler( this.tsmiAddDriver_Click );
            // 
            // lblHorizontalLine2
            // 
            this.lblHorizontalLine2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblHorizontalLine2.ContextMenuStrip = this.cmsChannelLine;
            this.lblHorizontalLine2.Location = new System.Drawing.Point( 29, 80 );
            this.lblHorizontalLine2.Name = "lblHorizontalLine2";
            this.lblHorizontalLine2.Size = new System.Drawing.Size( 75, 23 );
            this.lblHorizontalLine2.TabIndex = 1;
            this.lblHorizontalLine2.MouseLeave += new System.EventHandler( this.labelLine1_MouseLeave );
            this.lblHorizontalLine2.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lblLine_MouseDown );
            this.lblHorizontalLine2.MouseClick += new System.Windows.Forms.MouseEventHandler( this.lblLine_MouseClick );
            this.lblHorizontalLine2.MouseEnter += new System.EventHandler( this.labelLine1_MouseEnter );
            // 
            // lblVerticalLine
            // 
            this.lblVerticalLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblVerticalLine.ContextMenuStrip = this.cmsChannelLine;
            this.lblVerticalLine.Location = new System.Drawing.Point( 119, 12 );
            this.lblVerticalLine.Name = "lblVerticalLine";
            this.lblVerticalLine.Size = new System.Drawing.Size( 25, 102 );
            this.lblVerticalLine.TabIndex = 2;
            this.lblVerticalLine.MouseLeave += new System.EventHandler( this.labelLine1_MouseLeave );
            this.lblVerticalLine.MouseDown += new System.Windows.Forms.MouseEventHandler( this.lblLine_MouseDown );
            this.lblVerticalLine.MouseEnter += new System.EventHandler( this.labelLine1_MouseEnter );
            // 
            // cmsDriver
            // 
            this.cmsDriver.BindingContext = null;
            this.cmsDriver.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeleteDriver,
            this.toolStripSeparator2,
            this.tsmiDriverProperties} );
            this.cmsDriver.Name = "cmsDriver";
            this.cmsDriver.Size = new System.Drawing.Size( 133, 54 );
            this.cmsDriver.Region = null;
            // 
            // tsmiDeleteDriver
            // 
            this.tsmiDeleteDriver.Name = "tsmiDeleteDriver";
            this.tsmiDeleteDriver.Size = new System.Drawing.Size( 132, 22 );
            this.tsmiDeleteDriver.Text = "Delete Driver";
            this.tsmiDeleteDriver.Click += new System.EventHandler( this.tsmiDeleteDriver_Click );
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size( 129, 6 );
            // 
            // tsmiDriverProperties
            // 
            this.tsmiDriverProperties.Name = "tsmiDriverProperties";
            this.tsmiDriverProperties.Size = new System.Drawing.Size( 132, 22 );
            this.tsmiDriverProperties.Text = "Properties";
            this.tsmiDriverProperties.Click += new System.EventHandler( this.tsmiDriverProperties_Click );
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler( this.timer1_Tick );
            // 
            // MpcChannelLineCtrl
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Pane;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ContextMenuStrip = this.cmsChannelLine;
            this.Controls.Add( this.lblVerticalLine );
            this.Controls.Add( this.lblHorizontalLine2 );
            this.Controls.Add( this.lblHorizontalLine1 );
            this.ForeColor = System.Drawing.Color.Transparent;
            this.Margin = new System.Windows.Forms.Padding( 0 );
            this.Name = "MpcChannelLineCtrl";
            this.Size = new System.Drawing.Size( 193, 165 );
            this.Click += new System.EventHandler( this.MpcChannelLineCtrl_Click );
            this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.MpcChannelLineCtrl_MouseDown );
            this.MouseEnter += new System.EventHandler( this.MpcChannelLineCtrl_MouseEnter );
            this.MouseLeave += new System.EventHandler( this.MpcChannelLineCtrl_MouseLeave );
            this.cmsChannelLine.ResumeLayout( false );
            this.cmsDriver.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.Label lblHorizontalLine1;
        private System.Windows.Forms.Label lblHorizontalLine2;
        private System.Windows.Forms.Label lblVerticalLine;
        private System.Windows.Forms.ContextMenuStrip cmsChannelLine;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddDriver;
        private System.Windows.Forms.ContextMenuStrip cmsDriver;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteDriver;
        private System.Windows.Forms.ToolStripMenuItem tsmiConfigChannel;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeleteChannel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiDriverProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.Timer timer1;

    }
}
