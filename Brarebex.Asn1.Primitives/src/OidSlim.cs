/*
 * Stores an object identifier as its encoded content octets, with a flag for the relative form,
 * and converts between those octets, dotted text and Oid. From text, each dotted part is parsed
 * with the invariant culture. An absolute identifier merges its first two parts into one value,
 * and every value is written with WriteSevenBitEncoded. ToString reverses this by reading the
 * values back with the byte-array ReadSevenBitEncodedInt32, and equality compares the flag and
 * then the octets.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Brarebex.Asn1.Primitives;

namespace Brarebex.Asn1.Primitives
{
    public readonly struct OidSlim : IEquatable<OidSlim>, IEquatable<Oid>
    {
        private readonly byte[] _Data;
        private readonly bool _IsRelative;

        /// <summary>
        /// The number of stored content octets.
        /// </summary>
        public int EncodedLength => this._Data.Length;

        /// <param name="value"></param>
        /// <param name="isRelative"></param>
        /// <mark>Based on http://www.itu.int/ITU-T/asn1/database/itu-t/x/x667/2008/Relative-Oid.html </mark> 
        /// <mark>Based on X690.8.19</mark>
        public OidSlim(string value, bool isRelative=false)
        {
            this = default(OidSlim);

            // Every part must parse as an int, and an absolute identifier needs at least two
            // parts.
            int[] components = value.Split('.').Select(s => int.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();

            var stream  = new MemoryStream();
            var writer = new BinaryWriter(stream);

            int start = 0;

            if (!isRelative)
            {
                // 1.2.840 gives a first value of 1 * 40 + 2 = 42, then 840 on its own.
                int header = components[0] * 40 + components[1];
                writer.WriteSevenBitEncoded(header);
                // offset to next element
                start = 2;
            }

            foreach(var element in components.Skip(start))
            {
                writer.WriteSevenBitEncoded(element);
            }
            _IsRelative = isRelative;
            _Data = stream.ToArray();
        }

        /// <mark>Based on X690.8.19.4</mark>
        public OidSlim(byte[] data, bool isRelative)
        {
            this._IsRelative = isRelative;
            // The array is stored as given, not copied.
            this._Data = data ?? throw new ArgumentNullException(nameof(data));
        }

        public static implicit operator byte[](OidSlim instance) => instance.ToByteArray();
        public static explicit operator Oid(OidSlim instance) => instance.ToOid();
        public static explicit operator OidSlim(Oid instance) => new OidSlim(instance.Value, false);

        public Oid ToOid() => new Oid(ToString());
        public override string ToString()
        {
            var pooledBuilder = PooledStringBuilder.GetInstance();
            var builder = pooledBuilder.Builder;
            int i = 0;
            var data = this._Data;

            if (!this._IsRelative)
            {
                int header = data.ReadSevenBitEncodedInt32(ref i);
                // Values below 80 split into value / 40 and the remainder, so 42 gives 1.2; from
                // 80 up the first arc is 2, so 180 gives 2.100.
                int first = header < 80 ? header / 40 : 2;
                builder.Append(first.ToString(System.Globalization.CultureInfo.InvariantCulture));
                builder.Append(".");
                builder.Append((header - first * 40).ToString(System.Globalization.CultureInfo.InvariantCulture));
                
            }

            while (i < data.Length)
            {
                // High-order groups are read first, for as long as the top bit is set: 0x86 0x48
                // gives 6 * 128 + 72 = 840.
                int value = data.ReadSevenBitEncodedInt32(ref i);
                // For a relative identifier the first value gets no dot before it, because the
                // builder is still empty.
                if (builder.Length > 0)
                    builder.Append(".");
                builder.Append(value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            return pooledBuilder.ToStringAndFree();
        }

        public bool Equals(OidSlim other)
        {
            if (this._IsRelative != other._IsRelative)
                return false;

            // When both share the same array instance, no byte comparison is needed.
            if (this._Data == other._Data)
                return true;

            if (this._Data.Length != other._Data.Length)
                return false;

            return this._Data.SequenceEqual(other._Data);
        }

        public bool Equals(Oid other)
        {
            // The Oid is converted as an absolute identifier, so it never equals a relative
            // OidSlim.
            return Equals((OidSlim)other);
        }

        public override bool Equals(object obj)
        {
            return obj is OidSlim ois && this.Equals(ois) || obj is Oid oid && this.Equals(oid);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = this._IsRelative.GetHashCode();

                foreach (byte b in this._Data)
                {
                    // Mixes in each octet in turn, starting from the hash of the flag, inside
                    // unchecked so that overflow wraps.
                    hashCode = (b.GetHashCode() * 397) ^ hashCode;
                }

                return hashCode;
            }
        }

        public static bool operator ==(OidSlim left, OidSlim right)
        {
            return left.Equals(right);
        }

        public static bool operator ==(Oid left, OidSlim right)
        {
            return right.Equals(left);
        }

        public static bool operator ==(OidSlim left, Oid right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(OidSlim left, OidSlim right)
        {
            return !left.Equals(right);
        }

        public static bool operator !=(Oid left, OidSlim right)
        {
            return !right.Equals(left);
        }

        public static bool operator !=(OidSlim left, Oid right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Returns the stored array itself, the same one the implicit byte[] conversion gives.
        /// </summary>
        public byte[] ToByteArray() => _Data;

    }
}
