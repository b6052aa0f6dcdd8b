using System;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Diagnostics
{
	/// <summary>
	/// Replication artefact for a changed cpu stress level.
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole)]
	[ReplicateOnlyToBridgeheadGatewayRole]
	public class StressLevelChangedReplicationArtifact : Global
	{
		/// <summary>
		/// The role name for which the stress level has changed.
		/// </summary>
		public EvdaDorRoles Role { get; }

		/// <summary>
		/// Information about the event.
		/// </summary>
		public CpuStressLevelChangedEventArgs StressLevelInfo { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="StressLevelChangedReplicationArtifact"/> class.
		/// </summary>
		/// <param name="role">The role name for which the stress level has changed.</param>
		/// <param name="stressLevelInfo">Information about the event.</param>
		public StressLevelChangedReplicationArtifact(EvdaDorRoles role, CpuStressLevelChangedEventArgs stressLevelInfo)
		{
			// As in the hdd artifact, the event args are carried as given and not checked for
			// null.
			Role = role;
			// This artifact holds the cpu event args; disk stress uses
			// LoggingDisabledHddStressLevelReplicationArtifact instead.
			StressLevelInfo = stressLevelInfo;
		}
	}
}
