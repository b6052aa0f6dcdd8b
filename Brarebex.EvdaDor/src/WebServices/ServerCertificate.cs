using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// This class represents a server certificate that should be used by the EvdaDor tcp service listener.
	/// </summary>
	public class ServerCertificate
	{
		/// <summary>
		/// Gets or sets the certificate.
		/// </summary>
		[CanBeNull] // can legitimately be null
		public byte[] Certificate { get; set; }

		/// <summary>
		/// Gets or sets the expected host name.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Data Transfer Object")]
		[CanBeNull] // can legitimately be null
		public string HostName { get; set; }
	}
}
