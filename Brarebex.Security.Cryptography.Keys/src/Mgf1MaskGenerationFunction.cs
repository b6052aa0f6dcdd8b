/*
 * An algorithm identifier for MGF1 whose parameter is a sequence holding a hash OID. It can be
 * built from that hash OID or parsed from a reader. Parsing reads the MGF1 OID and then one
 * generic object, from which the hash OID is taken. `HashAlgorithmName` maps the hash to .NET
 * names for SHA-1, SHA-256, SHA-384 and SHA-512 only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Mgf1MaskGenerationFunction : Asn1AlgorithmIdentifier
    {
        public Mgf1MaskGenerationFunction(OidSlim hashFunction) : 
            base(Oids.Algorithms.Mgf1, new Asn1Sequence(new Asn1ObjectIdentifier(hashFunction)))
        {
            HashAlgorithm = hashFunction;
        }

        public Mgf1MaskGenerationFunction(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) :
            base(reader, ReadElements, mode)
        {
            // parameters
            var parameters = (Asn1Sequence)Items[1];
            var oid = (Asn1ObjectIdentifier)parameters.Items[0];

            HashAlgorithm = oid.Value;
        }

        public OidSlim HashAlgorithm { get; }

        private static IEnumerable<Asn1Object> ReadElements(BinaryReader reader)
        {
            // The first element must be an OID, checked strictly. The second is read as whatever
            // object comes next.
            yield return new Asn1ObjectIdentifier(reader, Asn1IdentifierValidation.Strict);
            yield return Read(reader);
        }

        public HashAlgorithmName HashAlgorithmName
        {
            get
            {
                if (HashAlgorithm == Oids.Algorithms.Sha1)
                    return HashAlgorithmName.SHA1;

                if (HashAlgorithm == Oids.Algorithms.Sha256)
                    return HashAlgorithmName.SHA256;

                if (HashAlgorithm == Oids.Algorithms.Sha384)
                    return HashAlgorithmName.SHA384;

                if (HashAlgorithm == Oids.Algorithms.Sha512)
                    return HashAlgorithmName.SHA512;

                // Any other hash, for example SHA-224, throws NotSupportedException.
                throw new NotSupportedException($"Hash algorithm '{HashAlgorithm.ToString()}' is not supported.");
            }
        }

        /// <summary>
        /// A shared instance that uses SHA-1 as the hash.
        /// </summary>
        public static Mgf1MaskGenerationFunction Default = new Mgf1MaskGenerationFunction(Oids.Algorithms.Sha1);
    }
}
