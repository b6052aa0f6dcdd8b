namespace Brarebex.EvdaDor.Mime.Urls
{
    /// <summary>
    /// Location of an url found in an HTML or XML document
    /// </summary>
    public class HtmlUrlLocation : UrlLocation
    {
        /// <summary>
        /// Index of the url's first character in the document
        /// </summary>
        public int StartIndex { get; }

        /// <summary>
        /// True if the url names a resource that the document embeds (an image, a frame), false for a link
        /// </summary>
        public bool IsEmbedded { get; }

        /// <summary>
        /// True if the url stands in a style sheet or a style attribute
        /// </summary>
        public bool IsInCssNode { get; }

        /// <summary>
        /// XPath of the element holding the url
        /// </summary>
        public string XPath { get; }

        /// <summary>
        /// Name of the element holding the url
        /// </summary>
        public string Tag { get; }

        /// <summary>
        /// Name of the attribute holding the url, null if it stands in the element's text
        /// </summary>
        public string Attribute { get; }

        /// <summary>
        /// True if the url is the document's base url
        /// </summary>
        public bool IsBaseUrl { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="HtmlUrlLocation"/> class
        /// </summary>
        public HtmlUrlLocation(int startIndex, bool isEmbedded, bool isInCssNode, string xPath, string tag, string attribute, bool isBaseUrl)
        {
            StartIndex = startIndex;
            IsEmbedded = isEmbedded;
            IsInCssNode = isInCssNode;
            XPath = xPath;
            Tag = tag;
            Attribute = attribute;
            IsBaseUrl = isBaseUrl;
        }
    }
}
