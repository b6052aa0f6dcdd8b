using System;

namespace Brarebex.EvdaDor.Legal
{
    /// <summary>
    /// What a user may do with De-Mail.
    /// </summary>
    [Flags]
    public enum DeMailPermissions
    {
        None = 0
    }
}
