using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys.Abstract
{
    /// <summary>
    /// Base of the public key structures carried in a subject public key info.
    /// </summary>
    public abstract class Asn1PublicKey : Asn1Sequence
    {
        protected Asn1PublicKey()
        {
        }

        protected Asn1PublicKey(BinaryReader reader, Asn1IdentifierValidation mode)
            : base(reader, mode)
        {
        }
    }
}
