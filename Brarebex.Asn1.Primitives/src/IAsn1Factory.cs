/*
 * Builds an Asn1Object from an identifier and a reader; identifier validation defaults to
 * Validate.
 */
using System.IO;
using Brarebex.Asn1.Primitives;
namespace Brarebex.Asn1.Primitives
{
    public interface IAsn1Factory
    {
        Asn1Object Create(Identifier identifier,BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate);
    }
}
