namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// The digest algorithms. Sha224 has no OID here and lies in the range 6 to 10 that the OID
    /// map leaves out.
    /// </summary>
    public enum MessageIntegrityCheckAlgorithm
    {
        None = 0,
        MD5 = 1,
        Sha1 = 2,
        Sha256 = 3,
        Sha384 = 4,
        Sha512 = 5,
        Sha224 = 6
    }
}
