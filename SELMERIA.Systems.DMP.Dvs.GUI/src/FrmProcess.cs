/*
 * Shows the device's processes and kills the selected one, talking to the device only through the
 * DeviceAppAgent. Reload disables the buttons, empties mProcList and sends a query; each reply
 * adds one ProcQueryElement, and the end reply sorts them, fills the list view and enables the
 * buttons again. A successful kill reply calls Reload, so the list always comes from a fresh
 * query. Reload leaves the list view as it is, so old rows stay visible until the end reply
 * redraws them.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The device's processes (401 -> 402 ... 403); the selected one can be killed (404 -> 405).
	/// </summary>
	public class FrmProcess: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.ListView lvwProcs;
		private System.Windows.Forms.ColumnHeader colProcID;
		private System.Windows.Forms.ColumnHeader colProcName;
		private System.Windows.Forms.ColumnHeader colThreads;
		private System.Windows.Forms.ColumnHeader colMemory;
		private System.Windows.Forms.Button btnKill;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		/// <summary>
		/// Set once by the constructor; requests and handler registrations both go through it.
		/// </summary>
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// Processes of the query in progress, emptied by Reload and drawn only when the end reply
		/// arrives.
		/// </summary>
		ArrayList mProcList = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Starts with disabled buttons; no query is sent until Reload is called.
		/// </summary>
		public FrmProcess(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			mProcList = new ArrayList();
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lvwProcs = new System.Windows.Forms.ListView();
			this.colProcID = new System.Windows.Forms.ColumnHeader();
			this.colProcName = new System.Windows.Forms.ColumnHeader();
			this.colThreads = new System.Windows.Forms.ColumnHeader();
			this.colMemory = new System.Windows.Forms.ColumnHeader();
			this.btnKill = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lvwProcs
			// 
			this.lvwProcs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colProcID,
			this.colProcName,
			this.colThreads,
			this.colMemory});
			this.lvwProcs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvwProcs.FullRowSelect = true;
			this.lvwProcs.HideSelection = false;
			this.lvwProcs.Location = new System.Drawing.Point(0, 0);
			this.lvwProcs.MultiSelect = false;
			this.lvwProcs.Name = "lvwProcs";
			this.lvwProcs.Size = new System.Drawing.Size(490, 379);
			this.lvwProcs.TabIndex = 0;
			this.lvwProcs.UseCompatibleStateImageBehavior = false;
			this.lvwProcs.View = System.Windows.Forms.View.Details;
			// 
			// colProcID
			// 
			this.colProcID.Text = "PID";
			this.colProcID.Width = 70;
			// 
			// colProcName
			// 
			this.colProcName.Text = "Name";
			this.colProcName.Width = 200;
			// 
			// colThreads
			// 
			this.colThreads.Text = "Threads";
			this.colThreads.Width = 70;
			// 
			// colMemory
			// 
			this.colMemory.Text = "Memory";
			this.colMemory.Width = 120;
			// 
			// btnKill
			// 
			this.btnKill.Location = new System.Drawing.Point(3, 4);
			this.btnKill.Name = "btnKill";
			this.btnKill.Size = new System.Drawing.Size(60, 25);
			this.btnKill.TabIndex = 1;
			this.btnKill.Text = "Kill";
			this.btnKill.UseVisualStyleBackColor = true;
			this.btnKill.Click += new System.EventHandler(this.btnKill_Click);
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
			this.pnlFuncBtn.Controls.Add(this.btnKill);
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
			// FrmProcess
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.lvwProcs);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmProcess";
			this.Text = "Process Manager";
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			// Reply IDs are registered as their integer value in decimal text, which
			// ProcQueryHandler parses back from Key.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REPLY), this, new RecvDeviceMsgHandler(ProcQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REPLY_END), this, new RecvDeviceMsgHandler(ProcQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_PROCMGR_KILL_PROC_OK), this, new RecvDeviceMsgHandler(ProcKillHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Asks the device for its processes again.
		/// </summary>
		public override void Reload()
		{
			resetGUI();
			mProcList.Clear();
			// The query carries an empty payload.
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REQ, "");
		}
		#endregion

		#region Handler
		public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// A device error only enables the buttons again; the rows and status text stay as
				// they were.
				SetupButtons(true);
			}
		}

		public void ProcQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					// Any ID other than the two query replies is thrown and, like a failure while
					// building or sorting elements, only written to the trace.
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REPLY:
							// Processes are only collected here and listed, sorted by name, at 403.
							mProcList.Add(new ProcQueryElement(aRecvMsg));
							break;
						case (int)EnumDmpMessageID.MSG_PROCMGR_QUERY_REPLY_END:
							mProcList.Sort();
							ParseProcListAndDisplay(mProcList);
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

		public void ProcKillHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The list is fetched again rather than the killed process removed locally.
				Reload();
			}
		}
		#endregion

		#region User Interface
		private void ParseProcListAndDisplay(ArrayList aProcList)
		{
			lvwProcs.BeginUpdate();
			lvwProcs.Items.Clear();
			foreach (ProcQueryElement aPQE in aProcList)
			{
				// Each item keeps its ProcQueryElement in Tag so btnKill_Click can read the
				// process ID back without parsing the row.
				ListViewItem aItem = new ListViewItem(new string[] { aPQE.ProcID, aPQE.ProcName, aPQE.CountThread, aPQE.Status });
				aItem.Tag = aPQE;
				lvwProcs.Items.Add(aItem);
			}
			lvwProcs.EndUpdate();
		}

		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			// Close is never switched, so the form can always be hidden while a request is
			// pending.
			btnKill.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			// The rows are kept, so the old list stays on screen while the new one is awaited.
			SetupButtons(false);
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}
		#endregion

		#region user control event
		private void btnKill_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				if (lvwProcs.SelectedItems.Count < 1)
				{
					MessageBox.Show("Please select a process.");
					return;
				}
				// MultiSelect is off, so the first selected item is the only one.
				ProcQueryElement aPQE = (ProcQueryElement)lvwProcs.SelectedItems[0].Tag;
				SetupButtons(false);
				// The request carries the process ID text alone, unquoted; the buttons stay
				// disabled until the kill reply starts a new query or a device error enables them.
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_PROCMGR_KILL_PROC, aPQE.ProcID);
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Hides rather than closes, keeping the form and its registered handlers for the next
			// time it is shown.
			this.Hide();
		}
		#endregion
	}
}
