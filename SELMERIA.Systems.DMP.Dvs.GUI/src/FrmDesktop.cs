using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;
using SELMERIA.Systems.DMP.Dvs.GUI.Properties;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
    /// <summary>
    /// A device's desktop: lists the functions the device offers (message 211) and opens the form
    /// of a function when it is activated. The config's default class for the MNGR app form, so
    /// DvsEntryPoint creates it through DmpGuiUtil.InitAppMainFormByDLL.
    /// </summary>
    public class FrmDesktop : NonCloseForm, InterfaceDvsDesktopForm
    {
        #region Designer Members
        private System.Windows.Forms.ListView lvwFuncs;
        private System.Windows.Forms.ColumnHeader colFuncName;
        #endregion

        #region Private Members
        DeviceAppAgent mDeviceAgent = null;
        List<FuncMenuElement> mFuncList = null;
        /// <summary>
        /// The function forms created so far, by FuncID; a form is created once and shown again
        /// on the next call.
        /// </summary>
        Dictionary<int, Form> mFuncFormList = null;
        #endregion

        #region Constructor
        public FrmDesktop(DeviceAppAgent aDA, Form aFrmDeviceManager, DvsEntryPoint aEntryPoint)
        {
            InitializeComponent();
            mDeviceAgent = aDA;
            mFuncList = new List<FuncMenuElement>();
            mFuncFormList = new Dictionary<int, Form>();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lvwFuncs = new System.Windows.Forms.ListView();
            this.colFuncName = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvwFuncs
            // 
            this.lvwFuncs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFuncName});
            this.lvwFuncs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwFuncs.FullRowSelect = true;
            this.lvwFuncs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvwFuncs.HideSelection = false;
            this.lvwFuncs.Location = new System.Drawing.Point(0, 0);
            this.lvwFuncs.MultiSelect = false;
            this.lvwFuncs.Name = "lvwFuncs";
            this.lvwFuncs.Size = new System.Drawing.Size(384, 321);
            this.lvwFuncs.TabIndex = 0;
            this.lvwFuncs.UseCompatibleStateImageBehavior = false;
            this.lvwFuncs.View = System.Windows.Forms.View.Details;
            this.lvwFuncs.ItemActivate += new System.EventHandler(this.lvwFuncs_ItemActivate);
            // 
            // colFuncName
            // 
            this.colFuncName.Width = 360;
            // 
            // FrmDesktop
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 321);
            this.Controls.Add(this.lvwFuncs);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FrmDesktop";
            this.Text = "Device Manager";
            this.ResumeLayout(false);
        }
        #endregion

        #region InterfaceDvsDesktopForm methods
        public DeviceAppAgent GetDeviceAgent()
        {
            return mDeviceAgent;
        }

        public void SetDeviceAgent(DeviceAppAgent aDA)
        {
            mDeviceAgent = aDA;
        }

        /// <summary>
        /// The desktop itself takes no device messages; each function form registers its own
        /// handlers when CreateOrRecallFuncForm creates it.
        /// </summary>
        public void RegisterHandlers()
        {
        }

        /// <summary>
        /// The function form's class, DLL and title come from the config by FuncID. A form already
        /// created, and not disposed (as the shell is when closed), is shown again. A new one
        /// registers its handlers, is shown and reloaded; one that cannot be created is reported
        /// and null is returned.
        /// </summary>
        public Form CreateOrRecallFuncForm(int aFuncID)
        {
            Form funcForm = null;
            if (mFuncFormList.TryGetValue(aFuncID, out funcForm) && !funcForm.IsDisposed)
            {
                funcForm.Show();
                funcForm.Activate();
                return funcForm;
            }

            if ((int)DvsFunctionID.FID_SHELL == aFuncID)
            {
                // The shell has its own constructor and registers its handlers when shown.
                FrmShell shell = new FrmShell(false, mDeviceAgent);
                // A closed shell is disposed: its handlers go with it, so that the replies reach
                // the next one.
                shell.FormClosed += delegate
                {
                    foreach (FrmMsgAppCmds key in new FrmMsgAppCmds[] { FrmMsgAppCmds.CONSOLE_RESULT_DLG_INFO, FrmMsgAppCmds.CURRENT_DEVICE_PATH_INFO })
                        mDeviceAgent.DeviceAppManager.UnregisterHandlers(mDeviceAgent.DeviceInfo.DeviceID, "" + (int)key, shell, shell.CmdExecHandler);
                };
                shell.Show(this);
                shell.Reload();
                mFuncFormList[aFuncID] = shell;
                return shell;
            }

            string funcID = "" + aFuncID;
            string dll = mDeviceAgent.DeviceAppManager.GetDmpAppFuncFormAttrConfig(funcID, "DLL");
            string name = mDeviceAgent.DeviceAppManager.GetDmpAppFuncFormAttrConfig(funcID, "ClassName");
            MxUtil.DllInvokeStatus iStatus =
                DmpGuiUtil.InitAppFuncFormByDLL(dll, mDeviceAgent, name, out funcForm);
            if (MxUtil.DllInvokeStatus.OK != iStatus || null == funcForm)
            {
                System.Windows.Forms.MessageBox.Show(Resources.GUI_DMP_ERROR_APP_FORM_LOAD +
                    " (Error:" + iStatus + ", DLL:" + dll + ", FormName:" + name + ")");
                return null;
            }

            funcForm.Text = GetFuncTitle(aFuncID);
            InterfaceDvsFuncForm dvsFuncForm = (InterfaceDvsFuncForm)funcForm;
            dvsFuncForm.RegisterHandlers();
            // Owned by the desktop, so the function forms close with it.
            funcForm.Show(this);
            dvsFuncForm.Reload();
            mFuncFormList[aFuncID] = funcForm;
            return funcForm;
        }

        /// <summary>
        /// The config's title for the function; when it has none, the name the device gave it.
        /// </summary>
        public string GetFuncTitle(int aFuncID)
        {
            string title = mDeviceAgent.DeviceAppManager.GetDmpAppFuncFormAttrConfig("" + aFuncID, "Title");
            if (null != title && title.Length > 0)
                return title;

            FuncMenuElement fme = mFuncList.Find(delegate(FuncMenuElement aFME)
            {
                return aFME.FuncID == aFuncID;
            });
            if (null == fme)
                return "";

            return fme.FuncName;
        }

        /// <summary>
        /// Keeps a copy of the list, because the caller empties its list afterwards, and lists
        /// the functions in the given order.
        /// </summary>
        public void ResetFuncList(List<FuncMenuElement> aList)
        {
            mFuncList = new List<FuncMenuElement>(aList);
            lvwFuncs.Items.Clear();
            foreach (FuncMenuElement fme in mFuncList)
            {
                ListViewItem item = lvwFuncs.Items.Add(fme.FuncName);
                item.Tag = fme;
            }
        }
        #endregion

        #region Event Handlers
        private void lvwFuncs_ItemActivate(object sender, EventArgs e)
        {
            if (lvwFuncs.SelectedItems.Count < 1)
                return;

            FuncMenuElement fme = (FuncMenuElement)lvwFuncs.SelectedItems[0].Tag;
            CreateOrRecallFuncForm(fme.FuncID);
        }
        #endregion
    }
}
