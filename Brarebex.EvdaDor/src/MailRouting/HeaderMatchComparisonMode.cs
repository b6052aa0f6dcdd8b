namespace Brarebex.EvdaDor.MailRouting
{
    /// <summary>
    /// How the header matches of a connector are combined.
    /// </summary>
    public enum HeaderMatchComparisonMode
    {
        Or,
        And,
    }
}
