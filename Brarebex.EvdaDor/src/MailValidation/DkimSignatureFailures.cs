using System;
namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The failures found in a DKIM signature; None when it is valid.
    /// </summary>
    [Flags]
    public enum DkimSignatureFailures
    {
        None = 0,
        NoDkimHeader = 1,
        InvalidDkimHeader = 2,
    }
}
