namespace Brarebex.EvdaDor.Mime.Urls
{
    /// <summary>
    /// Abstract base class for classes that are holding detailed information about the location of url in a file
    /// </summary>
    public abstract class UrlLocation
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UrlLocation"/> class
        /// </summary>
        protected UrlLocation()
        {
        }
    }
}
