/*
 * Carries a detector's outcome: an optional MIME type, the URLs found in the content, and extra
 * string key/value data.
 */
using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Mime.Urls;

namespace Brarebex.EvdaDor.Mime
{
    public record DetectorResult(string? MimeType, IEnumerable<LocatedUrl> Urls, Dictionary<string, string> AdditionalData)
    {
        /// <summary>The detectors' form: the same as <see cref="Simple"/>, with the URLs when given.</summary>
        public DetectorResult(string? mimeType, IEnumerable<LocatedUrl> urls = null)
            : this(mimeType, urls ?? Array.Empty<LocatedUrl>(), new Dictionary<string, string>())
        {
        }

        public static DetectorResult Simple(string? mimeType)
        {
            // Each result gets its own new empty dictionary, so adding data to one result never
            // alters another.
            return new DetectorResult(mimeType, Array.Empty<LocatedUrl>(), new Dictionary<string, string>());
        }
    }
}
