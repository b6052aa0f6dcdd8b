/*
 * Records whether the MailFrom and HeaderFrom addresses of a message align and keeps both
 * addresses as strings; a failure is recorded through the error-only constructor instead.
 */
using System;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Serializable]
    public class MailFromHeaderFromAlignmentValidationEntry : ExtendableValidationEntry
    {
        public bool AreMailFromHeaderFromAligned { get; }

        public string MailFromAddress { get; }

        public string HeaderFromAddress { get; }

        [JsonConstructor]
        public MailFromHeaderFromAlignmentValidationEntry(bool areMailFromHeaderFromAligned, string mailFromAddress, string headerFromAddress) : base(null)
        {
            AreMailFromHeaderFromAligned = areMailFromHeaderFromAligned;
            MailFromAddress = mailFromAddress;
            HeaderFromAddress = headerFromAddress;
        }

        /// <summary>
        /// Leaves the flag false and both addresses null, and keeps only the error text in the
        /// base.
        /// </summary>
        public MailFromHeaderFromAlignmentValidationEntry(string error) : base(error)
        {
        }

        protected override OperationType OperationType => OperationType.MailFromHeaderFromAlignmentValidation;
    }
}
