/*
 * Holds one group name reported by a device, built from a token array or a received message, and
 * sortable by group name.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class GroupInfoElement: System.IComparable
	{
		public string DeviceID;
		public string GroupName;
		
		/// <summary>
		/// Uses culture-sensitive string comparison. An element made with the parameterless
		/// constructor has a null GroupName and throws NullReferenceException here.
		/// </summary>
		public int CompareTo( object obj )
		{
			if(obj is GroupInfoElement)
			{
				GroupInfoElement eObj = (GroupInfoElement)obj;
				return GroupName.CompareTo(eObj.GroupName);
			}
			else
			{
				throw new ArgumentException("object is not a FakeGroupInfoElement");
			}
		}
		
		private void init( ArrayList strAry )
		{
			DeviceID  = (string)strAry[0];
			GroupName = (string)strAry[1];
		}
		
		public GroupInfoElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public GroupInfoElement()
		{
		}
		
		public GroupInfoElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
	}
}
