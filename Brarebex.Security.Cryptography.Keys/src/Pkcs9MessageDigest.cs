/*
 * The message-digest attribute, whose value set holds an octet string. Either constructor fills
 * the base and then copies the first octet string's bytes into `Digest`.
 */
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class Pkcs9MessageDigest : MessageAttribute
    {
        public static OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.4", isRelative: false);
        /// <summary>
        /// The value set is parsed only with the octet-string factory.
        /// </summary>
        private static readonly Asn1Factory<Asn1OctetString>[] _ParserFactories = { Asn1Factory<Asn1OctetString>.Default };

        public Pkcs9MessageDigest(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate) : base(reader, _ParserFactories, mode)
        {
            AnalyzeValues();
        }

        public Pkcs9MessageDigest(byte[] digest) :
            base(ObjectIdentifier, new Asn1OctetString(digest))
        {
            AnalyzeValues();
        }

        private void AnalyzeValues()
        {
            // First throws InvalidOperationException if the set holds no octet string.
            Digest = Values.OfType<Asn1OctetString>().First().GetValue();
        }

        public byte[] Digest { get; private set; }
    }
}
