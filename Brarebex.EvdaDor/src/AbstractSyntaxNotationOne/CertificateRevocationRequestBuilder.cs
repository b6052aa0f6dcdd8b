/*
 * Builds a signed certificate revocation request and returns it as encoded CMS bytes. A
 * RevokeRequest holding the issuer, the hex serial number and any optional fields is wrapped in a
 * tagged attribute, placed in PkiData and then in an octet string. That octet string becomes the
 * content of a SignedCms, which is signed with SHA-256 using the signer certificate's key.
 */
using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;

using InfiniTec.Extensions;

using Brarebex.Asn1.Primitives;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Certificate;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    /// <summary>
    /// Helper class to assemble a certificate revocation requests.
    /// </summary>
    public static class CertificateRevocationRequestBuilder
    {
        /// <summary>
        /// Creates a signed certificate revocation request.
        /// </summary>
        /// <param name="issuer">Issuer distinguished name</param>
        /// <param name="serialNumber">Serial number of the certificate that must be revoked</param>
        /// <param name="signerCertificate">Access key to sign the revocation request</param>
        /// <param name="reason">The reason of the revocation</param>
        /// <param name="invalidityDate">optional invalidity date</param>
        /// <param name="passphrase">optional passphrase</param>
        /// <param name="comment">optional comment</param>
        public static byte[] BuildRequest(string issuer, string serialNumber, X509Certificate2 signerCertificate, CrlReason reason,
            DateTimeOffset? invalidityDate = null, byte[] passphrase = null, string comment = null)
        {
            if (issuer.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(issuer));
            }

            if (serialNumber.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            if (signerCertificate == null)
            {
                throw new ArgumentNullException(nameof(signerCertificate));
            }

            OidSlim typeIdentifier = RevokeRequest.Oid;

            var asn1Issuer = new Asn1X500DistinguishedName(issuer);
            byte[] asn1SerialNumber = serialNumber.HexToBytes().ToArray();
            // A comment that is null or only whitespace is dropped, as are a null passphrase and a
            // missing invalidity date; each absent value reaches RevokeRequest as null.
            Asn1Utf8String asn1AdminComment = string.IsNullOrWhiteSpace(comment) ? null : new Asn1Utf8String(comment);
            Asn1OctetString asn1Passphrase = passphrase != null ? new Asn1OctetString(passphrase) : null;
            Asn1GeneralTime asn1InvalidityDate = invalidityDate.HasValue ? new Asn1GeneralTime(invalidityDate.Value) : null;

            Asn1Object[] args = new Asn1Object[]
            {
                new RevokeRequest(asn1Issuer, asn1SerialNumber, reason, asn1InvalidityDate, asn1Passphrase, asn1AdminComment)
            };

            // The request is stored under tag 1, with the revoke-request OID as its attribute
            // type.
            var reqAttribute = new Asn1TaggedAttribute(1, typeIdentifier, args);
            PkiData pkiData = new PkiData(new[]
            {
                reqAttribute
            });

            // PkiData is wrapped in an octet string before it becomes the CMS content.
            Asn1OctetString octetString = new Asn1OctetString(pkiData.Save());

            byte[] pkiDataBytes = octetString.Save();

            ContentInfo content = new ContentInfo(PkiData.Oid, pkiDataBytes);
            // Passing false embeds the content in the signed message rather than detaching it.
            SignedCms cms = new SignedCms(content, false);

            // IncludeOption None keeps all certificates out of the message, so the receiver must
            // match the signer by issuer and serial number alone.
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, signerCertificate)
            {
                DigestAlgorithm = MessageIntegrityCheckAlgorithm.Sha256.ToOidSlim().ToOid(),
                IncludeOption = X509IncludeOption.None
            };

            // Passing true signs silently, with no prompt for access to the private key.
            cms.ComputeSignature(signer, true);

            return cms.Encode();
        }
    }
}
