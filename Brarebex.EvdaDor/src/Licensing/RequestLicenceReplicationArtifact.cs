using System;

using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.Licensing
{
	/// <summary>
	///   Artifact to request a new license for the client machine.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole, ReplicationPriority = ReplicationPriority.High)]
	[Serializable]
	public sealed class RequestLicenceReplicationArtifact : ReplicationArtifact.Global
	{
	}
}
