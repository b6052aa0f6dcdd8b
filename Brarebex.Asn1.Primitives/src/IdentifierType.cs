/*
 * Primitive or constructed form, with None as zero and three aliases of Constructed.
 */
namespace Brarebex.Asn1.Primitives
{
    public enum IdentifierType : int
    {
        None,
        Primitive,
        Constructed,
        Composite = Constructed,
        PC = Constructed,
        Constructor = Constructed
    }

}
