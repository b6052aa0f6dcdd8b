/*
 * Handles an S/MIME capabilities message attribute whose value is a single sequence of algorithm
 * identifiers. The value is either parsed from a BinaryReader through _ParserFactories or encoded
 * from lists of hash and encryption algorithms. Both constructors finish with Analyze, which reads
 * that first sequence back, so the derived properties reflect the stored items rather than the
 * lists passed in.
 */
using Brarebex.Asn1.Primitives;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brarebex.Security.Cryptography.Keys
{
    public sealed class Pkcs9SMimeCapabilities : MessageAttribute
    {
        public Pkcs9SMimeCapabilities(BinaryReader reader,
            Asn1IdentifierValidation mode = Asn1IdentifierValidation.AllowUniversalButProperContext)
            : base(reader, _ParserFactories, mode)
        {
            // Analyze needs Values already filled by the base constructor; it throws if no
            // sequence was parsed.
            Analyze();
        }

        /// <summary>
        /// The loop has no exit of its own, so the number of identifiers read depends on how long
        /// the enclosing Asn1Sequence pulls from the enumerator, or on Read throwing.
        /// </summary>
        private static IEnumerable<Asn1Object> ReadAlgorithms(BinaryReader reader)
        {
            while (true)
            {
                yield return Asn1AlgorithmIdentifier.Read(reader);
            }
        }

        public static readonly OidSlim ObjectIdentifier = new OidSlim("1.2.840.113549.1.9.15", false);
        private static readonly IAsn1Factory[] _ParserFactories = new IAsn1Factory[]
        {
            new Asn1SequenceFactory<Asn1Sequence>((reader, mode) => new Asn1Sequence(reader, ReadAlgorithms, mode))
        };

        public Pkcs9SMimeCapabilities(IEnumerable<MessageIntegrityCheckAlgorithm> micAlgorithms,
            IEnumerable<EncryptionAlgorithm> encryptionAlgorithms)
            : base(ObjectIdentifier, Encode(micAlgorithms, encryptionAlgorithms))
        {
            Analyze();
        }

        public IReadOnlyCollection<MessageIntegrityCheckAlgorithm> MessageIntegrityCheckAlgorithms { get; private set; }
        public IReadOnlyCollection<EncryptionAlgorithm> EncryptionAlgorithms { get; private set; }
        public bool SupportsRsaSsaPss { get; private set; }
        public bool SupportsRsaOaep { get; private set; }

        private void Analyze()
        {
            // First throws InvalidOperationException when Values holds no Asn1Sequence.
            Asn1Sequence sequence = Values.OfType<Asn1Sequence>().First();
            // Both flags test the concrete identifier subtype that Asn1AlgorithmIdentifier.Read
            // produced, not the OID.
            SupportsRsaSsaPss = sequence.Items.Any(x => x is RsaSsaPssSignatureAlgorithmIdentifier);
            SupportsRsaOaep = sequence.Items.Any(x => x is RsaesOaepEncryptionIdentifier);
            // Identifiers whose OID maps to no hash algorithm come back as None and are filtered
            // out, so unrecognised entries are skipped.
            MessageIntegrityCheckAlgorithms = sequence.Items.OfType<Asn1AlgorithmIdentifier>()
                .Select(x => x.Oid.ToMessageIntegrityCheckAlgorithm())
                .Where(x => x != MessageIntegrityCheckAlgorithm.None)
                .ToList();
            // Any exception from the mapping, such as an RC2 size GetKeySize rejects, turns the
            // entry into None, which the Where below drops instead of failing the whole attribute.
            EncryptionAlgorithms = sequence.Items.OfType<Asn1AlgorithmIdentifier>()
                .Select(algorithmIdentifier =>
                {
                    try
                    {
                        // account for the ducking RC-2 encryption scheme identifier, i.e. the only
                        // one that doesn't have a single algorithm identifier, but comes along with
                        // some additional parameters after all.
                        if (algorithmIdentifier is Rc2EncryptionIdentifier rc2)
                        {
                            return rc2.ToEncryptionAlgorithm();
                        }
                        else
                        {
                            return algorithmIdentifier.Oid.ToEncryptionAlgorithm();
                        }
                    }
                    catch
                    {
                        return EncryptionAlgorithm.None;
                    }
                })
                .Where(x => x != EncryptionAlgorithm.None)
                .ToList();
        }

        private static Asn1Object Encode(IEnumerable<MessageIntegrityCheckAlgorithm> micAlgorithms,
            IEnumerable<EncryptionAlgorithm> encryptionAlgorithms)
        {
            // Select throws ArgumentNullException at once on a null list, but the conversions
            // themselves run only when the Asn1Sequence constructor enumerates the union.
            IEnumerable<Asn1AlgorithmIdentifier> micIdentifiers = micAlgorithms.Select(x => x.ToAsn1AlgorithmIdentifier());
            IEnumerable<EncryptionIdentifier> encryptionIdentifiers = encryptionAlgorithms.Select(x => x.ToAsn1AlgorithmIdentifier());
            // Union yields the hash identifiers first, then the encryption ones, and skips any
            // item equal to one already yielded.
            return new Asn1Sequence(micIdentifiers.Union(encryptionIdentifiers));
        }
    }
}
