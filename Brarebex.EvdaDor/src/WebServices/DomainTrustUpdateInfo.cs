using System.Collections.Generic;

using Brarebex.Net;

namespace Brarebex.EvdaDor.WebServices
{
	/// <summary>
	/// Defines an update to a certain trust setting.
	/// </summary>
	public sealed class DomainTrustUpdateInfo
	{
		/// <summary>
		/// Gets or sets the domain for which the trust setting should be changed.
		/// </summary>
		public string Domain { get; set; }
		/// <summary>
		/// Gets or sets a new <see cref="DomainTrustLevel"/> trust level value.
		/// </summary>
		public int TrustLevel { get; set; }
		/// <summary>
		/// Gets or sets a new <see cref="ReputationLossGravity"/> loss gravity value.
		/// </summary>
		public int Gravity { get; set; }
		/// <summary>
		/// Gets or sets a subnet list of adresses to add to this trust information.
		/// </summary>
		public IList<Subnet> SubnetsToAdd { get; set; }
		/// <summary>
		/// Gets or sets a subnet list of adresses to remove from this trust information.
		/// </summary>
		public IList<Subnet> SubnetsToRemove { get; set; }
		
		/// <summary>
		/// Initializes an instance of the <see cref="DomainTrustUpdateInfo"/>
		/// </summary>
		public DomainTrustUpdateInfo()
		{
			// Both lists start empty rather than null, so callers can add subnets directly and
			// consumers can iterate them without a null check. The public setters still allow
			// replacing them with null.
			SubnetsToAdd = new List<Subnet>();
			SubnetsToRemove = new List<Subnet>();
		}
	}
}
