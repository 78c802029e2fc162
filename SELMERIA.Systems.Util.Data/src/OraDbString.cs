using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Represents an Oracle connection string.  This struct is used a the basis
	/// for the configuration interface.  It is serializable so that it might be stored in
	/// whatever medium you might chose.  It may be converted automatically to its string
	/// representation.  The <c>Parse</c> function will return an instance of this structure
	/// constructed from a recieved connection string.
	/// </summary>
	[Serializable]
	public struct OraDbString : IDbString
	{
		/// <summary>Host server.</summary>
		[XmlAttribute("host")]
		public string Host;

		/// <summary>User login name.</summary>
		[XmlAttribute("userid")]
		public string UserId;

		/// <summary>User login password, or an empty string otherwise.</summary>
		[XmlAttribute("password")]
		public string Password;

		/// <summary>
		/// Constructs a new Oracle connection string.
		/// </summary>
		/// <param name="host">Host server.</param>
		/// <param name="uid">User login name.</param>
		/// <param name="pwd">User login password, or an empty string otherwise.</param>
		public OraDbString(string host, string uid, string pwd)
		{
			this.Host	= host;
			this.UserId	= uid;
			this.Password = pwd;
		}

		/// <summary>Format and return Oracle connection string</summary>
		/// <returns>Well formed Oracle connection string.</returns>
		public override string ToString()
		{
			// The provider is fixed to MSDAORA.1, so a Provider key passed to Parse is ignored.
			// Example: host "orcl", user "u", password "p" gives "Provider=MSDAORA.1;Data
			// Source=orcl;User ID=u;Password=p;Persist Security Info=False".
			return string.Format(
				"Provider=MSDAORA.1;Data Source={0};User ID={1};Password={2};Persist Security Info=False"
				,Host
				,UserId
				,Password);
		}

		/// <summary>Implicit cast operator.</summary>
		public static implicit operator string(OraDbString s)
		{
			return s.ToString();
		}

		/// <summary>Overrides base method.</summary>
		public override bool Equals(object o)
		{
			try
			{
				// The cast throws for null or any other type, and the catch turns that into false.
				return this == (OraDbString)o;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>Overrides base method.</summary>
		public override int GetHashCode()
		{
			// A null field, as Parse leaves for absent keys, hashes as an empty one.
			return ((Host ?? "").GetHashCode() + (UserId ?? "").GetHashCode() + (Password ?? "").GetHashCode());
		}

		/// <summary>Equality operator.</summary>
		public static bool operator == (OraDbString s1, OraDbString s2)
		{
			return (
				String.Equals(s1.Host, s2.Host)
				&& String.Equals(s1.UserId, s2.UserId)
				&& String.Equals(s1.Password, s2.Password));
		}

		/// <summary>Inequality operator.</summary>
		public static bool operator != (OraDbString s1, OraDbString s2)
		{
			return (
				!String.Equals(s1.Host, s2.Host)
				|| !String.Equals(s1.UserId, s2.UserId)
				|| !String.Equals(s1.Password, s2.Password));
		}

		/// <summary>
		/// <para>Constructs an instance of this structure from a well formed connection string.</para>
		/// </summary>
		/// <param name="dbs">A valid Oracle connection string.</param>
		/// <returns><c>OraDbString</c> instance.</returns>
		public static OraDbString Parse(string dbs)
		{
			string pHost	= null;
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
					// A Provider key falls to the default case and is dropped.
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

						default:			// ignore
							break;
					}
				}
			}

			return new OraDbString(pHost, pUid, pPass);
		}
	}
}
