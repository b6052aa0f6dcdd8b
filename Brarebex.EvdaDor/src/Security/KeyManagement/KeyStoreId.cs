/*
 * Key store id: Private (1) or Public (2), with None at zero.
 */
namespace Brarebex.EvdaDor.Security.KeyManagement
{
    public enum KeyStoreId
    {
        None = 0,
        Private = 1,
        Public = 2
    }
}
