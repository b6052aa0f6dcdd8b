/*
 * Keeps a process-wide table that maps an ASN.1 object type to a delegate, and each delegate
 * builds that type by reading from a BinaryReader under a given identifier-validation mode. The
 * table starts with one entry per built-in type, and each entry passes the reader and mode to that
 * type's reading constructor. Register lets callers add entries for further types or replace
 * existing ones. Code inside the assembly reads the table through Factories, which exposes this
 * same dictionary instance, so entries registered later are visible there too.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public static class Asn1FactoryMapping
    {
        /// <summary>
        /// Keys are exact types, so a dictionary lookup only finds a derived type if it has its own
        /// entry. The Asn1Sequence&lt;Asn1Integer&gt; entry ignores the mode it is given and always
        /// validates each integer it reads.
        /// </summary>
        private static readonly Dictionary<Type, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object>> _Factories = new Dictionary<Type, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object>>()
        {
            [typeof(Asn1Terminator)] = (reader, mode) => new Asn1Terminator(reader, mode),
            [typeof(Asn1Boolean)] = (reader, mode) => new Asn1Boolean(reader, mode),
            [typeof(Asn1Integer)] = (reader, mode) => new Asn1Integer(reader, mode),
            [typeof(Asn1BitString)] = (reader, mode) => new Asn1BitString(reader, mode, false),
            [typeof(Asn1OctetString)] = (reader, mode) => new Asn1OctetString(reader, mode),
            [typeof(Asn1StreamingOctetString)] = (reader, mode) => new Asn1StreamingOctetString(reader, mode),
            [typeof(Asn1Null)] = (reader, mode) => new Asn1Null(reader, mode),
            [typeof(Asn1ObjectIdentifier)] = (reader, mode) => new Asn1ObjectIdentifier(reader, mode),
            [typeof(Asn1ObjectDescriptor)] = (reader, mode) => new Asn1ObjectDescriptor(reader, mode),
            [typeof(Asn1External)] = (reader, mode) => new Asn1External(reader, mode),
            [typeof(Asn1Real)] = (reader, mode) => new Asn1Real(reader, mode),
            [typeof(Asn1Enumerated)] = (reader, mode) => new Asn1Enumerated(reader, mode),
            [typeof(Asn1EmbeddedPdv)] = (reader, mode) => new Asn1EmbeddedPdv(reader, mode),
            [typeof(Asn1Utf8String)] = (reader, mode) => new Asn1Utf8String(reader, mode),
            [typeof(Asn1RelativeObjectIdentifier)] = (reader, mode) => new Asn1RelativeObjectIdentifier(reader, mode),
            [typeof(Asn1NumericString)] = (reader, mode) => new Asn1NumericString(reader, mode),
            [typeof(Asn1PrintableString)] = (reader, mode) => new Asn1PrintableString(reader, mode),
            [typeof(Asn1TeletexString)] = (reader, mode) => new Asn1TeletexString(reader, mode),
            [typeof(Asn1VideotexString)] = (reader, mode) => new Asn1VideotexString(reader, mode),
            [typeof(Asn1IA5String)] = (reader, mode) => new Asn1IA5String(reader, mode),
            [typeof(Asn1UniversalTime)] = (reader, mode) => new Asn1UniversalTime(reader, mode),
            [typeof(Asn1GeneralTime)] = (reader, mode) => new Asn1GeneralTime(reader, mode),
            [typeof(Asn1GraphicString)] = (reader, mode) => new Asn1GraphicString(reader, mode),
            [typeof(Asn1VisibleString)] = (reader, mode) => new Asn1VisibleString(reader, mode),
            [typeof(Asn1GeneralString)] = (reader, mode) => new Asn1GeneralString(reader, mode),
            [typeof(Asn1UniversalString)] = (reader, mode) => new Asn1UniversalString(reader, mode),
            [typeof(Asn1BmpString)] = (reader, mode) => new Asn1BmpString(reader, mode),
            [typeof(Asn1UnknownObject)] = (reader, mode) => new Asn1UnknownObject(reader, mode),
            [typeof(Asn1TaggedAttribute)] = (reader, mode) => new Asn1TaggedAttribute(reader, mode),
            [typeof(Asn1Sequence<Asn1Integer>)] = (reader, mode) => new Asn1Sequence<Asn1Integer>(reader, binaryReader => new Asn1Integer(binaryReader, Asn1IdentifierValidation.Validate))
        };

        /// <summary>
        /// Returns the live dictionary, not a copy. The read-only interface only blocks changes
        /// through this reference; Register still changes what callers see here.
        /// </summary>
        internal static IReadOnlyDictionary<Type, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object>> Factories => _Factories;


        public static void Register<T>(Func<BinaryReader, Asn1IdentifierValidation, Asn1Object> factory)
        {
            // Assigning through the indexer adds a new entry, or silently replaces an existing one
            // for T, including the built-in entries above. Nothing checks that the factory
            // actually produces a T.
            _Factories[typeof(T)] = factory;
        }
    }
}
