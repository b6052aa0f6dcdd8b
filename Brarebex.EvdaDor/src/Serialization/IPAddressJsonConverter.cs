using System;
using System.Net;

using Newtonsoft.Json;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Writes an <see cref="IPAddress"/> as its text form and reads it back.
    /// </summary>
    public class IPAddressJsonConverter : JsonConverter<IPAddress>
    {
        public override void WriteJson(JsonWriter writer, IPAddress value, JsonSerializer serializer)
        {
            writer.WriteValue(value?.ToString());
        }

        public override IPAddress ReadJson(JsonReader reader, Type objectType, IPAddress existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            return reader.Value is string text ? IPAddress.Parse(text) : null;
        }
    }
}
