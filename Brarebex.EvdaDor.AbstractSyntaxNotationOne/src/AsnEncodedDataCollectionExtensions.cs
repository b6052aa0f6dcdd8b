/*
 * Joins every item of the collection into one byte array. For each item it writes the DER-encoded
 * object identifier, then that item's raw data, with no separators or length prefix between items.
 * An empty collection gives an empty array.
 */
using System.IO;
using System.Security.Cryptography;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne
{
    public static class AsnEncodedDataCollectionExtensions
    {
        public static byte[] GetRawData(this AsnEncodedDataCollection encodedData)
        {
            using (var stream = new MemoryStream())
            {
                var enumerator = encodedData.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var data = enumerator.Current;
                    // EncodeOID returns the full DER encoding, with tag and length, not just the
                    // content bytes.
                    var oid = CryptoConfig.EncodeOID(data.Oid.Value);
                    stream.Write(oid, 0, oid.Length);
                    var rawData = data.RawData;
                    stream.Write(rawData, 0, rawData.Length);
                }

                return stream.ToArray();
            }
        }
    }
}
