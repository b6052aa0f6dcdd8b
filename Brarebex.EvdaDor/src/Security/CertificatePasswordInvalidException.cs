/*
 * Exception for a wrong certificate password, with the three usual exception constructors.
 * CryptographicExceptionExtension throws it with the cryptographic exception as its inner
 * exception.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security
{
    [Serializable]
    public sealed class CertificatePasswordInvalidException : Exception
    {
        public CertificatePasswordInvalidException()
        {

        }

        public CertificatePasswordInvalidException(string message) : base(message)
        {

        }

        public CertificatePasswordInvalidException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
