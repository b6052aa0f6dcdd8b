/*
 * Holds one ARC "dkim" authentication result as typed fields: the header.d domain, the header.s
 * selector, the header.a algorithm and the DKIM verdict. TryParseAuthenticationResult reads them
 * from a generic AuthenticationResult and turns the literal "none" or an empty value into null.
 * ToAuthenticationResult turns null back into "none", so a parse followed by a rebuild reproduces
 * those values.
 */
using System;
using System.Linq;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class ArcDkimAuthenticationResult : ArcAuthenticationResult
    {
        private const string None = "none";
        private const string Rfc5322FromDomainFieldName = "header.d";
        private const string SelectorFieldName = "header.s";
        private const string AlgorithmFieldName = "header.a";
        internal const string AuthenticationIdentifier = "dkim";

        public string Domain { get; }
        public string Selector { get; }
        public string Algorithm { get; }
        public DkimAuthenticationResult Result { get; }

        public ArcDkimAuthenticationResult(
            string domain, 
            string selector, 
            string algorithm,
            DkimAuthenticationResult result)
        {
            Domain = domain;
            Selector = selector;
            Algorithm = algorithm;
            Result = result;
        }

        public static bool TryParseAuthenticationResult(AuthenticationResult ar, out ArcAuthenticationResult result)
        {
            result = null;

            // The verdict is parsed first; if it is not a DkimAuthenticationResult value, the
            // whole parse fails and no property is looked at.
            if (!Enum<DkimAuthenticationResult>.TryParse(ar.Result, out var dkimResult, true))
            {
                return false;
            }

            // Property names match ignoring case and the first match wins; "none" is compared
            // exactly, so "None" is kept as a real domain.
            var domain = ar.Properties.FirstOrDefault(e => Rfc5322FromDomainFieldName.Equals(e.Name, StringComparison.OrdinalIgnoreCase)).Value;
            if (domain.IsNullOrEmpty() || domain == None)
            {
                domain = null;
            }

            var selector = ar.Properties.FirstOrDefault(e => SelectorFieldName.Equals(e.Name, StringComparison.OrdinalIgnoreCase)).Value;
            if (selector.IsNullOrEmpty() || selector == None)
            {
                selector = null;
            }

            var algorithm = ar.Properties.FirstOrDefault(e => AlgorithmFieldName.Equals(e.Name, StringComparison.OrdinalIgnoreCase)).Value;
            if (algorithm.IsNullOrEmpty() || algorithm == None)
            {
                algorithm = null;
            }

            result = new ArcDkimAuthenticationResult(domain, selector, algorithm, dkimResult);
            return true;
        }

        public override string ToString()
        {
            return $"{nameof(Domain)}: {Domain}, {nameof(Selector)}: {Selector}, {nameof(Algorithm)}: {Algorithm}, {nameof(Result)}: {Result}";
        }

        public override AuthenticationResult ToAuthenticationResult()
        {
            // Always emits all three properties: a result with Domain null, Selector "s1" and
            // Algorithm "rsa-sha256" yields header.d=none, header.s=s1 and header.a=rsa-sha256.
            return new AuthenticationResult(
                AuthenticationIdentifier,
                Result.ToString(),
                null,
                new []
                {
                    (Rfc5322FromDomainFieldName, Domain ?? None),
                    (SelectorFieldName, Selector ?? None),
                    (AlgorithmFieldName, Algorithm ?? None)
                });
        }
    }
}
