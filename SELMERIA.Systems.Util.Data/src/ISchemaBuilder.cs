using System.Data;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Schema Builder as a existing tool
	/// </summary>
	public interface ISchemaBuilder
	{
		/// <summary>
		/// Building schema means construct the whole dataset contains a number of tables have constraint
		/// </summary>
		/// <returns>DataSet</returns>
		DataSet BuildSchema();
	}
}
