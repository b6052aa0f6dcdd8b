using Brarebex.EvdaDor.MailValidation.Extensibility;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// The validation settings of a mail rule.
    /// </summary>
    public interface IEmailRule
    {
        ValidationMode Mode { get; }

        int SclRejectionThreshold { get; }

        ActionReferenceCollection Actions { get; }

        FilterReferenceCollection Filters { get; }
    }
}
