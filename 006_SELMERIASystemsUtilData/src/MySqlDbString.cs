using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	/// <summary>
	/// Constructing MySql connection
	/// </summary>
	[Serializable]
	public struct MySqlDbString : IDbString
	{
		/// <summary>
		/// The specific connection string for MySql
		/// </summary>
		/// <param name="host">Host of MySql server</param>
		/// <param name="db">Database name</param>
		/// <param name="uid">User id</param>
		/// <param name="pwd">Password</param>
		public MySqlDbString(string host, string db, string uid, string pwd)
		{
			Host = host;
			Database = db;
			UserId = uid;
			Password = pwd;
		}
	
		/// <summary>
		/// Override ToString method
		/// </summary>
		/// <returns>Return the connection string</returns>
		public override string ToString()
		{
			// Every field is written even when null, giving an empty value such as "Password=;".
			return String.Format(
				"Provider=MySQLProv; Data Source={0}; Host={1}; User ID={2}; Password={3}; Command Logging=false",
				Database, Host, UserId, Password);
		}
	
		/// <summary>
		/// Cast to string
		/// </summary>
		/// <param name="s"></param>
		/// <returns>The connection string</returns>
		public static implicit operator string(MySqlDbString s)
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
				return (this == (MySqlDbString) o);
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
			// Throws NullReferenceException if any field is null, as Parse leaves unmatched keys
			// null.
			return
				(this.Host).GetHashCode()+
				(this.Database).GetHashCode()+
				(this.UserId).GetHashCode()+
				(this.Password).GetHashCode();
		}
	
		public static bool operator== (MySqlDbString s1,MySqlDbString s2)
		{
			// All four fields are compared; a null field on s1 throws rather than returning false.
			return
				(s1.Host.Equals(s2.Host)&&
				(s1.Database.Equals(s2.Database)&&
				(s1.UserId.Equals(s2.UserId)&&
				(s1.Password.Equals(s2.Password)))));
		}
	
		public static bool operator!= (MySqlDbString s1,MySqlDbString s2)
		{
			return
				(!s1.Host.Equals(s2.Host)||
				(!s1.Database.Equals(s2.Database)||
				(!s1.UserId.Equals(s2.UserId)||
				(!s1.Password.Equals(s2.Password)))));
		}
	
		[XmlAttribute("host")]
		public string Host;
		[XmlAttribute("database")]
		public string Database;
		[XmlAttribute("userid")]
		public string UserId;
		[XmlAttribute("password")]
		public string Password;
	
		/// <summary>
		/// parse db infomation from string
		/// </summary>
		/// <param name="dbs">db string</param>
		/// <returns>MySqlDbString</returns>
		public static MySqlDbString Parse(string dbs)
		{
			string __host = null;
			string __database = null;
			string __uid = null;
			string __pwd = null;
	
			if (dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length - 1);
	
			// Only segments with exactly one '=' are used; "user" is an alias accepted here but
			// not by the other parsers.
			foreach (string _seg in dbs.Split(';'))
			{
				string[] __arr = _seg.Split('=');
	
				if (__arr.Length == 2)
				{
					switch (__arr[0].Trim().ToLower())
					{
						case "server":
							__host = __arr[1].Trim();
							break;
						case "host":
							__host = __arr[1].Trim();
							break;
						case "database":
							__database = __arr[1].Trim();
							break;
						case "data source":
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
						case "user":
							__uid = __arr[1].Trim();
							break;
						case "password":
							__pwd = __arr[1].Trim();
							break;
						case "pwd":
							__pwd = __arr[1].Trim();
							break;
					}
				}
			}
	
			return new MySqlDbString(__host, __database, __uid, __pwd);
		}
	}
}
