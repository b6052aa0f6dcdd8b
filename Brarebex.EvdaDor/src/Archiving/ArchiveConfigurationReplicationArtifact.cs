using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Configuration;
using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Archiving
{
	/// <summary>
	/// Represents the content of the replication artifact with archive configurations.
	/// </summary>
	[
		Serializable,
		ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)
	]
	public class ArchiveConfigurationReplicationArtifact : Global
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ArchiveConfigurationReplicationArtifact"/> class.
		/// </summary>
		public ArchiveConfigurationReplicationArtifact(IEnumerable<ArchiveConnectionConfigurationElement> connections)
		{
			// The connections are enumerated once so the artifact holds a fixed list; a null
			// argument is reported as an ArgumentNullException.
			IReadOnlyList<ArchiveConnectionConfigurationElement> list = connections?.Execute();
			if (list == null)
			{
				throw new ArgumentNullException(nameof(connections));
			}

			Connections = list;
		}

		/// <summary>
		/// Gets the archive connections.
		/// </summary>
		public IEnumerable<ArchiveConnectionConfigurationElement> Connections { get; private set; }
	}
}
