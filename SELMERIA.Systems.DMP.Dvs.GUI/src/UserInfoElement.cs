/*
 * Holds one user reported by a device together with the group it belongs to, and
 * DeviceUserGroupElement.AddUserInfoElement uses GroupName to find that group. Elements sort by
 * user name, and any other object type passed to CompareTo throws ArgumentException.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class UserInfoElement: System.IComparable
	{
		public string DeviceID;
		public string GroupName;
		public string UserName;

		
		public int CompareTo( object obj )
		{
			if(obj is UserInfoElement)
			{
				UserInfoElement eObj = (UserInfoElement)obj;
				return UserName.CompareTo(eObj.UserName);
			}
			else
			{
				throw new ArgumentException("object is not a FakeUserInfoElement");
			}
		}

		private void init( ArrayList strAry )
		{
			DeviceID  = (string)strAry[0];
			GroupName = (string)strAry[1];
			UserName  = (string)strAry[2];
		}
		
		public UserInfoElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public UserInfoElement()
		{
		}
		
		public UserInfoElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
	}
}
