/*
 * The subject alternative name certificate extension. Every constructor decodes RawData into Names
 * right away through Asn1GeneralNames, so any decoding exception escapes from the constructor.
 * GetNamePartsOfType then reduces the names of one type to distinct, trimmed text values.
 */
using Brarebex.Asn1.Primitives;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Brarebex.Security.Cryptography.X509Certificates
{
    public class X509SubjectAlternativeName : X509Extension
    {
        //  Extension = OID 2.5.29.17

        public static readonly Oid ObjectIdentifier = new Oid("2.5.29.17");

        public IEnumerable<ISubjectAlternativeName> Names { get; private set; }

        public X509SubjectAlternativeName(string oid, byte[] rawData, bool critical) : base(oid, rawData, critical)
        {
            Analyze();
        }

        public X509SubjectAlternativeName(AsnEncodedData encodedExtension, bool critical) : base(encodedExtension, critical)
        {
            Analyze();
        }

        public X509SubjectAlternativeName(Oid oid, byte[] rawData, bool critical) : base(oid, rawData, critical)
        {
            Analyze();
        }

        /// <summary>
        /// All of RawData is read as one GeneralNames sequence. ToList copies the names so Names
        /// stays usable after the stream and reader are disposed.
        /// </summary>
        private void Analyze()
        {
            using (var stream = new MemoryStream(RawData))
            using (var reader = new BinaryReader(stream))
            {
                var asn1 = new Asn1GeneralNames(reader);

                Names = asn1.GetAllNames().ToList();
            }
        }

        public IEnumerable<string> GetNamePartsOfType<T>() where T : ISubjectAlternativeName
        {
            var result = new HashSet<string>();

            if (Names != null)
            {
                // Values are trimmed and compared ignoring case, so "Example.com " and
                // "example.com" give one entry, the first one seen. A null Value stays null and is
                // kept at most once, because the ignore-case comparer treats two nulls as equal.
                var sourceSegments = Names.OfType<T>().Select(name => name.Value?.Trim()).ToList();
                foreach (var segment in sourceSegments)
                {
                    if (!result.Contains(segment, StringComparer.OrdinalIgnoreCase))
                        result.Add(segment);
                }
            }

            return result;
        }
    }
}
