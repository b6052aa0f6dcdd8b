/*
 * Flag set of mail directions, with a test for whether two sets overlap.
 */
using System;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Flags]
    public enum MailDirections
    {
        Inbound = 1,
        Outbound = 2,
        Internal = 4,
        All = Inbound | Outbound | Internal
    }

    public static class MailDirectionExtension
    {
        public static bool IsDirectionMatching(this MailDirections addinDirections, MailDirections ruleDirection)
        {
            // Any shared bit counts: Inbound|Outbound against Outbound gives 2, so true.
            return (addinDirections & ruleDirection) != 0;
        }
    }
}
