/*
 * Attaches ASN.1 identifiers to object classes and finds them again by reflection, caching the
 * result per type. A class may carry several of these attributes, for example one for the
 * primitive form and one for the constructed form. Because Inherited is false, a subclass does not
 * pick up its base class's identifiers. Asn1Object's validation checks a decoded identifier
 * against the set GetIdentifiers returns.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Reflection;

namespace Brarebex.Asn1.Primitives
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class Asn1IdentifierAttribute : Attribute
    {
        private static readonly ConcurrentDictionary<Type, HashSet<Identifier>> _IdentifierCache = new ConcurrentDictionary<Type, HashSet<Identifier>>();


        public Asn1IdentifierAttribute(IdentifierClass identifierClass, IdentifierType type, int number)
        {
            Identifier = new Identifier(identifierClass, type, number);
        }


        public Identifier Identifier { get; private set; }


        public static IEnumerable<Identifier> GetIdentifiersCore(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            // Only attributes declared on the type itself are read, because the inherit flag is
            // false. A type without any yields an empty sequence.
            return type.GetTypeInfo()
                .GetCustomAttributes(typeof(Asn1IdentifierAttribute), false)
                .OfType<Asn1IdentifierAttribute>()
                .Select(attribute => attribute.Identifier);
        }


        public static ISet<Identifier> GetIdentifiers<T>() where T : Asn1Object
        {
            return GetIdentifiers(typeof(T));
        }


        public static ISet<Identifier> GetIdentifiers(Type type)
        {
            // The cached HashSet itself is returned, so callers must not modify it, or every later
            // lookup for that type sees the change. An empty set makes Asn1Object skip its
            // identifier check.
            return _IdentifierCache.GetOrAdd(type, t =>
            {
                var result = new HashSet<Identifier>();
                foreach (var id in GetIdentifiersCore(type))
                {
                    result.Add(id);
                }
                return result;
            });
        }
    }
}
