namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Whether a configured database is rebuilt or dropped.
	/// </summary>
	public enum DatabaseBuildBehaviour
	{
		Rebuild,
		Drop
	}
}
