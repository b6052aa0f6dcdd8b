using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brarebex.EvdaDor.MailValidation
{
    /// <summary>
    /// Reads the action of a content filter entry, which names a <see cref="ContentFilterAction"/>: a
    /// string, or a whole action object as older data stored it, of which its name is taken. Writes the
    /// name.
    /// </summary>
    public sealed class ContentFilterActionJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue((string)value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);

            return token.Type == JTokenType.Object ? (string)token[nameof(ContentFilterAction.Name)] : (string)token;
        }
    }
}
