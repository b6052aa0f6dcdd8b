namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How an address rewriting entry rewrites the recipient of inbound mails.
    /// </summary>
    public enum InboundMailRewritingBehavior
    {
        DoNothing = 0,
        RewriteToInternalAddress,
        RewriteToAlternativeInternalAddress
    }
}
