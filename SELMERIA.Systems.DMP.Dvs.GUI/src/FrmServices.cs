/*
 * Lists the device's services and lets the user start or stop the selected one. Reload clears the
 * collected list and sends a query. Each reply carries one service and is only collected by
 * ServiceQueryHandler; the end reply sorts the collection, fills the view and re-enables the
 * buttons. A start or stop click disables the buttons and sends a setup message, and its OK reply
 * runs Reload so the new state is shown. A device error only re-enables the buttons. The handlers
 * are hooked to the device agent in RegisterHandlers.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The device's services (471 -> 472 ... 473); the selected one can be started or stopped
	/// (474 -> 475).
	/// </summary>
	public class FrmServices: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.ListView lvwServices;
		private System.Windows.Forms.ColumnHeader colPrefix;
		private System.Windows.Forms.ColumnHeader colDLLName;
		private System.Windows.Forms.ColumnHeader colState;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// Holds ServiceQueryElement entries between a query request and its end reply; Reload
		/// empties it before each new query.
		/// </summary>
		ArrayList mServiceList = null;
		#endregion

		#region Constructor
		public FrmServices(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			mServiceList = new ArrayList();
			// The constructor sends no query, so the buttons stay disabled until a query end or an
			// error message arrives.
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvwServices = new System.Windows.Forms.ListView();
			this.colPrefix = new System.Windows.Forms.ColumnHeader();
			this.colDLLName = new System.Windows.Forms.ColumnHeader();
			this.colState = new System.Windows.Forms.ColumnHeader();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwServices
			// 
			this.lvwServices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colPrefix,
			this.colDLLName,
			this.colState});
			this.lvwServices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwServices.FullRowSelect = true;
			this.lvwServices.HideSelection = false;
			this.lvwServices.Location = new System.Drawing.Point(0, 0);
			this.lvwServices.MultiSelect = false;
			this.lvwServices.Name = "lvwServices";
			this.lvwServices.Size = new System.Drawing.Size(490, 379);
			this.lvwServices.TabIndex = 0;
			this.lvwServices.UseCompatibleStateImageBehavior = false;
			this.lvwServices.View = System.Windows.Forms.View.Details;
			// 
			// colPrefix
			// 
			this.colPrefix.Text = "Service";
			this.colPrefix.Width = 140;
			// 
			// colDLLName
			// 
			this.colDLLName.Text = "Description";
			this.colDLLName.Width = 230;
			// 
			// colState
			// 
			this.colState.Text = "State";
			this.colState.Width = 90;
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(3, 4);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(60, 25);
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(69, 4);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(60, 25);
			this.btnStop.TabIndex = 2;
			this.btnStop.Text = "Stop";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(135, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(60, 25);
			this.btnRefresh.TabIndex = 3;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(201, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "Close";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
			this.pnlFunc.TabIndex = 1;
			// 
			// pnlFuncBtn
			// 
			this.pnlFuncBtn.Controls.Add(this.btnStart);
			this.pnlFuncBtn.Controls.Add(this.btnStop);
			this.pnlFuncBtn.Controls.Add(this.btnRefresh);
			this.pnlFuncBtn.Controls.Add(this.btnOK);
			this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFuncBtn.Location = new System.Drawing.Point(220, 0);
			this.pnlFuncBtn.Name = "pnlFuncBtn";
			this.pnlFuncBtn.Size = new System.Drawing.Size(266, 31);
			this.pnlFuncBtn.TabIndex = 0;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(3, 4);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(210, 25);
			this.lblStatus.TabIndex = 9;
			this.lblStatus.Text = "Status:";
			// 
			// FrmServices
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.lvwServices);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmServices";
			this.Text = "Service Manager";
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			// The reply and the end reply share one handler, which tells them apart by the message
			// key.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REPLY), this, new RecvDeviceMsgHandler(ServiceQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REPLY_END), this, new RecvDeviceMsgHandler(ServiceQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SVRICEMGR_SETUP_SERVICE_OK), this, new RecvDeviceMsgHandler(ServiceSetupHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Asks the device for its services again.
		/// </summary>
		public override void Reload()
		{
			resetGUI();
			// Without this clear, the replies to a refresh would be appended to the earlier ones
			// and every service would be listed twice.
			mServiceList.Clear();
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REQ, "");
		}
		#endregion

		#region Handler
		public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				SetupButtons(true);
			}
		}

		public void ServiceQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REPLY:
							// Services are only collected here and listed, sorted, at 473.
							mServiceList.Add(new ServiceQueryElement(aRecvMsg));
							break;
						case (int)EnumDmpMessageID.MSG_SVRICEMGR_QUERY_REPLY_END:
							// The order comes from ServiceQueryElement's own comparison; if that
							// fails, the catch below only logs it, and the buttons stay disabled.
							mServiceList.Sort();
							ParseServiceListAndDisplay(mServiceList);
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

		public void ServiceSetupHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The list is fetched again to show the new state.
				Reload();
			}
		}
		#endregion

		#region User Interface
		private void ParseServiceListAndDisplay(ArrayList aServiceList)
		{
			lvwServices.BeginUpdate();
			// The view is rebuilt from the whole list each time, so it holds exactly the sorted
			// entries.
			lvwServices.Items.Clear();
			foreach (ServiceQueryElement aSQE in aServiceList)
			{
				// State "1" is running, "0" stopped; any other state is shown as the device gives it.
				string aState = aSQE.State;
				if (aState == "1")
					aState = "Running";
				else if (aState == "0")
					aState = "Stopped";
				ListViewItem aItem = new ListViewItem(new string[] { aSQE.Prefix, aSQE.DLLName, aState });
				// The element is kept on the row so sendSetupServiceMsg can read the Prefix from
				// the selection instead of the shown text.
				aItem.Tag = aSQE;
				lvwServices.Items.Add(aItem);
			}
			lvwServices.EndUpdate();
		}

		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			btnStart.Enabled = aEnable;
			btnStop.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			SetupButtons(false);
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}

		// Sends the new state ("1" start, "0" stop) of the selected service.
		private void sendSetupServiceMsg(string aState)
		{
			// MultiSelect is off, so at most one row is selected; with none selected the buttons
			// are left as they are.
			if (lvwServices.SelectedItems.Count < 1)
			{
				MessageBox.Show("Please select a service.");
				return;
			}
			ServiceQueryElement aSQE = (ServiceQueryElement)lvwServices.SelectedItems[0].Tag;
			SetupButtons(false);
			// The prefix is quoted and followed by the state, so a service with the prefix Web and
			// Start gives "Web" 1.
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SVRICEMGR_SETUP_SERVICE, "\"" + aSQE.Prefix + "\" " + aState);
		}
		#endregion

		#region user control event
		private void btnStart_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				sendSetupServiceMsg("1");
			}
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				sendSetupServiceMsg("0");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The form is only hidden, so this instance, its list and its handler registrations
			// remain for the next time it is shown.
			this.Hide();
		}
		#endregion
	}
}
