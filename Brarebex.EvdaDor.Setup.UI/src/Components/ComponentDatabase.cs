/*
 * Names the databases a component can own; None is the default.
 */
namespace Brarebex.EvdaDor.Setup.UI.Components
{
    public enum ComponentDatabase
    {
        None,
        GatewayRole,
        IntranetRole,
        WebPortal
    }
}
