/*
 * Declares an empty fault type with only a parameterless constructor.
 */
namespace Brarebex.EvdaDor.Replication
{
    public class ReplicationFault
    {
        public ReplicationFault()
        {
        }
    }
}
