using Newtonsoft.Json;
using System;

namespace Brarebex.EvdaDor.Serialization
{
    /// <summary>
    /// Serializes a serial number in hex form.
    /// </summary>
    internal class SerialNumberConverter : JsonConverter
    {
        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The <see cref="T:Newtonsoft.Json.JsonWriter"/> to write to.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null is written as JSON null so that nullable serial numbers round-trip through
            // ReadJson.
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var serialNumber = (Brarebex.Security.Cryptography.Keys.CertificateSerialNumber)value;
            writer.WriteValue(serialNumber.ToString());
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="T:Newtonsoft.Json.JsonReader"/> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // A non-string token, such as a number, gives a null text and is read as a missing
            // serial number instead of an error.
            var text = reader.Value as string;
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            // Hex is tried first; base64 is only the fallback, so text that is valid in both forms
            // is always read as hex.
            try
            {
                return Brarebex.Security.Cryptography.Keys.CertificateSerialNumber.Parse(text);
            }
            catch (Exception)
            {
                try
                {
                    return new Brarebex.Security.Cryptography.Keys.CertificateSerialNumber(Convert.FromBase64String(text));
                }
                catch (Exception)
                {
                    // The original text is kept in the message so that bad stored data can be
                    // found; the inner exceptions are discarded.
                    throw new JsonSerializationException($"Can't deserialize CertificateSerialNumber: Serial number '{ text }' is neither a hex string nor base64 encoded.");
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns><c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.</returns>
        public override bool CanConvert(Type objectType)
        {
            // The nullable form has to be listed as well, or properties typed
            // CertificateSerialNumber? would skip this converter.
            return objectType == typeof(Brarebex.Security.Cryptography.Keys.CertificateSerialNumber) || objectType == typeof(Brarebex.Security.Cryptography.Keys.CertificateSerialNumber?);
        }
    }
}
