using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// SignedData: version, digest algorithms, the encapsulated content, optional [0] certificates,
    /// optional [1] revocation lists and the signer infos.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1SignedData : Asn1Sequence
    {
        private static readonly IAsn1Factory _DigestAlgorithmFactory = Asn1Factory<Asn1AlgorithmIdentifier>.Default;

        private readonly Lazy<int> _Version;
        private readonly Asn1Set _DigestAlgorithms;

        /// <summary>
        /// Fields are registered in encoding order, and the optional [0] and [1] elements are tried
        /// between the content info and the signer infos.
        /// </summary>
        public Asn1SignedData(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
            _Version = RegisterInt32();
            _DigestAlgorithms = Register(r => new Asn1Set(r, _DigestAlgorithmFactory));
            ContentInfo = Register(r => new CmsContentInfo(r));
            // Certificates stays null when no [0] element is present.
            if (TryRegister(Asn1Factory<X509Certificate4Collection>.Default, out X509Certificate4Collection certificates))
            {
                Certificates = certificates;
            }
            // Revocation lists under [1] are consumed so that SignerInfos reads from the right
            // place, but nothing keeps them.
            TryRegister(new Asn1ImplicitTaggedValueFactory<Asn1UnknownObject>(1), out Asn1UnknownObject _);
            SignerInfos = Register(r => new SignerInfos(r));
            Freeze();
        }

        public int Version => _Version.Value;

        public IEnumerable<Asn1AlgorithmIdentifier> DigestAlgorithms => _DigestAlgorithms.Items.OfType<Asn1AlgorithmIdentifier>();

        public CmsContentInfo ContentInfo { get; }

        public X509Certificate4Collection Certificates { get; }

        public SignerInfos SignerInfos { get; }
    }
}
