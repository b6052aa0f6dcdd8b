namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    /// <summary>
    /// Expected identifier.
    /// </summary>
    public class ExpectedIdentifier
    {
    }
}
