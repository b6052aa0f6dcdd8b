/*
 * Checks the library's CMS parsers against enveloped and signed messages encoded by the platform's
 * EnvelopedCms and SignedCms. Each test parses the encoded bytes into a CmsContentInfo and unpacks
 * the typed content. The enveloped test then decrypts the payload using only the parsed
 * identifiers and the recipient's RSA key. The signed test compares the certificate, the signer
 * identity and the signed attributes with known values.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Security.Cryptography.Keys;
using Xunit;
using Keys = Brarebex.Security.Cryptography.Keys;

namespace Security.Tests
{
    public class Asn1CmsTests
    {
        private static BinaryReader Reader(byte[] data) => new BinaryReader(new MemoryStream(data));

        /// <summary>
        /// A self-signed certificate valid one day either side of now serves as both recipient and
        /// signer.
        /// </summary>
        private static X509Certificate2 CreateCertificate(RSA rsa) =>
            new CertificateRequest("CN=Signer", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));

        [Fact]
        public void ParsesEnvelopedDataAndDecryptsThroughItsIdentifiers()
        {
            using var rsa = RSA.Create(2048);
            using var certificate = CreateCertificate(rsa);
            var envelope = new EnvelopedCms(new ContentInfo(new byte[] { 1, 2, 3, 4, 5 }));
            // Choosing IssuerAndSerialNumber makes the recipient info carry the issuer and serial
            // that the assertions below read, rather than a subject key identifier.
            envelope.Encrypt(new CmsRecipient(SubjectIdentifierType.IssuerAndSerialNumber, certificate));

            var info = new CmsContentInfo(Reader(envelope.Encode()));
            Assert.Equal(CmsContentInfo.EnvelopedDataOid, info.ContentType);
            var enveloped = Assert.IsType<Asn1EnvelopedData>(info.Content);
            var recipient = Assert.IsType<Asn1KeyTransportRecipientInfo>(enveloped.RecipientInfos.RecipientInfos.Single());
            Assert.Equal("CN=Signer", recipient.IssuerAndSerialNumber.Issuer.ToString());
            Assert.Equal(certificate.SerialNumber, recipient.IssuerAndSerialNumber.SerialNumber.ToString());
            // The test expects the content to be encrypted under an AES-256 identifier, which it
            // then uses to decrypt.
            var algorithm = Assert.IsType<Aes256EncryptionIdentifier>(enveloped.EncryptedContent.Algorithm);

            // The RSA padding comes from the parsed key transport identifier rather than being
            // assumed, and decrypting the encrypted key recovers the content-encryption key.
            var contentKey = rsa.Decrypt(recipient.EncryptedKey.GetValue(), ((RsaEncryptionIdentifier)recipient.Algorithm).RSAEncryptionPadding);
            // Only the recovered key is passed in; the identifier supplies the rest of the cipher
            // setup from its parsed parameters.
            using var decryption = algorithm.GetAlgorithm(contentKey);
            var encrypted = enveloped.EncryptedContent.Content.GetValue();
            // Getting back exactly the five original bytes shows the cipher setup and padding
            // removal matched the platform's encryption.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, decryption.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length));
        }

        [Fact]
        public void ParsesSignedDataSignerInfo()
        {
            using var rsa = RSA.Create(2048);
            using var certificate = CreateCertificate(rsa);
            var content = new byte[] { 1, 2, 3 };
            var signed = new SignedCms(new ContentInfo(content));
            // Selects SHA-256 as the digest by its OID.
            var signer = new CmsSigner(certificate) { DigestAlgorithm = new Oid("2.16.840.1.101.3.4.2.1") };
            // Uses the platform's signing-time attribute under its full name, because the Keys
            // namespace has a type with the same name.
            signer.SignedAttributes.Add(new System.Security.Cryptography.Pkcs.Pkcs9SigningTime(new DateTime(2025, 5, 6, 7, 8, 9, DateTimeKind.Utc)));
            // Because a signed attribute is present, the platform also adds content-type and
            // message-digest attributes, and the assertions below check these too.
            signed.ComputeSignature(signer);

            var info = new CmsContentInfo(Reader(signed.Encode()));
            Assert.Equal(CmsContentInfo.SignedDataOid, info.ContentType);
            var signedData = Assert.IsType<Asn1SignedData>(info.Content);
            Assert.Equal(certificate.Thumbprint, signedData.Certificates.Items.Single().ToX509Certificate2().Thumbprint);
            var signerInfo = Assert.IsType<Keys.SignerInfo>(signedData.SignerInfos.Items.Single());
            Assert.IsType<Sha256HashAlgorithmIdentifier>(signerInfo.DigestAlgorithmIdentifier);
            Assert.Equal(certificate.SerialNumber, signerInfo.IssuerAndSerialNumber.SerialNumber.ToString());

            var attributes = signerInfo.AuthenticatedAttributes.Items;
            Assert.Equal(CmsContentInfo.DataOid, attributes.OfType<Keys.Pkcs9ContentType>().Single().ContentType);
            // The message digest attribute must equal the SHA-256 hash of the three content bytes.
            Assert.Equal(SHA256.HashData(content), attributes.OfType<Keys.Pkcs9MessageDigest>().Single().Digest);
            // The parsed time is turned into UTC before the comparison, so the check holds
            // whatever DateTimeKind the parser returns.
            Assert.Equal(new DateTime(2025, 5, 6, 7, 8, 9, DateTimeKind.Utc), attributes.OfType<Keys.Pkcs9SigningTime>().Single().SigningTime.ToUniversalTime());
        }
    }
}
