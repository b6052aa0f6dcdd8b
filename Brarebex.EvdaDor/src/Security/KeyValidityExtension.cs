using System;
using System.ComponentModel;

using Brarebex.EvdaDor.Security.Cryptography;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Represents an extension class used for things concerning <see cref="KeyValidity"/>
    /// </summary>
    public static class KeyValidityExtension
    {
        /// <summary>
        /// Checks if a certificate fits the given validity
        /// </summary>
        /// <param name="validity">Type of validity</param>
        /// <param name="certificate">Certificate to check for the specified validity type</param>
        /// <returns>If the certificate matches the given validity status</returns>
        public static bool Matches(this KeyValidity validity, IX509CertificateInfo certificate)
        {
            // Each case reads Time.Now() on its own, so a single check can see slightly different
            // instants across its comparisons.
            switch (validity)
            {
                case KeyValidity.None:
                case KeyValidity.All:
                    return true;
                case KeyValidity.Expired:
                    // A certificate whose NotAfter is exactly now is not yet expired; it falls
                    // into the two "expires within" ranges instead.
                    return certificate.NotAfter < Time.Now();
                case KeyValidity.ExpiresWithinOneMonth:
                    // Both bounds are inclusive. A certificate ending in three days matches both
                    // the one-month and the one-week filter.
                    return certificate.NotAfter >= Time.Now() && certificate.NotAfter <= Time.Now().AddMonths(1);
                case KeyValidity.ExpiresWithinOneWeek:
                    return certificate.NotAfter >= Time.Now() && certificate.NotAfter <= Time.Now().AddDays(7);
                case KeyValidity.NotYetValid:
                    return certificate.NotBefore > Time.Now();
                case KeyValidity.Valid:
                    // Both bounds are strict here, so a certificate at exactly NotBefore or
                    // NotAfter counts as neither valid nor expired.
                    return certificate.NotBefore < Time.Now() && certificate.NotAfter > Time.Now();
            }

            // Enum values outside the known set are rejected instead of matching silently.
            throw new InvalidEnumArgumentException(nameof(validity), (int)validity, typeof(KeyValidity));
        }
    }
}
