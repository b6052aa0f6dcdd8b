using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using InfiniTec.Collection.Generic;

using Brarebex.Asn1.Primitives;
using Brarebex.Collections.Generic;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special;
using Brarebex.EvdaDor.Security.X509Certificates;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    /// <summary>
    /// Builder for X509 certificates.
    /// </summary>
    public sealed class Asn1X509CertificateRequestBuilder: IDisposable
    {
        private readonly List<Asn1X500DistinguishedNameComponent> _DistinguishedNameComponents = new List<Asn1X500DistinguishedNameComponent>();
        private readonly List<ISubjectAlternativeName> _SubjectAlternativeNames = new List<ISubjectAlternativeName>();
        private readonly RSA _EncryptionAlgorithm;

        /// <summary>
        /// Creates a new instance of the <see cref="Asn1X509CertificateRequestBuilder"/>.
        /// </summary>
        public Asn1X509CertificateRequestBuilder()
        {
            // The key is generated once here and shared by the private key export, the public key
            // in the request and the request signature, so all three always match. Disposing the
            // builder disposes it.
            _EncryptionAlgorithm = RSA.Create(4096);
        }

        /// <summary>
        /// Adds a pair of qualifier and value to the <see cref="PkiUserCertificateSettings.SubjectDistinguishedName"/>.
        /// </summary>
        /// <param name="qualifier">The qualifier for the key (i.e. cn or c)</param>
        /// <param name="value">The value (i.e. EVDADOR-GW-XY or DE)</param>
        public void AddDistinguishedNameComponent(IX500NameComponentQualifier qualifier, string value)
        {
            // Components keep the order of the calls, which becomes the order of the subject name.
            _DistinguishedNameComponents.Add(new Asn1X500DistinguishedNameComponent(qualifier, value, false));
        }

        /// <summary>
        /// Adds a subject alternative name (SAN) to the <see cref="PkiUserCertificateSettings.SubjectDistinguishedName"/>.
        /// </summary>
        /// <param name="qualifier">The qualifier for the key (i.e. mail)</param>
        /// <param name="value">The value (i.e. a mail address)</param>
        public void AddSubjectAlternativeName(SubjectAlternativeNameQualifier qualifier, string value)
        {
            // Only mail addresses are accepted; any other qualifier throws, and nothing is added
            // to the list.
            switch (qualifier)
            {
                case SubjectAlternativeNameQualifier.Rfc822:
                    _SubjectAlternativeNames.Add(new SubjectAlternativeRfc822Name(value));
                    break;

                default:
                    throw new NotSupportedException($"SubjectAlternativeName '{qualifier}' is not supported");
            }
        }

        /// <summary>
        /// Gets the 4096 Bit RSA private key for the certificate.
        /// </summary>
        public byte[] GetPrivateKey()
        {
            // Each call exports the same key again; calling it after Dispose fails because the key
            // object has been disposed.
            return new Asn1RsaPrivateKey(_EncryptionAlgorithm).Save();
        }

        /// <summary>
        /// Converts the current builder into an X509CertificateRequest instance.
        /// </summary>
        public Asn1X509CertificateRequest ToCertificateRequest()
        {
            // The field is set in the constructor and never cleared, so this check cannot fail for
            // a builder that was constructed normally.
            if (_EncryptionAlgorithm == null)
            {
                throw new InvalidOperationException("EncryptionAlgorithm must be set.");
            }

            List<Asn1Object> additionalExtensions = new List<Asn1Object>();
            // The extension request attribute is only added when at least one alternative name
            // exists; with none, the request carries no extension attributes at all.
            if (_SubjectAlternativeNames.Any())
            {
                var extension = new Asn1X509SubjectAlternativeNameAttribute(new Asn1GeneralNames(_SubjectAlternativeNames));
                additionalExtensions.Add(new Asn1ExtensionRequest(extension.AsEnumerable()));
            }

            // Version 0 is the only version defined for a PKCS #10 request info.
            var requestInfo = new Asn1X509CertificateRequestInfo(0, new Asn1X500DistinguishedName(_DistinguishedNameComponents),
                                                                    RsaEncryptionIdentifier.Pkcs15, new Asn1RsaPublicKey(_EncryptionAlgorithm),
                                                                    additionalExtensions);
            // The request is signed with SHA-256 and the same RSA key whose public part is
            // embedded above, which lets the receiver check that the requester holds the private
            // key.
            return new Asn1X509CertificateRequest(requestInfo, new Sha256RsaSignatureAlgorithmIdentifier(),
                                                    _EncryptionAlgorithm);
        }

        /// <summary>
        /// Cleans up the used resources.
        /// </summary>
        public void Dispose()
        {
            _EncryptionAlgorithm?.Dispose();
        }
    }
}
