/*
 * Immutable bundle of a server location, a set of credentials and a database name, which the view
 * models load from and save to.
 */
namespace Brarebex.EvdaDor.Setup.UI.Database
{
	public class DatabaseConfiguration
	{
		public string DatabaseName { get; }

		public DatabaseLocation Location { get; }

		public DatabaseCredentials Credentials { get; }

		public DatabaseConfiguration(DatabaseLocation location, DatabaseCredentials credentials, string databaseName)
		{
			Location = location;
			Credentials = credentials;
			DatabaseName = databaseName;
		}
	}
}
