/*
 * Carries the processing instruction descriptors and their separation character type as a global
 * artefact for the gateway and user management roles.
 */
using System; 
using System.Collections.Generic; 
using InfiniTec.Collection.Generic; 
using Brarebex.EvdaDor.ProxySystem; 

namespace Brarebex.EvdaDor.Replication 
{ 
    [Serializable] 
    [ReplicationArtefactConfiguration(ReplicationTargetRoles.GatewayRole | ReplicationTargetRoles.UserManagementRole)] 
    public class ProcessingInstructionsReplicationArtifact : ReplicationArtifact.Global 
    { 
        /// <summary> 
        ///     Initialisiert die Instanz. 
        /// </summary> 
        public ProcessingInstructionsReplicationArtifact(IEnumerable<ProcessingInstructionDescriptor> instructions, ProcessingInstructionSeparationCharacterType separationCharacter) 
        { 
            SeparationCharacter = separationCharacter; 
            // A null instructions argument, or a null result from Execute, ends in an
            // ArgumentNullException. Otherwise the result of Execute is stored in place of the
            // caller's sequence.
            Instructions = (instructions != null ? instructions.Execute() : null) ?? throw new ArgumentNullException(nameof(instructions)); 
        } 

        public ProcessingInstructionSeparationCharacterType SeparationCharacter { get; } 

        public IEnumerable<ProcessingInstructionDescriptor> Instructions { get; } 
    } 
}
