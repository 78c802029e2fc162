using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Represents an ODBC connection string.  This struct is used a the basis
	/// for the configuration interface.  It is serializable so that it might be stored in
	/// whatever medium you might chose.  It may be converted automatically to its string
	/// representation.  The <c>Parse</c> function will return an instance of this structure
	/// constructed from a recieved connection string.
	/// </summary>
	[Serializable]
	public struct OdbcDbString : IDbString
	{
		/// <summary>Driver name</summary>
		[XmlAttribute("driver")]
		public string Driver;

		/// <summary>Database host server.</summary>
		[XmlAttribute("host")]
		public string Host;

		/// <summary>Catalog name.</summary>
		[XmlAttribute("database")]
		public string Database;

		/// <summary>User login name.</summary>
		[XmlAttribute("userid")]
		public string UserId;

		/// <summary>User login password, or an empty string otherwise.</summary>
		[XmlAttribute("password")]
		public string Password;

		/// <summary>
		/// Constructs a new ODBC connection string.
		/// </summary>
		/// <param name="drv">The driver name</param>
		/// <param name="host">Database host server.</param>
		/// <param name="db">Catalog name.</param>
		/// <param name="uid">User login name.</param>
		/// <param name="pwd">User login password, or an empty string otherwise.</param>
		public OdbcDbString(string drv, string host, string db, string uid, string pwd)
		{
			this.Driver = drv;
			this.Host = host;
			this.Database = db;
			this.UserId	= uid;
			this.Password = pwd;
		}

		/// <summary>Format and return ODBC connection string</summary>
		/// <returns>Well formed ODBC connection string.</returns>
		public override string ToString()
		{
			// The braces are written into the format arguments because a literal brace in a format
			// string would have to be doubled.
			string LeftBrace = "{";
			string RightBrace = "}";
			// Example: driver "SQL Server", host "s1", database "d", user "u", password "p" gives
			// "Driver={SQL Server}; Server=s1; Database=d; Uid=u; Pwd=p".
			return string.Format("Driver={0}{1}{2}; Server={3}; Database={4}; Uid={5}; Pwd={6}", LeftBrace, Driver, RightBrace, Host, Database, UserId, Password);
		}

		/// <summary>Implicit cast operator.</summary>
		public static implicit operator string(OdbcDbString s)
		{
			return s.ToString();
		}

		/// <summary>Override Method</summary>
		public override bool Equals(object o)
		{
			try
			{
				// The cast throws for null or any other type, and the catch turns that into false.
				return this == (OdbcDbString)o;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>Override method</summary>
		public override int GetHashCode()
		{
			// Driver is left out of both the hash and equality, so two strings that differ only in
			// driver compare equal. A null field hashes as an empty one.
			return ((Host ?? "").GetHashCode() + (Database ?? "").GetHashCode() + (UserId ?? "").GetHashCode() + (Password ?? "").GetHashCode());
		}

		/// <summary>Override operator</summary>
		public static bool operator == (OdbcDbString s1, OdbcDbString s2)
		{
			// String.Equals takes the null fields that Parse leaves for absent keys.
			return (
				String.Equals(s1.Host, s2.Host)
				&& String.Equals(s1.Database, s2.Database)
				&& String.Equals(s1.UserId, s2.UserId)
				&& String.Equals(s1.Password, s2.Password));
		}

		/// <summary>Override operator</summary>
		public static bool operator != (OdbcDbString s1, OdbcDbString s2)
		{
			return (
				!String.Equals(s1.Host, s2.Host)
				|| !String.Equals(s1.Database, s2.Database)
				|| !String.Equals(s1.UserId, s2.UserId)
				|| !String.Equals(s1.Password, s2.Password));
		}

		/// <summary>
		/// <para>Constructs an instance of this structure from a well formed connection string.</para>
		/// </summary>
		/// <param name="dbs">A valid ODBC connection string.</param>
		/// <returns><c>OdbcDbString</c> instance.</returns>
		public static OdbcDbString Parse(string dbs)
		{
			string pDriver	= null;
			string pHost	= null;
			string pDatabase= null;
			string pUid		= null;
			string pPass	= null;

			// clean out the trailing semi-colon if any
			if(dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length-1);

			// split the string into its pieces
			string[] parts = dbs.Split(new char[] {';'});
			// A part is split on its first '=' only, so a value may itself contain '='.
			foreach(string part in parts)
			{
				// split the pairs
				string[] kv = part.Split(new char[] {'='}, 2);
				if(kv.Length == 2)
				{
					// Keys are matched after trimming and lowering, so "UID" and " uid" are read
					// the same way; when a key repeats, the last one wins.
					switch(kv[0].Trim().ToLower())
					{
						case "server":		// destination host
							pHost = kv[1].Trim();
							break;

						case "host":		// destination host
							pHost = kv[1].Trim();
							break;

						case "data source":	// destination host
							pHost = kv[1].Trim();
							break;

						case "database":	// catalog
							pDatabase = kv[1].Trim();
							break;

						case "catalog":		// catalog
							pDatabase = kv[1].Trim();
							break;

						case "initial catalog":// catalog
							pDatabase = kv[1].Trim();
							break;

						case "user id":		// user name
							pUid = kv[1].Trim();
							break;

						case "uid":			// user name
							pUid = kv[1].Trim();
							break;

						case "username":	// user name
							pUid = kv[1].Trim();
							break;

						case "user":		// user name
							pUid = kv[1].Trim();
							break;

						case "password":	// user password
							pPass = kv[1].Trim();
							break;

						case "pwd":			// user password
							pPass = kv[1].Trim();
							break;

						case "driver":		//driver
							// Braces are stripped here because ToString adds them back.
							pDriver = kv[1].Replace("{","").Replace("}","").Trim();
							break;

						default:			// ignore
							break;
					}
				}
			}

			return new OdbcDbString(pDriver, pHost, pDatabase, pUid, pPass);
		}
	}
}
