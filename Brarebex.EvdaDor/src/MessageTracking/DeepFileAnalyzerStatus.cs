namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// The state of the deep file analysis of an attachment.
    /// </summary>
    public enum DeepFileAnalyzerStatus
    {
        NotAnalyzed,
        Analyzed,
        Failed,
    }
}
