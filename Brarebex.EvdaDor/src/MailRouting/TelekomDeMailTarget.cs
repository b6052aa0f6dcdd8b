namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// Telekom De-Mail's production or test endpoint.
    /// </summary>
    public enum TelekomDeMailTarget
    {
        Production,
        Test
    }
}
