/*
 * Carries one line of command output from a device, built from a token array, a received message
 * or message text, and turned back into "id line" text by ToMsgString.
 */
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class CmdResultElement
	{
		public string DeviceID;
		public string OutputLine;
		
		private void init(ArrayList strAry)
		{
			DeviceID    = (string)strAry[0];
			OutputLine  = (string)strAry[1];
		}
		
		public CmdResultElement(ArrayList strAry)
		{
			init(strAry);
		}

		public CmdResultElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		
		public CmdResultElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}
		
		public string ToMsgString()
		{
			return (DeviceID + " " + 
					OutputLine);
		}
	}
}
