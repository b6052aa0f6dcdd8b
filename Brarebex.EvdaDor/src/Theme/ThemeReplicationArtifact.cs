using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	///		Replicates a collection of themes.
	/// </summary>
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
	[Obsolete("Obsoleted in 14.1")]
	public class ThemeReplicationArtifact : Global
	{
		/// <summary>
		/// Gets a value indicating wether this is a complete replication of all themes.
		/// </summary>
		public bool IsCompleteReplication { get; }

		/// <summary>
		///		The <see cref="ReplicatedTheme"/>s that shall be replicated.
		/// </summary>
		public IEnumerable<ReplicatedTheme> Themes { get; }

		/// <summary>
		///		Initializes a new instance of <see cref="ThemeReplicationArtifact"/>.
		/// </summary>
		public ThemeReplicationArtifact(bool isCompleteReplication, IEnumerable<ReplicatedTheme> themes)
		{
			// Marks whether receivers should replace their full set of themes or apply only the
			// themes sent.
			IsCompleteReplication = isCompleteReplication;
			// The sequence is materialized when needed so that a lazy query is not evaluated again
			// during serialization; null throws.
			Themes = themes?.MaterializeIfRequired() ?? throw new ArgumentNullException(nameof(themes));
		}
	}
}
