/*
 * Describes one service on a device (prefix, DLL name, state and extra info), parsed from a
 * five-field reply and sortable by prefix.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class ServiceQueryElement: System.IComparable
	{
		public string DeviceID;
		public string Prefix;
		public string DLLName;
		public string State;
		public string ExtraInfo;
		private const int mPropertyCount = 5;
		
		public int CompareTo( object obj )
		{
			if(obj is ServiceQueryElement)
			{
				ServiceQueryElement eObj = (ServiceQueryElement)obj;
				return Prefix.CompareTo(eObj.Prefix);
			}
			else
			{
				throw new ArgumentException("object is not a FakeServiceQueryElement");
			}
		}
		
		/// <summary>
		/// Reads positions 0 to 4 in order, matching mPropertyCount. Fewer entries make the
		/// ArrayList indexer throw ArgumentOutOfRangeException.
		/// </summary>
		private void init( ArrayList strAry )
		{
			int i = 0;
			DeviceID  = (string)strAry[i++];
			Prefix    = (string)strAry[i++];
			DLLName   = (string)strAry[i++];
			State     = (string)strAry[i++];
			ExtraInfo = (string)strAry[i++];
		}
		
		public ServiceQueryElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public ServiceQueryElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArrayFixSize(aRecvMsg.DeviceID + " " + aRecvMsg.Content,mPropertyCount));
		}
		
		
		public ServiceQueryElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArrayFixSize(aMsg,mPropertyCount));
		}

		/// <summary>
		/// Produces only the prefix, the DLL name and the state, separated by single spaces.
		/// </summary>
		public string ToMsgString()
		{
			return (Prefix    + " " + 
					DLLName   + " " + 
					State);
		}

	}
}
