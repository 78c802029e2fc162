/*
 * Shows and edits the list of programs a device launches at boot. Reload clears the collected list
 * and requests it again. AutoLaunchQueryHandler collects each entry and, at the end-of-list
 * message, sorts the entries, fills the list view and re-enables the buttons. Add and Update both
 * send the typed fields through sendAppMsg. The device's answer triggers AutoLaunchUpdateHandler,
 * which reloads the whole list. The buttons stay disabled from each request until an answer or a
 * device error arrives. RegisterHandlers must be called before the answers can reach this form.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The programs the device starts at boot (571 -> 572 ... 573), in their order. A listed
	/// program's order and parameters are updated (574), a new one is added (576); the device
	/// answers both with 575.
	/// </summary>
	public class FrmAutoLaunch: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.ListView lvwApps;
		private System.Windows.Forms.ColumnHeader colOrder;
		private System.Windows.Forms.ColumnHeader colAppPath;
		private System.Windows.Forms.ColumnHeader colParam;
		private System.Windows.Forms.Label lblOrder;
		private System.Windows.Forms.TextBox txtOrder;
		private System.Windows.Forms.Label lblAppPath;
		private System.Windows.Forms.TextBox txtAppPath;
		private System.Windows.Forms.Label lblParam;
		private System.Windows.Forms.TextBox txtParam;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlEdit;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// Holds AutoLaunchElement entries between the first list message and the end-of-list
		/// message. It is emptied on every Reload, so repeated queries do not pile up duplicates.
		/// </summary>
		ArrayList mAppList = null;
		#endregion

		#region Constructor
		public FrmAutoLaunch(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			mAppList = new ArrayList();
			// The buttons start disabled; nothing is requested until Reload runs.
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvwApps = new System.Windows.Forms.ListView();
			this.colOrder = new System.Windows.Forms.ColumnHeader();
			this.colAppPath = new System.Windows.Forms.ColumnHeader();
			this.colParam = new System.Windows.Forms.ColumnHeader();
			this.lblOrder = new System.Windows.Forms.Label();
			this.txtOrder = new System.Windows.Forms.TextBox();
			this.lblAppPath = new System.Windows.Forms.Label();
			this.txtAppPath = new System.Windows.Forms.TextBox();
			this.lblParam = new System.Windows.Forms.Label();
			this.txtParam = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlEdit = new System.Windows.Forms.Panel();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlEdit.SuspendLayout();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwApps
			// 
			this.lvwApps.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colOrder,
			this.colAppPath,
			this.colParam});
			this.lvwApps.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwApps.FullRowSelect = true;
			this.lvwApps.HideSelection = false;
			this.lvwApps.Location = new System.Drawing.Point(0, 0);
			this.lvwApps.MultiSelect = false;
			this.lvwApps.Name = "lvwApps";
			this.lvwApps.Size = new System.Drawing.Size(490, 309);
			this.lvwApps.TabIndex = 0;
			this.lvwApps.UseCompatibleStateImageBehavior = false;
			this.lvwApps.View = System.Windows.Forms.View.Details;
			this.lvwApps.SelectedIndexChanged += new System.EventHandler(this.lvwApps_SelectedIndexChanged);
			// 
			// colOrder
			// 
			this.colOrder.Text = "Order";
			this.colOrder.Width = 50;
			// 
			// colAppPath
			// 
			this.colAppPath.Text = "Program";
			this.colAppPath.Width = 280;
			// 
			// colParam
			// 
			this.colParam.Text = "Parameters";
			this.colParam.Width = 130;
			// 
			// lblOrder
			// 
			this.lblOrder.Location = new System.Drawing.Point(3, 8);
			this.lblOrder.Name = "lblOrder";
			this.lblOrder.Size = new System.Drawing.Size(45, 22);
			this.lblOrder.TabIndex = 0;
			this.lblOrder.Text = "Order:";
			// 
			// txtOrder
			// 
			this.txtOrder.Location = new System.Drawing.Point(50, 5);
			this.txtOrder.Name = "txtOrder";
			this.txtOrder.Size = new System.Drawing.Size(40, 22);
			this.txtOrder.TabIndex = 1;
			// 
			// lblAppPath
			// 
			this.lblAppPath.Location = new System.Drawing.Point(100, 8);
			this.lblAppPath.Name = "lblAppPath";
			this.lblAppPath.Size = new System.Drawing.Size(65, 22);
			this.lblAppPath.TabIndex = 2;
			this.lblAppPath.Text = "Program:";
			// 
			// txtAppPath
			// 
			this.txtAppPath.Location = new System.Drawing.Point(167, 5);
			this.txtAppPath.Name = "txtAppPath";
			this.txtAppPath.Size = new System.Drawing.Size(310, 22);
			this.txtAppPath.TabIndex = 3;
			// 
			// lblParam
			// 
			this.lblParam.Location = new System.Drawing.Point(3, 38);
			this.lblParam.Name = "lblParam";
			this.lblParam.Size = new System.Drawing.Size(80, 22);
			this.lblParam.TabIndex = 4;
			this.lblParam.Text = "Parameters:";
			// 
			// txtParam
			// 
			this.txtParam.Location = new System.Drawing.Point(85, 35);
			this.txtParam.Name = "txtParam";
			this.txtParam.Size = new System.Drawing.Size(250, 22);
			this.txtParam.TabIndex = 5;
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(341, 34);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(65, 25);
			this.btnAdd.TabIndex = 6;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(412, 34);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(65, 25);
			this.btnUpdate.TabIndex = 7;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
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
			// pnlEdit
			// 
			this.pnlEdit.Controls.Add(this.lblOrder);
			this.pnlEdit.Controls.Add(this.txtOrder);
			this.pnlEdit.Controls.Add(this.lblAppPath);
			this.pnlEdit.Controls.Add(this.txtAppPath);
			this.pnlEdit.Controls.Add(this.lblParam);
			this.pnlEdit.Controls.Add(this.txtParam);
			this.pnlEdit.Controls.Add(this.btnAdd);
			this.pnlEdit.Controls.Add(this.btnUpdate);
			this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlEdit.Location = new System.Drawing.Point(0, 309);
			this.pnlEdit.Name = "pnlEdit";
			this.pnlEdit.Size = new System.Drawing.Size(490, 70);
			this.pnlEdit.TabIndex = 1;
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
			this.pnlFunc.TabIndex = 2;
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
			// FrmAutoLaunch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.lvwApps);
			this.Controls.Add(this.pnlEdit);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmAutoLaunch";
			this.Text = "AutoLaunch Manager";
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
			// Both the per-entry message and the end-of-list message go to the same handler, which
			// tells them apart by key.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO), this, new RecvDeviceMsgHandler(AutoLaunchQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_END), this, new RecvDeviceMsgHandler(AutoLaunchQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_UPDATE_END), this, new RecvDeviceMsgHandler(AutoLaunchUpdateHandler), false);
			// Any device error re-enables the buttons, so a failed request does not leave the form
			// stuck.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Asks the device for its auto-launch list again.
		/// </summary>
		public override void Reload()
		{
			// The buttons are disabled and the list emptied before the request is sent, so answers
			// to the new query start from a clean list.
			resetGUI();
			mAppList.Clear();
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_GET, "");
		}
		#endregion

		#region Handler
		public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The status label keeps its "querying" text; only the buttons come back.
				SetupButtons(true);
			}
		}

		public void AutoLaunchQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					// A key that is not a number throws here and is only logged by the catch
					// below.
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO:
							// Programs are only collected here and listed, in their order, at 573.
							mAppList.Add(new AutoLaunchElement(aRecvMsg));
							break;
						case (int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_END:
							// ArrayList.Sort uses each element's own comparison, so the entries
							// must be comparable to each other or this throws.
							mAppList.Sort();
							ParseAppListAndDisplay(mAppList);
							lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
							SetupButtons(true);
							break;
						default:
							// An unexpected key is only logged; the buttons stay as they were.
							throw new Exception ("Received unexpected message");
					}
				}
				catch (Exception ee) {
					trc.WriteErrorLine("exception:" + ee.ToString() + "\nexceptoin stack:" + ee.StackTrace);
				}
			}
		}

		public void AutoLaunchUpdateHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The whole list is fetched again rather than patched locally.
				Reload();
			}
		}
		#endregion

		#region User Interface
		private void ParseAppListAndDisplay(ArrayList aAppList)
		{
			lvwApps.BeginUpdate();
			lvwApps.Items.Clear();
			foreach (AutoLaunchElement aALE in aAppList)
			{
				ListViewItem aItem = new ListViewItem(new string[] { aALE.ExecOrder, aALE.AppPath, aALE.Param });
				// The element is kept on the row, so a selection can copy its values back into the
				// edit boxes.
				aItem.Tag = aALE;
				lvwApps.Items.Add(aItem);
			}
			lvwApps.EndUpdate();
		}

		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			btnAdd.Enabled = aEnable;
			btnUpdate.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			SetupButtons(false);
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}

		// Sends the order, program and parameters typed, after checking them: the list is sorted
		// by the order as a number, and the program and parameters go quoted.
		private void sendAppMsg(int aMsgID)
		{
			string aOrder = txtOrder.Text.Trim();
			string aAppPath = txtAppPath.Text.Trim();
			string aParam = txtParam.Text.Trim();
			int aNumber;
			// The typed order must parse as an Int32 after trimming, and the parsed number is what
			// gets sent, so "007" goes out as 7 and "3a" is rejected.
			if (!Int32.TryParse(aOrder, out aNumber))
			{
				MessageBox.Show("The order must be a number.");
				return;
			}
			// A program path is required, but the parameters may be empty.
			if (aAppPath.Length < 1)
			{
				MessageBox.Show("No Input!");
				return;
			}
			// The program and parameters are each wrapped in double quotes, so a quote inside them
			// would break those fields apart.
			if ((aAppPath + aParam).IndexOf('\"') != -1)
			{
				MessageBox.Show("The program and its parameters cannot contain quotes.");
				return;
			}
			// The buttons stay disabled until the device answers or reports an error.
			SetupButtons(false);
			// For example, order 2, program C:\a.exe and no parameters are sent as: 2 "C:\a.exe"
			// "".
			mDeviceAgent.SendMsgToDeviceNoWait(aMsgID, aNumber + " \"" + aAppPath + "\" \"" + aParam + "\"");
		}
		#endregion

		#region user control event
		private void lvwApps_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The event also fires when a selection is cleared, leaving no item selected; the edit
			// boxes then keep their text.
			if (lvwApps.SelectedItems.Count < 1)
				return;
			AutoLaunchElement aALE = (AutoLaunchElement)lvwApps.SelectedItems[0].Tag;
			txtOrder.Text = aALE.ExecOrder;
			txtAppPath.Text = aALE.AppPath;
			txtParam.Text = aALE.Param;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				sendAppMsg((int)EnumDmpMessageID.MSG_LAUNCHMGR_ADD_APP);
			}
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The device finds the program to update by its path.
				sendAppMsg((int)EnumDmpMessageID.MSG_LAUNCHMGR_INFO_UPDATE);
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The form is hidden, not closed, so the same instance and its registered handlers can
			// be shown again.
			this.Hide();
		}
		#endregion
	}
}
