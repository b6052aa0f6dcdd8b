/*
 * Builds a certificate request from a key pair, the subject name parts and the subject alternative
 * names added in turn. The builder owns the key, and Dispose releases it. ToCertificateRequest
 * assembles the request info and signs it with that same key. GetPrivateKey exports the key as an
 * ASN.1 structure. Only RSA keys give a request; an ECDsa key can export its private key, but
 * ToCertificateRequest throws for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    public sealed class Asn1X509CertificateRequestBuilder : IDisposable
    {
        /// <summary>
        /// Owned by the builder even when the caller supplies it, because Dispose disposes it.
        /// </summary>
        private readonly AsymmetricAlgorithm _EncryptionAlgorithm;
        private readonly List<Asn1X500DistinguishedNameComponent> _DistinguishedNameComponents = new List<Asn1X500DistinguishedNameComponent>();
        private readonly List<ISubjectAlternativeName> _SubjectAlternativeNames = new List<ISubjectAlternativeName>();

        public Asn1X509CertificateRequestBuilder(AsymmetricAlgorithm encryptionAlgorithm)
        {
            _EncryptionAlgorithm = encryptionAlgorithm ?? throw new ArgumentNullException(nameof(encryptionAlgorithm));
        }

        /// <summary>
        /// With no key supplied, a new 4096-bit RSA key is generated, and the builder owns it.
        /// </summary>
        public Asn1X509CertificateRequestBuilder()
        {
            _EncryptionAlgorithm = RSA.Create();
            ((RSA)_EncryptionAlgorithm).KeySize = 4096;
        }

        public void AddDistinguishedNameComponent(IX500NameComponentQualifier qualifier, string value)
        {
            // Components stay in the order they were added, and that order becomes the order of
            // the subject name.
            _DistinguishedNameComponents.Add(new Asn1X500DistinguishedNameComponent(qualifier, value));
        }

        public void AddSubjectAlternativeName(SubjectAlternativeNameQualifier qualifier, string value)
        {
            ISubjectAlternativeName name;

            // Only Rfc822 names are accepted. Any other qualifier throws before anything is added,
            // so the list is left unchanged.
            switch (qualifier)
            {
                case SubjectAlternativeNameQualifier.Rfc822:
                    name = new SubjectAlternativeRfc822Name(value);
                    break;
                default:
                    throw new NotSupportedException($"SubjectAlternativeName '{qualifier}' is not supported");
            }

            _SubjectAlternativeNames.Add(name);
        }

        public byte[] GetPrivateKey()
        {
            // RSA keys are encoded by Asn1RsaPrivateKey. ECDsa keys export their parameters with
            // true, which includes the private value. Any other algorithm throws.
            switch (_EncryptionAlgorithm)
            {
                case RSA rsa:
                    return new Asn1RsaPrivateKey(rsa).Save();

                case ECDsa ecDsa:
                    return new Asn1ECPrivateKey(ecDsa.ExportParameters(true)).Save();

                default:
                    throw new ArgumentOutOfRangeException(nameof(_EncryptionAlgorithm));
            }
        }

        public Special.Asn1X509CertificateRequest ToCertificateRequest()
        {
            if (_EncryptionAlgorithm == null)
            {
                throw new InvalidOperationException("EncryptionAlgorithm must be set.");
            }

            var attributes = new List<Asn1Object>();

            // With no subject alternative names, the attributes list stays empty and the request
            // has no extension request.
            if (_SubjectAlternativeNames.Any())
            {
                var subjectAlternativeNamesAttributes =
                    new Asn1X509SubjectAlternativeNameAttribute(
                        new Brarebex.Security.Cryptography.X509Certificates.Asn1GeneralNames(
                            _SubjectAlternativeNames));
                // Puts the subject alternative name attribute inside an extension request, which
                // is added as the only attribute.
                attributes.Add(new Asn1ExtensionRequest(
                    new Asn1Object[] {subjectAlternativeNamesAttributes}));
            }

            switch (_EncryptionAlgorithm)
            {
                case RSA encryptionAlgorithm:
                    // Version 0, subject built from the collected components, the PKCS#1 v1.5 RSA
                    // identifier and the RSA public key. The request is then signed with SHA-256
                    // RSA using the same key.
                    return new Special.Asn1X509CertificateRequest(
                        new Asn1X509CertificateRequestInfo(0, 
                            new Asn1X500DistinguishedName(_DistinguishedNameComponents),
                            RsaEncryptionIdentifier.Pkcs15,
                            new Asn1RsaPublicKey(encryptionAlgorithm),
                            attributes), 
                        new Sha256RsaSignatureAlgorithmIdentifier(), _EncryptionAlgorithm);
                case ECDsa _:
                    throw new NotSupportedException(nameof(_EncryptionAlgorithm));
                default:
                    throw new ArgumentOutOfRangeException(nameof(_EncryptionAlgorithm));
            }
        }

        public void Dispose()
        {
            // Disposes the key, so the builder should not be used after this call.
            _EncryptionAlgorithm?.Dispose();
        }
    }
}
