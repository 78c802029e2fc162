using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using SELMERIA.Systems.Util;
using SELMERIA.Systems.DMP.Comm;

namespace DMP.MPC
{
    public class EntryPoint : Control
    {        
        private DeviceAppManager mDeviceManager;
        private Form mFrmDeviceManager;
        private DataGridView mDgvDevices;
        private DataGridView mDgvLogViewer;
        private TreeView mTvwDevices;
        private List<Form> mOpenedFormList;
        private bool mInitFail;

        #region constructor
        /// <summary>
        /// Any exception here sets mInitFail and clears both manager references, so the public
        /// handlers below return early and the plug-in stays inert instead of failing later.
        /// </summary>
        public EntryPoint(DeviceAppManager aDM, Form aFrmDeviceManager)
        {
            using (MxTrace oTrace = new MxTrace())
            {
                try
                {
                    mFrmDeviceManager = aFrmDeviceManager;
                    mDeviceManager = aDM;
                    mOpenedFormList = new List<Form>();
                }
                catch (Exception e)
                {
                    oTrace.WriteErrorLine("exception:" + e.ToString() + "\nexceptoin stack:" + e.StackTrace);
                    MessageBox.Show("Failed to initialize MPC GUI: " + e.Message + ", the related function will be disabled.");
                    mInitFail = true;
                    mFrmDeviceManager = null;
                    mDeviceManager = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Message parser of the device manager.
        /// </summary>
        public DeviceAppMsgParser MsgParser
        {
            get { return mDeviceManager.MsgParser; }
            set { mDeviceManager.MsgParser = value; }
        }

        /// <summary>
        /// Communication message callback.
        /// </summary>
        /// <param name="aMsg">message</param>
        /// <param name="aKey">message key</param>
        /// <param name="aValue">message data</param>
        private void DvsMsgParser(string aMsg, ref string aKey, ref string aValue)
        {
            aKey = ""; aValue = "";
            ArrayList arg = SELMERIA.Systems.DMP.Comm.DvsMsgUtil.GetParamsArray(aMsg, 2);
            if (arg == null)
                return;
            aKey = (string)arg[0];
            if (arg.Count > 1)
                aValue = (string)arg[1];
        }

        public DeviceAppManager GetDeviceManager()
        {
            return mDeviceManager;
        }

        /// <summary>
        /// Initialize GUI state
        /// </summary>
        /// <param name="aContextMenu">context Menu Strip</param>
        /// <param name="aDeviceTree">Device tree control</param>
        /// <param name="aDgvDevices">Device Grid View</param>
        /// <param name="aDgvLogViewer">Log viewer control </param>
        public void Init(ContextMenuStrip aContextMenu, TreeView aDeviceTree, DataGridView aDgvDevices, DataGridView aDgvLogViewer)
        {
            mDgvDevices = aDgvDevices;
            mTvwDevices = aDeviceTree;
            mDgvLogViewer = aDgvLogViewer;
            setupContextMenu(aContextMenu, aDeviceTree);
            registerHandlers();
        }

        /// <summary>
        /// The callback when the tree node is double clicked.
        /// <para>Ex. Raised when the device node is double-click</para>
        /// </summary>
        /// <param name="aDeviceNode">double clicked tree node</param>
        /// <seealso cref="Init"/>
        public void NodeDoubleClickHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            // Construction failed: ignore the double-click rather than open a window without a
            // device manager.
            if (mInitFail)
                return;
            createOrOpenMpcForm(aDeviceNode);
        }

        /// <summary>
        /// Callback after the deivce node is removed.
        /// </summary>
        /// <param name="aDeviceID">removed device ID</param>
        /// <seealso cref="Init"/>
        public void DeviceDisconnectHandler(string aDeviceID)
        {
            if (mInitFail)
                return;
            removeOpenedForm(aDeviceID);
        }

        /// <summary>
        /// The callback when the tree node is selected.
        /// <para>Ex. Raised when the device node is selected in tree</para>
        /// </summary>
        /// <param name="aDeviceNode">selected tree node</param>
        /// <seealso cref="Init"/>
        public void AfterNodeSelectedHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            AfterGroupSelectedHandler(aDeviceNode.Parent, aContextMenu);
            foreach (DataGridViewRow dgvr in mDgvDevices.Rows)
                if (dgvr.Tag == aDeviceNode.Tag)
                    dgvr.Selected = true;
        }

        /// <summary>
        /// The callback after the group node is selected.
        /// </summary>
        /// <param name="aGroupNode">selected group node</param>
        /// <seealso cref="Init"/>
        public void AfterGroupSelectedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {
            // One row per device in the group, its Tag the DeviceInfo.
            mDgvDevices.Rows.Clear();
            foreach (TreeNode tn in aGroupNode.Nodes)
                mDgvDevices.Rows[mDgvDevices.Rows.Add(((DeviceInfo)tn.Tag).GetDMShowStringArray())].Tag = tn.Tag;
            mDgvDevices.ClearSelection();
        }

        /// <summary>
        /// The callback after the group node is created.
        /// </summary>
        /// <param name="aGroupNode">created group node</param>
        /// <seealso cref="Init"/>
        public void AfterGroupCreatedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {
        }

        public void Release()
        {
        }

        #region internal utility
        private bool isDeviceNode(TreeNode aTn)
        {
            if (aTn != null && aTn.Tag != null && aTn.Tag is DeviceInfo)
                return true;
            return false;
        }

        /// <summary>
        /// Keeps at most one configuration window per device ID. Nodes whose Tag is not a
        /// DeviceInfo are ignored. If the manager has no agent for the device, the error is logged
        /// and no window opens.
        /// </summary>
        private void createOrOpenMpcForm(TreeNode aNode)
        {
            using (MxTrace oTrace = new MxTrace())
            {
                if (!isDeviceNode(aNode))
                    return;
                DeviceInfo di = (DeviceInfo)aNode.Tag;
                DeviceAppAgent daa = mDeviceManager.GetDeviceAgentByDeviceID(di.DeviceID);
                if (daa == null)
                {
                    oTrace.WriteErrorLine("internal error, daa should not be null");
                    return;
                }

                // The cast holds because only FrmMpcMainConfig instances are ever added to
                // mOpenedFormList.
                Form frm = mOpenedFormList.Find(delegate(Form openedForm)
                {
                    FrmMpcMainConfig mpcFrm = (FrmMpcMainConfig)openedForm;
                    return (mpcFrm.DeviceAgent.DeviceInfo.DeviceID == di.DeviceID);
                });
                if (frm != null)
                {
                    // A non-modal form closed by the user is disposed but stays in the list. It is
                    // dropped here and replaced, because a disposed form cannot be shown again.
                    if (frm.IsDisposed)
                    {
                        mOpenedFormList.Remove(frm);
                        frm = null;
                    }
                }
                if (frm == null)
                {
                    frm = new FrmMpcMainConfig(mDeviceManager, daa);
                    mOpenedFormList.Add(frm);
                }
                // Show then Select brings an already open window to the front as well as
                // displaying a new one.
                frm.Show();
                frm.Select();
            }
        }

        private void setupContextMenu(ContextMenuStrip aContextMenu, TreeView aDeviceTree)
        {
        }

        private void registerHandlers()
        {
        }

        /// <summary>
        /// Walks the list backwards so RemoveAt does not shift entries still to be visited.
        /// Stopping at the first match relies on the one-window-per-device rule kept by
        /// createOrOpenMpcForm. The device's handlers are unregistered only when a window for it
        /// was found.
        /// </summary>
        private void removeOpenedForm(string aDeviceID)
        {
            using (MxTrace oTrace = new MxTrace())
            {
                for (int i = mOpenedFormList.Count; i > 0; i--)
                {
                    FrmMpcMainConfig mpcFrm = (FrmMpcMainConfig)mOpenedFormList[i - 1];
                    DeviceAppAgent daa = mpcFrm.DeviceAgent;
                    if (aDeviceID.Equals(daa.DeviceInfo.DeviceID))
                    {
                        // The user is told only when the window is on screen. It is hidden before
                        // Close so it disappears right after the message is dismissed.
                        if (mOpenedFormList[i - 1].Visible)
                        {
                            MessageBox.Show("The device node is removed. The opened form will be closed");
                            mOpenedFormList[i - 1].Hide();
                        }

                        mOpenedFormList[i - 1].Close();
                        mOpenedFormList.RemoveAt(i - 1);
                        daa.DeviceAppManager.UnregisterHandlersByDevice(daa.DeviceInfo.DeviceID);
                        break;
                    }
                }
            }
        }
        #endregion
    }
}
