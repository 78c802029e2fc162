namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Inteface for implementing database connection string
	/// </summary>
	public interface IDbString
	{
		/// <summary>
		/// Get the connection string
		/// </summary>
		/// <returns>The real connection string</returns>
		string ToString();
	}
	
}
