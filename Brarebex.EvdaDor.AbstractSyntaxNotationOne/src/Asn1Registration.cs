/*
 * Hooks this assembly's ASN.1 readers into the shared factories so that parsing can build the
 * right types. The module initializer calls Register when the assembly loads, and the flag makes
 * later calls return at once. Asn1FactoryMapping entries pick a constructor by the requested .NET
 * type. Asn1Factory entries pick one by the object identifier read from the data.
 */
using Brarebex.Asn1.Primitives;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Pkcs9;
using Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;
using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    public static class Asn1Registration
    {
        /// <summary>
        /// Starts at 0 and becomes 1 on the first Register call; it is never reset.
        /// </summary>
        private static int _Registered;

        /// <summary>
        /// Registers the mappings once when the assembly is first used, before any read.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize() => Register();

        /// <summary>
        /// Runs once; the module initializer calls it before any structure below is parsed. The
        /// shared library registrations run first, then this assembly's own parsers.
        /// </summary>
        public static void Register()
        {
            // Exchange writes 1 and returns the old value, so only the first caller, on any
            // thread, sees 0 and goes on. A concurrent second caller returns at once, even if the
            // first has not finished.
            if (System.Threading.Interlocked.Exchange(ref _Registered, 1) != 0)
                return;

            Brarebex.Security.Cryptography.X509Certificates.Asn1Registration.Register();
            Brarebex.Security.Cryptography.Keys.Asn1Registration.Register();
            
            Asn1FactoryMapping.Register<Asn1X509CertificateVersion>((reader, mode) => new Asn1X509CertificateVersion(reader, mode));
            // This lambda drops mode, so the collection is always built from the reader alone.
            Asn1FactoryMapping.Register<X509Certificate4Collection>((reader, mode) => new X509Certificate4Collection(reader));
            Asn1FactoryMapping.Register<Brarebex.Security.Cryptography.Keys.UnauthenticatedAttributes>((reader, mode) => new Brarebex.Security.Cryptography.Keys.UnauthenticatedAttributes(reader,mode));
            Asn1FactoryMapping.Register<Asn1X509CrlDistributionPointName>((reader, mode) => new Asn1X509CrlDistributionPointName(reader, mode));
            // These three are keyed by object identifier, so the factory picks them from an
            // identifier found in the data rather than from a requested type.
            Asn1Factory.Register(Pkcs9SMimeEncryptionKeyPreference.ObjectIdentifier, (r,m) => new Pkcs9SMimeEncryptionKeyPreference(r,m));
            Asn1Factory.Register(Pkcs9SMimeMicrosoftEncryptionKeyPreference.ObjectIdentifier, (r, m) => new Pkcs9SMimeMicrosoftEncryptionKeyPreference(r,m));
            Asn1Factory.Register(Pkcs9SignatureType.ObjectIdentifier, (r,m) => new Pkcs9SignatureType(r,m));
        }
    }
}
