namespace Brarebex.EvdaDor.Replication
{
    /// <summary>
    /// CRC-64 (ECMA-182) checksums, computed by System.IO.Hashing.
    /// </summary>
    public static class Crc64
    {
        public static long Compute(byte[] data)
        {
            return unchecked((long)System.IO.Hashing.Crc64.HashToUInt64(data));
        }
    }
}
