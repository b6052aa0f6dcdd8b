/*
 * Provider status. Ok is zero, and an invalid configuration or login is reported as a non-zero
 * value.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum ProviderStatus
    {
        Ok = 0,
        ConfigurationInvalid = 1,
        LoginInvalid = 2
    }
}
