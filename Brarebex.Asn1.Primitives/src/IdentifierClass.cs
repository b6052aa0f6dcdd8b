/*
 * The four identifier classes, 0 to 3, with two aliases of ContextSpecific.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum IdentifierClass : int
    {
        Universal,
        Application,
        ContextSpecific,
        Private,
        Context = ContextSpecific,
        ContextDependent = ContextSpecific
    }
}
