using System.Configuration;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Represents the configuration of a permitted client certificate for a web service.
	/// </summary>
	public class PermittedClientCertificateElement : ConfigurationElement
	{
		/// <summary>
		/// Gets or sets a subject name of a client certificate. This attribute is deprecated, but must be retained for later migration.
		/// It might not contain the final, effective subject name due to migration code being run when IIS starts.
		/// </summary>
		[ConfigurationProperty("subjectName", IsRequired = true, IsKey = true)]
		public string SubjectName
		{
			// Subject name and thumbprint are both required and both marked as key attributes. The
			// collection, however, identifies elements by Key, which combines the two.
			get { return (string)this["subjectName"]; }
			set { this["subjectName"] = value; }
		}

		/// <summary>
		/// Gets the key of the certificate element consisting of the complete subject name and the certificate thumbrpint.
		/// This is separated by a semicolon and uppercase-only to provide a sort key and to be consistent.
		/// </summary>
		public string Key => SubjectName.ToUpperInvariant() + "; " + CertificateThumbprint.ToUpperInvariant();

		/// <summary>
		/// Gets or sets the certificate SHA-1 (thumbprint) in hex string form that should be permitted.
		/// </summary>
		[ConfigurationProperty("certificateThumbprint", IsRequired = true, IsKey = true)]
		public string CertificateThumbprint
		{
			// Key upper-cases both values: subject "CN=a" with thumbprint "ab12" gives "CN=A;
			// AB12". If either value is null, reading Key throws.
			get { return (string)this["certificateThumbprint"]; }
			set { this["certificateThumbprint"] = value; }
		}

		/// <summary>
		/// Formats the contents in a semicolon separated list.
		/// </summary>
		/// <returns><see cref="SubjectName" />; <see cref="CertificateThumbprint" /></returns>
		public override string ToString()
		{
			// Unlike Key, this keeps the original casing, so it suits display but not comparing
			// elements.
			return SubjectName + "; " + CertificateThumbprint;
		}
	}
}
