using System;
using System.Linq;

using Brarebex.EvdaDor.Replication;
using Brarebex.EvdaDor.WebServices;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Makes the JSON serializers of the product. With type names, a value is written with the name
    /// of its type where that differs from the declared one (so a replication artifact written as
    /// <see cref="ReplicationArtifact"/> reads back as its own type); <see cref="KnownTypesBinder"/>
    /// admits only the types registered in <see cref="KnownTypesManager"/>, which holds every
    /// replication artifact of this assembly.
    /// </summary>
    public static class JsonSerialize
    {
        static JsonSerialize()
        {
            KnownTypesManager.RegisterKnownTypes(typeof(ReplicationArtifact).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(ReplicationArtifact).IsAssignableFrom(t)));
        }

        public static JsonSerializerSettings CreateSettings(bool includeTypeNames)
        {
            return new JsonSerializerSettings
            {
                TypeNameHandling = includeTypeNames ? TypeNameHandling.Auto : TypeNameHandling.None,
                Binder = new KnownTypesBinder(),
                Converters = { new IPAddressJsonConverter() }
            };
        }

        /// <summary>
        /// Creates the serializer that <see cref="SerializedArtefact"/> writes replication artifacts with.
        /// </summary>
        public static JsonSerializer CreateSerializer(bool includeTypeNames)
        {
            return JsonSerializer.Create(CreateSettings(includeTypeNames));
        }

        public static T Deserialize<T>(string value, bool includeTypeNames)
        {
            return JsonConvert.DeserializeObject<T>(value, CreateSettings(includeTypeNames));
        }
    }
}
