/*
 * Represents an ASN.1 enveloped-data sequence made of a version, an optional implicit tag-0
 * originator info, the recipient infos, the encrypted content and an optional implicit tag-1 set
 * of unauthenticated attributes. The reading constructor registers these from the stream in that
 * order. The building constructor writes only the version, recipients and content. Version is held
 * as a lazy value from the registration, so the int is taken from the encoded integer when first
 * asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    [Brarebex.Asn1.Primitives.Asn1Identifier(Brarebex.Asn1.Primitives.IdentifierClass.Universal, Brarebex.Asn1.Primitives.IdentifierType.Constructed, (int)Brarebex.Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1EnvelopedData : Brarebex.Asn1.Primitives.Asn1Sequence, IEnvelopedData
    {
         private static readonly Brarebex.Asn1.Primitives.Asn1Integer Version0 = new Brarebex.Asn1.Primitives.Asn1Integer(0);
        private static readonly Brarebex.Asn1.Primitives.Asn1Integer Version2 = new Brarebex.Asn1.Primitives.Asn1Integer(2);

        private readonly Lazy<int> _Version;
        private static readonly Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<Brarebex.Asn1.Primitives.Asn1UnknownObject> _OriginatorInfoFactory = new Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<Brarebex.Asn1.Primitives.Asn1UnknownObject>(0);
        private static readonly Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<UnauthenticatedAttributes> _UnauthenticatedAttributesFactory = new Brarebex.Asn1.Primitives.Asn1ImplicitTaggedValueFactory<UnauthenticatedAttributes>(1);

        public Asn1EnvelopedData(BinaryReader reader, Brarebex.Asn1.Primitives.Asn1IdentifierValidation mode = Brarebex.Asn1.Primitives.Asn1IdentifierValidation.Universal) : base(reader, mode)
        {
            _Version = RegisterInt32();
            Brarebex.Asn1.Primitives.Asn1UnknownObject originatorInfo;
            // The originator info and the unauthenticated attributes below are consumed to keep
            // the reader aligned, but neither is exposed as a property.
            TryRegister(_OriginatorInfoFactory, out originatorInfo);
            RecipientInfos = Register(r => new Asn1RecipientInfos(r));
            EncryptedContent = Register(r => new EncryptedContentInfo(r));
            UnauthenticatedAttributes unauthenticatedAttributes;
            TryRegister(_UnauthenticatedAttributesFactory, out unauthenticatedAttributes);
            Freeze();
        }

        public Asn1EnvelopedData(IReadOnlyCollection<Asn1RecipientInfo> recipients, EncryptedContentInfo contentInfo)
        {
            // Version 0 is chosen only when every recipient reports version 0; one recipient with
            // any other version makes it 2. An empty collection also gives 0, because All is true
            // when there are no items.
            _Version = Register(recipients.All(r => r.Version == 0) ? Version0 : Version2, i => (int)i.Value);
            RecipientInfos = Register(new Asn1RecipientInfos(recipients));
            EncryptedContent = Register(contentInfo);
            Freeze();
        }

        public int Version => _Version.Value;

        public Asn1RecipientInfos RecipientInfos { get; }

        public EncryptedContentInfo EncryptedContent { get; }
    }
}
