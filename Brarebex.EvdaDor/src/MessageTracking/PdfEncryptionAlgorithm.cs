namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The encryption of a PDF document.
    /// </summary>
    public enum PdfEncryptionAlgorithm
    {
        None,
        Aes_128Bit,
        Aes_256Bit,
    }
}
