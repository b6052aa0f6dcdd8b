/*
 * SMTP content filter action: Remove (1) or Block (2), with None at zero.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public enum SmtpContentFilterActionType
    {
        None = 0,
        Remove = 1,
        Block = 2
    }
}
