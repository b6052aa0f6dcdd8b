using System;
namespace Brarebex.Asn1.Primitives
{
    public static class ByteArrayExtension
    {
        // Decodes a 7-bit encoded integer starting at the given offset and advances the offset past it.
        public static int ReadSevenBitEncodedInt32(this byte[] data, ref int offset)
        {

            // Read out an Int32 7 bits at a time.  The high bit
            // of the byte when on means to continue reading more bytes.

            byte byteRead;
            int result = 0;
            do
            {
                byteRead = data[offset];
                offset++;
                // Groups come most significant first: bytes 0x81 0x00 give (1 << 7) | 0 = 128. An
                // unterminated sequence runs past the array and throws.
                result = result << 7;
                result |= byteRead & 0x7F;
            } while ((byteRead & 0x80) == 0x80);

            return result;
        }
    }
}
