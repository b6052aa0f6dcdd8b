/*
 * Reads an authority information access extension as a collection of access descriptions. It
 * offers the OCSP responder addresses among them as URIs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;


namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1Identifier(IdentifierClass.Universal, IdentifierType.Constructed, (int)Asn1Type.Sequence)]
    public class Asn1X509AuthorityInformationAccess : Asn1Sequence
    {
        private readonly IReadOnlyCollection<Asn1AccessDescription> _Endpoints;

        public Asn1X509AuthorityInformationAccess(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.StrictValidation)
            : base(reader, mode)
        {
            _Endpoints = RegisterCollection(r => new Asn1AccessDescription(r));

            Freeze();
        }

        /// <summary>
        /// The query is evaluated again on each enumeration. Entries whose OID is the OCSP method
        /// are kept, and each target is cast to a basic string and turned into a Uri. A non-string
        /// target or a relative address therefore throws while enumerating.
        /// </summary>
        public IEnumerable<Uri> OcspEndpoints => _Endpoints
            .Where(e => e.Oid.Value == Oids.AuthorityInformationAccess.Ocsp)
            .Select(e => new Uri(((Asn1BasicString)e.Target).Value));
    }
}
