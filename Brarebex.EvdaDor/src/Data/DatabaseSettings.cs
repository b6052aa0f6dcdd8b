using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Holds basic database configuration values used to construct a database connection.
	/// </summary>
	/// <remarks>
	/// Typical SQL Server database string:
	///	Data Source=Server\Instance;Initial Catalog=DatabaseName;User ID=UserName;password = Password;Min Pool Size=1;Max Pool Size=200
	/// </remarks>
	[Serializable]
	public class DatabaseSettings : IDatabaseSettings
	{
		/// <summary>
		/// Gets or sets the server name used for connecting to the SQL server.
		/// </summary>
		public string ServerName { get; set; }

		/// <summary>
		/// Gets or sets the database name used for connecting to the SQL server.
		/// </summary>
		public string DatabaseName { get; set; }

		/// <summary>
		/// Gets or sets the user name used for connecting to the SQL server.
		/// </summary>
		public string UserName { get; set; }

		/// <summary>
		/// Gets or sets the password used for connecting to the SQL server.
		/// </summary>
		public string Password { get; set; }
	}
}
