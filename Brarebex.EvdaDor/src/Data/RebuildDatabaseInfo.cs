namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Adds only the rebuild or drop choice to the connection and admin login.
	/// </summary>
	public sealed class RebuildDatabaseInfo : DatabaseConfigurationInfo
	{
		/// <summary>
		/// The rebuild/drop behaviour for the configured database.
		/// </summary>
		public DatabaseBuildBehaviour BuildBehaviour { get; set; }
	}
}
