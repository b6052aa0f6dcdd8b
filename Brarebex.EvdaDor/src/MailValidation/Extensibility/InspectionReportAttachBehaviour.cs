namespace Brarebex.EvdaDor.MailValidation.Extensibility
{
    /// <summary>
    /// How an inspection report is attached to the mail.
    /// </summary>
    public enum InspectionReportAttachBehaviour
    {
        Default
    }
}
