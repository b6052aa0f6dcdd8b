namespace Brarebex.EvdaDor.Security
{
    /// <summary>
    /// How the S/MIME signature is attached to the message: as multipart/signed or as opaque signed data.
    /// </summary>
    public enum SMimeSignatureType
    {
        None,
        Detached,
        Opaque
    }
}
