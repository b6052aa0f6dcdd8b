/*
 * Finds urls in plain text with a regex, and in HTML by walking every parsed node for link and
 * embedding attributes and for CSS url() in style attributes and style elements. Both methods are
 * lazy iterators, so nothing is parsed until enumeration, and cancellation is checked once per
 * match or node. Each result carries the url's character index in the given string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

using HtmlAgilityPack;

namespace Brarebex.EvdaDor.UrlDetection
{
    /// <summary>
    /// Finds the urls in plain text and in HTML or XML documents.
    /// </summary>
    public static class UrlExtractor
    {
        /// <summary>
        /// Runs from http, https or ftp, in any case, up to whitespace, an angle bracket, a quote
        /// or a backtick.
        /// </summary>
        private static readonly Regex PlainTextUrlRegex = new Regex(@"\b(?:https?|ftp)://[^\s<>""'`]+", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Group 1 is the url after optional spaces and a quote, so url( 'img/a.png' ) gives
        /// img/a.png.
        /// </summary>
        private static readonly Regex CssUrlRegex = new Regex(@"url\(\s*['""]?([^'""\s)]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Punctuation that ends a sentence rather than the url before it.
        /// </summary>
        private static readonly char[] TrailingPunctuation = { '.', ',', ';', ':', '!', '?', ')', ']', '}' };

        private static readonly string[] LinkAttributes = { "href", "action", "formaction", "cite" };

        private static readonly string[] EmbeddingAttributes = { "src", "background", "data", "poster" };

        public static IEnumerable<ExtractedUrl> ExtractUrlsFromPlainText(string text, CancellationToken cancellationToken)
        {
            foreach (Match match in PlainTextUrlRegex.Matches(text))
            {
                cancellationToken.ThrowIfCancellationRequested();
                yield return new ExtractedUrl(match.Value.TrimEnd(TrailingPunctuation), match.Index);
            }
        }

        /// <summary>
        /// Urls in link and embedding attributes, and in CSS url() of style attributes and style elements.
        /// </summary>
        public static IEnumerable<ExtractedHtmlUrl> ExtractUrlsFromHtml(string html, CancellationToken cancellationToken)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            foreach (HtmlNode node in document.DocumentNode.Descendants())
            {
                cancellationToken.ThrowIfCancellationRequested();

                foreach (HtmlAttribute attribute in node.Attributes)
                {
                    // Lowered for the lookups, while the result keeps the attribute's own
                    // spelling.
                    string name = attribute.Name.ToLowerInvariant();
                    bool isEmbedded = EmbeddingAttributes.Contains(name);

                    if (isEmbedded || LinkAttributes.Contains(name))
                    {
                        yield return new ExtractedHtmlUrl(new ExtractedUrl(attribute.Value, attribute.ValueStartIndex), isEmbedded, false,
                            node.XPath, node.Name, attribute.Name, node.Name == "base" && name == "href");
                    }
                    else if (name == "style")
                    {
                        foreach (Match match in CssUrlRegex.Matches(attribute.Value))
                        {
                            // The group index is offset by where the value starts: with the value
                            // at 100, style 'background:url(a.png)' puts a.png at 115.
                            yield return new ExtractedHtmlUrl(new ExtractedUrl(match.Groups[1].Value, attribute.ValueStartIndex + match.Groups[1].Index),
                                true, true, node.XPath, node.Name, attribute.Name, false);
                        }
                    }
                }

                if (node.Name == "style")
                {
                    foreach (Match match in CssUrlRegex.Matches(node.InnerHtml))
                    {
                        // Attribute is null because the url stands in the element's text.
                        yield return new ExtractedHtmlUrl(new ExtractedUrl(match.Groups[1].Value, node.InnerStartIndex + match.Groups[1].Index),
                            true, true, node.XPath, node.Name, null, false);
                    }
                }
            }
        }
    }
}
