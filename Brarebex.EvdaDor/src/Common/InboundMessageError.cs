namespace Brarebex.EvdaDor.Common
{
    /// <summary>
    /// The error an inbound AS4 message was answered with.
    /// </summary>
    public class InboundMessageError
    {
        /// <summary>
        /// The ebMS error code, e.g. "EBMS:0101".
        /// </summary>
        public string ErrorCode { get; init; }

        public string Description { get; init; }
    }
}
