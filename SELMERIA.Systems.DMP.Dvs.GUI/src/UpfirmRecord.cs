/*
 * Tracks one job keyed by an integer id, together with a target model, source file and folder
 * names, a list of device nodes that starts empty, and a running flag. Records sort by ascending
 * id, so id 3 comes before id 7.
 */
using System;
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class UpfirmRecord: IComparable
	{
		public int UpfirmID;					//record id
		
		public string TargetModel;
		public string TargetPath;
		public string SourceFileName;
		public string SourceDirName;
		
		public ArrayList DeviceNodeList;

		public bool OnExecuting = false;
		
		public int CompareTo( object obj )
		{
			if(obj is UpfirmRecord)
			{
				UpfirmRecord eObj = (UpfirmRecord)obj;
				return UpfirmID-eObj.UpfirmID;
			}
			else
			{
				throw new ArgumentException("object is not a UpfirmRecord");
			}
		}
		
		
		public UpfirmRecord(int aUID,string aModel,string aFname, string aDname , DeviceAppManager aDM)
		{
			UpfirmID = aUID;
			TargetModel = aModel;
			SourceFileName = aFname;
			SourceDirName =  aDname;
			DeviceNodeList = new ArrayList();
			OnExecuting = false;
		}
	}
}
