/*
 * Holds a device's time zone as bias text and a zone name, and converts between these and a
 * display string of the form "(bias) name".
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class TimeZoneElement
	{
		public string DeviceID;
		public string BiasString;
		public string ZoneName;
		
		private void init(ArrayList strAry)
		{
			DeviceID    = (string)strAry[0];
			BiasString  = (string)strAry[1];
			ZoneName    = (string)strAry[2];
		}
		
		public TimeZoneElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public TimeZoneElement()
		{

		}
		
		public TimeZoneElement(string aDispStr)
		{
			char[] deli={'(',')'};
			// For "(X) Y" the split gives X and " Y" once the empty piece before the first
			// parenthesis is dropped. A zone name that contains parentheses is cut at its first
			// one.
			string[] strSlices = aDispStr.Split(deli,StringSplitOptions.RemoveEmptyEntries);
			DeviceID   = "";
			BiasString = strSlices[0].Trim();
			ZoneName   = strSlices[1].Trim();
		}
		
		public TimeZoneElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		
		public string ToDisplayString()
		{
			return ("(" + BiasString + ") " + ZoneName);
		}
	}
}
