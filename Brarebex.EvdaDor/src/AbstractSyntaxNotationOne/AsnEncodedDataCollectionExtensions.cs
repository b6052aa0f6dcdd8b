using System.IO;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    /// <summary>
    /// Adds a method to generate a linear array representation of the <see cref="AsnEncodedDataCollection"/>.
    /// </summary>
    public static class AsnEncodedDataCollectionExtensions
    {
        /// <summary>
        /// Gets the raw data of the collection.
        /// </summary>
        /// <param name="encodedData">The collection</param>
        /// <returns>The raw data</returns>
        public static byte[] GetRawData(this AsnEncodedDataCollection encodedData)
        {
            using (MemoryStream result = new MemoryStream())
            {
                // Each entry is written as its encoded OID followed by its raw bytes, with no
                // separator or length between entries. The output therefore cannot be split back
                // into entries; it is only a concatenation.
                var enumerator = encodedData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var data = enumerator.Current;

                    byte[] oid = CryptoConfig.EncodeOID(data.Oid.Value);
                    result.Write(oid, 0, oid.Length);

                    byte[] buffer = data.RawData;
                    result.Write(buffer, 0, buffer.Length);
                }

                return result.ToArray();
            }
        }
    }
}
