namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Why a mail could not be converted to a PDF document.
    /// </summary>
    public enum MailToPdfConversionFailure
    {
        None,
        ConversionFailed,
    }
}
