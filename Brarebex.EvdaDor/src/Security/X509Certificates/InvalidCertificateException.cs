/*
 * Exception for a failed certificate validation that carries the chain status flags. The flags are
 * copied into an array when the exception is built, so later changes to the source sequence do not
 * affect them. A null status sequence makes `ToArray` throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	[Serializable]
	public sealed class InvalidCertificateException : Exception
	{
		/// <summary>
		/// This constructor leaves `CertificateValidationResult` null.
		/// </summary>
		public InvalidCertificateException() { }

		public InvalidCertificateException(IEnumerable<X509ChainStatusFlags> status, string message) : base(message)
		{
			CertificateValidationResult = status.ToArray();
		}

		public InvalidCertificateException(IEnumerable<X509ChainStatusFlags> status, string message, Exception innerException) : base(message, innerException)
		{
			CertificateValidationResult = status.ToArray();
		}

		public X509ChainStatusFlags[] CertificateValidationResult { get; }
	}
}
