/*
 * Describes one serial port of a device and its line settings, all held as reply text in eleven
 * fields. Ports are ordered so that names sort by length before text.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;
namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class SerialQueryElement : System.IComparable
	{
		public string DeviceID;
		public string SeriPortID;
		public string Name;
		public string OpMode;
		public string BaudRate;
		public string DataBits;
		public string Parity;
		public string StopBits;
		public string FlowCtrl;
		public string DtrEnable;
		public string RtsEnable;
		
		public int CompareTo( object obj )
		{
			if(obj is SerialQueryElement)
			{
				SerialQueryElement eObj = (SerialQueryElement)obj;
				// Shorter names come first, so "COM2" (4 characters) sorts before "COM10" (5).
				// Names of equal length fall back to string comparison, which puts "COM10" before
				// "COM11".
				if(Name.Length < eObj.Name.Length)
					return -1;
				else if(Name.Length > eObj.Name.Length)
					return 1;
				else
					return Name.CompareTo(eObj.Name);
			}
			else
			{
				throw new ArgumentException("object is not a FakeSerialQueryElement");
			}
		}
		
		/// <summary>
		/// Needs at least eleven tokens, in the order the fields are declared.
		/// </summary>
		private void init( ArrayList strAry )
		{
			DeviceID  = (string)strAry[0];
			SeriPortID = (string)strAry[1];
			Name      = (string)strAry[2];
			OpMode    = (string)strAry[3];
			BaudRate  = (string)strAry[4];
			DataBits  = (string)strAry[5];
			Parity    = (string)strAry[6];
			StopBits  = (string)strAry[7];
			FlowCtrl  = (string)strAry[8];
			DtrEnable = (string)strAry[9];
			RtsEnable = (string)strAry[10];
		}
		
		public SerialQueryElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public SerialQueryElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}
		
		public SerialQueryElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}
		
		public string ToMsgString()
		{
			// Quotes the port id and the name and writes the numeric settings after them. OpMode
			// is not part of this text.
			return (DeviceID + " " + 
					"\"" + SeriPortID + "\"" + " " + 
					"\"" + Name + "\"" + " " + 
					BaudRate  + " " + 
					DataBits + " " + 
					Parity   + " " + 
					StopBits + " " + 
					FlowCtrl + " " + 
					DtrEnable + " " + 
					RtsEnable);
		}
		
	}
}
