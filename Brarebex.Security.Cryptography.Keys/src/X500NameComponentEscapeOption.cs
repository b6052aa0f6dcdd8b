namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// How special characters in a name component are written: with backslashes, or by quoting the
    /// whole value.
    /// </summary>
    public enum X500NameComponentEscapeOption
    {
        Escape,
        Quote
    }
}
