using System; 
using System.Linq; 

namespace Brarebex.EvdaDor.Replication 
{ 
    /// <summary> 
    ///     Bezeichnet ein Attribut, das auf ein Replikationsartefakt angebracht wird. Somit wird festgelegt, ob das 
    ///     Replikationsartefakt nur an die Bridgeheadrolle gesendet werden. 
    ///     In Clusteringszenarios wird ansonsten der Newsletter Cluster als Replikationsziel ausgewählt werden. 
    /// </summary> 
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)] 
    public sealed class ReplicateOnlyToBridgeheadGatewayRole : Attribute 
    { 
        /// <summary> 
        ///     Zeigt an ob dieses Attribut für das replikationsartefakt existiert. 
        /// </summary> 
        public static bool IsDefined(ReplicationArtifact artifact) => artifact.GetType().GetCustomAttributes(typeof(ReplicateOnlyToBridgeheadGatewayRole), true).OfType<ReplicateOnlyToBridgeheadGatewayRole>().FirstOrDefault() != null; 
    } 
} 
