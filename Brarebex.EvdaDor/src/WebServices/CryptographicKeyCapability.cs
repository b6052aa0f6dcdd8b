namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// Whether a key can be used for an operation (encryption or signing).
    /// </summary>
    public enum CryptographicKeyCapability
    {
        None = 0,
        Capable
    }
}
