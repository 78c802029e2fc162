using System.Windows.Forms;
using System.Net.Sockets;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DeviceManager
{
    /// <summary>
    /// Sample extension point that receives the device manager and main form, then stores the tree
    /// and grid controls passed to Init so the event handlers can use them.
    /// </summary>
    public class SampleAppEntryPoint : System.Windows.Forms.Control
    {
        #region User Interface - (Initialize form controls)
        private void InitializeComponent()
        {
        }

        #endregion

        #region Member Fields
        /// <summary>
        /// Set once by the constructor and never replaced, so MsgParser throws and GetDeviceManager
        /// returns null if a null manager is passed in.
        /// </summary>
        private DeviceAppManager mDeviceManager = null;

        private Form mFrmDeviceManager = null;

        private DataGridView mDgvDevices = null;
        private DataGridView mDgvLogViewer = null;
        private TreeView mTvwDevices = null;

        #endregion
        
        public SampleAppEntryPoint( DeviceAppManager aDM, Form aFrmDeviceManager)
        {
            InitializeComponent();
            
            mFrmDeviceManager = aFrmDeviceManager;
            mDeviceManager = aDM;
        }

        #region Implementation
        /// <summary>
        /// No parser is stored here; getting or setting this reads or replaces the parser on the
        /// shared device manager, so other users of that manager see the change.
        /// </summary>
        public DeviceAppMsgParser MsgParser
        {
            get { return mDeviceManager.MsgParser; }
            set { mDeviceManager.MsgParser = value; }
        }

        /// <summary>
        /// Always yields empty key and value whatever the message, so callers can tell no pair was
        /// parsed by the empty key.
        /// </summary>
        void DvsMsgParser(string aMsg, ref string aKey, ref string aValue)
        {
            aKey = "";
            aValue = "";
        }
        #endregion


        #region User Interface Initialization
        /// <summary>
        ///  Get the DeviceManager instance, 
        /// </summary>
        public DeviceAppManager GetDeviceManager()
        {
            return mDeviceManager;
        }

        /// <summary>
        /// Device Manager start point
        /// </summary>
        public void Init(ContextMenuStrip aContextMenu, TreeView aDeviceTree,
                         DataGridView aDgvDevices, DataGridView aDgvLogViewer)
        {
            // The controls must be stored before registerHandlers runs, because handlers attached
            // there would use these fields.
            mDgvDevices = aDgvDevices;
            mTvwDevices = aDeviceTree;
            mDgvLogViewer = aDgvLogViewer;
            registerHandlers();
        }

        void registerHandlers()
        {

        }
        #endregion

        #region Event

        /// <summary>
        /// Event,
        ///     The event occurs only if the mouse cursor points a node in TreeView.
        /// </summary>
        public void AfterNodeSelectedHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            // Note: The parent group determine
            AfterGroupSelectedHandler(aDeviceNode.Parent, aContextMenu);
        }

        /// <summary>
        /// Event,
        ///     This event will trigger AFTER select a group.
        /// </summary>
        public void AfterGroupSelectedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {

        }

        /// <summary>
        /// Event,
        ///     This event trigger when create a new group.
        /// </summary>
        public void AfterGroupCreatedHandler(TreeNode aGroupNode, ContextMenuStrip aContextMenu)
        {
            
        }

        /// <summary>
        /// Event,
        ///     The event occurs while user double-clicking a node in TreeView.
        ///     (It also occurs only if the mouse cursor points a node in TreeView)
        /// </summary>
        public void NodeDoubleClickHandler(TreeNode aDeviceNode, ContextMenuStrip aContextMenu)
        {
            
        }

        /// <summary>
        /// Called with the ID of the device being rebooted; the body is the place for
        /// integrator-specific reaction.
        /// </summary>
        public void DeviceRebootHandler(string aDeviceID)
        {
            
        }

        /// <summary>
        /// Event,
        ///     The event occurs when DMP want to disconnect a device and remove the node in the TreeView
        /// </summary>
        public void DeviceDisconnectHandler(string aDeviceID)
        {
            
        }

        #endregion

    }


}
