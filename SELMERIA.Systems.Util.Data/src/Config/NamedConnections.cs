using System.Text;  // use StringBuilder
using System.Xml;  // use XmlDocument
using System.Xml.Schema;  // use XmlSchema
using System.Xml.Serialization;
using System.Xml.XPath;  // use XPathNavigator
using System.Xml.Xsl;  // use XslTransform

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// Root wrapper for a list of DbConnection elements, each written as a DbConnection element.
	/// </summary>
	public class NamedConnections
	{
		private DbConnection[] element_dbconnection;
		[XmlElement("DbConnection")]
		public DbConnection[] DbConnections {
			get { return element_dbconnection; }
			set { element_dbconnection = value; }
		}
	}
}
