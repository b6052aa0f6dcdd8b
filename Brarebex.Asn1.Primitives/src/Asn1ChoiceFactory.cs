/*
 * Combines several factories into one that tries them in array order and returns the first
 * non-null object, throwing when none matches.
 */
using System.IO;
using System.Linq;

namespace Brarebex.Asn1.Primitives
{
    public class Asn1ChoiceFactory : IAsn1Factory
    {
        private readonly IAsn1Factory[] _Factories;
        public Asn1ChoiceFactory(params IAsn1Factory[] factories)
        {
            _Factories = factories;
        }

        public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode)
        {
            // Select is lazy, so the factories after the first match are never called.
            var result = _Factories.Select(x => x.Create(identifier, reader, mode)).FirstOrDefault(x => x != null);
            // Also thrown for an empty factory array.
            if (result == null) throw new Asn1Exception("Invalid Asn1Choice data");
            return result;
        }
    }
}
