/*
 * Holds the two sections of the XML connection configuration root, named connections and
 * connection definitions, as serializable properties.
 */
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// Root of the connection configuration file.
	/// </summary>
	[XmlRoot("DbConnectionList")]
	public class DbConnectionList
	{
		/// <summary>
		/// Entries here refer to definitions in element_connections by name, and entries with no
		/// matching definition are skipped when the list is loaded.
		/// </summary>
		private NamedConnections element_namedconnections;
		private Connections element_connections;

		[XmlElement("NamedConnections")]
		public NamedConnections NamedConnections
		{
			get{return element_namedconnections;}
			set{element_namedconnections = value;}
		}

		[XmlElement("Connections")]
		public Connections Connections
		{
			get{return element_connections;}
			set{element_connections = value;}
		}
	}
}
