/*
 * Describes two record-like types, VersionedData and WebSocketBaseMessage, to System.Text.Json so
 * they can be read and written without reflection, and exposes cached metadata for the WebSocket
 * message types. Each type gets an array of property descriptors whose getters read the object and
 * whose setters throw, plus an ordered list of constructor parameters. Deserialization therefore
 * fills objects only through their constructors, and the parameter positions must line up with the
 * argument indices the creator lambda reads. VersionedData also has a direct serialize handler,
 * while WebSocketBaseMessage leaves writing to its property descriptors. The public type-info
 * properties resolve lazily through Options and cache the result in backing fields.
 */
using System.Text.Json.Serialization;
using WebSocketBridge;

namespace Brireno {

	internal partial class JsonContext : JsonSerializerContext, System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver {

		/// <summary>
		/// Builds the two property descriptors for VersionedData, Version at index 0 and Data at
		/// index 1; the getters are used when writing, and because the setters throw, reading
		/// depends on VersionedDataCtorParamInit supplying matching constructor parameters.
		/// </summary>
		private static System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] VersionedDataPropInit(System.Text.Json.JsonSerializerOptions options)
		{
			var properties = new System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

			// Converter and NumberHandling are null, so the uint is handled by whatever converter
			// and number settings the options provide.
			var info0 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<uint>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(VersionedData),
				Converter = null,
				Getter = static obj => ((VersionedData)obj).Version,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Version",
				JsonPropertyName = null
			};

			properties[0] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<uint>(options, info0);

			var info1 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(VersionedData),
				Converter = null,
				Getter = static obj => ((VersionedData)obj).Data,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "Data",
				JsonPropertyName = null
			};

			properties[1] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

			return properties;
		}

		/// <summary>
		/// Writes a VersionedData straight to the writer instead of walking the property
		/// descriptors; for example Version 3 with Data "x" gives an object holding the number 3
		/// followed by the string "x".
		/// </summary>
		private void VersionedDataSerializeHandler(System.Text.Json.Utf8JsonWriter writer, VersionedData value)
		{
			// A null reference is written as a JSON null literal rather than an empty object.
			if (value == null)
			{
				writer.WriteNullValue();
				return;
			}

			writer.WriteStartObject();

			// The order of these calls fixes the order in the output: Version first, then Data.
			writer.WriteNumber(PropName_Version, value.Version);
			writer.WriteString(PropName_Data, value.Data);

			writer.WriteEndObject();
		}

		/// <summary>
		/// Lists the constructor parameters by name and position; the names match the property
		/// names so JSON members can be bound to arguments, and Position is the index at which each
		/// value is passed.
		/// </summary>
		private static System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] VersionedDataCtorParamInit()
		{
			return new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
			{
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					// HasDefaultValue is false on both parameters, so DefaultValue is not offered
					// as a declared default.
					Name = "Version",
					ParameterType = typeof(uint),
					Position = 0,
					HasDefaultValue = false,
					DefaultValue = default(uint)
				},
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					Name = "Data",
					ParameterType = typeof(string),
					Position = 1,
					HasDefaultValue = false,
					DefaultValue = null
				}
			};
		}

		/// <summary>
		/// Lazily fetches and caches the metadata for WebSocketBaseMessage; the first access goes
		/// through Options.GetTypeInfo and later ones return the stored field.
		/// </summary>
		public System.Text.Json.Serialization.Metadata.JsonTypeInfo<WebSocketBaseMessage> WebSocketBaseMessage
		{
			// There is no lock, so two threads reading first at once may both resolve the
			// metadata, and the field keeps whichever assignment lands last.
			get => _WebSocketBaseMessage ?? (_WebSocketBaseMessage = (System.Text.Json.Serialization.Metadata.JsonTypeInfo<WebSocketBaseMessage>)Options.GetTypeInfo(typeof(global::WebSocketBridge.WebSocketBaseMessage)));
		}

		/// <summary>
		/// Produces the metadata for WebSocketBaseMessage, taking the one from a runtime custom
		/// converter when the helper reports one for these options and building object metadata
		/// otherwise.
		/// </summary>
		private System.Text.Json.Serialization.Metadata.JsonTypeInfo<WebSocketBaseMessage> Create_WebSocketBaseMessage(System.Text.Json.JsonSerializerOptions options)
		{
			if (!TryGetTypeInfoForRuntimeCustomConverter<global::WebSocketBridge.WebSocketBaseMessage>(options, out System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::WebSocketBridge.WebSocketBaseMessage> jsonTypeInfo))
			{
				var objectInfo = new System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::WebSocketBridge.WebSocketBaseMessage>()
				{
					// ObjectCreator is null because the type is built only through its
					// five-argument constructor; the lambda reads args by index, so args[3] must
					// hold a WebSocketClientError, while args[2] and args[4] are passed on as
					// plain objects.
					ObjectCreator = null,
					ObjectWithParameterizedConstructorCreator = static args => new global::WebSocketBridge.WebSocketBaseMessage((string)args[0], (string)args[1], args[2], (global::WebSocketBridge.WebSocketClientError)args[3], args[4]),
					PropertyMetadataInitializer = _ => WebSocketBaseMessagePropInit(options),
					ConstructorParameterMetadataInitializer = WebSocketBaseMessageCtorParamInit,
					SerializeHandler = null,
				};

				// With SerializeHandler left null, writing this type goes through the descriptors
				// from WebSocketBaseMessagePropInit rather than a direct writer like the one
				// VersionedData has.
				jsonTypeInfo = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::WebSocketBridge.WebSocketBaseMessage>(options, objectInfo);
				jsonTypeInfo.NumberHandling = null;
			}

			// Set on both paths, including the converter case, so the resulting metadata records
			// this context as its resolver.
			jsonTypeInfo.OriginatingResolver = this;
			return jsonTypeInfo;
		}

		/// <summary>
		/// Builds five descriptors in the order id, method, params, error, result, mirroring the
		/// constructor parameter positions 0 to 4.
		/// </summary>
		private static System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] WebSocketBaseMessagePropInit(System.Text.Json.JsonSerializerOptions options)
		{
			var properties = new System.Text.Json.Serialization.Metadata.JsonPropertyInfo[5];

			var info0 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::WebSocketBridge.WebSocketBaseMessage),
				Converter = null,
				Getter = static obj => ((global::WebSocketBridge.WebSocketBaseMessage)obj).id,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "id",
				JsonPropertyName = null
			};

			properties[0] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

			var info1 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::WebSocketBridge.WebSocketBaseMessage),
				Converter = null,
				Getter = static obj => ((global::WebSocketBridge.WebSocketBaseMessage)obj).method,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "method",
				JsonPropertyName = null
			};

			properties[1] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

			// params is typed object, so on write System.Text.Json uses the value's runtime type,
			// and on read it arrives by default as a JsonElement rather than a concrete type.
			var info2 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::WebSocketBridge.WebSocketBaseMessage),
				Converter = null,
				Getter = static obj => ((global::WebSocketBridge.WebSocketBaseMessage)obj).@params,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "params",
				JsonPropertyName = null
			};

			properties[2] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info2);

			// error is serialized with the WebSocketClientError metadata resolved from the same
			// options, the type also exposed by the WebSocketClientError property below.
			var info3 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::WebSocketBridge.WebSocketClientError>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::WebSocketBridge.WebSocketBaseMessage),
				Converter = null,
				Getter = static obj => ((global::WebSocketBridge.WebSocketBaseMessage)obj).error,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "error",
				JsonPropertyName = null
			};

			properties[3] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::WebSocketBridge.WebSocketClientError>(options, info3);

			// result is typed object like params, so the same runtime-type writing and JsonElement
			// reading apply to it.
			var info4 = new System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object>()
			{
				IsProperty = true,
				IsPublic = true,
				IsVirtual = false,
				DeclaringType = typeof(global::WebSocketBridge.WebSocketBaseMessage),
				Converter = null,
				Getter = static obj => ((global::WebSocketBridge.WebSocketBaseMessage)obj).result,
				Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
				IgnoreCondition = null,
				HasJsonInclude = false,
				IsExtensionData = false,
				NumberHandling = null,
				PropertyName = "result",
				JsonPropertyName = null
			};

			properties[4] = System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info4);

			return properties;
		}

		/// <summary>
		/// Must stay in step with the args indices used by
		/// ObjectWithParameterizedConstructorCreator; moving a parameter here without changing the
		/// lambda would hand a value to the wrong cast, for example a string reaching the
		/// WebSocketClientError cast at index 3.
		/// </summary>
		private static System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] WebSocketBaseMessageCtorParamInit()
		{
			return new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
			{
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					// JSON member names are matched to these names when binding arguments;
					// "params" is the JSON spelling of the member accessed as @params in C#.
					Name = "id",
					ParameterType = typeof(string),
					Position = 0,
					HasDefaultValue = false,
					DefaultValue = null
				},
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					Name = "method",
					ParameterType = typeof(string),
					Position = 1,
					HasDefaultValue = false,
					DefaultValue = null
				},
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					Name = "params",
					ParameterType = typeof(object),
					Position = 2,
					HasDefaultValue = false,
					DefaultValue = null
				},
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					Name = "error",
					ParameterType = typeof(global::WebSocketBridge.WebSocketClientError),
					Position = 3,
					HasDefaultValue = false,
					DefaultValue = null
				},
				new System.Text.Json.Serialization.Metadata.JsonParameterInfoValues()
				{
					Name = "result",
					ParameterType = typeof(object),
					Position = 4,
					HasDefaultValue = false,
					DefaultValue = null
				}
			};
		}

		/// <summary>
		/// Uses the same lazy, unlocked caching as the WebSocketBaseMessage property, for the error
		/// type carried inside messages.
		/// </summary>
		public System.Text.Json.Serialization.Metadata.JsonTypeInfo<WebSocketClientError> WebSocketClientError
		{
			get => _WebSocketClientError ?? (_WebSocketClientError = (System.Text.Json.Serialization.Metadata.JsonTypeInfo<WebSocketClientError>)Options.GetTypeInfo(typeof(global::WebSocketBridge.WebSocketClientError)));
		}
	}
}
