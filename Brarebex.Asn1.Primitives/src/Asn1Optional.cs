using System;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    /// <summary>
    /// This is an alternative to <see cref="Asn1Object.CreateOptional"/>.
    /// </summary>
    public static class Asn1Optional
    {
        /// <summary>
        /// This method uses the <paramref name="asn1Factory"/> to decide what to do. If the <paramref name="asn1Factory"/> can
        /// figure out the specific type it is specialized for based on the <see cref="Identifier"/>, then the
        /// <paramref name="reader"/> is used to decode the object. If the <paramref name="asn1Factory"/> does not handle
        /// the identifier, the <paramref name="reader"/> is not touched.
        /// </summary>
        /// <typeparam name="T">The type to decode.</typeparam>
        /// <param name="reader">The reader to use it.</param>
        /// <param name="asn1Factory">The factory used.</param>
        /// <param name="value">The produced item or null.</param>
        /// <returns>True if an item was read. False otherwise.</returns>
        public static bool Read<T>(BinaryReader reader, IAsn1Factory asn1Factory, out T value)
            where T : Asn1Object
        {
            // Arguments are checked before anything is peeked, so a bad call never moves the
            // reader.
            if (reader == null) throw new ArgumentNullException("reader");
            if (asn1Factory == null) throw new ArgumentNullException("asn1Factory");

            Identifier identifier;
            // An exhausted stream is treated like an absent optional element rather than an error.
            try
            {
                if (!reader.TryPeekIdentifier(out identifier))
                {
                    value = null;
                    return false;
                }
            }
            catch (EndOfStreamException)
            {
                value = null;
                return false;
            }

            // The factory returns null for identifiers it does not handle; the cast then fails
            // only when it returns an object of another type.
            value = (T)asn1Factory.Create(identifier, reader, Asn1IdentifierValidation.Validate);
            return value != null;
        }
    }
}
