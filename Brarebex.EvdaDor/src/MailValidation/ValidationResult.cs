using System.Collections.Generic;
using System.ComponentModel;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Aggregate outcome of all filters for one mail.
    /// </summary>
    [Localizable(false)]
    public sealed class ValidationResult
    {
        /// <summary>
        /// The reason why the mail has been rejected.
        /// </summary>
        public RejectReason RejectReason { get; set; }

        /// <summary>
        /// The determined SCL for the mail.
        /// </summary>
        public float Scl { get; set; }

        /// <summary>
        /// The status of this mail after the validation.
        /// </summary>
        public MailAction ValidationStatus { get; set; }

        /// <summary>
        /// The name of the filter rule which ran last.
        /// </summary>
        public string RuleName { get; set; }

        /// <summary>
        /// In which way to handle if the policy is not satisfied.
        /// </summary>
        public PolicyFailureHandling PolicyFailureHandling { get; set; }

        /// <summary>
        /// Contains the results of the filters used.
        /// </summary>
        public ICollection<ValidationEntry> ValidationEntries { get; } = new ValidationEntryCollection();

        /// <summary>
        /// Created once in the constructor and read-only, so callers fill in this entry rather than
        /// replace it.
        /// </summary>
        public LevelOfTrustValidationEntry LevelOfTrustValidationResult { get; }

        public string CoreAntispamReferenceId { get; set; }

        public ValidationResult()
        {
            LevelOfTrustValidationResult = new LevelOfTrustValidationEntry();
        }
    }
}
