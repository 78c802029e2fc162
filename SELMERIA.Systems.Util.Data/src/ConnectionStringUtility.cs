using System;
using SELMERIA.Systems.Util.Data.Config;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Provides common connection string functions
	/// </summary>
	public class ConnectionStringUtility
	{
		// disable instantiation
		private ConnectionStringUtility() {}

		/// <summary>
		/// Takes an <see cref="IDbString"/> and returns the appropriate <see cref="IConnectionManager"/>
		/// </summary>
		/// <param name="dbs">Database string</param>
		/// <returns><see cref="IConnectionManager"/></returns>
		public static IConnectionManager GetManager(IDbString dbs)
		{
			// These checks are exact struct type tests, so their order does not change the result.
			if( dbs is AccessDbString )
				return new AccessConnectionManager((AccessDbString)dbs);

			if( dbs is OdbcDbString )
				return new OdbcConnectionManager(dbs);

			if( dbs is OleDbString )
				return new OleDbConnectionManager(dbs);

			// Oracle strings format as OLE DB provider strings, so the OLE DB manager handles
			// them.
			if( dbs is OraDbString )
				return new OleDbConnectionManager(dbs);

			if( dbs is MsSqlDbString )
				return new SqlConnectionManager((MsSqlDbString)dbs);

			if( dbs is MySqlDbString )
				return new MySqlConnectionManager((MySqlDbString)dbs);


			// Only reached for an IDbString type not listed above.
			return null;
		}

		/// <summary>
		/// Takes an string and returns the appropriate <see cref="IConnectionManager"/>
		/// </summary>
		/// <param name="dbs">Database connection string</param>
		/// <returns><see cref="IConnectionManager"/></returns>
		public static IConnectionManager GetManager(string dbs)
		{
			return GetManager(ParseConnectionString(dbs));
		}

		/// <summary>
		/// Takes a <see cref="string"/> connection string and returns the correct structure
		/// </summary>
		/// <param name="dbs">Database string</param>
		/// <returns><see cref="IDbString"/></returns>
		public static IDbString ParseConnectionString(string dbs)
		{
			// SQL is the default, so a string with no provider, driver or dbq key is parsed as SQL
			// Server.
			ConnectionType cType = ConnectionType.SQL;
			string pProvider = null;
			string pDriver	= null;
			string pFilename= null;
			string pHost	= null;
			string pSource	= null;
			string pDatabase= null;
			string pUid		= null;
			string pPassword= null;

			// clean out the trailing semi-colon if any
			if(dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length-1);

			// split the string into its pieces
			string[] parts = dbs.Split(new char[] {';'});

			foreach(string part in parts)
			{
				// split the pairs
				string[] kv = part.Split(new char[] {'='}, 2);
				if(kv.Length == 2)
				{
					switch(kv[0].Trim().ToLower())
					{
						case "server":		// destination host
							pHost = kv[1].Trim();
							break;

						case "host":		// destination host
							pHost = kv[1].Trim();
							break;

						// A "dbq" key wins over a data source as the Access file name; MySQL
						// strings carry their catalog as the data source.
						case "data source":// destination host, file name, or Oracle DSN
							pHost = kv[1].Trim();
							pSource = pHost;
							break;

						case "database":	// catalog
							pDatabase = kv[1].Trim();
							break;

						case "catalog":		// catalog
							pDatabase = kv[1].Trim();
							break;

						case "initial catalog":// catalog
							pDatabase = kv[1].Trim();
							break;

						case "user id":		// user name
							pUid = kv[1].Trim();
							break;

						case "uid":			// user name
							pUid = kv[1].Trim();
							break;

						case "username":		// user name
							pUid = kv[1].Trim();
							break;

						case "user":			// user name
							pUid = kv[1].Trim();
							break;

						case "password":		// user password
							pPassword = kv[1].Trim();
							break;

						case "pwd":			// user password
							pPassword = kv[1].Trim();
							break;

						case "database password": // user password
							pPassword = kv[1].Trim();
							break;

						case "provider":		// ole db provider
							pProvider = kv[1].Trim();
							// A later "driver" or "dbq" key overwrites the type set here, because
							// the last of these keys wins.
							cType = ConnectionType.OleDb;
							// Matching uses IndexOf on the lowered provider, so the provider
							// version text may surround the name.
							if(pProvider.ToLower().IndexOf("microsoft.jet.oledb.4.0") > -1)
								cType = ConnectionType.Access;
							else if(pProvider.ToLower().IndexOf("mysqlprov") > -1)
								cType = ConnectionType.MySQL;
							break;

						case "driver":		// driver
							pDriver = kv[1].Replace("{","").Replace("}","").Trim();
							cType = ConnectionType.ODBC;
							break;

						case "dbq":			// access database file
							pFilename = kv[1].Trim();
							cType = ConnectionType.Access;
							break;

						default:			// ignore
							break;
					}
				}
			}

			switch(cType)
			{
				case ConnectionType.Access:
					return new AccessDbString(pFilename != null ? pFilename : pSource, pUid, pPassword);
				case ConnectionType.MySQL:
					return new MySqlDbString(pHost, pDatabase != null ? pDatabase : pSource, pUid, pPassword);
				case ConnectionType.ODBC:
					return new OdbcDbString(pDriver, pHost, pDatabase, pUid, pPassword);
				case ConnectionType.OleDb:
					return new OleDbString(pProvider, pHost, pDatabase, pUid, pPassword);
				// Oracle is never chosen by the parse above, so this branch is not reached from
				// this method.
				case ConnectionType.Oracle:
					return new OraDbString(pHost, pUid, pPassword);
				case ConnectionType.SQL:
					return new MsSqlDbString(pHost, pDatabase, pUid, pPassword);
				default:
					return new MsSqlDbString(pHost, pDatabase, pUid, pPassword);
			}
		}

	}
}
