namespace Brarebex.Security.Cryptography.X509Certificates
{
    /// <summary>
    /// The kinds of GeneralName; each value is the context tag number the name is written with.
    /// </summary>
    public enum SubjectAlternativeNameQualifier : byte
    {
        Other = 0,
        Rfc822 = 1,
        Dns = 2,
        X400Address = 3,
        Directory = 4,
        EdiParty = 5,
        Uri = 6,
        IpAddress = 7,
        RegisteredId = 8,
        SmtpUtf8Mailbox = 9
    }
}
