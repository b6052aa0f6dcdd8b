using System;

namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Represents a settings object containing information needed to fix excessive permissions in the database.
	/// </summary>
	[Serializable]
	public class FixPermissionSettings
	{
		/// <summary>
		/// The login is not checked for null even when a fix is requested.
		/// </summary>
		public FixPermissionSettings(bool fixDatabasePermission, DatabaseAuthentication databaseAuthentication)
		{
			FixDatabasePermission = fixDatabasePermission;
			DatabaseAuthentication = databaseAuthentication;
		}

		/// <summary>
		/// Gets or sets a value if the database owner should be changed to the virtual server account.
		/// </summary>
		public bool FixDatabasePermission { get; set; }

		/// <summary>
		/// Gets or sets SQL-Server login information to allow modification of database server settings.
		/// </summary>
		public DatabaseAuthentication DatabaseAuthentication { get; set; }
	}
}
