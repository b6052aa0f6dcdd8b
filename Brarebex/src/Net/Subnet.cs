namespace Brarebex.Net
{
   using System;
   using System.Linq;
   using System.Net;
   using System.Net.Sockets;

   /// <summary>
   /// An IPv4 or IPv6 network given as address and prefix length, e.g. 192.0.2.0/24. The address is
   /// kept masked to the prefix, so 192.0.2.7/24 and 192.0.2.0/24 are the same subnet.
   /// </summary>
   [Serializable]
   public class Subnet : IEquatable<Subnet>
   {
      private readonly byte[] _Network;
      private readonly int _PrefixLength;

      /// <summary>
      /// A null prefix length makes a subnet of the single address (/32 or /128).
      /// </summary>
      public Subnet(IPAddress address, int? prefixLength)
         : this(address, prefixLength ?? (address?.AddressFamily == AddressFamily.InterNetworkV6 ? 128 : 32))
      {
      }

      public Subnet(IPAddress address, int prefixLength)
      {
         _PrefixLength = prefixLength;
         _Network = address == null ? null : Mask(address.GetAddressBytes(), prefixLength);
      }

      /// <summary>
      /// True when <paramref name="address"/> lies in this subnet; an address of the other family
      /// never does.
      /// </summary>
      public bool Contains(IPAddress address)
      {
         if (address == null || _Network == null)
            return false;

         var bytes = address.GetAddressBytes();
         return bytes.Length == _Network.Length && Mask(bytes, _PrefixLength).SequenceEqual(_Network);
      }

      private static byte[] Mask(byte[] bytes, int prefixLength)
      {
         for (var i = 0; i < bytes.Length; i++)
         {
            var bits = Math.Max(0, Math.Min(8, prefixLength - 8 * i));
            bytes[i] &= (byte)(0xFF << (8 - bits));
         }

         return bytes;
      }

      public bool Equals(Subnet other)
      {
         if (other is null)
            return false;

         return _PrefixLength == other._PrefixLength
                && (_Network == null ? other._Network == null : other._Network != null && _Network.SequenceEqual(other._Network));
      }

      public override bool Equals(object obj)
      {
         return Equals(obj as Subnet);
      }

      public override int GetHashCode()
      {
         return (_Network ?? new byte[0]).Aggregate(_PrefixLength, (hash, b) => hash * 31 + b);
      }

      /// <summary>
      /// Gives address/length, e.g. "192.0.2.0/24".
      /// </summary>
      public override string ToString()
      {
         return (_Network == null ? string.Empty : new IPAddress(_Network).ToString()) + "/" + _PrefixLength;
      }
   }
}
