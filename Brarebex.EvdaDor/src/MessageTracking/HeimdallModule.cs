using System;
namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The modules of the threat analysis.
    /// </summary>
    [Flags]
    public enum HeimdallModule
    {
        None = 0,
        Email = 1,
        Attachment = 2,
        Url = 4,
    }
}
