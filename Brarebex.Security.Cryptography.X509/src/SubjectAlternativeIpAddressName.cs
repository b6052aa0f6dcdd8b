/*
 * An IP address general name, stored as an octet string of the address bytes. Address rebuilds an
 * IPAddress from them, and the interface Value is that address as text.
 */
using Brarebex.Asn1.Primitives;
using System.IO;
using System.Net;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class SubjectAlternativeIpAddressName : Asn1OctetString, ISubjectAlternativeName
    {
        public SubjectAlternativeIpAddressName(IPAddress ipAddress) : base(ipAddress.GetAddressBytes())
        {
        }

        public SubjectAlternativeIpAddressName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Strict) : base(reader, mode)
        {
        }

        /// <summary>
        /// A new IPAddress is built on every access. IPAddress throws ArgumentException unless the
        /// stored bytes number 4 (IPv4) or 16 (IPv6).
        /// </summary>
        public IPAddress Address => new IPAddress((byte[])GetValue());

        public SubjectAlternativeNameQualifier Qualifier => SubjectAlternativeNameQualifier.IpAddress;

        string ISubjectAlternativeName.Value => Address.ToString();
    }
}
