using System.Xml.Serialization;
using System.Data;
using System.Data.OleDb;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Connection manager for MySQL databases reached through OLE DB.
	/// </summary>
	public class MySqlConnectionManager : OleDbConnectionManager
	{
		/// <summary>Contructs a new manager.</summary>
		/// <param name="connectionString">Store the connection string for future use</param>
		public MySqlConnectionManager(string connectionString) : base(connectionString)
		{
			// The base constructor has already built an OleDbConnection; this one replaces it, and
			// the earlier one is never opened.
			this.ConnectionString	= MySqlDbString.Parse(connectionString);
			this.Connection			= new OleDbConnection(connectionString);
		}
		
		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbstring">MySQL connection string</param>
		public MySqlConnectionManager(MySqlDbString dbstring) : base((IDbString)dbstring){}

		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbstring">Store the connection string for future use</param>
		/// <param name="timeout">Timeout</param>
		public MySqlConnectionManager(MySqlDbString dbstring, int timeout) : base(dbstring, timeout){}

		/// <summary>Returns an empty <see cref="DataTable"/> named after the table.</summary>
		/// <param name="table">Table name</param>
		public override DataTable FillSchema(string table)
		{
			return new DataTable(table);
		}

		/// <summary>Clone this object.</summary>
		public override object Clone()
		{
			// This cast throws if ConnectionString holds anything other than a MySqlDbString.
			return new MySqlConnectionManager((MySqlDbString)this.ConnectionString);
		}
	}
}
