using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents an error which occurs when trying to use an invalid pin when accessing a smartcard.
	/// </summary>
	[Serializable]
	public sealed class PinNotSupportedException : X509CertificateAccessException
	{
		/// <summary>
		/// Creates a new <see cref="PinNotSupportedException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes this error.
		/// </param>
		public PinNotSupportedException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(certificate, message)
		{ }

		/// <summary>
		/// Creates a new <see cref="PinNotSupportedException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		public PinNotSupportedException([NotNull] X509Certificate2 certificate)
			: base(certificate, CreateMessage(certificate))
		{ }

		/// <summary>
		/// Evaluated as a constructor argument before the base constructor runs, so it guards
		/// against null itself instead of relying on the base check.
		/// </summary>
		private static string CreateMessage([NotNull] X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// The text matches the one used for an invalid PIN word for word, so callers can only
			// tell the two cases apart by exception type.
			return $"The PIN for the certificate {certificate.Subject} (Thumbprint {certificate.Thumbprint}) is invalid. The certificate cannot be used until the proper PIN has been provided.";
		}

		/// <summary>
		/// Creates a new <see cref="PinNotSupportedException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes this error.
		/// </param>
		/// <param name="innerException">
		/// The Exception which is the cause of this exception.
		/// </param>
		public PinNotSupportedException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(certificate, message, innerException)
		{ }
	}
}
