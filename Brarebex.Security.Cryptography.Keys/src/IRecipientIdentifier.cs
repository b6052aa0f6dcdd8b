namespace Brarebex.Security.Cryptography.Keys
{
    /// <summary>
    /// A recipient named either by issuer and serial number or by subject key identifier; the
    /// other member is null.
    /// </summary>
    public interface IRecipientIdentifier
    {
        Asn1IssuerAndSerialNumber IssuerAndSerialNumber { get; }

        byte[] SubjectKeyIdentifier { get; }
    }
}
