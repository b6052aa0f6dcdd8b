using System.Linq;

using Brarebex.EvdaDor.Replication;
using Brarebex.EvdaDor.WebServices;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Makes the JSON settings for the gateway's transfer objects: type names only of known types,
    /// written where the declared type carries <see cref="JsonTypeInformationAttribute"/>, and the
    /// certificate, serial number and IP address converters.
    /// </summary>
    public static class JsonSerializerSettingsFactory
    {
        static JsonSerializerSettingsFactory()
        {
            // The concrete types below a JsonTypeInformation base and the replication artifacts
            // (written as ReplicationArtifact) are the ones whose names the binder may write and read.
            KnownTypesManager.RegisterKnownTypes(typeof(JsonSerializerSettingsFactory).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.IsGenericTypeDefinition && (JsonTypeInformationContractResolver.HasTypeInformation(t) || typeof(ReplicationArtifact).IsAssignableFrom(t))));
        }

        public static JsonSerializerSettings Create()
        {
            return new JsonSerializerSettings
            {
                ContractResolver = new JsonTypeInformationContractResolver(),
                Binder = new KnownTypesBinder(),
                Converters = { new X509Certificate2Converter(), new SerialNumberConverter(), new IPAddressJsonConverter() }
            };
        }
    }
}
