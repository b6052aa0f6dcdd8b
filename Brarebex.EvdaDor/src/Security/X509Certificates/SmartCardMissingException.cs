using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents an error which occurs when the smartcard with the certificate is not present.
	/// </summary>
	[Serializable]
	public sealed class SmartCardMissingException : X509CertificateAccessException
	{
		/// <summary>
		/// Creates a new <see cref="SmartCardMissingException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		public SmartCardMissingException([NotNull] X509Certificate2 certificate)
			: base(certificate, CreateMessage(certificate))
		{ }

		/// <summary>
		/// Called while the base constructor arguments are being built, so a null certificate has
		/// to be rejected here before Subject is read.
		/// </summary>
		private static string CreateMessage([NotNull] X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// The localized format takes the subject as {0} and the thumbprint as {1}; adding
			// placeholders beyond these two would throw FormatException.
			return string.Format(Properties.Resources.SmartCardMissingException_CreateMessage, certificate.Subject, certificate.Thumbprint);
		}

		/// <summary>
		/// Creates a new <see cref="SmartCardMissingException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes the error.
		/// </param>
		public SmartCardMissingException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(certificate, message)
		{ }

		/// <summary>
		/// Creates a new <see cref="SmartCardMissingException"/> instance.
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
		public SmartCardMissingException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(certificate, message, innerException)
		{ }
	}
}
