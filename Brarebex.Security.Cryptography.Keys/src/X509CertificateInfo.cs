/*
 * Parses the signed body of an X.509 certificate in encoding order: an optional version tagged
 * [0], serial number, signature algorithm, issuer, validity, subject and subject public key info,
 * then unique IDs and extensions as the version allows. The accessors find fields by type among
 * Items instead of by index, because an absent version shifts every position. Issuer and subject,
 * and the two validity times, are told apart only by their order. SubjectKeyIdentifier decodes the
 * matching extension each time it is read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class X509CertificateInfo : Asn1Sequence
    {
        /// <summary>
        /// Both factories go to Asn1Choice, so each validity time may be a GeneralizedTime or a
        /// UTCTime.
        /// </summary>
        private static readonly IAsn1Factory[] TimeFactories = new IAsn1Factory[]
        {
            Asn1Factory<Asn1GeneralTime>.Default,
            Asn1Factory<Asn1UniversalTime>.Default,
        };

        public X509CertificateInfo(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.EnforceConstructed) : base(reader, ReadElements, mode)
        {
        }

        public IEnumerable<Asn1X509CertificateExtension> Extensions
        {
            get
            {
                // Extensions are the first tagged plain sequence among the items, which only a
                // version 3 body yields. The unique IDs are tagged bit strings and never match
                // here, and the result is empty when there is no extensions block.
                var sequence = Items.OfType < Asn1TaggedValue<Asn1Sequence>>().FirstOrDefault()?.Value;
                return sequence?.Items.Cast<Asn1X509CertificateExtension>() ?? Enumerable.Empty<Asn1X509CertificateExtension>();
            }
        }

        public string SubjectKeyIdentifier
        {
            get
            {
                // Compares each extension OID's string form with the subject key identifier id;
                // the result is null when no extension matches.
                var extension = Enumerable.FirstOrDefault(Extensions, e => e.ExtensionId.Value.ToString() == Asn1SubjectKeyIdentifierExtension.Id.Value);
                var keyIdExtension = extension?.DecodeAs(r => new Asn1SubjectKeyIdentifierExtension(r));
                return keyIdExtension?.HexValue;
            }
        }

        public X509CertificateVersion Version
        {
            get
            {
                // When the first item is not the tagged version, for example a body that starts
                // directly with its serial number, the result defaults to Version1.
                Asn1TaggedValue<Asn1X509CertificateVersion> version = this.Items.First() as Asn1TaggedValue<Asn1X509CertificateVersion>;
                return version?.Value.Version ?? X509CertificateVersion.Version1;
            }
        }

        public CertificateSerialNumber SerialNumber
        {
            get
            {
                // The serial number is the only integer stored directly in Items, so the first
                // match is always the serial.
                Asn1Integer serialNumber = this.Items.OfType<Asn1Integer>().First();
                return new CertificateSerialNumber(serialNumber);
            }
        }

        /// <summary>
        /// This is the body's copy of the signature algorithm, separate from the certificate's
        /// outer SignatureAlgorithmIdentifier.
        /// </summary>
        public Asn1AlgorithmIdentifier AlgorithmIdentifier => this.Items.OfType<Asn1AlgorithmIdentifier>().First();

        public Asn1X500DistinguishedName Issuer => this.Items.OfType<Asn1X500DistinguishedName>().First();

        public DateTimeOffset NotBefore
        {
            get
            {
                var validity = this.Items.OfType<Asn1Sequence<Asn1Time>>().First();
                // The validity sequence holds notBefore and then notAfter, so the first time is
                // the start and the second is the end.
                return validity.Items.OfType<Asn1Time>().First().TypedValue;
            }
        }

        public DateTimeOffset NotAfter
        {
            get
            {
                var validity = this.Items.OfType<Asn1Sequence<Asn1Time>>().First();
                return validity.Items.OfType<Asn1Time>().Skip(1).First().TypedValue;
            }
        }

        /// <summary>
        /// The issuer is read before the subject, so the subject is the second distinguished name.
        /// </summary>
        public Asn1X500DistinguishedName Subject => this.Items.OfType<Asn1X500DistinguishedName>().Skip(1).First();

        public Asn1PublicKeyInfo SubjectPublicKeyInfo => this.Items.OfType<Asn1PublicKeyInfo>().First();

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            // version
            Asn1TaggedValue<Asn1X509CertificateVersion> version;
            // Read returns false when no [0] tag comes next, and version then stays null.
            if (Asn1TaggedValue<Asn1X509CertificateVersion>.Read(reader, 0, out version))
                yield return version;

            // serial number
            yield return new Asn1Integer(reader);

            // signature
            yield return Asn1AlgorithmIdentifier.Read(reader);


            // issuer
            yield return new Asn1X500DistinguishedName(reader);

            // period of validity
            yield return new Asn1Sequence<Asn1Time>(reader, r => (Asn1Time)Asn1Choice.Read(r, TimeFactories, false));

            // subject
            yield return new Asn1X500DistinguishedName(reader);

            // subject PKI
            yield return new Asn1PublicKeyInfo(reader);

            // Without an explicit version the body is treated as version 1, so unique IDs and
            // extensions are not read.
            if (version == null)
                yield break;

            // The unique IDs under tags 1 and 2 are each optional and are read only for version 2
            // or 3.
            if (version.Value.Version == X509CertificateVersion.Version2 || version.Value.Version == X509CertificateVersion.Version3)
            {
                // issuerUniqueId
                Asn1TaggedValue<Asn1BitString> issuerUniqueId;
                if (Asn1TaggedValue<Asn1BitString>.Read(reader, 1, out issuerUniqueId))
                    yield return issuerUniqueId;


                // subjectUniqueId
                Asn1TaggedValue<Asn1BitString> subjectUniqueId;
                if (Asn1TaggedValue<Asn1BitString>.Read(reader, 2, out subjectUniqueId))
                    yield return subjectUniqueId;
            }

            if (version.Value.Version == X509CertificateVersion.Version3)
            {
                Asn1TaggedValue<Asn1Sequence> sequence;
                // The extensions block under tag 3 is read only for version 3, and its contents
                // are parsed as a sequence of certificate extensions.
                if (Asn1TaggedValue<Asn1Sequence>.Read(reader, 3, new Asn1SequenceFactory<Asn1Sequence>((r, mode) => new Asn1Sequence(r, ReadElementsMethod, mode)), out sequence))
                    yield return sequence;
            }
        }

        private static IEnumerable<Asn1Object> ReadElementsMethod(BinaryReader reader)
        {
            // This loop has no exit of its own; enumeration ends only when the consumer stops
            // pulling elements.
            while (true)
            {
                yield return new Asn1X509CertificateExtension(reader, Asn1IdentifierValidation.RawCopy);
            }
        }

        public Asn1IssuerAndSerialNumber GetIssuerAndSerialNumber()
        {
            return new Asn1IssuerAndSerialNumber(this.Issuer, this.SerialNumber);
        }       
    }
}
