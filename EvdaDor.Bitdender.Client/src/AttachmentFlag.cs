namespace EvdaDor.Bitdender.Client;

/// <summary>
/// A property of a message attachment, read by name.
/// </summary>
public enum AttachmentFlag
{
    Archive,
    Encrypted
}
