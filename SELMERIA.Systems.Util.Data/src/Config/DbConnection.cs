using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// Links a Name to a ConnectionName in the XML configuration.
	/// </summary>
	public class DbConnection
	{
		private string attribute_name;
		[XmlAttribute("Name")]
		public string Name {
			get { return attribute_name; }
			set { attribute_name = value; }
		}
	
		private string attribute_connectionname;
		[XmlAttribute("ConnectionName")]
		public string ConnectionName {
			get { return attribute_connectionname; }
			set { attribute_connectionname = value; }
		}
	}
	
	/// <summary>
	/// Reads and writes DbConnectionList as XML with one XmlSerializer, replaced on every
	/// serialize.
	/// </summary>
	public class DbConnectionListSerializer
	{
		public DbConnectionListSerializer()
		{
			type = typeof(DbConnectionList);
			s = new XmlSerializer(type);
		}
	
		private XmlSerializer s;
	
		private Type type;
	
		/// <summary>
		/// Deserialize date with System.IO.StringReader
		/// </summary>
		/// <param name="xml">
		/// <see cref="String"/>
		/// </param>
		/// <returns>
		/// <see cref="DbConnectionList"/>
		/// </returns>
		public DbConnectionList Deserialize(string xml)
		{
			TextReader reader = new StringReader(xml);
			return Deserialize(reader);
		}
	
		/// <summary>
		/// Deserialize date with <see cref="System.Xml.XmlDocument"/>
		/// </summary>
		/// <param name="doc">
		/// <see cref="System.Xml.XmlDocument"/>
		/// </param>
		/// <returns>
		/// <see cref="DbConnectionList"/>
		/// </returns>
		public DbConnectionList Deserialize(XmlDocument doc)
		{
			TextReader reader = new StringReader(doc.OuterXml);
			return Deserialize(reader);
		}
	
		/// <summary>
		/// Deserialize from a text reader
		/// </summary>
		/// <param name="reader">
		/// <see cref="System.IO.TextReader"/>
		/// </param>
		/// <returns>
		/// <see cref="DbConnectionList"/>
		/// </returns>
		public DbConnectionList Deserialize(TextReader reader)
		{
			XmlTextReader xmlreader = new XmlTextReader(reader);
			// With no resolver, external entities and DTDs are not fetched while reading.
			xmlreader.XmlResolver = null;
			xmlreader.WhitespaceHandling = WhitespaceHandling.Significant;
			xmlreader.Normalization = true;
			DbConnectionList p = (DbConnectionList) s.Deserialize(xmlreader);
			// Closes the caller's reader too, including one passed in directly.
			reader.Close();
			return p;
		}
	
		/// <summary>
		/// Serialize to an xml document
		/// </summary>
		/// <param name="config">
		/// <see cref="DbConnectionList"/>
		/// </param>
		/// <returns>
		/// <see cref="System.Xml.XmlDocument"/>
		/// </returns>
		public XmlDocument Serialize(DbConnectionList config)
		{
			string _s = StringSerialize(config);
			XmlDocument _doc = new XmlDocument();
			// Whitespace is kept so the XML reloaded in Clean matches what was serialized.
			_doc.PreserveWhitespace = true;
			_doc.LoadXml(_s);
			return Clean(_doc);
		}
	
		/// <summary>
		/// Serialize to a string
		/// </summary>
		/// <param name="config">
		/// <see cref="DbConnectionList"/>
		/// </param>
		/// <returns>
		/// <see cref="String"/>
		/// </returns>
		private string StringSerialize(DbConnectionList config)
		{
			TextWriter _writer = WriterSerialize(config);
			string _s = _writer.ToString();
			_writer.Close();
			return _s;
		}
	
		/// <summary>
		/// Serialize to a text writer
		/// </summary>
		/// <param name="config">
		/// <see cref="DbConnectionList"/>
		/// </param>
		/// <returns>
		/// <see cref="System.IO.TextWriter"/>
		/// </returns>
		private TextWriter WriterSerialize(DbConnectionList config)
		{
			TextWriter _writer = new StringWriter();
			s = new XmlSerializer(type);
			s.Serialize(_writer, config);
			_writer.Flush();
			return _writer;
		}
	
		/// <summary>
		/// Remove xml declaration and namespace attributes
		/// </summary>
		/// <param name="doc">
		/// <see cref="System.Xml.XmlDocument"/>
		/// </param>
		/// <returns>
		/// <see cref="System.Xml.XmlDocument"/>
		/// </returns>
		private XmlDocument Clean(XmlDocument doc)
		{
			// remove xml declaration
			doc.RemoveChild(doc.FirstChild);
	
			// Falls back to the first remaining node when no element is found among the document's
			// children.
			XmlNode _node = doc.FirstChild;
	
			foreach (XmlNode _cnode in doc.ChildNodes)
			{
				if (_cnode.NodeType == XmlNodeType.Element)
				{
					_node = _cnode;
					break;
				}
			}
	
			// Drops the xsd and xsi namespace declarations the XmlSerializer adds to the root
			// element.
			if (_node.Attributes != null)
			{
				XmlAttribute _attr = null;
	
				_attr = _node.Attributes["xmlns:xsd"];
	
				if (_attr != null)
					_node.Attributes.Remove(_attr);
	
				_attr = _node.Attributes["xmlns:xsi"];
	
				if (_attr != null)
					_node.Attributes.Remove(_attr);
			}
			// Reloading the trimmed text leaves no whitespace before or after the root element.
			doc.LoadXml(doc.OuterXml.Trim());
			return doc;
		}
	
		/// <summary>
		/// Read a connection list from file
		/// </summary>
		/// <param name="file">
		/// <see cref="String"/>
		/// </param>
		/// <returns>
		/// <see cref="DbConnectionList"/>
		/// </returns>
		public static DbConnectionList ReadFile(string file)
		{
			DbConnectionListSerializer s = new DbConnectionListSerializer();
			string _o = String.Empty;
	
			using (StreamReader sr = new StreamReader(file))
			{
				_o = sr.ReadToEnd();
				sr.Close();
			}
	
			return s.Deserialize(_o);
		}
	
		/// <summary>
		/// Write a connection list to file
		/// </summary>
		/// <param name="file">
		/// <see cref="String"/>
		/// </param>
		/// <param name="config">
		/// <see cref="DbConnectionList"/>
		/// </param>
		/// <returns>
		/// <see cref="Boolean"/>
		/// </returns>
		public static bool WriteFile(string file, DbConnectionList config)
		{
			// Any failure in serializing or writing returns false and the exception is lost; a
			// partly written file may remain.
			bool result = false;
			DbConnectionListSerializer s = new DbConnectionListSerializer();
	
			try
			{
				string _o = s.Serialize(config).OuterXml;
	
				// false overwrites any existing file instead of appending.
				using (StreamWriter sw = new StreamWriter(file, false))
				{
					sw.Write(_o);
					sw.Flush();
					sw.Close();
				}
				result = true;
			}
			catch
			{}
			return result;
		}
	}
	
	public enum ConnectionType
	{
		SQL,
		MySQL,
		// .mdb
		Access,
		Oracle,
		// oledb: 
		// Data Source=hostname;Provider=provider
		OleDb,
		ODBC
	}
	
	/// <summary>
	/// Serialized as the element text, with Trusted as an attribute.
	/// </summary>
	public class UserId
	{
		private string text;
	
		private bool attribute_trusted;
		[XmlAttribute("Trusted")]
		public bool Trusted {
			get { return attribute_trusted; }
			set { attribute_trusted = value; }
		}
	
		[XmlText]
		public string Text {
			get { return text; }
			set { text = value; }
		}
	}
}
