namespace Brarebex.EvdaDor.WebServices
{
    /// <summary>
    /// The kind of content filter set a <see cref="ContentFilterSetReference"/> refers to.
    /// </summary>
    public enum ContentFilterSetType
    {
        None = 0,
        AllowAny
    }
}
