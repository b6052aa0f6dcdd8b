using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents an error which occurs when trying to use a smartcard with a wrong pin.
	/// </summary>
	[Serializable]
	public sealed class InvalidSmartcardPinException : X509CertificateAccessException
	{
		/// <summary>
		/// Creates a new <see cref="InvalidSmartcardPinException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message wich describes this error.
		/// </param>
		public InvalidSmartcardPinException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(certificate, message)
		{ }

		/// <summary>
		/// Creates a new <see cref="InvalidSmartcardPinException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		public InvalidSmartcardPinException([NotNull] X509Certificate2 certificate)
			: base(certificate, CreateMessage(certificate))
		{ }

		/// <summary>
		/// Also runs as an argument to the base constructor call, so a null certificate must be
		/// rejected here; otherwise reading Subject would throw a NullReferenceException before the
		/// base check is reached.
		/// </summary>
		private static string CreateMessage([NotNull] X509Certificate2 certificate)
		{
			// Throws ArgumentNullException rather than letting the interpolation below dereference
			// null, matching the check the base constructor performs for the other overloads.
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// The text is built inline rather than taken from the resource file, so it is not
			// localized like the sibling exceptions.
			return $"The PIN for the certificate {certificate.Subject} (Thumbprint {certificate.Thumbprint}) is invalid. The certificate cannot be used until the proper PIN has been provided.";
		}

		/// <summary>
		/// Creates a new <see cref="InvalidSmartcardPinException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message wich describes this error.
		/// </param>
		/// <param name="innerException">
		/// The Exception which is the cause of this exception.
		/// </param>
		public InvalidSmartcardPinException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(certificate, message, innerException)
		{ }
	}
}
