/*
 * Orders byte arrays byte by byte, in the manner of memcmp, so that encodings can be sorted.
 */
using System;
using System.Collections.Generic;

namespace Brarebex.Asn1.Primitives
{
    public class Asn1DerComparer : IComparer<byte[]>
    {
        public static readonly Asn1DerComparer Default = new Asn1DerComparer();

        public int Compare(byte[] x, byte[] y)
        {
            // Same reference, including both null, is equal; null sorts before any array.
            if (x == y) return 0;
            else if (x == null) return -1;
            else if (y == null) return 1;

            // Compare like memcmp()
            var xLength = x.Length;
            var yLength = y.Length;
            for (int i = 0; i < Math.Min(xLength, yLength); i++)
            {
                var compareResult = x[i].CompareTo(y[i]);
                if (compareResult != 0) return compareResult;
            }
            // With a common prefix the shorter array is first, e.g. {1,2} before {1,2,0}.
            return xLength.CompareTo(yLength);
        }
    }
}
