/*
 * Action on a malicious sandboxed attachment: remove it or reject the mail permanently.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum SandboxMaliciousAttachmentAction
    {
        None,
        RemoveAttachment,
        RejectMailPermanently
    }
}
