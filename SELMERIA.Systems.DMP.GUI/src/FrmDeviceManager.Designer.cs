namespace SELMERIA.Systems.DMP.GUI
{
	partial class FrmDeviceManager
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDeviceManager));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.imglstDevicesSmall = new System.Windows.Forms.ImageList(this.components);
			this.imglstDeviceLarge = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuDevices = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cmnuiConnect = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiDisconnect = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiUpfirmOne = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiUploadOne = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.cmnuiUpfirmSelected = new System.Windows.Forms.ToolStripMenuItem();
			this.cmnuiUploadSelected = new System.Windows.Forms.ToolStripMenuItem();
			this.ttipDeviceInfo = new System.Windows.Forms.ToolTip(this.components);
			this.sppnlAll = new System.Windows.Forms.SplitContainer();
			this.tvwDevices = new System.Windows.Forms.TreeView();
			this.menuStripDeviceList = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuiExpand = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuiCollapse = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mmuiRefreshDeviceList = new System.Windows.Forms.ToolStripMenuItem();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.sppnlDetail = new System.Windows.Forms.SplitContainer();
			this.pnlDeviceInfo = new System.Windows.Forms.Panel();
			this.dgvDevices = new System.Windows.Forms.DataGridView();
			this.dicolDeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolFirmware = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolOS = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolMacAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolHostname = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolExtra = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dicolStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pnlDeviceInfoPic = new System.Windows.Forms.Panel();
			this.rtxtDeviceInfo = new System.Windows.Forms.RichTextBox();
			this.lblDeviceID = new System.Windows.Forms.Label();
			this.picDevice = new System.Windows.Forms.PictureBox();
			this.dgvLogViewer = new System.Windows.Forms.DataGridView();
			this.dgcolTypeImage = new System.Windows.Forms.DataGridViewImageColumn();
			this.dgcolType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcolDateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcolApp = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcolDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dgcolMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.contextMenuDevices.SuspendLayout();
			this.sppnlAll.Panel1.SuspendLayout();
			this.sppnlAll.Panel2.SuspendLayout();
			this.sppnlAll.SuspendLayout();
			this.menuStripDeviceList.SuspendLayout();
			this.sppnlDetail.Panel1.SuspendLayout();
			this.sppnlDetail.Panel2.SuspendLayout();
			this.sppnlDetail.SuspendLayout();
			this.pnlDeviceInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).BeginInit();
			this.pnlDeviceInfoPic.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDevice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvLogViewer)).BeginInit();
			this.SuspendLayout();
			// 
			// imglstDevicesSmall
			// 
			this.imglstDevicesSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDevicesSmall.ImageStream")));
			this.imglstDevicesSmall.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstDevicesSmall.Images.SetKeyName(0, "PC");
			this.imglstDevicesSmall.Images.SetKeyName(1, "uc7420");
			this.imglstDevicesSmall.Images.SetKeyName(2, "IA240");
			this.imglstDevicesSmall.Images.SetKeyName(3, "DA66X");
			this.imglstDevicesSmall.Images.SetKeyName(4, "warning");
			this.imglstDevicesSmall.Images.SetKeyName(5, "info");
			this.imglstDevicesSmall.Images.SetKeyName(6, "error");
			// 
			// imglstDeviceLarge
			// 
			this.imglstDeviceLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstDeviceLarge.ImageStream")));
			this.imglstDeviceLarge.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstDeviceLarge.Images.SetKeyName(0, "uc7420_gray");
			this.imglstDeviceLarge.Images.SetKeyName(1, "DA66X");
			this.imglstDeviceLarge.Images.SetKeyName(2, "DA66X_gray");
			this.imglstDeviceLarge.Images.SetKeyName(3, "unknown");
			this.imglstDeviceLarge.Images.SetKeyName(4, "wshaohead");
			this.imglstDeviceLarge.Images.SetKeyName(5, "uc7420_gray_dis");
			this.imglstDeviceLarge.Images.SetKeyName(6, "DA66X_gray_dis");
			this.imglstDeviceLarge.Images.SetKeyName(7, "unknown_gray");
			this.imglstDeviceLarge.Images.SetKeyName(8, "unknown_gray_dis");
			this.imglstDeviceLarge.Images.SetKeyName(9, "IA240");
			this.imglstDeviceLarge.Images.SetKeyName(10, "IA240_gray");
			this.imglstDeviceLarge.Images.SetKeyName(11, "PC");
			this.imglstDeviceLarge.Images.SetKeyName(12, "uc7420");
			// 
			// contextMenuDevices
			// 
			this.contextMenuDevices.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.cmnuiConnect,
				this.cmnuiDisconnect,
				this.cmnuiUpfirmOne,
				this.cmnuiUploadOne,
				this.toolStripSeparator1,
				this.cmnuiUpfirmSelected,
				this.cmnuiUploadSelected});
			this.contextMenuDevices.Name = "contextMenuDevices";
			this.contextMenuDevices.ShowImageMargin = false;
			this.contextMenuDevices.Size = new System.Drawing.Size(279, 142);
			// 
			// cmnuiConnect
			// 
			this.cmnuiConnect.Name = "cmnuiConnect";
			this.cmnuiConnect.Size = new System.Drawing.Size(278, 22);
			this.cmnuiConnect.Text = "Connect";
			// 
			// cmnuiDisconnect
			// 
			this.cmnuiDisconnect.Name = "cmnuiDisconnect";
			this.cmnuiDisconnect.Size = new System.Drawing.Size(278, 22);
			this.cmnuiDisconnect.Text = "Disconnect";
			// 
			// cmnuiUpfirmOne
			// 
			this.cmnuiUpfirmOne.Name = "cmnuiUpfirmOne";
			this.cmnuiUpfirmOne.Size = new System.Drawing.Size(278, 22);
			this.cmnuiUpfirmOne.Text = "Upgrade Firmware";
			// 
			// cmnuiUploadOne
			// 
			this.cmnuiUploadOne.Name = "cmnuiUploadOne";
			this.cmnuiUploadOne.Size = new System.Drawing.Size(278, 22);
			this.cmnuiUploadOne.Text = "Upload a File";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(275, 6);
			// 
			// cmnuiUpfirmSelected
			// 
			this.cmnuiUpfirmSelected.Name = "cmnuiUpfirmSelected";
			this.cmnuiUpfirmSelected.Size = new System.Drawing.Size(278, 22);
			this.cmnuiUpfirmSelected.Text = "Upgrade Firmware for Selected(Checked) Devices";
			// 
			// cmnuiUploadSelected
			// 
			this.cmnuiUploadSelected.Name = "cmnuiUploadSelected";
			this.cmnuiUploadSelected.Size = new System.Drawing.Size(278, 22);
			this.cmnuiUploadSelected.Text = "Upload a File to Selected(Checked) Devies";
			// 
			// ttipDeviceInfo
			// 
			this.ttipDeviceInfo.Active = false;
			this.ttipDeviceInfo.AutoPopDelay = 5000;
			this.ttipDeviceInfo.InitialDelay = 500;
			this.ttipDeviceInfo.IsBalloon = true;
			this.ttipDeviceInfo.ReshowDelay = 100;
			// 
			// sppnlAll
			// 
			this.sppnlAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sppnlAll.Location = new System.Drawing.Point(0, 0);
			this.sppnlAll.Margin = new System.Windows.Forms.Padding(0);
			this.sppnlAll.Name = "sppnlAll";
			// 
			// sppnlAll.Panel1
			// 
			this.sppnlAll.Panel1.Controls.Add(this.tvwDevices);
			this.sppnlAll.Panel1.Controls.Add(this.menuStripDeviceList);
			this.sppnlAll.Panel1.Controls.Add(this.btnRefresh);
			// 
			// sppnlAll.Panel2
			// 
			this.sppnlAll.Panel2.Controls.Add(this.sppnlDetail);
			this.sppnlAll.Size = new System.Drawing.Size(966, 656);
			this.sppnlAll.SplitterDistance = 238;
			this.sppnlAll.SplitterWidth = 5;
			this.sppnlAll.TabIndex = 8;
			// 
			// tvwDevices
			// 
			this.tvwDevices.CheckBoxes = true;
			this.tvwDevices.Cursor = System.Windows.Forms.Cursors.Default;
			this.tvwDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvwDevices.ImageKey = "PC_small";
			this.tvwDevices.Location = new System.Drawing.Point(0, 25);
			this.tvwDevices.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tvwDevices.Name = "tvwDevices";
			this.tvwDevices.Size = new System.Drawing.Size(238, 631);
			this.tvwDevices.TabIndex = 6;
			this.tvwDevices.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDevices_NodeMouseDoubleClick);
			this.tvwDevices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwDevices_AfterCheck);
			this.tvwDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwDevices_AfterSelect);
			this.tvwDevices.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvwDevices_MouseMove);
			this.tvwDevices.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvwDevices_NodeMouseClick);
			this.tvwDevices.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwDevices_MouseDown);
			// 
			// menuStripDeviceList
			// 
			this.menuStripDeviceList.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.menuStripDeviceList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem});
			this.menuStripDeviceList.Location = new System.Drawing.Point(0, 630);
			this.menuStripDeviceList.Name = "menuStripDeviceList";
			this.menuStripDeviceList.Padding = new System.Windows.Forms.Padding(7, 3, 0, 3);
			this.menuStripDeviceList.Size = new System.Drawing.Size(238, 26);
			this.menuStripDeviceList.TabIndex = 5;
			this.menuStripDeviceList.Text = "menuStrip1";
			this.menuStripDeviceList.Visible = false;
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuiExpand,
				this.mnuiCollapse,
				this.toolStripSeparator2,
				this.mmuiRefreshDeviceList});
			this.fileToolStripMenuItem.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.MenuText;
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(60, 20);
			this.fileToolStripMenuItem.Text = "Action";
			this.fileToolStripMenuItem.Visible = false;
			// 
			// mnuiExpand
			// 
			this.mnuiExpand.Name = "mnuiExpand";
			this.mnuiExpand.Size = new System.Drawing.Size(197, 22);
			this.mnuiExpand.Text = "Expand All Nodes";
			this.mnuiExpand.Click += new System.EventHandler(this.mnuiExpand_Click);
			// 
			// mnuiCollapse
			// 
			this.mnuiCollapse.Name = "mnuiCollapse";
			this.mnuiCollapse.Size = new System.Drawing.Size(197, 22);
			this.mnuiCollapse.Text = "Collapse All Nodes";
			this.mnuiCollapse.Click += new System.EventHandler(this.mnuiCollapse_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(194, 6);
			// 
			// mmuiRefreshDeviceList
			// 
			this.mmuiRefreshDeviceList.Name = "mmuiRefreshDeviceList";
			this.mmuiRefreshDeviceList.Size = new System.Drawing.Size(197, 22);
			this.mmuiRefreshDeviceList.Text = "Refresh Device List";
			this.mmuiRefreshDeviceList.Click += new System.EventHandler(this.mmuiRefreshDeviceList_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnRefresh.Location = new System.Drawing.Point(0, 0);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(238, 25);
			this.btnRefresh.TabIndex = 7;
			this.btnRefresh.Text = "Device Search";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// sppnlDetail
			// 
			this.sppnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sppnlDetail.Location = new System.Drawing.Point(0, 0);
			this.sppnlDetail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.sppnlDetail.Name = "sppnlDetail";
			this.sppnlDetail.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// sppnlDetail.Panel1
			// 
			this.sppnlDetail.Panel1.Controls.Add(this.pnlDeviceInfo);
			this.sppnlDetail.Panel1.Controls.Add(this.pnlDeviceInfoPic);
			// 
			// sppnlDetail.Panel2
			// 
			this.sppnlDetail.Panel2.Controls.Add(this.dgvLogViewer);
			this.sppnlDetail.Size = new System.Drawing.Size(723, 656);
			this.sppnlDetail.SplitterDistance = 261;
			this.sppnlDetail.SplitterWidth = 5;
			this.sppnlDetail.TabIndex = 0;
			// 
			// pnlDeviceInfo
			// 
			this.pnlDeviceInfo.Controls.Add(this.dgvDevices);
			this.pnlDeviceInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlDeviceInfo.Location = new System.Drawing.Point(0, 0);
			this.pnlDeviceInfo.Name = "pnlDeviceInfo";
			this.pnlDeviceInfo.Size = new System.Drawing.Size(723, 261);
			this.pnlDeviceInfo.TabIndex = 2;
			// 
			// dgvDevices
			// 
			this.dgvDevices.AllowUserToAddRows = false;
			this.dgvDevices.AllowUserToDeleteRows = false;
			this.dgvDevices.AllowUserToOrderColumns = true;
			this.dgvDevices.AllowUserToResizeRows = false;
			this.dgvDevices.BackgroundColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.dgvDevices.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.Sunken;
			this.dgvDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.dicolDeviceID,
				this.dicolModel,
				this.dicolFirmware,
				this.dicolOS,
				this.dicolMacAddr,
				this.dicolHostname,
				this.dicolExtra,
				this.dicolStatus});
			this.dgvDevices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvDevices.Location = new System.Drawing.Point(0, 0);
			this.dgvDevices.MultiSelect = false;
			this.dgvDevices.Name = "dgvDevices";
			this.dgvDevices.RowHeadersVisible = false;
			this.dgvDevices.RowTemplate.Height = 24;
			this.dgvDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvDevices.Size = new System.Drawing.Size(723, 261);
			this.dgvDevices.TabIndex = 0;
			// 
			// dicolDeviceID
			// 
			this.dicolDeviceID.HeaderText = "Device";
			this.dicolDeviceID.Name = "dicolDeviceID";
			this.dicolDeviceID.ReadOnly = true;
			this.dicolDeviceID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dicolModel
			// 
			this.dicolModel.HeaderText = "Model";
			this.dicolModel.Name = "dicolModel";
			this.dicolModel.ReadOnly = true;
			// 
			// dicolFirmware
			// 
			this.dicolFirmware.HeaderText = "Firmware Version";
			this.dicolFirmware.Name = "dicolFirmware";
			this.dicolFirmware.ReadOnly = true;
			this.dicolFirmware.Width = 150;
			// 
			// dicolOS
			// 
			this.dicolOS.HeaderText = "OS";
			this.dicolOS.Name = "dicolOS";
			this.dicolOS.ReadOnly = true;
			this.dicolOS.Width = 120;
			// 
			// dicolMacAddr
			// 
			this.dicolMacAddr.HeaderText = "MAC Address";
			this.dicolMacAddr.Name = "dicolMacAddr";
			this.dicolMacAddr.ReadOnly = true;
			this.dicolMacAddr.Width = 140;
			// 
			// dicolHostname
			// 
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ButtonFace;
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Blue;
			dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(1);
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gainsboro;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.DarkGreen;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dicolHostname.DefaultCellStyle = dataGridViewCellStyle1;
			this.dicolHostname.HeaderText = "Host Name";
			this.dicolHostname.Name = "dicolHostname";
			this.dicolHostname.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.dicolHostname.Width = 150;
			// 
			// dicolExtra
			// 
			this.dicolExtra.HeaderText = "Others";
			this.dicolExtra.Name = "dicolExtra";
			this.dicolExtra.ReadOnly = true;
			this.dicolExtra.Width = 200;
			// 
			// dicolStatus
			// 
			this.dicolStatus.HeaderText = "Status";
			this.dicolStatus.Name = "dicolStatus";
			this.dicolStatus.Visible = false;
			this.dicolStatus.Width = 200;
			// 
			// pnlDeviceInfoPic
			// 
			this.pnlDeviceInfoPic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlDeviceInfoPic.Controls.Add(this.rtxtDeviceInfo);
			this.pnlDeviceInfoPic.Controls.Add(this.lblDeviceID);
			this.pnlDeviceInfoPic.Controls.Add(this.picDevice);
			this.pnlDeviceInfoPic.Location = new System.Drawing.Point(0, 0);
			this.pnlDeviceInfoPic.Name = "pnlDeviceInfoPic";
			this.pnlDeviceInfoPic.Size = new System.Drawing.Size(723, 56);
			this.pnlDeviceInfoPic.TabIndex = 1;
			this.pnlDeviceInfoPic.Visible = false;
			// 
			// rtxtDeviceInfo
			// 
			this.rtxtDeviceInfo.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.rtxtDeviceInfo.Location = new System.Drawing.Point(329, 3);
			this.rtxtDeviceInfo.Name = "rtxtDeviceInfo";
			this.rtxtDeviceInfo.ReadOnly = true;
			this.rtxtDeviceInfo.Size = new System.Drawing.Size(104, 35);
			this.rtxtDeviceInfo.TabIndex = 0;
			this.rtxtDeviceInfo.Text = "";
			this.rtxtDeviceInfo.Visible = false;
			// 
			// lblDeviceID
			// 
			this.lblDeviceID.AutoSize = true;
			this.lblDeviceID.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDeviceID.Location = new System.Drawing.Point(13, 8);
			this.lblDeviceID.Name = "lblDeviceID";
			this.lblDeviceID.Size = new System.Drawing.Size(65, 22);
			this.lblDeviceID.TabIndex = 1;
			this.lblDeviceID.Text = "label1";
			// 
			// picDevice
			// 
			this.picDevice.Location = new System.Drawing.Point(155, 5);
			this.picDevice.Name = "picDevice";
			this.picDevice.Size = new System.Drawing.Size(60, 33);
			this.picDevice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picDevice.TabIndex = 0;
			this.picDevice.TabStop = false;
			this.picDevice.Visible = false;
			// 
			// dgvLogViewer
			// 
			this.dgvLogViewer.AllowUserToAddRows = false;
			this.dgvLogViewer.AllowUserToDeleteRows = false;
			this.dgvLogViewer.AllowUserToOrderColumns = true;
			this.dgvLogViewer.BackgroundColor = System.Drawing.SystemColors.Info;
			this.dgvLogViewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvLogViewer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.dgcolTypeImage,
				this.dgcolType,
				this.dgcolDateTime,
				this.dgcolApp,
				this.dgcolDevice,
				this.dgcolMessage});
			this.dgvLogViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgvLogViewer.Location = new System.Drawing.Point(0, 0);
			this.dgvLogViewer.MultiSelect = false;
			this.dgvLogViewer.Name = "dgvLogViewer";
			this.dgvLogViewer.ReadOnly = true;
			this.dgvLogViewer.RowHeadersVisible = false;
			this.dgvLogViewer.RowTemplate.Height = 24;
			this.dgvLogViewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvLogViewer.ShowEditingIcon = false;
			this.dgvLogViewer.Size = new System.Drawing.Size(723, 390);
			this.dgvLogViewer.TabIndex = 0;
			// 
			// dgcolTypeImage
			// 
			this.dgcolTypeImage.Frozen = true;
			this.dgcolTypeImage.HeaderText = "";
			this.dgcolTypeImage.Name = "dgcolTypeImage";
			this.dgcolTypeImage.ReadOnly = true;
			this.dgcolTypeImage.Width = 30;
			// 
			// dgcolType
			// 
			this.dgcolType.Frozen = true;
			this.dgcolType.HeaderText = "Type";
			this.dgcolType.Name = "dgcolType";
			this.dgcolType.ReadOnly = true;
			// 
			// dgcolDateTime
			// 
			this.dgcolDateTime.Frozen = true;
			this.dgcolDateTime.HeaderText = "Date/Time";
			this.dgcolDateTime.Name = "dgcolDateTime";
			this.dgcolDateTime.ReadOnly = true;
			this.dgcolDateTime.Width = 250;
			// 
			// dgcolApp
			// 
			this.dgcolApp.Frozen = true;
			this.dgcolApp.HeaderText = "Application";
			this.dgcolApp.MinimumWidth = 2;
			this.dgcolApp.Name = "dgcolApp";
			this.dgcolApp.ReadOnly = true;
			this.dgcolApp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.dgcolApp.Visible = false;
			this.dgcolApp.Width = 97;
			// 
			// dgcolDevice
			// 
			this.dgcolDevice.HeaderText = "Device";
			this.dgcolDevice.Name = "dgcolDevice";
			this.dgcolDevice.ReadOnly = true;
			this.dgcolDevice.Width = 200;
			// 
			// dgcolMessage
			// 
			this.dgcolMessage.HeaderText = "Message";
			this.dgcolMessage.Name = "dgcolMessage";
			this.dgcolMessage.ReadOnly = true;
			this.dgcolMessage.Width = 450;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 5000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// toolTip1
			// 
			this.toolTip1.Active = false;
			this.toolTip1.AutoPopDelay = 5000;
			this.toolTip1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.toolTip1.ForeColor = System.Drawing.Color.SlateBlue;
			this.toolTip1.InitialDelay = 1500;
			this.toolTip1.ReshowDelay = 100;
			this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
			// 
			// FrmDeviceManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(966, 656);
			this.Controls.Add(this.sppnlAll);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.MainMenuStrip = this.menuStripDeviceList;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "FrmDeviceManager";
			this.Text = "Panel - Device Manager";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmDeviceManager_FormClosed);
			this.ResizeBegin += new System.EventHandler(this.FrmDeviceManager_ResizeBegin);
			this.Resize += new System.EventHandler(this.FrmDeviceManager_Resize);
			this.Shown += new System.EventHandler(this.FrmDeviceManager_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmDeviceManager_FormClosing);
			this.contextMenuDevices.ResumeLayout(false);
			this.sppnlAll.Panel1.ResumeLayout(false);
			this.sppnlAll.Panel1.PerformLayout();
			this.sppnlAll.Panel2.ResumeLayout(false);
			this.sppnlAll.ResumeLayout(false);
			this.menuStripDeviceList.ResumeLayout(false);
			this.menuStripDeviceList.PerformLayout();
			this.sppnlDetail.Panel1.ResumeLayout(false);
			this.sppnlDetail.Panel2.ResumeLayout(false);
			this.sppnlDetail.ResumeLayout(false);
			this.pnlDeviceInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).EndInit();
			this.pnlDeviceInfoPic.ResumeLayout(false);
			this.pnlDeviceInfoPic.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDevice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgvLogViewer)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ImageList imglstDevicesSmall;
		private System.Windows.Forms.ImageList imglstDeviceLarge;
		private System.Windows.Forms.ToolTip ttipDeviceInfo;
		private System.Windows.Forms.SplitContainer sppnlAll;
		private System.Windows.Forms.SplitContainer sppnlDetail;
		private System.Windows.Forms.MenuStrip menuStripDeviceList;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mmuiRefreshDeviceList;
		private System.Windows.Forms.ContextMenuStrip contextMenuDevices;
		private System.Windows.Forms.ToolStripMenuItem cmnuiUploadOne;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem cmnuiUpfirmOne;
		private System.Windows.Forms.TreeView tvwDevices;
		private System.Windows.Forms.Panel pnlDeviceInfo;
		private System.Windows.Forms.RichTextBox rtxtDeviceInfo;
		private System.Windows.Forms.Panel pnlDeviceInfoPic;
		private System.Windows.Forms.PictureBox picDevice;
		private System.Windows.Forms.Label lblDeviceID;
		private System.Windows.Forms.ToolStripMenuItem cmnuiConnect;
		private System.Windows.Forms.ToolStripMenuItem cmnuiDisconnect;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem cmnuiUpfirmSelected;
		private System.Windows.Forms.ToolStripMenuItem cmnuiUploadSelected;
		private System.Windows.Forms.DataGridView dgvLogViewer;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.DataGridView dgvDevices;
		private System.Windows.Forms.ToolStripMenuItem mnuiExpand;
		private System.Windows.Forms.ToolStripMenuItem mnuiCollapse;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolDeviceID;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolModel;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolFirmware;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolOS;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolMacAddr;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolHostname;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolExtra;
		private System.Windows.Forms.DataGridViewTextBoxColumn dicolStatus;
		private System.Windows.Forms.DataGridViewImageColumn dgcolTypeImage;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcolType;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcolDateTime;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcolApp;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcolDevice;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgcolMessage;
	}
}
