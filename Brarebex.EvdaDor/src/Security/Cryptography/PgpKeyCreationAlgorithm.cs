/*
 * Algorithms for creating a PGP key: Rsa, DsaWithElgamal or EccNistP256.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum PgpKeyCreationAlgorithm
    {
        None,
        Rsa,
        DsaWithElgamal,
        EccNistP256,
    }
}
