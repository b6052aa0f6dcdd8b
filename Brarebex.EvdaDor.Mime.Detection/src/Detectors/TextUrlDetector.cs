using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

using HtmlAgilityPack;
using Brarebex.EvdaDor.Mime.Detection.External;
using Brarebex.EvdaDor.Mime.Urls;
using Brarebex.EvdaDor.UrlDetection;

namespace Brarebex.EvdaDor.Mime.Detection.Detectors
{
    /// <summary>
    /// A detector for URLs in text content.
    /// </summary>
    internal class TextUrlDetector : Detector
    {
        /// <summary>
        /// A node name counts as an HTML tag only if it consists solely of ASCII letters, for
        /// example "html" or "div". Names containing digits such as "h1" are rejected.
        /// </summary>
        private static readonly Regex HtmlTagRegex = new Regex("^[a-zA-Z]+$", RegexOptions.Compiled);

        /// <summary>
        /// The limit is 1 MiB of characters, 1,048,576. Documents longer than this are not parsed
        /// for links.
        /// </summary>
        private const int DocumentParseSizeLimit = 1024 * 1024;

        /// <summary>
        /// Asynchronously detects the actual MIME type of a stream based on its content (magic bytes).
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="buffer">
        /// The first bytes of the stream. Must not be <see langword="null"/>.
        /// </param>
        /// <param name="stream">
        /// The stream to detect the MIME type for. Must not be <see langword="null"/>. Must be seekable.
        /// </param>
        /// <param name="mimeType">The declared MIME type of the stream.</param>
        /// <param name="encoding">
        /// The declared encoding of the stream.
        /// May be <see langword="null"/> if the declared MIME type does not specify binary content.
        /// </param>
        /// <param name="features">A set of MIME detection flags.</param>
        /// <param name="cancellationToken">A token to cancel the detection.</param>
        /// <returns>
        /// A task representing the asynchronous detection operation. The task result contains the actual MIME type
        /// of the specified stream or <see langword="null"/> if a conclusive result could not be detected.
        /// </returns>
        public override async Task<DetectorResult> DetectAsync(string fileName, byte[] buffer, Stream stream, string mimeType, System.Text.Encoding encoding, MimeDetectionFeatures features, CancellationToken cancellationToken)
        {
            // Non-text parts are skipped. mimeType must not be null here.
            if (!mimeType.StartsWith("text/", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // UTF-8 is the fallback encoding, and BOM detection can override the declared
            // encoding. The final true leaves the caller's stream open.
            using (StreamReader reader = new StreamReader(stream, encoding ?? Encoding.UTF8, true, 8192, true))
            {
                Urls.LocatedUrl[] urls;

                // The whole body is read into memory. The size limit below applies only to link
                // extraction, not to this read.
                string text = await reader.ReadToEndAsync();
                // The && binds tighter than ||. As a result, content with a missing or .xml file
                // name counts as XML when it starts with an XML declaration, in addition to
                // anything declared as text/xml.
                if (MimeTypes.IsMimeType(mimeType, "text/xml") ||
                    (fileName == null || fileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) &&
                    text.TrimStart().StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                {
                    mimeType = "text/xml";

                    // For an oversized document, no links are reported, but the type is still
                    // corrected.
                    if (text.Length > DocumentParseSizeLimit)
                    {
                        // An empty array is used rather than null so that ToList below always
                        // works.
                        urls = new Urls.LocatedUrl[0];
                    }
                    else
                    {
                        urls = UrlExtractor.ExtractUrlsFromHtml(text, cancellationToken).Select(x =>
                            new Urls.LocatedUrl(x.Url.Convert(), new HtmlUrlLocation(x.Url.StartIndex, x.IsEmbedded, x.IsInCssNode, x.XPath, x.Tag, x.Attribute, x.IsBaseUrl))).ToArray();
                    }
                }
                else if (MimeTypes.IsMimeType(mimeType, "text/html") ||
                         encoding != null && TryParseHtml(text))
                {
                    mimeType = "text/html";

                    if (text.Length > DocumentParseSizeLimit)
                    {
                        urls = new Urls.LocatedUrl[0];
                    }
                    else
                    {
                        urls = UrlExtractor.ExtractUrlsFromHtml(text, cancellationToken).Select(x =>
                            new Urls.LocatedUrl(x.Url.Convert(), new HtmlUrlLocation(x.Url.StartIndex, x.IsEmbedded, x.IsInCssNode, x.XPath, x.Tag, x.Attribute, x.IsBaseUrl))).ToArray();
                    }
                }
                else
                {
                    // A calendar is recognised only when the text starts with BEGIN:VCALENDAR
                    // without leading whitespace and ends with END:VCALENDAR. Its links are still
                    // extracted as plain text.
                    if (text.StartsWith("BEGIN:VCALENDAR", StringComparison.OrdinalIgnoreCase) && text.TrimEnd().EndsWith("END:VCALENDAR", StringComparison.OrdinalIgnoreCase))
                    {
                        mimeType = "text/calendar";
                    }

                    urls = UrlExtractor.ExtractUrlsFromPlainText(text, cancellationToken).Select(x =>
                        new Urls.LocatedUrl(x.Convert(), new PlaintextUrlLocation(x.StartIndex))).ToArray();
                }

                // Every text part gets a result, even when no links are found.
                return new DetectorResult(mimeType, urls.ToList());
            }
        }

        private static bool TryParseHtml(string text)
        {
            bool IsHtmlTag(HtmlAgilityPack.HtmlNode node)
            {
                return !(node is HtmlTextNode) && !string.IsNullOrWhiteSpace(node.Name) && HtmlTagRegex.IsMatch(node.Name);
            }

            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            try
            {
                // Only the first 1 MiB is parsed, so the check stays bounded in cost.
                if (text.Length > DocumentParseSizeLimit)
                {
                    text = text.Substring(0, DocumentParseSizeLimit);
                }

                // Capping nesting at 8000 limits how deeply the parser descends; the parse may
                // throw for deeper input, and that is caught below.
                HtmlDocument document = new HtmlDocument
                {
                    OptionMaxNestedChildNodes = 8000
                };

                document.LoadHtml(text);

                HtmlNode rootNode = document.DocumentNode;

                if (!rootNode.HasChildNodes)
                {
                    return false;
                }

                // Before the actual HTML tag, there may be comments, which would confuse this check.
                HtmlNode firstNonCommentChild = rootNode.ChildNodes.FirstOrDefault(x => !(x is HtmlCommentNode));

                // The content is HTML only if the first top-level node that is not a comment is an
                // element whose name is made of letters. Leading text makes the check fail.
                return !(firstNonCommentChild is null) && IsHtmlTag(firstNonCommentChild);
            }
            catch (Exception)
            {
                // Any parse failure is treated as "not HTML".
                return false;
            }
        }
    }
}
