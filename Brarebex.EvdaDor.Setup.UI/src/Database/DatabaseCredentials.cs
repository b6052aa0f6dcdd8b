/*
 * Pair of admin and runtime credentials; the parameterless constructor gives both properties a
 * credential with null name and password, so neither property starts out null.
 */
namespace Brarebex.EvdaDor.Setup.UI.Database
{
	public class DatabaseCredentials
	{
		public DatabaseUser.Credential AdminUser { get; set; }

		public DatabaseUser.Credential RuntimeUser { get; set; }

		public DatabaseCredentials()
		{
			AdminUser = new DatabaseUser.Credential(null, null);
			RuntimeUser = new DatabaseUser.Credential(null, null);
		}

		public DatabaseCredentials(DatabaseUser.Credential adminUser, DatabaseUser.Credential runtimeUser)
		{
			AdminUser = adminUser;
			RuntimeUser = runtimeUser;
		}
	}
}
