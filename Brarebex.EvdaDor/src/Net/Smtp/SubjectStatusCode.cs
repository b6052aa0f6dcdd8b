namespace Brarebex.EvdaDor.Net.Smtp
{
    /// <summary>
    /// The subject (second number) of an enhanced status code according to RFC 3463.
    /// </summary>
    public enum SubjectStatusCode
    {
        Unknown = 0,
        Address = 1,
        Mailbox = 2,
        MailSystem = 3,
        NetworkAndRoutingStatus = 4,
        MailDeliveryProtocol = 5,
        MessageContentOrMessageMedia = 6,
        SecurityOrPolicyStatus = 7
    }
}
