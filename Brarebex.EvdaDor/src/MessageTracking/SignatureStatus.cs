namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Result of the validation of a signature.
    /// </summary>
    public enum SignatureStatus
    {
        Valid,
        Invalid,
        SignatureKeyMissing,
        UnsupportedSignatureAlgorithm
    }
}
