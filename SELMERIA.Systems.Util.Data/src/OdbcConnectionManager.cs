using System.Xml.Serialization;
using System.Data;
using System.Data.Odbc;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Connection manager for ODBC data sources.
	/// </summary>
	public class OdbcConnectionManager : AbstractConnectionManager
	{
		/// <summary>Contructs a new manager.</summary>
		/// <param name="connectionString">Store the connection string for future use</param>
		/// <remarks>connectionString format: <b>delimited=;</b></remarks>
		public OdbcConnectionManager(string connectionString)
		{
			// The raw string is passed to OdbcConnection unchanged; the parsed form is kept only
			// for equality and cloning.
			this.ConnectionString	= OdbcDbString.Parse(connectionString);
			this.Connection			= new OdbcConnection(connectionString);
		}

		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbs">Store the connection string for future use</param>
		public OdbcConnectionManager(IDbString dbs)
		{
			this.ConnectionString = dbs;
			this.Connection			= new OdbcConnection(this.ConnectionString.ToString());
		}

		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbs">Store the connection string for future use</param>
		/// <param name="timeout">Command timeout</param>
		public OdbcConnectionManager(IDbString dbs, int timeout) : this(dbs)
		{
			this.Timeout = timeout;
		}

		/// <summary>
		/// Returns a <see cref="IDataAdapter"/> object for the assigned connection.
		/// </summary>
		/// <param name="sql">SQL string</param>
		/// <param name="dbcon">Connection</param>
		/// <returns><see cref="IDataAdapter"/> object</returns>
		protected override IDataAdapter GetAdapter(string sql, IDbConnection dbcon)
		{
			// Replaces the manager's connection with the one passed in before the command is built
			// from it.
			this.Connection	= dbcon;
			ResetCommand(sql);
			return new OdbcDataAdapter(Command as OdbcCommand);
		}

		/// <summary>
		/// Returns a <see cref="IDataAdapter"/> object for the assigned connection.
		/// </summary>
		/// <param name="sql">SQL string</param>
		/// <param name="type">CommandType</param>
		/// <returns><see cref="IDataAdapter"/> object</returns>
		protected override IDataAdapter GetAdapter(string sql, CommandType type)
		{
			ResetCommand(sql, type);
			return new OdbcDataAdapter(Command as OdbcCommand);
		}

		/// <summary>Instantiate a correct parameter for the underlying connection type</summary>
		protected internal override IDbDataParameter GetParameter(string name, object val)
		{
			return new OdbcParameter(name, val);
		}

		/// <summary>Returns an empty <see cref="DataTable"/> named after the table.</summary>
		/// <param name="table">Table name.</param>
		/// <returns>An empty DataTable.</returns>
		public override DataTable FillSchema(string table)
		{
			// No schema is read from the database; the table has only its name.
			return new DataTable(table);
		}

		/// <summary>Clone this object.</summary>
		public override object Clone()
		{
			// The clone opens its own connection from the same connection string.
			return new OdbcConnectionManager(this.ConnectionString);
		}
	}
}
