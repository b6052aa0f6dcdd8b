/*
 * Fills two registries that ASN.1 reading draws on: Asn1FactoryMapping gets one construction
 * delegate per CMS, PKCS #9 and key-related type, and Asn1Factory gets delegates keyed by object
 * identifier. The module initializer calls Register when the assembly is loaded, and a once-only
 * flag turns every later call into a no-op. Each delegate receives a BinaryReader and an
 * identifier validation mode. Some pass that mode on, some replace it with Enforce, and some drop
 * it.
 */
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.Security.Cryptography.Keys
{
    public static class Asn1Registration
    {
        /// <summary>
        /// Holds 0 until the first Register call and 1 after it. Interlocked swaps it atomically,
        /// so concurrent callers cannot both see 0.
        /// </summary>
        private static int _Registered;

        /// <summary>
        /// Registers the mappings once when the assembly is first used, before any read.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize() => Register();

        /// <summary>
        /// Public so callers can also trigger registration themselves. Once the module initializer
        /// has run, an explicit call returns at once.
        /// </summary>
        public static void Register()
        {
            // Exchange writes 1 and returns the previous value. The first caller sees 0 and
            // registers; every later caller sees 1 and leaves.
            if (System.Threading.Interlocked.Exchange(ref _Registered, 1) != 0)
                return;

            // Type-keyed mappings take the reader and a mode. Asn1AlgorithmIdentifier.Read accepts
            // only the reader, so the mode is dropped here.
            Asn1FactoryMapping.Register<Asn1AlgorithmIdentifier>(
                (reader, mode) => Asn1AlgorithmIdentifier.Read(reader)
            );
            // These two factories ignore the caller's mode and always construct with
            // Asn1IdentifierValidation.Enforce.
            Asn1FactoryMapping.Register<Mgf1MaskGenerationFunction>(
                (reader, mode) => new Mgf1MaskGenerationFunction(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<RsaSsaPssParameters>(
                (reader, mode) => new RsaSsaPssParameters(reader, Asn1IdentifierValidation.Enforce)
            );
            // From here through Asn1PkcsResponseEnvelopeData, except the second
            // Asn1AlgorithmIdentifier entry, the caller's mode is passed straight to the
            // constructor.
            Asn1FactoryMapping.Register<Asn1IssuerAndSerialNumber>(
                (reader, mode) => new Asn1IssuerAndSerialNumber(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1X500DistinguishedName>(
                (reader, mode) => new Asn1X500DistinguishedName(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1SignedData>(
                (reader, mode) => new Asn1SignedData(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1EnvelopedData>(
                (reader, mode) => new Asn1EnvelopedData(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1AuthEnvelopedData>(
                (reader, mode) => new Asn1AuthEnvelopedData(reader, mode)
            );
            Asn1FactoryMapping.Register<SignedAndEnvelopedData>(
                (reader, mode) => new SignedAndEnvelopedData(reader, mode)
            );
            Asn1FactoryMapping.Register<DigestDataInfo>(
                (reader, mode) => new DigestDataInfo(reader, mode)
            );
            Asn1FactoryMapping.Register<EncryptedData>(
                (reader, mode) => new EncryptedData(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1AlgorithmIdentifier>(
                (reader, mode) => Asn1AlgorithmIdentifier.Read(reader)
            );
            Asn1FactoryMapping.Register<Asn1PkcsResponseData>(
                (reader, mode) => new Asn1PkcsResponseData(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1TaggedContentInfo>(
                (reader, mode) => new Asn1TaggedContentInfo(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1OtherMessage>(
                (reader, mode) => new Asn1OtherMessage(reader, mode)
            );
            Asn1FactoryMapping.Register<Asn1PkcsResponseEnvelopeData>(
                (reader, mode) => new Asn1PkcsResponseEnvelopeData(reader, mode)
            );
            // From here through UnauthenticatedAttributes, the incoming mode is ignored and
            // Enforce is used, except for the certificate collection.
            Asn1FactoryMapping.Register<Asn1CmcStatusInfo>(
                (reader, mode) => new Asn1CmcStatusInfo(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<SignerInfo>(
                (reader, mode) => new SignerInfo(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<SignerInfos>(
                (reader, mode) => new SignerInfos(reader, Asn1IdentifierValidation.Enforce)
            );
            // The collection constructor takes only the reader, so neither the caller's mode nor
            // Enforce reaches it.
            Asn1FactoryMapping.Register<X509Certificate4Collection>(
                (reader, mode) => new X509Certificate4Collection(reader)
            );
            Asn1FactoryMapping.Register<Asn1KeyTransportRecipientInfo>(
                (reader, mode) => new Asn1KeyTransportRecipientInfo(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<Asn1KeyAgreementRecipientInfo>(
                (reader, mode) => new Asn1KeyAgreementRecipientInfo(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<Asn1PublicKeyInfo>(
                (reader, mode) => new Asn1PublicKeyInfo(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<UnauthenticatedAttributes>(
                (reader, mode) => new UnauthenticatedAttributes(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<Mgf1MaskGenerationFunction>(
                (reader, mode) => new Mgf1MaskGenerationFunction(reader, Asn1IdentifierValidation.Enforce)
            );
            Asn1FactoryMapping.Register<RsaSsaPssParameters>(
                (reader, mode) => new RsaSsaPssParameters(reader, Asn1IdentifierValidation.Enforce)
            );
            // This lets the label identifier class be built through the type mapping, with
            // identifier checks forced to Enforce.
            Asn1FactoryMapping.Register<Asn1RsaesOaepLabelAlgorithmIdentifier>(
                (reader, mode) => new Asn1RsaesOaepLabelAlgorithmIdentifier(reader, Asn1IdentifierValidation.Enforce)
            );
            // Version and the PKCS #9 attribute types pass the caller's mode through unchanged.
            Asn1FactoryMapping.Register<Asn1X509CertificateVersion>(
                (reader, mode) => new Asn1X509CertificateVersion(reader, mode)
            );
            Asn1FactoryMapping.Register<Pkcs9ContentType>(
                (reader, mode) => new Pkcs9ContentType(reader, mode)
            );
            Asn1FactoryMapping.Register<Pkcs9MessageDigest>(
                (reader, mode) => new Pkcs9MessageDigest(reader, mode)
            );
            Asn1FactoryMapping.Register<Pkcs9SigningTime>(
                (reader, mode) => new Pkcs9SigningTime(reader, mode)
            );
            Asn1FactoryMapping.Register<Pkcs9SMimeCapabilities>(
                (reader, mode) => new Pkcs9SMimeCapabilities(reader, mode)
            );
            Asn1FactoryMapping.Register<AuthenticatedAttributes>(
                (reader, mode) => new AuthenticatedAttributes(reader, mode)
            );

            // CryptographicMessageSyntax
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.7.2", false),
                (r, m) => new Asn1TaggedValue<Asn1SignedData>(r, m)
            );
            // Each content-type OID yields an Asn1TaggedValue wrapping the listed type rather than
            // that type directly. Every OidSlim here is created with false as its second argument.
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.7.3", false),
                (r, m) => new Asn1TaggedValue<Asn1EnvelopedData>(r, m)
            );
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.9.16.1.23", false),
                (r, m) => new Asn1TaggedValue<Asn1AuthEnvelopedData>(r, m)
            );
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.7.4", false),
                (r, m) => new Asn1TaggedValue<SignedAndEnvelopedData>(r, m)
            );
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.7.5", false),
                (r, m) => new Asn1TaggedValue<DigestDataInfo>(r, m)
            );
            Asn1Factory.Register(new OidSlim("1.2.840.113549.1.7.6", false),
                (r, m) => new Asn1TaggedValue<EncryptedData>(r, m)
            );

            // This OID follows the same pattern: it produces a tagged wrapper around the response
            // envelope type.
            Asn1Factory.Register(new OidSlim("1.3.6.1.5.5.7.12.3", false),
                (r, m) => new Asn1TaggedValue<Asn1PkcsResponseEnvelopeData>(r, m)
            );
            // This entry builds Asn1CmcStatusInfo directly, without a tagged wrapper, and passes
            // the mode on. The type mapping for the same class forces Enforce instead.
            Asn1Factory.Register(new OidSlim("1.3.6.1.5.5.7.7.1", false),
                (r, m) => new Asn1CmcStatusInfo(r, m)
            );

            // The PKCS #9 attributes are registered a second time, keyed by each class's own
            // ObjectIdentifier rather than a literal string. They are built unwrapped and keep the
            // caller's mode.
            Asn1Factory.Register(Pkcs9ContentType.ObjectIdentifier,
                (r, m) => new Pkcs9ContentType(r, m)
            );
            Asn1Factory.Register(Pkcs9MessageDigest.ObjectIdentifier,
                (r, m) => new Pkcs9MessageDigest(r, m)
            );
            Asn1Factory.Register(Pkcs9SigningTime.ObjectIdentifier,
                (r, m) => new Pkcs9SigningTime(r, m)
            );
            Asn1Factory.Register(Pkcs9SMimeCapabilities.ObjectIdentifier,
                (r, m) => new Pkcs9SMimeCapabilities(r, m)
            );
        }
    }
}
