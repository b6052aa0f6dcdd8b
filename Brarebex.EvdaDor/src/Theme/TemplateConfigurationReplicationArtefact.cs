using System;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Theme
{
	/// <summary>
	/// Replicates a theme.
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal)]
	[Obsolete("Obsoleted in 14.0", true)]
	public class TemplateConfigurationReplicationArtefact : Global
	{
		/// <summary>
		///		<see cref="TemplateThemeConfiguration" /> that shall be replicated.
		/// </summary>
		public TemplateThemeConfiguration Theme { get; }
		
		/// <summary>
		///		Initializes a new instance of <see cref="TemplateConfigurationReplicationArtefact"/>.
		/// </summary>
		public TemplateConfigurationReplicationArtefact(TemplateThemeConfiguration theme)
		{
			// Because the class is marked obsolete as an error, only code built against it before
			// that change can create it; it is kept for serialization.
			Theme = theme;
		}
	}
}
