using System;

namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// Tracks the status of an outgoing SMS notification.
    /// </summary>
    public sealed class SmsNotification : CryptographicOperationResult
    {
        /// <summary>
        /// Creates a new instance of the <see cref="SmsNotification"/> class.
        /// </summary>
        /// <param name="recipientAddress">The mobile phone number of the recipient of the SMS notification.</param>
        /// <param name="messageId">The id of the message submitted to the SMS gateway.</param>
        /// <param name="errorCode">Indicates whether an error occurred while creating or submitting the SMS. <c>0</c> if everything went fine.</param>
        /// <param name="error">Error that occurred while creating or submitting the SMS. <c>null</c> if everything went fine.</param>
        public SmsNotification(string recipientAddress, string messageId, int errorCode, string error) : base(error)
        {
            // An empty number is rejected just like a null one, with ArgumentNullException in both
            // cases. Id is built from this number.
            if (string.IsNullOrEmpty(recipientAddress))
            {
                throw new ArgumentNullException(nameof(recipientAddress));
            }

            RecipientAddress = recipientAddress;
            // MessageId is never null, because a missing gateway id is stored as an empty string.
            // An ErrorCode of 0 means everything went fine.
            MessageId = messageId ?? string.Empty;
            ErrorCode = errorCode;
        }

        /// <inheritdoc />
        public override string Id => GetType().FullName + "." + RecipientAddress;

        /// <summary>
        /// The mobile phone number of the recipient of the SMS notification.
        /// </summary>
        public string RecipientAddress { get; }

        /// <summary>
        /// The id of the message submitted to the SMS gateway.
        /// </summary>
        public string MessageId { get; }

        /// <summary>
        /// Indicates whether an error occurred while creating or submitting the SMS.
        /// </summary>
        public int ErrorCode { get; }

        /// <inheritdoc />
        protected override OperationType OperationType => OperationType.SmsNotification;
    }
}
