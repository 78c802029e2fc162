#region Using directives

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using SELMERIA.Systems.Util;
using SELMERIA.Systems.Util.Logging;

using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.DMP.GUI.Util;

#endregion Using directives

namespace SELMERIA.Systems.DMP.GUI
{
	//
	// The client of the DMP framework will implement InterfaceDmpMainForm,
	// in this implementation, developers must very carefully handle these
	// methods.
	//
	public partial class FrmDeviceManager : Form, InterfaceDmpMainForm
	{
#region public interfaces

		public FrmDeviceManager(DmpDeviceManager aDM)
		{
			using (MxTrace trace = new MxTrace())
			{
				try
				{
					InitializeComponent();

					mDmpDeviceManager = aDM;
					mAppGuiRecordList = new List<GuiAppRecord>();
					mTempDeviceInfoList = new ArrayList();

					this.ConfigPicture();

					this.SetupLayout();

					// A value of 0, the default, turns the connection-check timer off. Other
					// values are seconds, for example 30 gives an Interval of 30000 ms. A
					// non-numeric value throws, and the catch only logs it, so the rest of the
					// setup is skipped.
					int period = Convert.ToInt32( MxUtil.GetAppSettingInAppConfig("ConnectionCheckTimePeriod" , "0") );
					if(period == 0)
						timer1.Enabled = false;
					else
					{
						timer1.Interval = (period*1000);
						timer1.Enabled = true;
						GC.KeepAlive(timer1);
					}
					lblDeviceID.Text = "";

					tvwDevices.Nodes.Clear();
					if (mDmpDeviceManager.ConfigReader != null)
					{
						this.Text = mDmpDeviceManager.ConfigReader.GetDmpAttrByTag("FormTitle");
					}
					// BuildNumber is appended even when no ConfigReader exists, and then follows
					// the designer's default title.
					this.Text = this.Text + " " + mDmpDeviceManager.BuildNumber;

					this.mnuiExpand.Text = Properties.Resources.GUI_DMP_MENUITEM_NAME_EXPAND;
					this.mnuiCollapse.Text = Properties.Resources.GUI_DMP_MENUITEM_NAME_COLLAPSE;
					this.mmuiRefreshDeviceList.Text = Properties.Resources.GUI_DMP_MENUITEM_NAME_REFRESH;
				}
				catch (Exception e)
				{
					trace.WriteErrorLine("exception:" + e.ToString() 
						+ "\nexceptoin stack:" + e.StackTrace);
				}
			}
		}

		/// <summary>
		/// Message keys bind to handlers here. 91 and 92 both go to RecvDeviceInfoHandler, which
		/// tells them apart by key, so a new key also needs a case there.
		/// </summary>
		public void RegisterHandlers()
		{
			mDmpDeviceManager.RegisterGuiHandler((int)EnumDmpMessageID.MSG_DEVICE_STATE, this, this.DeviceStateHandler, false);
			mDmpDeviceManager.RegisterGuiHandler((int)EnumDmpMessageID.MSG_DEVICE_ERROR, this, this.ErrorMsgHandler, false);
			mDmpDeviceManager.RegisterGuiHandler((int)EnumDmpMessageID.MSG_PROXY_DISCONNECT, this, this.DisconnectionHandler, false);
			mDmpDeviceManager.RegisterGuiHandler((int)EnumDmpMessageID.MSG_DEVICE_INFO, this, this.RecvDeviceInfoHandler, false);
			mDmpDeviceManager.RegisterGuiHandler((int)EnumDmpMessageID.MSG_DEVICE_INFO_END, this, this.RecvDeviceInfoHandler, false);
		}

		//
		// GUI function callbacks (invoke from Communicator)
		//

		// A new JUID is found or an existing Device is discovered to be offline.
		// When new Device is found, a new Agent object is created according DeviceInfo,
		// and also a device will be added in the DevicesTree.
		// This method can't have retrun value because MUST do Invoke to fork a thread to 
		// leave Communicator Thread.
		public void RecvDeviceInfoHandler(object aSender,  DeviceAppMsgObj aRecvMsg)
		{
			using (MxTrace trace = new MxTrace())
			{
				try
				{
				// Key 91 brings one device record and key 92 ends a search for one AppID. They
				// share this handler because both were registered to it.
				switch(Convert.ToInt32(aRecvMsg.Key))
				{
					case (int)EnumDmpMessageID.MSG_DEVICE_INFO:
					{
						// aRecvMsg.Content = "AppID:DeviceID:OS:FirmwareVersion:MAC:Model:Hostname:...."
						mTempDeviceInfoList.Add(new DeviceInfo(aRecvMsg));
					}
					break;
					case (int)EnumDmpMessageID.MSG_DEVICE_INFO_END:
					{
						// For example:
						//   When DeviceManager GUI understand to search AppID == "DVS", 
						//                then send from Agent_Parser to DM_GUI the following message.
						//  CommKey: 92
						//  Content: "DVS", where for AppID.
						ArrayList res = DvsMsgUtil.GetParamsArray(aRecvMsg.Content.Trim());
						String appID = (String) res[0];

						// An empty buffer means the search for this AppID found no devices; the
						// refresh then only runs if a group node already exists, so that its stale
						// devices get removed, and no new group is created.
						if(mTempDeviceInfoList.Count < 1)
						{
							TreeNode node = GetAppGroupNodeByAppID(appID);
							// node.Nodes is never null for a TreeNode, so in practice this only
							// tests whether the group node exists.
							if(node != null && (node.Nodes != null))
							{
								RefreshGuiAndMgrAndWriteLog(appID);
							}
							return;
						}

						RefreshGuiAndMgrAndWriteLog(appID);

						// Loads the application's plug-in the first time this AppID is seen,
						// before AfterGroupCreatedHandler is sent to it.
						GuiAppRecord ar = this.FindOrAddAppGuiRecordByAppID(appID);
						InvokeHandlerInAppEntryPoint(
									GetAppGroupNodeByAppID(appID), "AfterGroupCreatedHandler");

						// The buffer holds message 91 replies only until the matching 92 arrives;
						// it is cleared here so the next search starts empty. The early return
						// above leaves it empty as well.
						mTempDeviceInfoList.Clear();
					}
					break;
					default:
						// Any other key lands in the catch below and is only logged.
						throw new Exception("Received unexpected message");
				}
				}
				catch (Exception e)
				{
					trace.WriteErrorLine("exception:" + e.ToString() 
						+ "\nexceptoin stack:" + e.StackTrace);
				}
			}// end_using MxTrace
		}

		//
		// This function is called when a heartbeat message(or any message) is received and found that
		// the device is dead based on LOCATION.
		//
		public void DisconnectionHandler(object aSender,  DeviceAppMsgObj aRecvMsg)
		{
			using (new MxTrace())
			{
				base.Select(); // Cancel the selection of DataGridView control

				String appID = GetAppIDFromDeviceID(aRecvMsg.DeviceID);
				// Write disconnection log
				disconnLogAndInvoke(appID, aRecvMsg.DeviceID);
			}
		}

		//
		// Dump error messge to UI
		//
		public void ErrorMsgHandler(object aSender,  DeviceAppMsgObj aDeviceMsg)
		{
			// Messages with no device ID are logged as system errors without a dialog. Messages
			// that name a device also show a message box.
			if(aDeviceMsg.DeviceID == null || aDeviceMsg.DeviceID.Length < 1)
			{
				DmpGuiUtil.WriteGuiAndFileLog(LogType.SYSTEM, "", "", DateTime.Now, aDeviceMsg.Content , LogStatus.ERROR,
					"", mDmpDeviceManager, dgvLogViewer);
			}
			else
			{
				String appID = GetAppIDFromDeviceID(aDeviceMsg.DeviceID);
				DmpGuiUtil.WriteGuiAndFileLog(LogType.SYSTEM, appID, aDeviceMsg.DeviceID, DateTime.Now, aDeviceMsg.Content , LogStatus.ERROR, 
					"", mDmpDeviceManager, dgvLogViewer);

				MessageBox.Show("Error: " + aDeviceMsg.Content + " (from " + aDeviceMsg.DeviceID + ")");
			}
		}

		//
		// State Update function (invoke from Communicator)
		// This GUI function is triggered by LOCATION parsing.
		//
		public void DeviceStateHandler(object aSender,  DeviceAppMsgObj aRecvMsg)
		{
			// If the device is not in the tree, the AppID is null and the agent lookup is made
			// with a null AppID; a device without an agent has no state to update.
			string appID = GetAppIDFromDeviceID(aRecvMsg.DeviceID);

			DeviceAppAgent dAgent = mDmpDeviceManager.GetDeviceAppAgent(appID , aRecvMsg.DeviceID);
			if (dAgent == null) return;

			// update Agent's Alive timestamp
			dAgent.LastRecvTime = DateTime.Now;

			// DeviceInfo.Status value is set by Agent_State_Parser
			if (dAgent.DeviceInfo.Status == 1)
			{
				this.UpdateDeviceStatus(appID, dAgent.DeviceInfo);
			}
		}

		//
		// Add New DeviceNode
		//
		public void AddOrUpdateDeviceInfoGUI(DeviceInfo aDI, String aAppID)
		{
			using (MxTrace trace = new MxTrace())
			{
				// The group node's label comes from the app's "Show" attribute, while its Tag
				// holds the AppID. GetAppGroupNodeByAppID and GetAppIDFromTreeNode rely on that
				// Tag.
				String appGroupNodeName = mDmpDeviceManager.ConfigReader.GetDmpAppAttrByAppID(aAppID, "Show");

				TreeNode appGroupNode = GetAppGroupNodeByAppID(aAppID);

				// Group nodes are created on demand, so a group appears as soon as its first
				// device is added.
				if (appGroupNode == null)
				{
					appGroupNode = new TreeNode(appGroupNodeName);
					appGroupNode.Tag = aAppID;
					tvwDevices.Nodes.Add(appGroupNode);

					trace.WriteInfoLine("New GroupNode name:" + appGroupNodeName);
				}

				TreeNode deviceNode = GetTreeNodeByDeviceID(aDI.DeviceID, appGroupNode.Nodes);
				if (deviceNode == null)
				{
					TreeNode tn = new TreeNode(aDI.DeviceID);
					tn.Tag = aDI;

					appGroupNode.Nodes.Add(tn);

					// Send an IP Set to MNGR
					// Work around for not-ResponseOnLan mode devices 2012/08/22
					if(aAppID == "MNGR")
					{
						// The device ID is passed as both the target and the IP value.
						sendAgentIpSetMsg(aDI.DeviceID, aDI.DeviceID); // set ip = deviceID
					}

					trace.WriteInfoLine("New DeviceNode name:" + aDI.DeviceID);

					// Log to GUI (global) and/or File System 
					DmpGuiUtil.WriteGuiAndFileLog(LogType.AGENT, aAppID, aDI.DeviceID, DateTime.Now,
						Properties.Resources.GUI_DMP_LOG_NEW_DEVICE,
						LogStatus.NOTIFICATION, "", mDmpDeviceManager, dgvLogViewer);
				}
				else // update DeviceInfo
				{
					// An existing node gets the new DeviceInfo as its Tag, so later status and
					// tooltip reads see the latest record.
					deviceNode.Text = aDI.DeviceID;
					deviceNode.Tag = aDI;
				}
			}
		}

		public FormWindowState GetOldState()
		{
			return mOldState;
		}

		public void UpdateDeviceStatus(String aAppID, DeviceInfo aDI)
		{
			object[] methodArgs = new object[1] { aDI };
			this.InvokeMethodInAppEntryPoint(aAppID, "StatusChangedHandler", methodArgs, true, "MNGR");
		}

		public void InitLogViewer(List<Log> aLogList)
		{
			if(aLogList == null)
				return;

			foreach (Log log in aLogList)
			{
				DmpGuiUtil.AddLogToLogViewer(log, dgvLogViewer);
			}
		}

		public void Release()
		{
			// ReleaseHandler already went to every group in FormClosing, so closing the form sends
			// it to each group twice.
			foreach (TreeNode node in tvwDevices.Nodes)
			{
				InvokeHandlerInAppEntryPoint(node, "ReleaseHandler");
			}

			//
			// This function is called only when FormClosed event is triggered.
			// Stop Communicator Thread (Start by DmpDeviceManager.ConnectToLocalGateway API
			// 
			mDmpDeviceManager.DisconnectFromLocalGateway();
		}
#endregion public interfaces

#region private methods
		private GuiAppRecord FindOrAddAppGuiRecordByAppID(String aAppID)
		{
			GuiAppRecord ar;

			ar = mAppGuiRecordList.Find(delegate(GuiAppRecord r){return (r.AppID == aAppID);});

			if (ar == null)
			{
				ar = new GuiAppRecord(aAppID, DateTime.Now);
				mAppGuiRecordList.Add(ar);

				// MNGR is never checked for a DLL file. Other apps whose DLL is missing still get
				// a record, which stays without InitHandler, so the lookup never retries loading
				// them.
				if(aAppID != "MNGR")
				{
					String app_dll = mDmpDeviceManager.ConfigReader.GetDmpAppAttrByAppID(aAppID, "DLL");

					if (!File.Exists(app_dll))
					{
						MessageBox.Show("The DLL of "+ aAppID + "(" + app_dll + ") is not found. The related GUI can not be loaded.");
						return ar;
					}
				}

				InitAppDLL(ar);
			}
			return ar;
		}

		private GuiAppRecord FindAppGuiRecordByTreeNode(TreeNode aNode)
		{
			using (MxTrace trace = new MxTrace())
			{
				if (aNode == null) return null;

				String appID = GetAppIDFromTreeNode(aNode);

				GuiAppRecord ar = mAppGuiRecordList.Find((delegate(GuiAppRecord r) { return (r.AppID == appID); }));

				if(ar == null)
				{
					trace.WriteErrorLine("Should not happened. Failed to get GuiAppRecord by AppID:" + appID);
				}

				return ar;
			}
		}

		private TreeNode GetAppGroupNodeByAppID(String aAppID)
		{
			foreach (TreeNode node in tvwDevices.Nodes)
			{
				// Only top-level nodes are compared, and group nodes are the only ones whose Tag
				// is a string AppID.
				if (aAppID == (String)node.Tag) 
					return node;
			}
			return null;
		}

		//
		// Find deviceNode by deviceID and treeNode==AppGroupNode
		//
		private TreeNode GetTreeNodeByDeviceID(String aDID, TreeNodeCollection aTNC)
		{
			TreeNode tn = null;
			DeviceInfo di;

			foreach (TreeNode node in aTNC)
			{
				// Searches depth-first through every level, so this works both from the root
				// collection and from a single group's children.
				if(node.Nodes != null && node.Nodes.Count > 0)
				{
					tn = GetTreeNodeByDeviceID(aDID, node.Nodes);
					if (tn != null) return tn;
				}

				if(node.Tag != null && node.Tag is DeviceInfo)
				{
					di = (DeviceInfo)node.Tag;
					
					if(di.DeviceID.Equals(aDID))
						return node;
				}
			}

			return null;
		}

		private String GetAppIDFromTreeNode(TreeNode aNode)
		{
			if (aNode == null) return null;

			//If aNode is a Device node, then get AppID from its parent's Tag
			if (IsDeviceNode(aNode))
				return (String)aNode.Parent.Tag;

			// Else this must be a AppGroup node, so return Tag
			// because AppID is put in Tag while creating the group node.
			else
				return (String)aNode.Tag;
		}

		private String GetAppIDFromDeviceID(String aDID)
		{
			TreeNode node = GetTreeNodeByDeviceID(aDID, tvwDevices.Nodes);
			return GetAppIDFromTreeNode(node);
		}

		private Boolean IsDeviceNode(TreeNode aTn)
		{
			if (aTn != null && 
				aTn.Tag != null && 
				aTn.Tag is DeviceInfo) return true;

			return false;
		}

		//
		// aTreeNode is checked, make all its child tags(recursive) to be the same state.
		//
		private void CheckAllChildNodes(TreeNode treeNode, Boolean nodeChecked) 
		{
			foreach (TreeNode node in treeNode.Nodes) 
			{
				// For example:
				// when aTN = root, then just recursively check its all child tags like the following.
				//    root
				//      |--- node1  <-------(X) if not this level, will never triggrt the followed code
				//              |--- node3
				//              |       |--- node33
				//              |--- node4
				//      |--- node2
				//
				// but even not checked by, only called by CheckAllChildNodes() recursively.
				//      |--- node1
				//              |--- node3         <----------(X)
				//              |       |--- node33
				//              |--- node4
				//
				node.Checked = nodeChecked;
				if (node.Nodes.Count > 0) 
				{
					this.CheckAllChildNodes(node, nodeChecked);
				}
			}
		}

		private void SelectAllNodes(ArrayList aDidList, TreeNodeCollection aTNC)
		{

			foreach (TreeNode node in aTNC)
			{
				if(node.Nodes != null && node.Nodes.Count > 0)
					SelectAllNodes(aDidList, node.Nodes);

				node.Checked = true;

				if(node.Tag != null)
				{
					aDidList.Add(node);
				}
			}
		}
		
		private void disconnLogAndInvoke(String aAppID, String aDeviceID)
		{			
			// Log disconnection
			DmpGuiUtil.WriteGuiAndFileLog(LogType.SYSTEM, aAppID, aDeviceID, DateTime.Now,
				Properties.Resources.GUI_DMP_LOG_DISCONNECT,
				LogStatus.WARNING, "" , mDmpDeviceManager, dgvLogViewer);

			// Call AppEntry DeviceDisconnectHandler
			InvokeHandlerInAppEntryPoint(aAppID, aDeviceID, "DeviceDisconnectHandler");
		}

		private void RefreshGuiAndMgrAndWriteLog(String aAppID)
		{
			// Must run before the BinarySearch below; an unsorted list would make the search miss
			// present devices and drop their nodes.
			mTempDeviceInfoList.Sort();

			// Agents are pruned against the same search result the tree is pruned against, so the
			// manager and the tree end up holding the same device set.
			mDmpDeviceManager.RemoveUnusedAgent(aAppID, mTempDeviceInfoList);

			TreeNode node = GetAppGroupNodeByAppID(aAppID);
			if (node != null)
			{
				TreeNode tn = null;

				// Walks the group's children from last to first so that removing a node does not
				// shift the index of nodes not yet visited.
				for (int i = node.Nodes.Count; i > 0; i--)
				{
					tn = node.Nodes[i - 1];
					DeviceInfo di = (DeviceInfo)tn.Tag;

					int idx = -1;
					// BinarySearch only works because the list was sorted above; it relies on
					// DeviceInfo comparing by device, and a negative result means the device was
					// not in the latest search answer.
					idx = mTempDeviceInfoList.BinarySearch(di);

					// Remove deviceNode from AppNode.Nodes[]
					if (idx < 0)
					{
						node.Nodes.Remove(tn);
						disconnLogAndInvoke(aAppID, di.DeviceID);
					}
				}
			}

			// Check and add device node
			foreach (Object obj in mTempDeviceInfoList)
			{
				DeviceInfo di = (DeviceInfo)obj;
				DeviceAppAgent dAgent = mDmpDeviceManager.GetDeviceAppAgent(aAppID, di.DeviceID);
				
				// Carries the status already held by an existing agent over to the fresh
				// DeviceInfo, so a repeated search does not reset a known status.
				if(dAgent != null)
				{
					di.Status = dAgent.DeviceInfo.Status;
				}

				mDmpDeviceManager.AddOrUpdateDeviceAgent(aAppID, di);
				this.AddOrUpdateDeviceInfoGUI(di, aAppID);
			}

			tvwDevices.ExpandAll();
		}

		private void SetupContextMenu(TreeNode aNode)
		{
			GuiAppRecord ar = this.FindAppGuiRecordByTreeNode(aNode);
			if (ar == null) return;

			tvwDevices.ContextMenuStrip = ar.AppContextMenuStrip;
		}
		private void ConfigPicture()
		{
			using (MxTrace trace = new MxTrace())
			{
				String fName = "";
				try
				{
					fName = mDmpDeviceManager.ConfigReader.GetDmpAttrByTag("FormIcon");
					if(fName != null && fName.Length > 0)
						Icon = new Icon(fName);
				}
				catch (System.Exception ex)
				{
					trace.WriteWarningLine("exception on open the image file: " + ex.Message);
				}
			}
		}

		private void ParseDeviceIDString(string aDID, ref string aDevice, ref string aService)
		{
			// Splits at the last colon, so "a:b:DM_GUI" gives device "a:b" and service "Device
			// Manager". An ID without a colon gets the service "DVS".
			int idx = aDID.LastIndexOf(':');
			if (idx >= 0)
			{
				aDevice = aDID.Substring(0, idx);
				aService = aDID.Substring(idx + 1);
				if(aService == null)
					aService = "DVS";

				if(aDevice.Equals("LOCAL_HOST"))
				{
					aDevice = "(local host)";
				}

				if(aService.Equals("DM_GUI"))
				{
					aService = "Device Manager";
				}
			}
			else
			{
				aDevice = aDID;
				aService = "DVS";
			}
		}

		private void SetupLayout()
		{
			bool showDevDetail;
			bool showSysLog;

			String strShowDevDetail = MxUtil.GetAppSettingInAppConfig("ShowDeviceDetailView", "1");
			if (strShowDevDetail.Equals("1")) showDevDetail = true;
			else showDevDetail = false;

			String strshowSysLog = MxUtil.GetAppSettingInAppConfig("ShowSystemLogView", "1");
			if (strshowSysLog.Equals("1")) showSysLog = true;
			else showSysLog = false;

			if (!showDevDetail && !showSysLog)
			{
				sppnlAll.Panel2Collapsed = true;
			}
			else
			{
				// The tree takes a quarter of the width and the log a third of the detail height;
				// for example, a 966x656 client gives 241 px and 436 px.
				sppnlAll.SplitterDistance = this.ClientSize.Width / 4;

				if (!showDevDetail)
				{
					sppnlDetail.Panel1Collapsed = true;
				}

				if (!showSysLog)
				{
					sppnlDetail.Panel2Collapsed = true;
				}
				else
				{
					sppnlDetail.SplitterDistance = this.ClientSize.Height / 3 * 2;
				}
			}
		}

		private void InitAppDLL(GuiAppRecord aAppRec)
		{
			object[] methodArgs = new object[4] { aAppRec.AppContextMenuStrip, tvwDevices, dgvDevices, dgvLogViewer };
			InvokeMethodInAppEntryPoint(aAppRec.AppID, "InitHandler", methodArgs, true, "MNGR");
		}

		private void InvokeMethodInAppEntryPoint(String aAppID, String aMethodName, Object[] aMethodArgs, 
			bool aCreateHandle, String aDefaultAppID)
		{
			String app_dll=""; 
			String handler="";
			String entryclass="";

			// A call counts as failed when the plug-in returns null, so a handler that returns
			// null also triggers the retry with the default AppID.
			bool res = TryInvokeMethodInAppEntryPoint(aAppID, aMethodName, aMethodArgs, aCreateHandle, 
				ref app_dll, ref handler, ref entryclass);

			// Targeted AppID is normol, the call must be successful.
			if (res == true) return;
			
			// Try to call with the default AppID, because Agent_Parser or GUI can not manage this AppID
			// for now. try to callback via MNTR's appEntryPoint.
			if(aAppID != aDefaultAppID)
				res = TryInvokeMethodInAppEntryPoint(aDefaultAppID, aMethodName, aMethodArgs, aCreateHandle, 
					ref app_dll, ref handler, ref entryclass);

			// The call is still fail...
			if(res == false)
			{
				MessageBox.Show(Properties.Resources.GUI_DMP_ERROR_APP_METHOD_CALL + "\n" +
					"  DLL:" + app_dll + ", \n" +
					"  Class:" + entryclass + ", \n" +
					"  Method:" + handler );
			}
		}

		private bool TryInvokeMethodInAppEntryPoint(String aAppID, String aMethodName, Object[] aMethodArgs, 
			bool aCreateHandle, ref String aDllname, ref String aHandler, ref String aEntryclass)
		{
			aHandler = mDmpDeviceManager.ConfigReader.GetDmpAppHandlerNameByAppID(aAppID, aMethodName);
			aDllname = mDmpDeviceManager.ConfigReader.GetDmpAppAttrByAppID(aAppID, "DLL");
			aEntryclass = mDmpDeviceManager.ConfigReader.GetDmpAppAttrByAppID(aAppID, "EntryPointClass");

			Form frmUserDevMgr = this;
			DeviceAppManager dMgr = mDmpDeviceManager.AddOrGetAppManagerByAppID(aAppID);

			object[] args = new object[2] { dMgr, frmUserDevMgr };
			object returnObj = null;

			MxUtil.DynamicInvokeMethodOfControl(aDllname, aEntryclass, aHandler, 
				args, aMethodArgs, true, aCreateHandle, ref returnObj);

			if (returnObj == null)
				return false;

			return true;
		}

		private void InvokeHandlerInAppEntryPoint(TreeNode aNode, String aHandlerName)
		{
			using (MxTrace trace = new MxTrace())
			{
				// SelectedNode might be null while no selecting node
				// For example: The node is unselected forcely because the wrong done....
				if (aNode == null || aHandlerName == null || aHandlerName.Length < 1) return;

				// GroupNode or DeviceNode
				String appID = GetAppIDFromTreeNode(aNode);

				GuiAppRecord ar = FindAppGuiRecordByTreeNode(aNode);
				if (ar == null)
				{
					trace.WriteWarningLine("failed to find AppGuiRecord");
					return;
				}

				// Check if UsignDefault==1
				String defaultVal = mDmpDeviceManager.ConfigReader.GetDmpAppHandlerUsignDefaultByAppID(appID, aHandlerName);
				// When the config flags this handler as using the default, the call goes to MNGR's
				// entry point instead of the app's own.
				if (defaultVal == "1")
					appID = "MNGR";


				object[] methodArgs;
				
				// the ReleaseHandler takes no arguments, other handlers
				// get the node and the context menu.
				if (aHandlerName != "ReleaseHandler")
					methodArgs = new object[2] { aNode, ar.AppContextMenuStrip };
				else
					methodArgs = new object[0];

				InvokeMethodInAppEntryPoint(appID, aHandlerName, methodArgs, true, "MNGR");
			}
		}

		private void InvokeHandlerInAppEntryPoint(String aAppID, String aDeviceID, String aHandlerName)
		{
			// Check if UsignDefault==1
			String appID = aAppID;
			String defaultVal = mDmpDeviceManager.ConfigReader.GetDmpAppHandlerUsignDefaultByAppID(appID, aHandlerName);
			if (defaultVal == "1")
				appID = "MNGR";

			object[] methodArgs = new object[1] { aDeviceID };
			InvokeMethodInAppEntryPoint(appID, aHandlerName, methodArgs, true, "MNGR");
		}

		// This is a work-around to keep MNGR always has the same IP as the DeviceID set in the future
		// On 2012/08/22
		private void sendAgentIpSetMsg(String aDeviceID, String aIp)
		{
			String msg = "\"" + aDeviceID + "\" " +
				(int)EnumDmpMessageID.MSG_SYSMGR_SET_MDM_AGENT_IP + " \"" + aIp + "\"";
			mDmpDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_AGENT_TO_PROXY, msg);
		}
#endregion private methods

#region Event Handles
		private void timer1_Tick(object sender, EventArgs e)
		{
			using (new MxTrace())
			{
			}
		}

		private void FrmDeviceManager_Resize(object sender, EventArgs e)
		{
		}

		private void tvwDevices_AfterCheck(object sender, TreeViewEventArgs e)
		{
			// Unknown marks changes made in code, including those made by CheckAllChildNodes, so
			// only user clicks spread; without this check, every child change would re-enter here.
			if (e.Action != TreeViewAction.Unknown)
			{
				if (e.Node.Checked == false)
				{
					if (e.Node.Parent != null)
					{
						// Unchecking a child unchecks its parent, and that parent change comes
						// through as Unknown, so it does not spread back down.
						e.Node.Parent.Checked = false;
					}
				}

				if (e.Node.Nodes.Count > 0)
				{
					/* Calls the CheckAllChildNodes method, passing in the current  
					Checked value of the TreeNode whose checked state changed. */
					this.CheckAllChildNodes(e.Node, e.Node.Checked);
				}
			}
		}
		
		private void tvwDevices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			using (MxTrace trace = new MxTrace())
			{
			try
			{
				if (e.Node == null) return;

				if(IsDeviceNode(e.Node))
					InvokeHandlerInAppEntryPoint(e.Node, "AfterNodeSelectedHandler");
				else
				{
					lblDeviceID.Text = e.Node.Text;
					InvokeHandlerInAppEntryPoint(e.Node, "AfterGroupSelectedHandler");
				}

				SetupContextMenu(e.Node);

			    }
				catch (Exception ex)
				{
						trace.WriteErrorLine("exception:" + ex.ToString() 
							+ "\nexceptoin stack:" + ex.StackTrace);
				}
			}// end_using_MxTrace
		}

		/// "AppDeviceContext" menu will be selected if aNode is selected or right-click on it.
		private void tvwDevices_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			SetupContextMenu(e.Node);
		}

		private void tvwDevices_MouseDown(object sender, MouseEventArgs e)
		{
			TreeNode tn = null;

			// make sure only selected the wanted node
			if (e.Button == MouseButtons.Right)
			{
				// Clears the selection first so that a right-click on empty space leaves nothing
				// selected, and the click target becomes the selected node before the context menu
				// opens.
				tvwDevices.SelectedNode = null;

				tn = tvwDevices.GetNodeAt(e.X, e.Y);
				if (tn != null)
				{
					tvwDevices.SelectedNode = tn;
				}
			}

			if(tn != null)
				SetupContextMenu(tn);
		}

		private void tvwDevices_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			using (MxTrace trace = new MxTrace())
			{
				try
				{
					InvokeHandlerInAppEntryPoint(e.Node, "NodeDoubleClickHandler");
				}
				catch (Exception ex)
				{
					trace.WriteErrorLine("exception:" + ex.ToString() 
						+ "\nexceptoin stack:" + ex.StackTrace);
				}
			}
		}

		// This function show the information offered by Agent/DeviceModel/File (aDI.GetToolTipString())
		private void tvwDevices_MouseMove(object sender, MouseEventArgs e)
		{
			TreeNode node = tvwDevices.GetNodeAt(e.X, e.Y);
			if (IsDeviceNode(node))
			{
				DeviceInfo di = (DeviceInfo)node.Tag;
				// The tooltip is set again only when its text changes, because mouse moves fire
				// continuously.
				if (di.GetToolTipString() != toolTip1.GetToolTip(tvwDevices))
				{
					toolTip1.SetToolTip(tvwDevices, di.GetToolTipString());
				}
			}
			else
			{
				toolTip1.SetToolTip(tvwDevices, "");
			}
		}

		private void mmuiRefreshDeviceList_Click(object sender, EventArgs e)
		{
			mDmpDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_DEVICE_INFO_GET, "");
		}

		private void toolTip1_Popup(object sender, PopupEventArgs e)
		{

		}

		private void FrmDeviceManager_Shown(object sender, EventArgs e)
		{
			// Connecting in Shown rather than the constructor lets the window appear first; on
			// failure it closes, and FormClosed then still runs Release.
			bool isOpened = mDmpDeviceManager.ConnectToLocalGateway();
			if (!isOpened)
			{
				MessageBox.Show(Properties.Resources.GUI_DMP_ERROR_CONNECT);
				Close();
			}
		}

		private void FrmDeviceManager_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.Release();
		}

		private void mnuiExpand_Click(object sender, EventArgs e)
		{
			foreach (TreeNode node in tvwDevices.Nodes)
			{
				node.Expand();
			}
		}

		private void mnuiCollapse_Click(object sender, EventArgs e)
		{
			foreach (TreeNode node in tvwDevices.Nodes)
			{
				node.Collapse();
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			mDmpDeviceManager.SendToLocalGateway((int)EnumDmpMessageID.MSG_DEVICE_INFO_GET, "");
		}

		private void FrmDeviceManager_ResizeBegin(object sender, EventArgs e)
		{
			// The state is saved when a resize starts, so GetOldState returns the state the window
			// had before the user resized it.
			mOldState = this.WindowState;
		}

		private void FrmDeviceManager_FormClosing(object sender, FormClosingEventArgs e)
		{
			foreach (TreeNode node in tvwDevices.Nodes)
			{
				InvokeHandlerInAppEntryPoint(node, "ReleaseHandler");
			}
		}

		private void dgvDevices_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
		}

#endregion

#region private members
		/// <summary>
		/// These fields are static, so every instance of this form shares the manager, the device
		/// buffer and the plug-in records; the constructor replaces them each time it runs.
		/// </summary>
		private static DmpDeviceManager mDmpDeviceManager = null;
		private static ArrayList mTempDeviceInfoList = null;
		private static List<GuiAppRecord> mAppGuiRecordList = null;
		private static FormWindowState mOldState = FormWindowState.Maximized;
#endregion
	}
}
