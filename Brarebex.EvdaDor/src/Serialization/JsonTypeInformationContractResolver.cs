/*
 * Extends Json.NET's default contract resolver so that properties and constructor parameters whose
 * type, or whose collection item type, carries JsonTypeInformationAttribute get Auto type-name
 * handling. Both creation hooks pass the base result through ApplyTypeInformation, and the
 * settings factory reuses HasTypeInformation to pick the known types.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Writes and reads the type name of a value whose declared type (or item type) carries
    /// <see cref="JsonTypeInformationAttribute"/>, so abstract properties and constructor parameters
    /// get back their concrete type.
    /// </summary>
    public class JsonTypeInformationContractResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            return ApplyTypeInformation(base.CreateProperty(member, memberSerialization));
        }

        protected override JsonProperty CreatePropertyFromConstructorParameter(JsonProperty matchingMemberProperty, ParameterInfo parameterInfo)
        {
            return ApplyTypeInformation(base.CreatePropertyFromConstructorParameter(matchingMemberProperty, parameterInfo));
        }

        private static JsonProperty ApplyTypeInformation(JsonProperty property)
        {
            if (HasTypeInformation(property.PropertyType))
            {
                // The ??= keeps any handling the base already set on the property, for example
                // from a JsonProperty attribute, so only an unset value becomes Auto.
                property.TypeNameHandling ??= TypeNameHandling.Auto;
            }
            else if (HasTypeInformation(GetItemType(property.PropertyType)))
            {
                property.ItemTypeNameHandling ??= TypeNameHandling.Auto;
            }

            return property;
        }

        internal static bool HasTypeInformation(Type type)
        {
            // Asks for inherited attributes as well; a null type, such as a missing item type,
            // counts as unmarked.
            return type != null && type.IsDefined(typeof(JsonTypeInformationAttribute), true);
        }

        private static Type GetItemType(Type type)
        {
            // A string is left out because it is an IEnumerable of char, so it is not treated as a
            // collection of marked items.
            if (type == null || type == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(type))
            {
                return null;
            }

            // Examples: Foo[] gives Foo, List<Foo> gives Foo through its IEnumerable<Foo>
            // interface, and a non-generic ArrayList gives null. The type itself is checked first
            // because a property declared as IEnumerable<Foo> does not list itself among its
            // interfaces.
            return type.IsArray
                ? type.GetElementType()
                : new[] { type }.Concat(type.GetInterfaces())
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(System.Collections.Generic.IEnumerable<>))
                    .Select(i => i.GetGenericArguments()[0])
                    .FirstOrDefault();
        }
    }
}
