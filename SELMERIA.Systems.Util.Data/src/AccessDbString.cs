/*
 * Holds an Access database file name with an optional user id and password. ToString, or the
 * implicit string conversion, turns them into a Jet 4.0 OLE DB connection string, and Parse reads
 * such a string back. Equality and inequality compare only FileName, so two values that differ
 * only in user or password count as equal. Fields left null are omitted from the built string.
 */
using System;
using System.Xml.Serialization;

namespace SELMERIA.Systems.Util.Data
{
	public struct AccessDbString : IDbString
	{
		public AccessDbString(string filename)
		{
			FileName = filename;
			UserId = null;
			Password = null;
		}
	
		public AccessDbString(string filename, string uid)
		{
			FileName = filename;
			UserId = uid;
			Password = null;
		}
	
		public AccessDbString(string filename, string uid, string pwd)
		{
			FileName = filename;
			UserId = uid;
			Password = pwd;
		}
	
		/// <summary>
		/// Each optional part is appended only when it is non-null. For FileName "a.mdb" and UserId
		/// "u" the result is "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=a.mdb;User Id=u;".
		/// </summary>
		public override string ToString()
		{
			string v = String.Format("Provider=Microsoft.Jet.OLEDB.4.0; Data Source={0};", FileName);
			if (UserId != null)
				v += String.Format("User Id={0};", UserId);
			if (Password != null)
				v += String.Format("Password={0};", Password);
			return v;
		}
	
		public static implicit operator string(AccessDbString s)
		{
			return s.ToString();
		}
	
		/// <summary>
		/// An argument that is null or not an AccessDbString makes the unboxing cast throw, which
		/// is caught and returned as false.
		/// </summary>
		public override bool Equals(object o)
		{
			try 
			{
				return (this == (AccessDbString) o);
			}
			catch 
			{
				return false;
			}
		}
	
		public override int GetHashCode()
		{
			return base.GetHashCode()+(FileName ?? "").GetHashCode();
		}
	
		public static bool operator== (AccessDbString s1,AccessDbString s2)
		{
			// String.Equals takes a null FileName, as after parsing a string with no data source key.
			return (String.Equals(s1.FileName, s2.FileName));
		}
	
		public static bool operator!= (AccessDbString s1,AccessDbString s2)
		{
			return (!String.Equals(s1.FileName, s2.FileName));
		}
	
		[XmlAttribute("filename")]
		public string FileName;
		[XmlAttribute("userid")]
		public string UserId;
		[XmlAttribute("password")]
		public string Password;

		/// <summary>
		/// parse db string from stirng
		/// </summary>
		/// <param name="dbs"></param>
		/// <returns></returns>
		public static AccessDbString Parse(string dbs)
		{
			string __filename = null;
			string __uid = null;
			string __pwd = null;
	
			// dbs must not be null, and only one trailing semicolon is dropped.
			if (dbs.EndsWith(";"))
				dbs = dbs.Substring(0, dbs.Length - 1);
	
			// Each segment is split on its first '=' only, so a value may contain '='; later keys
			// overwrite earlier ones.
			foreach (string _seg in dbs.Split(';'))
			{
				string[] __arr = _seg.Split(new char[] {'='}, 2);
	
				// Empty segments and segments without '=' are skipped. Keys are trimmed and
				// lowercased and values trimmed, so "Data Source = x.mdb" gives FileName "x.mdb",
				// while unknown keys such as Provider are ignored.
				if (__arr.Length == 2)
				{
					switch (__arr[0].Trim().ToLower())
					{
						case "data source":
							__filename = __arr[1].Trim();
							break;
						case "database":
							__filename = __arr[1].Trim();
							break;
						case "dbq":
							__filename = __arr[1].Trim();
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
						case "database password":
							__pwd = __arr[1].Trim();
							break;
						case "pwd":
							__pwd = __arr[1].Trim();
							break;
					}
				}
			}
	
			return new AccessDbString(__filename, __uid, __pwd);
		}
	}
}
