/*
 * Describes one certificate store by its id, with sequences of certificate and PGP key strings.
 * The type is marked obsolete as an error and is built only through its private Json.NET
 * constructor.
 */
using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Security;

namespace Brarebex.EvdaDor.Replication
{
    [Serializable]
    [Obsolete( "Obsoleted in 14.0", true )]
    public class StoreSummary
    {
        [Newtonsoft.Json.JsonConstructor]
        private StoreSummary(CertificateStoreId storeId, IEnumerable<string> certificates, IEnumerable<string> pgpKeys)
        {
            StoreId = storeId;
            // Both sequences are required, and a null for either throws ArgumentNullException.
            // Certificates is checked first, so when both are null the exception names
            // certificates.
            var materializedCertificates = certificates?.MaterializeIfRequired();
            Certificates = materializedCertificates ?? throw new ArgumentNullException(nameof(certificates));

            var materializedPgpKeys = pgpKeys?.MaterializeIfRequired();
            PgpKeys = materializedPgpKeys ?? throw new ArgumentNullException(nameof(pgpKeys));
        }

        public CertificateStoreId StoreId { get; private set; }
        public IEnumerable<string> Certificates { get; private set; }
        public IEnumerable<string> PgpKeys { get; private set; }
    }
}
