/*
 * Defines ASN.1 algorithm identifiers for RC2 and for RSA encryption with PKCS #1 v1.5 or OAEP
 * padding. Each type can be built from values or read from a BinaryReader, and its element reader
 * fixes the order of the sequence items. The RC2 type turns its key-size parameter and optional IV
 * into a configured RC2 instance and back. The RSA types expose the matching RSAEncryptionPadding,
 * and the OAEP subtype derives it from its stored parameters.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Rc2EncryptionIdentifier : EncryptionIdentifier
    {
        /// <summary>
        /// Stores only the key-size parameter with no IV, so GetIv and GetAlgorithm throw on an
        /// instance made this way.
        /// </summary>
        public Rc2EncryptionIdentifier(int keySize)
            :base(Oids.Algorithms.Rc2, new Asn1Integer(GetParameterVersion(keySize)))
        {
        }

        /// <summary>
        /// Only 40, 64 and 128 bits are accepted, and each maps to a fixed number that GetKeySize
        /// maps back: 40 gives 160 here, and 160 read back gives 40.
        /// </summary>
        private static int GetParameterVersion(int keySize)
        {
            switch (keySize)
            {
                case 128:
                    return 58;
                case 40:
                    return 160;
                case 64:
                    return 120;
                default:
                    throw new InvalidOperationException($"The parameter version {keySize} is invalid for RC2.");
            }
        }
        /// <summary>
        /// Stores a sequence of the version number and the IV, which is the form GetIv and
        /// GetAlgorithm need.
        /// </summary>
        public Rc2EncryptionIdentifier(int keySize, byte[] iv)
            : base(Oids.Algorithms.Rc2, new Asn1Sequence(new Asn1Object[]
                {
                    new Asn1Integer(GetParameterVersion(keySize)),
                    new Asn1OctetString(iv)
                }
            ))
        {
        }

        public Rc2EncryptionIdentifier(BinaryReader reader,
            Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowUniversalButProperContext)
            : base(reader, ReadElements, mode)
        {
        }

        /// <summary>
        /// Reads the parameter stored after the OID, either a bare integer or the first integer of
        /// a sequence. It accepts both the version numbers and plain bit sizes, so 58 and 128 both
        /// give 128. With anything other than exactly two items it returns 128.
        /// </summary>
        public int GetKeySize()
        {
            if (Items.Count == 2)
            {
                Asn1Integer keyLengthObject = Items[1] as Asn1Integer;
                if (keyLengthObject == null)
                {
                    Asn1Sequence sequence = Items[1] as Asn1Sequence;
                    if (sequence != null && sequence.Items.Count > 0)
                    {
                        // This cast throws InvalidCastException if the sequence does not start
                        // with an integer.
                        keyLengthObject = (Asn1Integer)sequence.Items[0];
                    }
                    else
                    {
                        throw new InvalidOperationException("Unable to read the RC-2 key length.");
                    }
                }

                switch ((int)keyLengthObject.Value)
                {
                    case 58:
                    case 128:
                        return 128;
                    case 160:
                    case 40:
                        return 40;
                    case 120:
                    case 64:
                        return 64;
                    default:
                        throw new InvalidOperationException($"The parameter version {keyLengthObject.Value} is invalid for RC2.");
                }
            }
            return 128;
        }

        /// <summary>
        /// Maps the size from GetKeySize to the RC2 enum value and throws for any other size.
        /// </summary>
        public EncryptionAlgorithm ToEncryptionAlgorithm()
        {
            int keySize = GetKeySize();

            switch (keySize)
            {
                case 40:
                case 160:
                    return EncryptionAlgorithm.RC2_40;
                case 64:
                case 120:
                    return EncryptionAlgorithm.RC2_64;
                case 58:
                case 128:
                    return EncryptionAlgorithm.RC2_128;
                default:
                    throw new InvalidOperationException($"Unknown key size {keySize} on RC2");
            }
        }

        /// <summary>
        /// Elements are read in this order: the OID, then an optional integer, then an optional
        /// sequence of an integer and an octet string.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1ObjectIdentifier(reader);
            Asn1Object read;

            // key length
            if (Asn1Optional.Read(reader, Asn1Factory<Asn1Integer>.Default, out read))
            {
                yield return read;
            }

            if (Asn1Optional.Read(reader, new Asn1SequenceFactory<Asn1Sequence>((r, mode) => new Asn1Sequence(r, ReadParameters, mode)), out read))
            {
                yield return read;
            }
        }

        private static IEnumerable<Asn1Object> ReadParameters(BinaryReader reader)
        {
            yield return new Asn1Integer(reader);
            yield return new Asn1OctetString(reader);
        }

        /// <summary>
        /// Sets only the key size from the identifier; the key and IV are left to the RC2 provider.
        /// </summary>
        public override SymmetricAlgorithm CreateAlgorithm()
        {
            SymmetricAlgorithm algorithm = RC2.Create();
            algorithm.KeySize = GetKeySize();

            return algorithm;
        }

        /// <summary>
        /// Setting Key makes the key size follow the key's length, so the stored size is not
        /// applied here; the IV must be present or GetIv throws.
        /// </summary>
        public override SymmetricAlgorithm GetAlgorithm(byte[] key)
        {
            SymmetricAlgorithm algorithm = RC2.Create();
            algorithm.Key = key ?? throw new ArgumentNullException(nameof(key));
            algorithm.IV = GetIv();
            return algorithm;
        }

        public override byte[] GetIv()
        {
            Asn1Sequence sequence;
            // The second item must be the parameter sequence; its own second element is taken as
            // the IV octet string.
            if (Items.Count < 2 || ((sequence = Items[1] as Asn1Sequence) == null))
                throw new InvalidOperationException("No IV is present.");
            Asn1OctetString iv = (Asn1OctetString)sequence.Items[1];
            return iv.GetValue();
        }

        public override EncryptionIdentifier WithIV(SymmetricAlgorithm algorithm)
        {
            // The algorithm's KeySize must be 40, 64 or 128, or GetParameterVersion throws.
            if (algorithm == null) throw new ArgumentNullException(nameof(algorithm));

            return new Rc2EncryptionIdentifier(algorithm.KeySize, algorithm.IV);
        }

        public override bool ProvidesAuthenticatedEncryption => false;
    }

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class RsaEncryptionIdentifier : Asn1AlgorithmIdentifier
    {
        /// <summary>
        /// Shared PKCS #1 v1.5 identifier with NULL parameters, reachable only through this field
        /// because its constructor is private.
        /// </summary>
        public static readonly RsaEncryptionIdentifier Pkcs15 = new RsaEncryptionIdentifier();

        private RsaEncryptionIdentifier()
            : base(Oids.Algorithms.Rsa, Asn1Null.Default)
        {
        }

        public RsaEncryptionIdentifier(BinaryReader reader,
            Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowUniversalButProperContext)
            : base(reader, mode)
        {
        }
        protected RsaEncryptionIdentifier(OidSlim oid, Asn1Object details)
            : base(oid, details)
        {
        }
        protected RsaEncryptionIdentifier(BinaryReader reader,
            Func<BinaryReader, IEnumerable<Asn1Object>> readElements,
            Asn1IdentifierValidation mode)
            : base (reader, readElements, mode)
        {
        }

        /// <summary>
        /// Subclasses override this to report their own padding.
        /// </summary>
        public virtual RSAEncryptionPadding RSAEncryptionPadding => RSAEncryptionPadding.Pkcs1;
    }

    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class RsaesOaepEncryptionIdentifier : RsaEncryptionIdentifier
    {
        /// <summary>
        /// Prebuilt identifiers for the common OAEP hash choices, each carrying the matching
        /// parameters.
        /// </summary>
        public static readonly RsaesOaepEncryptionIdentifier OaepSha1 = new RsaesOaepEncryptionIdentifier(RsaesOaepParameters.Sha1);
        public static readonly RsaesOaepEncryptionIdentifier OaepSha256 = new RsaesOaepEncryptionIdentifier(RsaesOaepParameters.Sha256);
        public static readonly RsaesOaepEncryptionIdentifier OaepSha384 = new RsaesOaepEncryptionIdentifier(RsaesOaepParameters.Sha384);
        public static readonly RsaesOaepEncryptionIdentifier OaepSha512 = new RsaesOaepEncryptionIdentifier(RsaesOaepParameters.Sha512);

        private RsaesOaepEncryptionIdentifier()
            : base(Oids.Algorithms.RsaOaep, Asn1Null.Default)
        {
            Analyze();
        }

        private void Analyze()
        {
            // This must run after the base constructor has filled Items; when only the OID is
            // present, it falls back to the SHA-1 parameters.
            Parameters = Items.Count > 1 ? (RsaesOaepParameters)Items[1] : RsaesOaepParameters.Sha1;
        }

        public RsaesOaepEncryptionIdentifier(RsaesOaepParameters parameters)
            : base(Oids.Algorithms.RsaOaep, parameters)
        {
            Analyze();
        }

        public RsaesOaepEncryptionIdentifier(BinaryReader reader,
            Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowUniversalButProperContext)
            : base(reader, ReadElements, mode)
        {
            Analyze();
        }

        /// <summary>
        /// Unlike the RC2 reader, this reads the parameters element unconditionally, so it is not
        /// optional when parsing.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            yield return new Asn1ObjectIdentifier(reader);
            yield return new RsaesOaepParameters(reader);
        }

        /// <summary>
        /// Setting this does not touch Items, yet it changes what RSAEncryptionPadding and
        /// OaepLabel report.
        /// </summary>
        public RsaesOaepParameters Parameters { get; set; }

        public override RSAEncryptionPadding RSAEncryptionPadding
        {
            get
            {
                // A null hash identifier, or any hash other than SHA-512, SHA-384 or SHA-256,
                // falls to OAEP with SHA-1; for example, the parameters in OaepSha256 give
                // OaepSHA256.
                switch (Parameters.HashAlgorithmIdentifier?.MessageIntegrityCheckAlgorithm)
                {
                    case MessageIntegrityCheckAlgorithm.Sha512: return RSAEncryptionPadding.OaepSHA512;
                    case MessageIntegrityCheckAlgorithm.Sha384: return RSAEncryptionPadding.OaepSHA384;
                    case MessageIntegrityCheckAlgorithm.Sha256: return RSAEncryptionPadding.OaepSHA256;
                    default: return RSAEncryptionPadding.OaepSHA1;
                }
            }
        }

        /// <summary>
        /// Null when either the parameters or their label is null.
        /// </summary>
        public byte[] OaepLabel => Parameters?.Label?.Value;
    }
}
