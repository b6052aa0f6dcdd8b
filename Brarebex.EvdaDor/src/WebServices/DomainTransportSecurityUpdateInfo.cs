using System.Collections.Generic;

using Brarebex.EvdaDor.Trust;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Defines a change to a <see cref="DomainTransportSecurity"/> setting.
	/// </summary>
	public sealed class DomainTransportSecurityUpdateInfo
	{
		/// <summary>
		/// Gets or sets the domain that should be changed.
		/// </summary>
		public string Domain { get; set; }

		/// <summary>
		/// Gets or sets a collection of certificates.
		/// </summary>
		public IList<SerializedKeyEntry> Certificates { get; set; }	
	
		/// <summary>
		/// Gets or sets the <see cref="DomainConnectionSecurityRequirement"/>
		/// </summary>
		public DomainConnectionSecurityRequirement ConnectionSecurityRequirement { get; set; }
	}
}
