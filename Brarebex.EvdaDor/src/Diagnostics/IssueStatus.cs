namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Whether an issue is newly reported or resolved.
	/// </summary>
	public enum IssueStatus
	{
		New,
		Resolved
	}
}
