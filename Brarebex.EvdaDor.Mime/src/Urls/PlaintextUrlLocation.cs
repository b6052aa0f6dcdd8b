namespace Brarebex.EvdaDor.Mime.Urls
{
    /// <summary>
    /// Location of an url found in plain text
    /// </summary>
    public class PlaintextUrlLocation : UrlLocation
    {
        /// <summary>
        /// Index of the url's first character in the text
        /// </summary>
        public int StartIndex { get; }

        /// <summary>
        /// Initializes a new instance of <see cref="PlaintextUrlLocation"/> class
        /// </summary>
        /// <param name="startIndex">Index of the url's first character in the text</param>
        public PlaintextUrlLocation(int startIndex)
        {
            StartIndex = startIndex;
        }
    }
}
