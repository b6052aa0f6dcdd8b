/*
 * Builds a signed revocation request for one certificate. The issuer name, serial number, reason
 * and optional details go into a RevokeRequest. That request is the single tagged attribute of a
 * PkiData, which is encoded and embedded as the content of a CMS SignedData. The signer
 * certificate signs it with SHA-256, and the encoded CMS bytes are returned.
 */
using System;
using System.Linq;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Certificate;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    public static class CertificateRevocationRequestBuilder
    {
        public static byte[] BuildRequest(string issuer, string serialNumber, X509Certificate2 signerCertificate,
            CrlReason reason, DateTimeOffset? invalidityDate = null, byte[] passphrase = null, string comment = null)
        {
            // Empty strings are rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(issuer))
            {
                throw new ArgumentNullException(nameof(issuer));
            }

            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber));
            }

            if (signerCertificate == null)
            {
                throw new ArgumentNullException(nameof(signerCertificate));
            }

            var requestOid = RevokeRequest.Oid;
            var distinguishedName = new Asn1X500DistinguishedName(issuer);
            var certificateSerialNumber = serialNumber.HexToBytes().ToArray();

            // A comment that is null, empty or only whitespace is left out as null, just like an
            // absent passphrase or invalidity date.
            Asn1Utf8String
                comments = !string.IsNullOrWhiteSpace(comment) ? new Asn1Utf8String(comment) : null;
            Asn1OctetString pass = passphrase != null ? new Asn1OctetString(passphrase) : null;
            Asn1GeneralTime
                invalidity = invalidityDate != null ? new Asn1GeneralTime(invalidityDate.Value) : null;

            // One attribute with tag 1 holds the revoke request. The other three PkiData parts are
            // null.
            var dataForSigning = new PkiData(
                new[]
                {
                    new Asn1TaggedAttribute(1, requestOid, new Asn1Object[] {new RevokeRequest(distinguishedName,
                        certificateSerialNumber, reason, invalidity, pass, comments)})
                }, null, null, null);
            var dataToSign = dataForSigning.Save();

            // false means not detached, so the encoded PkiData is carried inside the signed
            // message.
            var cms = new SignedCms(new ContentInfo(PkiData.Oid, dataToSign), false);
            // IncludeOption.None embeds no certificates, so the receiver must already have the
            // signer certificate.
            var signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, signerCertificate)
            {
                DigestAlgorithm = MessageIntegrityCheckAlgorithm.Sha256.ToOidSlim().ToOid(),
                IncludeOption = X509IncludeOption.None
            };

            // silent true means no prompt is shown if the private key needs user interaction; the
            // call fails instead.
            cms.ComputeSignature(signer, true);

            return cms.Encode();
        }
    }
}
