/*
 * Supplies System.Text.Json metadata and fast-path writers for InteropCertificates.Data,
 * BringBrirenoToFront and Message inside the JsonContext resolver. The public properties cache a
 * JsonTypeInfo that they fetch through Options.GetTypeInfo. The Create_ methods build that
 * JsonTypeInfo from the PropInit, CtorParamInit and SerializeHandler helpers, unless the options
 * already supply a runtime converter for the type. The serialize handlers write JSON straight to a
 * Utf8JsonWriter with fixed property names, which skips per-property metadata lookups. Property
 * and constructor-parameter arrays are positional, so their order must match the types' members
 * and constructors.
 */
#nullable enable
#pragma warning disable CS0162 // Unreachable code
#pragma warning disable CS0219 // Variable is assigned but never used
#pragma warning disable CS8563 // The nullability of the field doesn't match the 'JsonTypeInfo.CreateObjectWithArgs' delegate

namespace Brireno
{
    internal partial class JsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds the five property descriptors for InteropCertificates.Data, each with static
        /// getter and setter lambdas that cast the boxed object back to Data. This avoids
        /// reflection when reading or writing members.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] DataPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The array size must equal the number of descriptors filled in below. Adding a
            // property means growing this array and adding another index.
            var propInfos = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[5];

            // Converter = null and NumberHandling = default leave converter choice and number
            // handling to the options passed in. JsonPropertyName = null keeps the CLR name
            // "ExpirationDate" as the JSON key.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.DateTime>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::InteropCertificates.Data),
                Converter = null,
                Getter = static obj => ((global::InteropCertificates.Data)obj).ExpirationDate,
                Setter = static (obj, value) => ((global::InteropCertificates.Data)obj).ExpirationDate = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ExpirationDate",
                JsonPropertyName = null
            };

            // CreatePropertyInfo binds the descriptor to these options, so the resulting entry is
            // only valid for the same JsonSerializerOptions instance.
            propInfos[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.DateTime>(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::InteropCertificates.Data),
                Converter = null,
                Getter = static obj => ((global::InteropCertificates.Data)obj).CertificatesPassword,
                Setter = static (obj, value) => ((global::InteropCertificates.Data)obj).CertificatesPassword = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CertificatesPassword",
                JsonPropertyName = null
            };

            // The password is a plain string property; like the others, it has no ignore
            // condition, so it is written whenever the object is written.
            propInfos[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<byte[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::InteropCertificates.Data),
                Converter = null,
                Getter = static obj => ((global::InteropCertificates.Data)obj).CaCertificate,
                Setter = static (obj, value) => ((global::InteropCertificates.Data)obj).CaCertificate = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CaCertificate",
                JsonPropertyName = null
            };

            // The three certificate properties share the byte[] type. Their converter comes from
            // the options, which in System.Text.Json encodes byte arrays as Base64 strings.
            propInfos[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<byte[]>(options, info2);

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<byte[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::InteropCertificates.Data),
                Converter = null,
                Getter = static obj => ((global::InteropCertificates.Data)obj).ServerCertificate,
                Setter = static (obj, value) => ((global::InteropCertificates.Data)obj).ServerCertificate = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ServerCertificate",
                JsonPropertyName = null
            };

            propInfos[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<byte[]>(options, info3);

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<byte[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::InteropCertificates.Data),
                Converter = null,
                Getter = static obj => ((global::InteropCertificates.Data)obj).ClientCertificate,
                Setter = static (obj, value) => ((global::InteropCertificates.Data)obj).ClientCertificate = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ClientCertificate",
                JsonPropertyName = null
            };

            propInfos[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<byte[]>(options, info4);
            // The returned order (expiration, password, CA, server, client) matches the order in
            // which DataSerializeHandler writes the members.
            return propInfos;
        }

        /// <summary>
        /// Fast-path writer that emits Data as one JSON object without going through the property
        /// descriptors. It must be kept in step with DataPropInit whenever a property is added,
        /// renamed or removed.
        /// </summary>
        private void DataSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::InteropCertificates.Data value)
        {
            // A null Data is written as a JSON null literal instead of an empty object.
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // WriteString with a DateTime writes an ISO 8601 text value, for example
            // "2030-01-31T00:00:00", not a number.
            writer.WriteString(PropName_ExpirationDate, value.ExpirationDate);
            writer.WriteString(PropName_CertificatesPassword, value.CertificatesPassword);
            // The byte arrays go out as Base64 text; for example, the three bytes 1, 2, 3 become
            // "AQID".
            writer.WriteBase64String(PropName_CaCertificate, value.CaCertificate);
            writer.WriteBase64String(PropName_ServerCertificate, value.ServerCertificate);
            writer.WriteBase64String(PropName_ClientCertificate, value.ClientCertificate);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes Data's four constructor parameters. System.Text.Json matches each parameter to
        /// a property by name, case-insensitively, so "certificatesPassword" binds to
        /// CertificatesPassword. ExpirationDate has no parameter and is filled through its setter
        /// instead.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] DataCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                // Position is the index this parameter takes in the argument array passed to the
                // parameterized constructor delegate, so positions must follow the constructor's
                // declared order.
                Name = "certificatesPassword",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "caCertificate",
                ParameterType = typeof(byte[]),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "serverCertificate",
                ParameterType = typeof(byte[]),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "clientCertificate",
                ParameterType = typeof(byte[]),
                Position = 3,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };

        /// <summary>
        /// The JsonTypeInfo for <see cref="global::Brireno.InterBrirenoPipe.BringBrirenoToFront"/>.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.BringBrirenoToFront> BringBrirenoToFront
        {
            // Caches the metadata in _BringBrirenoToFront on first access. Options.GetTypeInfo
            // resolves the type through the options, and the cast is valid because the entry is
            // created for exactly this type.
            get => _BringBrirenoToFront ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.BringBrirenoToFront>)Options.GetTypeInfo(typeof(global::Brireno.InterBrirenoPipe.BringBrirenoToFront));
        }

        /// <summary>
        /// Builds the metadata for BringBrirenoToFront and ties it to the given options.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.BringBrirenoToFront> Create_BringBrirenoToFront(global::System.Text.Json.JsonSerializerOptions options)
        {
            // If the options carry a converter that handles this type, that converter's type info
            // is used and none of the object metadata below is built.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.InterBrirenoPipe.BringBrirenoToFront>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.BringBrirenoToFront> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Brireno.InterBrirenoPipe.BringBrirenoToFront>
                {
                    // The type is created with its parameterless constructor, so
                    // ObjectWithParameterizedConstructorCreator and the constructor parameter
                    // initializer stay null.
                    ObjectCreator = static () => new global::Brireno.InterBrirenoPipe.BringBrirenoToFront(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => BringBrirenoToFrontPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    SerializeHandler = BringBrirenoToFrontSerializeHandler
                };

                // CreateObjectInfo combines the creator, the lazily run property initializer and
                // the fast-path handler into one type info.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            // Both branches mark this context as the source of the metadata, including the
            // converter branch.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// BringBrirenoToFront contributes no serialized members, so its property list is empty.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] BringBrirenoToFrontPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // An empty array means deserialization ignores every JSON property for this type and
            // only runs the parameterless constructor.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[0];
            return properties;
        }


        /// <summary>
        /// Writes BringBrirenoToFront as null or as an empty object, since it has no members to
        /// emit.
        /// </summary>
        private void BringBrirenoToFrontSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Brireno.InterBrirenoPipe.BringBrirenoToFront value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // A non-null instance always produces {} with nothing between the braces.
            writer.WriteStartObject();

            writer.WriteEndObject();
        }

        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.Message> Message
        {
            // Same lazy caching as BringBrirenoToFront, stored in _Message.
            get => _Message ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.Message>)Options.GetTypeInfo(typeof(global::Brireno.InterBrirenoPipe.Message));
        }

        /// <summary>
        /// Builds the metadata for Message, which has no parameterless constructor and so must be
        /// built from constructor arguments.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.Message> Create_Message(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.InterBrirenoPipe.Message>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.InterBrirenoPipe.Message> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Brireno.InterBrirenoPipe.Message>
                {
                    // With ObjectCreator null, deserialization has to collect the values first and
                    // then call the two-argument constructor. The casts of args[0] and args[1] to
                    // string depend on MessageCtorParamInit listing exactly two string parameters
                    // at positions 0 and 1.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = new global::System.Func<object[], global::Brireno.InterBrirenoPipe.Message>(static args => new global::Brireno.InterBrirenoPipe.Message((string)args[0], (string)args[1])),
                    PropertyMetadataInitializer = _ => MessagePropInit(options),
                    ConstructorParameterMetadataInitializer = MessageCtorParamInit,
                    SerializeHandler = MessageSerializeHandler
                };

                // The property and constructor initializers run lazily, when the type info first
                // needs them.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            // As in Create_BringBrirenoToFront, the resolver is recorded on both branches before
            // the metadata is returned.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
