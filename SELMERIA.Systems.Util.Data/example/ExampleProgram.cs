using System;
using System.Configuration;
using System.Data;
using System.IO;
using SELMERIA.Systems.Util.Data.Config;

namespace SELMERIA.Systems.Util.Data.Example
{
	/// <summary>
	/// A short tour of the Util.Data library: builds and parses a connection string of each kind,
	/// loads the named connections of ExampleConnections.xml, and lists the devices of one model
	/// from the local database through <see cref="OdbcConnectionManager"/>. The database settings
	/// come from the App.config beside the program.
	/// </summary>
	internal static class ExampleProgram
	{
		static void Main()
		{
			Console.WriteLine("Connection strings, built and parsed back:");
			IDbString[] lStrings = new IDbString[]
			{
				new MsSqlDbString("dbserver", "devices", "dmp", "secret"),
				new MySqlDbString("dbserver", "devices", "dmp", "secret"),
				new OdbcDbString("MariaDB Unicode", "dbserver", "devices", "dmp", "secret"),
				new OleDbString("SQLOLEDB", "dbserver", "devices", "dmp", "secret"),
				new OraDbString("orcl", "dmp", "secret"),
				new AccessDbString("devices.mdb", "admin", "secret")
			};
			foreach (IDbString lString in lStrings)
			{
				IDbString lParsed = ConnectionStringUtility.ParseConnectionString(lString.ToString());
				Console.WriteLine("  {0}: {1}", lString.GetType().Name, lString);
				Console.WriteLine("    parsed as {0}: {1}", lParsed.GetType().Name, lParsed);
			}

			Console.WriteLine("Named connections:");
			SqlConnectionList lList = new SqlConnectionList(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				ConfigurationManager.AppSettings["ConnectionListFile"]));
			foreach (DbConnection lNamed in lList.Connections.NamedConnections.DbConnections)
			{
				Console.WriteLine("  {0}: {1}", lNamed.Name, lList.GetConnectionString(lNamed.Name));
			}

			string lModel = ConfigurationManager.AppSettings["DeviceModel"];
			OdbcDbString lOdbc = new OdbcDbString(
				ConfigurationManager.AppSettings["OdbcDriver"],
				ConfigurationManager.AppSettings["DbHost"],
				ConfigurationManager.AppSettings["DbName"],
				ConfigurationManager.AppSettings["DbUser"],
				ConfigurationManager.AppSettings["DbPassword"]);
			// An ODBC string has no port of its own, so the manager is given the string with it.
			using (OdbcConnectionManager lManager = new OdbcConnectionManager(lOdbc + "; Port=" + ConfigurationManager.AppSettings["DbPort"]))
			{
				Console.WriteLine("Devices of model {0} in {1}:", lModel, lOdbc.Database);
				lManager.ResetCommand();
				lManager.AddParameter("model", lModel);
				IDataReader lReader = lManager.ExecuteReader("SELECT id, name FROM device WHERE model = ? ORDER BY id");
				while (lReader.Read())
				{
					Console.WriteLine("  {0}  {1}", lReader.GetInt32(0), lReader.GetString(1));
				}
				lReader.Close();
			}
		}
	}
}
