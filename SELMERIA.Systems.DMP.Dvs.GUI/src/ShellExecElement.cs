/*
 * Holds the device id and one result line of a shell command, taken from the first two entries of
 * a token array.
 */
using System.Collections;
using SELMERIA.Systems.DMP.Comm;

namespace SELMERIA.Systems.DMP.Dvs.GUI
{
	public class ShellExecElement
	{
		public string DeviceID;
		public string ResultLine;
		
		public ShellExecElement(ArrayList strAry)
		{
			DeviceID = (string)strAry[0];
			ResultLine   = (string)strAry[1];
		}
		
		public ShellExecElement()
		{

		}		
	}
}
