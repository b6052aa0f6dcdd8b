using System.Text.Json;
using System.Text.Json.Serialization;

namespace EvdaDor.Bitdender.Client
{
    /// <summary>
    /// Define the BitdefenderJsonContext for JSON serialization/deserialization.
    /// </summary>
    [JsonSourceGenerationOptions(JsonSerializerDefaults.Web, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault, UseStringEnumConverter = true)]

    // All public classes that should be parsed/converted into JSON need a JsonSerializable attribute with the type
    // The type will be serialized/parsed to the JSON equivalent used between the client and the server
    [JsonSerializable(typeof(BitdefenderResponse))]
    [JsonSerializable(typeof(ScanParameters))]
    internal partial class BitdefenderJsonContext : JsonSerializerContext { }
}
