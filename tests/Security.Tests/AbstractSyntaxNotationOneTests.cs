/*
 * Checks the library's ASN.1 readers and builders against certificates, certificate requests and
 * CMS messages made by the platform's own cryptography APIs, so each parsed value can be compared
 * with what the platform wrote. Each test builds its input with System.Security.Cryptography types
 * and passes the DER bytes through a BinaryReader into a library parser. It then compares single
 * fields or the re-encoded bytes. The revocation test also runs the other way: the library builds
 * a signed message and the platform's SignedCms decodes and verifies it before the library parses
 * its content.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Certificate;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;
using Xunit;

namespace Security.Tests
{
    public class AbstractSyntaxNotationOneTests
    {
        /// <summary>
        /// Each parse gets a new stream starting at offset zero, because reading through a
        /// BinaryReader moves its stream forward and a shared reader would start the next parse
        /// part-way through the data.
        /// </summary>
        private static BinaryReader Reader(byte[] data) => new BinaryReader(new MemoryStream(data));

        [Fact]
        public void ReadsOcspCrlAndAuthorityKeyIdentifierExtensions()
        {
            // The CA needs a subject key identifier because CreateFromCertificate reads that
            // identifier to fill the leaf's authority key identifier.
            using var caKey = RSA.Create(2048);
            var caRequest = new CertificateRequest("CN=Test CA", caKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            caRequest.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(caRequest.PublicKey, false));
            // Marks the certificate as an authority that may issue the leaf below; the last
            // argument makes the extension critical.
            caRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            using var ca = caRequest.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));

            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=Leaf", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // The extension holds both an OCSP URI and a CA-issuers URI, so the check on
            // OcspEndpoints also shows that the CA-issuers entry is kept out of it.
            request.CertificateExtensions.Add(new X509AuthorityInformationAccessExtension(new[] { "http://ocsp.test/" }, new[] { "http://ca.test/ca.cer" }));
            request.CertificateExtensions.Add(CertificateRevocationListBuilder.BuildCrlDistributionPointExtension(new[] { "http://crl.test/ca.crl" }));
            // Both flags set ask for all three parts, key identifier, issuer name and serial
            // number, which the three assertions at the end then read back.
            request.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(ca, true, true));
            // The leaf's two-hour window lies inside the CA's two-day window, which the platform
            // requires of an issued certificate; the three bytes become its serial number.
            using var certificate = request.Create(ca, DateTimeOffset.UtcNow.AddHours(-1), DateTimeOffset.UtcNow.AddHours(1), new byte[] { 1, 2, 3 });

            // RawData is the extension's value without its OID wrapper, which is the form the
            // library's extension parsers read.
            byte[] Extension(string oid) => certificate.Extensions[oid].RawData;
            Assert.Equal(new[] { new Uri("http://ocsp.test/") }, new Asn1X509AuthorityInformationAccess(Reader(Extension("1.3.6.1.5.5.7.1.1"))).OcspEndpoints);
            Assert.Equal(new[] { new Uri("http://crl.test/ca.crl") }, new Asn1X509CrlDistributionPoints(Reader(Extension("2.5.29.31"))).Urls);

            // Parses the authority key identifier extension, 2.5.29.35.
            var authorityKey = new Asn1X509AuthorityKeyIdentifier(Reader(Extension("2.5.29.35")));
            Assert.Equal(ca.Extensions.OfType<X509SubjectKeyIdentifierExtension>().Single().SubjectKeyIdentifier, authorityKey.KeyIdentifier);
            // The issuer part of the identifier is the CA certificate's own issuer, which equals
            // its subject because the CA is self-signed.
            Assert.Equal("CN=Test CA", authorityKey.IssuerName.ToString());
            // The platform gives the serial as a hex string, so the parsed serial is compared
            // through its string form.
            Assert.Equal(ca.SerialNumber, authorityKey.SerialNumber.ToString());
        }

        [Fact]
        public void BuildsSignedCertificateRequest()
        {
            var key = RSA.Create(2048);
            // The builder takes the RSA key, and later both signs the request with it and exports
            // it.
            using var builder = new Asn1X509CertificateRequestBuilder(key);
            builder.AddDistinguishedNameComponent(WellknownX500NameComponentQualifiers.CommonName, "Test");
            builder.AddDistinguishedNameComponent(WellknownX500NameComponentQualifiers.CountryName, "DE");
            builder.AddSubjectAlternativeName(SubjectAlternativeNameQualifier.Rfc822, "a@b.de");
            // Produces a finished, signed request, ready to be saved to bytes.
            var request = builder.ToCertificateRequest();

            // LoadSigningRequest checks the signature against the request's public key
            var loaded = CertificateRequest.LoadSigningRequest(request.Save(), HashAlgorithmName.SHA256, CertificateRequestLoadOptions.UnsafeLoadCertificateExtensions);
            // The expected string lists C before CN, the reverse of the order in which the
            // components were added.
            Assert.Equal("C=DE, CN=Test", loaded.SubjectName.Name);
            var alternativeNames = loaded.CertificateExtensions.Single(e => e.Oid.Value == "2.5.29.17");
            var name = new X509SubjectAlternativeName(alternativeNames.Oid, alternativeNames.RawData, false).Names.Single();
            Assert.Equal((SubjectAlternativeNameQualifier.Rfc822, "a@b.de"), (name.Qualifier, name.Value));

            var read = new Asn1X509CertificateRequest(Reader(request.Save()));
            // Reading and saving again must give the same bytes, so the parser keeps everything
            // the signature covers.
            Assert.Equal(request.Save(), read.Save());
            Assert.Equal(2, read.RequestInfo.Subject.Components.Count());

            using var exported = RSA.Create();
            // GetPrivateKey returns PKCS#1 RSAPrivateKey bytes, the format ImportRSAPrivateKey
            // expects; matching private exponents show the export returned the same key.
            exported.ImportRSAPrivateKey(builder.GetPrivateKey(), out _);
            Assert.Equal(key.ExportParameters(true).D, exported.ExportParameters(true).D);
        }

        [Fact]
        public void BuildsSignedRevocationRequest()
        {
            using var rsa = RSA.Create(2048);
            using var signer = new CertificateRequest("CN=Operator", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));

            // The signer certificate carries its private key from CreateSelfSigned, which the
            // builder needs to sign the CMS message.
            var encoded = CertificateRevocationRequestBuilder.BuildRequest("CN=Test CA", "01AB02", signer, CrlReason.KeyCompromise, comment: "lost");

            var cms = new SignedCms();
            cms.Decode(encoded);
            // Passing true checks only the signature and skips chain building, which a throwaway
            // self-signed operator certificate would not pass.
            cms.CheckSignature(new X509Certificate2Collection(signer), true);
            Assert.Equal(PkiData.Oid.Value, cms.ContentInfo.ContentType.Value);

            // The PkiData must hold exactly one control attribute, and it must be the revoke
            // request.
            var control = new PkiData(Reader(cms.ContentInfo.Content)).ControlSequence.Single();
            Assert.Equal(RevokeRequest.Oid, control.AttributeType);
            // The attribute value is saved back to bytes and parsed again as a typed
            // RevokeRequest.
            var revoke = new RevokeRequest(Reader(control.AttributeValues.Single().Save()));
            Assert.Equal("CN=Test CA", revoke.Issuer.ToString());
            Assert.Equal("01AB02", revoke.SerialNumber);
            // Both sides are cast to int, so the reason is compared by numeric value whatever enum
            // type the parser uses.
            Assert.Equal((int)CrlReason.KeyCompromise, (int)revoke.Reason.Value);
            Assert.Equal("lost", revoke.Comment.Value);
        }
    }
}
