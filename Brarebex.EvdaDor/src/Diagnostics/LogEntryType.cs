namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// The type of a log entry.
	/// </summary>
	public enum LogEntryType
	{
		Information,
		Warning,
		Error
	}
}
