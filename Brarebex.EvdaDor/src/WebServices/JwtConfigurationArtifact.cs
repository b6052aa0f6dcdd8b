/*
 * Packs an elliptic-curve key and the JWT service settings into a global replication artefact,
 * sent at critical priority to both gateway and web portal roles.
 */
using Brarebex.EvdaDor.Replication;

namespace Brarebex.EvdaDor.WebServices
{
	[ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.WebPortal,
	ReplicationPriority = ReplicationPriority.Critical)]
	public class JwtConfigurationArtifact : ReplicationArtifact.Global
	{
		public JwtConfigurationArtifact(JwtKeyParameters keyParameters, JwtConfiguration configuration)
		{
			KeyParameters = keyParameters;
			Configuration = configuration;
		}
		public JwtKeyParameters KeyParameters { get; }
		public JwtConfiguration Configuration { get; }
	}
}
