/*
 * Turns a CryptographicException into an error code and then into a more specific exception.
 * GetCryptographicError casts the value from GetHResult to CryptographicError.
 * ThrowSpecificException switches on that code and throws a dedicated exception that names the
 * certificate. When the code has no case, it returns false and leaves the original exception to
 * the caller.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

using InfiniTec;

using JetBrains.Annotations;

using Brarebex.EvdaDor.Security.X509Certificates;

namespace Brarebex.EvdaDor.Security
{
    [CLSCompliant(false)]
    public static class CryptographicExceptionExtension
    {
        public static CryptographicError GetCryptographicError(this CryptographicException exception)
        {
            if (exception == null) throw new ArgumentNullException(nameof(exception));

            return (CryptographicError)exception.GetHResult();
        }

        /// <summary>
        /// Never returns true: every matched code throws, so false only reports that no specific
        /// exception applied. The certificate is not null-checked, and it is read only in the
        /// matched cases.
        /// </summary>
        public static bool ThrowSpecificException([NotNull] this CryptographicException exception, [NotNull] X509Certificate2 certificate)
        {
            if (exception == null) throw new ArgumentNullException(nameof(exception));

            switch (exception.GetCryptographicError())
            {
                case CryptographicError.IncorrectPassword:
                    {
                        // The original exception is kept as the inner exception.
                        throw new CertificatePasswordInvalidException($"The password for the certificate {certificate.Subject} (Thumbprint {certificate.Thumbprint}) is invalid.", exception);
                    }
                // An invalid handle and insufficient permissions both surface as
                // UnauthorizedAccessException, whose message names the current Windows user.
                case CryptographicError.InvalidHandle:
                case CryptographicError.InsufficientPermissions:
                    {
                        throw new UnauthorizedAccessException($"The user {WindowsIdentity.GetCurrent().Name} does not have enough permissions to execute the requested operation on the certificate {certificate.Subject} (Thumbprint {certificate.Thumbprint}).", exception);
                    }

                // This and the following exceptions receive only the certificate, so the original
                // cryptographic exception is not attached to them.
                case CryptographicError.SmartCardMissing:
                    {
                        throw new SmartCardMissingException(certificate);
                    }
                case CryptographicError.SmartCardReaderMissing:
                    {
                        throw new SmartCardReaderMissingException(certificate);
                    }
                case CryptographicError.KeysetNotFound:
                    {
                        throw new KeysetNotFoundException(certificate);
                    }
                case CryptographicError.InvalidSmartCardPin:
                    {
                        throw new InvalidSmartcardPinException(certificate);
                    }
                case CryptographicError.PinNotSupported:
                    {
                        throw new PinNotSupportedException(certificate);
                    }
            }

            // Reached for every error code without a case above.
            return false;
        }
    }
}
