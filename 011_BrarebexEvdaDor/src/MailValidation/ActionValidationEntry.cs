namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// A validation entry that records the action decided for a mail and, if rejected, the reason.
    /// </summary>
    public class ActionValidationEntry : ValidationEntry
    {
        public MailAction Decision { get; set; }

        /// <inheritdoc />
        protected internal override ValidationEntryType Type => ValidationEntryType.ActionValidationEntry;

        public RejectReason RejectReason { get; set; }
    }
}
