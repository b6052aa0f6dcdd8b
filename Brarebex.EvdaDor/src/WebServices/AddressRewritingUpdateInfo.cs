namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Changes to the address rewriting of a mail address.
    /// </summary>
    public sealed class AddressRewritingUpdateInfo
    {
    }
}
