namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// The virus verdict of a mail classification.
	/// </summary>
	public enum VirusClassification
	{
		None
	}
}
