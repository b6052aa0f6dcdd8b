namespace Brarebex.EvdaDor.Cyren
{
	/// <summary>
	/// The spam verdict of a mail classification.
	/// </summary>
	public enum SpamClassification
	{
		None
	}
}
