using System;
using System.Xml.Serialization;
using System.Data;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Base connection manager class that implements the <see cref="IConnectionManager"/> interface
	/// and provides all the grunt work for the connection implementations.  To use this class you 
	/// must provide implementations of the abstract methods <c>GetParameter</c>.
	/// </summary>
	public abstract class AbstractConnectionManager : IConnectionManager, IDisposable
	{
		private IDbString dbs;				// database connection string
		private IDbConnection conn;			// database connection
		private IDbTransaction tranx;		// database transaction
		private IDataReader reader;			// data reader object
		private IDbCommand command;			// command for transactions and readers
		private int timeout;				// command timeout

		/// <summary>Protected property for derived types to get/set command timeouts</summary>
		protected int Timeout
		{
			get { return timeout;  }
			set { timeout = value; }
		}

		/// <summary>stores the connection string</summary>
		protected IDbString ConnectionString
		{
			get { return dbs;  }
			set { dbs = value; }
		}

		/// <summary>stores the reference to the physical connection</summary>
		protected IDbConnection Connection
		{
			get { return conn;  }
			set { conn = value; }
		}

		/// <summary>stores the connection's transaction if any</summary>
		protected IDbTransaction Transaction
		{
			get { return tranx;  }
			set { tranx = value; }
		}

		/// <summary>stores a handle on the current data reader if any</summary>
		protected IDataReader Reader
		{
			get { return reader;  }
			set { reader = value; }
		}

		/// <summary>caches command for repetitive requests</summary>
		protected IDbCommand Command
		{
			get { return command;  }
			set { command = value; }
		}

		/// <summary>
		/// Starts a database transaction that must be completed via a call to either <c>Commit</c> or <c>Rollback</c>
		/// </summary>
		public virtual void BeginTransaction()
		{
			CheckConnection();
			// The transaction is stored so that later commands created by ResetCommand or the
			// Execute methods enlist in it.
			tranx = conn.BeginTransaction();
		}

		/// <summary>
		/// Commit the database transaction if any.
		/// </summary>
		public virtual void Commit()
		{
			// Throws NullReferenceException when no transaction is open. The connection is closed
			// afterwards, so the next call reopens it through CheckConnection.
			tranx.Commit();
			tranx = null;
			conn.Close();
		}

		/// <summary>
		/// Cancel the database transaction if any.
		/// </summary>
		public virtual void Rollback()
		{
			// Throws NullReferenceException when no transaction is open.
			tranx.Rollback();
			tranx = null;
			conn.Close();
		}

		/// <summary>
		/// Add parameter to outgoing database call.
		/// </summary>
		/// <param name="name">Name of the paramter</param>
		/// <param name="val">Value of the parameter</param>
		public virtual void AddParameter(string name, object val)
		{
			if(Command == null)
				ResetCommand();

			// ADO.NET parameters need DBNull.Value rather than null to send a database NULL.
			if(val == null)
				val = DBNull.Value;
			
			Command.Parameters.Add(GetParameter(name, val));
		}

		/// <summary>
		/// Add output parameter and prepare to recieve return value.
		/// </summary>
		/// <param name="name">Name of the paramter</param>
		/// <param name="type">Type of the output parameter</param>
		public virtual void AddOutputParameter(string name, SqlDbType type)
		{
			if(Command == null)
				ResetCommand();

			IDbDataParameter p = GetParameter(name, type);
			// The parameter is marked ReturnValue, not Output, so it receives the procedure's
			// return value.
			p.Direction = ParameterDirection.ReturnValue;
			Command.Parameters.Add(p);
		}

		/// <summary>
		/// Reset the connection cached command.
		/// </summary>
		public virtual void ResetCommand()
		{
			// Replacing the command drops every parameter added before, so call this before
			// AddParameter, not after.
			Command						= Connection.CreateCommand();
			if(Transaction != null)
				Command.Transaction		= Transaction;
			Command.CommandType			= CommandType.Text;
			Command.CommandTimeout		= Timeout;
		}

		/// <summary>
		/// Reset the connection cached command.
		/// </summary>
		/// <param name="sql">Command text.</param>
		public virtual void ResetCommand(string sql)
		{
			ResetCommand(sql, CommandType.Text);
		}

		/// <summary>
		/// Reset the connection cached command.
		/// </summary>
		/// <param name="sql">Command text.</param>
		/// <param name="type">Command type.</param>
		public virtual void ResetCommand(string sql, CommandType type)
		{
			ResetCommand();
			Command.CommandText = sql;
			Command.CommandType = type;
		}

		/// <summary>
		/// Sends a command to the current database.
		/// </summary>
		/// <param name="sql">Command text.</param>
		public virtual int ExecuteNonQuery(string sql)
		{
			return ExecuteNonQuery(sql, CommandType.Text);
		}

		/// <summary>
		/// Sends a command to the current database.
		/// </summary>
		/// <param name="sql">Command text.</param>
		/// <param name="type">Command type.</param>
		public virtual int ExecuteNonQuery(string sql, CommandType type)
		{
			KillReader();
			CheckConnection();

			// The cached command is reused along with its parameters; only its text, type and
			// timeout are overwritten.
			if(Command == null)
				Command = Connection.CreateCommand();
			if(Transaction != null)
				Command.Transaction = Transaction;

			Command.CommandText		= sql;
			Command.CommandType		= type;
			Command.CommandTimeout	= Timeout;
			// The connection stays open afterwards; only Commit, Rollback, Close or Dispose close
			// it.
			return Command.ExecuteNonQuery();
		}

		/// <summary>
		/// Opens and returns a data reader on the current connection for a given
		/// command.
		/// </summary>
		/// <param name="sql">Command text.</param>
		public virtual IDataReader	ExecuteReader(string sql)
		{
			return ExecuteReader(sql, CommandType.Text);
		}

		/// <summary>
		/// Opens and returns a data reader on the current connection for a given
		/// command.
		/// </summary>
		/// <param name="sql">Command text.</param>
		/// <param name="type">Command type.</param>
		public virtual IDataReader	ExecuteReader(string sql, CommandType type)
		{
			// The previous reader must be closed first because a connection allows only one open
			// reader.
			KillReader();
			CheckConnection();

			if(Command == null)
				Command = Connection.CreateCommand();
			if(Transaction != null)
				Command.Transaction = Transaction;
			
			Command.CommandText = sql;
			Command.CommandType = type;
			Command.CommandTimeout	= Timeout;

			// The reader is kept in Reader so the next call can close it, and the caller must not
			// rely on it after another call on this manager.
			Reader = Command.ExecuteReader();
			return Reader;
		}

		/// <summary>Populates a <see cref="DataSet"/> with the results of the associated data reader.</summary>
		public virtual DataSet Fill(string sql)
		{
			KillReader();
			CheckConnection();

			DataSet ds				= new DataSet("DataSet");
			// GetAdapter replaces the cached command, so parameters added earlier are lost before
			// the fill.
			IDataAdapter da = GetAdapter(sql, Connection);
			
			da.Fill(ds);
			return ds;
		}

		/// <summary>Populates a <see cref="DataSet"/> with the results of the associated data reader.</summary>
		/// <param name="sql">SQL string</param>
		/// <param name="type">Type of SQL command</param>
		public virtual DataSet Fill(string sql, CommandType type)
		{
			KillReader();
			CheckConnection();

			DataSet ds				= new DataSet("DataSet");
			IDataAdapter da	= GetAdapter(sql, type);
			
			da.Fill(ds);
			return ds;
		}

		/// <summary>
		/// Insures that a given data reader is closed before opening a new one.
		/// This is done to prevent opening <i>n</i> readers on a given connection
		/// when only one reader may be open at a time.  An open reader may be
		/// manually closed by calling the <c>Close</c> method, where <i>n</i> is
		/// its reference count.
		/// </summary>
		protected void KillReader()
		{
			if(reader != null)
			{
				reader.Close();
				reader = null;
			}
		}

		/// <summary>
		/// Validates the connection state and calls <c>Open</c> if it is not
		/// already in an opened state.
		/// </summary>
		protected void CheckConnection()
		{
			// A Broken or Connecting state also calls Open.
			if(conn.State != ConnectionState.Open)
				conn.Open();
		}

		/// <summary>
		/// Closes the open connection.
		/// </summary>
		public virtual void Close()
		{
			if(conn.State == ConnectionState.Open)
			{
				conn.Close();
				// The connection is disposed only when it was open; a closed connection is left
				// undisposed.
				conn.Dispose();
			}
		}

		/// <summary>
		/// Releases the connection, transaction, reader and command.
		/// </summary>
		public virtual void Dispose()
		{
			// conn.State is read before the null check below, so a null connection throws here.
			if(conn.State == ConnectionState.Open)
				conn.Close();
			if(conn != null)
				conn.Dispose();

			if(tranx != null)
				tranx.Dispose();
			if(reader != null)
				reader.Dispose();
			if(command != null)
				command.Dispose();
		}

		/// <summary>Method to satisfy ICloneable interface.</summary>
		public abstract object Clone();

		/// <summary>
		/// Method to return the correct parameter type for the current connection
		/// manager implementation.  This is a protected method because inheritors
		/// have access to the underlying connection.
		/// </summary>
		/// <param name="name">Name of the parameter.</param>
		/// <param name="val">Value of the parameter.</param>
		/// <example>
		/// To implement this method for an OLE DB connection do the following:
		/// <code>
		/// protected internal override IDbDataParameter GetParameter(string name, object val)
		/// {
		///		return new OleDbParameter(name, val);
		/// }
		/// </code>
		/// </example>
		protected internal abstract IDbDataParameter GetParameter(string name, object val);

		/// <summary>
		/// Method to return the correct data adapter type for the current connection
		/// manager implementation.  This is a protected method because inheritors
		/// have access to the underlying connection.
		/// </summary>
		protected abstract IDataAdapter GetAdapter(string sql, IDbConnection dbcon);

		/// <summary>
		/// Method to return the correct data adapter type for the current connection
		/// manager implementation.  This is a protected method because inheritors
		/// have access to the underlying connection.
		/// </summary>
		protected abstract IDataAdapter GetAdapter(string sql, CommandType type);

		/// <summary>
		/// Returns a <see cref="DataTable"/> for the given table.
		/// </summary>
		public abstract DataTable FillSchema(string table);
	}
}
