using System;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Replication artifact that replicates the reason why logging was disabled due to high hdd stress.
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
	[ReplicateOnlyToBridgeheadGatewayRole]
	public class LoggingDisabledHddStressLevelReplicationArtifact : Global
	{
		/// <summary>
		/// The role name for which the stress level has changed.
		/// </summary>
		public EvdaDorRoles Role { get; }

		/// <summary>
		/// Information about the event.
		/// </summary>
		public LogDisabledEventArgs LogDisabledInfo { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="LoggingDisabledHddStressLevelReplicationArtifact"/> class.
		/// </summary>
		/// <param name="role">The role name for which the stress level has changed.</param>
		/// <param name="logDisabledInfo">Information about the event.</param>
		public LoggingDisabledHddStressLevelReplicationArtifact(EvdaDorRoles role, LogDisabledEventArgs logDisabledInfo)
		{
			// Neither value is checked for null; LogDisabledInfo is carried as given.
			Role = role;
			// The attributes above send this artifact to the gateway role, and only to the
			// bridgehead gateway role.
			LogDisabledInfo = logDisabledInfo;
		}
	}
}
