using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents an error which occurs in there is a no access to the private key associated with a certificate.
	/// </summary>
	[Serializable]
	public sealed class KeysetNotFoundException : X509CertificateAccessException
	{
		/// <summary>
		/// Creates a new <see cref="KeysetNotFoundException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		public KeysetNotFoundException([NotNull] X509Certificate2 certificate)
			: base(certificate, CreateMessage(certificate))
		{ }

		/// <summary>
		/// Runs inside the constructor initializer before the base class validates the certificate,
		/// so it has to do its own null check.
		/// </summary>
		private static string CreateMessage([NotNull] X509Certificate2 certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException(nameof(certificate));

			// The resource format receives the subject as {0} and the thumbprint as {1}; a format
			// string that uses other indexes would throw FormatException.
			return string.Format(Properties.Resources.KeysetNotFoundException_CreateMessage, certificate.Subject, certificate.Thumbprint);
		}

		/// <summary>
		/// Creates a new <see cref="KeysetNotFoundException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes the error.
		/// </param>
		public KeysetNotFoundException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(certificate, message)
		{ }

		/// <summary>
		/// Creates a new <see cref="KeysetNotFoundException"/> instance.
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
		public KeysetNotFoundException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(certificate, message, innerException)
		{ }
	}
}
