namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How strongly a receive connector slows down suspicious clients.
    /// </summary>
    public enum TarpittingLevel
    {
        Medium
    }
}
