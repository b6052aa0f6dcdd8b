/*
 * Maps OIDs to integrity-check, encryption and signature enums through three dictionaries built
 * once. They are keyed by each member's own OID, and the static constructor adds integrity-check
 * entries for composite signature OIDs. Each lookup returns the enum's None member when the OID is
 * not known.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public static class OidExtension
    {
        /// <summary>
        /// Takes every member except None and those whose underlying value is 6 through 10, so a
        /// member with value 5 or 11 is kept. ToDictionary throws on duplicate keys, so two kept
        /// members sharing an OID would make type initialisation fail and every later use of this
        /// class throw TypeInitializationException.
        /// </summary>
        static readonly Dictionary<OidSlim, MessageIntegrityCheckAlgorithm> MessageIntegrityCheckAlgorithms =
            Enum.GetValues(typeof(MessageIntegrityCheckAlgorithm))
            .Cast<MessageIntegrityCheckAlgorithm>()
            .Where(algorithm => algorithm != MessageIntegrityCheckAlgorithm.None &&
                                ((int)algorithm < 6 || (int)algorithm > 10))
            .ToDictionary(algorithm => algorithm.ToOidSlim(), algorithm => algorithm);

        /// <summary>
        /// Leaves out None, Unknown and the listed algorithms. The key-based Distinct collapses
        /// members that share an OID to one entry, so ToDictionary sees each OID only once.
        /// </summary>
        static readonly Dictionary<OidSlim, EncryptionAlgorithm> EncryptionAlgorithms =
            Enum.GetValues(typeof(EncryptionAlgorithm))
            .Cast<EncryptionAlgorithm>().Where(a => a != EncryptionAlgorithm.None &&
                                                    a != EncryptionAlgorithm.Blowfish && a != EncryptionAlgorithm.Cast5 && a != EncryptionAlgorithm.Twofish256 &&
                                                    a != EncryptionAlgorithm.Idea &&
                                                    a != EncryptionAlgorithm.RC4_64 && a != EncryptionAlgorithm.RC4_128 && a != EncryptionAlgorithm.RC4_40 &&
                                                    a != EncryptionAlgorithm.Rsa && a != EncryptionAlgorithm.EcDhSha256Kek128 && a != EncryptionAlgorithm.EcDhSha256Kek256 && a != EncryptionAlgorithm.Unknown)
            .Select(a => new { Oid = a.ToOid(), Algorithm = a })
            .Distinct(arg => arg.Oid)
            .ToDictionary(a => a.Oid, algorithm => algorithm.Algorithm);

        /// <summary>
        /// Keyed by the dotted text of each OID rather than the OID object. A lookup must therefore
        /// produce the same text.
        /// </summary>
        static readonly Dictionary<string, SignatureAlgorithm> SignatureAlgorithms =
            Enum.GetValues(typeof(SignatureAlgorithm))
           .Cast<SignatureAlgorithm>().Where(algorithm => algorithm != SignatureAlgorithm.None)
           .ToDictionary(algorithm => algorithm.ToOid().Value, algorithm => algorithm);

        /// <summary>
        /// C# runs the field initialisers above before this body, so the dictionary already exists
        /// here. Each signature OID maps to its hash, e.g. Sha384Ecdsa to Sha384. Dictionary.Add
        /// throws on a repeated key, so none of these OIDs may also come from ToOidSlim.
        /// </summary>
        static OidExtension()
        {
            // extra, since we include the easy algorithms in the dictionary's built above
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha1Rsa          , MessageIntegrityCheckAlgorithm.Sha1);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha1Rsa_Alt1     , MessageIntegrityCheckAlgorithm.Sha1);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha1Rsa_Alt2     , MessageIntegrityCheckAlgorithm.Sha1);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha1Dsa          , MessageIntegrityCheckAlgorithm.Sha1);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha1Ecdsa        , MessageIntegrityCheckAlgorithm.Sha1);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha224Rsa        , MessageIntegrityCheckAlgorithm.Sha224);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha224Dsa        , MessageIntegrityCheckAlgorithm.Sha224);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha224Ecdsa      , MessageIntegrityCheckAlgorithm.Sha224);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha256Rsa        , MessageIntegrityCheckAlgorithm.Sha256);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha256Dsa        , MessageIntegrityCheckAlgorithm.Sha256);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha256Ecdsa      , MessageIntegrityCheckAlgorithm.Sha256);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha384Rsa        , MessageIntegrityCheckAlgorithm.Sha384);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha384Dsa        , MessageIntegrityCheckAlgorithm.Sha384);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha384Ecdsa      , MessageIntegrityCheckAlgorithm.Sha384);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha512Rsa        , MessageIntegrityCheckAlgorithm.Sha512);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha512Dsa        , MessageIntegrityCheckAlgorithm.Sha512);
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.Sha512Ecdsa      , MessageIntegrityCheckAlgorithm.Sha512);
            // RSASSA-PSS is mapped to Sha512 here.
            MessageIntegrityCheckAlgorithms.Add(Oids.Algorithms.RsaSsaPss        , MessageIntegrityCheckAlgorithm.Sha512);
        }

        public static MessageIntegrityCheckAlgorithm ToMessageIntegrityCheckAlgorithm(this OidSlim oid)
        {
            // For example, Sha256Dsa yields Sha256, and an unregistered OID yields None.
            return MessageIntegrityCheckAlgorithms.TryGetValue(oid, out MessageIntegrityCheckAlgorithm algorithm) ? algorithm : MessageIntegrityCheckAlgorithm.None;
        }

        public static EncryptionAlgorithm ToEncryptionAlgorithm(this OidSlim oid)
        {
            return EncryptionAlgorithms.TryGetValue(oid, out EncryptionAlgorithm algorithm) ? algorithm : EncryptionAlgorithm.None;
        }

        public static SignatureAlgorithm ToSignatureAlgorithm(this OidSlim oid)
        {
            // Converts the OID with ToString to match the string keys built above.
            return SignatureAlgorithms.TryGetValue(oid.ToString(), out SignatureAlgorithm algorithm) ? algorithm : SignatureAlgorithm.None;
        }
    }
}
