namespace Brarebex.EvdaDor.UrlDetection
{
    /// <summary>
    /// An url found in an HTML document, with the element and attribute that hold it.
    /// </summary>
    public readonly struct ExtractedHtmlUrl
    {
        public ExtractedUrl Url { get; }

        public bool IsEmbedded { get; }

        public bool IsInCssNode { get; }

        public string XPath { get; }

        public string Tag { get; }

        public string Attribute { get; }

        public bool IsBaseUrl { get; }

        public ExtractedHtmlUrl(ExtractedUrl url, bool isEmbedded, bool isInCssNode, string xPath, string tag, string attribute, bool isBaseUrl)
        {
            Url = url;
            IsEmbedded = isEmbedded;
            IsInCssNode = isInCssNode;
            XPath = xPath;
            Tag = tag;
            Attribute = attribute;
            IsBaseUrl = isBaseUrl;
        }
    }
}
