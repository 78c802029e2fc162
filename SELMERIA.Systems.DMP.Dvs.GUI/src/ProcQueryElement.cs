/*
 * Describes one process on a device (index, id, thread count, name, status and extra info), parsed
 * from a reply with a fixed seven-field shape and sortable by process name.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class ProcQueryElement : System.IComparable
	{
		public string DeviceID;
		public string ProcIdx;
		public string ProcID;
		public string CountThread;
		public string ProcName;
		public string Status;
		public string ExtraInfo;
		/// <summary>
		/// The field count passed to GetParamsArrayFixSize. It matches the seven reads in init, so
		/// a change to one means a change to the other.
		/// </summary>
		private const int mPropertyCount = 7;

		public int CompareTo( object obj )
		{
			if(obj is ProcQueryElement)
			{
				ProcQueryElement eObj = (ProcQueryElement)obj;
				return ProcName.CompareTo(eObj.ProcName);
			}
			else
			{
				throw new ArgumentException("object is not a FakeProcQueryElement");
			}
		}

		public ProcQueryElement()
		{
		}
		
		private void init( ArrayList strAry )
		{
			// Reads positions 0 to 6 in order. An array with fewer entries makes the ArrayList
			// indexer throw ArgumentOutOfRangeException.
			int i = 0;
			DeviceID    = (string)strAry[i++];
			ProcIdx     = (string)strAry[i++];
			ProcID      = (string)strAry[i++];
			CountThread = (string)strAry[i++];
			ProcName    = (string)strAry[i++];
			Status      = (string)strAry[i++];
			ExtraInfo   = (string)strAry[i++];
		}
		
		public ProcQueryElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public ProcQueryElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArrayFixSize(aRecvMsg.DeviceID + " " + aRecvMsg.Content,mPropertyCount));
		}
		
		public ProcQueryElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArrayFixSize(aMsg,mPropertyCount));
		}
		/// <summary>
		/// Writes only the first five fields, with the process name quoted.
		/// </summary>
		public string ToMsgString()
		{
			return (DeviceID    + " " +  
					ProcIdx     + " " + 
					ProcID      + " " + 
					CountThread + " " + 
					"\"" + ProcName  + "\"");
		}

	}
}
