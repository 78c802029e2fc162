/*
 * Connects one device manager to the host window's device tree, device grid and log grid, and
 * turns device messages into GUI changes. Init builds the context menu, registers the public
 * handlers with the manager by message ID and hooks the grid's edit events. From then on the
 * handlers update each device's status, its tree node style and its grid cell, open one desktop
 * form per device, and drive file uploads. A firmware upgrade runs in steps: a target request to
 * each device, one upload tagged "upfirm:<id>", then an upgrade start to each device when that
 * upload completes. Open forms, per-device function lists and pending upgrade records are shared
 * across these steps.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SELMERIA.Systems.DMP;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;
using SELMERIA.Systems.DMP.Dvs.GUI.Properties;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// Has no visible UI of its own beyond a file dialog. It works through the form given to the
    /// constructor and the tree and grids given to Init, so Init must run before any handler that
    /// touches mTvwDevices or mDgvDevices.
    /// </summary>
    public class DvsEntryPoint : System.Windows.Forms.Control
    {
        #region DvsEntryPoint fields

        /// <summary>
        /// Created in InitializeComponent and reused for every upload and firmware choice, so the
        /// title and file name from the previous use stay in it until they are overwritten.
        /// </summary>
        OpenFileDialog openFileDialog1;
        DeviceAppManager mDeviceManager = null;
        Form mFrmDeviceManager = null;
        DataGridView mDgvDevices = null;
        DataGridView mDgvLogViewer = null;
        TreeView mTvwDevices = null;
        /// <summary>
        /// Desktop forms for devices, found by device ID through getOpenedDeskopForm. Every entry
        /// is cast to InterfaceDvsDesktopForm when searched or removed, so only forms that
        /// implement it may be added.
        /// </summary>
        List<Form> mOpenedFormList = null;
        /// <summary>
        /// Function menu entries collected per device from MSG_FMENU_INFO messages until
        /// MSG_FMENU_INFO_END arrives. A device's record stays once created; only the list inside
        /// it is emptied after each use.
        /// </summary>
        List<DeviceFuncRecord> mDeviceFuncList = null;
        /// <summary>
        /// Incremented before each firmware batch, so the first batch gets ID 1. The ID is sent to
        /// every device in the batch and comes back in replies and in the upload purpose
        /// "upfirm:1".
        /// </summary>
        int mUpfirmID = 0;
        /// <summary>
        /// Upload progress window. Non-null only while a multi-upload is in progress; set back to
        /// null when it is closed so that the next upload creates a fresh one.
        /// </summary>
        subfrmFtpStatus mFrmFtpStatus = null;
        /// <summary>
        /// Trimmed host name captured when a cell edit begins. It is written back into the cell
        /// when an edit is rejected and is compared with the new value to detect an unchanged name.
        /// </summary>
        string mOldHostName = "";
        /// <summary>
        /// Upgrade result window, created by the first upgrade and shown and reset again for later
        /// ones.
        /// </summary>
        subfrmUpfirmResult mUpfirmOutputForm = null;
        /// <summary>
        /// Pending firmware upgrade batches, matched by UpfirmID. Static, so it is shared by all
        /// instances, and each constructor call replaces it with a new empty list.
        /// </summary>
        private static ArrayList mUpfirmRecordList = null;
        /// <summary>
        /// Pairs a device ID with its function list. KeyValuePair is a struct, but its Value is a
        /// reference to the list, so callers that read Record.Value add to the same list that the
        /// record holds.
        /// </summary>
        private class DeviceFuncRecord
        {
            public KeyValuePair<string, List<FuncMenuElement>> Record;
            public DeviceFuncRecord(string aDID)
            {
                List<FuncMenuElement> funcList = new List<FuncMenuElement>();
                Record = new KeyValuePair<string, List<FuncMenuElement>>(aDID, funcList);
            }
        }
        #endregion

        #region Constructor and release functions(s)
        /// <summary>
        /// Only stores the given objects and installs DvsMsgParser on the manager. No message
        /// handlers, menus or grid events are active until Init is called.
        /// </summary>
        public DvsEntryPoint(DeviceAppManager aDM, Form aFrmDeviceManager)
        {
            InitializeComponent();
            mFrmDeviceManager = aFrmDeviceManager;
            mDeviceManager = aDM;
            mOpenedFormList = new List<Form>();
            mDeviceFuncList = new List<DeviceFuncRecord>();
            mDeviceManager.MsgParser = DvsMsgParser;
            mUpfirmRecordList = new ArrayList();
        } // constructor

        /// <summary>
        /// Passes straight through to the manager, so setting it replaces DvsMsgParser for every
        /// user of that manager, not just this control.
        /// </summary>
        public DeviceAppMsgParser MsgParser
        {
            get { return mDeviceManager.MsgParser; }
            set { mDeviceManager.MsgParser = value; }
        }

        /// <summary>
        /// Both outputs are reset to empty first. If GetParamsArray returns null, the key and value
        /// stay empty. If it returns one item, only the key is set. Asking for at most 2 items
        /// keeps everything after the key in the value.
        /// </summary>
        void DvsMsgParser(string aMsg, ref string aKey, ref string aValue)
        {
            aKey = "";
            aValue = "";
            ArrayList alist = DvsMsgUtil.GetParamsArray(aMsg, 2);
            if (null == alist)
                return;

            aKey = (string)alist[0];
            if (alist.Count > 1)
                aValue = (string)alist[1];
        }

        public DeviceAppManager GetDeviceManager()
        {
            return mDeviceManager;
        }

        public void Release()
        {
        } // Release
        #endregion

        #region External interfaces
        /// <summary>
        /// Call this once, after the constructor. Each call subscribes the grid edit handlers again
        /// and registers every message handler with the manager again.
        /// </summary>
        public void Init(ContextMenuStrip aContextMenu, TreeView aDeviceTree, DataGridView aDgvDevices, DataGridView aDgvLogViewer)
        {
            mDgvDevices = aDgvDevices;
            mTvwDevices = aDeviceTree;
            mDgvLogViewer = aDgvLogViewer;
            setupContextMenu(aContextMenu, aDeviceTree);
            registerHandlers();
            // Rows are rebuilt on every group selection, so user row sizes would not last anyway.
            aDgvDevices.AllowUserToResizeRows = false;

            // set event handler to handle the modification on mDgvDevices:
            mDgvDevices.CellEndEdit += dgvDevices_CellEndEdit;
            mDgvDevices.CellBeginEdit += dgvDevices_CellBeginEdit;
        }

        /// <summary>
        /// The node must have a parent group and a DeviceInfo Tag, otherwise the casts throw. The
        /// grid is rebuilt from the whole parent group first, and then only the row with this
        /// node's device ID is selected.
        /// </summary>
        public void AfterNodeSelectedHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            AfterGroupSelectedHandler(aDeviceNode.Parent, aContextMenu);
            DeviceInfo di = (DeviceInfo)aDeviceNode.Tag;
            DataGridViewRow dgvr = getDgvRowByDeviceID(mDgvDevices, di.DeviceID);
            if (null != dgvr)
            {
                dgvr.Selected = true;
            }
        } // AfterNodeSelectedHandler

        /// <summary>
        /// Each child node's DeviceInfo becomes one grid row and is also stored in the row Tag. The
        /// CellBeginEdit and CellEndEdit handlers read the device from that Tag, and
        /// getDgvRowByDeviceID finds the row by its first column. The context menu is rebuilt each
        /// time.
        /// </summary>
        public void AfterGroupSelectedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {

            // Old rows are dropped so that the grid shows only this group. Selection is cleared
            // again after the adds so that no row starts out selected.
            mDgvDevices.Rows.Clear();
            mDgvDevices.ClearSelection();
            DeviceInfo deviceInfo;
            string[] rowContent;
            int rowIndex;
            foreach (TreeNode tn in aGroupNode.Nodes)
            {
                deviceInfo = (DeviceInfo)tn.Tag;
                rowContent = deviceInfo.GetDMShowStringArray();
                rowIndex = mDgvDevices.Rows.Add(rowContent);
                mDgvDevices.Rows[rowIndex].Tag = deviceInfo;
            }
            setupContextMenu(aContextMenu, mTvwDevices);
            mDgvDevices.ClearSelection();
        }

        /// <summary>
        /// Acts only when the group's Tag equals this manager's AppID. It closes, and logs as an
        /// error, each open desktop form whose device is no longer a child of that group.
        /// </summary>
        public void AfterGroupCreatedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {

            string appId = (string)aGroupNode.Tag;
            InterfaceDmpMainForm dmpMain = (InterfaceDmpMainForm)mFrmDeviceManager;
            if (appId != mDeviceManager.AppID)
                return;

            // Remove no-connect device's form
            for (int i = mOpenedFormList.Count; i > 0; i--)
            {
                InterfaceDvsDesktopForm fdkForm = (InterfaceDvsDesktopForm)mOpenedFormList[i - 1];
                DeviceAppAgent da = fdkForm.GetDeviceAgent();
                bool found = false;
                DeviceInfo di;
                foreach (TreeNode tn in aGroupNode.Nodes)
                {
                    di = (DeviceInfo)tn.Tag;
                    if (da.DeviceAppManager.AppID == appId && da.DeviceInfo.DeviceID == di.DeviceID)
                    {
                        found = true;
                        break;
                    }
                } // foreach

                if (!found)
                {
                    // Hides the form before closing it, the same order used in
                    // removeOpenedFormAndWriteLog.
                    mOpenedFormList[i - 1].Hide();
                    mOpenedFormList[i - 1].Close();
                    mOpenedFormList.RemoveAt(i - 1);

                    DmpGuiUtil.WriteGuiAndFileLog(LogType.Error, da.DeviceInfo.DeviceID, DateTime.Now,
                        Resources.GUI_DMP_LOG_FORM_REMOVED, LogStatus.Doing, "",
                        mDeviceManager, mDgvLogViewer);
                }
            }
        }
        
        // NodeDoubleClickHandler
        public void NodeDoubleClickHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            // Nodes without a DeviceInfo Tag, such as group nodes, are ignored.
            if (isDeviceNode(aDeviceNode))
                connectOrOpenNodeDevice(aDeviceNode);
        }

        public void DeviceRebootHandler(string aDeviceID)
        {
            removeOpenedFormAndWriteLog(aDeviceID);
            // the rebooted device will be removed from device tree view after it is rebooted successfully.
        }

        public void DeviceDisconnectHandler(string aDeviceID)
        {
            removeOpenedFormAndWriteLog(aDeviceID);
            // there won't be update status to "OFFLINE" for device which was disconnected manually
        }

        #endregion

        #region Private handlers
        /// <summary>
        /// Runs when a device asks for a password. It marks the device WaitLogin and registers
        /// LoginFailHandler on the device's agent. It then shows a modal login dialog at the mouse
        /// position and sends "id pwd" without waiting for a reply. Cancelling the dialog, entering
        /// an empty ID or any exception sets the device back to Close so that a later login can
        /// start over.
        /// </summary>
        public void PwdRequiredHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                DeviceAppAgent da = null;
                try
                {
                    da = mDeviceManager.GetDeviceAgentByDeviceID(aRecvMsg.DeviceID);
                    if (null == da)
                    {
                        System.Windows.Forms.MessageBox.Show("failed to get device agent!");
                        // Any other message box or error is skipped: the catch below logs the
                        // exception, but da is still null there, so no status is changed.
                        throw new Exception("failed to get device agent!");
                    }
                    da.DeviceInfo.LoginNeeded = true; // prevent it be changed to connect(open) status when recieved "WAIT FOR LOGIN"
                    da.DeviceInfo.Status = (int)DeviceStatus.WaitLogin;
                    StatusChangedHandler(da.DeviceInfo);

                    // preprare the response to DMC's input request:
                    da.RegisterGuiHandler("" + (int)EnumDmpMessageID.MSG_PROXY_LOGIN_FAIL, 
                        this, LoginFailHandler, false);
                    subfrmLogin sfrmLogin = new subfrmLogin();
                    sfrmLogin.Text = aRecvMsg.DeviceID + "-- Login";
                    sfrmLogin.Location = createLocPointByMouse(da.DeviceInfo);
                    // ShowDialog blocks here until the user closes the dialog. The entered values
                    // are read after it returns.
                    sfrmLogin.ShowDialog(mFrmDeviceManager);
                    string id = sfrmLogin.GetInputID();
                    string pwd = sfrmLogin.GetInputPwd();
                    sfrmLogin.Close();
                    // A null ID from the dialog is treated as giving up the login: the status goes
                    // back to Close with no message.
                    if (null == id)
                    {
                        da.DeviceInfo.Status = (int)DeviceStatus.Close;
                        StatusChangedHandler(da.DeviceInfo);
                        return;
                    }
                    else if (id.Length < 1)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_WARNING_INVALID_ID_PWD);
                        da.DeviceInfo.Status = (int)DeviceStatus.Close; // to allow login later....
                        StatusChangedHandler(da.DeviceInfo);
                        return;
                    }

                    // send out the information:
                    string sendMsg = id + " " + pwd;
                    da.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_PROXY_LOGIN, sendMsg);
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                    if (null != da)
                    {
                        da.DeviceInfo.Status = (int)DeviceStatus.Close;
                        StatusChangedHandler(da.DeviceInfo);
                    }
                }
            }
        } // PwdRequiredHandler

        /// <summary>
        /// The device goes back to Close so that a new login can start. The failure text from the
        /// device is logged, shown to the user, and the default cursors are restored.
        /// </summary>
        public void LoginFailHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    DeviceAppAgent da = mDeviceManager.GetDeviceAgentByDeviceID(aRecvMsg.DeviceID);
                    if (null != da)
                    {
                        da.DeviceInfo.Status = (int)DeviceStatus.Close;
                        StatusChangedHandler(da.DeviceInfo);
                    }
                    DmpGuiUtil.WriteGuiAndFileLog(LogType.Error, aRecvMsg.DeviceID, DateTime.Now,
                    aRecvMsg.Content, LogStatus.Failed, "", mDeviceManager, mDgvLogViewer);
                    System.Windows.Forms.MessageBox.Show(aRecvMsg.Content);
                    setButtonsMenus(true);
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } // LoginFailHandler

        /// <summary>
        /// The first parameter is compared with the literal "FTP Failed!". On a match, all pending
        /// upgrade records are dropped, so no later upload completion can start an upgrade for
        /// them. Every error is then logged, shown in a message box, and the default cursors are
        /// restored.
        /// </summary>
        public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            ArrayList parr = DvsMsgUtil.GetParamsArray(aRecvMsg.Content);
            if ((string)parr[0] == "FTP Failed!")
            {
                setButtonsMenus(true);
                mUpfirmRecordList.Clear(); //all aleady-executed upfirm should be already completed!
            }
            DmpGuiUtil.WriteGuiAndFileLog(LogType.Error, aRecvMsg.DeviceID, DateTime.Now, aRecvMsg.Content,
                LogStatus.Failed, "", mDeviceManager, mDgvLogViewer);
            System.Windows.Forms.MessageBox.Show(aRecvMsg.Content);
            setButtonsMenus(true);
        }

        /// <summary>
        /// Reboot acknowledgement 425: closes the device's form, leaves the device Close so it can
        /// be logged in to again, and then removes its node from the tree.
        /// </summary>
        public void RebootOkHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                DeviceRebootHandler(aRecvMsg.DeviceID);
                mDeviceManager.GetDeviceAgentByDeviceID(aRecvMsg.DeviceID).DeviceInfo.Status = (int)DeviceStatus.Close;
                // The search starts from the tree's root nodes, so a matching device under any
                // group is removed.
                RemoveTreeNodeByDeviceID(aRecvMsg.DeviceID, mTvwDevices.Nodes);
            }
        }

        // Device Info CHanged Handler
        public void StatusChangedHandler(DeviceInfo aDevice)
        {
            TreeNode myNode = getMyGroupNode();
            if ((null == myNode) || (null == myNode.Nodes) || (myNode.Nodes.Count < 1))
                return;

            TreeNode device = getTreeNodeByDeviceID(aDevice.DeviceID, myNode.Nodes);
            if (!isDeviceNode(device))
                return;

            device.Tag = aDevice;
            Font newFont = null;
            if (aDevice.Status == (int)DeviceStatus.Open)
            {
                // ChangeFontStyle builds the new font from the tree's font through the ref
                // argument, so the node keeps the tree's typeface and size.
                DmpGuiUtil.ChangeFontStyle(mTvwDevices.Font, ref newFont, 
                    FontStyle.Bold | FontStyle.Italic);
                device.NodeFont = newFont;
                device.ForeColor = Color.Blue;
            }
            else
            {
                DmpGuiUtil.ChangeFontStyle(mTvwDevices.Font, ref newFont, 
                    FontStyle.Regular);
                device.NodeFont = newFont;
                device.ForeColor = mTvwDevices.ForeColor;
            }

            DataGridViewRow row = getDgvRowByDeviceID(mDgvDevices, aDevice.DeviceID);
            if (null != row)
            {
                // Replaces the whole cell text, so any upload progress suffix added by
                // RecvFtpHandler is dropped on the next status change.
                row.Cells["dicolStatus"].Value = getStatusString(aDevice.Status);
            }
        } // StatusChangedHandler

        /// <summary>
        /// INFO messages add one function each to the device's list. The END message sorts that
        /// list and opens or reuses the desktop form. It then gives the form the list, registers
        /// the form's handlers, marks the device Open and logs it. Finally the list is emptied so
        /// that the next burst for this device starts from nothing. A missing device ID, list or
        /// agent only writes a trace line.
        /// </summary>
        public void DeviceFuncHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    // The key must parse as an int. A non-numeric key throws, and the catch below
                    // logs it.
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        case (int)EnumDmpMessageID.MSG_FMENU_INFO: // single device function
                            FuncMenuElement funcElement = new FuncMenuElement(aRecvMsg);
                            addToDeviceFuncList(funcElement);
                            break;
                        case (int)EnumDmpMessageID.MSG_FMENU_INFO_END: // end of device function list
                            if ((null == aRecvMsg.DeviceID) || (aRecvMsg.DeviceID.Length < 1))
                            {
                                aTrace.WriteErrorLine("recvive empty device id");
                                return;
                            }
                            List<FuncMenuElement> funcList = getDeviceFuncListByDeviceID(aRecvMsg.DeviceID);
                            if (null == funcList)
                            {
                                aTrace.WriteErrorLine("internal error, can't find the related func list by " + aRecvMsg.DeviceID);
                                return;
                            }
                            // Uses the element type's own ordering, so FuncMenuElement must
                            // provide one or Sort throws.
                            funcList.Sort();
                            DeviceAppAgent da = mDeviceManager.GetDeviceAgentByDeviceID(aRecvMsg.DeviceID);
                            if (null == da)
                            {
                                aTrace.WriteErrorLine("internal error, can't find the device agent by " + aRecvMsg.DeviceID);
                                return;
                            }
                            // An empty list is only traced as information; the desktop form is
                            // still opened.
                            if (funcList.Count < 1)
                                aTrace.WriteInfoLine("receive empty function list for " + aRecvMsg.DeviceID);
                            Form fdkForm = createOrRecallDesktopForm(da); // go open the desktop form...
                            if (null == fdkForm)
                            {
                                System.Windows.Forms.MessageBox.Show("Cannot initialize Desktop Form!");
                                return;
                            }

                            // Set after createOrRecallDesktopForm, so this text replaces any
                            // configured Title on this path.
                            fdkForm.Text = aRecvMsg.DeviceID + " (" + da.DeviceInfo.HostName + ")"
                                + " -- Device Manager";
                            fdkForm.Show();
                            // The form came from mOpenedFormList or the form loader and must
                            // implement InterfaceDvsDesktopForm for this cast.
                            InterfaceDvsDesktopForm dvsForm = (InterfaceDvsDesktopForm)fdkForm;
                            dvsForm.ResetFuncList(funcList);
                            dvsForm.RegisterHandlers();
                            da.DeviceInfo.Status = (int)DeviceStatus.Open;
                            StatusChangedHandler(da.DeviceInfo);
                            DmpGuiUtil.WriteGuiAndFileLog(LogType.Message, da.DeviceInfo.DeviceID, DateTime.Now,
                                Resources.GUI_DMP_LOG_FORM_OPEN, LogStatus.Success, "",
                                mDeviceManager, mDgvLogViewer);

                            funcList.Clear();
                            break;
                        default:
                            throw new Exception("Received unexpected message");
                    }
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } // DeviceFuncHandler

        /// <summary>
        /// Handles three upload messages. MSG_MXFTP_UPLOAD_REQUEST reports one device's progress in
        /// its grid status cell. MSG_MXFTP_UPLOAD_ALL_COMPLETE closes the progress window and may
        /// start a pending firmware upgrade. MSG_MXFTP_UPLOAD_MULTI_END drives the progress window.
        /// Any other key throws, and the catch logs it.
        /// </summary>
        public void RecvFtpHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    DataGridViewRow dgvRow = null;
                    FTPFileStatusElement ftp = null;
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        case (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_REQUEST: // 332 for upload
                            ftp = new FTPFileStatusElement(aRecvMsg);
                            DeviceAppAgent da = mDeviceManager.GetDeviceAgentByDeviceID(ftp.DeviceID);
                            if (null == da)
                            {
                                aTrace.WriteErrorLine("failed to get DeviceAppAgent");
                                return;
                            }

                            dgvRow = getDgvRowByDeviceID(mDgvDevices, ftp.DeviceID);
                            if (null != dgvRow)
                            {
                                // Refreshes the row Tag with the agent's current DeviceInfo so
                                // that later edits read the live object.
                                dgvRow.Tag = da.DeviceInfo;
                                string statusString = "";
                                // While bytes remain, the status gets a suffix. For example, with
                                // 512 of 2048 sent, the cell reads the status name, then " (", the
                                // upload label, ":512/2048)". When sent equals total, only the
                                // status name is shown and the default cursors come back.
                                if (ftp.SentSize != ftp.TotalSize)
                                {
                                    statusString = " (" + Resources.GUI_DMP_VALUE_UPLOAD + ":"
                                        + ftp.SentSize + "/" + ftp.TotalSize + ")";
                                }
                                else
                                {
                                    setButtonsMenus(true);
                                }
                                dgvRow.Cells["dicolStatus"].Value = 
                                    getStatusString(da.DeviceInfo.Status) + statusString;
                            }
                            break;
                        case (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_ALL_COMPLETE: // 123 for upload done
                            if (null != mFrmFtpStatus)
                            {
                                setButtonsMenus(true);
                                mFrmFtpStatus.Close();
                                mFrmFtpStatus = null;
                            }
                            // check if this ftp is for upload firmware purpose.
                            checkAndHandleFtpPurpose(aRecvMsg.Content);
                            setButtonsMenus(true);
                            DmpGuiUtil.WriteGuiAndFileLog(LogType.Message, aRecvMsg.DeviceID, DateTime.Now,
                                Resources.GUI_DMP_LOG_UPLOAD_A_FILE_DONE, LogStatus.Success, "",
                                mDeviceManager, mDgvLogViewer);
                            break;
                        case (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI_END: // upload progress
                            ftp = new FTPFileStatusElement(aRecvMsg);
                            if (null == mFrmFtpStatus)
                            {
                                // The window's maximum is the total size converted to int. A size
                                // above Int32.MaxValue makes Convert.ToInt32 throw, and the catch
                                // below logs it.
                                mFrmFtpStatus = new subfrmFtpStatus(MxUtil.GetFilenameFromFilePath(ftp.Filename), Convert.ToInt32(ftp.TotalSize));
                                mFrmFtpStatus.Show(mFrmDeviceManager);
                            }
                            mFrmFtpStatus.SetStatusValue(Convert.ToInt32(ftp.SentSize));
                            // Closing and nulling the window here lets the next upload create a
                            // new one sized for its own file.
                            if (ftp.SentSize == ftp.TotalSize)
                            {
                                mFrmFtpStatus.Close();
                                mFrmFtpStatus = null;
                                setButtonsMenus(true);
                            }
                            break;
                        default:
                            throw new Exception("Received unexpected message");

                    } // switch
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } //RecvFtpHandler

        /// <summary>
        /// Firmware upgrade replies. MSG_UPFIRM_GET_TARGET_REPLY carries the target path and the
        /// batch ID, and starts the batch upload. MSG_UPFIRM_REPLY only logs. MSG_UPFIRM_REPLY_END
        /// logs success or failure and marks the device FirmwareUpgraded. Every device in a batch
        /// sends a target reply, but only the first one starts the upload.
        /// </summary>
        public void UpfirmHandler(object aSender, DeviceAppMsgObj aRecvMsg)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    ArrayList alist = DvsMsgUtil.GetParamsArray(aRecvMsg.Content);
                    string strLog = "";
                    LogType lt;
                    DeviceAppAgent da = null;
                    switch (Convert.ToInt32(aRecvMsg.Key))
                    {
                        case (int)EnumDmpMessageID.MSG_UPFIRM_GET_TARGET_REPLY: // upfirm request
                            // Exactly two parameters are needed: the device's target path first,
                            // then the batch ID.
                            if (alist.Count != 2)
                            {
                                aTrace.WriteErrorLine("wrong message content");
                                return;
                            }

                            foreach (UpfirmRecord record in mUpfirmRecordList)
                            {
                                // get the item with correct id and haven't been executed
                                if ((record.UpfirmID == Convert.ToInt32(alist[1])) && !record.OnExecuting)
                                {
                                    record.TargetPath = (string)alist[0];

                                    strLog = Resources.GUI_DMP_LOG_UPLOAD_FIRMWARE + " (" + alist[0] + " : "
                                        + record.SourceFileName + " --> " + record.TargetPath + ")";
                                    DmpGuiUtil.WriteGuiAndFileLog(LogType.Message, aRecvMsg.DeviceID,
                                        DateTime.Now, strLog, LogStatus.Doing, "",
                                        mDeviceManager, mDgvLogViewer);

                                    // Set before the upload starts, so that a repeated reply
                                    // arriving during the upload cannot start a second one.
                                    record.OnExecuting = true;
                                    // The purpose "upfirm:<id>" travels with the upload and is
                                    // matched by checkAndHandleFtpPurpose when
                                    // MSG_MXFTP_UPLOAD_ALL_COMPLETE arrives.
                                    sendUploadMsg(record.TargetPath, record.SourceFileName, record.SourceDirName,
                                        "upfirm:" + record.UpfirmID, record.DeviceNodeList);
                                    return;
                                }
                            }
                            break;
                        case (int)EnumDmpMessageID.MSG_UPFIRM_REPLY: // upfirm prepared
                            DmpGuiUtil.WriteGuiAndFileLog(LogType.Message, aRecvMsg.DeviceID,
                                DateTime.Now, Resources.GUI_DMP_LOG_UPFIRM_REPLY, LogStatus.Doing, "",
                                mDeviceManager, mDgvLogViewer);
                            break;
                        case (int)EnumDmpMessageID.MSG_UPFIRM_REPLY_END: // upfirm done
                            if (alist.Count == 0)
                            {
                                aTrace.WriteErrorLine("wrong message content");
                                return;
                            }

                            lt = LogType.Message;
                            // A first parameter of exactly "1" counts as success; "0" or any other
                            // text is logged as an error.
                            if ((string)alist[0] == "1")
                                strLog = Resources.GUI_DMP_LOG_UPFIRM_DONE;
                            else
                            {
                                strLog = Resources.GUI_DMP_LOG_UPFIRM_FAILED;
                                lt = LogType.Error;
                            }

                            DmpGuiUtil.WriteGuiAndFileLog(lt, aRecvMsg.DeviceID,
                                DateTime.Now, strLog, LogStatus.Doing, "",
                                mDeviceManager, mDgvLogViewer);

                            da = mDeviceManager.GetDeviceAgentByDeviceID(aRecvMsg.DeviceID);
                            // Set whether the upgrade succeeded or failed. FirmwareUpgraded is one
                            // of the states connectOrOpenNodeDevice accepts for reconnecting.
                            da.DeviceInfo.Status = (int)DeviceStatus.FirmwareUpgraded;
                            StatusChangedHandler(da.DeviceInfo);
                            break;
                        default:
                            throw new Exception("Received unexpected message");
                    } // switch
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } //UpfirmHandler

        #endregion

        #region Helper routines

        // device would be removed from device tree view after rebooted:
        private void RemoveTreeNodeByDeviceID(string aDID, TreeNodeCollection aTNC)
        {
            DeviceInfo di;
            foreach (TreeNode tn in aTNC)
            {
                if (tn.Nodes != null && tn.Nodes.Count > 0)
                {
                    RemoveTreeNodeByDeviceID(aDID, tn.Nodes);
                }
                else if(tn.Tag != null && tn.Tag is DeviceInfo)
                {
                    di = (DeviceInfo)tn.Tag;
                    if (di.DeviceID.Equals(aDID))
                    {
                        aTNC.Remove(tn);
                    }
                }
            }
        }

        /// <summary>
        /// The dialog starts with "*.*" as its file name.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            this.openFileDialog1.FileName = "*.*";
            this.ResumeLayout(false);
        } // InitializeComponent

        /// <summary>
        /// Asks for a local file and splits it at the last directory separator, e.g. "C:\fw\a.bin"
        /// becomes filename "a.bin" and dirname "C:\fw". When aAskTarget is set, it also asks for the
        /// device directory, defaulting to "\". Returns false if either dialog is cancelled.
        /// </summary>
        bool askAndGetUploadFilename(string aTitle, ref string filename, ref string dirname, ref string devicedir, bool aAskTarget)
        {
            openFileDialog1.Title = aTitle;
            DialogResult rtn = openFileDialog1.ShowDialog();
            if (rtn != DialogResult.OK)
                return false;

            // get file information:
            string filePath = openFileDialog1.FileName;
            int idx1 = filePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            filename = filePath.Substring(idx1 + 1);
            dirname = filePath.Substring(0, idx1);

            if (!aAskTarget)
                return true;

            // ask for upload path on remote device.
            subfrmInputArgs fInput = new subfrmInputArgs(Resources.GUI_DMP_DIALOG_TITLE_UPLOAD,
                openFileDialog1.FileName, Resources.GUI_DMP_DIALOG_NOTES, Resources.GUI_DMP_DIALOG_PARAM, @"\");
            fInput.ShowDialog();
            if (fInput.Cancel)
            {
                return false;
            }
            else
            {
                devicedir = fInput.Args;
                return true;
            }
           
        } // askAndGetUploadFilename

        /// <summary>
        /// Returns the mouse cursor's screen position at the moment of the call.
        /// </summary>
        Point createLocPointByMouse(DeviceInfo adi)
        {
            return new Point(Cursor.Position.X,
                             Cursor.Position.Y);
        }

        /// <summary>
        /// Maps 11 message IDs to handlers: three to RecvFtpHandler, three to UpfirmHandler, two to
        /// DeviceFuncHandler, and one each to the password, error and reboot handlers. Each
        /// handler's switch must cover every ID registered to it, because its default case throws.
        /// </summary>
        void registerHandlers()
        {
            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_REQUEST,
                this, RecvFtpHandler, false); // upload to DVS case

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_ALL_COMPLETE,
                this, RecvFtpHandler, false);  // upload to DVS done

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_UPFIRM_GET_TARGET_REPLY,
                this, UpfirmHandler, false);  // device upfirm: after tell DD 1st time to read the BIN from the file
            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_UPFIRM_REPLY,
                this, UpfirmHandler, false);  // device upfirm: DD read BIN file to (SD)RAM ready.
            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_UPFIRM_REPLY_END,
                this, UpfirmHandler, false);  // device upfirm: complete

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_FMENU_INFO,
                this, DeviceFuncHandler, false);

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_FMENU_INFO_END,
                this, DeviceFuncHandler, false);

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_PROXY_REQUIRE_PASSWORD,
                this, PwdRequiredHandler, false);

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI_END,   //122
                this, RecvFtpHandler, false); // return upload process

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_DEVICE_ERROR,    // 100
                this, ErrorMsgHandler, false); // general error handler

            mDeviceManager.RegisterGuiHandler("", "" + (int)EnumDmpMessageID.MSG_SYSMGR_REBOOT_OK,   //425 reboot 
                this, RebootOkHandler, false);
        } // registerHandlers

        /// <summary>
        /// Linear search by device ID; returns null when the device has no record yet.
        /// </summary>
        List<FuncMenuElement> getDeviceFuncListByDeviceID(string aDID)
        {
            DeviceFuncRecord dfr = mDeviceFuncList.Find(delegate(DeviceFuncRecord aDFR)
            {
                return aDFR.Record.Key.Equals(aDID);
            });

            if (null == dfr)
                return null; // not found

            return dfr.Record.Value;
        }

        /// <summary>
        /// Creates a device's record when its first function arrives. An element whose FuncID is
        /// already in the list only updates the existing element's name, so (3, "A") then (3, "B")
        /// leaves a single element named "B". Otherwise the element is appended.
        /// </summary>
        List<FuncMenuElement> addToDeviceFuncList(FuncMenuElement aFME)
        {
            List<FuncMenuElement> funcList = getDeviceFuncListByDeviceID(aFME.DeviceID);
            if (null == funcList)
            {
                DeviceFuncRecord dfr = new DeviceFuncRecord(aFME.DeviceID);
                mDeviceFuncList.Add(dfr);
                funcList = dfr.Record.Value;
            }
            foreach (FuncMenuElement e in funcList)
            {
                if (aFME.FuncID.Equals(e.FuncID))
                {
                    e.FuncName = aFME.FuncName;
                    return funcList;
                }
            }
            funcList.Add(aFME);

            return funcList;
        }

        /// <summary>
        /// Compares for equality with the six known statuses and returns the enum name. Any other
        /// value, including a combination of flags, gives an empty string.
        /// </summary>
        string getStatusString(int aStatus)
        {
            switch (aStatus)
            {
                case (int)DeviceStatus.Close:
                    return DeviceStatus.Close.ToString();
                case (int)DeviceStatus.DisConnecting:
                    return DeviceStatus.DisConnecting.ToString();
                case (int)DeviceStatus.FirmwareUpgraded:
                    return DeviceStatus.FirmwareUpgraded.ToString();
                case (int)DeviceStatus.OnFirmwareUpgrading:
                    return DeviceStatus.OnFirmwareUpgrading.ToString();
                case (int)DeviceStatus.Open:
                    return DeviceStatus.Open.ToString();
                case (int)DeviceStatus.WaitLogin:
                    return DeviceStatus.WaitLogin.ToString();
                default:
                    return "";
            } // switch
        }

        /// <summary>
        /// Only changes cursors: a wait cursor on the form, tree, grid and this control when false,
        /// the default cursor when true. Uploads and upgrades set false, and the reply handlers set
        /// true again.
        /// </summary>
        void setButtonsMenus(bool aEnable)
        {
            if (aEnable)
            {
                mFrmDeviceManager.Cursor = System.Windows.Forms.Cursors.Default;
                mTvwDevices.Cursor = System.Windows.Forms.Cursors.Default;
                mDgvDevices.Cursor = System.Windows.Forms.Cursors.Default;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                mFrmDeviceManager.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                mTvwDevices.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                mDgvDevices.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Each item's Tag holds the tree so that click handlers can find the selected node.
        /// Existing items are cleared first, and the menu ends with exactly two items: upload to
        /// checked devices and upgrade checked devices.
        /// </summary>
        void setupContextMenu(ContextMenuStrip aContextMenu, TreeView aDeviceTree)
        {
            ToolStripMenuItem cmnuiOpen = createStripMenuItem("cmenuDvsOpen",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_OPEN, aDeviceTree);
            cmnuiOpen.Click += new EventHandler(cmnuiOpen_Click);

            ToolStripMenuItem cmnuiClose = createStripMenuItem("cmenuDvsClose",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_CLOSE, aDeviceTree);
            cmnuiClose.Click += new EventHandler(cmnuiClose_Click);

            ToolStripMenuItem cmnuiUploadOne = createStripMenuItem("cmenuDvsUploadOne",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_UPLOAD_ONE, aDeviceTree);
            cmnuiUploadOne.Click += new EventHandler(cmnuiUploadOne_Click);

            ToolStripMenuItem cmnuiUploadSelected = createStripMenuItem("cmenuDvsUploadSelected",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_UPLOAD_SELECTED, aDeviceTree);
            cmnuiUploadSelected.Click += new EventHandler(cmnuiUploadSelected_Click);

            ToolStripMenuItem cmnuiUpfirmOne = createStripMenuItem("cmnuiUpfirmOne",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_UPFIRM_ONE, aDeviceTree);
            cmnuiUpfirmOne.Click += new EventHandler(cmnuiUpfirmOne_Click);

            ToolStripMenuItem cmnuiUpfirmSelected = createStripMenuItem("cmnuiUpfirmSelected",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_UPFIRM_SELECTED, aDeviceTree);
            cmnuiUpfirmSelected.Click += new EventHandler(cmnuiUpfirmSelected_Click);

            ToolStripMenuItem cmnuiCheckAllSameModel = createStripMenuItem("cmnuiCheckAllSameModel",
                Resources.GUI_DMP_CMENU_ITEMNAME_DVS_CHECK_SAME_MODEL, aDeviceTree);
            cmnuiCheckAllSameModel.Click += new EventHandler(cmnuiCheckAllSameModel_Click);

            aContextMenu.Items.Clear();
            aContextMenu.Items.AddRange(new ToolStripItem[] {
                cmnuiUploadSelected,
                cmnuiUpfirmSelected});
            aContextMenu.ShowImageMargin = false;
        }

        /// <summary>
        /// Returns the first open form whose agent has the given device ID, or null when there is
        /// none.
        /// </summary>
        Form getOpenedDeskopForm(string aDID)
        {
            return mOpenedFormList.Find(delegate(Form fdk)
            {
                InterfaceDvsDesktopForm dvsForm = (InterfaceDvsDesktopForm)fdk;
                return dvsForm.GetDeviceAgent().DeviceInfo.DeviceID == aDID;
            });
        }

        /// <summary>
        /// Scans backwards for the device's form. It warns the user only if the form was visible,
        /// closes and removes it, removes the manager's handlers for that device, and logs the
        /// removal. It stops after the first match.
        /// </summary>
        void removeOpenedFormAndWriteLog(string aDeviceID)
        {
            for (int i = mOpenedFormList.Count; i > 0; i--)
            {
                InterfaceDvsDesktopForm fdkForm = (InterfaceDvsDesktopForm)mOpenedFormList[i-1];
                DeviceAppAgent da = fdkForm.GetDeviceAgent();
                if (aDeviceID.Equals(da.DeviceInfo.DeviceID))
                {
                    if(mOpenedFormList[i-1].Visible)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_LOG_FORM_REMOVED);
                        mOpenedFormList[i-1].Hide();
                    }
                    mOpenedFormList[i-1].Close();
                    mOpenedFormList.RemoveAt(i-1);

                    // clean the registered handlers by this device:
                    da.DeviceAppManager.UnregisterHandlersByDevice(da.DeviceInfo.DeviceID);

                    DmpGuiUtil.WriteGuiAndFileLog(LogType.Error, aDeviceID, DateTime.Now, Resources.GUI_DMP_LOG_FORM_REMOVED, LogStatus.Doing, "",
                        mDeviceManager, mDgvLogViewer);
                    return; // only one form will be removed from mOpenedFormList
                }
            }// for
        }

        /// <summary>
        /// Reuses an open form for the device by giving it the new agent. Otherwise it loads the
        /// form from the DLL and class name in the manager's configuration, optionally sets an
        /// icon, wallpaper and title from configuration, and adds the form to mOpenedFormList. A
        /// failed load shows the error and returns null.
        /// </summary>
        Form createOrRecallDesktopForm(DeviceAppAgent aDA)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                Form desktopForm = getOpenedDeskopForm(aDA.DeviceInfo.DeviceID);
                if (null == desktopForm)
                {
                    string dll = mDeviceManager.GetDmpAppFormAttrConfig("DLL");
                    string name = mDeviceManager.GetDmpAppFormAttrConfig("ClassName");
                    MxUtil.DllInvokeStatus iStatus =
                        DmpGuiUtil.InitAppMainFormByDLL(dll, aDA, mFrmDeviceManager, this, name, out desktopForm);
                    if (MxUtil.DllInvokeStatus.OK != iStatus)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_ERROR_APP_FORM_LOAD +
                            " (Error:" + iStatus + ", DLL:" + dll + ", FormName:" + name + ")");
                        return null;
                    }

                    // icon or wallpaper image files:
                    string bkIcon = "";
                    string bkWallpaper = "";
                    try
                    {
                        bkIcon = mDeviceManager.GetDmpAppFormAttrConfig("Icon");
                        if (null != bkIcon && bkIcon.Length > 0 && System.IO.File.Exists(bkIcon))
                            desktopForm.Icon = new Icon(bkIcon);

                        bkWallpaper = mDeviceManager.GetDmpAppFormAttrConfig("Wallpaper");
                        if (null != bkWallpaper && bkWallpaper.Length > 0 && System.IO.File.Exists(bkWallpaper))
                            desktopForm.BackgroundImage = Image.FromFile(bkWallpaper);
                    }
                    catch (Exception ex)
                    {
                        // A bad image file only writes a warning; the form is still used without
                        // it.
                        aTrace.WriteWarningLine("exception on open the image file: " + ex.Message);
                    }
                    string bkTitle = mDeviceManager.GetDmpAppFormAttrConfig("Title");
                    if (null != bkTitle && bkTitle.Length > 0)
                        desktopForm.Text = bkTitle;

                    mOpenedFormList.Add(desktopForm);
                }
                else
                {
                    InterfaceDvsDesktopForm fdkForm = (InterfaceDvsDesktopForm)desktopForm;
                    fdkForm.SetDeviceAgent(aDA); // pass the thread agent to the form.
                }

                return desktopForm;
            }
        }

        /// <summary>
        /// A device that is Close or FirmwareUpgraded gets a connect request with its quoted ID,
        /// for example ID dev7 is sent as "dev7" in quotes. A device that is Open has its existing
        /// form maximized and brought forward. Any other status does nothing.
        /// </summary>
        void connectOrOpenNodeDevice(TreeNode aNode)
        {
            DeviceAppAgent da = null;
            // The two statuses are combined with bitwise OR and tested with AND in
            // checkIfCanActiveOneNode, so DeviceStatus values must be distinct bits.
            if (checkIfCanActiveOneNode(DeviceStatus.FirmwareUpgraded | DeviceStatus.Close , aNode, ref da))
            {
                string connectString = "\"" + da.DeviceInfo.DeviceID + "\"";
                mDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_PROXY_CONNECT, connectString);
            }
            else if (checkIfCanActiveOneNode(DeviceStatus.Open, aNode, ref da))
            {
                Form formDesktop = getOpenedDeskopForm(da.DeviceInfo.DeviceID);
                if (null == formDesktop)
                    return;
                formDesktop.WindowState = FormWindowState.Maximized;
                formDesktop.Show();
                formDesktop.Select();
            }
        } // connectOrOpenNodeDevice

        /// <summary>
        /// Reads the upload purpose from the second parameter. For "upfirm:7" it finds the batch
        /// with ID 7, sends the upgrade start to each of its devices, removes the batch and shows
        /// the result window, then returns true. An empty purpose or one without the "upfirm:"
        /// prefix returns false.
        /// </summary>
        private bool checkAndHandleFtpPurpose(string aMsg)
        {
            ArrayList alist = DvsMsgUtil.GetParamsArray(aMsg);
            if ((null == alist[1]) || (((string)alist[1]).Length < 1))
                return false;

            string purpose = (string)alist[1];
            if (!purpose.StartsWith("upfirm:"))
                return false;

            int purposeUpfirmId = Convert.ToInt32(purpose.Substring("upfirm:".Length));

            // Walks backwards so that RemoveAt leaves unvisited indexes unchanged.
            for (int i = mUpfirmRecordList.Count; i > 0; i-- )
            {
                UpfirmRecord record = (UpfirmRecord)mUpfirmRecordList[i-1];
                if (record.UpfirmID == purposeUpfirmId)
                {
                    // for a list of DD in record.DeviceNodeList, send MsgUpfirmExec one by one;
                    sendUpfirmExecMsg(record.DeviceNodeList, record.TargetPath,
                        record.SourceFileName, "");
                    mUpfirmRecordList.RemoveAt(i-1);

                    // open the window to show the upfirm result
                    if (null == mUpfirmOutputForm)
                    {
                        mUpfirmOutputForm = new subfrmUpfirmResult(mDeviceManager);
                        mUpfirmOutputForm.Show(mFrmDeviceManager);
                        mUpfirmOutputForm.RegisterHandlers();
                    }
                    else
                    {
                        mUpfirmOutputForm.Show();
                        mUpfirmOutputForm.ResetGUI();
                    }
                    mUpfirmOutputForm.Starting();

                    // done for found the purpose's upfirm target!
                    return true;
                }
            } // for

            return false;
        } // checkAndHandleFtpPurpose

        /// <summary>
        /// First sends one MSG_MXFTP_UPLOAD_MULTI per device, each carrying that device ID. It then
        /// sends MSG_MXFTP_UPLOAD_MULTI_END with four quoted fields: device directory, file name,
        /// local directory and purpose. For example: "\fw" "a.bin" "C:\fw" "upfirm:2". A missing
        /// purpose is sent as "" so that the field count does not change.
        /// </summary>
        void sendUploadMsg(string aDeviceDir, string aFilename, string aLocalDir, string aPurpose, ArrayList aNodeList)
        {
            DeviceInfo di;
            foreach (TreeNode tn in aNodeList)
            {
                di = (DeviceInfo)tn.Tag;
                mDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI, di.DeviceID);
            }

            string msg = "\"" + aDeviceDir + "\" \"" + aFilename + "\" \"" + aLocalDir + "\"";
            if ((null != aPurpose) && (aPurpose.Length > 0))
                msg = msg + " \"" + aPurpose + "\"";
            else
                msg += " \"\"";

            // The wait cursor is set before the final message is sent and is restored by the
            // upload progress or completion handlers.
            setButtonsMenus(false);
            mDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_MXFTP_UPLOAD_MULTI_END, msg);
        } // sendUploadMsg

        /// <summary>
        /// Sends MSG_UPFIRM_START to each device's agent with the quoted device path of the
        /// firmware file followed by aArgs. With the root "\" the path is "\a.bin"; with "\dbl" it
        /// becomes "\dbl\a.bin". Trim removes the trailing space when aArgs is empty.
        /// </summary>
        void sendUpfirmExecMsg(ArrayList aDeviceNodelist, string aFilepath, string aFilename, string aArgs)
        {
            string gdid = null;
            DeviceInfo di = null;
            DeviceAppAgent da = null;
            string msg = null;
            foreach (TreeNode tn in aDeviceNodelist)
            {
                // The root directory already ends in a backslash, so no second separator is added.
                if (aFilepath == @"\")
                    msg = "\"" + aFilepath+ aFilename + "\""; // "\"\\file.bin\""
                else
                    msg = "\"" + aFilepath + "\\" + aFilename + "\""; // path="\dbl\file.bin" becomes to "\"\dbl\file.bin\"" 
                msg = msg + " " + aArgs; // "\"\dbl\file.bin\"" + "" (arg)
                gdid = (string)tn.Parent.Tag;
                di = (DeviceInfo)tn.Tag;
                da = mDeviceManager.GetDeviceAgentByDeviceID(di.DeviceID);
                
                setButtonsMenus(false);

                // signal DD to read file
                da.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UPFIRM_START, msg.Trim());
            } // foreach
        } // sendUpfirmExecMsg

        /// <summary>
        /// The host name is sent in quotes and without waiting for a reply; the grid keeps the
        /// edited value.
        /// </summary>
        void sendModifyHostnameMsg(string aDID, string aHostname)
        {
            DeviceAppAgent da = mDeviceManager.GetDeviceAgentByDeviceID(aDID);            
            // signal DD to change hostname
            da.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_SYSTEM_HOSTNAME_SET, "\"" + aHostname + "\"");
        } // sendModifyHostnameMsg

        /// <summary>
        /// Every node must be Open, otherwise the user is told and nothing is asked. Otherwise it
        /// asks for confirmation, a local file and a device directory, then uploads with no
        /// purpose, so completion does not start any upgrade.
        /// </summary>
        void uploadFileByNodeList(ArrayList aNodeList)
        {
            foreach (TreeNode tn in aNodeList)
            {
                DeviceInfo di = (DeviceInfo)tn.Tag;
                // status must be open anytime the device can do upload
                if (di.Status != (int)DeviceStatus.Open)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "All selected device(s) must have been logined.");
                    return;
                }
            }

            string message = "Please make sure that the target computer has enough disk space for the file(s). Continue?";
            string caption = "File Uploading";
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.No)
                return;

            string filename = null;
            string dirname = null;
            string devicedir = null;
            if (!askAndGetUploadFilename(Resources.GUI_DMP_DIALOG_MSG_CHOOSE_FILE, ref filename, ref dirname, ref devicedir, true))
                return;
            
            sendUploadMsg(devicedir, filename, dirname, null, aNodeList);
        } // uploadFileByNodeList

        /// <summary>
        /// Rejects the batch unless all devices have the same model and are all Open. After a
        /// reboot warning and a firmware file choice, it takes a new batch ID. It then hides each
        /// device's form, marks the device OnFirmwareUpgrading and asks each device for its target
        /// path with that ID, and stores the batch for UpfirmHandler.
        /// </summary>
        void upfirmByNodeList(ArrayList aNodeList)
        {
            // check 1. is it the same model
            string first = "";
            bool allsame = true;
            DeviceInfo di = null;
            foreach (TreeNode tn in aNodeList)
            {
                di = (DeviceInfo)tn.Tag;
                // The first node sets the reference model; each later node is compared with it.
                // For models M1, M1, M2 the check stops at the third node.
                if ((null != first) && (first.Length < 1))
                    first = di.Model;
                else
                {
                    if (!first.Equals(di.Model))
                    {
                        allsame = false;
                        break;
                    }
                }
            }
            if (!allsame)
            {
                System.Windows.Forms.MessageBox.Show("All selected device(s) must be the same model!");
                return;
            }

            // check 2. status must be open, but if not, do nothing anymore...
            foreach (TreeNode tn in aNodeList)
            {
                di = (DeviceInfo)tn.Tag;
                // status must be open anytime the device can do upload
                if (di.Status != (int)DeviceStatus.Open)
                {
                    System.Windows.Forms.MessageBox.Show(
                        "All selected device(s) must have been logined.");
                    return;
                }
            }

            // ask: reboot is needed after upfirm. Continue?
            string message = Resources.GUI_DMP_DIALOG_MSG_UPFIRM_REBOOT_WARN;
            string caption = Resources.GUI_DMP_DIALOG_MSG_UPFIRM_TITLE;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.No)
                return;

            // ask for filename
            string filename = null;
            string dirname = null;
            string devicedir = null;
            // No device directory is asked for here; each device supplies its own target path in
            // its reply.
            if (!askAndGetUploadFilename(Resources.GUI_DMP_DIALOG_MSG_CHOOSE_FIRMWARE, ref filename, ref dirname, ref devicedir, false))
                return;
            ++mUpfirmID;
            // The batch stores the common model, the file name and its local directory. Devices
            // are added to it in the loop below.
            UpfirmRecord record = new UpfirmRecord(mUpfirmID, first, filename, dirname, mDeviceManager);

            // upload firmware file to devices
            DeviceAppAgent da = null;
            di = null;
            Form fdkForm = null;
            foreach (TreeNode tn in aNodeList)
            {
                di = (DeviceInfo)tn.Tag;
                da = mDeviceManager.GetDeviceAgentByDeviceID(di.DeviceID);
                fdkForm = getOpenedDeskopForm(da.DeviceInfo.DeviceID);
                if (null != fdkForm)
                    fdkForm.Hide();

                // change device status "UpgradingFirmwareStatus" (on firmware upgrading)
                da.DeviceInfo.Status = (int)DeviceStatus.OnFirmwareUpgrading;
                StatusChangedHandler(da.DeviceInfo);

                // prepare the send-nodes list
                record.DeviceNodeList.Add(tn);
                // Only the batch ID is sent; the reply carries it back so that UpfirmHandler can
                // find this record.
                da.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UPFIRM_GET_TARGET, "" + mUpfirmID);
            } // foreach

            mUpfirmRecordList.Add(record);
        } // upfirmByNodeList

        /// <summary>
        /// Always reads the host name cell of the edited row. The name must be non-empty after
        /// trimming, at most 32 characters, free of the listed characters (space included) and not
        /// made only of digits. It must also differ from the old name and be confirmed. A rejected
        /// value is replaced with mOldHostName. For example "cam 01" fails on the space, "1234"
        /// fails as all digits, and "cam-01" passes.
        /// </summary>
        private void dgvDevices_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = mDgvDevices.Rows[e.RowIndex];
            string newVal = (string)row.Cells["dicolHostname"].Value;
            if (null != newVal)
                newVal = newVal.Trim();

            //1. check length:
            if ((null == newVal) || (newVal.Length < 1))
            {
                System.Windows.Forms.MessageBox.Show(Resources.GUI_DVS_ERROR_HOSTNAME_EMPTY);
                row.Cells["dicolHostname"].Value = mOldHostName;
                return;
            }
            else if (newVal.Length > 32)
            {
                System.Windows.Forms.MessageBox.Show("The maximum length is 32.");
                row.Cells["dicolHostname"].Value = mOldHostName;
                return;
            }

            // didn't change:
            if (mOldHostName == newVal)
                return;

            // 2. check characters:
            int offset = newVal.IndexOfAny(@"\;,!~@$#%^&*()=[]{}""'<>: ".ToCharArray());
            if (-1 != offset || MxUtil.IsAllDigitString(newVal))
            {
                if (-1 != offset)
                    System.Windows.Forms.MessageBox.Show("The character " + newVal[offset] + " is invalid for host name.");
                else
                    System.Windows.Forms.MessageBox.Show("A host name of digits only is invalid.");
                row.Cells["dicolHostname"].Value = mOldHostName;
                return;
            }

            // 3. confirm and send to device:
            string message = Resources.GUI_DMP_DIALOG_MSG_VALUE_CHANGED;
            string caption = Resources.GUI_DMP_DIALOG_TITLE_CHANGE_HOSTNAME;
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            DialogResult result = MessageBox.Show(this, message, caption, buttons, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                row.Cells["dicolHostname"].Value = mOldHostName;
                return;
            }

            DeviceInfo di = (DeviceInfo)row.Tag;
            sendModifyHostnameMsg(di.DeviceID, newVal);
        }

        /// <summary>
        /// Only Open devices may be edited. For them, the trimmed current host name is kept for
        /// CellEndEdit to compare with and to restore.
        /// </summary>
        void dgvDevices_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            DataGridViewRow row = mDgvDevices.Rows[e.RowIndex];
            DeviceInfo di = (DeviceInfo)row.Tag;
            DeviceAppAgent da = mDeviceManager.GetDeviceAgentByDeviceID(di.DeviceID);            
            if (da.DeviceInfo.Status != (int)DeviceStatus.Open)
            {
                System.Windows.Forms.MessageBox.Show("The device must have been logined.");
                e.Cancel = true;
            }
            else
                mOldHostName = ((string)row.Cells["dicolHostname"].Value).Trim();
        }

        /// <summary>
        /// Moves the tree selection to the device of the entered row. Rows without a device Tag, or
        /// devices not under the "MNGR" group, are ignored.
        /// </summary>
        void dgvDevices_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewRow row = mDgvDevices.Rows[e.RowIndex];
            DeviceInfo di = (DeviceInfo)row.Tag;
            if (null == di)
                return;

            TreeNode myGroup = getMyGroupNode();
            if ((null == myGroup) || (null == myGroup.Nodes) || (myGroup.Nodes.Count < 1))
                return;

            TreeNode presentInTreeView = getTreeNodeByDeviceID(di.DeviceID, myGroup.Nodes);
            if (!isDeviceNode(presentInTreeView))
                return;

            mTvwDevices.SelectedNode = presentInTreeView;
        }

        /// <summary>
        /// A device node is any node whose Tag is a DeviceInfo; a null node gives false.
        /// </summary>
        bool isDeviceNode(TreeNode aTn)
        {
            if (null != aTn && null != aTn.Tag && aTn.Tag is DeviceInfo)
                return true;

            return false;
        }

        /// <summary>
        /// Returns true when the node is a device, its agent exists, and the agent's status shares
        /// at least one bit with aEnabledStatus. For example, a Close device passes the mask
        /// FirmwareUpgraded | Close, and an Open device does not. aDA is set before the status
        /// test, so it can hold an agent even when the result is false.
        /// </summary>
        bool checkIfCanActiveOneNode(DeviceStatus aEnabledStatus, TreeNode aNode, ref DeviceAppAgent aDA)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                if (!isDeviceNode(aNode))
                    return false;

                // A node whose text equals one fixed string only shows a message box and is never
                // activated.
                if (aNode.Text.Equals("JohnDoe"))
                {
                    System.Windows.Forms.MessageBox.Show("Thanks for using DVS. JohnDoe is the major developer of DVS.");
                    return false;
                }

                DeviceInfo deviceInfo = (DeviceInfo)aNode.Tag;
                aDA = mDeviceManager.GetDeviceAgentByDeviceID(deviceInfo.DeviceID);
                if (null == aDA)
                {
                    aTrace.WriteErrorLine("Internal Error: failed to retrieve device agent. di.DeviceID=" + deviceInfo.DeviceID);
                    return false;
                }

                if ((aDA.DeviceInfo.Status & (int)aEnabledStatus) < 1)
                {
                    return false;
                }

                return true;
            }
        }
        #endregion

        #region Transplant from DMA.MainForm
        /// <summary>
        /// The tree stored in Tag is read back by the click handlers. Each item has a fixed 400 by
        /// 22 size.
        /// </summary>
        ToolStripMenuItem createStripMenuItem(string aName, string aText, TreeView aDeviceTree)
        {
            ToolStripMenuItem t = new ToolStripMenuItem();
            t.Name = aName;
            t.Size = new Size(400, 22);
            t.Text = aText;
            t.Tag = aDeviceTree; // hack for event handler
            return t;
        }

        /// <summary>
        /// Returns the first root node whose Tag is the string "MNGR", or null. Each root Tag is
        /// cast to string, so root Tags must be strings or null.
        /// </summary>
        TreeNode getMyGroupNode()
        {
            foreach (TreeNode tn in mTvwDevices.Nodes)
            {
                if ((string)tn.Tag == "MNGR")
                    return tn;
            } // foreach
            return null;
        }

        /// <summary>
        /// Depth-first search. Children are searched before the node itself, and every node with a
        /// DeviceInfo Tag is treated as a device.
        /// </summary>
        TreeNode getTreeNodeByDeviceID(string aDID, TreeNodeCollection aTNC)
        {
            TreeNode rtn = null;
            DeviceInfo di;
            foreach (TreeNode tn in aTNC)
            {
                if (tn.Nodes != null && tn.Nodes.Count > 0)
                {
                    rtn = getTreeNodeByDeviceID(aDID, tn.Nodes);
                    if (rtn != null)
                        return rtn;
                }

                if (tn.Tag is DeviceInfo)
                {
                    di = (DeviceInfo)tn.Tag;
                    if (di.DeviceID.Equals(aDID))
                        return tn;
                }
            } // foreach TreeNode tn in aTNC

            return null;
        }

        /// <summary>
        /// Collects checked device nodes at every depth under aTNC. If nothing is checked at all,
        /// the outermost call falls back to the selected tree node, provided it is a device: it
        /// ticks that node and adds it, so one selected device X gives the list [X].
        /// </summary>
        void getAllCheckedDeviceNodes(ArrayList aDidList, TreeNodeCollection aTNC)
        {
            foreach (TreeNode tn in aTNC)
            {
                if (tn.Nodes != null && tn.Nodes.Count > 0)
                    getAllCheckedDeviceNodes(aDidList, tn.Nodes);
                if (tn.Checked &&
                    null != tn.Tag &&
                    tn.Tag is DeviceInfo)
                {
                    aDidList.Add(tn);
                }
            }

            // no device was checked in the whole group (the outermost call only)
            if (aDidList.Count < 1 && aTNC == getMyGroupNode().Nodes)
            {
                if ((null != mTvwDevices.SelectedNode) && 
                    (null != mTvwDevices.SelectedNode.Tag) && 
                    mTvwDevices.SelectedNode.Tag is DeviceInfo)
                {
                    mTvwDevices.SelectedNode.Checked = true;
                    aDidList.Add(mTvwDevices.SelectedNode);
                }
            }
        } // getAllCheckedDeviceNodes

        /// <summary>
        /// Ticks childless device nodes of the given model and unticks the rest, so that afterwards
        /// the checked set is exactly that model. Nodes with children are searched but not changed.
        /// </summary>
        void checkNodesWithModel(string aModel, TreeNodeCollection aTNC)
        {
            DeviceInfo di;
            foreach (TreeNode tn in aTNC)
            {
                if (tn.Nodes != null && tn.Nodes.Count > 0)
                    checkNodesWithModel(aModel, tn.Nodes);
                else if (tn.Tag is DeviceInfo)
                {
                    di = (DeviceInfo)tn.Tag;
                    if (di.Model == aModel)
                        tn.Checked = true;
                    else
                        tn.Checked = false;
                }
            }
        }

        /// <summary>
        /// Compares the device ID with the first cell of each row, so that column must hold the
        /// device ID. Returns null when no row matches.
        /// </summary>
        DataGridViewRow getDgvRowByDeviceID(DataGridView aDGV, string aDID)
        {
            foreach (DataGridViewRow dgvr in aDGV.Rows)
            {
                if (aDID == (string)dgvr.Cells[0].Value)
                    return dgvr;
            }
            return null;
        }

        /// <summary>
        /// The tree comes from the menu item's Tag, set by createStripMenuItem.
        /// </summary>
        void cmnuiOpen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem cmnui = (ToolStripMenuItem)sender;
            TreeView deviceTree = (TreeView)cmnui.Tag;
            if (isDeviceNode(deviceTree.SelectedNode))
                connectOrOpenNodeDevice(deviceTree.SelectedNode);
        }

        /*not using now*/
        void cmnuiClose_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem cmnui = (ToolStripMenuItem)sender;
            TreeView deviceTree = (TreeView)cmnui.Tag;

            if (!isDeviceNode(deviceTree.SelectedNode))
                return;
            DeviceInfo di = (DeviceInfo)deviceTree.SelectedNode.Tag;

            // find the matched window:
            Form fdkForm = getOpenedDeskopForm(di.DeviceID);
            if (null == fdkForm)
                return;

            fdkForm.Hide();
        }

        /// <summary>
        /// Any selected node with a Tag is accepted here; uploadFileByNodeList then casts that Tag
        /// to DeviceInfo.
        /// </summary>
        void cmnuiUploadOne_Click(object sender, EventArgs e)
        {
            if ((null == mTvwDevices.SelectedNode) || (null == mTvwDevices.SelectedNode.Tag))
                return;
            ArrayList alist = new ArrayList();
            alist.Add(mTvwDevices.SelectedNode);
            uploadFileByNodeList(alist);
        } // cmnuiUploadOne_Click

        /// <summary>
        /// Collects the checked devices under the "MNGR" group, or the selected device when none is
        /// checked, and uploads one file to all of them.
        /// </summary>
        void cmnuiUploadSelected_Click(object sender, EventArgs e)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    ArrayList dids = new ArrayList();
                    getAllCheckedDeviceNodes(dids, getMyGroupNode().Nodes);
                    if (dids.Count < 1)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_MSG_SELECT_DEVICE_FIRST);
                        return;
                    }

                    uploadFileByNodeList(dids);
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } // cmnuiUploadSelected

        /// <summary>
        /// Uses the same checks and flow as a multi-device upgrade, for a list of one node.
        /// </summary>
        void cmnuiUpfirmOne_Click(object sender, EventArgs e)
        {
            if (!isDeviceNode(mTvwDevices.SelectedNode))
                return;
            ArrayList onedevice = new ArrayList();
            onedevice.Add(mTvwDevices.SelectedNode);
            upfirmByNodeList(onedevice);
        }

        /// <summary>
        /// Upgrades the checked devices under the "MNGR" group, or the selected device when none is
        /// checked. Exceptions are only traced.
        /// </summary>
        void cmnuiUpfirmSelected_Click(object sender, EventArgs e)
        {
            using (MxTrace aTrace = new MxTrace())
            {
                try
                {
                    ArrayList dids = new ArrayList();
                    getAllCheckedDeviceNodes(dids, getMyGroupNode().Nodes);
                    if (dids.Count < 1)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_MSG_SELECT_DEVICE_FIRST);
                        return;
                    }

                    upfirmByNodeList(dids);
                }
                catch (Exception ex)
                {
                    // handle exception
                    aTrace.WriteErrorLine("exception:" + ex.ToString() + "\nexceptoin stack:" + ex.StackTrace);
                }
            }
        } // cmnuiUpfirmSelected_Click

        /// <summary>
        /// Needs a selected device node, then sets the checks in the "MNGR" group so that exactly
        /// the devices of that node's model are checked. This prepares a same-model batch for the
        /// upload or upgrade items.
        /// </summary>
        void cmnuiCheckAllSameModel_Click(object sender, EventArgs e)
        {
            if (mTvwDevices.SelectedNode == null)
            {
                System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_DIALOG_MSG_SELECT_NODE);
                return;
            }
            if (!(mTvwDevices.SelectedNode.Tag is DeviceInfo))
            {
                System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_DIALOG_MSG_MUST_DEVICE_NODE);
                return;
            }
            DeviceInfo di = (DeviceInfo)mTvwDevices.SelectedNode.Tag;
            TreeNode newGroup = getMyGroupNode();
            checkNodesWithModel(di.Model, newGroup.Nodes);
        }
        #endregion
    }
}
