/*
 * Exception for a certificate search that found nothing in a store. It records the search type,
 * the search value, the store name and the store location, and puts all four into its message.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    [Serializable]
    public sealed class CertificateNotFoundException : Exception
    {
        [NotNull]
        private readonly X509FindType _FindType;

        [NotNull]
        private readonly string _FindValue;

        [NotNull]
        private readonly string _StoreName;

        private readonly StoreLocation _StoreLocation;

        [NotNull]
        public string StoreName => _StoreName;

        public StoreLocation StoreLocation => _StoreLocation;

        [NotNull]
        public string FindValue => _FindValue;

        public X509FindType FindType => _FindType;



        /// <summary>
        /// Example: FindByThumbprint, value AB12, store My, LocalMachine gives "The certificate
        /// with the FindByThumbprint=AB12 was not found in the certificate store My, LocalMachine".
        /// </summary>
        public CertificateNotFoundException(X509FindType findType, [CanBeNull] object findValue, [NotNull] string storeName, StoreLocation storeLocation)

            : base(
                string.Format(
                    "The certificate with the {0}={1} was not found in the certificate store {2}, {3}", findType, findValue, storeName, storeLocation))
        {
            _FindType = findType;
            _StoreLocation = storeLocation;
            _StoreName = storeName;
            // A null find value is stored as the text "(null)", so FindValue is never null. The
            // message is built from the raw value, and string.Format renders a null argument as
            // empty text.
            _FindValue = findValue?.ToString() ?? "(null)";
        }
    }
}
