using System.Xml.Serialization;
using SELMERIA.Systems.Util.Data;

namespace SELMERIA.Systems.Util.Data.Config
{
	/// <summary>
	/// Named connection consists of name and <see cref="IDbString" />
	/// </summary>
	internal class NamedConnection
	{
		/// <summary>
		/// Both values are fixed at construction and only exposed through getters.
		/// </summary>
		public NamedConnection(string name, IDbString dbs)
		{
			this.name = name;
			this.dbs = dbs;
		}
	
		private IDbString dbs;
	
		public IDbString DatabaseString {
			get { return dbs; }
		}
	
		private string name;
	
		public string Name {
			get { return name; }
		}
	}
}
