using System.IO;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// Base of the RecipientInfo choices of an enveloped message.
    /// </summary>
    public abstract class Asn1RecipientInfo : Asn1Sequence
    {
        protected Asn1RecipientInfo()
        {
        }

        protected Asn1RecipientInfo(BinaryReader reader, Asn1IdentifierValidation mode)
            : base(reader, mode)
        {
        }

        public abstract int Version { get; }
    }
}
