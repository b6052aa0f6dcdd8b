using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    /// <summary>
    /// Represents the X.509v3 Authority Information Access extension - RFC 3280 / 5280
    /// </summary>
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1.Primitives.Asn1Type.Sequence)]
    public class Asn1X509AuthorityInformationAccess : Asn1Sequence
    {
        private readonly IReadOnlyCollection<Asn1AccessDescription> _Endpoints;

        /// <summary>
        /// Creates a new instance of the <see cref="Asn1X509AuthorityInformationAccess"/> class.
        /// </summary>
        /// <param name="reader">Reader to read the ASN.1 sequence</param>
        /// <param name="mode">Controls the default behaviour to validate the ASN.1 type information</param>
        public Asn1X509AuthorityInformationAccess(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Default)
            : base(reader, mode)
        {
            // The sequence may hold any number of access descriptions, including none.
            _Endpoints = RegisterCollection(r => new Asn1AccessDescription(r));
            Freeze();
        }

        /// <summary>
        /// OCSP URL
        /// </summary>
        public IEnumerable<Uri> OcspEndpoints => _Endpoints.Where(e => e.Oid.Value == Oids.AuthorityInformationAccess.Ocsp).Select(e => new Uri(((Asn1BasicString)e.Target).Value));
    }
}
