namespace Brarebex.EvdaDor.Data
{
	/// <summary>
	/// Why an automatic user import could not import a user.
	/// </summary>
	public enum AutomaticUserImportIssue
	{
		Missing,
		Duplicate
	}
}
