/*
 * Maps object identifiers to functions that read the value belonging to that OID, falling back to
 * Asn1UnknownObject for any OID that is not registered. Asn1Factory binds one OID and ignores the
 * identifier it is given. Asn1Factory<T> instead checks the identifier against T's Asn1Identifier
 * attributes, returning null on a mismatch so that a choice can try another factory. When the
 * identifier matches, it reads through the mapping registered for T.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Brarebex.Asn1.Primitives
{
    public class Asn1Factory : IAsn1Factory
    {
        private readonly Asn1ObjectIdentifier _Identifier;
        public Asn1Factory(Asn1ObjectIdentifier identifier)
        {
            _Identifier = identifier;
        }

        public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode)
        {
            // The identifier argument is ignored; the stored OID alone picks the reader.
            return Create(_Identifier, reader, mode);
        }

        public static readonly IAsn1Factory UnknownObjectFactory = new DelegateAsn1Factory(
            (reader, validation) => new Asn1UnknownObject(reader, validation)
        );

        /// <summary>
        /// Shared across all instances and starts with a single entry, which reads a tagged
        /// streaming octet string.
        /// </summary>
        private static readonly Dictionary<OidSlim, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object>> _Mapping = new Dictionary<OidSlim, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object>>()
        {
            { new OidSlim("1.2.840.113549.1.7.1", false), (r, m) => new Asn1TaggedValue<Asn1StreamingOctetString>(r, m) }
        };

        /// <summary>
        /// Registers a factory for the given OID.
        /// </summary>
        public static void Register(OidSlim oid, Func<BinaryReader, Asn1IdentifierValidation, Asn1Object> factory)
        {
            // The indexer replaces any earlier factory registered for the same oid.
            _Mapping[oid] = factory;
        }

        public static IAsn1Factory Get(OidSlim oid)
        {
            // Unregistered OIDs share one factory; registered ones get a new wrapper on each call.
            if (!_Mapping.TryGetValue(oid, out var factory)) return UnknownObjectFactory;

            return new DelegateAsn1Factory(factory);
        }

        public static Asn1Object Create(OidSlim objectIdentifier, BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.Validate)
        {
            if (_Mapping.TryGetValue(objectIdentifier, out var factoryMethod)) 
                return factoryMethod(reader, mode);

            // Unregistered OIDs still consume their value as an Asn1UnknownObject.
            return new Asn1UnknownObject(reader, mode);
        }

        /// <summary>
        /// The default mode here is None, unlike Validate in the OidSlim overload.
        /// </summary>
        public static Asn1Object Create(Asn1ObjectIdentifier objectIdentifier, BinaryReader reader, Asn1IdentifierValidation mode = Asn1IdentifierValidation.None)
        {
            return Create(objectIdentifier.Value, reader, mode);
        }

        private class DelegateAsn1Factory : IAsn1Factory
        {
            private readonly Func<BinaryReader, Asn1IdentifierValidation, Asn1Object> _FactoryMethod;

            public DelegateAsn1Factory(Func<BinaryReader, Asn1IdentifierValidation, Asn1Object> factoryMethod)
            {
                _FactoryMethod = factoryMethod;
            }

            public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode)
            {
                return _FactoryMethod(reader, mode);
            }
        }
    }

    public class Asn1Factory<T> : IAsn1Factory where T : Asn1Object
    {
        public static readonly Asn1Factory<T> Default = new Asn1Factory<T>();
        private readonly ISet<Identifier> _Identifiers;

        private Asn1Factory()
        {
            // The identifier set is built once, when Default is created for T.
            _Identifiers = Asn1IdentifierAttribute.GetIdentifiers<T>();
        }

        public Asn1Object Create(Identifier identifier, BinaryReader reader, Asn1IdentifierValidation mode)
        {
            // Ignore skips the identifier check; otherwise a mismatch returns null instead of
            // throwing.
            if (mode != Asn1IdentifierValidation.Ignore && !_Identifiers.Contains(identifier))
                return null;

            if (!Asn1FactoryMapping.Factories.TryGetValue(typeof(T), out var factoryMethod))
                throw new InvalidOperationException($"Cannot find a factory for type {typeof(T)}. Maybe a type mapping is missing.");
            return factoryMethod(reader, mode);
        }
    }
}
