using System;
using System.Collections.Specialized;
using System.Data;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Builds a <see cref="DataSet"/> describing the user tables of a SQL Server database.
	/// </summary>
	public class SqlSchemaBuilder : ISchemaBuilder
	{
		private AbstractConnectionManager icm;

		/// <summary>Constructs a new builder.</summary>
		/// <param name="icm">Reference to a connection manager the builder will use.</param>
		public SqlSchemaBuilder(IConnectionManager icm)
		{
			this.icm = icm as AbstractConnectionManager;
		}

		/// <summary>Method to satisfy the ISchemaBuilder interface</summary>
		public DataSet BuildSchema()
		{
			StringCollection tables = GetTables();
			DataSet schema = new DataSet("Schema");

			foreach(string table in tables)
			{
				// Names are bracketed so that names with spaces or reserved words work as SQL
				// identifiers; the brackets are removed again below.
				DataTable dt = icm.FillSchema("[" + table + "]");
				dt.TableName = dt.TableName.Replace("[","").Replace("]","");
				schema.Tables.Add(dt);
			}

			return schema;
		}

		/// <summary>Reads the names of the user tables in the database.</summary>
		private StringCollection GetTables()
		{
			// The query reads information_schema, so it serves only SQL Server; table_type is
			// compared with the server's collation, and dtproperties is left out by name.
			IDataReader r = icm.ExecuteReader("select table_name from information_schema.tables where table_type = 'base table' and table_name <> 'dtproperties' order by table_name");
			StringCollection l = new StringCollection();

			while(r.Read())
				l.Add(r.GetString(0));

			// The reader is closed before FillSchema runs, since only one reader may be open on
			// the connection at a time.
			r.Close();
			return l;
		}
	}
}
