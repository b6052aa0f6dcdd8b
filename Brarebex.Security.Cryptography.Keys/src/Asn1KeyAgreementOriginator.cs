/*
 * Wraps the originator of a key agreement in a constructed context-specific tag 0. Reading accepts
 * one of three encodings: an issuer and serial number sequence, an implicit tag-0 octet string
 * with a subject key identifier, or an implicit tag-1 public key info. The parsed element becomes
 * the matching KeyAgreementOriginator subclass. Building lets the originator supply its own ASN.1
 * form through ToAsn1Object.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    [Brarebex.Asn1.Primitives.Asn1Identifier(Brarebex.Asn1.Primitives.IdentifierClass.ContextSpecific, Brarebex.Asn1.Primitives.IdentifierType.Constructed, 0)]
    public class Asn1KeyAgreementOriginator : Brarebex.Asn1.Primitives.Asn1Sequence
    {
        /// <summary>
        /// These are the only choices passed to RegisterChoice, so the switch in the reading
        /// constructor needs a case for each object type they produce.
        /// </summary>
        private static readonly Brarebex.Asn1.Primitives.IAsn1Factory[] _OriginatorParserFactories =
        {
            Brarebex.Asn1.Primitives.Asn1Factory<Asn1IssuerAndSerialNumber>.Default,
            new Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<Brarebex.Asn1.Primitives.Asn1OctetString>(0, Brarebex.Asn1.Primitives.Asn1Factory<Brarebex.Asn1.Primitives.Asn1OctetString>.Default),
            new Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<Asn1PublicKeyInfo>(1, Brarebex.Asn1.Primitives.Asn1Factory<Asn1PublicKeyInfo>.Default)
        };

        public KeyAgreementOriginator Originator { get; }

        /// <summary>
        /// The outer identifier is passed explicitly because this wrapper is a context-specific
        /// tag, not a universal sequence.
        /// </summary>
        public Asn1KeyAgreementOriginator(KeyAgreementOriginator originator) : base(new Brarebex.Asn1.Primitives.Identifier(Brarebex.Asn1.Primitives.IdentifierClass.ContextSpecific, Brarebex.Asn1.Primitives.IdentifierType.Constructed, 0))
        {
            Originator = originator;
            Register(originator.ToAsn1Object());
            Freeze();
        }

        public Asn1KeyAgreementOriginator(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            var choice = RegisterChoice(_OriginatorParserFactories);
            switch (choice)
            {
                case Asn1IssuerAndSerialNumber issuerAndSerialNumber:
                    Originator = new IssuerAndSerialNumberKeyAgreementOriginator(issuerAndSerialNumber);
                    break;
                case Brarebex.Asn1.Primitives.Asn1OctetString subjectKeyIdentifier:
                    Originator = new SubjectKeyIdentifierKeyAgreementOriginator(subjectKeyIdentifier);
                    break;
                case Asn1PublicKeyInfo publicKeyInfo:
                    Originator = new PublicKeyKeyAgreementOriginator(publicKeyInfo);
                    break;
                default:
                    // Reached when the choice yields a type that has no case, for example after a
                    // factory is added above without a matching branch.
                    throw new NotSupportedException($"The originator type {choice.GetType()} is not supported.");
            }
            Freeze();
        }
    }
}
