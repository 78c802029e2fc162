using System;
using System.Windows.Forms;

namespace SELMERIA.Systems.DMP.GUI
{
	/// <summary>
	/// One application group shown in the device tree, with the context menu that the
	/// application's plug-in fills.
	/// </summary>
	public class GuiAppRecord
	{
		public String AppID;
		public ContextMenuStrip AppContextMenuStrip;

		public GuiAppRecord(String aAppID, DateTime aCreateTime)
		{
			AppID = aAppID;
			AppContextMenuStrip = new ContextMenuStrip();
		}
	}
}
