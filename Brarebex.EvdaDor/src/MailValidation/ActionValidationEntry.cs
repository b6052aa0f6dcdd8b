/*
 * Records a validation result as a chosen mail action plus a reject reason, both serialized as
 * data members; the KnownType attribute lets ContentFilterValidationEntry be deserialized where
 * this type is expected.
 */
using System.Runtime.Serialization;

namespace Brarebex.EvdaDor.MailValidation
{
    [KnownType(typeof(ContentFilterValidationEntry))]
    [DataContract]
    public class ActionValidationEntry : ValidationEntry
    {
        [DataMember]
        public MailAction Decision { get; set; }

        /// <inheritdoc />
        protected internal override ValidationEntryType Type => ValidationEntryType.ActionValidationEntry;

        [DataMember]
        public RejectReason RejectReason { get; set; }
    }
}
