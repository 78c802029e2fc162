/*
 * Shows and sets a device's system time, time zone and RTC time. Reload sends three separate
 * requests. ClockQueryHandler handles each answer on its own, filling the matching control and
 * re-enabling the buttons. Time zones arrive as a series of entries collected in mZoneList; the
 * end message fills the combo box and selects the device's current zone. Each Set button disables
 * all buttons, then sends one setting message; the device's reply comes back through the same
 * handler.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The device's system time (430 -> 431), time zone (433 -> 434 ... 435) and RTC time
	/// (437 -> 438), each set with its own button (432, 436, 439); the device answers a setting
	/// with the new value.
	/// </summary>
	public class FrmClock: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.Label lblSystemTime;
		private System.Windows.Forms.DateTimePicker dtpSystemTime;
		private System.Windows.Forms.Button btnSetTime;
		private System.Windows.Forms.Label lblTimeZone;
		private System.Windows.Forms.ComboBox cboTimeZone;
		private System.Windows.Forms.Button btnSetZone;
		private System.Windows.Forms.Label lblRtc;
		private System.Windows.Forms.DateTimePicker dtpRtc;
		private System.Windows.Forms.Button btnSetRtc;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Label lblStatus;
		#endregion

		#region Private Members
		/// <summary>
		/// Set once by the constructor; all requests go through it.
		/// </summary>
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// The time zones collected from 434 until the 435 that ends the list.
		/// </summary>
		ArrayList mZoneList = null;
		#endregion

		#region Constructor
		public FrmClock(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			mZoneList = new ArrayList();
			// The buttons start disabled; nothing is requested until Reload runs.
			resetGUI();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.lblSystemTime = new System.Windows.Forms.Label();
			this.dtpSystemTime = new System.Windows.Forms.DateTimePicker();
			this.btnSetTime = new System.Windows.Forms.Button();
			this.lblTimeZone = new System.Windows.Forms.Label();
			this.cboTimeZone = new System.Windows.Forms.ComboBox();
			this.btnSetZone = new System.Windows.Forms.Button();
			this.lblRtc = new System.Windows.Forms.Label();
			this.dtpRtc = new System.Windows.Forms.DateTimePicker();
			this.btnSetRtc = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSystemTime
			// 
			this.lblSystemTime.Location = new System.Drawing.Point(12, 19);
			this.lblSystemTime.Name = "lblSystemTime";
			this.lblSystemTime.Size = new System.Drawing.Size(90, 22);
			this.lblSystemTime.TabIndex = 0;
			this.lblSystemTime.Text = "System time:";
			// 
			// dtpSystemTime
			// 
			this.dtpSystemTime.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.dtpSystemTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpSystemTime.Location = new System.Drawing.Point(105, 16);
			this.dtpSystemTime.Name = "dtpSystemTime";
			this.dtpSystemTime.Size = new System.Drawing.Size(300, 22);
			this.dtpSystemTime.TabIndex = 1;
			// 
			// btnSetTime
			// 
			this.btnSetTime.Location = new System.Drawing.Point(415, 15);
			this.btnSetTime.Name = "btnSetTime";
			this.btnSetTime.Size = new System.Drawing.Size(60, 25);
			this.btnSetTime.TabIndex = 2;
			this.btnSetTime.Text = "Set";
			this.btnSetTime.UseVisualStyleBackColor = true;
			this.btnSetTime.Click += new System.EventHandler(this.btnSetTime_Click);
			// 
			// lblTimeZone
			// 
			this.lblTimeZone.Location = new System.Drawing.Point(12, 59);
			this.lblTimeZone.Name = "lblTimeZone";
			this.lblTimeZone.Size = new System.Drawing.Size(90, 22);
			this.lblTimeZone.TabIndex = 3;
			this.lblTimeZone.Text = "Time zone:";
			// 
			// cboTimeZone
			// 
			this.cboTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTimeZone.Location = new System.Drawing.Point(105, 56);
			this.cboTimeZone.MaxDropDownItems = 16;
			this.cboTimeZone.Name = "cboTimeZone";
			this.cboTimeZone.Size = new System.Drawing.Size(300, 22);
			this.cboTimeZone.TabIndex = 4;
			// 
			// btnSetZone
			// 
			this.btnSetZone.Location = new System.Drawing.Point(415, 55);
			this.btnSetZone.Name = "btnSetZone";
			this.btnSetZone.Size = new System.Drawing.Size(60, 25);
			this.btnSetZone.TabIndex = 5;
			this.btnSetZone.Text = "Set";
			this.btnSetZone.UseVisualStyleBackColor = true;
			this.btnSetZone.Click += new System.EventHandler(this.btnSetZone_Click);
			// 
			// lblRtc
			// 
			this.lblRtc.Location = new System.Drawing.Point(12, 99);
			this.lblRtc.Name = "lblRtc";
			this.lblRtc.Size = new System.Drawing.Size(90, 22);
			this.lblRtc.TabIndex = 6;
			this.lblRtc.Text = "RTC time:";
			// 
			// dtpRtc
			// 
			this.dtpRtc.CustomFormat = "yyyy/MM/dd HH:mm:ss";
			this.dtpRtc.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpRtc.Location = new System.Drawing.Point(105, 96);
			this.dtpRtc.Name = "dtpRtc";
			this.dtpRtc.Size = new System.Drawing.Size(300, 22);
			this.dtpRtc.TabIndex = 7;
			// 
			// btnSetRtc
			// 
			this.btnSetRtc.Location = new System.Drawing.Point(415, 95);
			this.btnSetRtc.Name = "btnSetRtc";
			this.btnSetRtc.Size = new System.Drawing.Size(60, 25);
			this.btnSetRtc.TabIndex = 8;
			this.btnSetRtc.Text = "Set";
			this.btnSetRtc.UseVisualStyleBackColor = true;
			this.btnSetRtc.Click += new System.EventHandler(this.btnSetRtc_Click);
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
			// pnlFunc
			// 
			this.pnlFunc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlFunc.Controls.Add(this.lblStatus);
			this.pnlFunc.Controls.Add(this.pnlFuncBtn);
			this.pnlFunc.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlFunc.Location = new System.Drawing.Point(0, 145);
			this.pnlFunc.Name = "pnlFunc";
			this.pnlFunc.Size = new System.Drawing.Size(490, 35);
			this.pnlFunc.TabIndex = 9;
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
			// FrmClock
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(490, 180);
			this.Controls.Add(this.lblSystemTime);
			this.Controls.Add(this.dtpSystemTime);
			this.Controls.Add(this.btnSetTime);
			this.Controls.Add(this.lblTimeZone);
			this.Controls.Add(this.cboTimeZone);
			this.Controls.Add(this.btnSetZone);
			this.Controls.Add(this.lblRtc);
			this.Controls.Add(this.dtpRtc);
			this.Controls.Add(this.btnSetRtc);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Location = new System.Drawing.Point(200, 300);
			this.Name = "FrmClock";
			this.Text = "Time Manager";
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU), this, new RecvDeviceMsgHandler(ClockQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE), this, new RecvDeviceMsgHandler(ClockQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_END), this, new RecvDeviceMsgHandler(ClockQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC), this, new RecvDeviceMsgHandler(ClockQueryHandler), false);
			// A device error only re-enables the buttons.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_DEVICE_ERROR), this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion

		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Asks the device for its time, time zones and RTC time again.
		/// </summary>
		public override void Reload()
		{
			resetGUI();
			mZoneList.Clear();
			// The three requests are sent without waiting, and their answers are handled one at a
			// time as they arrive.
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU_GET, "");
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_GET, "");
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC_GET, "");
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

		public void ClockQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU:
							dtpSystemTime.Value = new DateTimeElement(aRecvMsg).ToDateTime();
							// Each kind of answer re-enables the buttons on its own, so they can
							// come back before the other two answers arrive.
							SetupButtons(true);
							break;
						case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE:
							// Entries are only collected here; the combo box stays unchanged until
							// the end message.
							mZoneList.Add(new TimeZoneElement(aRecvMsg));
							break;
						case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_END:
							// Ends the list, or answers a setting; either way it names the device's
							// time zone.
							if (mZoneList.Count > 0)
							{
								cboTimeZone.Items.Clear();
								foreach (TimeZoneElement aTZE in mZoneList)
								{
									cboTimeZone.Items.Add(aTZE.ToDisplayString());
								}
								// Emptied once shown, so the next query's entries do not add to
								// this one's.
								mZoneList.Clear();
							}
							// FindStringExact returns -1 when the device's zone is not in the
							// list, and an index of -1 clears the selection.
							cboTimeZone.SelectedIndex = cboTimeZone.FindStringExact(new TimeZoneElement(aRecvMsg).ToDisplayString());
							SetupButtons(true);
							break;
						case (int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC:
							dtpRtc.Value = new DateTimeElement(aRecvMsg).ToDateTime();
							// Only the RTC answer marks the query as done in the status label,
							// whichever order the three answers arrive in.
							lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
							SetupButtons(true);
							break;
						default:
							// An unexpected key is only logged; the controls stay as they were.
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
			// One switch for every button that sends a request, so no second request can be sent
			// while one is pending.
			btnSetTime.Enabled = aEnable;
			btnSetZone.Enabled = aEnable;
			btnSetRtc.Enabled = aEnable;
			btnRefresh.Enabled = aEnable;
		}

		private void resetGUI()
		{
			// Disables the buttons before any request, so they stay off until an answer arrives.
			SetupButtons(false);
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
		}
		#endregion

		#region user control event
		private void btnSetTime_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				SetupButtons(false);
				// year month day hour minute second
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_CPU_SET, dtpSystemTime.Value.ToString("yyyy M d H m s"));
			}
		}

		private void btnSetZone_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The zone is rebuilt from the combo box's display text, the same string that
				// ToDisplayString produced when the list was filled.
				TimeZoneElement aTZE = new TimeZoneElement(cboTimeZone.Text);
				SetupButtons(false);
				// The bias and the zone name are each sent in double quotes.
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_ZONE_SET, "\"" + aTZE.BiasString + "\" \"" + aTZE.ZoneName + "\"");
			}
		}

		private void btnSetRtc_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				SetupButtons(false);
				// Uses the same unpadded, space-separated format as the system time.
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_TIME_RTC_SET, dtpRtc.Value.ToString("yyyy M d H m s"));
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
