/*
 * Describes the Triple DES content-encryption algorithm as a SEQUENCE of OID, optional NULL and
 * optional OCTET STRING IV. It turns that description into a configured TripleDES instance and
 * back.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Brarebex.Security.Cryptography.Keys
{
    [Asn1Identifier( IdentifierClass.Universal, IdentifierType.Constructed, (Int32) Asn1Type.Sequence)]
    public partial class TripleDesEncryptionIdentifier: EncryptionIdentifier
    {
        public TripleDesEncryptionIdentifier()
            : base( Oids.Algorithms.TripleDes ) {}

        /// <summary>
        /// The IV becomes the octet-string parameter read back by GetIv.
        /// </summary>
        public TripleDesEncryptionIdentifier( Byte[] iv )
            : base( Oids.Algorithms.TripleDes, new Asn1OctetString( iv ) ) {}

        public TripleDesEncryptionIdentifier( BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict )
            : base( reader, ReadElements, mode ) {}

        /// <summary>
        /// Elements are read in this fixed order; a NULL placed after the octet string would not be
        /// picked up.
        /// </summary>
        private static IEnumerable< Asn1Object > ReadElements( BinaryReader reader )
        {
            yield return new Asn1ObjectIdentifier( reader );

            if( Asn1Optional.Read( reader, Asn1Factory<Asn1Null>.Default, out Asn1Object ans ) )
            {
                yield return ans;
            }

            if( Asn1Optional.Read( reader, Asn1Factory<Asn1OctetString>.Default, out ans ) )
            {
                yield return ans;
            }
        }

        /// <summary>
        /// Returns an unconfigured TripleDES, leaving key and IV at the platform defaults.
        /// </summary>
        public override SymmetricAlgorithm CreateAlgorithm()
        {
            return TripleDES.Create();
        }

        /// <summary>
        /// Because the IV is set first, a missing IV throws before a null key is detected.
        /// TripleDES rejects IV or key lengths it does not support.
        /// </summary>
        public override SymmetricAlgorithm GetAlgorithm( Byte[] key )
        {
            var alg = TripleDES.Create();
            alg.IV  = GetIv();
            alg.Key = key ?? throw new ArgumentNullException( nameof( key ) );

            return alg;
        }

        public override EncryptionIdentifier WithIV( SymmetricAlgorithm algorithm )
        {
            if( algorithm == null )
            {
                throw new ArgumentNullException( nameof( algorithm ) );
            }

            // Records only the algorithm's IV; the key is never stored in the identifier.
            return new TripleDesEncryptionIdentifier( algorithm.IV );
        }

        public override Boolean ProvidesAuthenticatedEncryption { get; } = false;

        public override Byte[] GetIv()
        {
            // With [OID, NULL] the count passes this check, but no octet string follows and the
            // next check throws.
            if( Items.Count < 2 )
                throw new InvalidOperationException( "No IV is present." );

            // Items[0] is the algorithm OID; a null read before the octet-string IV is skipped.
            var octet = Items.Skip( 1 ).OfType< Asn1OctetString >().FirstOrDefault()
                        ?? throw new InvalidOperationException( "No IV is present." );
 
            // Returns the IV bytes from the first octet string after the OID.
            return octet.GetValue();
        }
    }
}
