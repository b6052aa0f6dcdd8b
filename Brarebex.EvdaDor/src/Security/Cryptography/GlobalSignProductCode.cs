/*
 * Product codes Personal (1) and Department (2), with None at zero.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum GlobalSignProductCode
    {
        None = 0,
        Personal = 1,
        Department = 2
    }
}
