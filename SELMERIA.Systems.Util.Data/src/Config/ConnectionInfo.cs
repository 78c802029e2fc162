/*
 * Describes one database connection in a form XmlSerializer can read and write, with Provider,
 * Driver, Type and Name as attributes and Host, Database, UserId and Password as child elements.
 * Parse fills one from a raw connection string: ConnectionStringUtility.ParseConnectionString
 * yields a typed IDbString, and the first matching type check copies that type's fields and sets
 * Type. Only the Access branch can leave UserId null when no user was given; the other branches
 * always create it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SELMERIA.Systems.Util.Data;

namespace SELMERIA.Systems.Util.Data.Config
{
	public class ConnectionInfo
	{
		/// <summary>
		/// Oledb provider
		/// </summary>
		private string provider;
		[XmlAttribute("provider")]
		public string Provider {
			get { return provider; }
			set { provider = value; }
		}
	
		/// <summary>
		/// ODBC driver
		/// </summary>
		private string driver;
		[XmlAttribute("driver")]
		public string Driver {
			get { return driver; }
			set { driver = value; }
		}
	
		/// <summary>
		/// Database server/file host
		/// </summary>
		private string element_host;
		[XmlElement("Host")]
		public string Host {
			get { return element_host; }
			set { element_host = value; }
		}
	
		/// <summary>
		/// Database catalog/filename
		/// </summary>
		private string element_database;
		[XmlElement("Database")]
		public string Database {
			get { return element_database; }
			set { element_database = value; }
		}
	
		/// <summary>
		/// Logon user
		/// </summary>
		private UserId element_userid;
		/// <summary>
		/// Serialized as a UserId element whose text is the login name and whose Trusted attribute
		/// flags a trusted login.
		/// </summary>
		[XmlElement("UserId")]
		public UserId UserId {
			get { return element_userid; }
			set { element_userid = value; }
		}
	
		/// <summary>
		/// Logon password for <see cref="UserId"/>
		/// </summary>
		private string element_password;
		[XmlElement("Password")]
		public string Password {
			get { return element_password; }
			set { element_password = value; }
		}
	
		/// <summary>
		/// A new instance starts with the first ConnectionType member, SQL, and Parse keeps that
		/// value when the string matches none of the known types.
		/// </summary>
		private ConnectionType attribute_type;
		[XmlAttribute("Type")]
		public ConnectionType Type {
			get { return attribute_type; }
			set { attribute_type = value; }
		}
	
		/// <summary>
		/// Named Connection string can be appear in multiple times
		/// </summary>
		private string attribute_name;
		[XmlAttribute("Name")]
		public string Name {
			get { return attribute_name; }
			set { attribute_name = value; }
		}
	
		public static ConnectionInfo Parse(string dbs)
		{
			IDbString dbstring = ConnectionStringUtility.ParseConnectionString(dbs);
			ConnectionInfo connectioninfo = new ConnectionInfo();
			if (dbstring is MsSqlDbString)
			{
				MsSqlDbString _mssql = (MsSqlDbString) dbstring;
				connectioninfo.Host = _mssql.Host;
				connectioninfo.Database = _mssql.Database;
				connectioninfo.UserId = new UserId();
				connectioninfo.UserId.Text = _mssql.UserId;
				connectioninfo.Password = _mssql.Password;
				// Only a null password marks the login as trusted; an empty password string does
				// not.
				connectioninfo.UserId.Trusted = (connectioninfo.Password == null);
				connectioninfo.Type = ConnectionType.SQL;
			}
			else if (dbstring is AccessDbString)
			{
				AccessDbString _access = (AccessDbString) dbstring;
				connectioninfo.Database = _access.FileName;
				// With no user id in the string, UserId stays null instead of holding an element
				// with null text.
				if (_access.UserId != null)
				{
					connectioninfo.UserId = new UserId();
					connectioninfo.UserId.Text = _access.UserId;
				}
				connectioninfo.Password = _access.Password;
				connectioninfo.Type = ConnectionType.Access;
			}
			else if (dbstring is OdbcDbString)
			{
				OdbcDbString odbcstring = (OdbcDbString) dbstring;
				// Driver is copied only here and Provider only in the OleDb branch, so for every
				// other type they stay null.
				connectioninfo.Driver = odbcstring.Driver;
				connectioninfo.Host = odbcstring.Host;
				connectioninfo.Database = odbcstring.Database;
				connectioninfo.UserId = new UserId();
				connectioninfo.UserId.Text = odbcstring.UserId;
				connectioninfo.Password = odbcstring.Password;
				connectioninfo.Type = ConnectionType.ODBC;
			}
			else if (dbstring is OleDbString)
			{
				OleDbString oledbstring = (OleDbString) dbstring;
				connectioninfo.Provider = oledbstring.Provider;
				connectioninfo.Host = oledbstring.Host;
				connectioninfo.Database = oledbstring.Database;
				connectioninfo.UserId = new UserId();
				connectioninfo.UserId.Text = oledbstring.UserId;
				connectioninfo.Password = oledbstring.Password;
				connectioninfo.Type = ConnectionType.OleDb;
			}
			else if (dbstring is OraDbString)
			{
				// Database is not copied for Oracle and stays null.
				OraDbString oracle = (OraDbString) dbstring;
				connectioninfo.Host = oracle.Host;
				connectioninfo.UserId = new UserId();
				connectioninfo.UserId.Text = oracle.UserId;
				connectioninfo.Password = oracle.Password;
				connectioninfo.Type = ConnectionType.Oracle;
			}
			else if (dbstring is MySqlDbString)
			{
				MySqlDbString mydb = (MySqlDbString) dbstring;
				connectioninfo.Host = mydb.Host;
				connectioninfo.Database = mydb.Database;
				connectioninfo.UserId = new UserId();
				connectioninfo.UserId.Text = mydb.UserId;
				connectioninfo.Password = mydb.Password;
				connectioninfo.Type = ConnectionType.MySQL;
			}
			// An unrecognized string yields an instance with every text field null rather than an
			// error.
			return connectioninfo;
		}
	}
}
