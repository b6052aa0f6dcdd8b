namespace Brarebex.EvdaDor.ProxySystem
{
    /// <summary>
    /// The characters that enclose a processing instruction in the subject.
    /// </summary>
    public enum ProcessingInstructionSeparationCharacterType
    {
        SquareBrackets
    }
}
