/*
 * Supplies System.Text.Json metadata for the Bitdefender response model: the AttachmentFlag enum,
 * read and written as strings, and the BitdefenderResponse, Brand and Language objects. Each
 * public type-info property fetches its metadata once from Options and caches it in a backing
 * field. Each Create_ method first defers to a converter registered at runtime in the options.
 * Otherwise it builds metadata from three parts: a property initializer, a constructor-parameter
 * initializer, and a fast-path serialize handler that skips null references, default values and
 * zero integers. On read, objects are rebuilt from a positional argument array, so argument
 * indexes, property order and parameter positions must stay in step.
 */
#pragma warning disable

namespace EvdaDor.Bitdender.Client
{
    internal partial class BitdefenderJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the type info for AttachmentFlag as a plain value wrapped by a string enum
        /// converter. Values are written as enum member names rather than their underlying numbers,
        /// and names are expected back when reading.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.AttachmentFlag> Create_AttachmentFlag(global::System.Text.Json.JsonSerializerOptions options)
        {
            // If the options already carry a converter that handles AttachmentFlag, that
            // converter's type info is used as is and the string enum setup below is skipped.
            // Attaching a converter at runtime therefore overrides the string form.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.AttachmentFlag>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.AttachmentFlag> jsonTypeInfo))
            {
                global::System.Text.Json.Serialization.JsonConverter converter = ExpandConverter(typeof(global::EvdaDor.Bitdender.Client.AttachmentFlag), new global::System.Text.Json.Serialization.JsonStringEnumConverter<global::EvdaDor.Bitdender.Client.AttachmentFlag>(), options, true);
                // CreateValueInfo treats the enum as a single JSON value handled wholly by the
                // converter, with no per-property metadata.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<global::EvdaDor.Bitdender.Client.AttachmentFlag>(options, converter);
            }
            // Set on both branches, so a type info that came from a runtime converter is also
            // marked as produced by this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// The first access asks Options for the BitdefenderResponse metadata and stores the result
        /// in _BitdefenderResponse. Later reads return the cached instance without going back to
        /// the options.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.BitdefenderResponse> BitdefenderResponse => _BitdefenderResponse ?? (_BitdefenderResponse = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.BitdefenderResponse>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse)));

        /// <summary>
        /// Assembles object metadata for BitdefenderResponse from the creator delegate,
        /// BitdefenderResponsePropInit, BitdefenderResponseCtorParamInit and
        /// BitdefenderResponseSerializeHandler. A converter registered in the options still takes
        /// precedence over all of these.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.BitdefenderResponse> Create_BitdefenderResponse(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.BitdefenderResponse>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.BitdefenderResponse> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.BitdefenderResponse>
                {
                    // With no parameterless creator, deserialization always goes through the
                    // argument-array creator below. Every property value is gathered first and
                    // then assigned in one object initializer.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::EvdaDor.Bitdender.Client.BitdefenderResponse
                    {
                        // Each args slot is indexed by the Position given in
                        // BitdefenderResponseCtorParamInit. For example, slot 3 is Yara and slot 7
                        // is ErrorCode. Reordering either list without the other would cast values
                        // into the wrong properties. The Timing and int casts unbox, so those
                        // slots need a boxed value rather than null.
                        Antimalware = (global::EvdaDor.Bitdender.Client.Antimalware?)args[0],
                        Antispam = (global::EvdaDor.Bitdender.Client.Antispam?)args[1],
                        Prefilter = (global::EvdaDor.Bitdender.Client.Prefilter?)args[2],
                        Yara = (global::EvdaDor.Bitdender.Client.Yara?)args[3],
                        Timing = (global::EvdaDor.Bitdender.Client.Timing)args[4],
                        Status = (string)args[5],
                        ErrorMsg = (string)args[6],
                        ErrorCode = (int)args[7],
                    },
                    PropertyMetadataInitializer = _ => BitdefenderResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = BitdefenderResponseCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = BitdefenderResponseSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.BitdefenderResponse>(options, objectInfo);
                // A null NumberHandling sets no per-type number handling, so the handling
                // configured in the options is used.
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Returns the eight property descriptors in the same order as the creator's argument
        /// slots: Antimalware, Antispam, Prefilter, Yara, Timing, Status, ErrorMsg, ErrorCode. The
        /// array size must match the number of descriptors filled in.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] BitdefenderResponsePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var props = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[8];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.Antimalware?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Antimalware,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Antimalware",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Antimalware", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::EvdaDor.Bitdender.Client.Antimalware?), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            // Wraps the descriptor into a JsonPropertyInfo bound to the same options as the rest
            // of this type.
            props[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.Antimalware?>(options, info0);


            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.Antispam?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Antispam,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Antispam",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Antispam", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::EvdaDor.Bitdender.Client.Antispam?), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.Antispam?>(options, info1);


            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.Prefilter?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Prefilter,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Prefilter",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Prefilter", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::EvdaDor.Bitdender.Client.Prefilter?), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.Prefilter?>(options, info2);


            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.Yara?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Yara,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Yara",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Yara", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::EvdaDor.Bitdender.Client.Yara?), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.Yara?>(options, info3);


            // Timing is the one member typed without a nullable annotation among the four nested
            // results. Its parameter entry marks it as not nullable, and the writer compares it
            // with default instead of null.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::EvdaDor.Bitdender.Client.Timing>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Timing,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Timing",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Timing", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(global::EvdaDor.Bitdender.Client.Timing), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::EvdaDor.Bitdender.Client.Timing>(options, info4);


            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).Status,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Status",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("Status", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info5);


            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).ErrorMsg,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "ErrorMsg",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("ErrorMsg", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info6);


            // ErrorCode is a plain int. On the write path it is skipped when zero, so zero and
            // absent look the same in the JSON produced here.
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)obj).ErrorCode,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "ErrorCode",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.BitdefenderResponse).GetProperty("ErrorCode", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info7);


            return props;
        }

        /// <summary>
        /// Writes one JSON object with members in a fixed order, leaving out any that hold null or
        /// default. For example, a response with only Status "ok" set and ErrorCode 0 becomes an
        /// object with just the status member. The PropName_ fields supply the pre-encoded member
        /// names.
        /// </summary>
        private void BitdefenderResponseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::EvdaDor.Bitdender.Client.BitdefenderResponse value)
        {
            writer.WriteStartObject();

            // Each member is read once into a local, so the getter runs a single time for both the
            // null test and the write.
            global::EvdaDor.Bitdender.Client.Antimalware? __value_Antimalware = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Antimalware;
            if (__value_Antimalware != null)
            {
                writer.WritePropertyName(PropName_antimalware);
                // Nested objects are written through their own NullableAntimalware type info, so
                // whatever metadata or converter that info resolves to also applies here.
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Antimalware, NullableAntimalware);
            }
            global::EvdaDor.Bitdender.Client.Antispam? __value_Antispam = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Antispam;
            if (__value_Antispam != null)
            {
                writer.WritePropertyName(PropName_antispam);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Antispam, NullableAntispam);
            }
            global::EvdaDor.Bitdender.Client.Prefilter? __value_Prefilter = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Prefilter;
            if (__value_Prefilter != null)
            {
                writer.WritePropertyName(PropName_prefilter);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Prefilter, NullablePrefilter);
            }
            global::EvdaDor.Bitdender.Client.Yara? __value_Yara = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Yara;
            if (__value_Yara != null)
            {
                writer.WritePropertyName(PropName_yara);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Yara, NullableYara);
            }
            global::EvdaDor.Bitdender.Client.Timing __value_Timing = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Timing;
            // EqualityComparer default equality decides whether Timing is written. A Timing equal
            // to default is omitted entirely, and a reader then sees no timing member at all.
            if (!global::System.Collections.Generic.EqualityComparer<global::EvdaDor.Bitdender.Client.Timing>.Default.Equals(default, __value_Timing))
            {
                writer.WritePropertyName(PropName_timing);
                // Timing is written by calling TimingSerializeHandler directly on the same writer,
                // rather than through JsonSerializer and a type info.
                TimingSerializeHandler(writer, __value_Timing);
            }
            string __value_Status = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).Status;
            if (__value_Status != null)
            {
                // WriteString writes the member name and string value together. Null strings never
                // reach this call, because of the check above.
                writer.WriteString(PropName_status, __value_Status);
            }
            string __value_ErrorMsg = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).ErrorMsg;
            if (__value_ErrorMsg != null)
            {
                writer.WriteString(PropName_errorMsg, __value_ErrorMsg);
            }
            int __value_ErrorCode = ((global::EvdaDor.Bitdender.Client.BitdefenderResponse)value).ErrorCode;
            // A zero ErrorCode is left out, so a response whose code is 0 produces no errorCode
            // member.
            if (__value_ErrorCode != 0)
            {
                writer.WriteNumber(PropName_errorCode, __value_ErrorCode);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the eight values the creator receives, keyed by Position. IsMemberInitializer
        /// true marks each as an initializer-assigned property rather than a real constructor
        /// parameter. IsNullable is false only for Timing and ErrorCode, matching the unboxing
        /// casts in the creator.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] BitdefenderResponseCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "Antimalware",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.Antimalware?),
                Position = 0,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Antispam",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.Antispam?),
                Position = 1,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Prefilter",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.Prefilter?),
                Position = 2,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Yara",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.Yara?),
                Position = 3,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Timing",
                ParameterType = typeof(global::EvdaDor.Bitdender.Client.Timing),
                Position = 4,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Status",
                ParameterType = typeof(string),
                Position = 5,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ErrorMsg",
                ParameterType = typeof(string),
                Position = 6,
                IsNullable = true,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "ErrorCode",
                ParameterType = typeof(int),
                Position = 7,
                IsNullable = false,
                IsMemberInitializer = true,
            },
        };

        /// <summary>
        /// Lazily fetches and caches the Brand metadata in _Brand, in the same way as the
        /// BitdefenderResponse property.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Brand> Brand => _Brand ?? (_Brand = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Brand>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.Brand)));

        /// <summary>
        /// Builds Brand metadata with an argument-array creator over two slots. Like the other
        /// Create_ methods, it yields to a runtime converter when the options have one for Brand.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Brand> Create_Brand(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.Brand>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Brand> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.Brand>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::EvdaDor.Bitdender.Client.Brand
                    {
                        // Slot 0 is unboxed to int and slot 1 cast to string, matching Position 0
                        // and 1 in BrandCtorParamInit. Swapping them would fail the unboxing cast.
                        Id = (int)args[0],
                        Name = (string)args[1],
                    },
                    PropertyMetadataInitializer = _ => BrandPropInit(options),
                    ConstructorParameterMetadataInitializer = BrandCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.Brand).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = BrandSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.Brand>(options, objectInfo);
                // Leaves number handling for Brand to the options.
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Returns the Id and Name descriptors in slot order. The array length of two must equal
        /// the number filled in.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] BrandPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var props = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.Brand),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.Brand)obj).Id,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.Brand).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(int), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info0);


            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::EvdaDor.Bitdender.Client.Brand),
                Converter = null,
                Getter = static obj => ((global::EvdaDor.Bitdender.Client.Brand)obj).Name,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,                PropertyName = "Name",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.Brand).GetProperty("Name", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null),
            };

            props[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);


            return props;
        }

        /// <summary>
        /// Writes Brand as an object with id then name, skipping each when it is at its default.
        /// For example, Id 0 with Name null writes an empty object.
        /// </summary>
        private void BrandSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::EvdaDor.Bitdender.Client.Brand value)
        {
            writer.WriteStartObject();

            int __value_Id = ((global::EvdaDor.Bitdender.Client.Brand)value).Id;
            // A zero Id is omitted, so on the write path zero and missing look the same.
            if (__value_Id != 0)
            {
                writer.WriteNumber(PropName_id, __value_Id);
            }
            string __value_Name = ((global::EvdaDor.Bitdender.Client.Brand)value).Name;
            // A null Name is left out rather than written as a JSON null.
            if (__value_Name != null)
            {
                writer.WriteString(PropName_name, __value_Name);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Gives positions 0 and 1 for Id and Name. Id is marked non-nullable because the creator
        /// unboxes it as int.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] BrandCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "Id",
                ParameterType = typeof(int),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true,
            },
            new()
            {
                Name = "Name",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = true,
                IsMemberInitializer = true,
            },
        };

        /// <summary>
        /// Lazily fetches and caches the Language metadata in _Language on first access.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Language> Language => _Language ?? (_Language = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Language>)Options.GetTypeInfo(typeof(global::EvdaDor.Bitdender.Client.Language)));

        /// <summary>
        /// Builds Language metadata with a two-slot argument-array creator, unless a runtime
        /// converter for Language is present in the options.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Language> Create_Language(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::EvdaDor.Bitdender.Client.Language>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::EvdaDor.Bitdender.Client.Language> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::EvdaDor.Bitdender.Client.Language>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::EvdaDor.Bitdender.Client.Language
                    {
                        // Code takes slot 0 as a string and Confidence takes slot 1 as an unboxed
                        // int. The Position values in LanguageCtorParamInit must agree with this
                        // order.
                        Code = (string)args[0],
                        Confidence = (int)args[1],
                    },
                    PropertyMetadataInitializer = _ => LanguagePropInit(options),
                    ConstructorParameterMetadataInitializer = LanguageCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::EvdaDor.Bitdender.Client.Language).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = LanguageSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::EvdaDor.Bitdender.Client.Language>(options, objectInfo);
                // No type-level number handling is set, so the options decide how Confidence is
                // read and written.
                jsonTypeInfo.NumberHandling = null;
            }

            // Marks the result as coming from this context on both branches, the converter path
            // included.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
#pragma warning restore
