/*
 * Covers the library's key and algorithm types: AlgorithmIdentifier encoding and OID-based class
 * choice, mappings between OIDs and algorithm enums, RSA and EC public keys, certificate parsing
 * with parent checks, content-encryption and key-transport identifiers, and ECDH shared-info
 * bytes. Results are compared with platform output where the platform gives one, and otherwise
 * with fixed hex. Most checks read back what was just saved, so encoding and decoding are tested
 * together.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;
using Xunit;

namespace Security.Tests
{
    public class Asn1KeysTests
    {
        private static BinaryReader Reader(byte[] data) => new BinaryReader(new MemoryStream(data));

        /// <summary>
        /// Lets expected DER be written inline as hex.
        /// </summary>
        private static BinaryReader Reader(string hex) => Reader(Convert.FromHexString(hex));

        [Fact]
        public void AlgorithmIdentifierRoundTripsAndPicksClassByOid()
        {
            // The expected DER for the Sha256Rsa identifier with a NULL parameter, used both as
            // the output to match and as the input to read.
            const string sha256Rsa = "300D06092A864886F70D01010B0500";
            Assert.Equal(sha256Rsa, Convert.ToHexString(new Asn1ArbitraryAlgorithmIdentifier(Oids.Algorithms.Sha256Rsa, Asn1Null.Default).Save()));

            // Read chooses the concrete subclass from the OID, so the result must be the specific
            // SHA-256/RSA type and not a generic identifier.
            var read = Assert.IsType<Sha256RsaSignatureAlgorithmIdentifier>(Asn1AlgorithmIdentifier.Read(Reader(sha256Rsa)));
            Assert.Equal(HashAlgorithmName.SHA256, read.HashAlgorithmName);
            // Saving the read identifier must give the same bytes, so the NULL parameter is kept.
            Assert.Equal(sha256Rsa, Convert.ToHexString(read.Save()));

            // MD5 and an unknown OID
            Assert.IsType<Md5HashAlgorithmIdentifier>(Asn1AlgorithmIdentifier.Read(Reader(Md5HashAlgorithmIdentifier.DefaultWithParameter.Save())));
            // An OID with no registered class gives Asn1UnknownAlgorithmIdentifier instead of an
            // error, and the OID is kept.
            var unknown = Assert.IsType<Asn1UnknownAlgorithmIdentifier>(Asn1AlgorithmIdentifier.Read(Reader("300406022A03")));
            Assert.Equal("1.2.3", unknown.ObjectIdentifier.ToString());
        }

        [Fact]
        public void MapsOidsAndAlgorithms()
        {
            // A digest OID maps to its integrity-check algorithm, while the signature OID on the
            // next line maps to the hash inside it.
            Assert.Equal(MessageIntegrityCheckAlgorithm.Sha256, new OidSlim("2.16.840.1.101.3.4.2.1").ToMessageIntegrityCheckAlgorithm());
            Assert.Equal(MessageIntegrityCheckAlgorithm.Sha384, Oids.Algorithms.Sha384Ecdsa.ToMessageIntegrityCheckAlgorithm());
            Assert.Equal("2.16.840.1.101.3.4.1.42", EncryptionAlgorithm.Aes256.ToOid().ToString());
            // Enum to OID and back must give the same member.
            Assert.Equal(EncryptionAlgorithm.TripleDes, EncryptionAlgorithm.TripleDes.ToOid().ToEncryptionAlgorithm());
            Assert.Equal(SignatureAlgorithm.Sha512, new OidSlim("2.16.840.1.101.3.4.2.3").ToSignatureAlgorithm());
            // An unknown OID maps to None rather than throwing.
            Assert.Equal(MessageIntegrityCheckAlgorithm.None, new OidSlim("1.2.3").ToMessageIntegrityCheckAlgorithm());
        }

        [Fact]
        public void RsaPublicKeyMatchesPlatformDer()
        {
            using var rsa = RSA.Create(2048);
            var key = new Asn1RsaPublicKey(rsa);
            // The library's RSA public key encoding must match the platform's PKCS#1 RSAPublicKey
            // export byte for byte.
            Assert.Equal(rsa.ExportRSAPublicKey(), key.Save());

            // Reads the saved key back and rebuilds a platform RSA object; the moduli must match.
            using var imported = new Asn1RsaPublicKey(Reader(key.Save())).ToRsa();
            Assert.Equal(rsa.ExportParameters(false).Modulus, imported.ExportParameters(false).Modulus);
        }

        [Fact]
        public void ParsesCertificateAndConvertsBack()
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=Test, O=Org", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            // Fixed validity times make NotBefore and NotAfter comparable exactly.
            using var certificate = request.CreateSelfSigned(new DateTimeOffset(2024, 1, 2, 3, 4, 5, TimeSpan.Zero), new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero));

            var parsed = X509Certificate4.FromRawData(certificate.RawData);
            var info = parsed.CertificateInfo;
            // The certificate carries extensions, which need version 3.
            Assert.Equal(X509CertificateVersion.Version3, info.Version);
            Assert.Equal(certificate.SerialNumber, info.SerialNumber.ToString());
            // Self-signed, so issuer and subject are the same name, and both keep the order in
            // which it was written.
            Assert.Equal("CN=Test, O=Org", info.Issuer.ToString());
            Assert.Equal("CN=Test, O=Org", info.Subject.ToString());
            Assert.Equal(new DateTimeOffset(2024, 1, 2, 3, 4, 5, TimeSpan.Zero), info.NotBefore);
            Assert.Equal(new DateTimeOffset(2030, 1, 2, 3, 4, 5, TimeSpan.Zero), info.NotAfter);
            // The key algorithm is plain RSA, separate from the SHA-256/RSA signature algorithm
            // checked on the next line.
            Assert.Equal(Oids.Algorithms.Rsa, info.SubjectPublicKeyInfo.AlgorithmIdentifier.Oid);
            Assert.IsType<Sha256RsaSignatureAlgorithmIdentifier>(parsed.SignatureAlgorithmIdentifier);
            Assert.Equal(certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().Single().SubjectKeyIdentifier, info.SubjectKeyIdentifier);
            // Extensions come back in the order they were added: subject key identifier, then
            // basic constraints.
            Assert.Equal(new[] { "2.5.29.14", "2.5.29.19" }, info.Extensions.Select(e => e.ExtensionId.Value.ToString()));
            // Basic constraints was created with critical set to true.
            Assert.True(info.Extensions.Last().Critical);

            // A self-signed certificate counts as its own parent, since its own key verifies its
            // signature.
            Assert.True(parsed.IsParentOf(parsed));
            // Converting back to the platform type keeps the thumbprint, so the raw bytes are
            // unchanged.
            Assert.Equal(certificate.Thumbprint, parsed.ToX509Certificate2().Thumbprint);
        }

        [Fact]
        public void IsParentOfVerifiesWithTheChildsSignatureAlgorithm()
        {
            X509Certificate2 Authority(string name, RSA key)
            {
                var request = new CertificateRequest(name, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            }
            using var caKey = RSA.Create(2048);
            using var ca = Authority("CN=CA", caKey);
            using var otherKey = RSA.Create(2048);
            using var other = Authority("CN=Other", otherKey);
            using var leafKey = RSA.Create(2048);
            // The issuer's key signs each leaf with the hash chosen here, so leaves from the same
            // CA can have different signature algorithms.
            X509Certificate4 Leaf(X509Certificate2 issuer, HashAlgorithmName hash) => X509Certificate4.FromRawData(new CertificateRequest("CN=Leaf", leafKey, hash, RSASignaturePadding.Pkcs1)
                .Create(issuer, DateTimeOffset.UtcNow.AddHours(-1), DateTimeOffset.UtcNow.AddHours(1), new byte[] { 1, 2 }).RawData);

            var parent = X509Certificate4.FromRawData(ca.RawData);
            Assert.True(parent.IsParentOf(Leaf(ca, HashAlgorithmName.SHA256)));
            // The CA's own certificate uses SHA-256, so this only passes if IsParentOf verifies
            // with the child's SHA-384 algorithm.
            Assert.True(parent.IsParentOf(Leaf(ca, HashAlgorithmName.SHA384)));
            // The algorithm matches but the signing key is different, so the check must fail.
            Assert.False(parent.IsParentOf(Leaf(other, HashAlgorithmName.SHA384)));
        }

        [Fact]
        public void ContentEncryptionAndKeyTransportIdentifiers()
        {
            // The 16-byte zero IV appears as the trailing 32 hex zeros after the AES-128 OID and
            // octet-string header.
            Assert.Equal("301D06096086480165030401020410" + new string('0', 32), Convert.ToHexString(new Aes128EncryptionIdentifier(new byte[16]).Save()));

            var key = RandomNumberGenerator.GetBytes(16);
            var nonce = RandomNumberGenerator.GetBytes(12);
            var data = RandomNumberGenerator.GetBytes(40);
            // Saving and reading back must give the GCM subclass again, with the nonce carried in
            // its parameters.
            var identifier = Assert.IsType<Aes128GcmEncryptionIdentifier>(Asn1AlgorithmIdentifier.Read(Reader(new Aes128GcmEncryptionIdentifier(new GcmParameters(nonce)).Save())));
            using var encryption = identifier.GetAlgorithm(key);
            // The encryptor returns ciphertext followed by the authentication tag in a single
            // buffer.
            var sealedData = encryption.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);

            var expected = new byte[40];
            // A 12-byte tag is used, so the comparison only holds if the identifier's GCM
            // parameters mean a 12-byte tag.
            var tag = new byte[12];
            using (var gcm = new AesGcm(key, 12))
                gcm.Encrypt(nonce, data, expected, tag);
            // The expected output is 40 ciphertext bytes, the same length as the data, followed by
            // the 12 tag bytes.
            Assert.Equal(expected.Concat(tag), sealedData);

            using var decryption = identifier.GetAlgorithm(key);
            Assert.Equal(data, decryption.CreateDecryptor().TransformFinalBlock(sealedData, 0, sealedData.Length));
            // Flipping one ciphertext bit must make authentication fail, so decryption throws
            // rather than returning data.
            sealedData[0] ^= 1;
            using var tampered = identifier.GetAlgorithm(key);
            Assert.Throws<CryptographicException>(() => tampered.CreateDecryptor().TransformFinalBlock(sealedData, 0, sealedData.Length));

            Assert.Equal(RSAEncryptionPadding.OaepSHA256, RsaesOaepEncryptionIdentifier.OaepSha256.RSAEncryptionPadding);
            // The OAEP SHA-384 identifier keeps its hash parameters through save and read, and
            // gives the matching platform padding.
            var oaep = Assert.IsType<RsaesOaepEncryptionIdentifier>(Asn1AlgorithmIdentifier.Read(Reader(RsaesOaepEncryptionIdentifier.OaepSha384.Save())));
            Assert.Equal(RSAEncryptionPadding.OaepSHA384, oaep.RSAEncryptionPadding);
        }

        [Fact]
        public void EcPublicKeyAndUniqueKeyMaterial()
        {
            using var ecdh = ECDiffieHellman.Create(ECCurve.NamedCurves.nistP256);
            var parameters = ecdh.ExportParameters(false);
            var serialized = ECPublicKey.Serialize(parameters);
            // An uncompressed P-256 point is one prefix byte plus 32 bytes each for X and Y, 65 in
            // total.
            Assert.Equal(65, serialized.Length);
            // Deserializing needs the curve OID, here P-256, because the point bytes do not name
            // their curve.
            var deserialized = ECPublicKey.Deserialize(serialized, new OidSlim("1.2.840.10045.3.1.7"));
            Assert.Equal(parameters.Q.X, deserialized.Q.X);
            Assert.Equal(parameters.Q.Y, deserialized.Q.Y);

            // ECC-CMS-SharedInfo: key wrap algorithm, [0] user keying material, [2] key length in bits
            var sharedInfo = ECDiffieHellmanUniqueKeyMaterialGenerator.CalculateUniqueKeyMaterial(
                new Asn1OctetString(new byte[] { 1, 2 }), DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier.DefaultWithAes128.Parameters, 16, 1);
            // The expected bytes are a four-byte prefix followed by the SharedInfo sequence; the
            // user keying material 01 02 sits under [0], and the 16-byte key length sits under [2]
            // as 128 bits.
            Assert.Equal("00000001" + "301D" + "300D06096086480165030401050500" + "A00404020102" + "A206040400000080", Convert.ToHexString(sharedInfo));

            // The cofactor schemes carry their own OIDs, so they read back as themselves
            var cofactor = new DiffieHellmanCofactorSha384KdfSchemaIdentifier(Oids.KeyWrapAlgorithms.Aes256);
            Assert.Equal("1.3.132.1.14.2", cofactor.Oid.ToString());
            var read = Assert.IsType<DiffieHellmanCofactorSha384KdfSchemaIdentifier>(Asn1AlgorithmIdentifier.Read(Reader(cofactor.Save())));
            // AES-256 key wrap gives a 32-byte key-wrap key after the read.
            Assert.Equal(32, read.KeyWrapKeyLength);
        }
    }
}
