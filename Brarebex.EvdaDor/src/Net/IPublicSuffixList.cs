using Brarebex.EvdaDor.Mime.Urls;

namespace Brarebex.EvdaDor.Net
{
    /// <summary>
    /// Finds registrable (organizational) domains from a public suffix list.
    /// </summary>
    public interface IPublicSuffixList
    {
        /// <summary>
        /// Gets the registrable domain of <paramref name="domain"/>, or null when the domain is itself a public suffix.
        /// </summary>
        string GetOrganizationalDomainOrNull(string domain, bool allowInvalidTlds = true);

        /// <summary>
        /// Gets whether the host of <paramref name="url"/> lies below a known ICANN public suffix.
        /// </summary>
        bool IsPublicUrl(LocatedUrl url);
    }
}
