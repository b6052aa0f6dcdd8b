/*
 * Identifies a recipient by certificate issuer name and serial number. The value can be built from
 * an explicit pair, or from an X509Certificate2 through conversions to the ASN.1 name and serial
 * types. ToAsn1Object returns the stored value as is.
 */
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class IssuerAndSerialNumberRecipientIdentifier : RecipientIdentifier, IRecipientIdentifier
    {
        public Asn1IssuerAndSerialNumber IssuerAndSerialNumber { get; }

        /// <summary>
        /// This identifier kind carries no subject key identifier, so the interface property is
        /// null.
        /// </summary>
        byte[] IRecipientIdentifier.SubjectKeyIdentifier => null;

        internal IssuerAndSerialNumberRecipientIdentifier(Asn1IssuerAndSerialNumber issuerAndSerialNumber)
        {
            IssuerAndSerialNumber = issuerAndSerialNumber;
        }

        public IssuerAndSerialNumberRecipientIdentifier(Asn1X500DistinguishedName issuer, CertificateSerialNumber serialNumber) : this(new Asn1IssuerAndSerialNumber(issuer, serialNumber))
        {
        }

        public IssuerAndSerialNumberRecipientIdentifier(X509Certificate2 certificate) : this(new Asn1IssuerAndSerialNumber((Asn1X500DistinguishedName)certificate.IssuerName, (CertificateSerialNumber)certificate))
        {
        }

        public override Brarebex.Asn1.Primitives.Asn1Object ToAsn1Object() => IssuerAndSerialNumber;
    }
}
