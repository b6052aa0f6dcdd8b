/*
 * Which action a web portal content filter falls back to: the one for untrusted mails or the one
 * for trusted mails.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum WebPortalContentFilterActionFallback
    {
        None,
        ActionForUntrustedMails,
        ActionForTrustedMails
    }
}
