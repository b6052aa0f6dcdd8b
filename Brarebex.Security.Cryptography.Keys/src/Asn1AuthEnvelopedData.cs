using System;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// AuthEnvelopedData: version, optional [0] originator info, recipient infos, the
    /// authenticated encrypted content, optional [1] authenticated attributes, the MAC and
    /// optional [2] unauthenticated attributes.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1AuthEnvelopedData : Asn1Sequence, IEnvelopedData
    {
        private readonly Lazy<int> _Version;
        private readonly Lazy<byte[]> _Mac;

        public Asn1AuthEnvelopedData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _Version = RegisterInt32();
            TryRegister(new Asn1ImplicitTaggedValueFactory<Asn1UnknownObject>(0), out Asn1UnknownObject _);
            RecipientInfos = Register(r => new Asn1RecipientInfos(r));
            EncryptedContent = Register(r => new EncryptedContentInfo(r));
            TryRegister(new Asn1ImplicitTaggedValueFactory<Asn1UnknownObject>(1), out Asn1UnknownObject _);
            _Mac = RegisterOctetString();
            TryRegister(new Asn1ImplicitTaggedValueFactory<Asn1UnknownObject>(2), out Asn1UnknownObject _);
            Freeze();
        }

        public int Version => _Version.Value;

        public Asn1RecipientInfos RecipientInfos { get; }

        public EncryptedContentInfo EncryptedContent { get; }

        public byte[] Mac => _Mac.Value;
    }
}
