/*
 * Holds one ARC "dmarc" authentication result, made of the verdict and the header.from domain;
 * parsing reads them from a generic AuthenticationResult and ToAuthenticationResult writes them
 * back.
 */
using System;
using System.Linq;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class ArcDmarcAuthenticationResult : ArcAuthenticationResult
    {
        internal const string AuthenticationIdentifier = "dmarc";
        private const string Rfc5322HeaderFromPropertyName = "header.from";

        public string HeaderFrom { get; }
        public DmarcAuthenticationResult Result { get; }

        public static bool TryParseAuthenticationResult(AuthenticationResult ar, out ArcAuthenticationResult result)
        {
            result = null;

            // A result text that is not a DmarcAuthenticationResult value makes the parse fail
            // with result null.
            if (!Enum<DmarcAuthenticationResult>.TryParse(ar.Result, out var dmarcResult, true))
            {
                return false;
            }

            // The first property named header.from, in any case, is used; unlike the DKIM parser,
            // "none" and empty values are kept as read, not turned into null.
            var headerFrom = ar.Properties.FirstOrDefault(e => Rfc5322HeaderFromPropertyName.Equals(e.Name, StringComparison.OrdinalIgnoreCase)).Value;
            result = new ArcDmarcAuthenticationResult(headerFrom, dmarcResult);
            return true;
        }

        public ArcDmarcAuthenticationResult(string headerFrom, DmarcAuthenticationResult result)
        {
            HeaderFrom = headerFrom;
            Result = result;
        }

        public override string ToString()
        {
            return $"{nameof(HeaderFrom)}: {HeaderFrom}, {nameof(Result)}: {Result}";
        }

        public override AuthenticationResult ToAuthenticationResult()
        {
            // A null or empty HeaderFrom emits no header.from property rather than a placeholder.
            return new AuthenticationResult(
                AuthenticationIdentifier,
                Result.ToString(),
                null,
                string.IsNullOrEmpty(HeaderFrom) ? Array.Empty<(string, string)>() : new[] { (Rfc5322HeaderFromPropertyName, HeaderFrom) }
            );
        }
    }
}
