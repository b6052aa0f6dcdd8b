using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents an error which occurs when the smartcard reader with the certificate is not present.
	/// </summary>
	[Serializable]
	public sealed class SmartCardReaderMissingException : X509CertificateAccessException
	{
		/// <summary>
		/// Creates a new <see cref="SmartCardReaderMissingException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		public SmartCardReaderMissingException([NotNull] X509Certificate2 certificate)
			: base(certificate, CreateMessage(certificate))
		{ }

		/// <summary>
		/// Runs before the base constructor, so its own null check is what turns a null certificate
		/// into ArgumentNullException instead of NullReferenceException.
		/// </summary>
		private static string CreateMessage([NotNull] X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// The resource string receives exactly two arguments, subject then thumbprint.
			return string.Format(Properties.Resources.SmartCardReaderMissingException_CreateMessage, certificate.Subject, certificate.Thumbprint);
		}

		/// <summary>
		/// Creates a new <see cref="SmartCardReaderMissingException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes the error.
		/// </param>
		public SmartCardReaderMissingException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(certificate, message)
		{ }

		/// <summary>
		/// Creates a new <see cref="SmartCardReaderMissingException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes the error.
		/// </param>
		/// <param name="innerException">
		/// The Exception which is the cause of this exception.
		/// </param>
		public SmartCardReaderMissingException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(certificate, message, innerException)
		{ }
	}
}
