/*
 * Supplies System.Text.Json metadata so that Language and Nested values can be read and written
 * through this serializer context. Language gets a property list whose getters read Code and
 * Confidence and whose setters throw, because both are init-only. Reading therefore goes through a
 * parameter list that feeds an object initializer. Writing Language uses a direct writer that
 * drops a null Code and a zero Confidence. Nested type info is fetched lazily from Options and
 * cached, and Create_Nested builds its object metadata unless a runtime converter already covers
 * the type.
 */
using System;
using System.Buffers;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace EvdaDor.Bitdender.Client
{
    internal partial class BitdefenderJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Entry order is Code then Confidence, the same as positions 0 and 1 in
        /// LanguageCtorParamInit.
        /// </summary>
        private static JsonPropertyInfo[] LanguagePropInit(JsonSerializerOptions options)
        {
            // Each setter throws, so values reach a Language only through the initializer-based
            // creator, never by setting properties afterward.
            var properties = new JsonPropertyInfo[]
            {
                JsonMetadataServices.CreatePropertyInfo(
                    options,
                    new JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(Language),
                    Converter = null,
                    Getter = static obj => ((Language)obj).Code,
                    Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Code",
                    JsonPropertyName = null,
                    AttributeProviderFactory = static () => typeof(Language).GetProperty("Code", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
                }),
                JsonMetadataServices.CreatePropertyInfo(
                    options,
                    new JsonPropertyInfoValues<int>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(Language),
                    Converter = null,
                    Getter = static obj => ((Language)obj).Confidence,
                    Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                    IgnoreCondition = null,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = null,
                    PropertyName = "Confidence",
                    JsonPropertyName = null,
                    AttributeProviderFactory = static () => typeof(Language).GetProperty("Confidence", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
                })
            };
            return properties;
        }

        /// <summary>
        /// Writes the object straight to the Utf8JsonWriter using the PropName_code and
        /// PropName_confidence names rather than walking the property list.
        /// </summary>
        private void LanguageSerializeHandler(Utf8JsonWriter writer, Language value)
        {
            writer.WriteStartObject();
            string __value_code = value.Code;
            // A null Code is left out entirely, so the output has no code member instead of a JSON
            // null.
            if (__value_code != null)
            {
                writer.WriteString(PropName_code, __value_code);
            }

            int __value_confidence = value.Confidence;
            // Zero, the int default, is skipped: Confidence 75 writes a number, while 0 writes
            // nothing and reads back as 0 anyway.
            if (!global::System.Collections.Generic.EqualityComparer<int>.Default.Equals(default, __value_confidence))
            {
                writer.WriteNumber(PropName_confidence, __value_confidence);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// IsMemberInitializer marks both values as initializer assignments rather than real
        /// constructor arguments; Position is the index into the args array the creator receives.
        /// </summary>
        private static JsonParameterInfoValues[] LanguageCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                // Only Code is nullable here, which matches the null check when writing.
                Name = "Code",
                ParameterType = typeof(string),
                Position = 0,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new JsonParameterInfoValues
            {
                Name = "Confidence",
                ParameterType = typeof(int),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true,
            }
        };

        /// <summary>
        /// The first read asks Options for the type info and stores it in _Nested; later reads
        /// reuse the cached instance.
        /// </summary>
        public JsonTypeInfo<Nested> Nested => _Nested ??= (JsonTypeInfo<Nested>)Options.GetTypeInfo(typeof(Nested));

        private JsonTypeInfo<Nested> Create_Nested(JsonSerializerOptions options)
        {
            // When a converter registered at runtime handles Nested, its type info is used as is
            // and none of the object metadata below is built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<Nested>(options, out JsonTypeInfo<Nested> jsonTypeInfo))
            {
                // ObjectCreator is null, so reading always uses the parameterized creator. Indexes
                // 0 to 16 must line up with NestedCtorParamInit, or a cast such as (int)args[0]
                // fails. SandboxStatus is the only value cast to a nullable type.
                var objectInfo = new JsonObjectInfoValues<Nested>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new Nested
                    {
                        Rts = (int)args[0],
                        ExtractedFile = (string)args[1],
                        ArchiveLevel = (int)args[2],
                        Result = (AntimalwareResult)args[3],
                        ThreatType = (string)args[4],
                        ThreatName = (string)args[5],
                        PrefilterResult = (PreFilterResult)args[6],
                        PrefilterFileType = (PreFilterFileType)args[7],
                        Sha256 = (string)args[8],
                        Size = (int)args[9],
                        Objflags = (global::System.Collections.Generic.List<AntimalwareScanObjectFlag>)args[10],
                        ParanoidDetection = (ParanoidDetection)args[11],
                        SandboxStatus = (global::System.Nullable<SandboxStatus>)args[12],
                        SandboxSubmissionId = (string)args[13],
                        SandboxError = (string)args[14],
                        SandboxResult = (string)args[15],
                        Yara = (NestedYara)args[16]
                    },
                    PropertyMetadataInitializer = _ => NestedPropInit(options),
                    ConstructorParameterMetadataInitializer = NestedCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(Nested).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, Array.Empty<Type>(), null),
                    SerializeHandler = NestedSerializeHandler
                };
                // Builds the final type info from the creator, the property and parameter
                // initializers and NestedSerializeHandler.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<Nested>(options, objectInfo);
                // Null leaves number handling unset on this type, so the options-level setting
                // applies.
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both paths, including the runtime-converter one, so the info records this
            // context as the resolver that produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
