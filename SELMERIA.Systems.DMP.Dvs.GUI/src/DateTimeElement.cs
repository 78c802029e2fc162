/*
 * Holds a device's date and time as seven text fields parsed from a reply, and converts them to a
 * DateTime on demand.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class DateTimeElement
	{
		public string DeviceID;
		public string Year;
		public string Month;
		public string Day;
		public string Hour;
		public string Minute;
		public string Second;
		
		private void init(ArrayList strAry)
		{
			DeviceID    = (string)strAry[0];
			Year        = (string)strAry[1];
			Month       = (string)strAry[2];
			Day         = (string)strAry[3];
			Hour        = (string)strAry[4];		
			Minute      = (string)strAry[5];		
			Second      = (string)strAry[6];		
		}

		public DateTimeElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public DateTimeElement()
		{

		}
		
		public DateTimeElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		
		/// <summary>
		/// Each field is parsed with Convert.ToInt32, so non-numeric text throws FormatException.
		/// Values outside DateTime's ranges, such as month 13, throw ArgumentOutOfRangeException.
		/// The parameterless constructor leaves the fields null; they parse as 0 and also fail.
		/// </summary>
		public DateTime ToDateTime()
		{
			return new DateTime(Convert.ToInt32(Year),
								Convert.ToInt32(Month),
								Convert.ToInt32(Day),
								Convert.ToInt32(Hour),
								Convert.ToInt32(Minute),
								Convert.ToInt32(Second));
		}
	}
}
