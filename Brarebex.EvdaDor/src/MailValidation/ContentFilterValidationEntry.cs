/*
 * Records the content filtering step as a data-contract validation entry, with a flag telling
 * whether the email was modified.
 */
using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.MailValidation
{
    [DataContract]
    public class ContentFilterValidationEntry : ActionValidationEntry
    {
        [DataMember]
        public bool WasEmailModified { get; set; }

        /// <inheritdoc />
        protected internal override ValidationEntryType Type => ValidationEntryType.ContentFilterValidationEntry;

        /// <summary>
        /// Every new instance gets the same fixed Id and display Name.
        /// </summary>
        public ContentFilterValidationEntry()
        {
            Id   = "ContentFiltering";
            Name = "Content filtering";
        }
    }
}
