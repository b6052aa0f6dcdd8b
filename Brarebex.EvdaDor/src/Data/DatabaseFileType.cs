namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// The type of a file in sys.database_files.
	/// </summary>
	public enum DatabaseFileType
	{
		Rows = 0,
		Log = 1
	}
}
