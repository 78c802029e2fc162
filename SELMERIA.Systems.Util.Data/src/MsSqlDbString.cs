using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Constructing .NET MS SQL connection
	/// </summary>
	[Serializable]
	public struct MsSqlDbString : IDbString
	{
		/// <summary>
		/// The connection string for Microsoft SQL Server in specific format
		/// </summary>
		/// <param name="host">Host of sql server</param>
		/// <param name="db">Database name</param>
		/// <param name="uid">User id</param>
		/// <param name="pwd">Password</param>
		public MsSqlDbString(string host, string db, string uid, string pwd)
		{
			Host = host;
			Database = db;
			UserId = uid;
			Password = pwd;
			Trusted = false;
			Timeout = 0;
		}
	
		public MsSqlDbString(string host, string db, string uid, string pwd, int timeout) : this(host, db, uid, pwd)
		{
			Timeout = timeout;
		}
		
		/// <summary>
		/// The connection string for Microsoft SQL Server in specific format
		/// </summary>
		/// <param name="host">Host of sql server</param>
		/// <param name="db">Database name</param>
		/// <param name="uid">User id</param>
		public MsSqlDbString(string host, string db, string uid, bool trusted)
		{
			Host = host;
			Database = db;
			UserId = uid;
			// Kept non-null so ToString does not take the integrated-security branch and equality
			// does not throw on Password.
			Password = ""; // not null !!
			Trusted = trusted;
			Timeout = 0;
		}
	
		public MsSqlDbString(string host, string db, string uid, bool trusted, int timeout) : this(host, db, uid, trusted)
		{
			Timeout = timeout;
		}
		
		/// <summary>
		/// Override ToString method
		/// </summary>
		/// <returns>Return the connection string</returns>
		public override string ToString()
		{
			string _cnstr = "";
	
			// Integrated security applies only when both UserId and Password are null; the trusted
			// constructor never gets here because Password is "".
			if (UserId == null && Password == null)
			{
				// integrate
				_cnstr = String.Format(
					"Integrated Security=SSPI; Persist Security Info=false; Initial Catalog={0}; Data Source={1};",
					Database, Host);
			}
			else if (Trusted)
			{
				_cnstr = String.Format(
					"Server={0}; Database={1}; Uid={2}; Trusted_Connection=Yes;",
					Host, Database, UserId);
			}
			else
			{
				_cnstr = String.Format(
					"Server={0}; Database={1}; Uid={2}; Pwd={3};",
					Host, Database, UserId, Password);
			}
	
			// Zero means no timeout key, leaving the driver default; for example Timeout 30
			// appends "Connect Timeout=30;".
			if (Timeout != 0)
			{
				_cnstr += "Connect Timeout="+Timeout+";";
			}
	
			return _cnstr;
		}
	
		/// <summary>
		/// Cast to string
		/// </summary>
		/// <param name="s"></param>
		/// <returns>The connection string</returns>
		public static implicit operator string(MsSqlDbString s)
		{
			return s.ToString();
		}
	
		/// <summary>
		/// Override equals to this
		/// </summary>
		/// <param name="o"></param>
		/// <returns></returns>
		public override bool Equals(object o)
		{
			try 
			{
				return (this == (MsSqlDbString) o);
			}
			catch 
			{
				return false;
			}
		}
	
		/// <summary>
		/// Override GetHashCode method
		/// </summary>
		/// <returns>the hash code as int</returns>
		public override int GetHashCode()
		{
			// Only Host adds to the code; the other hashes are computed but not added.
			int code = base.GetHashCode();
	
			if (this.Host != null)
				code += (this.Host).GetHashCode();
			if (this.Database != null)
				(this.Database).GetHashCode();
			if (this.UserId != null)
				(this.UserId).GetHashCode();
			if (this.Password != null)
				(this.Password).GetHashCode();
	
			return code;
		}
	
		public static bool operator== (MsSqlDbString s1,MsSqlDbString s2)
		{
			// String.Equals takes the null fields that Parse leaves for absent keys.
			return
				(String.Equals(s1.Host, s2.Host)&&
				(String.Equals(s1.Database, s2.Database)&&
				(String.Equals(s1.UserId, s2.UserId)&&
				(String.Equals(s1.Password, s2.Password)&&
				s1.Trusted == s2.Trusted && s1.Timeout == s2.Timeout))));
		}
	
		public static bool operator!= (MsSqlDbString s1,MsSqlDbString s2)
		{
			return
				(!String.Equals(s1.Host, s2.Host)||
				(!String.Equals(s1.Database, s2.Database)||
				(!String.Equals(s1.UserId, s2.UserId)||
				(!String.Equals(s1.Password, s2.Password)||
				s1.Trusted != s2.Trusted || s1.Timeout != s2.Timeout))));
		}
	
		/// <summary>
		/// The sql server name or ip
		/// </summary>
		[XmlAttribute("host")]
		public string Host;
		/// <summary>
		/// The database (initial catalog) name of sql server
		/// </summary>
		[XmlAttribute("database")]
		public string Database;
		/// <summary>
		/// The user id for sql server authentication
		/// </summary>
		[XmlAttribute("uid")]
		public string UserId;
		/// <summary>
		/// The password for sql serve4r authentication
		/// </summary>
		[XmlAttribute("pwd")]
		public string Password;
		[XmlAttribute("trusted")]
		public bool Trusted;
		[XmlAttribute("timeout")]
		public int Timeout;
	
		/// <summary>
		/// parse db string from stirng
		/// </summary>
		/// <param name="dbs">Database connection string</param>
		/// <returns>MsSqlDbString</returns>
		public static MsSqlDbString Parse(string dbs)
		{
			string __host = null;
			string __database = null;
			string __uid = null;
			string __pwd = null;
			int __timeout = 0;
	
			if (dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length - 1);
	
			foreach (string _seg in dbs.Split(';'))
			{
				string[] __arr = _seg.Split(new char[] {'='}, 2);
	
				if (__arr.Length == 2)
				{
					switch (__arr[0].Trim().ToLower())
					{
						case "server":
							__host = __arr[1].Trim();
							break;
						case "data source":
							__host = __arr[1].Trim();
							break;
						case "database":
							__database = __arr[1].Trim();
							break;
						case "catalog":
							__database = __arr[1].Trim();
							break;
						case "initial catalog":
							__database = __arr[1].Trim();
							break;
						case "user id":
							__uid = __arr[1].Trim();
							break;
						case "uid":
							__uid = __arr[1].Trim();
							break;
						case "username":
							__uid = __arr[1].Trim();
							break;
						case "password":
							__pwd = __arr[1].Trim();
							break;
						case "pwd":
							__pwd = __arr[1].Trim();
							break;
						case "connect timeout":
							int.TryParse(__arr[1].Trim(), out __timeout);
							break;
					}
				}
			}
	
			// A string without a password becomes a trusted connection with the parsed user id,
			// e.g. "Server=a;Database=b" gives Trusted true and Password "".
			if (__pwd == null)
				return new MsSqlDbString(__host, __database, __uid, true, __timeout);
			else
				return new MsSqlDbString(__host, __database, __uid, __pwd, __timeout);
		}
	}
}
