namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// How the match text of an address filter entry is applied: as a wildcard pattern, as a group name, or not at all.
	/// </summary>
	public enum AddressMatchType
	{
		Pattern,
		Group,
		None
	}
}
