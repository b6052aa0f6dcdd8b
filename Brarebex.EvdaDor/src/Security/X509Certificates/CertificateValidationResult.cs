using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Describes the result of a certificate validation
	/// </summary>
	public class CertificateValidationResult
	{
		/// <summary>
		/// An empty sequence gives IsValid true with no error codes.
		/// </summary>
		internal CertificateValidationResult(IEnumerable<X509ChainStatusFlags> chainStatusFlags)
		{
			// NoError has the value zero, so any other flag marks the certificate as invalid.
			IsValid = !chainStatusFlags.Any(x => (uint)x != 0);
			// The list is copied, so later changes to the source do not affect the result.
			ErrorCodes = chainStatusFlags.Where(x => (uint)x != 0).ToList();
		}

		/// <summary>
		/// Gets a bool indicating whether the certificate validation is successful or not.
		/// </summary>
		public bool IsValid { get; private set; }

		/// <summary>
		/// Gets the error codes of the validation. Empty if the certificate is valid.
		/// </summary>
		public IEnumerable<X509ChainStatusFlags> ErrorCodes { get; private set; }
	}
}
