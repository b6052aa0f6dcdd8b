using Brarebex.EvdaDor.WebServices;

namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// Specifies the format of the signed data.
    /// </summary>
    public enum SigningFormat
    {
        /// <summary>
        /// Explicit values keep stored and serialized format identifiers stable.
        /// </summary>
        None = 0,
        PkcsEncapsulatedSignedData = 1,
        PkcsDetachedSignedData = 2,
        PkcsEnvelopedSignedData = 3,
        XmlDetached = 4,
        XmlEnveloped = 5,
        XmlDetachedXades = 6,
        XmlEnvelopedXades = 7,
        Edi = 8,
        Pdf = 9
    }
}
