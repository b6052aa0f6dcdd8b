/*
 * Groups the results found for one attachment under its SHA-256 hash string; the constructor
 * stores both values as given, without null checks.
 */
using System.Collections.Generic;

namespace Brarebex.EvdaDor.MessageTracking
{
    public class HeimdallAttachmentResult
    {
        public string Sha256Hash { get; }
        public IReadOnlyCollection<HeimdallResult> Results { get; }

        public HeimdallAttachmentResult(
            string sha256Hash,
            IReadOnlyCollection<HeimdallResult> results)
        {
            Sha256Hash = sha256Hash;
            Results = results;
        }
    }
}
