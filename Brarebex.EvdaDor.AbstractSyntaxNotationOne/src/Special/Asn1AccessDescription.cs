/*
 * Reads an access description: a universal constructed sequence, with its identifier enforced,
 * holding an object identifier and then a general name. GeneralNameFactory chooses the concrete
 * type of the name, so Target is typed only as Asn1Object.
 */
using System.IO;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1AccessDescription : Asn1Sequence
    {
        public Asn1AccessDescription(BinaryReader reader)
            : base(reader, Asn1IdentifierValidation.Enforce) 
        {
            Oid = Register(r => new Asn1ObjectIdentifier(r));
            // Callers must check the runtime type of Target to learn which general name was read.
            Target = Register<Asn1Object>(GeneralNameFactory.Read);
            Freeze();
        }

        public Asn1ObjectIdentifier Oid { get; }

        public Asn1Object Target { get; }
    }
}
