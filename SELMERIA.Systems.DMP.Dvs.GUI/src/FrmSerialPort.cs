/*
 * Shows a device's serial ports as tab pages and lets the user change each port's line settings.
 * Reload and Refresh send SERI_QUERY through DeviceAppAgent. SeriMsgsHandler collects one
 * SerialQueryElement per SERI_QUERY_STR reply in mSeriList. On SERI_QUERY_END it sorts them and
 * builds one page per port, modelled on the designer controls of the hidden template page tpPage.
 * Apply encodes the selected page's controls as one space-separated SERI_SET_ATTR parameter, and
 * the device's reply triggers a fresh query. mCurrentSelectedIndex carries the chosen tab across
 * that round trip, and RegisterHandlers, which the constructor does not call, binds the three
 * reply keys.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;


namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>	
    /// Serial Port setting UI
    /// </summary>
    public class FrmSerialPort : NonCloseForm, InterfaceDvsFuncForm
    {
        #region GUI Definition
        /// <summary>
        /// These designer fields form the template layout. ParseSeriInfoAndDisplay builds each port
        /// page from new controls paired with these by role, and btnApply_Click and
        /// AdjustControlsPos find the per-page controls by these same names.
        /// </summary>
        private System.Windows.Forms.TabControl tbcSerial;
        private System.Windows.Forms.TabPage tpPage;
        private System.Windows.Forms.GroupBox grbOption;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label lblStopBit;
        private System.Windows.Forms.Label lblParity;
        private System.Windows.Forms.Label lblDataBits;
        private System.Windows.Forms.Label lblBaud;
        private System.Windows.Forms.GroupBox grbFlowCtrl;
        private System.Windows.Forms.RadioButton rdbDtrOff;
        private System.Windows.Forms.GroupBox grbOutState;
        private System.Windows.Forms.Panel pnlDTR;
        private System.Windows.Forms.RadioButton rdbDtrOn;
        private System.Windows.Forms.Label lblDTR;
        private System.Windows.Forms.CheckBox chbXONF;
        private System.Windows.Forms.CheckBox chbRCTS;
        private System.Windows.Forms.Panel pnlRTS;
        private System.Windows.Forms.RadioButton rdbRtsOff;
        private System.Windows.Forms.RadioButton rdbRtsOn;
        private System.Windows.Forms.Label lblRTS;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.ComboBox cboOpMode;
        private System.Windows.Forms.ComboBox cboStopBits;
        private System.Windows.Forms.ComboBox cboParity;
        private System.Windows.Forms.ComboBox cboDataBits;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlFunc;
        private System.Windows.Forms.Panel pnlFuncBtn;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel pnlUp;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Release all resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: the components container is released only on an explicit
            // Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Generate by Visual Studio 2005
        /// <summary>
        /// Builds the template page and the bottom button strip. tbcSerial starts hidden and is
        /// made visible only when the first port page is built.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(FrmSerialPort));
            this.tbcSerial = new System.Windows.Forms.TabControl();
            this.tpPage = new System.Windows.Forms.TabPage();
            this.grbOutState = new System.Windows.Forms.GroupBox();
            this.pnlRTS = new System.Windows.Forms.Panel();
            this.rdbRtsOff = new System.Windows.Forms.RadioButton();
            this.rdbRtsOn = new System.Windows.Forms.RadioButton();
            this.lblRTS = new System.Windows.Forms.Label();
            this.pnlDTR = new System.Windows.Forms.Panel();
            this.rdbDtrOff = new System.Windows.Forms.RadioButton();
            this.rdbDtrOn = new System.Windows.Forms.RadioButton();
            this.lblDTR = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.grbFlowCtrl = new System.Windows.Forms.GroupBox();
            this.chbXONF = new System.Windows.Forms.CheckBox();
            this.chbRCTS = new System.Windows.Forms.CheckBox();
            this.grbOption = new System.Windows.Forms.GroupBox();
            this.cboStopBits = new System.Windows.Forms.ComboBox();
            this.lblStopBit = new System.Windows.Forms.Label();
            this.cboParity = new System.Windows.Forms.ComboBox();
            this.lblParity = new System.Windows.Forms.Label();
            this.cboDataBits = new System.Windows.Forms.ComboBox();
            this.lblDataBits = new System.Windows.Forms.Label();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.lblBaud = new System.Windows.Forms.Label();
            this.cboOpMode = new System.Windows.Forms.ComboBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlFunc = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlFuncBtn = new System.Windows.Forms.Panel();
            this.pnlUp = new System.Windows.Forms.Panel();
            this.tbcSerial.SuspendLayout();
            this.tpPage.SuspendLayout();
            this.grbOutState.SuspendLayout();
            this.pnlRTS.SuspendLayout();
            this.pnlDTR.SuspendLayout();
            this.grbFlowCtrl.SuspendLayout();
            this.grbOption.SuspendLayout();
            this.pnlFunc.SuspendLayout();
            this.pnlFuncBtn.SuspendLayout();
            this.pnlUp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcSerial
            // 
            this.tbcSerial.Controls.Add(this.tpPage);
            this.tbcSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbcSerial.Location = new System.Drawing.Point(0, 0);
            this.tbcSerial.Margin = new System.Windows.Forms.Padding(12);
            this.tbcSerial.Multiline = true;
            this.tbcSerial.Name = "tbcSerial";
            this.tbcSerial.SelectedIndex = 0;
            this.tbcSerial.Size = new System.Drawing.Size(492, 410);
            this.tbcSerial.TabIndex = 0;
            this.tbcSerial.Visible = false;
            this.tbcSerial.SelectedIndexChanged += new System.EventHandler(this.tbcSerial_SelectedIndexChanged);
            // 
            // tpPage
            // 
            this.tpPage.Controls.Add(this.grbOutState);
            this.tpPage.Controls.Add(this.btnApply);
            this.tpPage.Controls.Add(this.grbFlowCtrl);
            this.tpPage.Controls.Add(this.grbOption);
            this.tpPage.Location = new System.Drawing.Point(4, 25);
            this.tpPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tpPage.Name = "tpPage";
            this.tpPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tpPage.Size = new System.Drawing.Size(484, 381);
            this.tpPage.TabIndex = 0;
            this.tpPage.Text = "tpPage";
            this.tpPage.UseVisualStyleBackColor = true;
            // 
            // grbOutState
            // 
            this.grbOutState.Controls.Add(this.pnlRTS);
            this.grbOutState.Controls.Add(this.pnlDTR);
            this.grbOutState.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grbOutState.Location = new System.Drawing.Point(336, 140);
            this.grbOutState.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbOutState.Name = "grbOutState";
            this.grbOutState.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbOutState.Size = new System.Drawing.Size(140, 180);
            this.grbOutState.TabIndex = 2;
            this.grbOutState.TabStop = false;
            this.grbOutState.Text = "Output State";
            this.grbOutState.Visible = false;
            // 
            // pnlRTS
            // 
            this.pnlRTS.Controls.Add(this.rdbRtsOff);
            this.pnlRTS.Controls.Add(this.rdbRtsOn);
            this.pnlRTS.Controls.Add(this.lblRTS);
            this.pnlRTS.Location = new System.Drawing.Point(7, 57);
            this.pnlRTS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlRTS.Name = "pnlRTS";
            this.pnlRTS.Size = new System.Drawing.Size(162, 32);
            this.pnlRTS.TabIndex = 1;
            // 
            // rdbRtsOff
            // 
            this.rdbRtsOff.AutoSize = true;
            this.rdbRtsOff.Location = new System.Drawing.Point(96, 7);
            this.rdbRtsOff.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbRtsOff.Name = "rdbRtsOff";
            this.rdbRtsOff.Size = new System.Drawing.Size(52, 20);
            this.rdbRtsOff.TabIndex = 3;
            this.rdbRtsOff.TabStop = true;
            this.rdbRtsOff.Text = "OFF";
            this.rdbRtsOff.UseVisualStyleBackColor = true;
            // 
            // rdbRtsOn
            // 
            this.rdbRtsOn.AutoSize = true;
            this.rdbRtsOn.Checked = true;
            this.rdbRtsOn.Location = new System.Drawing.Point(45, 7);
            this.rdbRtsOn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbRtsOn.Name = "rdbRtsOn";
            this.rdbRtsOn.Size = new System.Drawing.Size(45, 20);
            this.rdbRtsOn.TabIndex = 1;
            this.rdbRtsOn.TabStop = true;
            this.rdbRtsOn.Text = "ON";
            this.rdbRtsOn.UseVisualStyleBackColor = true;
            // 
            // lblRTS
            // 
            this.lblRTS.AutoSize = true;
            this.lblRTS.Location = new System.Drawing.Point(3, 7);
            this.lblRTS.Name = "lblRTS";
            this.lblRTS.Size = new System.Drawing.Size(33, 16);
            this.lblRTS.TabIndex = 0;
            this.lblRTS.Text = "RTS";
            // 
            // pnlDTR
            // 
            this.pnlDTR.Controls.Add(this.rdbDtrOff);
            this.pnlDTR.Controls.Add(this.rdbDtrOn);
            this.pnlDTR.Controls.Add(this.lblDTR);
            this.pnlDTR.Location = new System.Drawing.Point(7, 23);
            this.pnlDTR.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.pnlDTR.Name = "pnlDTR";
            this.pnlDTR.Size = new System.Drawing.Size(162, 37);
            this.pnlDTR.TabIndex = 0;
            // 
            // rdbDtrOff
            // 
            this.rdbDtrOff.AutoSize = true;
            this.rdbDtrOff.Location = new System.Drawing.Point(96, 5);
            this.rdbDtrOff.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbDtrOff.Name = "rdbDtrOff";
            this.rdbDtrOff.Size = new System.Drawing.Size(52, 20);
            this.rdbDtrOff.TabIndex = 3;
            this.rdbDtrOff.TabStop = true;
            this.rdbDtrOff.Text = "OFF";
            this.rdbDtrOff.UseVisualStyleBackColor = true;
            // 
            // rdbDtrOn
            // 
            this.rdbDtrOn.AutoSize = true;
            this.rdbDtrOn.Checked = true;
            this.rdbDtrOn.Location = new System.Drawing.Point(45, 5);
            this.rdbDtrOn.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.rdbDtrOn.Name = "rdbDtrOn";
            this.rdbDtrOn.Size = new System.Drawing.Size(45, 20);
            this.rdbDtrOn.TabIndex = 1;
            this.rdbDtrOn.TabStop = true;
            this.rdbDtrOn.Text = "ON";
            this.rdbDtrOn.UseVisualStyleBackColor = true;
            // 
            // lblDTR
            // 
            this.lblDTR.AutoSize = true;
            this.lblDTR.Location = new System.Drawing.Point(3, 6);
            this.lblDTR.Name = "lblDTR";
            this.lblDTR.Size = new System.Drawing.Size(33, 16);
            this.lblDTR.TabIndex = 0;
            this.lblDTR.Text = "DTR";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(255, 307);
            this.btnApply.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(60, 25);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply Change";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // grbFlowCtrl
            // 
            this.grbFlowCtrl.Controls.Add(this.chbXONF);
            this.grbFlowCtrl.Controls.Add(this.chbRCTS);
            this.grbFlowCtrl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grbFlowCtrl.Location = new System.Drawing.Point(8, 231);
            this.grbFlowCtrl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbFlowCtrl.Name = "grbFlowCtrl";
            this.grbFlowCtrl.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbFlowCtrl.Size = new System.Drawing.Size(307, 67);
            this.grbFlowCtrl.TabIndex = 1;
            this.grbFlowCtrl.TabStop = false;
            this.grbFlowCtrl.Text = "Flow Control";
            // 
            // chbXONF
            // 
            this.chbXONF.Location = new System.Drawing.Point(118, 23);
            this.chbXONF.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chbXONF.Name = "chbXONF";
            this.chbXONF.Size = new System.Drawing.Size(90, 32);
            this.chbXONF.TabIndex = 2;
            this.chbXONF.Text = "XON/XOFF";
            this.chbXONF.UseVisualStyleBackColor = true;
            // 
            // chbRCTS
            // 
            this.chbRCTS.Location = new System.Drawing.Point(17, 23);
            this.chbRCTS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chbRCTS.Name = "chbRCTS";
            this.chbRCTS.Size = new System.Drawing.Size(91, 34);
            this.chbRCTS.TabIndex = 0;
            this.chbRCTS.Text = "RTS/CTS";
            this.chbRCTS.UseVisualStyleBackColor = true;
            // 
            // grbOption
            // 
            this.grbOption.Controls.Add(this.cboStopBits);
            this.grbOption.Controls.Add(this.lblStopBit);
            this.grbOption.Controls.Add(this.cboParity);
            this.grbOption.Controls.Add(this.lblParity);
            this.grbOption.Controls.Add(this.cboDataBits);
            this.grbOption.Controls.Add(this.lblDataBits);
            this.grbOption.Controls.Add(this.cboBaudRate);
            this.grbOption.Controls.Add(this.lblBaud);
            this.grbOption.Controls.Add(this.cboOpMode);
            this.grbOption.Controls.Add(this.lblMode);
            this.grbOption.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.grbOption.Location = new System.Drawing.Point(8, 8);
            this.grbOption.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbOption.Name = "grbOption";
            this.grbOption.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grbOption.Size = new System.Drawing.Size(307, 215);
            this.grbOption.TabIndex = 0;
            this.grbOption.TabStop = false;
            this.grbOption.Text = "Options";
            // 
            // cboStopBits
            // 
            this.cboStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStopBits.FormattingEnabled = true;
            this.cboStopBits.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cboStopBits.Location = new System.Drawing.Point(124, 167);
            this.cboStopBits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboStopBits.Name = "cboStopBits";
            this.cboStopBits.Size = new System.Drawing.Size(140, 24);
            this.cboStopBits.TabIndex = 8;
            // 
            // lblStopBit
            // 
            this.lblStopBit.AutoSize = true;
            this.lblStopBit.Location = new System.Drawing.Point(54, 172);
            this.lblStopBit.Name = "lblStopBit";
            this.lblStopBit.Size = new System.Drawing.Size(70, 16);
            this.lblStopBit.TabIndex = 4;
            this.lblStopBit.Text = "Stop Bits :";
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
            this.cboParity.Location = new System.Drawing.Point(124, 132);
            this.cboParity.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboParity.Name = "cboParity";
            this.cboParity.Size = new System.Drawing.Size(140, 24);
            this.cboParity.TabIndex = 7;
            // 
            // lblParity
            // 
            this.lblParity.AutoSize = true;
            this.lblParity.Location = new System.Drawing.Point(72, 143);
            this.lblParity.Name = "lblParity";
            this.lblParity.Size = new System.Drawing.Size(50, 16);
            this.lblParity.TabIndex = 3;
            this.lblParity.Text = "Parity :";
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
            this.cboDataBits.Location = new System.Drawing.Point(124, 97);
            this.cboDataBits.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboDataBits.Name = "cboDataBits";
            this.cboDataBits.Size = new System.Drawing.Size(140, 24);
            this.cboDataBits.TabIndex = 6;
            // 
            // lblDataBits
            // 
            this.lblDataBits.AutoSize = true;
            this.lblDataBits.Location = new System.Drawing.Point(55, 108);
            this.lblDataBits.Name = "lblDataBits";
            this.lblDataBits.Size = new System.Drawing.Size(70, 16);
            this.lblDataBits.TabIndex = 2;
            this.lblDataBits.Text = "Data Bits :";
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
            this.cboBaudRate.Location = new System.Drawing.Point(124, 63);
            this.cboBaudRate.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(140, 24);
            this.cboBaudRate.TabIndex = 5;
            // 
            // lblBaud
            // 
            this.lblBaud.AutoSize = true;
            this.lblBaud.Location = new System.Drawing.Point(47, 68);
            this.lblBaud.Name = "lblBaud";
            this.lblBaud.Size = new System.Drawing.Size(77, 16);
            this.lblBaud.TabIndex = 1;
            this.lblBaud.Text = "Baud Rate :";
            // 
            // cboOpMode
            // 
            this.cboOpMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOpMode.FormattingEnabled = true;
            this.cboOpMode.Items.AddRange(new object[] {
            "RS232",
            "RS422",
            "RS485 2-Wire",
            "RS485 4-Wire"});
            this.cboOpMode.Location = new System.Drawing.Point(124, 28);
            this.cboOpMode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.cboOpMode.Name = "cboOpMode";
            this.cboOpMode.Size = new System.Drawing.Size(140, 24);
            this.cboOpMode.TabIndex = 4;
            this.cboOpMode.SelectionChangeCommitted += new System.EventHandler(this.cbo_SelectionChangeCommitted);
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(14, 33);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(108, 16);
            this.lblMode.TabIndex = 0;
            this.lblMode.Text = "Operation Mode :";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(125, 4);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(60, 25);
            this.btnRefresh.TabIndex = 3;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(191, 4);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(60, 25);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "Close";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(147, 3);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlFunc
            // 
            this.pnlFunc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlFunc.Controls.Add(this.btnCancel);
            this.pnlFunc.Controls.Add(this.lblStatus);
            this.pnlFunc.Controls.Add(this.pnlFuncBtn);
            this.pnlFunc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFunc.Location = new System.Drawing.Point(0, 410);
            this.pnlFunc.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.pnlFunc.Name = "pnlFunc";
            this.pnlFunc.Size = new System.Drawing.Size(492, 35);
            this.pnlFunc.TabIndex = 5;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(3, 2);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(84, 27);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.Text = "Status:";
            // 
            // pnlFuncBtn
            // 
            this.pnlFuncBtn.Controls.Add(this.btnOK);
            this.pnlFuncBtn.Controls.Add(this.btnRefresh);
            this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlFuncBtn.Location = new System.Drawing.Point(227, 0);
            this.pnlFuncBtn.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.pnlFuncBtn.Name = "pnlFuncBtn";
            this.pnlFuncBtn.Size = new System.Drawing.Size(261, 31);
            this.pnlFuncBtn.TabIndex = 0;
            // 
            // pnlUp
            // 
            this.pnlUp.Controls.Add(this.tbcSerial);
            this.pnlUp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUp.Location = new System.Drawing.Point(0, 0);
            this.pnlUp.Name = "pnlUp";
            this.pnlUp.Size = new System.Drawing.Size(492, 410);
            this.pnlUp.TabIndex = 6;
            // 
            // FrmSerialPort
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 445);
            this.Controls.Add(this.pnlUp);
            this.Controls.Add(this.pnlFunc);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(150, 150);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FrmSerialPort";
            this.Text = "Serial Port Manager";
            this.Resize += new System.EventHandler(this.frmSerialPort_Resize);
            this.Controls.SetChildIndex(this.pnlFunc, 0);
            this.Controls.SetChildIndex(this.pnlUp, 0);
            this.tbcSerial.ResumeLayout(false);
            this.tpPage.ResumeLayout(false);
            this.grbOutState.ResumeLayout(false);
            this.pnlRTS.ResumeLayout(false);
            this.pnlRTS.PerformLayout();
            this.pnlDTR.ResumeLayout(false);
            this.pnlDTR.PerformLayout();
            this.grbFlowCtrl.ResumeLayout(false);
            this.grbOption.ResumeLayout(false);
            this.grbOption.PerformLayout();
            this.pnlFunc.ResumeLayout(false);
            this.pnlFuncBtn.ResumeLayout(false);
            this.pnlUp.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Application Agent
        /// </summary>
        private DeviceAppAgent mDeviceAgent = null;

        /// <summary>
        /// Serial port list
        /// </summary>
        /// <remarks>
        /// The serial ports shall be sorted by query element.
        /// Refer to member function <c>SerialQueryElement.CompareTo()</c>.
        /// </remarks>
        private ArrayList mSeriList = null;

        /// <summary>
        /// The recorded index of client, it will be focused after reload.
        /// </summary>
        private int mCurrentSelectedIndex = 0;

        /// <summary>
        /// Contructor and initialize.
        /// </summary>
        /// <param name="aDeviceAgent">Application Agent</param>
        public FrmSerialPort(DeviceAppAgent aDeviceAgent)
        {
            //Load form components.
            InitializeComponent();

            // The agent is used for every outgoing query and apply, and for registering reply
            // handlers.
            mDeviceAgent = aDeviceAgent;
            mSeriList = new ArrayList();
            // The status label is hidden from the start, so the status texts set in later handlers
            // are stored but not shown.
            this.lblStatus.Visible = false;

            // Clears the port list and keeps the tabs hidden until the first QUERY_END builds
            // them.
            resetGUI();
        }

        /// <summary>
        /// Reload.
        /// </summary>
        public override void Reload()
        {
            // This starts a fresh query. The tabs are rebuilt when QUERY_END arrives.
            SendSeriInfoMsg();
        }

        /// <summary>
        /// Register message handlers.
        /// </summary>
        public void RegisterHandlers()
        {
            //Register message handler of query strings
            mDeviceAgent.RegisterGuiHandler(
                ((int)SerialMessage.SERI_QUERY_STR).ToString(),
                this, new RecvDeviceMsgHandler(SeriMsgsHandler), false);

            //Register message handler of query end
            mDeviceAgent.RegisterGuiHandler(
                ((int)SerialMessage.SERI_QUERY_END).ToString(),
                this, new RecvDeviceMsgHandler(SeriMsgsHandler), false);

            //Register message handler of set-attribute
            mDeviceAgent.RegisterGuiHandler(
                ((int)SerialMessage.SERI_SET_ATTR).ToString(),
                this, new RecvDeviceMsgHandler(SeriMsgsHandler), false);
        }

        /// <summary>
        /// Serial messages.
        /// </summary>
        /// <param name="aSender">Sender</param>
        /// <param name="aRecvMsg">Message from server</param>
        public void SeriMsgsHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            // Both the trace object and the catch below cover every message key, so no exception
            // from parsing or display leaves this handler.
            using (MxTrace trace = new MxTrace())
            {
                try
                {
                    SerialQueryElement sqe = null;

                    // Keys arrive as decimal strings of the enum values, the same form used when
                    // registering in RegisterHandlers.
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        case (int)SerialMessage.SERI_QUERY_STR:
                            // One QUERY_STR message arrives per port. Elements accumulate until
                            // QUERY_END, and the list is cleared only by resetGUI before each
                            // query.
                            sqe = new SerialQueryElement(aRecvMsg);
                            // The element is built from the raw message. Its fields are read later
                            // as strings, such as "115200" or "-1", by ParseSeriInfoAndDisplay.
                            mSeriList.Add(sqe);
                            break;
                        case (int)SerialMessage.SERI_QUERY_END:
                            // Sorting before display keeps the tab order set by
                            // SerialQueryElement.CompareTo. mCurrentSelectedIndex relies on that
                            // order to find the same port again.
                            mSeriList.Sort();
                            // An empty list yields no pages. tbcSerial then stays hidden because
                            // only ParseSeriInfoAndDisplay makes it visible.
                            ParseSeriListAndDisplay(mSeriList);
                            // Positions the controls of whichever tab is selected right after the
                            // rebuild. Setting SelectedIndex next raises SelectedIndexChanged,
                            // which repositions again for the restored tab.
                            AdjustControlsPos();
                            lblStatus.Text = Dvs.GUI.Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
                            // This restores the tab saved by Refresh or Apply. Reload keeps
                            // whatever index was saved last.
                            tbcSerial.SelectedIndex = mCurrentSelectedIndex;
                            // Refresh is re-enabled here even when no ports arrived, because
                            // AdjustControlsPos returns early when there is no tab.
                            btnRefresh.Enabled = true;
                            break;
                        case (int)SerialMessage.SERI_SET_ATTR:
                            // After a set-attribute reply the ports are queried again, so the tabs
                            // show what the device now holds rather than what was typed.
                            SendSeriInfoMsg();
                            break;
                        default:
                            // Like any failure here, this is only logged by the catch below. The
                            // list and the buttons are left as they were.
                            throw new Exception("Received unexpected message");
                    }
                }
                catch (Exception ex)
                {
                    trace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Parse serial port list, then show to client
        /// </summary>
        /// <param name="aSeriList">Serial port list</param>
        private void ParseSeriListAndDisplay(ArrayList aSeriList)
        {
            using (MxTrace trace = new MxTrace())
            {
                bool anyFailed = false;
                // Clearing removes every page, including the designer's tpPage on the first load.
                // The template controls stay reachable through their fields and are still used for
                // pairing.
                tbcSerial.Controls.Clear();
                foreach (SerialQueryElement sqe in aSeriList)
                {
                    //Check if there is any error occurred
                    if (!ParseSeriInfoAndDisplay(sqe))
                        anyFailed = true;
                }
                // The error message appears once per load, however many ports failed.
                if (anyFailed)
                {
                    // Shown once, after all pages are built. Failed ports still get a page, with
                    // their unmatched boxes left unselected.
                    MessageBox.Show(Dvs.GUI.Properties.Resources.GUI_DVS_ERR_SERIAL_EMPTY);
                }
            }
        }

        /// <summary>
        /// Parse serial port information, then show on a tab page
        /// </summary>
        /// <param name="aSQE">Serial port information</param>
        /// <returns>True if parse and display successfully, false otherwise</returns>
        private bool ParseSeriInfoAndDisplay(SerialQueryElement aSQE)
        {
            using (MxTrace trace = new MxTrace())
            {
                TabPage tmpPage = null;
                int iTmp;
                // Only a "-1" in data bits, baud rate, parity or stop bits makes this false.
                // Operation mode and flow control are not part of this check.
                bool bRet = true;

                // Check if the GUI is recreated
                foreach (TabPage tmp in tbcSerial.Controls)
                {
                    // Pages are matched by Name, which is set to SeriPortID further down.
                    // ParseSeriListAndDisplay clears all pages first, so through that path a new
                    // page is always made.
                    if (tmp.Name.Equals(aSQE.SeriPortID))
                    {
                        tmpPage = tmp;
                        break;
                    }
                }
                if (tmpPage == null)
                {
                    tmpPage = new TabPage();
                    // The page joins the tab control before it has content. AdjustControlsPos
                    // guards against exactly this empty state.
                    tbcSerial.Controls.Add(tmpPage);
                }

                //Create GUI controls
                GroupBox grbOut = new GroupBox();		// Output state
                Panel pnlDTR = new Panel();			// DTR
                RadioButton rdbDtrOff = new RadioButton();
                RadioButton rdbDtrOn = new RadioButton();
                Label lblDTR = new Label();
                Panel pnlRTS = new Panel();			// RTS
                RadioButton rdbRtsOff = new RadioButton();
                RadioButton rdbRtsOn = new RadioButton();
                Label lblRTS = new Label();
                GroupBox grbFlow = new GroupBox();
                CheckBox chbXONF = new CheckBox();
                CheckBox chbRCTS = new CheckBox();
                GroupBox grbOption = new GroupBox();	// Options
                ComboBox cboOpMode = new ComboBox();
                // SelectionChangeCommitted fires only on a user choice, so setting Text further
                // down does not enable Apply even though the handler is already attached.
                cboOpMode.SelectionChangeCommitted += new EventHandler(cbo_SelectionChangeCommitted);
                ComboBox cboBaudRate = new ComboBox();
                cboBaudRate.SelectionChangeCommitted += new EventHandler(cbo_SelectionChangeCommitted);
                ComboBox cboDataBits = new ComboBox();
                cboDataBits.SelectionChangeCommitted += new EventHandler(cbo_SelectionChangeCommitted);
                ComboBox cboParity = new ComboBox();
                cboParity.SelectionChangeCommitted += new EventHandler(cbo_SelectionChangeCommitted);
                ComboBox cboStopBits = new ComboBox();
                cboStopBits.SelectionChangeCommitted += new EventHandler(cbo_SelectionChangeCommitted);
                Label lblStopBit = new Label();
                Label lblParity = new Label();
                Label lblDataBits = new Label();
                Label lblBaud = new Label();
                Label lblMode = new Label();
                // Each page gets its own Apply button. The change handlers find it through the
                // selected page's Controls by the name "btnApply".
                Button btnApply = new Button();

                // Stop using this controls,
                // otherwise the GUI will be inconsistent in some status.
                tbcSerial.SuspendLayout();
                tmpPage.SuspendLayout();
                grbOut.SuspendLayout();
                pnlDTR.SuspendLayout();
                pnlRTS.SuspendLayout();
                grbFlow.SuspendLayout();
                grbOption.SuspendLayout();

                //Copy other controls
                MxUtil.CopyFormControls(tpPage, tmpPage);
                // Hidden on every page, like the template group.
                grbOut.Visible = false;
                // The output group is added hidden. Its DTR and RTS radio buttons still carry the
                // loaded values that Apply sends back.
                tmpPage.Controls.Add(grbOut);
                tmpPage.Controls.Add(grbFlow);
                tmpPage.Controls.Add(grbOption);

                grbOut.Controls.Add(pnlRTS);
                grbOut.Controls.Add(pnlDTR);
                // Each new control is passed to MxUtil.CopyFormControls together with the designer
                // control of the same role. The lookups by name in AdjustControlsPos and
                // btnApply_Click work only if the new controls end up with the template names.
                MxUtil.CopyFormControls(grbOutState, grbOut);

                pnlRTS.Controls.Add(rdbRtsOff);
                pnlRTS.Controls.Add(rdbRtsOn);
                pnlRTS.Controls.Add(lblRTS);
                MxUtil.CopyFormControls(this.pnlRTS, pnlRTS);
                MxUtil.CopyFormControls(this.rdbRtsOff, rdbRtsOff);
                MxUtil.CopyFormControls(this.rdbRtsOn, rdbRtsOn);
                MxUtil.CopyFormControls(this.lblRTS, lblRTS);

                pnlDTR.Controls.Add(rdbDtrOff);
                pnlDTR.Controls.Add(rdbDtrOn);
                pnlDTR.Controls.Add(lblDTR);
                MxUtil.CopyFormControls(this.pnlDTR, pnlDTR);
                MxUtil.CopyFormControls(this.rdbDtrOff, rdbDtrOff);
                MxUtil.CopyFormControls(this.rdbDtrOn, rdbDtrOn);
                MxUtil.CopyFormControls(this.lblDTR, lblDTR);

                grbFlow.Controls.Add(chbXONF);
                grbFlow.Controls.Add(chbRCTS);
                MxUtil.CopyFormControls(grbFlowCtrl, grbFlow);
                MxUtil.CopyFormControls(this.chbXONF, chbXONF);
                MxUtil.CopyFormControls(this.chbRCTS, chbRCTS);

                grbOption.Controls.Add(cboStopBits);
                grbOption.Controls.Add(cboParity);
                grbOption.Controls.Add(cboDataBits);
                grbOption.Controls.Add(cboBaudRate);
                grbOption.Controls.Add(cboOpMode);
                grbOption.Controls.Add(lblStopBit);
                grbOption.Controls.Add(lblParity);
                grbOption.Controls.Add(lblDataBits);
                grbOption.Controls.Add(lblBaud);
                grbOption.Controls.Add(lblMode);
                MxUtil.CopyFormControls(this.grbOption, grbOption);
                MxUtil.CopyFormControls(this.cboStopBits, cboStopBits);
                MxUtil.CopyFormControls(this.cboParity, cboParity);
                MxUtil.CopyFormControls(this.cboDataBits, cboDataBits);
                MxUtil.CopyFormControls(this.cboBaudRate, cboBaudRate);
                MxUtil.CopyFormControls(this.cboOpMode, cboOpMode);
                MxUtil.CopyFormControls(this.lblStopBit, lblStopBit);
                MxUtil.CopyFormControls(this.lblParity, lblParity);
                MxUtil.CopyFormControls(this.lblDataBits, lblDataBits);
                MxUtil.CopyFormControls(this.lblBaud, lblBaud);
                MxUtil.CopyFormControls(this.lblMode, lblMode);

                MxUtil.CopyFormControls(this.btnApply, btnApply);
                // The click handler is attached per page. btnApply_Click therefore reads the
                // selected tab rather than the sender.
                btnApply.Click += new EventHandler(btnApply_Click);
                tmpPage.Controls.Add(btnApply);

                // Tag holds the element that btnApply_Click reads SeriPortID from.
                tmpPage.Tag = aSQE;
                // The caption is the port's display name, while Name holds SeriPortID as the key
                // for matching pages.
                tmpPage.Text = aSQE.Name;
                tmpPage.Name = aSQE.SeriPortID;

                // Check if returned values are valid
                if (aSQE.DataBits == "-1" || aSQE.BaudRate == "-1" ||
                    aSQE.Parity == "-1" || aSQE.StopBits == "-1")
                {
                    // The page is still built and filled. A false result only triggers the single
                    // message box in ParseSeriListAndDisplay.
                    bRet = false;
                }

                //Parse and display
                cboStopBits.Items.AddRange(new object[] { "1", "2" });
                // The raw device string selects an item only on an exact text match, such as
                // "115200". A "-1" or any unlisted value leaves the box unselected, which blocks
                // Apply.
                cboStopBits.Text = aSQE.StopBits;
                cboParity.Items.AddRange(new object[] { "None", "Even", "Odd", "Mark", "Space" });
                // "-1" converts to -1 and falls into the Unknown branch. A non-numeric string
                // throws FormatException, which ends the whole load in SeriMsgsHandler's catch.
                iTmp = Convert.ToInt32(aSQE.Parity);
                // Parity codes 0..4 index None, Even, Odd, Mark, Space. "Unknown" is not an item,
                // so SelectedIndex stays -1 and Apply refuses the page until the user picks a
                // parity.
                if (iTmp > 4 || iTmp < 0)
                    cboParity.Text = "Unknown";
                else
                    cboParity.Text = (string)cboParity.Items[iTmp];
                cboDataBits.Items.AddRange(new object[] { "5", "6", "7", "8" });
                // Only "5" to "8" match an item. For example, "8" selects index 3, and Apply later
                // sends the item text "8" back.
                cboDataBits.Text = aSQE.DataBits;
                cboBaudRate.Items.AddRange(new object[] 
                { 
                    "50", "75", "134.5", "150", "300", "600", "1200", "1800", "2400", "4800",
                    "7200", "9600", "19200", "38400", "57600", "115200", "230400", "460800", "921600" 
                });
                // Exact text match only. For example, "9600" selects an item, while "9600.0" does
                // not and leaves SelectedIndex at -1.
                cboBaudRate.Text = aSQE.BaudRate;
                // Each item's position is the operation mode code. Display picks the item at the
                // device's code, and Apply sends SelectedIndex back. So reordering these items
                // changes what is written to the device.
                cboOpMode.Items.AddRange(new object[] { "RS232", "RS485 2-Wire", "RS422", "RS485 4-Wire" });
                // For example, a code of "1" shows "RS485 2-Wire". Apply would then send opmode 1
                // again unless the user changes it.
                iTmp = Convert.ToInt32(aSQE.OpMode);
                // A code outside 0..3 leaves the box on Unknown with SelectedIndex -1. Apply sends
                // SelectedIndex as it stands.
                if (iTmp > 3 || iTmp < 0)
                    cboOpMode.Text = "Unknown";
                else
                    cboOpMode.Text = (string)cboOpMode.Items[iTmp];

                iTmp = Convert.ToInt32(aSQE.FlowCtrl);
                // Flow control codes are 0 = none, 1 = RTS/CTS, 2 = both, 3 = XON/XOFF only. This
                // matches the encoding in btnApply_Click. A code outside 0..3 is shown as none.
                if (iTmp > 3 || iTmp < 0) iTmp = 0;
                // For example, code 2 checks both boxes, and Apply re-encodes two checked boxes as
                // "2". The round trip keeps the same code for 0..3.
                switch (iTmp)
                {
                    case 0:
                        chbRCTS.Checked = false;
                        chbXONF.Checked = false;
                        break;
                    case 1:
                        chbRCTS.Checked = true;
                        chbXONF.Checked = false;
                        break;
                    case 2:
                        chbRCTS.Checked = true;
                        chbXONF.Checked = true;
                        break;
                    case 3:
                        chbRCTS.Checked = false;
                        chbXONF.Checked = true;
                        break;
                }
                // Convert.ToInt32 turns "-1" into -1, which the range check below then shows as
                // ON.
                iTmp = Convert.ToInt32(aSQE.DtrEnable);
                // A DTR value other than 0 or 1 is shown as ON. The RTS value below is treated the
                // same way.
                if (iTmp > 1 || iTmp < 0) iTmp = 1;
                if (iTmp == 0)
                {
                    rdbDtrOff.Checked = true;
                    rdbDtrOn.Checked = false;
                }
                else
                {
                    rdbDtrOff.Checked = false;
                    rdbDtrOn.Checked = true;
                }
                iTmp = Convert.ToInt32(aSQE.RtsEnable);
                if (iTmp > 1 || iTmp < 0) iTmp = 1;
                if (iTmp == 0)
                {
                    rdbRtsOff.Checked = true;
                    rdbRtsOn.Checked = false;
                }
                else
                {
                    rdbRtsOff.Checked = false;
                    rdbRtsOn.Checked = true;
                }

                //Register events
                rdbRtsOff.CheckedChanged += new EventHandler(rdb_CheckedChanged);
                // The six change handlers here are attached only after the loaded values are set.
                // Filling the page therefore does not enable Apply, and edits made afterwards do.
                rdbRtsOn.CheckedChanged += new EventHandler(rdb_CheckedChanged);
                rdbDtrOff.CheckedChanged += new EventHandler(rdb_CheckedChanged);
                rdbDtrOn.CheckedChanged += new EventHandler(rdb_CheckedChanged);
                chbXONF.CheckedChanged += new EventHandler(chb_CheckedChanged);
                chbRCTS.CheckedChanged += new EventHandler(chb_CheckedChanged);

                // Start GUI to display
                tbcSerial.Visible = true;
                // The tab control becomes visible on the first page built and stays visible until
                // the next resetGUI.
                tbcSerial.ResumeLayout(false);
                tmpPage.ResumeLayout(false);
                tmpPage.PerformLayout();
                grbOut.ResumeLayout(false);
                pnlDTR.ResumeLayout(false);
                pnlDTR.PerformLayout();
                pnlRTS.ResumeLayout(false);
                pnlRTS.PerformLayout();
                grbFlow.ResumeLayout(false);
                grbFlow.PerformLayout();
                grbOption.ResumeLayout(false);
                grbOption.PerformLayout();
                // Resumes the form's own layout after all page-level layouts have been resumed.
                this.ResumeLayout(false);

                // The result only reports the "-1" check. A failing conversion above throws
                // instead of returning false.
                return bRet;
            }
        }

        /// <summary>
        /// Clear GUI
        /// </summary>
        private void resetGUI()
        {
            // Pages are not removed here, only hidden. They are replaced when
            // ParseSeriListAndDisplay runs on the next QUERY_END.
            mSeriList.Clear();
            // Hiding the tabs during a query keeps the user from editing pages that are about to
            // be replaced.
            tbcSerial.Visible = false;
        }

        /// <summary>
        /// Send message for query serial port information
        /// </summary>
        private void SendSeriInfoMsg()
        {
            // Clearing the list first keeps a new query from adding each port a second time.
            resetGUI();

            //Disable refresh while communicating
            btnRefresh.Enabled = false;
            // The reply comes back asynchronously through SeriMsgsHandler. Refresh stays disabled
            // until QUERY_END arrives.
            mDeviceAgent.SendMsgToDeviceNoWait(
                (int)SerialMessage.SERI_QUERY, "");
        }

        /// <summary>
        /// Adjust position of each control on selected TabPage, also
        /// re-enable topest group of buttons and Refresh button. This
        /// function helps you to keep controls at reasonable place
        /// which is defined by developer.
        /// </summary>
        private void AdjustControlsPos()
        {
            TabPage tmpPage = tbcSerial.SelectedTab;
            // Before the first load, or when the device reports no ports, there is no tab, and
            // Resize can still call this. A tab being added (Mono selects it) has no controls yet.
            if (tmpPage == null || tmpPage.Controls["grbOption"] == null) return;

            tbcSerial.SuspendLayout();
            tmpPage.SuspendLayout();
        
            // Get controls
            GroupBox grbOption = (GroupBox)tmpPage.Controls["grbOption"];
            // Looked up by name on the selected page. The template names must therefore be present
            // on each built page.
            GroupBox grbFlowCtrl = (GroupBox)tmpPage.Controls["grbFlowCtrl"];
            // The page's own Apply button, not the designer field of the same name.
            Button btnApply = (Button)tmpPage.Controls["btnApply"];

            // Calculate positions
            int locX = (tmpPage.Width - grbOption.Width) / 2;
            // With the template page width 484 and box width 307, locX = (484 - 307) / 2 = 88. A
            // page 324 pixels wide or less gives 8 or less and is clamped to 8, so the box keeps a
            // left margin.
            if (locX <= 8) locX = 8;
            // Only the horizontal position follows the page width. The top stays at 8 and the flow
            // box at 234.
            grbOption.Location = new System.Drawing.Point(locX, 8);
            grbFlowCtrl.Location = new System.Drawing.Point(locX, 234);
            // The Apply button is right-aligned to the options box and 15 pixels below the flow
            // box. With the template sizes: x = 88 + 307 - 60 = 335, y = 234 + 67 + 15 = 316.
            btnApply.Location = new System.Drawing.Point(
                grbOption.Location.X + grbOption.Width - btnApply.Width,
                grbFlowCtrl.Location.Y + grbFlowCtrl.Height + 15);
            // Apply is enabled every time this runs, including on a tab switch, a resize or the
            // end of a load. It becomes disabled again only when btnApply_Click sends a change.
            btnApply.Enabled = true;

            // Restart laying out
            tmpPage.ResumeLayout();
            tbcSerial.ResumeLayout();
            // Refresh is enabled here as well as at QUERY_END. A resize during a pending query can
            // therefore re-enable it early if a tab exists.
            btnRefresh.Enabled = true;
        }

        /// <summary>
        /// For keeping command buttons on right place when window size changes.
        /// </summary>
        private void frmSerialPort_Resize(object sender, EventArgs e)
        {
            // Fires on every size change. The null checks in AdjustControlsPos cover a resize
            // before any port page exists.
            AdjustControlsPos();
        }

        /// <summary>
        /// Refresh to get the new serial port information
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The label is hidden by the constructor, so this text is kept but not shown.
            lblStatus.Text = Dvs.GUI.Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
            // The index is saved before resetGUI hides the tabs, so it can be restored after the
            // reply.
            mCurrentSelectedIndex = tbcSerial.SelectedIndex;
            // SendSeriInfoMsg hides the tabs and disables Refresh until the reply's QUERY_END.
            SendSeriInfoMsg();			
        }

        /// <summary>
        /// Apply current settings. User must click this button for made
        /// any changes in effect.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            using (MxTrace trace = new MxTrace())
            {
                try
                {
                    TabPage tmpPage = tbcSerial.SelectedTab;
                    // Nothing is sent when no port page exists.
                    if (tmpPage == null) return;

                    // Local temporal variables
                    string para, opmode, baud, dataBits, parity, stopBits,
                        flowCtrl, dtrEnable, rtsEnable;

                    // Get seletect tabpage
                    SerialQueryElement tmpSQE = (SerialQueryElement)tmpPage.Tag;

                    // Get group boxes
                    GroupBox grbOption = (GroupBox)tmpPage.Controls["grbOption"];
                    GroupBox grbFlowCtrl = (GroupBox)tmpPage.Controls["grbFlowCtrl"];
                    // The output state box is hidden on every page, so the user cannot change DTR
                    // or RTS here. Apply resends the values loaded from the device.
                    GroupBox grbOutState = (GroupBox)tmpPage.Controls["grbOutState"];
                    // If any named control is missing, a later member access throws. The catch
                    // below only logs it, and nothing is sent.
                    Button btnApply = (Button)tmpPage.Controls["btnApply"];

                    // Get comboboxes
                    ComboBox cboOpMode = (ComboBox)grbOption.Controls["cboOpMode"];
                    ComboBox cboBaudRate = (ComboBox)grbOption.Controls["cboBaudRate"];
                    ComboBox cboDataBits = (ComboBox)grbOption.Controls["cboDataBits"];
                    ComboBox cboParity = (ComboBox)grbOption.Controls["cboParity"];
                    ComboBox cboStopBits = (ComboBox)grbOption.Controls["cboStopBits"];

                    // Get checkboxes
                    CheckBox chbXonF = (CheckBox)grbFlowCtrl.Controls["chbXONF"];
                    // Looked up inside the flow group, because these check boxes are its children
                    // rather than the page's.
                    CheckBox chbRCTS = (CheckBox)grbFlowCtrl.Controls["chbRCTS"];

                    // Get radiobuttons
                    Panel pnlDTR = (Panel)grbOutState.Controls["pnlDTR"];
                    // The radio buttons sit two levels down, inside panels inside the hidden
                    // output group.
                    RadioButton rdbDtrOn = (RadioButton)pnlDTR.Controls["rdbDtrOn"];
                    Panel pnlRTS = (Panel)grbOutState.Controls["pnlRTS"];
                    RadioButton rdbRtsOn = (RadioButton)pnlRTS.Controls["rdbRtsOn"];

                    // Operation mode
                    opmode = "" + cboOpMode.SelectedIndex;

                    // Check if the range is valid
                    if (cboBaudRate.SelectedIndex < 0 || cboDataBits.SelectedIndex < 0 ||
                        cboParity.SelectedIndex < 0 || cboStopBits.SelectedIndex < 0)
                    {
                        // Nothing is sent and both buttons keep their state, so the user can
                        // correct the boxes and click Apply again.
                        MessageBox.Show(Dvs.GUI.Properties.Resources.GUI_DVS_ERR_SERIAL_INVALUID_SETTING);
                        return;
                    }

                    // Serial port setting
                    baud = (string)cboBaudRate.Items[cboBaudRate.SelectedIndex];
                    // Baud rate, data bits and stop bits are sent as the item text, such as
                    // "115200", "8" or "1". Parity is sent as its index, so Odd becomes "2".
                    dataBits = (string)cboDataBits.Items[cboDataBits.SelectedIndex];
                    parity = "" + cboParity.SelectedIndex;
                    stopBits = (string)cboStopBits.Items[cboStopBits.SelectedIndex];

                    // Flow control
                    if (chbXonF.Checked)
                    {
                        // The encoding mirrors the display switch in ParseSeriInfoAndDisplay. For
                        // example, both boxes checked give "2", XON/XOFF alone gives "3", and
                        // RTS/CTS alone gives "1".
                        if (chbRCTS.Checked) flowCtrl = "2";
                        else flowCtrl = "3";
                    }
                    else
                    {
                        if (chbRCTS.Checked) flowCtrl = "1";
                        else flowCtrl = "0";
                    }

                    // Output state
                    if (rdbDtrOn.Checked) dtrEnable = "1";
                    else dtrEnable = "0";
                    // DTR and RTS are sent as "1" for ON and "0" for OFF, with the loaded values
                    // unchanged because their group is hidden.
                    if (rdbRtsOn.Checked) rtsEnable = "1";
                    else rtsEnable = "0";

                    // Generate a message for sending
                    para = "\"" + tmpSQE.SeriPortID + "\" " + opmode + " " +
                        baud + " " + dataBits + " " + parity + " " + stopBits + " " +
                        flowCtrl + " " + dtrEnable + " " + rtsEnable;

                    // Remember which index is selected
                    mCurrentSelectedIndex = tbcSerial.SelectedIndex;

                    // Disable unnecessary buttons 
                    btnApply.Enabled = false;
                    btnRefresh.Enabled = false;
                    // For example, port P1 with RS232, 9600, 8, None, 1, no flow control and DTR
                    // and RTS on gives "\"P1\" 0 9600 8 0 1 0 1 1". The SERI_SET_ATTR reply then
                    // triggers a requery, and its QUERY_END re-enables both buttons.
                    mDeviceAgent.SendMsgToDeviceNoWait((int)SerialMessage.SERI_SET_ATTR, para);
                }
                catch (Exception ex)
                {
                    // Failures are only logged. If the throw happens after the buttons were
                    // disabled, they stay disabled until a later load re-enables them.
                    trace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Cancel this form, usually the cancel button is hidden.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hide keeps the form instance, its pages and its registered handlers for a later
            // Show.
            this.Hide();
        }

        /// <summary>
        /// Hide this form if user click 'OK'.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The button labelled Close only hides the form. Nothing is applied or reset here.
            this.Hide();
        }

        /// <summary>
        /// Activate apply button if there is any changes in ComboBoxes.
        /// </summary>
        private void cbo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The Apply button is looked up on the selected page, which is the page holding the
            // box the user just changed.
            tbcSerial.SelectedTab.Controls["btnApply"].Enabled = true;
        }

        /// <summary>
        /// Activate apply button if there is any changes on radio buttons.
        /// </summary>
        private void rdb_CheckedChanged(object sender, System.EventArgs e)
        {
            // These radio buttons belong to the hidden output group, so the user cannot reach them
            // on a built page.
            tbcSerial.SelectedTab.Controls["btnApply"].Enabled = true;
        }

        /// <summary>
        /// Activate apply button if there is any changes in check boxes.
        /// </summary>
        private void chb_CheckedChanged(object sender, System.EventArgs e)
        {
            // Either flow check box enables Apply. A change back to the loaded state leaves it
            // enabled too.
            tbcSerial.SelectedTab.Controls["btnApply"].Enabled = true;
        }

        /// <summary>
        /// Shift controls position when tab is changed.
        /// </summary>
        private void tbcSerial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also raised when QUERY_END restores the saved SelectedIndex, so the restored tab
            // gets positioned and its Apply enabled.
            AdjustControlsPos();
        }
    }
}
