/*
 * Base for typed ARC authentication results: TryParse sends a generic AuthenticationResult to the
 * subtype whose AuthenticationIdentifier equals its Method, and ToAuthenticationResult turns a
 * subtype back into the generic form.
 */
using Brarebex.EvdaDor.Serialization;

namespace Brarebex.EvdaDor.MessageTracking
{
    [JsonTypeInformation]
    public abstract class ArcAuthenticationResult
    {
        /// <summary>
        /// Each subtype rebuilds the generic result from its own fields.
        /// </summary>
        public abstract AuthenticationResult ToAuthenticationResult();

        public static bool TryParse(
            AuthenticationResult authenticationResult,
            out ArcAuthenticationResult result)
        {
            result = null;

            bool wasResultParsed;

            // A C# string switch compares exactly, so "dkim" matches but "DKIM" falls to the
            // default branch and returns false with result null.
            switch (authenticationResult.Method)
            {
                case ArcSpfAuthenticationResult.AuthenticationIdentifier:
                    wasResultParsed = ArcSpfAuthenticationResult.TryParseAuthenticationResult(authenticationResult, out result);
                    break;

                case ArcDmarcAuthenticationResult.AuthenticationIdentifier:
                    wasResultParsed = ArcDmarcAuthenticationResult.TryParseAuthenticationResult(authenticationResult, out result);
                    break;

                case ArcDkimAuthenticationResult.AuthenticationIdentifier:
                    wasResultParsed = ArcDkimAuthenticationResult.TryParseAuthenticationResult(authenticationResult, out result);
                    break;

                case ArcArcAuthenticationResult.AuthenticationIdentifier:
                    wasResultParsed = ArcArcAuthenticationResult.TryParseAuthenticationResult(authenticationResult, out result);
                    break;

                // An unknown method is not an error; callers just get false.
                default:
                    wasResultParsed = false;
                    break;
            }

            return wasResultParsed;
        }
    }
}
