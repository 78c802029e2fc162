using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Represents an OLE DB connection string.  This struct is used a the basis
	/// for the configuration interface.  It is serializable so that it might be stored in
	/// whatever medium you might chose.  It may be converted automatically to its string
	/// representation.  The <c>Parse</c> function will return an instance of this structure
	/// constructed from a recieved connection string.
	/// </summary>
	[Serializable]
	public struct OleDbString : IDbString
	{
		/// <summary>OLE DB Provider name and version.</summary>
		[XmlAttribute("provider")]
		public string Provider;

		/// <summary>Host server.</summary>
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
		/// Constructs a new OLE DB connection string.
		/// </summary>
		/// <param name="prov">OLE DB Provider name and version.</param>
		/// <param name="host">Host server.</param>
		/// <param name="db">Catalog name.</param>
		/// <param name="uid">User login name.</param>
		/// <param name="pwd">User login password, or an empty string otherwise.</param>
		public OleDbString(string prov, string host, string db, string uid, string pwd)
		{
			this.Provider	= prov;
			this.Host		= host;
			this.Database	= db;
			this.UserId		= uid;
			this.Password	= pwd;
		}

		/// <summary>Format and return OLE DB connection string.</summary>
		/// <returns>Well formed OLE DB connection string.</returns>
		public override string ToString()
		{
			// Host is the data source (server or file) and Database the initial catalog.
			return string.Format("Provider={0}; Data Source={1}; Initial Catalog={2}; User ID={3}; Password={4};",
				Provider, Host, Database, UserId, Password);
		}

		/// <summary>Implicit cast operator.</summary>
		public static implicit operator string(OleDbString s)
		{
			return s.ToString();
		}

		/// <summary>Override Method</summary>
		public override bool Equals(object o)
		{
			try
			{
				// The cast throws for null or any other type, and the catch turns that into false.
				return this == (OleDbString)o;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>Override method</summary>
		public override int GetHashCode()
		{
			// Provider is left out of both the hash and equality, so strings that differ only in
			// provider compare equal. A null field hashes as an empty one.
			return ((Host ?? "").GetHashCode() + (Database ?? "").GetHashCode() + (UserId ?? "").GetHashCode() + (Password ?? "").GetHashCode());
		}

		/// <summary>Override operator</summary>
		public static bool operator == (OleDbString s1, OleDbString s2)
		{
			// String.Equals takes the null fields that Parse leaves for absent keys.
			return (
				String.Equals(s1.Host, s2.Host)
				&& String.Equals(s1.Database, s2.Database)
				&& String.Equals(s1.UserId, s2.UserId)
				&& String.Equals(s1.Password, s2.Password));
		}

		/// <summary>Override operator</summary>
		public static bool operator != (OleDbString s1, OleDbString s2)
		{
			return (
				!String.Equals(s1.Host, s2.Host)
				|| !String.Equals(s1.Database, s2.Database)
				|| !String.Equals(s1.UserId, s2.UserId)
				|| !String.Equals(s1.Password, s2.Password));
		}

		/// <summary>
		/// <para>Constructs an instance of this structure from a well formed connection string.</para>
		/// <para>Conventions should be adhered to strictly; specifically:</para>
		/// <list type="bullet">
		///		<item><description><para>None or one and only one of each of the following: <c>Provider</c>,<c>Server</c>,<c>Host</c>,<c>Data Source</c>,<c>Database</c>,<c>Catalog</c>,<c>Initial Catalog</c>,<c>User ID</c>,<c>Uid</c>,<c>Username</c>,<c>User</c>,<c>Password</c>,<c>Database Password</c>,<c>Pwd</c>.</para></description></item>
		///		<item><description><para>KEY/VALUE pairs must be delimited by <c>=</c>.</para></description></item>
		///		<item><description><para>Settings must be seperated by <c>;</c>.</para></description></item>
		///		<item><description><para>Make sure there is no white space before the key and value within a single key/value pair.</para></description></item>
		///	</list>
		/// </summary>
		/// <param name="dbs">A valid OLE DB connection string.</param>
		/// <returns><c>OleDbString</c> instance.</returns>
		public static OleDbString Parse(string dbs)
		{
			string pProvider	= null;
			string pHost		= null;
			string pDatabase	= null;
			string pUid			= null;
			string pPass		= null;

			// clean out the trailing semi-colon if any
			if(dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length-1);

			// split the string into it pieces
			string[] parts = dbs.Split(new char[] {';'});
			// A part is split on its first '=' only, so a value may itself contain '='.
			foreach(string part in parts)
			{
				// split the pairs
				string[] kv = part.Split(new char[] {'='}, 2);
				if(kv.Length == 2)
				{
					// Keys are trimmed and lowered before matching; when a key repeats, the last
					// one wins.
					switch(kv[0].Trim().ToLower())
					{
						case "server":		// host
							pHost = kv[1].Trim();
							break;

						case "host":		// host
							pHost = kv[1].Trim();
							break;

						case "data source":	// host or file, as ToString writes it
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

						case "username":		// user name
							pUid = kv[1].Trim();
							break;

						case "user":			// user name
							pUid = kv[1].Trim();
							break;

						case "password":		// user password
							pPass = kv[1].Trim();
							break;

						case "pwd":			// user password
							pPass = kv[1].Trim();
							break;

						case "provider":	// provider
							pProvider = kv[1].Trim();
							break;

						case "database password": // user password
							pPass = kv[1].Trim();
							break;

						default:			// ignore
							break;
					}
				}
			}

			return new OleDbString(pProvider, pHost, pDatabase, pUid, pPass);
		}
	}
}
