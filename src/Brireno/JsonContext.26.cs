/*
 * Supplies System.Text.Json source-generated metadata for the file-system IPC request inputs, with
 * the CS8618 warning turned off for this code. Each public property lazily caches a JsonTypeInfo
 * that it obtains from Options. Each Create_ method builds that metadata unless a runtime custom
 * converter takes over. The metadata links a constructor-based creator, a property initializer, a
 * constructor-parameter initializer and a direct serialize handler, so reading and writing the
 * single "path" member needs no reflection.
 */
#pragma warning disable CS8618

namespace Brireno;

using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

using BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput = global::Brireno.IPC.Handlers.FileSystem.RevealFileRequestHandler.Input;
using BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput = global::Brireno.IPC.Handlers.FileSystem.ShowFileInfoRequestHandler.Input;
using BrirenoIPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput = global::Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Input;

internal partial class JsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    public JsonTypeInfo<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput> IPCHandlersFileSystemRevealFileRequestHandlerInput
    {
        // The ??= stores the first resolved instance in the backing field, so later reads skip the
        // Options lookup and return that same object.
        get => _IPCHandlersFileSystemRevealFileRequestHandlerInput ??= (JsonTypeInfo<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput>)Options.GetTypeInfo(typeof(BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput));
    }

    private JsonTypeInfo<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput> Create_IPCHandlersFileSystemRevealFileRequestHandlerInput(JsonSerializerOptions options)
    {
        // If a converter registered in options at runtime handles this type, its type info is used
        // as is, and none of the generated object metadata below is built.
        if (!TryGetTypeInfoForRuntimeCustomConverter<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput>(options, out JsonTypeInfo<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput> jsonTypeInfo))
        {
            JsonObjectInfoValues<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput> objectInfo = new JsonObjectInfoValues<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput>
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = args => new BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput((string)args[0]),
                PropertyMetadataInitializer = _ => IPCHandlersFileSystemRevealFileRequestHandlerInputPropInit(options),
                ConstructorParameterMetadataInitializer = IPCHandlersFileSystemRevealFileRequestHandlerInputCtorParamInit,
                SerializeHandler = IPCHandlersFileSystemRevealFileRequestHandlerInputSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput>(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }

        // Set on both branches, so even a converter-based type info is marked as coming from this
        // context.
        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private static JsonPropertyInfo[] IPCHandlersFileSystemRevealFileRequestHandlerInputPropInit(JsonSerializerOptions options)
    {
        // Sized for exactly one member, path.
        var props = new JsonPropertyInfo[1];

        // The getter reads path for serialization. The setter always throws because path is
        // init-only; its value is supplied through the constructor during deserialization instead.
        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput),
            Converter = default,
            Getter = static obj => ((BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput)obj).path,
            Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "path",
            JsonPropertyName = null
        };

        // The options are passed in so the property info is bound to the same serializer settings
        // as its owning type.
        props[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        return props;
    }

    private void IPCHandlersFileSystemRevealFileRequestHandlerInputSerializeHandler(Utf8JsonWriter writer, BrirenoIPCHandlersFileSystemRevealFileRequestHandlerInput value)
    {
        // A null input is written as a JSON null literal rather than as an empty object.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // Produces {"path":"a.txt"} for a path of "a.txt"; the pre-encoded property name avoids
        // escaping the name on every call.
        writer.WriteString(PropName_path, value.path);
        writer.WriteEndObject();
    }

    private static JsonParameterInfoValues[] IPCHandlersFileSystemRevealFileRequestHandlerInputCtorParamInit() => new JsonParameterInfoValues[]
    {
        new JsonParameterInfoValues
        {
            // This name must match the property name "path", or the JSON value would not bind to
            // the constructor argument.
            Name = "path",
            ParameterType = typeof(string),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null
        }
    };

    public JsonTypeInfo<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput> IPCHandlersFileSystemShowFileInfoRequestHandlerInput
    {
        // Same caching pattern as the RevealFile accessor: the first access resolves through
        // Options and later accesses return the stored instance.
        get => _IPCHandlersFileSystemShowFileInfoRequestHandlerInput ??= (JsonTypeInfo<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput>)Options.GetTypeInfo(typeof(BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput));
    }

    private JsonTypeInfo<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput> Create_IPCHandlersFileSystemShowFileInfoRequestHandlerInput(JsonSerializerOptions options)
    {
        // As for RevealFile, a runtime custom converter for this type replaces the generated
        // metadata.
        if (!TryGetTypeInfoForRuntimeCustomConverter<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput>(options, out JsonTypeInfo<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput> jsonTypeInfo))
        {
            JsonObjectInfoValues<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput> objectInfo = new JsonObjectInfoValues<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput>
            {
                ObjectCreator = null,
                ObjectWithParameterizedConstructorCreator = args => new BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput((string)args[0]),
                PropertyMetadataInitializer = _ => IPCHandlersFileSystemShowFileInfoRequestHandlerInputPropInit(options),
                ConstructorParameterMetadataInitializer = IPCHandlersFileSystemShowFileInfoRequestHandlerInputCtorParamInit,
                SerializeHandler = IPCHandlersFileSystemShowFileInfoRequestHandlerInputSerializeHandler
            };

            jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput>(options, objectInfo);
            jsonTypeInfo.NumberHandling = default;
        }

        jsonTypeInfo.OriginatingResolver = this;
        return jsonTypeInfo;
    }

    private static JsonPropertyInfo[] IPCHandlersFileSystemShowFileInfoRequestHandlerInputPropInit(JsonSerializerOptions options)
    {
        var props = new JsonPropertyInfo[1];

        var info0 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput),
            Converter = default,
            Getter = static obj => ((BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput)obj).path,
            Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
            IgnoreCondition = default,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = default,
            PropertyName = "path",
            JsonPropertyName = null
        };

        props[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
        return props;
    }

    private void IPCHandlersFileSystemShowFileInfoRequestHandlerInputSerializeHandler(Utf8JsonWriter writer, BrirenoIPCHandlersFileSystemShowFileInfoRequestHandlerInput value)
    {
        // A null input becomes a JSON null literal.
        if (value is null)
        {
            writer.WriteNullValue();
            return;
        }

        writer.WriteStartObject();
        // The same shape as RevealFile's output, a single "path" string member.
        writer.WriteString(PropName_path, value.path);
        writer.WriteEndObject();
    }

    private static JsonParameterInfoValues[] IPCHandlersFileSystemShowFileInfoRequestHandlerInputCtorParamInit() => new JsonParameterInfoValues[]
    {
        new JsonParameterInfoValues
        {
            // This name must match "path" so the JSON value binds to constructor position 0.
            Name = "path",
            ParameterType = typeof(string),
            Position = 0,
            HasDefaultValue = false,
            DefaultValue = null
        }
    };

    public JsonTypeInfo<BrirenoIPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput> IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput
    {
        // Same lazy cached lookup through Options for the open-file-dialog input; its metadata is
        // not built by any method shown here.
        get => _IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput ??= (JsonTypeInfo<BrirenoIPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput>)Options.GetTypeInfo(typeof(BrirenoIPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput));
    }
}
