/*
 * Holds shared OID constants grouped by use: digest, signature, encryption and key-agreement
 * algorithms, AES key wrap, public key types, an OCSP access method and certificate extensions.
 * Each field is a static readonly OidSlim. It is built once from dotted text when its nested class
 * is first used, so every caller shares the same instances.
 */
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The object identifiers the identifier classes are built and looked up with.
    /// </summary>
    public static class Oids
    {
        public static class Algorithms
        {
            /// <summary>
            /// Digest OIDs come from several arcs. The SHA-2 family shares 2.16.840.1.101.3.4.2,
            /// with the last number 1, 2 and 3 for SHA-256, -384 and -512.
            /// </summary>
            public static readonly OidSlim Md5 = new OidSlim("1.2.840.113549.2.5");
            public static readonly OidSlim Sha1 = new OidSlim("1.3.14.3.2.26");
            public static readonly OidSlim Sha256 = new OidSlim("2.16.840.1.101.3.4.2.1");
            public static readonly OidSlim Sha384 = new OidSlim("2.16.840.1.101.3.4.2.2");
            public static readonly OidSlim Sha512 = new OidSlim("2.16.840.1.101.3.4.2.3");

            /// <summary>
            /// Under 1.2.840.113549.1.1 the last number picks the scheme: 1 is the plain RSA key,
            /// 7, 8 and 9 are OAEP with its MGF1 and label parts, and 10 is PSS. Numbers 11 to 14
            /// pair RSA with SHA-256, -384, -512 and -224.
            /// </summary>
            public static readonly OidSlim Rsa = new OidSlim("1.2.840.113549.1.1.1");
            public static readonly OidSlim Md2Rsa = new OidSlim("1.2.840.113549.1.1.2");
            public static readonly OidSlim Md5Rsa = new OidSlim("1.2.840.113549.1.1.4");
            public static readonly OidSlim Sha1Rsa = new OidSlim("1.2.840.113549.1.1.5");
            public static readonly OidSlim RsaOaep = new OidSlim("1.2.840.113549.1.1.7");
            public static readonly OidSlim Mgf1 = new OidSlim("1.2.840.113549.1.1.8");
            public static readonly OidSlim Label = new OidSlim("1.2.840.113549.1.1.9");
            public static readonly OidSlim RsaSsaPss = new OidSlim("1.2.840.113549.1.1.10");
            public static readonly OidSlim Sha256Rsa = new OidSlim("1.2.840.113549.1.1.11");
            public static readonly OidSlim Sha384Rsa = new OidSlim("1.2.840.113549.1.1.12");
            public static readonly OidSlim Sha512Rsa = new OidSlim("1.2.840.113549.1.1.13");
            public static readonly OidSlim Sha224Rsa = new OidSlim("1.2.840.113549.1.1.14");
            /// <summary>
            /// Two more arcs also name SHA-1 with RSA, so matching that scheme by OID means
            /// checking these two as well as Sha1Rsa.
            /// </summary>
            public static readonly OidSlim Sha1Rsa_Alt1 = new OidSlim("1.3.14.3.2.29");
            public static readonly OidSlim Sha1Rsa_Alt2 = new OidSlim("1.3.14.3.2.15");
            public static readonly OidSlim Ripemd160Rsa = new OidSlim("1.3.36.3.3.1.2");

            public static readonly OidSlim Sha1Dsa = new OidSlim("1.2.840.10040.4.3");
            /// <summary>
            /// DSA with SHA-2 sits under 2.16.840.1.101.3.4.3, numbered 1 to 4 for SHA-224, -256,
            /// -384 and -512. SHA-1 DSA has its own arc.
            /// </summary>
            public static readonly OidSlim Sha224Dsa = new OidSlim("2.16.840.1.101.3.4.3.1");
            public static readonly OidSlim Sha256Dsa = new OidSlim("2.16.840.1.101.3.4.3.2");
            public static readonly OidSlim Sha384Dsa = new OidSlim("2.16.840.1.101.3.4.3.3");
            public static readonly OidSlim Sha512Dsa = new OidSlim("2.16.840.1.101.3.4.3.4");

            public static readonly OidSlim Sha1Ecdsa = new OidSlim("1.2.840.10045.4.1");
            /// <summary>
            /// ECDSA with SHA-2 is 1.2.840.10045.4.3 plus 1 to 4 for SHA-224 to SHA-512. SHA-1
            /// ECDSA is 4.1, without the third level.
            /// </summary>
            public static readonly OidSlim Sha224Ecdsa = new OidSlim("1.2.840.10045.4.3.1");
            public static readonly OidSlim Sha256Ecdsa = new OidSlim("1.2.840.10045.4.3.2");
            public static readonly OidSlim Sha384Ecdsa = new OidSlim("1.2.840.10045.4.3.3");
            public static readonly OidSlim Sha512Ecdsa = new OidSlim("1.2.840.10045.4.3.4");

            public static readonly OidSlim Gost3411Gost3410 = new OidSlim("1.2.643.2.2.4");
            public static readonly OidSlim Gost3411Ecgost3410 = new OidSlim("1.2.643.2.2.3");

            public static readonly OidSlim Des = new OidSlim("1.3.14.3.2.7");
            public static readonly OidSlim TripleDes = new OidSlim("1.2.840.113549.3.7");
            public static readonly OidSlim Rc2 = new OidSlim("1.2.840.113549.3.2");
            /// <summary>
            /// The AES modes share 2.16.840.1.101.3.4.1, and key sizes step by 20 in the last
            /// number. CBC is 2, 22 and 42; GCM is 6 and 46 for 128 and 256 bits.
            /// </summary>
            public static readonly OidSlim Aes128 = new OidSlim("2.16.840.1.101.3.4.1.2");
            public static readonly OidSlim Aes128Gcm = new OidSlim("2.16.840.1.101.3.4.1.6");
            public static readonly OidSlim Aes192 = new OidSlim("2.16.840.1.101.3.4.1.22");
            public static readonly OidSlim Aes256 = new OidSlim("2.16.840.1.101.3.4.1.42");
            public static readonly OidSlim Aes256Gcm = new OidSlim("2.16.840.1.101.3.4.1.46");
            /// <summary>
            /// ChaCha20-Poly1305 and the HKDF schemes below share the 1.2.840.113549.1.9.16.3 arc,
            /// at 18 and at 19 to 21.
            /// </summary>
            public static readonly OidSlim ChaCha20Poly1305 = new OidSlim("1.2.840.113549.1.9.16.3.18");

            /// <summary>
            /// For the SHA-1 schemes the last number tells standard (2) from cofactor (3)
            /// Diffie-Hellman. The SHA-2 schemes use 1.3.132.1.11 for standard and 1.3.132.1.14 for
            /// cofactor, with 1, 2 and 3 for SHA-256, -384 and -512.
            /// </summary>
            public static readonly OidSlim DiffieHellmanStandardSinglePassSha1KdfSchema = new OidSlim("1.3.133.16.840.63.0.2");
            public static readonly OidSlim DiffieHellmanStandardSinglePassSha256KdfSchema = new OidSlim("1.3.132.1.11.1");
            public static readonly OidSlim DiffieHellmanStandardSinglePassSha384KdfSchema = new OidSlim("1.3.132.1.11.2");
            public static readonly OidSlim DiffieHellmanStandardSinglePassSha512KdfSchema = new OidSlim("1.3.132.1.11.3");
            public static readonly OidSlim DiffieHellmanCofactorSinglePassSha1KdfSchema = new OidSlim("1.3.133.16.840.63.0.3");
            public static readonly OidSlim DiffieHellmanCofactorSinglePassSha256KdfSchema = new OidSlim("1.3.132.1.14.1");
            public static readonly OidSlim DiffieHellmanCofactorSinglePassSha384KdfSchema = new OidSlim("1.3.132.1.14.2");
            public static readonly OidSlim DiffieHellmanCofactorSinglePassSha512KdfSchema = new OidSlim("1.3.132.1.14.3");
            public static readonly OidSlim DiffieHellmanStandardSinglePassHkdfSha256KdfSchema = new OidSlim("1.2.840.113549.1.9.16.3.19");
            public static readonly OidSlim DiffieHellmanStandardSinglePassHkdfSha384KdfSchema = new OidSlim("1.2.840.113549.1.9.16.3.20");
            public static readonly OidSlim DiffieHellmanStandardSinglePassHkdfSha512KdfSchema = new OidSlim("1.2.840.113549.1.9.16.3.21");
        }

        public static class KeyWrapAlgorithms
        {
            /// <summary>
            /// The wrap OIDs sit on the same AES arc as the content ciphers, at 5, 25 and 45, three
            /// above the CBC numbers.
            /// </summary>
            public static readonly OidSlim Aes128 = new OidSlim("2.16.840.1.101.3.4.1.5");
            public static readonly OidSlim Aes192 = new OidSlim("2.16.840.1.101.3.4.1.25");
            public static readonly OidSlim Aes256 = new OidSlim("2.16.840.1.101.3.4.1.45");
        }

        public static class PublicKeys
        {
            public static readonly OidSlim ECPublicKey = new OidSlim("1.2.840.10045.2.1");
            public static readonly OidSlim X25519 = new OidSlim("1.3.101.110");
            public static readonly OidSlim Ed25519 = new OidSlim("1.3.101.112");
        }

        public static class AuthorityInformationAccess
        {
            /// <summary>
            /// An access method carried inside an authority information access entry, not an
            /// extension ID.
            /// </summary>
            public static readonly OidSlim Ocsp = new OidSlim("1.3.6.1.5.5.7.48.1");
        }

        public static class Attributes
        {
            public static readonly OidSlim AuthorityInformationAccess = new OidSlim("1.3.6.1.5.5.7.1.1");
            public static readonly OidSlim X509CrlDistributionPoints = new OidSlim("2.5.29.31");
        }
    }
}
