using Brarebex.EvdaDor.Mime.Urls;

namespace Brarebex.EvdaDor.UrlDetection
{
    /// <summary>
    /// An url as it stands in a text, with the index of its first character.
    /// </summary>
    public readonly struct ExtractedUrl
    {
        public string Text { get; }

        public int StartIndex { get; }

        public ExtractedUrl(string text, int startIndex)
        {
            Text = text;
            StartIndex = startIndex;
        }

        /// <summary>
        /// The parsed url; a text that does not parse, such as a relative link, is kept as the original url only.
        /// </summary>
        public Url Convert()
        {
            return Url.TryParse(Text, out Url url) ? url : new Url(null, null, null, null, 0, null, null, null, Text);
        }
    }
}
