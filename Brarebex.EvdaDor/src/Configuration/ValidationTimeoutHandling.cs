namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// What happens to a mail when the gateway role does not validate it in time.
	/// </summary>
	public enum ValidationTimeoutHandling
	{
		RejectTemporarily
	}
}
