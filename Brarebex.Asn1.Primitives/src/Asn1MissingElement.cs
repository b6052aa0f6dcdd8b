/*
 * Provides one shared Asn1Object with a None-form identifier numbered -1, a length with no value
 * and an empty body, used to mark an element that is absent.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public class Asn1MissingElement : Asn1Object
    {
        public static Asn1MissingElement Default = new Asn1MissingElement();

        private static readonly Identifier _Identifier = new Identifier(IdentifierClass.Universal, IdentifierType.None, -1);

        /// <summary>
        /// The private constructor makes Default the only instance, so references to it can be
        /// compared directly. Its empty length makes IsIndefiniteForm true, so GetByteCount returns
        /// null.
        /// </summary>
        private Asn1MissingElement()
            : base(_Identifier, new Length(default(int?)))
        {
        }

        protected override Length? ExpectedLength => default(Length?);


        protected override void SaveInternal(BinaryWriter writer)
        {
            // Do nothing
        }
    }
}
