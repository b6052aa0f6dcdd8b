using System;
using System.IO;
using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    public class Asn1X509SubjectAlternativeNameAttribute : Asn1Sequence
    {
        public Asn1X509SubjectAlternativeNameAttribute(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Enforce)
            : base(reader, mode)
        {
            ObjectIdentifier = Register(r => new Asn1ObjectIdentifier(r));
            // The octet string is read with identifier checking ignored, so its tag is accepted
            // whatever it is.
            _Names = Register<Asn1OctetString, Asn1GeneralNames>(
                r => new Asn1OctetString(r, Asn1IdentifierValidation.Ignore),
                s => new Asn1GeneralNames(new BinaryReader(new MemoryStream(s.GetValue()))));
            Freeze();
        }

        public Asn1X509SubjectAlternativeNameAttribute(Asn1GeneralNames generalNames)
        {
            ObjectIdentifier = Register(new Asn1ObjectIdentifier(DefaultIdentifier));
            // The names are saved to bytes now. Names parses them back from those bytes when first
            // used.
            _Names = Register<Asn1OctetString, Asn1GeneralNames>(new Asn1OctetString(generalNames.Save()),
                s => new Asn1GeneralNames(new BinaryReader(new MemoryStream(s.GetValue()))));
            Freeze();
        }

        public Asn1ObjectIdentifier ObjectIdentifier { get; }

        public Asn1GeneralNames Names => _Names.Value;

        #region private fields
        private static readonly OidSlim DefaultIdentifier = new OidSlim("2.5.29.17");

        private readonly Lazy<Asn1GeneralNames> _Names;
        #endregion
    }
}
