/*
 * Shows each device's result from a firmware upgrade batch in a two-column list. RegisterHandlers
 * routes both reply IDs, from any device, through the DeviceAppManager given to the constructor
 * into UpfirmResultHandler. ResetGUI empties the list and status line, and Starting sets the
 * status text for the new batch. Each reply finds or adds the row keyed by device ID and
 * overwrites its result column, so every row shows that device's latest reply.
 */
using System;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Lists each device's firmware upgrade result of a batch: 53 (the device has read the file)
    /// and 54 (the result, "1" for success). Closing it only hides it, so the next batch shows it
    /// again.
    /// </summary>
    public class subfrmUpfirmResult : NonCloseForm
    {
        #region Designer Members
        private System.Windows.Forms.ListView lvwResult;
        private System.Windows.Forms.ColumnHeader colDevice;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.Label lblStatus;
        #endregion

        DeviceAppManager mDeviceManager = null;

        public subfrmUpfirmResult(DeviceAppManager aDM)
        {
            InitializeComponent();
            mDeviceManager = aDM;
        }

        /// <summary>
        /// Takes 53 and 54 from every device.
        /// </summary>
        public void RegisterHandlers()
        {
            // Both IDs go to the same handler, which tells them apart by aRecvMsg.Key. Each ID is
            // passed as its decimal string.
            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_UPFIRM_REPLY, this, UpfirmResultHandler, false);
            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_UPFIRM_REPLY_END, this, UpfirmResultHandler, false);
        }

        public void ResetGUI()
        {
            lvwResult.Items.Clear();
            lblStatus.Text = "";
        }

        /// <summary>
        /// A new batch has been sent to its devices.
        /// </summary>
        public void Starting()
        {
            lblStatus.Text = "Upgrading firmware...";
        }

        /// <summary>
        /// One row per device, updated by each of its replies.
        /// </summary>
        public void UpfirmResultHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            // The using block disposes MxTrace on every path. Exceptions are logged through it and
            // not rethrown to the caller.
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    string result;
                    // Key holds the message ID as text. A non-numeric Key makes Convert throw, and
                    // the catch logs it without touching the list. Any ID other than 53 is read as
                    // the end reply, whose first content parameter is "1" on success; any other
                    // value, such as "0", shows Failed.
                    if (Convert.ToInt32(aRecvMsg.Key) == (int)EnumDmpMessageID.MSG_UPFIRM_REPLY)
                        result = "Firmware file read";
                    else if ((string)DvsMsgUtil.GetParamsArrayFixSize(aRecvMsg.Content, 1)[0] == "1")
                        result = "Upgraded";
                    else
                        result = "Failed";

                    ListViewItem item = null;
                    // Linear search on the device column text. No break is used, so the last match
                    // wins, although rows are only ever added for device IDs not yet listed.
                    foreach (ListViewItem lvi in lvwResult.Items)
                    {
                        if (lvi.Text == aRecvMsg.DeviceID)
                            item = lvi;
                    }
                    if (null == item)
                    {
                        // A new row takes the device ID as its first column and the result as
                        // SubItems[1], which the else branch below relies on.
                        item = lvwResult.Items.Add(aRecvMsg.DeviceID);
                        item.SubItems.Add(result);
                    }
                    else
                        item.SubItems[1].Text = result;
                }
                catch (Exception ex)
                {
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lvwResult = new System.Windows.Forms.ListView();
            this.colDevice = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lvwResult
            // 
            this.lvwResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDevice,
            this.colResult});
            this.lvwResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwResult.FullRowSelect = true;
            this.lvwResult.Location = new System.Drawing.Point(0, 0);
            this.lvwResult.Name = "lvwResult";
            this.lvwResult.Size = new System.Drawing.Size(400, 220);
            this.lvwResult.TabIndex = 0;
            this.lvwResult.UseCompatibleStateImageBehavior = false;
            this.lvwResult.View = System.Windows.Forms.View.Details;
            // 
            // colDevice
            // 
            this.colDevice.Text = "Device";
            this.colDevice.Width = 200;
            // 
            // colResult
            // 
            this.colResult.Text = "Result";
            this.colResult.Width = 180;
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Location = new System.Drawing.Point(0, 220);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(400, 24);
            this.lblStatus.TabIndex = 1;
            // 
            // subfrmUpfirmResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 244);
            this.Controls.Add(this.lvwResult);
            this.Controls.Add(this.lblStatus);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "subfrmUpfirmResult";
            this.Text = "Firmware Upgrade Result";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
