using Brarebex.EvdaDor.Replication;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Serializers over the settings of <see cref="JsonSerializerSettingsFactory"/>. With type names, a
    /// value is written with the name of its type where that differs from the declared one, so a
    /// replication artifact written as <see cref="ReplicationArtifact"/> reads back as its own type.
    /// </summary>
    public static class JsonSerialize
    {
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

        private static JsonSerializerSettings CreateSettings(bool includeTypeNames)
        {
            var settings = JsonSerializerSettingsFactory.Create();
            settings.TypeNameHandling = includeTypeNames ? TypeNameHandling.Auto : TypeNameHandling.None;
            return settings;
        }
    }
}
