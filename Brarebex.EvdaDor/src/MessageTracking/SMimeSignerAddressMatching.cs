namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How the addresses of an S/MIME signer certificate match the originator of the mail.
    /// </summary>
    public enum SMimeSignerAddressMatching
    {
        None,
        Domain,
        Address,
    }
}
