using System;
using System.IO;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using static Brarebex.Extensions;

namespace Brarebex.EvdaDor
{
    /// <summary>
    /// Provides verifying and cleansing methods for file names.
    /// </summary>
    public static class WebPortalFile
    {
        /// <summary>
        /// Checks whether or not a file is a web portal large file.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="contentSize">Optional: The size of the file in bytes when application's status codes are to be reported (will not be calculated).</param>
        /// <param name="contentProvider">A method which provides a text reader to access the file content.</param>
        /// <param name="predicate">Additional filter method which allows scan of only one filName which needs to match the id and value specified.</param>
        /// <returns>True whenever file name matches the full criteria. False otherwise.</returns>
        public static bool IsLargeFile(string fileName, int? contentSize, [InstantHandle] Func<TextReader> contentProvider, Func<string, string, bool> predicate = null)
        {
            // Only small HTML files can be portal links: a known size above 5000 bytes, an empty
            // name or any other extension rejects the file without calling the content provider. A
            // null size skips the size test.
            if (contentSize > 5000 || fileName.IsNullOrEmpty() || !".html".Equals(Path.GetExtension(fileName.CleanseFilename()), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            using (TextReader reader = contentProvider())
            {
                string s = reader.ReadToEnd();
                // Only the first link in the content is examined; later links are ignored even if
                // the predicate would accept them.
                Match m = FileIdFinderRegex.Match(s);
                if (!m.Success)
                {
                    return false;
                }

                if (predicate == null)
                {
                    return true;
                }

                // The predicate receives the file id and the whole matched link text, so callers
                // can check both the id and the host.
                return predicate(m.Groups["id"].Value, m.Value);
            }
        }

        /// <summary>
        /// The host and path are matched lazily up to the first "/File/" or "/File/Get/"; the
        /// optional file name part stops at a double quote so that it ends at an HTML attribute
        /// boundary.
        /// </summary>
        public static readonly Regex FileIdFinderRegex = new Regex(@"(?<hostAndPath>https://.*?/File/(Get/)?)(?<id>[0-9a-zA-Z\-_]+)(?<filename>/[^\""]+)?", RegexOptions.ExplicitCapture | RegexOptions.Compiled);
    }
}
