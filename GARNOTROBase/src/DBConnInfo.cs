/*
 * Bundles a database user, password, data source and connect string as public fields, set directly
 * or through the constructor.
 */
namespace GARNOTRO.Base {
	public class DBConnInfo {
		public string user;
		public string password;
		public string datasource;
		public string connectString;

		/// <summary>
		/// Leaves every field null until it is assigned.
		/// </summary>
		public DBConnInfo() { }
		public DBConnInfo(string user, string password, string datasource, string connectString) {
			this.user = user;
			this.password = password;
			this.datasource = datasource;
			this.connectString = connectString;
		}
	}
}
