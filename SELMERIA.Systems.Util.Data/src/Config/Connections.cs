using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// List of physical connection definitions in the configuration file.
	/// </summary>
	public class Connections
	{
		private ConnectionInfo[] element_connectioninfo;

		/// <summary>The connection definitions.</summary>
		[XmlElement("ConnectionInfo")]
		public ConnectionInfo[] ConnectionInfos
		{
			// Null when the file has no ConnectionInfo elements, and LoadList enumerates it
			// without a check.
			get{return element_connectioninfo;}
			set{element_connectioninfo = value;}
		}
	}
}
