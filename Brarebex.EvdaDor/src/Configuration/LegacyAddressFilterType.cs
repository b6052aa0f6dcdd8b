namespace Brarebex.EvdaDor.Configuration
{
	/// <summary>
	/// The address filter type of configurations before version 10; see LegacyAddressFilterConfigurationElement.MigratedType.
	/// </summary>
	public enum LegacyAddressFilterType
	{
		Any = 0,
		LocalAddress,
		LocalDomain
	}
}
