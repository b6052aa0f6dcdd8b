namespace Brarebex.EvdaDor.Net
{
    /// <summary>
    /// The result of the SPF check of one domain.
    /// </summary>
    public sealed class SpfValidationResult
    {
        public string Domain { get; }

        public SpfResult Result { get; }

        public SpfValidationResult(string domain, SpfResult result)
        {
            Domain = domain;
            Result = result;
        }
    }
}
