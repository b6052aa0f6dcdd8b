namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// How certain the Cyren (Command) anti-virus engine is about a detection.
	/// </summary>
	public enum CommandAntiVirusDetectionAccuracy
	{
		None
	}
}
