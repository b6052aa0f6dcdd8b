namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The type of a PGP key: a public key alone or a key pair with its secret key.
    /// </summary>
    public enum PgpKeyType
    {
        Unknown = 0,
        PublicKey,
        KeyPair
    }
}
