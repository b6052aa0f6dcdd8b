/*
 * Holds an ASN.1 length: a definite Value, or null for the indefinite form, together with whether
 * the long form was read or is wanted. Reading treats a first octet below 0x80 as the length
 * itself. Otherwise the low seven bits of that octet count the big-endian octets that follow, and
 * a count of 0 means indefinite. Save writes 0x80 for indefinite, and one octet for values up to
 * 0x7F unless the long form is asked for. In all other cases it writes a count octet and then the
 * value's minimal big-endian bytes.
 */
using System;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public readonly struct Length : IEquatable<Length>
    {
        
        /// <summary>
        /// A null useLongFormat lets Save pick the short form whenever the value fits in it.
        /// </summary>
        public Length(int? value, bool? useLongFormat = null)
        {
            this.Value = value;
            this.UseLongFormat = useLongFormat;
        }

        /// <summary>
        ///  Reads a Length object from a binary reader
        /// </summary>
        /// <param name="reader">The binary reader instance</param>
        /// <mark>Based on ISO8825.Part1.8.1.3</mark>
        public Length( BinaryReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException(nameof(reader));

            byte firstOctet = reader.ReadByte();

            if (firstOctet >= 128)
            {
                // long form is used (bit 8 is set)
                UseLongFormat = true;
                int octetCount = (firstOctet & 0x7F);

                // indefinite -> zero
                if (octetCount > 0)
                {
                    int length = 0;

                    for (int i = 0; i < octetCount; i++)
                    {
                        // Before each shift the bits from 23 up must be clear, so shifting by 8
                        // keeps the value below 2^31 and never negative; 0x82 0x01 0x00 reads as
                        // 256.
                        if ((length & unchecked((int)0xFF800000)) != 0)
                            throw new InvalidDataException("The encoded length exceeds the supported range.");

                        length <<= 8;

                        length |= reader.ReadByte();
                    }

                    this.Value = length;
                }
                else
                {
                    this.Value = null;
                }
            }
            else
            {
                // short form is used

                UseLongFormat = false;
                this.Value = firstOctet;
            }
        }

        public int? Value { get; }
        public bool? UseLongFormat { get; }


        /// <summary>
        /// Saves the length to a stream
        /// </summary>
        /// <param name="writer"></param>
        /// <mark>Based on X690.8.1.1.5</mark>
        public void Save(BinaryWriter writer)
        {
            if (writer == null) throw new System.ArgumentNullException(nameof(writer));

            // indefinite?
            if (!Value.HasValue)
            {
                writer.Write((byte)0x80);
            }

            else if (Value.Value <= 0x7f && !UseLongFormat.GetValueOrDefault())
            {
                writer.Write((byte)Value.Value);
            }
            else
            {
                // Bytes are filled from the back: 300 leaves 0x01 0x2C at indexes 4 and 5, the
                // count octet 0x82 goes at index 3, and 0x82 0x01 0x2C is written.
                byte[] buffer = new byte[6];
                int length = Value.Value;
                byte bufpos = 5;
                // The loop runs at least once, so 0 in the long form is written as 0x81 0x00.
                do
                {
                    byte next = (byte)(length & 0xff);
                    length >>= 8;
                    buffer[bufpos] = next;
                    bufpos--;

                } while (length > 0);

                buffer[bufpos] = (byte)((5 - bufpos) | 0x80);

                writer.Write(buffer, bufpos, 6 - bufpos);
            }

        }


        public bool Equals(Length other)
        {
            // Only Value is compared, so 0x05 and 0x81 0x05 read back as equal lengths.
            return other.Value.Equals(Value);

        }


        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            return obj.GetType() != typeof(Length) ? false : Equals((Length)obj);
        }

        public override int GetHashCode()
        {
            // The indefinite form hashes as 0, the same as a definite length of 0.
            return this.Value.GetValueOrDefault();
        }

        public static bool operator ==(Length left, Length right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(Length left, Length right)
        {
            return !object.Equals(left, right);
        }
    }
}
