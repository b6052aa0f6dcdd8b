using System;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Marks a string or collection that must not be empty.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NonEmptyAttribute : Attribute
    {
    }
}
