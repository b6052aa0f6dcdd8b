namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// The state of a database that a database test found.
	/// </summary>
	public enum DatabaseState
	{
		Ok,
		ConnectionError
	}
}
