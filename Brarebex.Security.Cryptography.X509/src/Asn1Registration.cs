/*
 * Maps the GeneralNames sequence and each name type to a delegate that calls that type's reader
 * constructor, so generic ASN.1 factories can build them by type. The module initializer runs
 * Register automatically when the assembly is first used. An Interlocked flag makes only the first
 * call do any work, and later explicit calls return at once.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public static class Asn1Registration
    {
        /// <summary>
        /// Holds 0 until registration starts and 1 afterwards. It is only read and written through
        /// Interlocked.Exchange.
        /// </summary>
        private static int _Registered;

        /// <summary>
        /// Registers the mappings once when the assembly is first used, before any read.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize() => Register();

        public static void Register()
        {
            // Exchange sets the flag to 1 and returns the old value in one atomic step, so when
            // calls race only one sees 0 and registers. The flag is set before the mappings are
            // added.
            if (System.Threading.Interlocked.Exchange(ref _Registered, 1) != 0)
                return;

            // There are eleven mappings: the sequence plus ten name types. Each passes the reader
            // and validation mode unchanged to the matching constructor.
            Asn1FactoryMapping.Register<Asn1GeneralNames>((reader, mode) => new Asn1GeneralNames(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeRfc822Name>((reader, mode) => new SubjectAlternativeRfc822Name(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeDnsName>((reader, mode) => new SubjectAlternativeDnsName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeOtherName>((reader, mode) => new SubjectAlternativeOtherName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeUriName>((reader, mode) => new SubjectAlternativeUriName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeX400Name>((reader, mode) => new SubjectAlternativeX400Name(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeDirectoryName>((reader, mode) => new SubjectAlternativeDirectoryName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeIpAddressName>((reader, mode) => new SubjectAlternativeIpAddressName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeRegisteredIdName>((reader, mode) => new SubjectAlternativeRegisteredIdName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeEdiName>((reader, mode) => new SubjectAlternativeEdiName(reader, mode));
            Asn1FactoryMapping.Register<SubjectAlternativeSmtpUtf8MailboxName>((reader, mode) => new SubjectAlternativeSmtpUtf8MailboxName(reader, mode));
        }
    }
}
