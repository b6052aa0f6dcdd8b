/*
 * Represents the overall ARC chain verdict from an "arc" authentication result, and converts
 * between the generic AuthenticationResult and ArcChainStatus in both directions.
 */
using System;

namespace Brarebex.EvdaDor.MessageTracking
{
    public sealed class ArcArcAuthenticationResult : ArcAuthenticationResult
    {
        internal const string AuthenticationIdentifier = "arc";

        public ArcChainStatus ChainStatus { get; }

        public static bool TryParseAuthenticationResult(AuthenticationResult ar, out ArcAuthenticationResult result)
        {
            result = null;

            // If the result text does not parse as an ArcChainStatus, parsing fails and result
            // stays null; no properties are read.
            if (!Enum<ArcChainStatus>.TryParse(ar.Result, out var overallResult, true))
            {
                return false;
            }

            result = new ArcArcAuthenticationResult(overallResult);
            return true;
        }

        public ArcArcAuthenticationResult(ArcChainStatus chainStatus)
        {
            ChainStatus = chainStatus;
        }

        public override string ToString()
        {
            return $"{nameof(ChainStatus)}: {ChainStatus}";
        }

        public override AuthenticationResult ToAuthenticationResult()
        {
            // Writes the status name with no reason and no properties.
            return new AuthenticationResult(AuthenticationIdentifier, ChainStatus.ToString(), null, null);
        }
    }
}
