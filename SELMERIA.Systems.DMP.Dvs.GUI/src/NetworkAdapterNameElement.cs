/*
 * Pairs an adapter id with its display name for one device, parsed from a reply or message text.
 * Adapters sort by name, so sorted lists come out in name order.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class NetworkAdapterNameElement: System.IComparable
	{
		public string DeviceID;
		public string AdapterID;
		public string AdapterName;
		
		/// <summary>
		/// Compares AdapterName only, so two adapters with different ids but the same name compare
		/// as equal. Any other object type throws ArgumentException.
		/// </summary>
		public int CompareTo( object obj )
		{
			if(obj is NetworkAdapterNameElement)
			{
				NetworkAdapterNameElement eObj = (NetworkAdapterNameElement)obj;
				return AdapterName.CompareTo(eObj.AdapterName);
			}
			else
			{
				throw new ArgumentException("object is not a FakeNetworkAdapterNameElement");
			}
		}
		
		private void init( ArrayList strAry )
		{
			DeviceID    = (string)strAry[0];
			AdapterID   = (string)strAry[1];
			AdapterName = (string)strAry[2];
		}
		
		public NetworkAdapterNameElement(ArrayList strAry)
		{
			init(strAry);
		}

		
		public NetworkAdapterNameElement()
		{
			DeviceID = string.Empty;
			AdapterID = string.Empty;
			AdapterName = string.Empty;
		}
		
		public NetworkAdapterNameElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		public NetworkAdapterNameElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}

	}
}
