using System;
using System.Collections.Generic;
using System.Linq;

using InfiniTec.Collection.Generic;
using Brarebex.EvdaDor.TextMessaging;

namespace Brarebex.EvdaDor.Replication
{
	/// <summary>
	/// This replication artifact is used to transmit text message providers from the master to one or more target computers.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)]
	[Serializable]
	public sealed class TextMessageProvidersReplicationArtifact : ReplicationArtifact.Global
	{
		/// <summary>
		/// A list of text message providers to transmit.
		/// </summary>
		public IEnumerable<TextMessageProviderConfiguration> Providers { get; private set; }
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TextMessageProvidersReplicationArtifact" /> class.
		/// </summary>
		public TextMessageProvidersReplicationArtifact(IEnumerable<TextMessageProviderConfiguration> providers)
		{
			// Execute materialises the sequence now, so the artifact carries fixed provider data
			// rather than a deferred query over the caller's source.
			Providers = providers.Execute();
		}
	}
}
