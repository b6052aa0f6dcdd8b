/*
 * Identifies a message recipient by certificate issuer and serial number. It gives the base type
 * its kind tag, a readable description and an Id of the form issuer:serial.
 */
using System.ComponentModel;

using Brarebex.Security.Cryptography.Keys;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.MessageTracking
{
    [Localizable(false)]
    public sealed class IssuerAndSerialNumberRecipientInfo : RecipientInfo
    {
        /// <summary>
        /// Leaves Issuer and SerialNumber at their defaults, since both are get-only and only the
        /// other constructor sets them.
        /// </summary>
        public IssuerAndSerialNumberRecipientInfo()
        {
        }

        [JsonConstructor]
        public IssuerAndSerialNumberRecipientInfo(string issuer, CertificateSerialNumber serialNumber)
        {
            Issuer = issuer;
            SerialNumber = serialNumber;
        }

        /// <summary>
        /// The serial number of the certificate as HexString.
        /// </summary>
        [JsonIgnore]
        public string SerialNumberHexString => SerialNumber.ToString();

        public string Issuer { get; }

        public CertificateSerialNumber SerialNumber { get; }

        internal override RecipientInfoType Type => RecipientInfoType.IssuerAndSerialNumber;

        [JsonIgnore]
        public override string Description
        {
            get
            {
                return $"Certificate issued by {Issuer}, serial number {SerialNumber})";
            }
        }

        internal override string Id
        {
            get
            {
                // Joins the two parts with a colon; for Issuer "CN=Ca" the result is "CN=Ca:"
                // followed by the serial number's ToString text.
                return string.Format("{0}:{1}", Issuer, SerialNumber);
            }
        }

        public override string ToString()
        {
            return "Issuer and serial number: " + Id;
        }
    }
}
