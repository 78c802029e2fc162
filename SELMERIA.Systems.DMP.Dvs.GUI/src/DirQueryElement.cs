/*
 * Describes one entry of a device directory listing (type code, size, name and modified time),
 * parsed from a reply and sortable by name. ToMsgString writes the fields back with the name and
 * time quoted. The copy constructor duplicates an entry field by field.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class DirQueryElement: System.IComparable
	{
		public string DeviceID;
		public string FileType;
		public string FileSize;
		public string ElementName;
		public string ModifiedDate;
		
		
		public int CompareTo( object obj )
		{
			if(obj is DirQueryElement)
			{
				DirQueryElement eObj = (DirQueryElement)obj;
				return ElementName.CompareTo(eObj.ElementName);
			}
			else
			{
				throw new ArgumentException("object is not a FakeDirQueryElement");
			}
		}

		private void init( ArrayList strAry )
		{
			DeviceID     = (string)strAry[0];
			FileType     = (string)strAry[1];
			FileSize     = (string)strAry[2];
			ElementName  = (string)strAry[3];
			ModifiedDate = (string)strAry[4];
		}
		
		public DirQueryElement()
		{
		}

		public DirQueryElement(ArrayList strAry)
		{
			init(strAry);
		}
		
		public DirQueryElement(DeviceAppMsgObj aRecvMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aRecvMsg.DeviceID + " " + aRecvMsg.Content));
		}

		public DirQueryElement(string aMsg)
		{
			init(DvsMsgUtil.GetParamsArray(aMsg));
		}

		public DirQueryElement(DirQueryElement aDQE)
		{
			DeviceID = aDQE.DeviceID;
			FileType = aDQE.FileType;
			FileSize = aDQE.FileSize;
			ElementName = aDQE.ElementName;
			ModifiedDate = aDQE.ModifiedDate;
		}

		public string ToMsgString()
		{
			return (DeviceID + " " +  
					 FileType + " " + 
					 FileSize + " " + 
					 "\"" + ElementName + "\"" + " " + 
					 "\"" + ModifiedDate + "\"");
		}

		public bool IsFolder()
		{
			// An odd type code marks a folder: "3" gives 3 % 2 == 1 and true, and "2" gives false.
			// A negative odd code gives -1, so it also returns false. Text outside the short range
			// throws OverflowException.
			short fileType = Convert.ToInt16(this.FileType);
			if ((fileType % 2)==1)
				return true;
			else
				return false;
		}


	}
}
