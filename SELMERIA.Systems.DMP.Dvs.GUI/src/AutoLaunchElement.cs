/*
 * Holds one auto-launch entry for a device (device id, execution order, application path and
 * parameters), parsed from a token array or message text and written back as one space-separated
 * line. Entries sort by the numeric value of their order field.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class AutoLaunchElement: System.IComparable
	{
		public string DeviceID;
		public string ExecOrder;
		public string AppPath;
		public string Param;

		/// <summary>
		/// Both orders are parsed as integers, so "9" sorts before "10". With this at 2 and obj at
		/// 5 the result is -1, which gives ascending order. A non-numeric order throws
		/// FormatException.
		/// </summary>
		public int CompareTo( object obj )
		{
			if(obj is AutoLaunchElement)
			{
				AutoLaunchElement eObj = (AutoLaunchElement)obj;
				int lfOrder = Convert.ToInt32(eObj.ExecOrder);
				int rtOrder = Convert.ToInt32(this.ExecOrder);
				if(rtOrder<lfOrder)
					return -1;
				else if(rtOrder==lfOrder)
					return 0;
				else
					return 1;
			}
			else
			{
				throw new ArgumentException("object is not a FakeAutoLaunchElement");
			}
		}
		
		private void init( ArrayList strAry )
		{
			DeviceID  = (string)strAry[0];
			ExecOrder = (string)strAry[1];
			AppPath   = (string)strAry[2];
			// The parameter token is the rest of the reply, quoted ("" when there are none).
			Param     = ((string)strAry[3]).Trim('"');
		}
		
		public AutoLaunchElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public AutoLaunchElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content,4));
		}
		
		public AutoLaunchElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}
		
		public string ToMsgString()
		{
			return (DeviceID + " " + 
					ExecOrder + " " + 
					AppPath + " " + 
					Param);
		}
	}
}
