namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// The kind of threat the Cyren (Command) anti-virus engine detected.
	/// </summary>
	public enum CommandAntiVirusDetectionType
	{
		None
	}
}
