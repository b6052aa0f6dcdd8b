namespace Brarebex.EvdaDor.MessageTracking
{
    /// <summary>
    /// One criterion of a greylisting decision and whether the mail met it.
    /// </summary>
    public sealed class GreylistingActionDetail
    {
        public string Criterion { get; }
        public bool IsMet { get; }

        public GreylistingActionDetail(string criterion, bool isMet)
        {
            Criterion = criterion;
            IsMet = isMet;
        }
    }
}
