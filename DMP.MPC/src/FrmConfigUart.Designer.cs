namespace DMP.MPC
{
    partial class FrmConfigUart
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlUart = new System.Windows.Forms.Panel();
            this.grpSerial = new DMP.MPC.MyGroupBox();
            this.myGroupBox3 = new DMP.MPC.MyGroupBox();
            this.lblTimeout = new System.Windows.Forms.Label();
            this.txtUartTimeout = new System.Windows.Forms.TextBox();
            this.myGroupBox2 = new DMP.MPC.MyGroupBox();
            this.lblFlowControl = new System.Windows.Forms.Label();
            this.lblUartInterface = new System.Windows.Forms.Label();
            this.lblStopBits = new System.Windows.Forms.Label();
            this.cboOpMode = new System.Windows.Forms.ComboBox();
            this.lblParity = new System.Windows.Forms.Label();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.lblDatabits = new System.Windows.Forms.Label();
            this.cboDataBits = new System.Windows.Forms.ComboBox();
            this.lblBaudrate = new System.Windows.Forms.Label();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.cboStopBits = new System.Windows.Forms.ComboBox();
            this.cboFlowControl = new System.Windows.Forms.ComboBox();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlUart.SuspendLayout();
            this.grpSerial.SuspendLayout();
            this.myGroupBox3.SuspendLayout();
            this.myGroupBox2.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlUart
            // 
            this.pnlUart.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlUart.Controls.Add(this.grpSerial);
            this.pnlUart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUart.Location = new System.Drawing.Point(0, 0);
            this.pnlUart.Name = "pnlUart";
            this.pnlUart.Size = new System.Drawing.Size(281, 366);
            this.pnlUart.TabIndex = 2;
            // 
            // grpSerial
            // 
            this.grpSerial.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.grpSerial.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.grpSerial.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.grpSerial.BorderColor = System.Drawing.Color.DarkGray;
            this.grpSerial.BorderThickness = 1F;
            this.grpSerial.Controls.Add(this.myGroupBox3);
            this.grpSerial.Controls.Add(this.myGroupBox2);
            this.grpSerial.CustomGroupBoxColor = System.Drawing.Color.White;
            this.grpSerial.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpSerial.GroupImage = null;
            this.grpSerial.GroupTitle = "Serial Port";
            this.grpSerial.Location = new System.Drawing.Point(12, 12);
            this.grpSerial.Name = "grpSerial";
            this.grpSerial.Padding = new System.Windows.Forms.Padding(20);
            this.grpSerial.PaintGroupBox = false;
            this.grpSerial.PaintTileBorder = false;
            this.grpSerial.RoundCorners = 3;
            this.grpSerial.ShadowColor = System.Drawing.Color.DarkGray;
            this.grpSerial.ShadowControl = false;
            this.grpSerial.ShadowThickness = 3;
            this.grpSerial.Size = new System.Drawing.Size(257, 314);
            this.grpSerial.TabIndex = 1;
            // 
            // myGroupBox3
            // 
            this.myGroupBox3.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox3.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.myGroupBox3.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox3.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox3.BorderThickness = 1F;
            this.myGroupBox3.Controls.Add(this.lblTimeout);
            this.myGroupBox3.Controls.Add(this.txtUartTimeout);
            this.myGroupBox3.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox3.GroupImage = null;
            this.myGroupBox3.GroupTitle = "Extra Settings:";
            this.myGroupBox3.Location = new System.Drawing.Point(14, 245);
            this.myGroupBox3.Name = "myGroupBox3";
            this.myGroupBox3.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox3.PaintGroupBox = false;
            this.myGroupBox3.PaintTileBorder = false;
            this.myGroupBox3.RoundCorners = 3;
            this.myGroupBox3.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox3.ShadowControl = false;
            this.myGroupBox3.ShadowThickness = 3;
            this.myGroupBox3.Size = new System.Drawing.Size(226, 55);
            this.myGroupBox3.TabIndex = 1;
            // 
            // lblTimeout
            // 
            this.lblTimeout.Location = new System.Drawing.Point(10, 23);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(65, 22);
            this.lblTimeout.TabIndex = 53;
            this.lblTimeout.Text = "Timeout:";
            this.lblTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtUartTimeout
            // 
            this.txtUartTimeout.Location = new System.Drawing.Point(98, 23);
            this.txtUartTimeout.Margin = new System.Windows.Forms.Padding(0);
            this.txtUartTimeout.Name = "txtUartTimeout";
            this.txtUartTimeout.Size = new System.Drawing.Size(118, 21);
            this.txtUartTimeout.TabIndex = 52;
            // 
            // myGroupBox2
            // 
            this.myGroupBox2.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.myGroupBox2.BackgroundGradientColor = System.Drawing.Color.Transparent;
            this.myGroupBox2.BackgroundGradientMode = DMP.MPC.MyGroupBox.GroupBoxGradientMode.None;
            this.myGroupBox2.BorderColor = System.Drawing.Color.DarkGray;
            this.myGroupBox2.BorderThickness = 1F;
            this.myGroupBox2.Controls.Add(this.lblFlowControl);
            this.myGroupBox2.Controls.Add(this.lblUartInterface);
            this.myGroupBox2.Controls.Add(this.lblStopBits);
            this.myGroupBox2.Controls.Add(this.cboOpMode);
            this.myGroupBox2.Controls.Add(this.lblParity);
            this.myGroupBox2.Controls.Add(this.cboParity);
            this.myGroupBox2.Controls.Add(this.lblDatabits);
            this.myGroupBox2.Controls.Add(this.cboDataBits);
            this.myGroupBox2.Controls.Add(this.lblBaudrate);
            this.myGroupBox2.Controls.Add(this.cboBaudRate);
            this.myGroupBox2.Controls.Add(this.cboStopBits);
            this.myGroupBox2.Controls.Add(this.cboFlowControl);
            this.myGroupBox2.CustomGroupBoxColor = System.Drawing.Color.White;
            this.myGroupBox2.GroupImage = null;
            this.myGroupBox2.GroupTitle = "Communication Settings:";
            this.myGroupBox2.Location = new System.Drawing.Point(14, 23);
            this.myGroupBox2.Name = "myGroupBox2";
            this.myGroupBox2.Padding = new System.Windows.Forms.Padding(20);
            this.myGroupBox2.PaintGroupBox = false;
            this.myGroupBox2.PaintTileBorder = false;
            this.myGroupBox2.RoundCorners = 3;
            this.myGroupBox2.ShadowColor = System.Drawing.Color.DarkGray;
            this.myGroupBox2.ShadowControl = false;
            this.myGroupBox2.ShadowThickness = 3;
            this.myGroupBox2.Size = new System.Drawing.Size(229, 216);
            this.myGroupBox2.TabIndex = 0;
            // 
            // lblFlowControl
            // 
            this.lblFlowControl.Location = new System.Drawing.Point(9, 178);
            this.lblFlowControl.Name = "lblFlowControl";
            this.lblFlowControl.Size = new System.Drawing.Size(85, 22);
            this.lblFlowControl.TabIndex = 62;
            this.lblFlowControl.Text = "Flow control:";
            this.lblFlowControl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUartInterface
            // 
            this.lblUartInterface.Location = new System.Drawing.Point(9, 27);
            this.lblUartInterface.Name = "lblUartInterface";
            this.lblUartInterface.Size = new System.Drawing.Size(65, 22);
            this.lblUartInterface.TabIndex = 43;
            this.lblUartInterface.Text = "Interface:";
            this.lblUartInterface.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStopBits
            // 
            this.lblStopBits.Location = new System.Drawing.Point(9, 149);
            this.lblStopBits.Name = "lblStopBits";
            this.lblStopBits.Size = new System.Drawing.Size(65, 22);
            this.lblStopBits.TabIndex = 61;
            this.lblStopBits.Text = "Stop bits:";
            this.lblStopBits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboOpMode
            // 
            this.cboOpMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOpMode.FormattingEnabled = true;
            this.cboOpMode.Items.AddRange(new object[] {
            "RS232",
            "RS422",
            "RS485-2WIRE",
            "RS485-4WIRE"});
            this.cboOpMode.Location = new System.Drawing.Point(98, 29);
            this.cboOpMode.Margin = new System.Windows.Forms.Padding(0);
            this.cboOpMode.Name = "cboOpMode";
            this.cboOpMode.Size = new System.Drawing.Size(118, 23);
            this.cboOpMode.TabIndex = 45;
            // 
            // lblParity
            // 
            this.lblParity.Location = new System.Drawing.Point(9, 118);
            this.lblParity.Name = "lblParity";
            this.lblParity.Size = new System.Drawing.Size(65, 22);
            this.lblParity.TabIndex = 60;
            this.lblParity.Text = "Parity:";
            this.lblParity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboParity
            // 
            this.cboParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParity.FormattingEnabled = true;
            this.cboParity.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd",
            "Mark",
            "Space"});
            this.cboParity.Location = new System.Drawing.Point(98, 118);
            this.cboParity.Margin = new System.Windows.Forms.Padding(0);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(118, 23);
            this.cboParity.TabIndex = 55;
            // 
            // lblDatabits
            // 
            this.lblDatabits.Location = new System.Drawing.Point(9, 89);
            this.lblDatabits.Name = "lblDatabits";
            this.lblDatabits.Size = new System.Drawing.Size(65, 22);
            this.lblDatabits.TabIndex = 59;
            this.lblDatabits.Text = "Data bits:";
            this.lblDatabits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboDataBits
            // 
            this.cboDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDataBits.FormattingEnabled = true;
            this.cboDataBits.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8"});
            this.cboDataBits.Location = new System.Drawing.Point(98, 89);
            this.cboDataBits.Margin = new System.Windows.Forms.Padding(0);
            this.cboDataBits.Name = "cboDataBits";
            this.cboDataBits.Size = new System.Drawing.Size(118, 23);
            this.cboDataBits.TabIndex = 54;
            // 
            // lblBaudrate
            // 
            this.lblBaudrate.Location = new System.Drawing.Point(10, 59);
            this.lblBaudrate.Name = "lblBaudrate";
            this.lblBaudrate.Size = new System.Drawing.Size(86, 22);
            this.lblBaudrate.TabIndex = 58;
            this.lblBaudrate.Text = "Baud rate:";
            this.lblBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBaudRate.FormattingEnabled = true;
            this.cboBaudRate.Items.AddRange(new object[] {
            "1200",
            "1800",
            "2400",
            "4800",
            "7200",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200",
            "230400",
            "460800",
            "921600"});
            this.cboBaudRate.Location = new System.Drawing.Point(98, 58);
            this.cboBaudRate.Margin = new System.Windows.Forms.Padding(0);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(118, 23);
            this.cboBaudRate.TabIndex = 53;
            // 
            // cboStopBits
            // 
            this.cboStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStopBits.FormattingEnabled = true;
            this.cboStopBits.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cboStopBits.Location = new System.Drawing.Point(97, 149);
            this.cboStopBits.Margin = new System.Windows.Forms.Padding(0);
            this.cboStopBits.Name = "cboStopBits";
            this.cboStopBits.Size = new System.Drawing.Size(119, 23);
            this.cboStopBits.TabIndex = 56;
            // 
            // cboFlowControl
            // 
            this.cboFlowControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFlowControl.FormattingEnabled = true;
            this.cboFlowControl.Items.AddRange(new object[] {
            "None",
            "Hardware",
            "Software"});
            this.cboFlowControl.Location = new System.Drawing.Point(97, 178);
            this.cboFlowControl.Margin = new System.Windows.Forms.Padding(0);
            this.cboFlowControl.Name = "cboFlowControl";
            this.cboFlowControl.Size = new System.Drawing.Size(118, 23);
            this.cboFlowControl.TabIndex = 57;
            // 
            // pnlButton
            // 
            this.pnlButton.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlButton.Controls.Add(this.btnOK);
            this.pnlButton.Controls.Add(this.btnCancel);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 328);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(281, 38);
            this.pnlButton.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(143, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(209, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmConfigUart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(281, 366);
            this.Controls.Add(this.pnlButton);
            this.Controls.Add(this.pnlUart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfigUart";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configuring a Serial Port";
            this.pnlUart.ResumeLayout(false);
            this.grpSerial.ResumeLayout(false);
            this.myGroupBox3.ResumeLayout(false);
            this.myGroupBox3.PerformLayout();
            this.myGroupBox2.ResumeLayout(false);
            this.pnlButton.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlUart;
        private System.Windows.Forms.Label lblFlowControl;
        private System.Windows.Forms.Label lblStopBits;
        private System.Windows.Forms.Label lblParity;
        private System.Windows.Forms.Label lblDatabits;
        private System.Windows.Forms.Label lblBaudrate;
        private System.Windows.Forms.ComboBox cboStopBits;
        private System.Windows.Forms.ComboBox cboFlowControl;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.ComboBox cboDataBits;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboOpMode;
        private System.Windows.Forms.Label lblUartInterface;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.TextBox txtUartTimeout;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private MyGroupBox grpSerial;
        private MyGroupBox myGroupBox3;
        private MyGroupBox myGroupBox2;
    }
}
