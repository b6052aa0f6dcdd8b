namespace Brarebex.EvdaDor.MessageTracking
{
	/// <summary>
	/// The action an IP reputation query recommends for the connecting address.
	/// </summary>
	public enum IpReputationAction
	{
		None
	}
}
