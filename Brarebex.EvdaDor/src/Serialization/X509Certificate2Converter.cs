/*
 * Json.NET converter that writes an X509Certificate2 as its exported bytes and reads it back from
 * a base64 string or a byte array.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using Brarebex.Collections.Generic;

using Newtonsoft.Json;


namespace Brarebex.EvdaDor.Serialization
{
    public class X509Certificate2Converter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            var cert = (X509Certificate2)value;
            // A certificate with a private key is exported as PFX with an empty password, so the
            // key travels with it. Any other certificate is exported as DER certificate bytes
            // only.
            var certDataBytes = cert.HasPrivateKey ? cert.Export(X509ContentType.Pfx, string.Empty) : cert.Export(X509ContentType.Cert);

            // Json.NET writes a byte array as a base64 string, which ReadJson decodes again.
            writer.WriteValue(certDataBytes);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value != null)
            {
                // A string value is base64-decoded; any other value is cast to byte[].
                var certBytes = reader.ValueType == typeof(string) ? Convert.FromBase64String((string)reader.Value) : (byte[])reader.Value;
                // Empty bytes yield null instead of a certificate.
                if (certBytes.IsNullOrEmpty())
                {
                    return null;
                }

                // The empty password matches the export. Exportable lets the key be exported
                // again, and EphemeralKeySet keeps the key out of persisted key storage.
                return new X509Certificate2(certBytes, string.Empty, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.EphemeralKeySet);
            }
            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(X509Certificate2);
        }
    }
}
