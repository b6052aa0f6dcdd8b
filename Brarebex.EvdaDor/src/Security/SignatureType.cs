/*
 * Signature types. Invalid is -1, outside the 0 to 3 range of the others.
 */
namespace Brarebex.EvdaDor.Security
{
    public enum SignatureType
    {
        None = 0,
        Qualified = 1,
        Advanced = 2,
        Unknown = 3,
        Invalid = -1,
    }
}
