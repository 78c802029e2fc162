using System;
using System.Collections;
using System.IO;

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// Provides an API for obtaining <see cref="IDbString"/> objects by name.
	/// </summary>
	public class SqlConnectionList
	{
		private DbConnectionList config;				// contains the source loaded from the config file
		private ArrayList	namedConnections;		// list of NamedConnection objects

		/// <summary>
		/// Construct using the specified configuration file
		/// </summary>
		/// <param name="configpath">The physical path of the configuration file</param>
		public SqlConnectionList(string configpath)
		{
			Init(configpath);
		}

		/// <summary>
		/// Property that returns the list of available connections
		/// </summary>
		public DbConnectionList Connections
		{
			get { return config;  }
		}

		/// <summary>
		/// Get the <see cref="IDbString"/> object for the named connection string
		/// </summary>
		/// <param name="name">The name of the connection string</param>
		public IDbString GetConnectionString(string name)
		{
			// Names are compared with ordinal, case-sensitive Equals, and the first match in file
			// order wins, so a later duplicate name is never reached.
			for(int i=0; i<namedConnections.Count; i++)
			{
				NamedConnection n =((NamedConnection)namedConnections[i]);
				if(n.Name.Equals(name))
				{
					// Every value in the list is built by LoadList as one of these six kinds, so
					// an entry whose name matches always returns; null comes back only when no
					// name matches.
					if (n.DatabaseString is MsSqlDbString)
						return (MsSqlDbString)n.DatabaseString;
					else if (n.DatabaseString is MySqlDbString)
						return (MySqlDbString)n.DatabaseString;
					else if (n.DatabaseString is AccessDbString)
						return (AccessDbString)n.DatabaseString;
					else if (n.DatabaseString is OleDbString)
						return (OleDbString)n.DatabaseString;
					else if (n.DatabaseString is OraDbString)
						return (OraDbString)n.DatabaseString;
					else if (n.DatabaseString is OdbcDbString)
						return (OdbcDbString)n.DatabaseString;
				}
			}
			// An unknown name yields null rather than an exception, so callers must check the
			// result.
			return null;
		}

		/// <summary>
		/// Get the <see cref="IConnectionManager"/> object for the named connection string
		/// </summary>
		/// <param name="name">The name of the connection string</param>
		public IConnectionManager GetConnection(string name)
		{
			for(int i=0; i<namedConnections.Count; i++)
			{
				NamedConnection n =((NamedConnection)namedConnections[i]);
				if(n.Name.Equals(name))
				{
					// An Oracle entry is served by the OLE DB manager, since its string formats as
					// an OLE DB provider string.
					if (n.DatabaseString is MsSqlDbString)
						return new SqlConnectionManager((MsSqlDbString)n.DatabaseString);
					else if (n.DatabaseString is MySqlDbString)
						return new MySqlConnectionManager((MySqlDbString)n.DatabaseString);
					else if (n.DatabaseString is AccessDbString)
						return new AccessConnectionManager((AccessDbString)n.DatabaseString);
					else if (n.DatabaseString is OleDbString)
						return new OleDbConnectionManager((IDbString)((OleDbString)n.DatabaseString));
					else if (n.DatabaseString is OraDbString)
						return new OleDbConnectionManager((IDbString)((OraDbString)n.DatabaseString));
					else if (n.DatabaseString is OdbcDbString)
						return new OdbcConnectionManager((IDbString)((OdbcDbString)n.DatabaseString));
				}
			}
			return null;
		}

		// validates path and loads the file into the connection list
		private void Init(string configpath)
		{
			// A missing file throws at construction, so no instance ever exists with an empty
			// list.
			if (File.Exists(configpath))
			{
				string content = string.Empty;

				using(StreamReader sr = new StreamReader(configpath))
				{
					content = sr.ReadToEnd();
					sr.Close();
				}
				
				LoadList(content);
			}
			else
				throw new Exception(string.Format("Config file '{0}' does not exist.", configpath));
		}

		// unmarshalls, valiates, and loads the named connections
		private void LoadList(string xml)
		{
			DbConnectionListSerializer serializer = new DbConnectionListSerializer();
			// Every later lookup reads from the list built here, so it is rebuilt in full on each
			// load.
			config = serializer.Deserialize(xml);

			namedConnections = new ArrayList();

			for(int i=0; i<config.NamedConnections.DbConnections.Length; i++)
			{
				DbConnection dbconfig = config.NamedConnections.DbConnections[i];
				ConnectionInfo conselected = null;

				// A named connection whose ConnectionName matches no ConnectionInfo is dropped
				// without error, so a lookup by that name later returns null.
				foreach(ConnectionInfo conn in config.Connections.ConnectionInfos)
				{
					if(conn.Name.Equals(dbconfig.ConnectionName))
					{
						conselected = conn;
						break;
					}
				}

				if(conselected != null)
				{
					// Default value, kept only if Type matches none of the cases below.
					IDbString dbs = new OleDbString(conselected.Provider, conselected.Host, conselected.Database, conselected.UserId == null ? null : conselected.UserId.Text, conselected.Password);

					switch(conselected.Type)
					{
						case ConnectionType.SQL:
							// A trusted login takes the overload that carries the Trusted flag
							// instead of a password.
							if(conselected.UserId.Trusted)
							{
								dbs = new MsSqlDbString(conselected.Host, conselected.Database, conselected.UserId.Text, conselected.UserId.Trusted);
							}
							else
							{
								dbs = new MsSqlDbString(conselected.Host, conselected.Database, conselected.UserId.Text, conselected.Password);
							}
							break;
						case ConnectionType.MySQL:
							dbs = new MySqlDbString(conselected.Host, conselected.Database, conselected.UserId.Text, conselected.Password);
							break;
						case ConnectionType.Access:
							// Only the Database field is passed, so the file path of an Access
							// entry is read from its database setting.
							dbs = new AccessDbString(conselected.Database);
							break;
						case ConnectionType.OleDb:
							dbs = new OleDbString(conselected.Provider, conselected.Host, conselected.Database, conselected.UserId.Text, conselected.Password);
							break;
						case ConnectionType.Oracle:
							// Oracle takes no catalog; Host is passed as its data source.
							dbs = new OraDbString(conselected.Host, conselected.UserId.Text, conselected.Password);
							break;
						case ConnectionType.ODBC:
							dbs = new OdbcDbString(conselected.Driver, conselected.Host, conselected.Database, conselected.UserId.Text, conselected.Password);
							break;
					}

					NamedConnection nc = new NamedConnection(dbconfig.Name, dbs);
					namedConnections.Add(nc);
				}
			}
		}
	}
}
