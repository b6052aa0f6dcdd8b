using System;
using System.Collections.Generic;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Legal
{
	#region AvailableDeMailDomains

	/// <summary>
	/// This replication artifact is used to transmit a list of available De-Mail domains from the master to one or more target computers.
	/// </summary>
	[Serializable]
	public sealed class AvailableDeMailDomainsReplicationArtifact : DeMailDomainsReplicationArtifact
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AvailableDeMailDomainsReplicationArtifact" /> class.
		/// </summary>
		public AvailableDeMailDomainsReplicationArtifact(IEnumerable<string> domains) : base(domains)
		{
		}
	}

	#endregion
	#region DeMailDomainsAllowedToUseConfirmationOfRetrieve

	/// <summary>
	/// This replication artifact is used to transmit a list of De-Mail domains 
	/// which can use confirmations of retrieve from the master to one or more target computers.
	/// </summary>
	[Serializable]
	public sealed class DeMailDomainsAllowedToUseConfirmationOfRetrieveReplicationArtifact : DeMailDomainsReplicationArtifact
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeMailDomainsAllowedToUseConfirmationOfRetrieveReplicationArtifact" /> class.
		/// </summary>
		public DeMailDomainsAllowedToUseConfirmationOfRetrieveReplicationArtifact(IEnumerable<string> domains) : base(domains)
		{
		}
	}

	#endregion
	#region DeMailDomains

	/// <summary>
	/// Represents the available domains for De-Mail.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole | ReplicationTargetRoles.GatewayRole)]
	[Serializable]
	public abstract class DeMailDomainsReplicationArtifact : ReplicationArtifact.Global
	{
		/// <summary>
		/// Gets the domains transmitted by the replication artifact.
		/// </summary>
		public IEnumerable<string> Domains { get; private set; }

		/// <summary>
		/// Initializes a new instance of the DeMailDomainsReplicationArtifact class.
		/// </summary>
		protected DeMailDomainsReplicationArtifact(IEnumerable<string> domains)
		{
			// The sequence is stored as given without copying, so a deferred query is evaluated
			// whenever Domains is enumerated.
			Domains = domains;
		}
	}

	#endregion
}
