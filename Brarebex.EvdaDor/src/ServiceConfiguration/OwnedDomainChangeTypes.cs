/*
 * Owned domain change flags, so Add | Remove is 3 for both.
 */
using System;

namespace Brarebex.EvdaDor.ServiceConfiguration
{
    [Flags]
    public enum OwnedDomainChangeTypes
    {
        None = 0,
        Add = 1,
        Remove = 2
    }
}
