/*
 * Holds the outcome of checking a DKIM signature: the failure value plus, when known, the
 * authenticated domain, signature time, algorithm and selector. All properties are get-only, so a
 * result can't change after construction. Two shared static instances cover the missing-header and
 * unparsable-header cases and leave every optional value null.
 */
using System;

namespace Brarebex.EvdaDor.MailValidation
{
    public class DkimValidationResult
    {
        public static DkimValidationResult NoHeaderPresent { get; } = new DkimValidationResult(DkimSignatureFailures.NoDkimHeader);
        public static DkimValidationResult InvalidHeader { get; } = new DkimValidationResult(DkimSignatureFailures.InvalidDkimHeader);
        public DkimSignatureFailures Failures { get; }
        public DateTime? SignatureTime { get; }
        public string AuthenticatedDomain { get; }
        public Dmarc.DkimAlgorithm? SignatureAlgorithm { get;}
        public string Selector { get; }

        public DkimValidationResult(DkimSignatureFailures failures, string authenticatedDomain = null, DateTime? signatureTime = null, Dmarc.DkimAlgorithm? signatureAlgorithm = null, string selector = null)
        {
            Failures            = failures;
            AuthenticatedDomain = authenticatedDomain;
            SignatureTime       = signatureTime;
            SignatureAlgorithm  = signatureAlgorithm;
            Selector = selector;
        }

        /// <summary>
        /// Leaves out SignatureAlgorithm and Selector. A null SignatureTime or domain prints as
        /// empty text.
        /// </summary>
        public override string ToString()
        {
            return $"{nameof(Failures)}: {Failures}, {nameof(SignatureTime)}: {SignatureTime}, {nameof(AuthenticatedDomain)}: {AuthenticatedDomain}";
        }
    }
}
