namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicated that the specific type is compiler services type
    /// that should be embedded into the user's assembly upon
    /// compilation.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
