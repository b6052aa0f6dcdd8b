/*
 * Archive and compression formats, each tar variant naming tar inside one compressor.
 */
namespace Brarebex.EvdaDor.Archives
{
    public enum ArchiveFormat
    {
        Zip,
        Tar,
        TarGZip,
        TarBZip2,
        TarLZip,
        TarXz,
        SevenZip,
        BZip2,
        Xz,
        LZip,
        GZip,
        Rar
    }
}
