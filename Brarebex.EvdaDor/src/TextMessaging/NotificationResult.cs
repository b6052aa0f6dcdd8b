namespace Brarebex.EvdaDor.TextMessaging
{
    /// <summary>
    /// The outcome of sending a text notification to one recipient.
    /// </summary>
    public sealed class NotificationResult
    {
        public NotificationResult(string recipientId, bool isSuccess, string error = null)
        {
            RecipientId = recipientId;
            IsSuccess = isSuccess;
            Error = error;
        }

        public string RecipientId { get; }

        public bool IsSuccess { get; }

        /// <summary>
        /// Why sending failed; null on success.
        /// </summary>
        public string Error { get; }
    }
}
