/*
 * Marks the policy check as a validation entry; it adds nothing beyond its own ValidationEntryType
 * value.
 */
using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.MailValidation
{
    [KnownType(typeof(PolicyValidationEntry))]
    public sealed class PolicyValidationEntry : ValidationEntry
    {
        protected internal override ValidationEntryType Type
        {
            get
            {
                return ValidationEntryType.PolicyValidationEntry;
            }
        }
    }
}
