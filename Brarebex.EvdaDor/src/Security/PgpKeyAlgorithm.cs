/*
 * PGP public key algorithms with explicit values 1 to 6, and None at zero.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum PgpKeyAlgorithm
    {
        None = 0,
        Rsa = 1,
        Dsa = 2,
        Elgamal = 3,
        EdDsa = 4,
        EcDH = 5,
        Ecdsa = 6
    }
}
