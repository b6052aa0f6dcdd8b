/*
 * Elliptic curves for PGP keys, numbered 1 to 8: the NIST, 25519 and Brainpool curves.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum PgpKeyCurve
    {
        None = 0,
        NistP256 = 1,
        NistP384 = 2,
        NistP521 = 3,
        Ed25519 = 4,
        Cv25519 = 5,
        BrainpoolP256r1 = 6,
        BrainpoolP384r1 = 7,
        BrainpoolP512r1 = 8,
    }
}
