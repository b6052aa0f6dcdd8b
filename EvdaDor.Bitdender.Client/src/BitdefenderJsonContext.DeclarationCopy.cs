using System.Text.Json;
using System.Text.Json.Serialization;

namespace EvdaDor.Bitdender.Client
{
    [JsonSerializable(typeof(ScanParameters))]
    [JsonSerializable(typeof(BitdefenderResponse))]
    [JsonSourceGenerationOptions(JsonSerializerDefaults.Web, UseStringEnumConverter = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault)]
    internal partial class BitdefenderJsonContext : JsonSerializerContext
    {
    }
}
