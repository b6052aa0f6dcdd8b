namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// How the user ids of a PGP signer key match the originator of the mail.
    /// </summary>
    public enum PgpSignerAddressMatching
    {
        None,
        Domain,
        Address,
    }
}
