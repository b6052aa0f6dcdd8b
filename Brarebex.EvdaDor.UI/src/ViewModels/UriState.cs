namespace Brarebex.EvdaDor.UI.ViewModels
{
    /// <summary>
    /// The result of checking an address text in <see cref="AbsoluteUriViewModel"/>.
    /// </summary>
    public enum UriState
    {
        None,
        Empty,
        NotParsable,
        InvalidSchema,
        Valid
    }
}
