/*
 * Why a password is unavailable: none provided, a pending request, or failed encryption.
 */
namespace Brarebex.EvdaDor.Security.Cryptography
{
    public enum PasswordUnvavailabilityReason
    {
        None = 0,
        NoneProvided,
        RequestPending,
        EncryptionFailed
    }
}
