using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Contains helper methods for <see cref="X509Certificate2"/> class.
    /// </summary>
    internal static class X509Certificate2Extension
    {
        /// <summary>
        /// Gets the subject key identifier.
        /// </summary>
        /// <param name="certificate">The certificate with the subject key identifier extension.</param>
        /// <returns>The subject key identifier if the certificate contains it as extension, otherwise <c>null</c>.</returns>
        public static string GetSubjectKeyIdentifier(this X509Certificate2 certificate)
        {
            // The null check runs first, so a null certificate throws instead of returning null.
            if (certificate == null)
            {
                throw new ArgumentNullException(nameof(certificate));
            }

            // Only the first subject key identifier extension is used; if none is present the
            // result is null.
            return certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().FirstOrDefault()
                              ?.SubjectKeyIdentifier;
        }
    }
}
