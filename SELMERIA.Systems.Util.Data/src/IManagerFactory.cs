namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Inteface for creating connection managers
	/// </summary>
	public interface IManagerFactory
	{
		/// <summary>
		/// Get a connection manager for specified database string
		/// </summary>
		/// <param name="dbstring">Databse string</param>
		/// <returns></returns>
		IConnectionManager GetManager(IDbString dbstring);
	}
}
