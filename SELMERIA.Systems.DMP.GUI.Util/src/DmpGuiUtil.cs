/*
 * Static helpers for the device-manager GUI: they create forms from a named DLL with constructor
 * arguments that depend on the kind of form, restyle fonts, split device IDs for display, and send
 * log entries both to a manager and to a grid. Logging runs a size check first, then the manager's
 * WriteLog, then AddLogToLogViewer. AddLogToLogViewer uses ParseDeviceIDString to fill the device
 * and service columns. The only shared state is a static flag that lets the too-many-logs warning
 * appear at most once.
 */
using System;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;
using System.Windows.Forms;
using System.Resources;
using SELMERIA.Systems.DMP.GUI.Util.Properties;
using SELMERIA.Systems.Util.Logging;
using System.Drawing;

namespace SELMERIA.Systems.DMP.GUI.Util
{
    public static class DmpGuiUtil
    {
        /// <summary>
        /// Set after the first too-many-logs message box. Nothing here clears it, so later
        /// over-limit writes are dropped without any message for the rest of the process.
        /// </summary>
        private static bool mLogErrorShowed;

        /// <summary>
        /// Picks constructor arguments by form name: the manager alone for DeviceManagerForm, the
        /// agent plus the device-manager form for DesktopForm, null for LoginForm, and the agent
        /// alone for FuncForm. Any other name leaves aArgs as the caller passed it.
        /// </summary>
        private static void setupConstructorArgs(string aFormName, CommonDeviceManager aDM, DeviceAppAgent aDA, Form aFormDeviceMgr, ref object[] aArgs)
        {
            if (aFormName.Equals("DeviceManagerForm"))
            {
                aArgs = new object[1] { aDM };
                return;
            }
            if (aFormName.Equals("DesktopForm"))
            {
                aArgs = new object[2] { aDA, aFormDeviceMgr };
                return;
            }
            if (aFormName.Equals("LoginForm"))
            {
                aArgs = null;
                return;
            }
            if (aFormName.Equals("FuncForm"))
            {
                aArgs = new object[1] { aDA };
                return;
            }
        }

        /// <summary>
        /// Loads aFormName from aDllName with the device manager as its only constructor argument.
        /// The status is returned unchanged, and aForm is null whenever the created object is not a
        /// Form, including on failure.
        /// </summary>
        public static MxUtil.DllInvokeStatus InitDmpMainFormByDLL(string aDllName, DmpDeviceManager aDM, string aFormName, out Form aForm)
        {
            object[] lConstructorArgs = new object[1] { aDM };
            object lOutput = null;
            MxUtil.DllInvokeStatus lStatus = MxUtil.DynamicCreateInstanceOfForm(aDllName, aFormName, lConstructorArgs, string.Empty, true, out lOutput);

            aForm = lOutput as Form;
            return lStatus;
        }
        
        /// <summary>
        /// The arguments are passed in this order, so the form's constructor must take the agent,
        /// the device-manager form and the extra object in that sequence. A null aExtraArg is still
        /// passed.
        /// </summary>
        public static MxUtil.DllInvokeStatus InitAppMainFormByDLL(string aDllName, DeviceAppAgent aDA, Form aFormDeviceMgr, object aExtraArg, string aFormName, out Form aForm)
        {
            object[] lConstructorArgs = new object[3] {aDA, aFormDeviceMgr, aExtraArg};
            object lOutput = null;
            MxUtil.DllInvokeStatus lStatus = MxUtil.DynamicCreateInstanceOfForm(aDllName, aFormName, lConstructorArgs, string.Empty, true, out lOutput);
            
            aForm = lOutput as Form;
            return lStatus;
        }
        
        public static MxUtil.DllInvokeStatus InitAppFuncFormByDLL(string aDllName, DeviceAppAgent aDA, string aFormName, out Form aForm)
        {
            object[] lConstructorArgs = new object[1] { aDA };
            object lOutput = null;
            MxUtil.DllInvokeStatus lStatus = MxUtil.DynamicCreateInstanceOfForm(aDllName, aFormName, lConstructorArgs, string.Empty, true, out lOutput);

            aForm = lOutput as Form;
            return lStatus;
        }

        /// <summary>
        /// Replaces aToBeChange with a new Font that copies the name, size, unit and GDI character
        /// set from aReference but uses aNewStyle. The incoming value of aToBeChange is never read.
        /// </summary>
        public static void ChangeFontStyle(Font aReference, ref Font aToBeChange, FontStyle aNewStyle)
        {
            string lFontName = aReference.Name;
            float lFontSize = aReference.Size;
            GraphicsUnit lGraUnit = aReference.Unit;
            byte lGdiCharSet = aReference.GdiCharSet;
            
            aToBeChange = new Font(lFontName, lFontSize, aNewStyle, lGraUnit, lGdiCharSet);
        }

        public static void ParseDeviceIDString(string aDID, ref string aDevice, ref string aService)
        {
            // Splits at the last colon, so "a:b:c" gives device "a:b" and service "c". A trailing
            // colon gives an empty service.
            int lIndex = aDID.LastIndexOf(':');
            if (lIndex >= 0)
            {
                aDevice = aDID.Substring(0, lIndex);
                aService = aDID.Substring(lIndex + 1);
                if (aService == null)
                {
                    aService = "DVS";
                }
                // For example, "LOCAL_HOST:DM_GUI" becomes device "(local host)" and service
                // "Device Manager".
                if (aDevice.Equals("LOCAL_HOST"))
                {
                    aDevice = "(local host)";
                }
                if (aService.Equals("DM_GUI"))
                {
                    aService = "Device Manager";
                }
            }
            else
            {
                // With no colon, the whole ID is the device and the service defaults to DVS.
                aDevice = aDID;
                aService = "DVS";
            }
        }

        public static void AddLogToLogViewer(Log aLog, DataGridView aDgvLogViewer)
        {
            string lDevice = null;
            string lService = null;

            aDgvLogViewer.SuspendLayout();
            ParseDeviceIDString(aLog.Application, ref lDevice, ref lService);
            // Inserting at index 0 keeps the newest entry on top. The values fill the columns in
            // grid order: image, type text, time, device, service, message. The image and type
            // cells are set below.
            aDgvLogViewer.Rows.Insert(0, null, "", aLog.LogTime.ToString("yyyy-MM-dd HH:mm:ss"), lDevice, lService, aLog.Message);
            // The Tag keeps the whole Log so code working with the row can reach the full entry.
            aDgvLogViewer.Rows[0].Tag = aLog;
            // Log types other than these three leave the image cell null and the type cell empty.
            switch (aLog.LogType)
            {
                case LogType.Info:
                    aDgvLogViewer.Rows[0].Cells["dgcolTypeImage"].Value = Resources.information;
                    aDgvLogViewer.Rows[0].Cells["dgcolType"].Value = Resources.GUI_DMP_LABEL_LOG_INFO;
                    break;
                case LogType.Warning:
                    aDgvLogViewer.Rows[0].Cells["dgcolTypeImage"].Value = Resources.warning;
                    aDgvLogViewer.Rows[0].Cells["dgcolType"].Value = Resources.GUI_DMP_LABEL_LOG_WARNING;
                    break;
                case LogType.Error:
                    aDgvLogViewer.Rows[0].Cells["dgcolTypeImage"].Value = Resources.error;
                    aDgvLogViewer.Rows[0].Cells["dgcolType"].Value = Resources.GUI_DMP_LABEL_LOG_ERROR;
                    break;
            }
            aDgvLogViewer.ResumeLayout();
        }

        private static bool CheckIfCanLogAndShowError(object aDM)
        {
            // Stays 0 for any other manager type, so such callers pass the check unless the
            // configured maximum is 0 or less.
            int lLogSize = 0;

            if (aDM is DmpDeviceManager)
            {
                lLogSize = ((DmpDeviceManager)aDM).GetLogSize();
            }
            else if (aDM is DeviceAppManager)
            {
                lLogSize = ((DeviceAppManager)aDM).GetLogSize();
            }

            // The maximum comes from app config, with a default of 50000, and a non-numeric
            // setting makes Convert.ToInt32 throw. Example: 50000 stored logs against the default
            // maximum blocks logging, while 49999 allows it.
            int lMaxLogSize = Convert.ToInt32(MxUtil.GetAppSettingInAppConfig("DmpLogSize", "50000"));
            if (lLogSize >= lMaxLogSize)
            {
                if (mLogErrorShowed == false)
                {
                    MessageBox.Show("Too many logs (maximum size:" + lMaxLogSize + ") -- please empty the log file:" + MxUtil.GetAppSettingInAppConfig("DmpLogFilename", "SelmeriaDeviceManager.xml") + ".");
                    mLogErrorShowed = true;
                }

                return false;
            }

            return true;
        }

        public static void WriteGuiAndFileLog(LogType aType, string aDeviceID, DateTime aTime, string aMsg, LogStatus aStatus, string aDetail, DeviceAppManager aDM, DataGridView aDgvLogViewer)
        {
            // Once the log limit is reached, nothing is written to the manager or the grid.
            if (!CheckIfCanLogAndShowError(aDM))
            {
                return;
            }

            Log lLog = aDM.WriteLog(aType, aDeviceID, aTime, aMsg, aStatus, aDetail);
            // A null Log from the manager is not added to the grid.
            if (lLog != null)
            {
                AddLogToLogViewer(lLog, aDgvLogViewer);
            }
        }

        public static void WriteGuiAndFileLog(LogType aType, string aAppID, string aDeviceID, DateTime aTime, string aMsg, LogStatus aStatus, string aDetail, DmpDeviceManager aDM, DataGridView aDgvLogViewer)
        {
            if (!CheckIfCanLogAndShowError(aDM))
            {
                return;
            }

            Log lLog = aDM.WriteLog(aType, aAppID, aDeviceID, aTime, aMsg, aStatus, aDetail);
            if (lLog != null)
            {
                AddLogToLogViewer(lLog, aDgvLogViewer);
            }
        }

        /// <summary>
        /// Sets every descendant of treeNode, depth first, but not treeNode itself. The method only
        /// recurses into nodes that have children.
        /// </summary>
        public static void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                {
                    CheckAllChildNodes(node, nodeChecked);
                }
            }
        }
    
    }
}
