/*
 * Holds the settings of one network adapter on a device (id, name, address, mask, gateway and DHCP
 * flag), all kept as the text tokens of the reply.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class NetworkAdapterInfoElement
	{
		public string DeviceID;
		public string AdapterID;
		public string AdapterName;
		public string Addr;
		public string Mask;
		public string Gateway;
		public string EnableDHCP;
		
		private void init( ArrayList strAry )
		{
			DeviceID    = (string)strAry[0];
			AdapterID   = (string)strAry[1];
			AdapterName = (string)strAry[2];
			Addr        = (string)strAry[3];
			Mask        = (string)strAry[4];
			Gateway     = (string)strAry[5];
			EnableDHCP  = (string)strAry[6];
		}
		
		public NetworkAdapterInfoElement(ArrayList strAry)
		{
			init(strAry);
		}

		
		/// <summary>
		/// Empty strings keep every field non-null, so IsDhcpEnabled returns false here instead of
		/// throwing.
		/// </summary>
		public NetworkAdapterInfoElement()
		{
			DeviceID    = string.Empty;
			AdapterID   = string.Empty;
			AdapterName = string.Empty;
			Addr        = string.Empty;
			Mask        = string.Empty;
			Gateway     = string.Empty;
			EnableDHCP  = string.Empty;
		}
		
		public NetworkAdapterInfoElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		
		public NetworkAdapterInfoElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}
		
		public bool IsDhcpEnabled()
		{
			// Only the exact text "1" counts: "true", "01" and " 1" all give false.
			return EnableDHCP.Equals("1");
		}
	}
}
