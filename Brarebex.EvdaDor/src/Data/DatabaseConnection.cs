using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Identifies a connection to a database, including connection settings and authentication
	/// </summary>
	[Serializable]
	public class DatabaseConnection : Authentication
	{
		/// <summary>
		/// Gets or sets the name of the server to connect to.
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// Gets or sets the instance of SQL server to connect to.
		/// </summary>
		/// <remarks>
		/// This is optional. If not set, the default instance will be used.
		/// </remarks>
		public string InstanceName { get; set; }

		/// <summary>
		/// Gets or sets the database to connect to.
		/// </summary>
		/// <remarks>
		/// This is optional in most cases. If not set, the default database of the SQL login is used.
		/// </remarks>
		public string DatabaseName { get; set; }
	}
}
