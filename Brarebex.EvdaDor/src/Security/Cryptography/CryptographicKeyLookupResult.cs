using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using InfiniTec.Collection.Generic;

using Brarebex.Net;
using Brarebex.EvdaDor.Security.KeyManagement;

namespace Brarebex.EvdaDor.Security.Cryptography
{
    /// <summary>
    /// Contains a key lookup result.
    /// </summary>
    public sealed class CryptographicKeyLookupResult
    {
        /// <summary>
        /// Address the lookup was made for.
        /// </summary>
        public EmailAddress Address { get; private set; }

        /// <summary>
        /// Result of the lookup.
        /// </summary>
        public IReadOnlyCollection<X509Certificate2> Certificates { get; private set; }

        /// <summary>
        /// Result of the lookup.
        /// </summary>
        public IReadOnlyCollection<SerializedPgpKey> PgpKeys { get; private set; }

        /// <summary>
        /// Constructor to create <see cref="CryptographicKeyLookupResult"/>
        /// </summary>
        /// <param name="address"></param>
        /// <param name="certificates">If the lookup provider can find certificates</param>
        /// <param name="pgpKeys">If the lookup provider can find PGP keys</param>
        public CryptographicKeyLookupResult(EmailAddress address, IEnumerable<X509Certificate2> certificates, IEnumerable<SerializedPgpKey> pgpKeys)
        {
            Address = address ?? throw new ArgumentNullException(nameof(address));
            // Each sequence is read once here so a lazy query is not re-run. Null sequences are
            // rejected, while empty ones are allowed and mean nothing was found.
            Certificates = certificates?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(certificates));
            PgpKeys = pgpKeys?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(pgpKeys));
        }

        /// <summary>
        /// Creates an instance of <see cref="CryptographicKeyLookupResult"/> that contains no keys at all
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public static CryptographicKeyLookupResult Empty(EmailAddress address)
        {
            // Empty sequences are passed rather than null because the constructor rejects null
            // collections.
            return new CryptographicKeyLookupResult(address, Enumerable.Empty<X509Certificate2>(), Enumerable.Empty<SerializedPgpKey>());
        }
    }
}
