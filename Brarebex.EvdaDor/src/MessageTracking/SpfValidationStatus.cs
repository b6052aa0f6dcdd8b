namespace Brarebex.EvdaDor.MessageTracking
{
	/// <summary>
	/// Whether the SPF check of a mail was performed.
	/// </summary>
	public enum SpfValidationStatus
	{
		NotPerformed,
		Performed
	}
}
