/*
 * Shows the device's system information as name and value rows and offers a reboot. Reload clears
 * the rows and sends a query. Each reply adds one row straight away, in arrival order, and the end
 * reply sets the status and re-enables the buttons. The reboot click asks for confirmation,
 * disables the buttons and sends the reboot request. A device error only re-enables the buttons.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The device's system information (421 -> 422 ... 426) and its reboot (424). The reboot
	/// answer 425 goes to DvsEntryPoint.RebootOkHandler, which closes the desktop with this form
	/// and removes the device from the tree.
	/// </summary>
	public class FrmSystem: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.ListView lvwSysInfo;
		private System.Windows.Forms.ColumnHeader colItem;
		private System.Windows.Forms.ColumnHeader colValue;
		private System.Windows.Forms.Button btnReboot;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		DeviceAppAgent mDeviceAgent = null;
		#endregion

		#region Constructor
		public FrmSystem(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			// The list starts empty and the buttons disabled, and they remain so until a query is
			// sent and answered.
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvwSysInfo = new System.Windows.Forms.ListView();
			this.colItem = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.btnReboot = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwSysInfo
			// 
			this.lvwSysInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colItem,
			this.colValue});
			this.lvwSysInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwSysInfo.FullRowSelect = true;
			this.lvwSysInfo.Location = new System.Drawing.Point(0, 0);
			this.lvwSysInfo.Name = "lvwSysInfo";
			this.lvwSysInfo.Size = new System.Drawing.Size(490, 379);
			this.lvwSysInfo.TabIndex = 0;
			this.lvwSysInfo.UseCompatibleStateImageBehavior = false;
			this.lvwSysInfo.View = System.Windows.Forms.View.Details;
			// 
			// colItem
			// 
			this.colItem.Text = "Item";
			this.colItem.Width = 160;
			// 
			// colValue
			// 
			this.colValue.Text = "Value";
			this.colValue.Width = 300;
			// 
			// btnReboot
			// 
			this.btnReboot.Location = new System.Drawing.Point(3, 4);
			this.btnReboot.Name = "btnReboot";
			this.btnReboot.Size = new System.Drawing.Size(60, 25);
			this.btnReboot.TabIndex = 1;
			this.btnReboot.Text = "Reboot";
			this.btnReboot.UseVisualStyleBackColor = true;
			this.btnReboot.Click += new System.EventHandler(this.btnReboot_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(69, 4);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(60, 25);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(135, 4);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 25);
			this.btnOK.TabIndex = 3;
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
			this.pnlFuncBtn.Controls.Add(this.btnReboot);
			this.pnlFuncBtn.Controls.Add(this.btnRefresh);
			this.pnlFuncBtn.Controls.Add(this.btnOK);
			this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFuncBtn.Location = new System.Drawing.Point(286, 0);
			this.pnlFuncBtn.Name = "pnlFuncBtn";
			this.pnlFuncBtn.Size = new System.Drawing.Size(200, 31);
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
			// FrmSystem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.lvwSysInfo);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmSystem";
			this.Text = "System Manager";
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			// 422 and 426 both go to SysInfoQueryHandler, which switches on the key. 425, the
			// reboot answer, is DvsEntryPoint's.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REPLY), this, new RecvDeviceMsgHandler(SysInfoQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REPLY_END), this, new RecvDeviceMsgHandler(SysInfoQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Asks the device for its system information again.
		/// </summary>
		public override void Reload()
		{
			resetGUI();
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REQ, "");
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

		public void SysInfoQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REPLY:
							// One item a message: its name and its value, each quoted.
							ArrayList aItem = DvsMsgUtil.GetParamsArray(aRecvMsg.Content);
							// A reply with fewer than two parameters throws when indexed; the
							// catch below logs it and that row is skipped.
							lvwSysInfo.Items.Add(new ListViewItem(new string[] { (string)aItem[0], (string)aItem[1] }));
							break;
						case (int)EnumDmpMessageID.MSG_SYSMGR_QUERY_REPLY_END:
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
		#endregion

		#region User Interface
		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			btnReboot.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			SetupButtons(false);
			// Rows are added as they arrive, not at the end, so clearing here is what keeps a
			// refresh from appending a second copy.
			lvwSysInfo.Items.Clear();
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}
		#endregion

		#region user control event
		private void btnReboot_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				if (DialogResult.Yes != MessageBox.Show(this, "Reboot the device? Its desktop will be closed.",
											"Reboot", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					return;

				// After the request the buttons stay disabled here; only an error message or a
				// later query end re-enables them.
				SetupButtons(false);
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSMGR_REBOOT, "");
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The form is hidden, not closed, so its rows and registrations remain.
			this.Hide();
		}
		#endregion
	}
}
