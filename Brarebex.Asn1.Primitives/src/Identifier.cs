/*
 * Holds an ASN.1 identifier (its class, its primitive or constructed form and its tag number) and
 * converts it to and from identifier octets. Reading takes the class from the top two bits, the
 * form from bit 0x20 and the number from the low five bits, where 0x1f means the number follows in
 * further octets. Save writes the same layout back. Equality, hashing and the operators all use
 * the three fields.
 */
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public readonly struct Identifier : System.IEquatable<Identifier>
    {
        public Identifier(IdentifierClass identifierClass, IdentifierType type, int number)
        {
            this.Class = identifierClass;
            this.Type = type;
            this.Number = number;
        }

        /// <summary>
        ///  Reads an Identifier object from a binary reader
        /// </summary>
        /// <param name="reader">The binary reader instance</param>
        /// <mark>Based on X690.8.1.2@X.690-0207, and X680.8.6@X.680</mark>
        public Identifier(BinaryReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException(nameof(reader));

            byte idOctet = reader.ReadByte();

            // idOctet >> 6 is always 0 to 3, and each of these is a defined IdentifierClass; 0xA3
            // reads as ContextSpecific, constructed, number 3.
            this.Class = (IdentifierClass)(idOctet >> 6);
            this.Type = (idOctet & 0x20) == 0x20 ? IdentifierType.Constructed : IdentifierType.Primitive;
            this.Number = (idOctet & 0x1f);

            if (Number == 0x1f)
            {
                // multi byte encoding
                this.Number = reader.ReadSevenBitEncodedInt32();
            }
        }

        public IdentifierClass Class { get; }
        public IdentifierType Type { get; }
        public int Number { get; }


        public bool Equals(Identifier other)
        {
            return (other.Number == Number) && (other.Class == Class) && (other.Type == Type);

        }


        public void Save(BinaryWriter writer)
        {
            if (writer == null) throw new System.ArgumentNullException(nameof(writer));

            byte idOctet = (byte)Class;
            idOctet <<= 1;
            // Any Type other than Primitive, None included, is written with the constructed bit
            // set.
            idOctet |= (byte)(Type == IdentifierType.Primitive ? 0x0 : 0x1);
            // Trace for ContextSpecific, constructed, number 3: the class 2 shifts to 4, the flag
            // gives 5, the shift gives 0xA0, and the number gives 0xA3.
            idOctet <<= 5;

            // Numbers from 31 up put the escape value 0x1f in the low bits and write the number
            // after it.
            if (Number >= 0x1f)
            {
                // fetch the next octets
                idOctet |= 0x1f;

                writer.Write(idOctet);
                writer.WriteSevenBitEncoded(Number);
            }
            else
            {
                idOctet |= (byte)Number;
                writer.Write(idOctet);
            }
        }


        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            // Requires the exact Identifier type, so a boxed value of any other type is unequal.
            return obj.GetType() != typeof(Identifier) ? false : Equals((Identifier)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplication by 397 wrap on overflow instead of throwing.
            unchecked
            {
                int hashCode = Class.GetHashCode();
                hashCode = (hashCode * 397) ^ Type.GetHashCode();
                hashCode = (hashCode * 397) ^ Number;
                return hashCode;
            }
        }

        public static bool operator ==(Identifier left, Identifier right)
        {
            // object.Equals boxes both sides and ends up in the Equals(object) override above.
            return object.Equals(left, right);
        }

        public static bool operator !=(Identifier left, Identifier right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            return $"Class: {Class}, Type: {Type}, Number: {Number}";
        }
    }
}
