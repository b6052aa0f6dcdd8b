namespace Brarebex.EvdaDor.Mime.Urls
{
    /// <summary>
    /// Hyperlink referenced inside a file.
    /// </summary>
    /// <param name="Url">Link to another file.</param>
    /// <param name="Location">Some details on where this link was located or how it is referenced. Can be <c>null</c>.</param>
    public readonly record struct LocatedUrl(Url Url, UrlLocation? Location = null);
}
