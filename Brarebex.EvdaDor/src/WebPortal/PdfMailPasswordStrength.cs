namespace Brarebex.EvdaDor.WebPortal
{
    /// <summary>
    /// The strength of the passwords generated for PDF mails.
    /// </summary>
    public enum PdfMailPasswordStrength
    {
        Secure
    }
}
