using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using InfiniTec.Collection.Generic;

namespace Brarebex.EvdaDor.Security.KeyManagement
{
    /// <summary>
    ///     Contains a S/MIME key pair or a certificate for signing
    /// </summary>
    public sealed class SMimeSignatureKey
    {
        /// <summary>
        ///     Creates a new instance of <see cref="SMimeSignatureKey" />
        /// </summary>
        /// <param name="signatureCertificate">
        ///     The certificate for signing. In case of a CSR Certificates you should add the full chain. This should include the
        ///     root certificate.
        /// </param>
        /// <param name="externalPrivateKey">The private key for signing, if required by the certificate</param>
        /// <param name="preferredEncryptionCertificate">
        ///     The certificate for encrypting the response. May be null or the same as
        ///     <paramref name="signatureCertificate" />
        /// </param>
        /// <param name="signatureCertificateChain">
        ///     Certificates required to validate the chain of the signature from the root
        ///     certificate authority.
        /// </param>
        public SMimeSignatureKey(X509Certificate2 signatureCertificate, byte[] externalPrivateKey, X509Certificate2 preferredEncryptionCertificate = null, IEnumerable<X509Certificate2> signatureCertificateChain = null)
        {
            // Only the signing certificate is required. The private key may be null when the
            // certificate itself carries one.
            SignatureCertificate = signatureCertificate ?? throw new ArgumentNullException(nameof(signatureCertificate));
            ExternalPrivateKey = externalPrivateKey;
            PreferredEncryptionCertificate = preferredEncryptionCertificate;
            // The chain is read once here, so a lazy sequence is not re-run on each access; a null
            // chain becomes an empty sequence and callers need no null check.
            SignatureCertificateChain = signatureCertificateChain?.Execute() ?? Enumerable.Empty<X509Certificate2>();
        }

        /// <summary>
        /// The certificate which should be used for signing
        /// </summary>
        public X509Certificate2 SignatureCertificate { get; }

        /// <summary>
        /// If set by the partner, the preferred encryption certificate of the partner.
        /// </summary>
        public X509Certificate2 PreferredEncryptionCertificate { get; }

        /// <summary>
        /// Certificates that complete the signature certificate to a full certificate chain to the root certificate.
        /// </summary>
        public IEnumerable<X509Certificate2> SignatureCertificateChain { get; }

        /// <summary>
        ///     The private key to the <see cref="SignatureCertificate" />.
        /// </summary>
        public byte[] ExternalPrivateKey { get; }
    }
}
