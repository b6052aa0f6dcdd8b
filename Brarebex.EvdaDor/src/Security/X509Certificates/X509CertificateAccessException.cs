using System;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Represents the base class all certificate related exceptions.
	/// </summary>
	public abstract class X509CertificateAccessException : Exception
	{
		/// <summary>
		/// Creates a new <see cref="X509CertificateAccessException"/> instance.
		/// </summary>
		/// <param name="certificate">
		/// The certificate which caused the exception.
		/// </param>
		/// <param name="message">
		/// The message which describes this error.
		/// </param>
		protected X509CertificateAccessException([NotNull] X509Certificate2 certificate, [NotNull] string message)
			: base(message)
		{
			// Every subclass ends up here, so Certificate is never null once an instance exists.
			Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
		}
		/// <summary>
		/// Creates a new <see cref="X509CertificateAccessException"/> instance.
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
		protected X509CertificateAccessException([NotNull] X509Certificate2 certificate, [NotNull] string message, [NotNull] Exception innerException)
			: base(message, innerException)
		{
			// Same guarantee as the two-argument constructor; the message and inner exception are
			// passed to the base class unchecked.
			Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
		}

		/// <summary>
		/// The certificate which caused the exception.
		/// </summary>
		public X509Certificate2 Certificate { get; }
	}
}
