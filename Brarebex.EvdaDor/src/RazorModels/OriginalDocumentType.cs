namespace Brarebex.EvdaDor.RazorModels
{
    /// <summary>
    /// The type of the document that was disarmed
    /// </summary>
    public enum OriginalDocumentType
    {
        /// <summary>
        /// None is zero, the default when no document type is set.
        /// </summary>
        None,
        Excel,
        Pdf,
        Word,
        PowerPoint
    }
}
