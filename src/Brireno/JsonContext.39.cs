/*
 * Supplies System.Text.Json contract metadata for two WebSocketBridge types: an error carrying a
 * message and a numeric code, and a message carrying an id, a method name and untyped params. Each
 * Create_ method first lets a converter registered at runtime in the options take over the type;
 * otherwise it builds object metadata from a property initializer and a constructor-parameter
 * list. Because no parameterless creator is set, deserialized objects are only ever built through
 * the constructor. The error type also gets a direct write handler, while the message type is
 * written from its property metadata. The public accessors cache the resolved metadata lazily per
 * context.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Brireno {
    internal partial class JsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::WebSocketBridge.WebSocketClientError> Create_WebSocketClientError(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter in the options for this type wins, and its metadata is returned as is,
            // skipping everything built below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::WebSocketBridge.WebSocketClientError>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::WebSocketBridge.WebSocketClientError> jsonTypeInfo))
            {
                // Deserialization collects constructor arguments into args in the Position order
                // declared by WebSocketClientErrorCtorParamInit, so args[0] is the message string
                // and args[1] the boxed int code, unboxed here.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::WebSocketBridge.WebSocketClientError> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::WebSocketBridge.WebSocketClientError((string)args[0], (int)args[1]),
                    PropertyMetadataInitializer = _ => WebSocketClientErrorPropInit(options),
                    ConstructorParameterMetadataInitializer = static () => WebSocketClientErrorCtorParamInit(),
                    SerializeHandler = WebSocketClientErrorSerializeHandler
                };

                // The two initializers are invoked by the library when it needs them; the property
                // initializer ignores its argument and uses the captured options.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::WebSocketBridge.WebSocketClientError>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            // Set on both branches so a converter-provided contract is still reported as coming
            // from this context.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Produces the readable members in the order message, code; the slot index is also the
        /// order in which they are written when this metadata drives serialization.
        /// </summary>
        private static JsonPropertyInfo[] WebSocketClientErrorPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];

            // The setter throws because values enter only through the constructor; if something
            // ever routes a value through this setter, deserialization fails with
            // InvalidOperationException instead of silently mutating the object.
            JsonPropertyInfoValues<string> propertyInfo0 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::WebSocketBridge.WebSocketClientError),
                Converter = null,
                Getter = static obj => ((global::WebSocketBridge.WebSocketClientError)obj).message,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "message",
                JsonPropertyName = null
            };

            // Uses the member name "message" as the JSON name since JsonPropertyName is null,
            // subject to any naming policy in options.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, propertyInfo0);

            // Same shape as the message entry, typed int so the number is read and written without
            // boxing through the getter.
            JsonPropertyInfoValues<int> propertyInfo1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::WebSocketBridge.WebSocketClientError),
                Converter = null,
                Getter = static obj => ((global::WebSocketBridge.WebSocketClientError)obj).code,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "code",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<int>(options, propertyInfo1);
            return properties;
        }

        /// <summary>
        /// Writes the object directly instead of walking the property metadata; key order matches
        /// the PropInit array: message, then code.
        /// </summary>
        private void WebSocketClientErrorSerializeHandler(Utf8JsonWriter writer, global::WebSocketBridge.WebSocketClientError value)
        {
            // A null reference becomes a JSON null literal rather than an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // PropName_message and PropName_code are field names held elsewhere in this class; a
            // null message string is written as a JSON null value.
            writer.WriteString(PropName_message, value.message);
            // The int is written as a plain JSON number; for example code 4001 yields "code":4001,
            // ignoring any number-handling option since this line writes it directly.
            writer.WriteNumber(PropName_code, value.code);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Names here must line up with the property names so incoming JSON keys can be bound to
        /// constructor arguments.
        /// </summary>
        private static JsonParameterInfoValues[] WebSocketClientErrorCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                // Position is the index into the args array read by the constructor creator in
                // Create_WebSocketClientError.
                Name = "message",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "code",
                ParameterType = typeof(int),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = default(int)
            }
        };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::WebSocketBridge.WebSocketClientMessage> WebSocketClientMessage => _WebSocketClientMessage ??= (JsonTypeInfo<global::WebSocketBridge.WebSocketClientMessage>)Options.GetTypeInfo(typeof(global::WebSocketBridge.WebSocketClientMessage));
        /// <summary>
        /// Same flow as the error contract, but with three constructor arguments and no direct
        /// write handler, so serialization falls back to the metadata from
        /// WebSocketClientMessagePropInit.
        /// </summary>
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::WebSocketBridge.WebSocketClientMessage> Create_WebSocketClientMessage(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A runtime converter for the message type replaces all metadata below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::WebSocketBridge.WebSocketClientMessage>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::WebSocketBridge.WebSocketClientMessage> jsonTypeInfo))
            {
                // args[2] is passed without a cast because the params parameter is object; read
                // from JSON it holds whatever the library produces for object, a JsonElement under
                // default options.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::WebSocketBridge.WebSocketClientMessage> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::WebSocketBridge.WebSocketClientMessage((string)args[0], (string)args[1], args[2]),
                    PropertyMetadataInitializer = _ => WebSocketClientMessagePropInit(options),
                    ConstructorParameterMetadataInitializer = static () => WebSocketClientMessageCtorParamInit(),
                    SerializeHandler = null
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::WebSocketBridge.WebSocketClientMessage>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            // Marks this context as the source of the contract regardless of which branch produced
            // it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        /// <summary>
        /// Order id, method, params sets the key order when the message is written through this
        /// metadata.
        /// </summary>
        private static JsonPropertyInfo[] WebSocketClientMessagePropInit(JsonSerializerOptions options)
        {
            // The array size must equal the number of slots filled below, or a null entry would
            // remain.
            var properties = new JsonPropertyInfo[3];

            JsonPropertyInfoValues<string> propertyInfo0 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::WebSocketBridge.WebSocketClientMessage),
                Converter = null,
                Getter = static obj => ((global::WebSocketBridge.WebSocketClientMessage)obj).id,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "id",
                JsonPropertyName = null
            };

            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, propertyInfo0);

            JsonPropertyInfoValues<string> propertyInfo1 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::WebSocketBridge.WebSocketClientMessage),
                Converter = null,
                Getter = static obj => ((global::WebSocketBridge.WebSocketClientMessage)obj).method,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "method",
                JsonPropertyName = null
            };

            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, propertyInfo1);

            // Typed object, so the value written is resolved by its runtime type at serialization
            // time rather than by a fixed contract.
            JsonPropertyInfoValues<object> propertyInfo2 = new()
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::WebSocketBridge.WebSocketClientMessage),
                Converter = null,
                Getter = static obj => ((global::WebSocketBridge.WebSocketClientMessage)obj).@params,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "params",
                JsonPropertyName = null
            };

            // Last slot filled; the array now holds all three property entries.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<object>(options, propertyInfo2);
            return properties;
        }

        /// <summary>
        /// Three entries whose positions 0 to 2 match args[0] through args[2] in the creator lambda
        /// above.
        /// </summary>
        private static JsonParameterInfoValues[] WebSocketClientMessageCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                // Each name must match its property entry so the incoming "id", "method" and
                // "params" keys reach the right constructor argument.
                Name = "id",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "method",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "params",
                ParameterType = typeof(object),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
        public JsonTypeInfo<global::WebView2Bridge.HandleOAuthCallbackParams> HandleOAuthCallbackParams => _HandleOAuthCallbackParams ??= (JsonTypeInfo<global::WebView2Bridge.HandleOAuthCallbackParams>)Options.GetTypeInfo(typeof(global::WebView2Bridge.HandleOAuthCallbackParams));
    }
}
