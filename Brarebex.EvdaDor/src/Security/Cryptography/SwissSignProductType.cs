/*
 * SwissSign product types Silverlight (1) and Gold (2), with None at zero.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum SwissSignProductType
    {
        None = 0,
        Silverlight = 1,
        Gold = 2
    }
}
