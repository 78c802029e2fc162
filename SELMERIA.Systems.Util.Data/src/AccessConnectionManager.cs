using System.Data.OleDb;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// AccessConnectionManager
	/// </summary>
	public class AccessConnectionManager : OleDbConnectionManager
	{
		/// <summary>
		/// The base constructor runs first, then the parsed Access string and its connection
		/// replace what it set.
		/// </summary>
		public AccessConnectionManager(string connectionString) : base(connectionString)
		{
			this.ConnectionString = AccessDbString.Parse(connectionString);
			this.Connection = new OleDbConnection(this.ConnectionString.ToString());
		}
		
		public AccessConnectionManager(AccessDbString adbs) : base((IDbString)adbs)
		{
		}
	
		public AccessConnectionManager(AccessDbString adbs, int timeout) : base(adbs, timeout)
		{
		}
		
		/// <summary>
		/// Make a real clone of myself
		/// </summary>
		/// <returns>Cloned object</returns>
		public override object Clone()
		{
			// Only the stored Access string is copied into the new manager.
			return new AccessConnectionManager((AccessDbString) this.ConnectionString);
		}
	
		/// <summary>
		/// Factory method to create instance
		/// </summary>
		/// <param name="mdb">Access mdb filename</param>
		/// <returns>AccessConnectionManager instance</returns>
		public static AccessConnectionManager GetInstance(
			string mdb)
		{
			return new AccessConnectionManager(new AccessDbString(mdb));
		}
	}
}
