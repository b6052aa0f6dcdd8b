namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// A private key that names its algorithm and saves its own encoding.
    /// </summary>
    public interface IAsn1PrivateKey
    {
        Asn1AlgorithmIdentifier AlgorithmIdentifier { get; }

        byte[] Save();
    }
}
