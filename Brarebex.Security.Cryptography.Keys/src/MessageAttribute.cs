/*
 * An abstract base for an attribute encoded as a sequence of an OID followed by a set of values.
 * One constructor parses both from a reader using caller-supplied factories for the set's
 * contents. The other builds them from an OID and objects. Both register the OID before the set
 * and then freeze the sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(Asn1.Primitives.IdentifierClass.Universal, Asn1.Primitives.IdentifierType.Constructed, (int)Asn1.Primitives.Asn1Type.Sequence)]
    public abstract class MessageAttribute : Asn1Sequence
    {
        /// <summary>
        /// The sequence identifier used only by the building constructor, since there is no encoded
        /// tag to read.
        /// </summary>
        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence);

        private readonly Lazy<IReadOnlyList<Asn1Object>> _Values;

        protected MessageAttribute(BinaryReader reader, IReadOnlyCollection<IAsn1Factory> contentFactories, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) :
            base(reader, mode)
        {
            // The OID is read with Strict validation whatever mode the caller passed.
            Oid = RegisterObjectIdentifier(Asn1IdentifierValidation.Strict);
            _Values = Register(r => new Asn1Set(reader, contentFactories, Asn1IdentifierValidation.Strict), set => set.Items);

            // Freezing happens only after both elements are registered.
            Freeze();
        }

        protected MessageAttribute(OidSlim objectIdentifier, params Asn1Object[] content) :
            base(_Identifier)
        {
            Oid = Register(objectIdentifier);
            _Values = Register(new Asn1Set(content), set => set.Items);

            Freeze();
        }

        public OidSlim Oid { get; }

        /// <summary>
        /// The first access forces the lazy set and returns its items.
        /// </summary>
        public IReadOnlyList<Asn1Object> Values => _Values.Value;
    }
}
