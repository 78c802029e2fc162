using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// SqlConnectionManager.
	/// </summary>
	public class SqlConnectionManager : AbstractConnectionManager
	{
		/// <summary>
		/// Constructor with microsoft sql server connection string
		/// </summary>
		/// <param name="connectionstring"><see cref="IDbString"/>
		/// implementation of connection string for specific database</param>
		public SqlConnectionManager(string connectionstring)
		{
			// The parsed struct is kept for Clone, while the connection uses the caller's string
			// as given, so the two may differ.
			this.ConnectionString = MsSqlDbString.Parse(connectionstring);
			this.Connection = new SqlConnection(connectionstring);
		}
	
		/// <summary>
		/// Constructor with microsoft sql server connection data
		/// </summary>
		/// <param name="dbstring"><see cref="IDbString"/>
		/// implementation of connection string for specific database</param>
		public SqlConnectionManager(MsSqlDbString dbstring)
		{
			this.ConnectionString = dbstring;
			this.Connection = new SqlConnection(this.ConnectionString.ToString());
		}
	
		/// <summary>
		/// Timeout is set on the manager after the connection is built, so it does not change the
		/// connection string.
		/// </summary>
		public SqlConnectionManager(MsSqlDbString dbstring, int timeout) : this(dbstring)
		{
			this.Timeout = timeout;
		}
		
		/// <summary>
		/// Return a data adapter accord to given SQL command
		/// </summary>
		/// <param name="sql">SQL command as selection string</param>
		/// <param name="dbcon">Database connection to retrieve data from</param>
		/// <returns>SqlDataAdapter (must cast with <see cref="IDataAdapter"/> )</returns>
		protected override IDataAdapter GetAdapter(string sql, IDbConnection dbcon)
		{
			// Replaces the manager's current connection with the one passed in before the command
			// is rebuilt.
			this.Connection = dbcon;
			this.ResetCommand(sql);
			return new SqlDataAdapter((SqlCommand) this.Command);
		}
	
		/// <summary>
		/// Return a data adapter accord to given SQL command
		/// </summary>
		/// <param name="sql">SQL command as selection string</param>
		/// <param name="type">Command type, can be SQL, you still need to pass sql</param>
		/// <returns>SqlDataAdapter (must cast with <see cref="IDataAdapter"/> )</returns>
		protected override IDataAdapter GetAdapter(string sql, CommandType type)
		{
			this.ResetCommand(sql, type);
			return new SqlDataAdapter((SqlCommand) this.Command);
		}
	
		/// <summary>
		/// Get a new parameter
		/// </summary>
		/// <param name="name">Name</param>
		/// <param name="val">Value</param>
		/// <returns><system.Data.><typeparamref name="SqlParameter" />instance</returns>
		protected internal override System.Data.IDbDataParameter GetParameter(string name, object val)
		{
			return new System.Data.SqlClient.SqlParameter(name, val);
		}
	
		/// <summary>
		/// Fill the schema for given table
		/// </summary>
		/// <seealso cref="IConnectionManager.FillSchema"/>
		/// <param name="table">Table name</param>
		/// <returns>Data table</returns>
		public override DataTable FillSchema(string table)
		{
			DataTable datatable = new DataTable(table);
			string command = "select * from "+table;
			// This first call's adapter is discarded; the command is reset again by the next line.
			GetAdapter(command, Connection);
			SqlDataAdapter adapter = GetAdapter(command, Connection) as SqlDataAdapter;
			// SchemaType.Source reads the column layout without loading rows; the table name is
			// concatenated into the SQL unquoted.
			adapter.FillSchema(datatable, SchemaType.Source);
			return datatable;
		}
	
		/// <summary>
		/// Make a real clone of myself
		/// </summary>
		/// <returns>Cloned object</returns>
		public override object Clone()
		{
			// Rebuilds from the stored connection string, so timeout set on this manager, open
			// state, transaction and parameters are not copied.
			return new SqlConnectionManager((MsSqlDbString) this.ConnectionString);
		}
	
		/// <summary>
		/// Factory method to create instance
		/// </summary>
		/// <param name="host">Server name</param>
		/// <param name="db">Database catalog (initial catalog)</param>
		/// <param name="uid">Logon user id</param>
		/// <param name="pwd">Logon password</param>
		/// <returns>SqlConnectionManager instance</returns>
		public static SqlConnectionManager GetInstance(
			string host, string db, string uid, string pwd)
		{
			return new SqlConnectionManager(new MsSqlDbString(host, db, uid, pwd));
		}
	
		/// <summary>
		/// Factory method to create instance
		/// </summary>
		/// <param name="host">Server name</param>
		/// <param name="db">Database catalog (initial catalog)</param>
		/// <param name="uid">Logon user id</param>
		/// <returns>SqlConnectionManager instance</returns>
		public static SqlConnectionManager GetInstance(
			string host, string db, string uid)
		{
			// Passing true selects the trusted constructor, which sets an empty password.
			return new SqlConnectionManager(new MsSqlDbString(host, db, uid, true));
		}
	
		/// <summary>
		/// Factory method to create instance
		/// </summary>
		/// <param name="host">Server name</param>
		/// <param name="db">Database catalog (initial catalog)</param>
		/// <param name="uid">Logon user id</param>
		/// <param name="pwd">Logon password</param>
		/// <returns>SqlConnectionManager instance</returns>
		public static SqlConnectionManager GetInstance(
			string host, string db, string uid, string pwd, int timeout)
		{
			return new SqlConnectionManager(
				   new MsSqlDbString(host, db, uid, pwd, timeout));
		}
	
		/// <summary>
		/// Factory method to create instance
		/// </summary>
		/// <param name="host">Server name</param>
		/// <param name="db">Database catalog (initial catalog)</param>
		/// <param name="uid">Logon user id</param>
		/// <returns>SqlConnectionManager instance</returns>
		public static SqlConnectionManager GetInstance(
			string host, string db, string uid, int timeout)
		{
			return new SqlConnectionManager(
				   new MsSqlDbString(host, db, uid, true, timeout));
		}
	}
}
