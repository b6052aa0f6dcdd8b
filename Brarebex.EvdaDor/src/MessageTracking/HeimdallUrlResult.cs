/*
 * Pairs one URL with the results found for it; both values are stored exactly as passed, and no
 * JSON constructor is declared here.
 */
using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class HeimdallUrlResult
    {
        public string Url { get; }
        public IReadOnlyCollection<HeimdallResult> Results { get; }

        public HeimdallUrlResult(string url, IReadOnlyCollection<HeimdallResult> results)
        {
            Url = url;
            Results = results;
        }
    }
}
