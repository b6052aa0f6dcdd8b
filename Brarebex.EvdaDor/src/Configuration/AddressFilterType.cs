namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// The kind of a sender or recipient address; Any (the default) is not checked.
	/// </summary>
	public enum AddressFilterType
	{
		Any = 0,
		LocalAddress,
		LocalDomain,
		External
	}
}
