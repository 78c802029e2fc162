using System.Xml.Serialization;
using System.Data;
using System.Data.OleDb;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Connection manager for OLE DB data sources.
	/// </summary>
	public class OleDbConnectionManager : AbstractConnectionManager
	{
		/// <summary>Contructs a new manager.</summary>
		/// <param name="connectionString">Store the connection string for future use</param>
		/// <remarks>connectionString format: <b>delimited=;</b></remarks>
		public OleDbConnectionManager(string connectionString)
		{
			// The raw string is handed to the connection unchanged; the parsed form is kept only
			// for equality and cloning.
			this.ConnectionString	= OleDbString.Parse(connectionString);
			this.Connection			= new OleDbConnection(connectionString);
		}

		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbs">Store the connection string for future use</param>
		public OleDbConnectionManager(IDbString dbs)
		{
			this.ConnectionString	= dbs;
			// The connection string is the IDbString's ToString output, so an Oracle value yields
			// an MSDAORA provider string.
			this.Connection			= new OleDbConnection(this.ConnectionString.ToString());
		}

		/// <summary>Contructs a new manager.</summary>
		/// <param name="dbs">Store the connection string for future use</param>
		/// <param name="timeout">Command timeout</param>
		public OleDbConnectionManager(IDbString dbs, int timeout) : this(dbs)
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
			// The adapter takes the cached command, so a transaction set on it is used by the
			// fill.
			return new OleDbDataAdapter(Command as OleDbCommand);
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
			return new OleDbDataAdapter(Command as OleDbCommand);
		}

		/// <summary>
		/// Instantiate a correct parameter for the underlying connection type.
		/// </summary>
		/// <param name="name">Name of the parameter.</param>
		/// <param name="val">Value of the parameter</param>
		protected internal override IDbDataParameter GetParameter(string name, object val)
		{
			return new OleDbParameter(name, val);
		}

		/// <summary>
		/// Returns an empty <see cref="DataTable"/> named after the table.
		/// </summary>
		/// <param name="table">Table name</param>
		public override DataTable FillSchema(string table)
		{
			// No schema is read from the database; the table has only its name.
			return new DataTable(table);
		}

		/// <summary>
		/// Clone this object.
		/// </summary>
		public override object Clone()
		{
			// The clone shares only the connection string and opens its own connection.
			return new OleDbConnectionManager(this.ConnectionString);
		}
	}
}
