using System;
using System.Collections.Generic;
using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// SEQUENCE of an algorithm OID and optional parameters. Read picks the identifier class by
    /// the OID.
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public abstract class Asn1AlgorithmIdentifier : Asn1Sequence
    {
        private static readonly Dictionary<OidSlim, Func<BinaryReader, Asn1AlgorithmIdentifier>> _Readers = new Dictionary<OidSlim, Func<BinaryReader, Asn1AlgorithmIdentifier>>
        {
            { Oids.Algorithms.Md5, r => new Md5HashAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha1, r => new Sha1HashAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha256, r => new Sha256HashAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha384, r => new Sha384HashAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha512, r => new Sha512HashAlgorithmIdentifier(r) },
            { Oids.Algorithms.Rsa, r => new RsaEncryptionIdentifier(r) },
            { Oids.Algorithms.RsaOaep, r => new RsaesOaepEncryptionIdentifier(r) },
            { Oids.Algorithms.Mgf1, r => new Mgf1MaskGenerationFunction(r) },
            { Oids.Algorithms.Label, r => new Asn1RsaesOaepLabelAlgorithmIdentifier(r) },
            { Oids.Algorithms.RsaSsaPss, r => new RsaSsaPssSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Md2Rsa, r => new Md2RsaSignatureIdentifier(r) },
            { Oids.Algorithms.Md5Rsa, r => new Md5RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha1Rsa, r => new Sha1RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha1Rsa_Alt1, r => new Sha1RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha1Rsa_Alt2, r => new Sha1RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha224Rsa, r => new Sha224RsaSignatureIdentifier(r) },
            { Oids.Algorithms.Sha256Rsa, r => new Sha256RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha384Rsa, r => new Sha384RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha512Rsa, r => new Sha512RsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Ripemd160Rsa, r => new Ripemd160RsaSignatureIdentifier(r) },
            { Oids.Algorithms.Sha1Dsa, r => new Sha1DsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha224Dsa, r => new Sha224DsaSignatureIdentifier(r) },
            { Oids.Algorithms.Sha256Dsa, r => new Sha256DsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha384Dsa, r => new Sha384DsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha512Dsa, r => new Sha512DsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha1Ecdsa, r => new Sha1EcdsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha224Ecdsa, r => new Sha224EcdsaSignatureIdentifier(r) },
            { Oids.Algorithms.Sha256Ecdsa, r => new Sha256EcdsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha384Ecdsa, r => new Sha384EcdsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Sha512Ecdsa, r => new Sha512EcdsaSignatureAlgorithmIdentifier(r) },
            { Oids.Algorithms.Gost3411Gost3410, r => new Gost3411Gost3410SignatureIdentifier(r) },
            { Oids.Algorithms.Gost3411Ecgost3410, r => new Gost3411Ecgost3410SignatureIdentifier(r) },
            { Oids.Algorithms.Des, r => new DesEncryptionIdentifier(r) },
            { Oids.Algorithms.TripleDes, r => new TripleDesEncryptionIdentifier(r) },
            { Oids.Algorithms.Rc2, r => new Rc2EncryptionIdentifier(r) },
            { Oids.Algorithms.Aes128, r => new Aes128EncryptionIdentifier(r) },
            { Oids.Algorithms.Aes192, r => new Aes192EncryptionIdentifier(r) },
            { Oids.Algorithms.Aes256, r => new Aes256EncryptionIdentifier(r) },
            { Oids.Algorithms.Aes128Gcm, r => new Aes128GcmEncryptionIdentifier(r) },
            { Oids.Algorithms.Aes256Gcm, r => new Aes256GcmEncryptionIdentifier(r) },
            { Oids.Algorithms.ChaCha20Poly1305, r => new ChaCha20Poly1305EncryptionIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassSha1KdfSchema, r => new DiffieHellmanStandardSinglePassSha1KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassSha256KdfSchema, r => new DiffieHellmanStandardSinglePassSha256KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassSha384KdfSchema, r => new DiffieHellmanStandardSinglePassSha384KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassSha512KdfSchema, r => new DiffieHellmanStandardSinglePassSha512KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanCofactorSinglePassSha1KdfSchema, r => new DiffieHellmanCofactorSha1KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanCofactorSinglePassSha256KdfSchema, r => new DiffieHellmanCofactorSha256KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanCofactorSinglePassSha384KdfSchema, r => new DiffieHellmanCofactorSha384KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanCofactorSinglePassSha512KdfSchema, r => new DiffieHellmanCofactorSha512KdfSchemaIdentifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha256KdfSchema, r => new X25519StandardDiffieHellmanSinglePassHkdfSha256Identifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha384KdfSchema, r => new X25519StandardDiffieHellmanSinglePassHkdfSha384Identifier(r) },
            { Oids.Algorithms.DiffieHellmanStandardSinglePassHkdfSha512KdfSchema, r => new X25519StandardDiffieHellmanSinglePassHkdfSha512Identifier(r) },
            { Oids.PublicKeys.ECPublicKey, r => new ECPublicKeyIdentifier(r) },
            { Oids.PublicKeys.X25519, r => new X25519AlgorithmIdentifier(r) },
            { Oids.PublicKeys.Ed25519, r => new Ed25519AlgorithmIdentifier(r) }
        };

        protected Asn1AlgorithmIdentifier(OidSlim oid)
            : base(new Asn1ObjectIdentifier(oid))
        {
        }

        protected Asn1AlgorithmIdentifier(OidSlim oid, Asn1Object details)
            : base(new Asn1ObjectIdentifier(oid), details)
        {
        }

        protected Asn1AlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode)
            : this(reader, mode, false)
        {
        }

        /// <summary>
        /// With initialize set the derived class registers the OID and parameters itself and
        /// freezes; otherwise the OID and any parameters are read here.
        /// </summary>
        protected Asn1AlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode, bool initialize)
            : base(reader, mode)
        {
            if (initialize)
                return;

            RegisterObjectIdentifier();
            while (TryRegisterUnknownObject())
            {
            }
            Freeze();
        }

        protected Asn1AlgorithmIdentifier(BinaryReader reader, Func<BinaryReader, IEnumerable<Asn1Object>> readElements, Asn1IdentifierValidation mode)
            : base(reader, readElements, mode)
        {
        }

        public OidSlim Oid => ((Asn1ObjectIdentifier)Items[0]).Value;

        /// <summary>
        /// Reads the next algorithm identifier; an OID without a class gives an
        /// <see cref="Asn1UnknownAlgorithmIdentifier"/>.
        /// </summary>
        public static Asn1AlgorithmIdentifier Read(BinaryReader reader)
        {
            var oid = reader.PeekNestedObjectIdentifier().Value;
            return _Readers.TryGetValue(oid, out var read) ? read(reader) : new Asn1UnknownAlgorithmIdentifier(reader);
        }
    }

    /// <summary>
    /// An algorithm identifier whose OID has no class of its own; its parameters are kept as read.
    /// </summary>
    public sealed class Asn1UnknownAlgorithmIdentifier : Asn1AlgorithmIdentifier
    {
        public Asn1UnknownAlgorithmIdentifier(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
            : base(reader, mode)
        {
        }

        public OidSlim ObjectIdentifier => Oid;
    }
}
