namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// The severity of an issue.
	/// </summary>
	public enum Severity
	{
		Information,
		Warning,
		Error
	}
}
