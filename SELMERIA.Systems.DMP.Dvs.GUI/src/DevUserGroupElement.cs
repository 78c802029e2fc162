/*
 * Keeps a device's user groups in a list sorted by group name, and each group keeps its users
 * sorted by name with a password list kept in step. Groups must be added first with AddUGENode.
 * AddUserInfoElement then files a user under the group whose name matches, so a user whose group
 * is unknown is dropped.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class DeviceUserGroupElement
	{
		public string DeviceID;
		
		/// <summary>
		/// Sorted by GroupName, and no two groups share a name.
		/// </summary>
		private ArrayList mUGEList;
		
		public DeviceUserGroupElement()
		{
			mUGEList = new ArrayList();
		}
		
		public void AddUGENode(UserGroupElement aUGE)
		{
			if(mUGEList.Count==0)
			{
				mUGEList.Add(aUGE);
			}
			else
			{
				if(IsGroupNameExist(aUGE.GroupName))
					//don't allow insertion of the same group name's node
					return;
				int i = 0;
				//sort by group name
				for(int j = 0 ; j < mUGEList.Count ; j++)
				{
					UserGroupElement eNode = (UserGroupElement)mUGEList[j];
					// Leaves i one past the last node whose name sorts before the new one. For a
					// list A, C and a new B, i becomes 1 and the result is A, B, C.
					if(aUGE.GroupName.CompareTo(eNode.GroupName)>0)
					{
						i=j+1;
					}
				}
				mUGEList.Insert(i,aUGE);
			}
		}
		
		/// <summary>
		/// Returns the live list, so callers who add to it bypass the sort and the duplicate check.
		/// </summary>
		public ArrayList GetUGEArray()
		{
			return mUGEList;
		}
		
		public void ClearList()
		{
			if(mUGEList!=null)
				mUGEList.Clear();
			// Clearing first also empties any list a caller got earlier from GetUGEArray, and that
			// reference no longer sees later additions.
			mUGEList = new ArrayList();
		}
		public void AddUserInfoElement(UserInfoElement aUIE)
		{
			foreach( UserGroupElement eUG in mUGEList)
			{
				if(eUG.GroupName.Equals(aUIE.GroupName))
				{
					eUG.AddUserName(aUIE.UserName,aUIE.UserName);
					break;
				}
            }
		}
		public bool IsGroupNameExist(string aGname)
		{
			foreach( UserGroupElement eUG in mUGEList)
			{
				if(eUG.GroupName.Equals(aGname))
				{
					return true;
				}
			}
			return false;
		}
	}
	
	public class UserGroupElement
	{
		public string GroupName;
		
		/// <summary>
		/// mUsers and mPwds are parallel lists: index i of one belongs to index i of the other, so
		/// each insert and each removal touches both at the same position.
		/// </summary>
		private ArrayList mUsers;
		private ArrayList mPwds;

		public UserGroupElement()
		{
			mUsers = new ArrayList();
			mPwds = new ArrayList();
		}
		public void AddUserName(string aUname,string aPwd)
		{
			if(!ContainUser(aUname))
			{
				if(mUsers.Count==0)
				{
					mUsers.Add(aUname);
					mPwds.Add(aPwd);
				}
				else
				{
					//sort by username
					int i = 0;
					for(int j = 0 ; j < mUsers.Count ; j++)
					{
						string eName = (string)mUsers[j];
						if(aUname.CompareTo(eName)>0)
						{
							i=j+1;
						}
					}
					mUsers.Insert(i,aUname);
					mPwds.Insert(i,aPwd);
				}
			}
		}


	
		public bool ChangePwd(string aUname, string aOldPwd, string aNewPwd)
		{
			for(int i =0; i < mUsers.Count ; i++)
			{
				string eUser = (string)mUsers[i];
				if(eUser.Equals(aUname))
				{
					if(mPwds[i].Equals(aOldPwd))
					{
						mPwds[i]=aNewPwd;
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			return true;
		}
		
		public ArrayList GetUsersArray()
		{
			return mUsers;
		}
		
		public bool ContainUser(string aUname)
		{
			foreach(string eUser in mUsers)
			{
				if(eUser.Equals(aUname))
					return true;
			}
			return false;
		}
		
		public bool EmptyUserList()
		{
			if(mUsers.Count > 0 )
				return false;
			else
				return true;
		}
		
		public void DeleteUser(string aUname)
		{
			for(int i =0; i < mUsers.Count ; i++)
			{
				string eUser = (string)mUsers[i];
				if(eUser.Equals(aUname))
				{
					mUsers.RemoveAt(i);
					mPwds.RemoveAt(i);
					return;
				}
			}
		}
		
		public bool IsValidPassword(string aUname, string aPwd)
		{
			for(int i =0; i < mUsers.Count ; i++)
			{
				string eUser = (string)mUsers[i];
				if(eUser.Equals(aUname))
				{
					string ePwd = (string)mPwds[i];
					if(ePwd.Equals(aPwd))
						return true;
					else
						return false;
				}
			}
			return false;
		}
	}
}
