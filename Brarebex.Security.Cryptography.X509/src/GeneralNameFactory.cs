/*
 * Reads one general name from a stream by offering Asn1Choice.Read ten factories, one for each
 * implicit context tag from 0 to 9, each bound to its name type. It also holds a second set of
 * string factories used to read the two string fields of an EDI party name.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public static class GeneralNameFactory
    {
        /// <summary>
        /// Each tag number from 0 to 9 appears exactly once and pairs a context tag with the name
        /// class that decodes it.
        /// </summary>
        private static readonly IAsn1Factory[] _NameFactories = new IAsn1Factory[]
        {
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeOtherName>(0),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeDnsName>(2),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeX400Name>(3),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeRfc822Name>(1),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeDirectoryName>(4),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeEdiName>(5),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeUriName>(6),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeIpAddressName>(7),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeRegisteredIdName>(8),
            new Asn1ImplicitTaggedValueFactory<SubjectAlternativeSmtpUtf8MailboxName>(9)
        };

        /// <summary>
        /// Five string types that can make up one EDI party name field. They are offered as
        /// alternatives of a choice.
        /// </summary>
        private static readonly IAsn1Factory[] _EdiPartyNameFactories = new IAsn1Factory[]
        {
            Asn1Factory<Asn1TeletexString>.Default,
            Asn1Factory<Asn1PrintableString>.Default,
            Asn1Factory<Asn1UniversalString>.Default,
            Asn1Factory<Asn1Utf8String>.Default,
            Asn1Factory<Asn1BmpString>.Default
        };

        public static Asn1Object Read(System.IO.BinaryReader reader)
        {
            return Asn1Choice.Read(reader, _NameFactories);
        }

        private static IEnumerable<Asn1Object> ReadEdiPartyName(System.IO.BinaryReader reader)
        {
            // Tries field tag 0 and then tag 1, yielding a value only when Read reports it
            // present, so a missing field adds nothing. As an iterator, it reads nothing until the
            // result is enumerated.
            for (int i = 0; i < 2; ++i)
            {
                if (Asn1TaggedValue<Asn1BasicString>.Read(reader, i, new Asn1ChoiceFactory(_EdiPartyNameFactories), out var registeredId))
                    yield return registeredId;
            }
        }
    }
}
