namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How the recipient of a mail fetched by POP3 is found.
    /// </summary>
    public enum Pop3RecipientAddressResolution
    {
        AlwaysUseAssociatedInternalMailAddress,
    }
}
