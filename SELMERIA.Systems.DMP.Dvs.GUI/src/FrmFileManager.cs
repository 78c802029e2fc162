/*
 * Lets a user browse and change the device's file system through a DeviceAppAgent, with every
 * request sent without waiting and every answer arriving later through the handlers that
 * RegisterHandlers hooks up with the agent. A browse clears mDirList and the view and disables the
 * buttons. Each directory-info reply then adds one entry, and the end reply sorts the entries,
 * fills the list view and enables the buttons again. Successful mkdir, rmdir, delete and rename
 * replies all go through Reload, so the view is always rebuilt from a fresh listing of
 * mCurrentPath rather than patched locally.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// Browses the device's directories (300 -> 301 ... 302); makes a directory (303), removes a
	/// directory (305), deletes a file (307) and renames (309) in the directory shown. Device paths
	/// start with "\" and use "\" between names; "\" itself lists the device's drives.
	/// </summary>
	public class FrmFileManager: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.TextBox txtPath;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.ListView lvwFiles;
		private System.Windows.Forms.ColumnHeader colName;
		private System.Windows.Forms.ColumnHeader colSize;
		private System.Windows.Forms.ColumnHeader colDate;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Button btnMkdir;
		private System.Windows.Forms.Button btnRename;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlPath;
		private System.Windows.Forms.Panel pnlEdit;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		/// <summary>
		/// Set once by the constructor; every request is sent and every handler is registered
		/// through it.
		/// </summary>
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// Entries of the listing in progress, emptied by sendBrowseMsg before each request and
		/// drawn only when the end reply arrives.
		/// </summary>
		ArrayList mDirList = null;
		/// <summary>
		/// The directory listed, or being listed.
		/// </summary>
		string mCurrentPath = "\\";
		#endregion

		#region Constructor
		/// <summary>
		/// Starts with an empty view and disabled buttons; nothing is listed until Reload or a
		/// browse action sends a request.
		/// </summary>
		public FrmFileManager(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			mDirList = new ArrayList();
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblPath = new System.Windows.Forms.Label();
			this.txtPath = new System.Windows.Forms.TextBox();
			this.btnGo = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.lvwFiles = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colSize = new System.Windows.Forms.ColumnHeader();
			this.colDate = new System.Windows.Forms.ColumnHeader();
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.btnMkdir = new System.Windows.Forms.Button();
			this.btnRename = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlPath = new System.Windows.Forms.Panel();
			this.pnlEdit = new System.Windows.Forms.Panel();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlPath.SuspendLayout();
			this.pnlEdit.SuspendLayout();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblPath
			// 
			this.lblPath.Location = new System.Drawing.Point(3, 7);
			this.lblPath.Name = "lblPath";
			this.lblPath.Size = new System.Drawing.Size(40, 22);
			this.lblPath.TabIndex = 0;
			this.lblPath.Text = "Path:";
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point(45, 7);
			this.txtPath.Name = "txtPath";
			this.txtPath.Size = new System.Drawing.Size(310, 22);
			this.txtPath.TabIndex = 1;
			// 
			// btnGo
			// 
			this.btnGo.Location = new System.Drawing.Point(361, 6);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(55, 25);
			this.btnGo.TabIndex = 2;
			this.btnGo.Text = "Go";
			this.btnGo.UseVisualStyleBackColor = true;
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// btnUp
			// 
			this.btnUp.Location = new System.Drawing.Point(422, 6);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(55, 25);
			this.btnUp.TabIndex = 3;
			this.btnUp.Text = "Up";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// lvwFiles
			// 
			this.lvwFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colName,
			this.colSize,
			this.colDate});
			this.lvwFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwFiles.FullRowSelect = true;
			this.lvwFiles.HideSelection = false;
			this.lvwFiles.Location = new System.Drawing.Point(0, 38);
			this.lvwFiles.MultiSelect = false;
			this.lvwFiles.Name = "lvwFiles";
			this.lvwFiles.Size = new System.Drawing.Size(490, 303);
			this.lvwFiles.TabIndex = 4;
			this.lvwFiles.UseCompatibleStateImageBehavior = false;
			this.lvwFiles.View = System.Windows.Forms.View.Details;
			this.lvwFiles.ItemActivate += new System.EventHandler(this.lvwFiles_ItemActivate);
			this.lvwFiles.SelectedIndexChanged += new System.EventHandler(this.lvwFiles_SelectedIndexChanged);
			// 
			// colName
			// 
			this.colName.Text = "Name";
			this.colName.Width = 250;
			// 
			// colSize
			// 
			this.colSize.Text = "Size";
			this.colSize.Width = 90;
			// 
			// colDate
			// 
			this.colDate.Text = "Modified";
			this.colDate.Width = 110;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(3, 7);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(45, 22);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(50, 7);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(180, 22);
			this.txtName.TabIndex = 1;
			// 
			// btnMkdir
			// 
			this.btnMkdir.Location = new System.Drawing.Point(236, 6);
			this.btnMkdir.Name = "btnMkdir";
			this.btnMkdir.Size = new System.Drawing.Size(90, 25);
			this.btnMkdir.TabIndex = 2;
			this.btnMkdir.Text = "New Folder";
			this.btnMkdir.UseVisualStyleBackColor = true;
			this.btnMkdir.Click += new System.EventHandler(this.btnMkdir_Click);
			// 
			// btnRename
			// 
			this.btnRename.Location = new System.Drawing.Point(332, 6);
			this.btnRename.Name = "btnRename";
			this.btnRename.Size = new System.Drawing.Size(70, 25);
			this.btnRename.TabIndex = 3;
			this.btnRename.Text = "Rename";
			this.btnRename.UseVisualStyleBackColor = true;
			this.btnRename.Click += new System.EventHandler(this.btnRename_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(408, 6);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(70, 25);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(3, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(60, 25);
			this.btnRefresh.TabIndex = 1;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(69, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 25);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Close";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// pnlPath
			// 
			this.pnlPath.Controls.Add(this.lblPath);
			this.pnlPath.Controls.Add(this.txtPath);
			this.pnlPath.Controls.Add(this.btnGo);
			this.pnlPath.Controls.Add(this.btnUp);
			this.pnlPath.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPath.Location = new System.Drawing.Point(0, 0);
			this.pnlPath.Name = "pnlPath";
			this.pnlPath.Size = new System.Drawing.Size(490, 38);
			this.pnlPath.TabIndex = 0;
			// 
			// pnlEdit
			// 
			this.pnlEdit.Controls.Add(this.lblName);
			this.pnlEdit.Controls.Add(this.txtName);
			this.pnlEdit.Controls.Add(this.btnMkdir);
			this.pnlEdit.Controls.Add(this.btnRename);
			this.pnlEdit.Controls.Add(this.btnDelete);
			this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlEdit.Location = new System.Drawing.Point(0, 341);
			this.pnlEdit.Name = "pnlEdit";
			this.pnlEdit.Size = new System.Drawing.Size(490, 38);
			this.pnlEdit.TabIndex = 5;
			// 
			// pnlFunc
			// 
			this.pnlFunc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlFunc.Controls.Add(this.lblStatus);
			this.pnlFunc.Controls.Add(this.pnlFuncBtn);
			this.pnlFunc.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFunc.Location = new System.Drawing.Point(0, 379);
			this.pnlFunc.Name = "pnlFunc";
			this.pnlFunc.Size = new System.Drawing.Size(490, 35);
			this.pnlFunc.TabIndex = 6;
			// 
			// pnlFuncBtn
			// 
			this.pnlFuncBtn.Controls.Add(this.btnRefresh);
			this.pnlFuncBtn.Controls.Add(this.btnOK);
			this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFuncBtn.Location = new System.Drawing.Point(352, 0);
			this.pnlFuncBtn.Name = "pnlFuncBtn";
			this.pnlFuncBtn.Size = new System.Drawing.Size(134, 31);
			this.pnlFuncBtn.TabIndex = 0;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(3, 4);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(231, 25);
			this.lblStatus.TabIndex = 9;
			this.lblStatus.Text = "Status:";
			// 
			// FrmFileManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.lvwFiles);
			this.Controls.Add(this.pnlPath);
			this.Controls.Add(this.pnlEdit);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmFileManager";
			this.Text = "File Manager";
			this.pnlPath.ResumeLayout(false);
			this.pnlPath.PerformLayout();
			this.pnlEdit.ResumeLayout(false);
			this.pnlEdit.PerformLayout();
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			// Each reply ID is registered as its integer value in decimal text, the form
			// DirQueryHandler parses back from Key, and both listing replies share one handler.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_FDIR_INFO), this, new RecvDeviceMsgHandler(DirQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_FDIR_INFO_END), this, new RecvDeviceMsgHandler(DirQueryHandler), false);
			// The answers to mkdir, rmdir, delete and rename all list the directory again.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_MKDIR_OK), this, new RecvDeviceMsgHandler(DirUpdateHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RMDIR_OK), this, new RecvDeviceMsgHandler(DirUpdateHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_DELETE_OK), this, new RecvDeviceMsgHandler(DirUpdateHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RENAME_OK), this, new RecvDeviceMsgHandler(DirUpdateHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Lists the current directory again.
		/// </summary>
		public override void Reload()
		{
			// Goes through sendBrowseMsg, so a reload also clears the view and the collected
			// entries and disables the buttons until the end reply.
			sendBrowseMsg(mCurrentPath);
		}
		#endregion

		#region Handler
		public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// A device error only enables the buttons again so the user can retry; the view
				// and the status text are left as they were.
				SetupButtons(true);
			}
		}

		public void DirQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					// Key holds the message ID as decimal text; any other ID is thrown and, like a
					// failure while building or sorting entries, only written to the trace.
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_FDIR_INFO:
							// Entries are only collected here and listed, sorted by name, at 302.
							mDirList.Add(new DirQueryElement(aRecvMsg));
							break;
						case (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_FDIR_INFO_END:
							mDirList.Sort();
							ParseDirListAndDisplay(mDirList);
							lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
							SetupButtons(true);
							break;
						default:
							throw new Exception ("Received unexpected message");
					}
				}
				catch (Exception ee) {
					trc.WriteErrorLine("exception:" + ee.ToString() + "\nexceptoin stack:" + ee.StackTrace);
				}
			}
		}

		public void DirUpdateHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				Reload();
			}
		}
		#endregion

		#region User Interface
		/// <summary>
		/// Rebuilds the whole view with repainting held off, and keeps each DirQueryElement in its
		/// item's Tag so selection code reads the entry back without parsing row text.
		/// </summary>
		private void ParseDirListAndDisplay(ArrayList aDirList)
		{
			lvwFiles.BeginUpdate();
			lvwFiles.Items.Clear();
			foreach (DirQueryElement aDQE in aDirList)
			{
				ListViewItem aItem = new ListViewItem(new string[] { aDQE.ElementName,
					aDQE.IsFolder() ? "<DIR>" : aDQE.FileSize, aDQE.ModifiedDate });
				aItem.Tag = aDQE;
				lvwFiles.Items.Add(aItem);
			}
			lvwFiles.EndUpdate();
		}

		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			// Only actions that send a request are switched; the path and name boxes and Close
			// stay usable while a request is pending.
			btnGo.Enabled = aEnable;
			btnUp.Enabled = aEnable;
			btnMkdir.Enabled = aEnable;
			btnRename.Enabled = aEnable;
			btnDelete.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			SetupButtons(false);
			// Emptying the view means no stale entry can be selected and acted on while the new
			// listing is awaited.
			lvwFiles.Items.Clear();
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}

		// The path of a name in the current directory.
		private string getPathOf(string aName)
		{
			// Avoids a doubled separator at the root, e.g. "\" with "Storage" gives "\Storage",
			// and "\Storage" with "a.txt" gives "\Storage\a.txt".
			return (mCurrentPath == "\\" ? "" : mCurrentPath) + "\\" + aName;
		}

		private void sendBrowseMsg(string aPath)
		{
			resetGUI();
			// The path becomes current as soon as the request is sent, before the device answers,
			// so Up and the edit actions work relative to it from then on.
			mCurrentPath = aPath;
			txtPath.Text = aPath;
			mDirList.Clear();
			// The path goes to the device wrapped in double quotes.
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_BROWSE, "\"" + aPath + "\"");
		}

		// The name typed for a new folder or a rename; null, after telling the user, when it is
		// empty.
		private string getInputName()
		{
			// Only surrounding spaces are removed, so a name of blanks alone counts as empty.
			string aName = txtName.Text.Trim();
			if (aName.Length < 1)
			{
				MessageBox.Show("No Input!");
				return null;
			}
			return aName;
		}

		// The selected entry; null, after telling the user, when none is selected.
		private DirQueryElement getSelectedElement()
		{
			if (lvwFiles.SelectedItems.Count < 1)
			{
				MessageBox.Show("Please select a file or folder.");
				return null;
			}
			// MultiSelect is off, so the first selected item is the only one.
			return (DirQueryElement)lvwFiles.SelectedItems[0].Tag;
		}
		#endregion

		#region user control event
		private void lvwFiles_ItemActivate(object sender, EventArgs e)
		{
			if (lvwFiles.SelectedItems.Count < 1)
				return;
			DirQueryElement aDQE = (DirQueryElement)lvwFiles.SelectedItems[0].Tag;
			// Activating a file does nothing; a folder is entered by browsing its full path.
			if (aDQE.IsFolder())
				sendBrowseMsg(getPathOf(aDQE.ElementName));
		}

		private void lvwFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvwFiles.SelectedItems.Count > 0)
				txtName.Text = lvwFiles.SelectedItems[0].Text;
		}

		private void btnGo_Click(object sender, EventArgs e)
		{
			string aPath = txtPath.Text.Trim();
			// Trailing separators are cut except for the root, e.g. "\Storage\Temp\" becomes
			// "\Storage\Temp" while "\" stays "\".
			sendBrowseMsg(aPath.Length > 1 ? aPath.TrimEnd('\\') : aPath);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			if (mCurrentPath == "\\")
				return;
			int aIdx = mCurrentPath.LastIndexOf('\\');
			// Cuts the last name, e.g. "\Storage\Temp" has its last "\" at 8 and gives "\Storage";
			// for "\Storage" the index is 0, so the root "\" is used.
			sendBrowseMsg(aIdx < 1 ? "\\" : mCurrentPath.Substring(0, aIdx));
		}

		private void btnMkdir_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				string aName = getInputName();
				if (aName == null)
					return;
				// The buttons stay disabled until the OK reply starts a fresh listing or a device
				// error enables them.
				SetupButtons(false);
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_MKDIR, "\"" + getPathOf(aName) + "\"");
			}
		}

		private void btnRename_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				DirQueryElement aDQE = getSelectedElement();
				if (aDQE == null)
					return;
				string aName = getInputName();
				if (aName == null)
					return;
				SetupButtons(false);
				// Sends both full paths, each quoted, separated by one space, e.g.
				// "\Storage\a.txt" "\Storage\b.txt".
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RENAME, "\"" + getPathOf(aDQE.ElementName) + "\" \"" + getPathOf(aName) + "\"");
			}
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				DirQueryElement aDQE = getSelectedElement();
				if (aDQE == null)
					return;
				SetupButtons(false);
				// A folder is removed with rmdir, which fails for a folder that is not empty.
				mDeviceAgent.SendMsgToDeviceNoWait(aDQE.IsFolder() ? (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_RMDIR : (int)EnumDmpMessageID.MSG_FMNGR_REMOTE_DELETE, "\"" + getPathOf(aDQE.ElementName) + "\"");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Hides rather than closes, so the same form, its current path and its registered
			// handlers are kept for the next time it is shown.
			this.Hide();
		}
		#endregion
	}
}
