/*
 * Key operation: Signature (1) or Encryption (2), with None at zero.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum KeyOperation
    {
        None = 0,
        Signature = 1,
        Encryption = 2
    }
}
