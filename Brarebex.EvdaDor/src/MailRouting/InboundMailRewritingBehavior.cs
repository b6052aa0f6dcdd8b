namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How the recipient of an inbound mail to a rewritten external address is rewritten.
    /// </summary>
    public enum InboundMailRewritingBehavior
    {
        RewriteToInternalAddress,
        RewriteToAlternativeInternalAddress,
        DoNothing,
    }
}
