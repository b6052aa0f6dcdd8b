using System;
using System.Collections.Generic;

using InfiniTec.Collection.Generic;

using Brarebex.EvdaDor.Replication;
using static Brarebex.EvdaDor.Replication.ReplicationArtifact;

namespace Brarebex.EvdaDor.Text
{
	/// <summary>
	/// Replicates information about templates.
	/// </summary>
	[Serializable]
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.UserManagementRole)]
	public class TemplateAssetInfoReplicationArtefact : Global
	{
		/// <summary>
		/// Gets <see cref="TemplateAssetInfo"/>s.
		/// </summary>
		public IReadOnlyCollection<TemplateAssetInfo> Infos { get; }

		/// <summary>
		/// Initializes a new instance of <see cref="TemplateAssetInfoReplicationArtefact"/>.
		/// </summary>
		public TemplateAssetInfoReplicationArtefact(IEnumerable<TemplateAssetInfo> infos)
		{
			if (infos == null)
			{
				throw new ArgumentNullException(nameof(infos));
			}

			// The sequence is materialized so later reads and serialization do not enumerate it
			// again.
			Infos = infos.MaterializeIfRequired();
		}
	}
}
