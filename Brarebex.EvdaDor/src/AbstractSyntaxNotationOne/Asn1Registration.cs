using System;

using Brarebex.Asn1.Primitives;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    /// <summary>
    /// Registeres all ASN1 Mappings
    /// </summary>
    public static class Asn1Registration
    {
        /// <summary>
        /// Registers all ASN1 Mappings
        /// </summary>
        public static void Register()
        {
            //Mappings from Brarebex.Security.Cryptography.X509Certificates
            global::Brarebex.Security.Cryptography.X509Certificates.Asn1Registration.Register();
            //Mappings from Brarebex.Security.Cryptography.Keys
            global::Brarebex.Security.Cryptography.Keys.Asn1Registration.Register();

            //Version
            Asn1FactoryMapping.Register<Asn1X509CertificateVersion>((r, m) => new Asn1X509CertificateVersion(r, m));

            //X509Certificate4Collection
            Asn1FactoryMapping.Register<X509Certificate4Collection>((r, m) => new X509Certificate4Collection(r));

            //X509UnauthenticatedAttributes
            Asn1FactoryMapping.Register<UnauthenticatedAttributes>((r, m) => new UnauthenticatedAttributes(r, m));

            //X509CrlDistributionPoint
            Asn1FactoryMapping.Register<Special.Asn1X509CrlDistributionPointName>((r, m) => new Special.Asn1X509CrlDistributionPointName(r, m));

            // PKCS #9 encryption key preference
            Asn1Factory.Register(Pkcs9SMimeEncryptionKeyPreference.ObjectIdentifier,
                (r, m) => new Pkcs9SMimeEncryptionKeyPreference(r, m));

            // PKCS #9 Microsoft encryption key preference
            Asn1Factory.Register(Pkcs9SMimeMicrosoftEncryptionKeyPreference.ObjectIdentifier,
                (r, m) => new Pkcs9SMimeMicrosoftEncryptionKeyPreference(r, m));

            // Pkcs9
            Asn1Factory.Register(Pkcs9SignatureType.ObjectIdentifier,
                                (r, m) => new Pkcs9SignatureType(r, m));
        }
    }
}
