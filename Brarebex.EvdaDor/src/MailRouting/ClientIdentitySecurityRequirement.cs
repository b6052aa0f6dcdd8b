namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How a connected client has to prove its identity.
    /// </summary>
    public enum ClientIdentitySecurityRequirement
    {
        None
    }
}
