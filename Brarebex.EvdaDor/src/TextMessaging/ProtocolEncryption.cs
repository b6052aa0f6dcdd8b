/*
 * Text messaging protocol encryption: None or TransportLayerSecurity.
 */
namespace Brarebex.EvdaDor.TextMessaging
{
    public enum ProtocolEncryption
    {
        None,
        TransportLayerSecurity
    }
}
