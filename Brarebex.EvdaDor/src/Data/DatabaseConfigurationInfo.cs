namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Groups the connection with a separate admin login, used for administrative access to the
	/// database.
	/// </summary>
	public class DatabaseConfigurationInfo
	{
		/// <summary>
		/// The database connection info.
		/// </summary>
		public DatabaseConnection DatabaseInfo { get; set; }

		/// <summary>
		/// The authentication for database admin accesses.
		/// </summary>
		public DatabaseAuthentication AdministrativeAuthentication { get; set; }
	}
}
