/*
 * Signature digest kinds, whose numbers differ from MessageIntegrityCheckAlgorithm (Sha1 is 4
 * here, not 2), so values must not be cast between the two.
 */
namespace Brarebex.Security.Cryptography.Keys
{
    public enum SignatureAlgorithm
    {
        None = 0,
        MD2 = 1,
        MD4 = 2,
        MD5 = 3,
        Sha1 = 4,
        Sha256 = 5,
        Sha384 = 6,
        Sha512 = 7
    }
}
