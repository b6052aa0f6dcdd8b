/*
 * Immutable value pairing a URL string with its content, compared by value.
 */
namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public readonly record struct RevocationCheckResult(string Url, string Content)
    {
    }
}
