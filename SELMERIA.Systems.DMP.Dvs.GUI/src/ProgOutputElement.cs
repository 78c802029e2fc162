/*
 * Holds one line of program output from a device. A received message gives the line whole, and
 * message text is split into the id and the rest.
 */
using System.Collections;
using SELMERIA.Systems.DMP.Comm;
using SELMERIA.Systems.Util;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class ProgOutputElement
	{
		public string DeviceID;
		public string OutputLine;
		
		private void init(ArrayList strAry)
		{
			DeviceID    = (string)strAry[0];
			OutputLine  = (string)strAry[1];
		}
		
		public ProgOutputElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public ProgOutputElement(DeviceAppMsgObj aRecvMsg)
		{
			// The content is copied verbatim rather than tokenized, so any quotes and spaces in
			// the output are kept.
			using (new MxTrace())
			{
				DeviceID = aRecvMsg.DeviceID;
				OutputLine = aRecvMsg.Content;
			}
		}
		
		public ProgOutputElement(string aMsg)
		{
			// The device id, then the whole rest of the line as the output.
			init(DvsMsgUtil.GetParamsArray(aMsg, 2));
		}
		
		public string ToMsgString()
		{
			return (DeviceID + " " + 
					OutputLine);
		}
	}
}
