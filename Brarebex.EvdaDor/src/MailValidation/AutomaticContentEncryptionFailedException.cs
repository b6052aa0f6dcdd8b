/*
 * Exception that records a content encryption mode and a rule name alongside the message,
 * optionally wrapping an inner exception that is passed to the base class.
 */
using System;
namespace Brarebex.EvdaDor.MailValidation
{
    [Serializable]
    public sealed class AutomaticContentEncryptionFailedException : Exception
    {
        public EvdaDor.MessageTracking.ContentEncryptionMode ContentEncryptionMode { get; }
        public string RuleName { get; }
        public AutomaticContentEncryptionFailedException(EvdaDor.MessageTracking.ContentEncryptionMode contentEncryptionMode, string ruleName, string message) : base(message)
        {
            // An empty rule name is rejected as well as null, both reported as
            // ArgumentNullException; this check runs after the base constructor has already stored
            // the message.
            if (string.IsNullOrEmpty(ruleName))
            {
                throw new ArgumentNullException(nameof(ruleName));
            }
            ContentEncryptionMode = contentEncryptionMode;
            RuleName = ruleName;
        }
        public AutomaticContentEncryptionFailedException(EvdaDor.MessageTracking.ContentEncryptionMode contentEncryptionMode, string ruleName, string message, Exception innerException) : base(message, innerException)
        {
            if (string.IsNullOrEmpty(ruleName))
            {
                throw new ArgumentNullException(nameof(ruleName));
            }
            ContentEncryptionMode = contentEncryptionMode;
            RuleName = ruleName;
        }
    }
}
