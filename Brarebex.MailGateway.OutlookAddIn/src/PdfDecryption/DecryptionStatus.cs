namespace Brarebex.MailGateway.OutlookAddIn.PdfDecryption
{
    /// <summary>
    /// The outcome of decrypting one file, as listed by the <see cref="DecryptionErrorsViewModel"/>.
    /// </summary>
    public enum DecryptionStatus
    {
        /// <summary>Not attempted yet.</summary>
        None,

        Success,

        Failed,
    }
}
