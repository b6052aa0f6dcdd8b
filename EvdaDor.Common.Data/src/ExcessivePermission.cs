using System;

namespace EvdaDor.Common.Data
{
	/// <summary>
	/// Represents a permission claimed by the EvdaDor user that is not needed / should not be present. A best practice recommendation.
	/// </summary>
	public sealed partial class ExcessivePermission
	{
		/// <summary>
		/// Gets a permission indicator for the server role  "ServerRole" claimed by the EvdaDor user.
		/// </summary>
		public static readonly ExcessivePermission ServerRoles = new ExcessivePermission(ExcessivePermissionType.ServerRole, null) { Description = "assigned to server-level roles" };

		/// <summary>
		/// Gets a permission indicator for the database role "dbcreator" claimed by the EvdaDor user for the database with the provided name.
		/// </summary>
		public static ExcessivePermission ForDatabase(string databaseName)
		{
			// A null or empty name is rejected, so DatabaseName is null only for the shared ServerRoles
			// instance.
			if (string.IsNullOrEmpty(databaseName))
				throw new ArgumentException("Value cannot be null or empty.", nameof(databaseName));

			return new ExcessivePermission(ExcessivePermissionType.DatabaseRole, databaseName) { Description = "assigned to database-level roles" };
		}

		/// <summary>
		/// Gets the name of the database – will be "null" in case this permission indicates a problem with a server role.
		/// </summary>
		public string DatabaseName { get; }

		/// <summary>
		/// Gets the type of the permission indicator (currently up to 1 database and 1 role permission indicator is returned on a request).
		/// </summary>
		public ExcessivePermissionType Type { get; }

		/// <summary>
		/// Private so that instances come only from ServerRoles and ForDatabase, which keeps type
		/// and database name consistent.
		/// </summary>
		private ExcessivePermission(ExcessivePermissionType type, string databaseName)
		{
			DatabaseName = databaseName;
			Type = type;
		}
	}
}
