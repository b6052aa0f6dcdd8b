namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The DKIM settings of an owned domain.
    /// </summary>
    public class DkimConfiguration
    {
    }
}
