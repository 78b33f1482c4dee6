using Brireno.HostAPI.ClipboardHistory.ClipboardData;
using Brireno.IPC.Client.Auth;
using Brireno.IPC.Client.Clipboard;
using Brireno.IPC.Client.Hotkey;
using Brireno.IPC.Client.Indexer;
using Brireno.IPC.Client.Settings;
using Brireno.IPC.Client.System;
using Brireno.IPC.Handlers.Applications;
using Brireno.IPC.Handlers.Clipboard;
using Brireno.IPC.Handlers.FileSystem;
using Brireno.IPC.Handlers.Hotkey;
using Brireno.IPC.Handlers.Media;
using Brireno.IPC.Handlers.Brireno;
using Brireno.IPC.Handlers.Releases;
using Brireno.IPC.Handlers.Settings;
using Brireno.IPC.Handlers.System;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Brireno
{
    internal partial class JsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private static JsonPropertyInfo[] AppActionPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[3];

            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Brireno.HostAPI.AppActions.AppActions.AppAction),
                Converter = null,
                Getter = static obj => ((global::Brireno.HostAPI.AppActions.AppActions.AppAction)obj).id,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "id",
                JsonPropertyName = null
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, info0);

            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Brireno.HostAPI.AppActions.AppActions.AppAction),
                Converter = null,
                Getter = static obj => ((global::Brireno.HostAPI.AppActions.AppActions.AppAction)obj).description,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "description",
                JsonPropertyName = null
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, info1);

            var info2 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Brireno.HostAPI.AppActions.AppActions.AppAction),
                Converter = null,
                Getter = static obj => ((global::Brireno.HostAPI.AppActions.AppActions.AppAction)obj).icon,
                Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "icon",
                JsonPropertyName = null
            };
            properties[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, info2);

            return properties;
        }

        private void AppActionSerializeHandler(Utf8JsonWriter writer, global::Brireno.HostAPI.AppActions.AppActions.AppAction? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            writer.WriteString(PropName_id, value.id);
            writer.WriteString(PropName_description, value.description);
            writer.WriteString(PropName_icon, value.icon);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] AppActionCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                Name = "id",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "description",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new()
            {
                Name = "icon",
                ParameterType = typeof(string),
                Position = 2,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };

        public JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType> ContentType
        {
            get => _ContentType ??= (JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType>)Options.GetTypeInfo(typeof(global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType));
        }

        private JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType> Create_ContentType(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType>(options, out JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType> jsonTypeInfo))
            {
                jsonTypeInfo = JsonMetadataServices.CreateValueInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType>(options, JsonMetadataServices.GetEnumConverter<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType>(options));
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        public JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry> HostClipboardEntry
        {
            get => _HostClipboardEntry ??= (JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry>)Options.GetTypeInfo(typeof(global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry));
        }

        private JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry> Create_HostClipboardEntry(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry>(options, out JsonTypeInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry(
                        (global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem[])args[0],
                        (string[])args[1],
                        (global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource)args[2]),
                    PropertyMetadataInitializer = _ => HostClipboardEntryPropInit(options),
                    ConstructorParameterMetadataInitializer = HostClipboardEntryCtorParamInit,
                    SerializeHandler = HostClipboardEntrySerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
