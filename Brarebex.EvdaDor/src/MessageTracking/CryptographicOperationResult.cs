/*
 * Base class for tracking entries produced by cryptographic operations. It also has a helper that
 * turns a certificate into bytes for storage.
 */
using System;
using System.Security.Cryptography.X509Certificates;
namespace Brarebex.EvdaDor.MessageTracking
{
	[Serializable]
	public abstract class CryptographicOperationResult : ExtendableValidationEntry
	{
		protected CryptographicOperationResult(string error = null) : base(error)
		{
		}

		/// <summary>
		/// Exports only the public DER-encoded certificate. It returns null for a null certificate
		/// or when export throws. A failure is logged as a warning with the subject, thumbprint and
		/// message, and is not rethrown.
		/// </summary>
		internal static byte[] SerializeCertificate(X509Certificate2 certificate)
		{
			if (certificate == null)
			{
				return null;
			}

			try
			{
				return certificate.Export(X509ContentType.Cert);
			}
			catch (Exception ex)
			{
				ExtendableValidationEntry.Trace.Warning(1555, "Failed to serialize the certificate {0} (Thumbprint {1}). The error reported by the operating system is: {2}",
					new object[] { certificate.Subject, certificate.Thumbprint, ex.Message });
				return null;
			}
		}
	}
}
