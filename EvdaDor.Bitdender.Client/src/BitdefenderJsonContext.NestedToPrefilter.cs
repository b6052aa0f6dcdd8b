/*
 * Supplies System.Text.Json contract metadata for the Bitdefender client's scan result types: the
 * constructor-parameter table for the nested scan entry, plus NestedYara, ParanoidDetection,
 * ParanoidDetectionCategory and Prefilter. Each public type-info property resolves its metadata
 * once through Options.GetTypeInfo and caches it in a backing field. The Create_ methods build
 * that metadata. Each first lets a converter registered on the options take over. Only otherwise
 * does it assemble object or value metadata from property initializers, constructor-parameter
 * tables and a direct serialize handler. Types with init-only members are read through a creator
 * that takes an argument array ordered by the parameter table, so the positions in the two must
 * stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

#pragma warning disable CS8618
#pragma warning disable IL3050
#pragma warning disable IL2026

namespace EvdaDor.Bitdender.Client
{
    internal partial class BitdefenderJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        /// <summary>
        /// Lists the 17 members, at positions 0 through 16, that the parameterized creator for the
        /// nested scan entry fills from its argument array. Every entry is flagged
        /// IsMemberInitializer, so each one names an init-set property matched against a JSON
        /// member, not a real constructor argument. Position must equal the index the creator reads
        /// from args. Inserting an entry therefore means renumbering every later entry and the
        /// creator's reads to match.
        /// </summary>
        private static JsonParameterInfoValues[] NestedCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                // ParameterType must match the declared type of the Rts property, because the
                // value that arrives at this position is unboxed to that type.
                Name = "Rts",
                ParameterType = typeof(int),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ExtractedFile",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ArchiveLevel",
                ParameterType = typeof(int),
                Position = 2,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Result",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.AntimalwareResult),
                Position = 3,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ThreatType",
                ParameterType = typeof(string),
                Position = 4,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ThreatName",
                ParameterType = typeof(string),
                Position = 5,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "PrefilterResult",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.PreFilterResult),
                Position = 6,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "PrefilterFileType",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.PreFilterFileType),
                Position = 7,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Sha256",
                ParameterType = typeof(string),
                Position = 8,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Size",
                ParameterType = typeof(int),
                Position = 9,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Objflags",
                ParameterType = typeof(global::System.Collections.Generic.List<global::EvdaDor.Bitdender.Client.AntimalwareScanObjectFlag>),
                Position = 10,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ParanoidDetection",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection),
                Position = 11,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "SandboxStatus",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.SandboxStatus?),
                Position = 12,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "SandboxSubmissionId",
                ParameterType = typeof(string),
                Position = 13,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "SandboxError",
                ParameterType = typeof(string),
                Position = 14,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "SandboxResult",
                ParameterType = typeof(string),
                Position = 15,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Yara",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.NestedYara),
                Position = 16,
                IsNullable = false,
                IsMemberInitializer = true,
            },
        };
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::EvdaDor.Bitdender.Client.NestedYara> NestedYara
        {
            // On first read the metadata is fetched through Options.GetTypeInfo, cast to the typed
            // form and stored in _NestedYara, so later reads skip the lookup. The cast throws if
            // the lookup returns metadata for a different type.
            get => _NestedYara ?? (_NestedYara = (JsonTypeInfo<global::EvdaDor.Bitdender.Client.NestedYara>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.NestedYara)));
        }

        /// <summary>
        /// NestedYara has init-only properties, so there is no parameterless ObjectCreator.
        /// Deserialization builds the object in one step from the argument array described by
        /// NestedYaraCtorParamInit.
        /// </summary>
        private JsonTypeInfo<global::EvdaDor.Bitdender.Client.NestedYara> Create_NestedYara(JsonSerializerOptions options)
        {
            // If the options supply a custom converter for NestedYara, metadata wrapping that
            // converter comes back here and the whole block below is skipped. For such options the
            // property list and the serialize handler have no effect.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.NestedYara>(options, out JsonTypeInfo<global::EvdaDor.Bitdender.Client.NestedYara> jsonTypeInfo))
            {
                // PropertyMetadataInitializer and ConstructorAttributeProviderFactory are lambdas,
                // so the property list and the reflection lookup of the parameterless constructor
                // run only when the library asks for them.
                JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.NestedYara> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::EvdaDor.Bitdender.Client.NestedYara()
                    {
                        // args[0] and args[1] follow the Position values in
                        // NestedYaraCtorParamInit. Swapping the positions on only one side would
                        // make the unboxing cast to YaraStatus fail on a string and throw
                        // InvalidCastException.
                        Status = (global::EvdaDor.Bitdender.Client.YaraStatus)args[0],
                        Match = (string)args[1],
                    },
                    PropertyMetadataInitializer = _ => NestedYaraPropInit(options),
                    ConstructorParameterMetadataInitializer = NestedYaraCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.NestedYara).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = NestedYaraSerializeHandler,
                };

                // CreateObjectInfo combines the creator, property initializer, parameter table and
                // serialize handler into one contract bound to these options.
                jsonTypeInfo =
                JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.NestedYara>(options, objectInfo);
                // A null NumberHandling sets no override for this type, so the options' own
                // number-handling setting applies.
                jsonTypeInfo.NumberHandling = null;
            }

            // This is set on both the converter path and the object path, so the returned metadata
            // always records this context as its originating resolver.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Returns Status at index 0 and Match at index 1. The array size of 2 must match the
        /// number of slots filled below.
        /// </summary>
        private static JsonPropertyInfo[] NestedYaraPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            // Status is readable through the getter, but its setter throws because the property is
            // init-only. On deserialization its value reaches the object only through the
            // parameterized creator.
            var info0 = new JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.YaraStatus>()
            {
                // These flags describe the property as declared. AttributeProviderFactory finds
                // the property by name and type through reflection, and only when attributes are
                // requested.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.NestedYara),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.NestedYara)obj).Status,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Status",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.NestedYara)
                .GetProperty("Status",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(global::EvdaDor.Bitdender.Client.YaraStatus), global::System.Array.Empty<global::System.Type>(), null),
            };

            // Converter is null, so the converter for YaraStatus comes from the options when the
            // description is bound here.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.YaraStatus>(options, info0);

            // Match follows the same pattern as Status, typed as string, with a setter that also
            // throws.
            var info1 = new JsonPropertyInfoValues<string>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.NestedYara),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.NestedYara)obj).Match,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Match",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.NestedYara)
                .GetProperty("Match",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            return properties;
        }

        /// <summary>
        /// Writes a NestedYara straight to the writer instead of walking the property metadata.
        /// Member names come from the PropName_status and PropName_match fields, not from
        /// PropertyName above, so changing a JSON name means changing those fields. For example,
        /// Status None with Match "x" writes an object holding only the match member, and Status
        /// None with Match null writes an empty object.
        /// </summary>
        private void NestedYaraSerializeHandler(Utf8JsonWriter writer, global::EvdaDor.Bitdender.Client.NestedYara value)
        {
            writer.WriteStartObject();

            global::EvdaDor.Bitdender.Client.YaraStatus status = value.Status;
            // Status is left out when it equals YaraStatus.None, so a reader sees a missing member
            // rather than an explicit None.
            if (EvdaDor.Bitdender.Client.YaraStatus.None != status)
            {
                writer.WritePropertyName(PropName_status);
                // The enum is written through this context's YaraStatus metadata, so the converter
                // that metadata carries decides its JSON form.
                JsonSerializer.Serialize(writer, status, this.YaraStatus);
            }

            string? match = value.Match;
            // A null Match is left out instead of being written as JSON null.
            if (match != null)
            {
                writer.WriteString(PropName_match, match);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Positions 0 and 1 are the indexes the NestedYara creator reads. Both entries are init
        /// members matched by name, and only Match is marked nullable.
        /// </summary>
        private static JsonParameterInfoValues[] NestedYaraCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                Name = "Status",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.YaraStatus),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Match",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = true,
                IsMemberInitializer = true,
            },
        };
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetection> ParanoidDetection
        {
            // Cached in _ParanoidDetection after the first lookup through Options, the same way as
            // the other type-info properties.
            get => _ParanoidDetection ?? (_ParanoidDetection = (JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetection>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection)));
        }

        /// <summary>
        /// Unlike NestedYara, ParanoidDetection has settable properties. It is created with the
        /// parameterless constructor and then filled through each setter, so it needs no
        /// constructor-parameter table and no parameterized creator.
        /// </summary>
        private JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetection> Create_ParanoidDetection(JsonSerializerOptions options)
        {
            // A converter registered on the options for ParanoidDetection takes precedence over
            // the object description below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.ParanoidDetection>(options, out JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetection> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.ParanoidDetection> objectInfo = new()
                {
                    ObjectCreator = static () => new global::EvdaDor.Bitdender.Client.ParanoidDetection(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => ParanoidDetectionPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = ParanoidDetectionSerializeHandler,
                };

                jsonTypeInfo =
                JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.ParanoidDetection>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Describes Name, Category, MinLevel and HeurId at indexes 0 to 3, each with a working
        /// getter and setter.
        /// </summary>
        private static JsonPropertyInfo[] ParanoidDetectionPropInit(JsonSerializerOptions options)
        {
            // The size of 4 must equal the number of descriptions stored below.
            var properties = new JsonPropertyInfo[4];

            var info0 = new JsonPropertyInfoValues<string>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).Name,
                Setter = static (obj, value) => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).Name = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Name",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection)
                .GetProperty("Name",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            // Category's Converter is null, so the options choose its converter when the property
            // is bound.
            var info1 = new JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).Category,
                Setter = static (obj, value) => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).Category = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Category",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection)
                .GetProperty("Category",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>(options, info1);

            // MinLevel and HeurId are plain ints. When their JSON member is absent the setter is
            // not called, so the new instance keeps whatever value it already had.
            var info2 = new JsonPropertyInfoValues<int>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).MinLevel,
                Setter = static (obj, value) => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).MinLevel = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "MinLevel",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection)
                .GetProperty("MinLevel",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[2] = JsonMetadataServices.CreatePropertyInfo<int>(options, info2);

            var info3 = new JsonPropertyInfoValues<int>()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).HeurId,
                Setter = static (obj, value) => ((global::EvdaDor.Bitdender.Client.ParanoidDetection)obj).HeurId = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "HeurId",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.ParanoidDetection)
                .GetProperty("HeurId",
                    global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic |
                    global::System.Reflection.BindingFlags.Instance, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
            };

            properties[3] = JsonMetadataServices.CreatePropertyInfo<int>(options, info3);

            return properties;
        }

        /// <summary>
        /// Writes a ParanoidDetection directly. A null reference becomes JSON null; otherwise each
        /// member is written only when it differs from its empty value. For example, Name "x",
        /// Category None, MinLevel 0 and HeurId 7 produce an object with just the name and heurId
        /// members, named by the PropName_ fields.
        /// </summary>
        private void ParanoidDetectionSerializeHandler(Utf8JsonWriter writer, global::EvdaDor.Bitdender.Client.ParanoidDetection? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                // Returning here keeps the null case from opening an object.
                return;
            }
            writer.WriteStartObject();

            string? name = value.Name;
            // A null Name is omitted.
            if (name != null)
            {
                writer.WriteString(PropName_name, name);
            }

            global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory category = value.Category;
            // A None category is omitted. Any other value is written through this context's
            // ParanoidDetectionCategory metadata, whose converter decides the JSON form.
            if (EvdaDor.Bitdender.Client.ParanoidDetectionCategory.None != category)
            {
                writer.WritePropertyName(PropName_category);
                JsonSerializer.Serialize(writer, category, this.ParanoidDetectionCategory);
            }

            int minLevel = value.MinLevel;
            // Zero counts as unset here: a MinLevel of 0 is not written, so a reader cannot tell
            // an explicit 0 from an absent member.
            if (0 != minLevel)
            {
                writer.WriteNumber(PropName_minLevel, minLevel);
            }

            int heurId = value.HeurId;
            // HeurId follows the same rule: 0 is dropped, while values such as -1 or 5 are
            // written.
            if (0 != heurId)
            {
                writer.WriteNumber(PropName_heurId, heurId);
            }

            writer.WriteEndObject();
        }
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory> ParanoidDetectionCategory
        {
            get => _ParanoidDetectionCategory ?? (_ParanoidDetectionCategory = (JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory)));
        }

        /// <summary>
        /// Builds value metadata for the ParanoidDetectionCategory enum, so it is read and written
        /// as a single JSON token with no properties or creators.
        /// </summary>
        private JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory> Create_ParanoidDetectionCategory(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>(options, out JsonTypeInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory> jsonTypeInfo))
            {
                // JsonStringEnumConverter makes the enum appear as its member-name string rather
                // than a number. ExpandConverter turns it into the converter actually used for
                // this type under these options.
                JsonConverter converter = ExpandConverter(typeof(global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory), new JsonStringEnumConverter<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>(), options, true);
                // CreateValueInfo wraps only the converter, because an enum has no members to
                // describe.
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::EvdaDor.Bitdender.Client.ParanoidDetectionCategory>(options, converter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::EvdaDor.Bitdender.Client.Prefilter> Prefilter
        {
            get => _Prefilter ?? (_Prefilter = (JsonTypeInfo<global::EvdaDor.Bitdender.Client.Prefilter>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.Prefilter)));
        }

        /// <summary>
        /// Like NestedYara, Prefilter has no parameterless creator, so each instance is built in
        /// one step from a nine-entry argument array.
        /// </summary>
        private JsonTypeInfo<global::EvdaDor.Bitdender.Client.Prefilter> Create_Prefilter(JsonSerializerOptions options)
        {
            // As with the other types, a converter registered on the options replaces the object
            // description entirely.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.Prefilter>(options, out JsonTypeInfo<global::EvdaDor.Bitdender.Client.Prefilter> jsonTypeInfo))
            {
                JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.Prefilter> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::EvdaDor.Bitdender.Client.Prefilter()
                    {
                        // args[0] to args[8] must follow the positions in PrefilterCtorParamInit:
                        // Status, Timing, Source, FileType, Result, NestedResult,
                        // SandboxSubmissionId, SandboxStatus, SandboxResult. Result and
                        // NestedResult share the PreFilterResult type. Swapping their indexes
                        // would still unbox without error, but it would silently assign each value
                        // to the other member.
                        Status = (global::EvdaDor.Bitdender.Client.Status)args[0],
                        Timing = (int)args[1],
                        Source = (global::EvdaDor.Bitdender.Client.Source)args[2],
                        FileType = (global::EvdaDor.Bitdender.Client.PreFilterFileType)args[3],
                        Result = (global::EvdaDor.Bitdender.Client.PreFilterResult)args[4],
                        NestedResult = (global::EvdaDor.Bitdender.Client.PreFilterResult)args[5],
                        SandboxSubmissionId = (string)args[6],
                        SandboxStatus = (global::EvdaDor.Bitdender.Client.SandboxStatus)args[7],
                        SandboxResult = (string)args[8],
                    },
                    PropertyMetadataInitializer = _ => PrefilterPropInit(options),
                    ConstructorParameterMetadataInitializer = PrefilterCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.Prefilter).GetConstructor(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Public, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = PrefilterSerializeHandler,
                };

                // The resulting contract pairs this creator with PrefilterPropInit for property
                // metadata and PrefilterSerializeHandler for writing.
                jsonTypeInfo =
                JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.Prefilter>(options, objectInfo);
                // No type-level number-handling override is set, so the options' setting applies
                // to Timing and the other numeric members.
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
