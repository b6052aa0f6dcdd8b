using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
	/// <summary>
	/// Mutable summary of a single certificate test, filled in property by property.
	/// </summary>
	public class CertificateTestResult
	{
		/// <summary>
		/// Gets the certificate subject.
		/// </summary>
		/// <value>The subject.</value>
		public string Subject { get; set; }

		/// <summary>
		/// Gets the certificate issuer name.
		/// </summary>
		/// <value>The issuer.</value>
		public string Issuer { get; set; }

		/// <summary>
		/// Gets the <see cref="DateTime"/> in UT (local time) form the certificate is valid.
		/// </summary>
		/// <value>From.</value>
		public DateTime NotBefore { get; set; }

		/// <summary>
		/// Gets the <see cref="DateTime"/> in UT (local time) the certificate is valid till.
		/// </summary>
		/// <value>To.</value>
		public DateTime NotAfter { get; set; }

		/// <summary>
		/// Gets the validation result.
		/// </summary>
		/// <value>The validation result.</value>
		public X509ChainStatusFlags ValidationResult { get; set; }

		/// <summary>
		/// Gets a dictionary containing relevant urls to check the revocation status of the certificate, or null.
		/// </summary>
		/// <value>CRL check urls.</value>
		public IDictionary<Uri, string> RevocationCheckUrls { get; set; }

		/// <summary>
		/// Gets the thumbprint.
		/// </summary>
		/// <value>The thumbprint.</value>
		public string Thumbprint { get; set; }
	}
}
