/*
 * Identifies a PDF object by its object and generation numbers and is equal only when both match;
 * the debugger shows it as, for example, 12 0.
 */
using System;
using System.Diagnostics;

namespace Brarebex.EvdaDor.Mime.Urls
{
#pragma warning disable S4035
    [DebuggerDisplay("{ObjNumber} {GenNumber}")]
    public readonly struct PdfObjectId : IEquatable<PdfObjectId>
    {
        public int ObjNumber { get; }

        public int GenNumber { get; }

        public PdfObjectId(int objNumber, int genNumber)
        {
            ObjNumber = objNumber;
            GenNumber = genNumber;
        }

        public bool Equals(PdfObjectId other)
        {
            return ObjNumber == other.ObjNumber && GenNumber == other.GenNumber;
        }

        public override bool Equals(object? obj)
        {
            if (obj is PdfObjectId other)
            {
                return Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR: (1, 0) hashes to 397, and (0, 397) also gives 397,
            // a collision that Equals still tells apart.
            return ObjNumber * 397 ^ GenNumber;
        }
    }
#pragma warning restore S4035
}
