/*
 * Mail routing configuration exposing the MentanaClaimsoft settings and the receive connectors.
 */
namespace Brarebex.EvdaDor.ServiceConfiguration
{
    public interface IMailRoutingConfiguration
    {
        IMentanaClaimsoftConfiguration MentanaClaimsoft { get; }

        IReceiveConnectorCollection ReceiveConnectors { get; }
    }
}
