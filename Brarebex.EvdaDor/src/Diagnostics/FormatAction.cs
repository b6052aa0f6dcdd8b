namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Receives the format string of an issue text and the values for its placeholders.
	/// </summary>
	public delegate void FormatAction(string format, params object[] args);
}
