namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// What enveloped and authenticated-enveloped data share: the recipients and the encrypted
    /// content.
    /// </summary>
    public interface IEnvelopedData
    {
        int Version { get; }

        Asn1RecipientInfos RecipientInfos { get; }

        EncryptedContentInfo EncryptedContent { get; }
    }
}
