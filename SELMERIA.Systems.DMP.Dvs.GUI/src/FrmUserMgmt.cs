/*
 * Manages the groups and users held on a device through a tabbed window in which each group is a
 * tab holding a tree of its user names. Reload sends a group list request. The device's group
 * replies fill the shared mGroupsUsers store, and the end-of-groups reply sends one user list
 * request per group and sets mReqCountForGroupUser. Each end-of-users reply lowers that count
 * until the last one rebuilds the tabs. RegisterHandlers must run before replies arrive. Every
 * group or user add or delete disables the buttons, and its reply clears the store and restarts
 * the same query chain, which enables them again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	/// <summary>
	/// The Close button only hides this form, so the same instance, its store and its handler
	/// registrations stay in use each time it is shown again.
	/// </summary>
	public class FrmUserMgmt: SELMERIA.Systems.Util.NonCloseForm, InterfaceDvsFuncForm
	{
		#region Designer Members
		private System.Windows.Forms.TabControl tabGroups;
		private System.Windows.Forms.Button btnCreateNewGroup;
		private System.Windows.Forms.TabPage tabPage1;
		/// <summary>
		/// resetGUI clears tabGroups in the constructor, so this designer tree and both designer
		/// tabs are removed before the form is shown; the trees seen at runtime come from
		/// CreateTreeViewUser.
		/// </summary>
		private System.Windows.Forms.TreeView tvwUser;
		private System.Windows.Forms.Button btnDelGroup;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ContextMenuStrip cmnuUser;
		private System.Windows.Forms.ToolStripMenuItem mnuiAddUser;
		private System.Windows.Forms.ToolStripMenuItem mnuiDelUser;
		private System.Windows.Forms.ToolStripMenuItem mnuiSetPwd;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Label lblDesc1;
		private System.Windows.Forms.Label lblNewGroup;
		private System.Windows.Forms.TextBox txtNewGroupName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel pnlFunc;
		private System.Windows.Forms.Panel pnlFuncBtn;
		private System.Windows.Forms.Panel pnlGroupTab;
		private System.Windows.Forms.Panel pnlGroupBottom;
		private System.Windows.Forms.Panel pnlDesc;
		private System.Windows.Forms.Panel pnlMiddle;
		private System.Windows.Forms.Label lblStatus;
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Private Members
		/// <summary>
		/// Every request to the device and every handler registration goes through this agent.
		/// </summary>
		DeviceAppAgent mDeviceAgent = null;
		/// <summary>
		/// Holds the groups and users of the query in progress; it is cleared before each group
		/// list request so that replies never add to the groups of an earlier query.
		/// </summary>
		DeviceUserGroupElement mGroupsUsers = null;
		/// <summary>
		/// Number of user list replies still outstanding. It is set when the group list ends and
		/// lowered by each end-of-users reply.
		/// </summary>
		int mReqCountForGroupUser = 0;
		/// <summary>
		/// Tab index saved just before the tabs are rebuilt, so that the same position can be
		/// selected again afterwards.
		/// </summary>
		int mSelectedTabPageIndex = -1;
		#endregion

		#region Constructor & Destructor
		public FrmUserMgmt(DeviceAppAgent aDA)
		{
			InitializeComponent();

			mDeviceAgent = aDA;
			//Create a new users/groups database and set device id in case of use by an another device.
			mGroupsUsers = new DeviceUserGroupElement();
			mGroupsUsers.DeviceID = aDA.DeviceInfo.DeviceID;

			lblStatus.Visible = false;
			// Buttons stay disabled and the tabs hidden until a query finishes; nothing is
			// requested until Reload is called.
			resetGUI();

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmUserMgmt));
			this.tabGroups = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tvwUser = new System.Windows.Forms.TreeView();
			this.cmnuUser = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuiAddUser = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuiDelUser = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuiSetPwd = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.btnCreateNewGroup = new System.Windows.Forms.Button();
			this.btnDelGroup = new System.Windows.Forms.Button();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.lblDesc1 = new System.Windows.Forms.Label();
			this.txtNewGroupName = new System.Windows.Forms.TextBox();
			this.lblNewGroup = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.pnlFunc = new System.Windows.Forms.Panel();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlFuncBtn = new System.Windows.Forms.Panel();
			this.pnlGroupTab = new System.Windows.Forms.Panel();
			this.pnlMiddle = new System.Windows.Forms.Panel();
			this.pnlDesc = new System.Windows.Forms.Panel();
			this.pnlGroupBottom = new System.Windows.Forms.Panel();
			this.tabGroups.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.cmnuUser.SuspendLayout();
			this.pnlFunc.SuspendLayout();
			this.pnlFuncBtn.SuspendLayout();
			this.pnlGroupTab.SuspendLayout();
			this.pnlMiddle.SuspendLayout();
			this.pnlDesc.SuspendLayout();
			this.pnlGroupBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabGroups
			// 
			this.tabGroups.Controls.Add(this.tabPage1);
			this.tabGroups.Controls.Add(this.tabPage2);
			this.tabGroups.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabGroups.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tabGroups.Location = new System.Drawing.Point(0, 0);
			this.tabGroups.Margin = new System.Windows.Forms.Padding(5);
			this.tabGroups.Multiline = true;
			this.tabGroups.Name = "tabGroups";
			this.tabGroups.Padding = new System.Drawing.Point(6, 6);
			this.tabGroups.SelectedIndex = 0;
			this.tabGroups.Size = new System.Drawing.Size(490, 306);
			this.tabGroups.TabIndex = 0;
			this.tabGroups.Visible = false;
			this.tabGroups.SelectedIndexChanged += new System.EventHandler(this.tabGroups_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tvwUser);
			this.tabPage1.Location = new System.Drawing.Point(4, 31);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tabPage1.Size = new System.Drawing.Size(482, 271);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Group1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tvwUser
			// 
			this.tvwUser.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.tvwUser.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvwUser.ContextMenuStrip = this.cmnuUser;
			this.tvwUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvwUser.Location = new System.Drawing.Point(3, 4);
			this.tvwUser.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tvwUser.Name = "tvwUser";
			this.tvwUser.Size = new System.Drawing.Size(476, 263);
			this.tvwUser.TabIndex = 3;
			this.tvwUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwUser_MouseDown);
			// 
			// cmnuUser
			// 
			this.cmnuUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuiAddUser,
			this.mnuiDelUser,
			this.mnuiSetPwd});
			this.cmnuUser.Name = "cmnuUser";
			this.cmnuUser.Size = new System.Drawing.Size(153, 70);
			this.cmnuUser.Text = "User";
			// 
			// mnuiAddUser
			// 
			this.mnuiAddUser.Name = "mnuiAddUser";
			this.mnuiAddUser.Size = new System.Drawing.Size(152, 22);
			this.mnuiAddUser.Text = "Add User";
			this.mnuiAddUser.Click += new System.EventHandler(this.mnuiAddUser_Click);
			// 
			// mnuiDelUser
			// 
			this.mnuiDelUser.Name = "mnuiDelUser";
			this.mnuiDelUser.Size = new System.Drawing.Size(152, 22);
			this.mnuiDelUser.Text = "Delete User";
			this.mnuiDelUser.Click += new System.EventHandler(this.mnuiDelUser_Click);
			// 
			// mnuiSetPwd
			// 
			this.mnuiSetPwd.Name = "mnuiSetPwd";
			this.mnuiSetPwd.Size = new System.Drawing.Size(152, 22);
			this.mnuiSetPwd.Text = "Change Password";
			this.mnuiSetPwd.Click += new System.EventHandler(this.mnuiSetPwd_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.Gainsboro;
			this.tabPage2.Location = new System.Drawing.Point(4, 31);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.tabPage2.Size = new System.Drawing.Size(482, 271);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Group2";
			// 
			// btnCreateNewGroup
			// 
			this.btnCreateNewGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCreateNewGroup.Location = new System.Drawing.Point(218, 6);
			this.btnCreateNewGroup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnCreateNewGroup.Name = "btnCreateNewGroup";
			this.btnCreateNewGroup.Size = new System.Drawing.Size(60, 25);
			this.btnCreateNewGroup.TabIndex = 1;
			this.btnCreateNewGroup.Text = "Add";
			this.btnCreateNewGroup.UseVisualStyleBackColor = true;
			this.btnCreateNewGroup.Click += new System.EventHandler(this.btnCreateNewGroup_Click);
			// 
			// btnDelGroup
			// 
			this.btnDelGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDelGroup.Location = new System.Drawing.Point(284, 6);
			this.btnDelGroup.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.btnDelGroup.Name = "btnDelGroup";
			this.btnDelGroup.Size = new System.Drawing.Size(55, 25);
			this.btnDelGroup.TabIndex = 2;
			this.btnDelGroup.Text = "Delete";
			this.btnDelGroup.UseVisualStyleBackColor = true;
			this.btnDelGroup.Click += new System.EventHandler(this.btnDelGroup_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(3, 4);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(60, 25);
			this.btnRefresh.TabIndex = 3;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// lblDesc1
			// 
			this.lblDesc1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDesc1.Location = new System.Drawing.Point(0, 0);
			this.lblDesc1.Name = "lblDesc1";
			this.lblDesc1.Size = new System.Drawing.Size(490, 35);
			this.lblDesc1.TabIndex = 5;
			this.lblDesc1.Text = "Users in a group can access the service associated with the group. Add a new group before adding users into it.";
			// 
			// txtNewGroupName
			// 
			this.txtNewGroupName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNewGroupName.Location = new System.Drawing.Point(79, 7);
			this.txtNewGroupName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.txtNewGroupName.Name = "txtNewGroupName";
			this.txtNewGroupName.Size = new System.Drawing.Size(133, 22);
			this.txtNewGroupName.TabIndex = 1;
			// 
			// lblNewGroup
			// 
			this.lblNewGroup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblNewGroup.Location = new System.Drawing.Point(3, 7);
			this.lblNewGroup.Name = "lblNewGroup";
			this.lblNewGroup.Size = new System.Drawing.Size(76, 22);
			this.lblNewGroup.TabIndex = 2;
			this.lblNewGroup.Text = "New Group:";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(69, 4);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(60, 25);
			this.btnOK.TabIndex = 7;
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
			this.pnlFunc.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.pnlFunc.Name = "pnlFunc";
			this.pnlFunc.Size = new System.Drawing.Size(490, 35);
			this.pnlFunc.TabIndex = 2;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(3, 4);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(231, 25);
			this.lblStatus.TabIndex = 9;
			this.lblStatus.Text = "Status:";
			// 
			// pnlFuncBtn
			// 
			this.pnlFuncBtn.Controls.Add(this.btnRefresh);
			this.pnlFuncBtn.Controls.Add(this.btnOK);
			this.pnlFuncBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlFuncBtn.Location = new System.Drawing.Point(352, 0);
			this.pnlFuncBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.pnlFuncBtn.Name = "pnlFuncBtn";
			this.pnlFuncBtn.Size = new System.Drawing.Size(134, 31);
			this.pnlFuncBtn.TabIndex = 0;
			// 
			// pnlGroupTab
			// 
			this.pnlGroupTab.Controls.Add(this.pnlMiddle);
			this.pnlGroupTab.Controls.Add(this.pnlDesc);
			this.pnlGroupTab.Controls.Add(this.pnlGroupBottom);
			this.pnlGroupTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlGroupTab.Location = new System.Drawing.Point(0, 0);
			this.pnlGroupTab.Name = "pnlGroupTab";
			this.pnlGroupTab.Size = new System.Drawing.Size(490, 379);
			this.pnlGroupTab.TabIndex = 8;
			// 
			// pnlMiddle
			// 
			this.pnlMiddle.Controls.Add(this.tabGroups);
			this.pnlMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMiddle.Location = new System.Drawing.Point(0, 35);
			this.pnlMiddle.Name = "pnlMiddle";
			this.pnlMiddle.Size = new System.Drawing.Size(490, 306);
			this.pnlMiddle.TabIndex = 10;
			// 
			// pnlDesc
			// 
			this.pnlDesc.Controls.Add(this.lblDesc1);
			this.pnlDesc.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDesc.Location = new System.Drawing.Point(0, 0);
			this.pnlDesc.Name = "pnlDesc";
			this.pnlDesc.Size = new System.Drawing.Size(490, 35);
			this.pnlDesc.TabIndex = 9;
			// 
			// pnlGroupBottom
			// 
			this.pnlGroupBottom.Controls.Add(this.lblNewGroup);
			this.pnlGroupBottom.Controls.Add(this.txtNewGroupName);
			this.pnlGroupBottom.Controls.Add(this.btnCreateNewGroup);
			this.pnlGroupBottom.Controls.Add(this.btnDelGroup);
			this.pnlGroupBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlGroupBottom.Location = new System.Drawing.Point(0, 341);
			this.pnlGroupBottom.Name = "pnlGroupBottom";
			this.pnlGroupBottom.Size = new System.Drawing.Size(490, 38);
			this.pnlGroupBottom.TabIndex = 8;
			// 
			// FrmUserMgmt
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(490, 414);
			this.Controls.Add(this.pnlGroupTab);
			this.Controls.Add(this.pnlFunc);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = new System.Drawing.Point(200, 300);
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "FrmUserMgmt";
			this.Text = "User Management";
			this.Resize += new System.EventHandler(this.frmUserMgmt_Resize);
			this.Controls.SetChildIndex(this.pnlFunc, 0);
			this.Controls.SetChildIndex(this.pnlGroupTab, 0);
			this.tabGroups.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.cmnuUser.ResumeLayout(false);
			this.pnlFunc.ResumeLayout(false);
			this.pnlFuncBtn.ResumeLayout(false);
			this.pnlGroupTab.ResumeLayout(false);
			this.pnlMiddle.ResumeLayout(false);
			this.pnlDesc.ResumeLayout(false);
			this.pnlGroupBottom.ResumeLayout(false);
			this.pnlGroupBottom.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		#region Register Handler
		public void RegisterHandlers()
		{
			// Message IDs are registered as decimal strings. The item and end messages of each
			// query share one handler, which switches on the key.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_GROUP_INFO), this, new RecvDeviceMsgHandler(GroupQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_GROUP_INFO_END), this, new RecvDeviceMsgHandler(GroupQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_USER_INFO), this, new RecvDeviceMsgHandler(GroupUsersQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_USER_INFO_END), this, new RecvDeviceMsgHandler(GroupUsersQueryHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_GROUP_ADD), this, new RecvDeviceMsgHandler(GroupAddHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_GROUP_DELETE), this, new RecvDeviceMsgHandler(GroupDeleteHandler), false);
			// Replies to user add and user delete share UserUpdateHandler, because both only
			// trigger a reload.
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_USER_ADD), this, new RecvDeviceMsgHandler(UserUpdateHandler), false);
		    mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_UMNGR_USER_DELETE), this, new RecvDeviceMsgHandler(UserUpdateHandler), false);
			mDeviceAgent.RegisterGuiHandler (Convert.ToString((int)EnumDmpMessageID.MSG_CHANGE_PASSWORD), this, new RecvDeviceMsgHandler(UserSetPwdHandler), false);
			// Replies under key "100" go to ErrorMsgHandler, which re-enables the buttons that the
			// add and delete actions disabled.
			mDeviceAgent.RegisterGuiHandler ("100", this, new RecvDeviceMsgHandler(ErrorMsgHandler), false);
		}
		#endregion
	
		#region InterfaceDvsFuncForm methods
		/// <summary>
		/// Form must implement this method to refresh its content.
		/// It will be called when form in first shown.
		/// </summary>
		public override void Reload()
		{
			// The Refresh button also ends up here, so a manual refresh and the first showing run
			// the same full query.
			sendQueryGroupMsg();
		}
		#endregion

		#region Handler
		public void ErrorMsgHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// Only the buttons change; the store and tabs are left as they are.
				SetupButtons(true);
			}
		}

		public void GroupQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					// The key is a string, so it is parsed first. A non-numeric key throws, and
					// the catch below logs it.
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_UMNGR_GROUP_INFO:
							// The device sends one of these per group. Each adds a group holding
							// only its name, and the users are filled in later by
							// GroupUsersQueryHandler.
							GroupInfoElement aGIE = new GroupInfoElement(aRecvMsg);
							UserGroupElement aUGE = new UserGroupElement();
							aUGE.GroupName = aGIE.GroupName;
							mGroupsUsers.AddUGENode(aUGE);
							break;
						case (int)EnumDmpMessageID.MSG_UMNGR_GROUP_INFO_END:
							// Requests are sent without waiting, one per group, so their replies
							// arrive later through GroupUsersQueryHandler.
							foreach (UserGroupElement aUGElement in mGroupsUsers.GetUGEArray())
							{
								mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_USER_LIST, aUGElement.GroupName);
							}
							// The counter equals the number of groups; for example, three groups
							// means three end-of-users replies are awaited.
							mReqCountForGroupUser = mGroupsUsers.GetUGEArray().Count;
							// With no groups no 244 follows, so the empty list is shown now.
							if (mReqCountForGroupUser < 1)
							{
								ParseGroupUserListAndDisplay(mGroupsUsers);
								SetupButtons(true);
								lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
							}
							break;
						default:
							// An unexpected key is logged by the catch below instead of being
							// passed to the caller.
							throw new Exception ("Received unexpected message");
					}
				}
				catch (Exception ee) {
					trc.WriteErrorLine("exception:" + ee.ToString() + "\nexceptoin stack:" + ee.StackTrace);
				}
			}
		}		

		public void GroupUsersQueryHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				try {
					switch (Convert.ToInt32(aRecvMsg.Key))
					{
						case (int)EnumDmpMessageID.MSG_UMNGR_USER_INFO:
							UserInfoElement aUIE = new UserInfoElement(aRecvMsg);
							// Each user reply adds one user entry to the store; the tabs are not
							// touched until the count runs out.
							mGroupsUsers.AddUserInfoElement(aUIE);
							break;

						case (int)EnumDmpMessageID.MSG_UMNGR_USER_INFO_END:
							// The tabs are rebuilt only when the last outstanding 244 arrives.
							// With three groups, the first two replies bring the count to 2 and
							// then 1, and the third brings it to 0 and triggers the display. A
							// count that is already 0 or less also displays on the first 244.
							mReqCountForGroupUser--;
							if (mReqCountForGroupUser  < 1) 
							{
								ParseGroupUserListAndDisplay(mGroupsUsers);
								SetupButtons(true);
							}
							// These two lines run on every end reply, not only on the last one.
							// The status and tab area can therefore show as finished while the
							// users of other groups are still arriving.
							lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY_END;
							tabGroups.Visible = true;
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

		public void GroupAddHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// The reply body is not read. The store is cleared and the whole group query
				// restarts, so the tabs are rebuilt from the device's current state. The old tabs
				// stay on screen until then, because resetGUI is not called.
				mGroupsUsers.ClearList();
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_LIST, "");
			}
		}

		public void GroupDeleteHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// Same reload as after an add; the buttons come back on when the restarted query
				// finishes.
				mGroupsUsers.ClearList();
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_LIST, "");
			}
		}

		public void UserUpdateHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// Serves both user add and user delete replies.
				mGroupsUsers.ClearList();
				mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_LIST, "");
			}
		}

		public void UserSetPwdHandler(object aSender, DeviceAppMsgObj aRecvMsg)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// A password change does not alter any group or user shown, so no reload follows.
				MessageBox.Show("Change password successfully");
			}
		}

		#endregion
	
		#region User Interface
		// This function will create a treeview contain users.
		private TreeView CreateTreeViewUser(string aGname, ArrayList aUsers)
		{
			TreeView aTreeViewUser = new TreeView();
			aTreeViewUser.SuspendLayout();
			// The tree is named after its group and holds one root node per user name, with no
			// nesting. The caller resumes its layout after adding it to a tab.
			aTreeViewUser.Name = aGname;
			aTreeViewUser.BorderStyle = BorderStyle.None;
			aTreeViewUser.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// Every element of aUsers must be a string; any other type throws an invalid cast
			// inside this loop.
			foreach (string aUName in aUsers)
			{
				aTreeViewUser.Nodes.Add (aUName);
			}
			return aTreeViewUser;
		}

		// In this function, user info of device will be shown.
		private void ParseGroupUserListAndDisplay(DeviceUserGroupElement aDUGE)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
				// With no tab selected the index falls back to 0. For example, if the second tab
				// was selected the index is 1, and after the rebuild the tab at index 1 is
				// selected again, even if a group before it was added or deleted.
				if (tabGroups.SelectedTab == null) mSelectedTabPageIndex = 0;
				else mSelectedTabPageIndex = tabGroups.Controls.IndexOf(tabGroups.SelectedTab);

				tabGroups.SuspendLayout();
				tabGroups.Controls.Clear();

				// add group tag
				foreach (UserGroupElement tmpUGE in aDUGE.GetUGEArray())
				{
					TabPage newTab = new TabPage(tmpUGE.GroupName);
					newTab.SuspendLayout();
					newTab.BorderStyle = BorderStyle.None;
					newTab.BackColor = Color.LightBlue;
					newTab.ForeColor = Color.Blue;
					newTab.UseVisualStyleBackColor = false;

					// Each tab gets exactly one control, this tree. The delete and menu handlers
					// depend on that when they cast SelectedTab.Controls[0] to TreeView.
					TreeView aTreeView = CreateTreeViewUser(tmpUGE.GroupName, tmpUGE.GetUsersArray());
					aTreeView.Dock = DockStyle.Fill;
					// All tabs share one context menu. Its handlers locate the tree through the
					// selected tab, not through the menu's source control.
					aTreeView.ContextMenuStrip = cmnuUser;
					newTab.Controls.Add(aTreeView);
					tabGroups.Controls.Add(newTab);
					aTreeView.ResumeLayout();
					newTab.ResumeLayout();
					// register event
					aTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(tvwUser_MouseDown);
				}
				tabGroups.Visible = true;
				tabGroups.ResumeLayout();
				// This restores the tab at the remembered index. The new tab set may differ in
				// count from the old one after an add or delete; an index past its end is left.
				if (mSelectedTabPageIndex < tabGroups.Controls.Count)
					tabGroups.SelectedTab = tabGroups.Controls[mSelectedTabPageIndex] as TabPage;
				// Only Refresh is enabled here; the callers then call SetupButtons(true), which
				// enables the group buttons as well.
				btnRefresh.Enabled   = true;
			}
		}

		// enable or disable functions button.
		private void SetupButtons(bool aEnable)
		{
			// The context menu items are not covered, so the user menu stays usable while these
			// buttons are disabled.
			btnRefresh.Enabled   = aEnable;
			btnCreateNewGroup.Enabled = aEnable;
			btnDelGroup.Enabled = aEnable;
		}

		// Initilize groups tabs, username, etc... when form active.
		private void resetGUI()
		{
			// set all function button in not-enable status.
			SetupButtons(false);
			tabGroups.Controls.Clear();
			lblStatus.Text = Properties.Resources.GUI_FUNC_LABEL_DATA_QUERY;
			tabGroups.Visible = false;
		}

		// send message to device to ask users in groups.
		private void sendQueryGroupMsg()
		{
			// Order matters: the view is reset and the store emptied before the request goes out,
			// so the replies build on an empty list.
			resetGUI();
			mGroupsUsers.ClearList();
			// send msg to get users info
			mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_LIST, "");
		}
		#endregion

		#region user control event
		private void frmUserMgmt_Resize(object sender, EventArgs e)
		{
		}

		private void btnCreateNewGroup_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
                // Checks run in this order: an empty name, a duplicate name, then forbidden
                // characters, which include the space. For example, "lab 1" is rejected and
                // "lab_1" passes.
                if (txtNewGroupName.Text == null || txtNewGroupName.Text.Trim().Length < 1)
                {
                    MessageBox.Show("No Input!");
                    return;
                }
                string aGroupName = txtNewGroupName.Text.Trim();
                // The duplicate check only looks at the local store, which reflects the last
                // finished query.
                if(mGroupsUsers.IsGroupNameExist(aGroupName)) {
                    MessageBox.Show("The group name is exist. Please use another name.");
                    return;
                }
                if (aGroupName.IndexOfAny(new char[] {'\\','/',';',',','!','~','@','$','%','^','&','*','(',')','=','[',']','{','}','\"','\'','<','>',':',' ','#'}) != -1)
                {
                    MessageBox.Show("Invalid group name.");
                    return;
                }
                txtNewGroupName.Text = "";
                // The buttons stay disabled until GroupAddHandler's reload finishes, or until a
                // reply under key "100" arrives.
                SetupButtons(false);
                mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_ADD, aGroupName);
			}
		}

		private void btnDelGroup_Click(object sender, EventArgs e)
		{
			using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
			{
			    if (tabGroups.SelectedTab == null) return;
			    string aGroupName = tabGroups.SelectedTab.Text.Trim();
			    TreeView tvwUserChiledren = (TreeView)tabGroups.SelectedTab.Controls[0];
                  // A group that still has users is refused locally, and the device is not asked.
                  if (tvwUserChiledren.Nodes.Count > 0)
                  {
                      System.Windows.Forms.MessageBox.Show(Properties.Resources.GUI_FUNC_ERROR_REMOVE_GROUP_WITH_USER);
                      return;
                  }
                  SetupButtons(false);
                  // With no selection, the rebuild after the delete selects the first tab, because
                  // ParseGroupUserListAndDisplay maps no selection to index 0.
                  tabGroups.SelectedTab = null;
                  mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_GROUP_DELETE, aGroupName);
			}
		}

		private void mnuiAddUser_Click(object sender, EventArgs e)
		{
            using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
            {
                string aGroupName = tabGroups.SelectedTab.Text.Trim();
                SELMERIA.Systems.DMP.GUI.Util.subfrmInputUser aFrm = new SELMERIA.Systems.DMP.GUI.Util.subfrmInputUser(true);

                aFrm.SetGroupName(aGroupName);
                aFrm.SetUserName(string.Empty);

                // The dialog is modal. An empty or blank name afterwards means nothing is sent.
                aFrm.ShowDialog(this);

                string aUserName = aFrm.GetUserName().Trim();
                if (aUserName == string.Empty)
                {
                    aFrm.Dispose();
                    return;
                }

                SetupButtons(false);
                // Both names are quoted and separated by one space; for example, user u1 in group
                // g1 is sent as "u1" "g1".
                mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_USER_ADD, "\"" + aUserName + "\" \"" + aGroupName + "\"");
                aFrm.Dispose();
            }
		}

		private void tvwUser_MouseDown(object sender, MouseEventArgs e)
		{
			// Ensure that the user has clicked the right mouse button.
			if(e.Button == MouseButtons.Right){
				// Only a right click is handled. e.X and e.Y are relative to the tree that raised
				// the event, and the node is looked up in the selected tab's tree.
				TreeView tvwUserChiledren = (TreeView)tabGroups.SelectedTab.Controls[0];			
				// Select the node at the mouse position.
				TreeNode theNode = tvwUserChiledren.GetNodeAt(e.X, e.Y);
                // Clicking empty space keeps the previous selection, so the menu acts on whichever
                // node was already selected.
                if (theNode != null)
				    {    
					    tvwUserChiledren.SelectedNode = theNode;
				    }
			}
		}

		private void mnuiDelUser_Click(object sender, EventArgs e)
		{
            using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
            {
                string aGroupName = tabGroups.SelectedTab.Text.Trim();
                TreeView tvwUserChiledren = (TreeView)tabGroups.SelectedTab.Controls[0];
                // Without a selected user there is nothing to delete, and no request is sent.
                if (tvwUserChiledren.SelectedNode == null) return;

                string aUserName = tvwUserChiledren.SelectedNode.Text.Trim();
                // Answering No cancels before the buttons are disabled or anything is sent.
                if (DialogResult.No == MessageBox.Show(this,
                                            "Delete user \"" + aUserName + "\" from group \"" + aGroupName + "\"?",
                                            "Delete User", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    return;

                SetupButtons(false);
                // Uses the same quoted two-name payload as an add.
                mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_UMNGR_USER_DELETE, "\"" + aUserName + "\" \"" + aGroupName + "\"");
            }
		}

		private void mnuiSetPwd_Click(object sender, EventArgs e)
		{
            using (SELMERIA.Systems.Util.MxTrace trc = new SELMERIA.Systems.Util.MxTrace())
            {
                if (tabGroups.SelectedTab == null) return;
                string aGroupName = tabGroups.SelectedTab.Text.Trim();
                TreeView tvwUserChiledren = (TreeView)tabGroups.SelectedTab.Controls[0];
                if (tvwUserChiledren.SelectedNode == null) return;

                string aUserName = tvwUserChiledren.SelectedNode.Text.Trim();
                // A user name that is empty after trimming stops the change before the password
                // dialog opens.
                if ((aUserName == null) || (aUserName.Length < 1)) return;

                SELMERIA.Systems.DMP.GUI.Util.subfrmChangePwd aFrm = new SELMERIA.Systems.DMP.GUI.Util.subfrmChangePwd();
                aFrm.ShowDialog(this);
                string aOldPwd = aFrm.GetOldPwd();
                string aNewPwd = aFrm.GetNewPwd();
                aFrm.Dispose();

                // Only a null from the dialog stops the request; empty strings are still sent.
                if ((aOldPwd == null) || (aNewPwd == null))
                {
                    return;
                }
                 
                // The user name, old password and new password are each quoted, so an empty one
                // keeps its place.
                mDeviceAgent.SendMsgToDeviceNoWait((int)EnumDmpMessageID.MSG_CHANGE_PASSWORD, "\"" + aUserName + "\" \"" + aOldPwd + "\" \"" + aNewPwd + "\"");
            }
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			Reload();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Hiding keeps the store and registrations, and the next Reload refreshes the content.
			this.Hide();
		}

		private void tabGroups_SelectedIndexChanged(object sender, EventArgs e)
		{

		}
		#endregion
	}
}
