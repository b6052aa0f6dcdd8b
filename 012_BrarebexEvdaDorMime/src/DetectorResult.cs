using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Mime.Urls;

namespace Brarebex.EvdaDor.Mime
{
    public readonly record struct DetectorResult(string? MimeType, IEnumerable<LocatedUrl> Urls, Dictionary<string, string> AdditionalData)
    {
        /// <summary>
        /// Result carrying only a MIME type, with no URLs and a new empty additional-data
        /// dictionary.
        /// </summary>
        public static DetectorResult Simple(string? mimeType)
        {
            return new DetectorResult(mimeType, Array.Empty<LocatedUrl>(), new Dictionary<string, string>());
        }
    }
}
