/*
 * Parses a CRL distribution points value. It is an outer sequence of distribution points, and each
 * point is a sequence of optional, implicitly tagged parts: name [0], reasons [1] and issuer [2].
 * A point's name in turn holds a full name as general names [0] or a relative name [1]. Every type
 * registers its parts in tag order and then freezes, and absent optional parts leave their
 * properties null. Urls walks the parsed tree and turns the URI general names it finds into Uri
 * objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Brarebex.Asn1.Primitives;
using Brarebex.Security.Cryptography.Keys;
using Brarebex.Security.Cryptography.X509Certificates;

namespace Brarebex.EvdaDor.AbstractSyntaxNotationOne.Special
{
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int) Asn1Type.Sequence)]
    class Asn1X509CrlDistributionPoint: Asn1Sequence
    {
        public Asn1X509CrlDistributionPoint(BinaryReader reader): base(reader)
        {
            // The optional parts are tried in tag order 0, 1, 2. When a part is not present, its
            // property stays null.
            if (TryRegisterImplicitValue<Asn1X509CrlDistributionPointName>(0, out var distributionPointName))
            {
                DistributionPointName = distributionPointName;
            }

            if (TryRegisterImplicitValue<Asn1BitString>(1, out var crlReasons))
            {
                CrlReasons = crlReasons;
            }

            if (TryRegisterImplicitValue<Asn1GeneralNames>(2, out var crlIssuer))
            {
                CrlIssuer = crlIssuer;
            }

            Freeze();
        }

        public Asn1X509CrlDistributionPointName DistributionPointName { get; }

        public Asn1GeneralNames CrlIssuer { get; }

        public Asn1BitString CrlReasons { get; }
    }

    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int) Asn1Type.Sequence)]
    class Asn1X509CrlDistributionPointName: Asn1Sequence
    {
        public Asn1X509CrlDistributionPointName(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.RELAXED) : base(reader, mode)
        {
            // A full name is tried first and a relative name second; a missing tag leaves its
            // property null.
            if (TryRegisterImplicitValue<Asn1GeneralNames>(0, out var fullName))
            {
                FullName = fullName;
            }

            if (TryRegisterImplicitValue<Asn1X500DistinguishedName>(1, out var relativeName))
            {
                RelativeName = relativeName;
            }

            Freeze();
        }

        public Asn1X500DistinguishedName RelativeName { get; }

        public Asn1GeneralNames FullName { get; }
    }

    /// <summary>
    /// SEQUENCE OF Asn1X509CrlDistributionPoint
    /// </summary>
    [Asn1IdentifierAttribute(IdentifierClass.Universal, IdentifierType.Constructed, (int) Asn1Type.Sequence)]
    public class Asn1X509CrlDistributionPoints: Asn1Sequence
    {
        private readonly IReadOnlyCollection<Asn1X509CrlDistributionPoint> _DistributionPoints;

        public Asn1X509CrlDistributionPoints(BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.RELAXED) : base(reader, mode)
        {
            // Each element of the outer sequence is parsed as a distribution point.
            _DistributionPoints = RegisterCollection(r => new Asn1X509CrlDistributionPoint(r));
            Freeze();
        }

        /// <summary>
        /// The query is deferred, so each enumeration walks the points again. From each point's
        /// items it keeps the sequences, from their items the general-names objects, and from those
        /// only the URI names, so other name types are skipped. new Uri throws UriFormatException
        /// for a relative or malformed value when that element is reached.
        /// </summary>
        public IEnumerable<Uri> Urls => _DistributionPoints
            .SelectMany(e => e.Items)
            .OfType<Asn1Sequence>()
            .SelectMany(e => e.Items)
            .OfType<Asn1GeneralNames>()
            .SelectMany(e => e.GetNamesOfType<SubjectAlternativeUriName>(), (value, url) => new Uri(url.Value));
    }
}
