namespace Brarebex.EvdaDor.ServiceConfiguration
{
    /// <summary>
    /// Information on plus addresses (user+tag@domain) of the owned domains.
    /// </summary>
    public interface IPlusAddressInfoService
    {
    }
}
