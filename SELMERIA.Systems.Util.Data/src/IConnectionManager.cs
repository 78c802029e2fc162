using System;
using System.Data;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Interface defines operations for database connection
	/// </summary>
	public interface IConnectionManager : IDisposable
	{
		/// <summary>
		/// Execute command as default type (by DataCommand)
		/// </summary>
		/// <seealso cref="DataCommand"/>
		/// <param name="sql">Opreation SQL sentense</param>
		/// <returns>Count of record(s) affected</returns>
		int ExecuteNonQuery(string sql);
	
		/// <summary>
		/// Execute command as typed
		/// </summary>
		/// <param name="sql">Opreation SQL sentense</param>
		/// <param name="type">SQL command type</param>
		/// <returns>Count of record(s) affected</returns>
		int ExecuteNonQuery(string sql, CommandType type);
	
		/// <summary>
		/// Check current datareader stauts and reset command sql commnad,
		/// .e.g. read from table, close reader.
		/// </summary>
		/// <param name="sql">Selection SQL sentense</param>
		/// <returns>IDataReader as default type database data reader for this kind of connection</returns>
		IDataReader ExecuteReader(string sql);
	
		/// <summary>
		/// Same as ExecuteReader(string) but with an explicit command type.
		/// </summary>
		IDataReader ExecuteReader(string sql, CommandType type);
	
		/// <summary>
		/// Begin transaction
		/// </summary>
		void BeginTransaction();
	
		/// <summary>
		/// Commit current transaction
		/// </summary>
		void Commit();
	
		/// <summary>
		/// Rollback current transaction
		/// </summary>
		void Rollback();
	
		/// <summary>
		/// Fill in DataSet by default
		/// </summary>
		/// <param name="sql">Opreation SQL sentense</param>
		/// <returns>DataSet</returns>
		DataSet Fill(string sql);
	
		/// <summary>
		/// Fill in DataSet with typed
		/// </summary>
		/// <param name="sql">Opreation SQL sentense</param>
		/// <param name="type">Command type</param>
		/// <returns>DataSet</returns>
		DataSet Fill(string sql, CommandType type);
	
		/// <summary>
		/// Add parameter to current command
		/// </summary>
		/// <param name="name">Paramter name</param>
		/// <param name="val">Parameter value</param>
		void AddParameter(string name, object val);
		
		/// <summary>
		/// Add output parameter, so you can retrieve data out
		/// </summary>
		/// <param name="name">Parameter name</param>
		/// <param name="type">Database data type</param>
		void AddOutputParameter(string name, SqlDbType type);
	
		/// <summary>
		/// Reset current command (as default type) 
		/// to not contains any prarmeters and sql string
		/// </summary>
		void ResetCommand();
	
		/// <summary>
		/// Reset current command (as default type) as the given sql command
		/// to not contains any prarmeters
		/// </summary>
		/// <param name="sql"></param>
		void ResetCommand(string sql);
	
		/// <summary>
		///	Reset current command as the given type and sql command
		/// to not contains any prarmeters
		/// </summary>
		/// <param name="type"></param>
		/// <param name="sql"></param>
		void ResetCommand(string sql, CommandType type);
	
		/// <summary>
		/// Get a table's schema in database
		/// </summary>
		/// <param name="table">Table name</param>
		/// <returns>DataTable for given schema</returns>
		DataTable FillSchema(string table);
	
		/// <summary>
		/// Make a real clone of myself
		/// </summary>
		/// <returns>Cloned object</returns>
		object Clone();
	}
}
