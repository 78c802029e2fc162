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
			// A null field, as Parse leaves for unmatched keys, hashes as an empty one.
			return
				(this.Host ?? "").GetHashCode()+
				(this.Database ?? "").GetHashCode()+
				(this.UserId ?? "").GetHashCode()+
				(this.Password ?? "").GetHashCode();
		}
	
		public static bool operator== (MySqlDbString s1,MySqlDbString s2)
		{
			// All four fields are compared; String.Equals takes null fields.
			return
				(String.Equals(s1.Host, s2.Host)&&
				(String.Equals(s1.Database, s2.Database)&&
				(String.Equals(s1.UserId, s2.UserId)&&
				(String.Equals(s1.Password, s2.Password)))));
		}
	
		public static bool operator!= (MySqlDbString s1,MySqlDbString s2)
		{
			return
				(!String.Equals(s1.Host, s2.Host)||
				(!String.Equals(s1.Database, s2.Database)||
				(!String.Equals(s1.UserId, s2.UserId)||
				(!String.Equals(s1.Password, s2.Password)))));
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
	
			// Segments are split on their first '=' only, so a value may contain '='.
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
