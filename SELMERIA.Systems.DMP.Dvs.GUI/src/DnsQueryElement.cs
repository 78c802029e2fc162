/*
 * Holds the DNS server list of one network adapter on a device. The whole list arrives as a single
 * token, which GetDnsArrayList splits again into separate entries.
 */
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class DnsQueryElement
	{
		public string DeviceID;
		public string AdapterName;
		public string DnsList;
		

		private void init( ArrayList strAry )
		{
			DeviceID    = (string)strAry[0];
			AdapterName = (string)strAry[1];
			DnsList     = (string)strAry[2];
		}
		
		public DnsQueryElement(ArrayList strAry)
		{
			init(strAry);
		}

		
		/// <summary>
		/// Empty strings rather than nulls, so on this path no field is ever null.
		/// </summary>
		public DnsQueryElement()
		{
			DeviceID    = string.Empty;
			AdapterName = string.Empty;
			DnsList     = string.Empty;
		}
		
		public DnsQueryElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		public DnsQueryElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}
		
		public ArrayList GetDnsArrayList()
		{
			return DvsMsgUtil.GetParamsArray(DnsList);
		}
	}
}
