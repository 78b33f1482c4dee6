using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

namespace Brireno
{
    /// <summary>
    /// Provides a collection of pre-generated JSON serialization metadata optimized for optimal performance.
    /// </summary>
    [JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
    [JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
    [JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.ContentType))]
    [JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry))]
    [JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem))]
    [JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource))]
    [JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardItemRepresentation))]
    [JsonSerializable(typeof(Dictionary<string, string>))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
    [JsonSerializable(typeof(InterBrirenoPipe.Message))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]
    [JsonSerializable(typeof(IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
    [JsonSerializable(typeof(IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
    [JsonSerializable(typeof(IPC.Client.Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
    [JsonSerializable(typeof(IPC.Client.Hotkey.GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
    [JsonSerializable(typeof(IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
    [JsonSerializable(typeof(IPC.Client.Settings.GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
    [JsonSerializable(typeof(IPC.Client.System.HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Applications.ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.PasteableEntry))]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.PasteableItem))]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.PasteableRepresentation))]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.PasteTarget))]
    [JsonSerializable(typeof(IPC.Handlers.Clipboard.PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
    [JsonSerializable(typeof(IPC.Handlers.Hotkey.EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Hotkey.RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Hotkey.RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Hotkey.UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Hotkey.UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Media.SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Brireno.UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Releases.PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Settings.MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Settings.OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.Settings.WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
    [JsonSerializable(typeof(IPC.Handlers.System.OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
    [JsonSerializable(typeof(NodeBackend.StdinConfig))]
    [JsonSerializable(typeof(NodeBackend.LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
    [JsonSerializable(typeof(VersionedData))]
    [JsonSerializable(typeof(WebViewWindowAppearance))]
    [JsonSerializable(typeof(WebView2Bridge.HandleOAuthCallbackParams))]
    [JsonSerializable(typeof(WebView2Bridge.RecordKeyboardEventParams))]
    [JsonSerializable(typeof(WebView2Bridge.WebSocketErrorResponse))]
    [JsonSerializable(typeof(WebView2Bridge.WebSocketSuccessResponse))]
    [JsonSerializable(typeof(WebView2Bridge.WebViewMessage))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketBaseMessage))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketClientMessage))]
    [JsonSerializable(typeof(LogEventData[]))]
    [GeneratedCode("System.Text.Json.SourceGeneration", "8.0.12.31117")]
    internal partial class JsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        private void IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutputSerializeHandler(Utf8JsonWriter writer, IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Output value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WritePropertyName(PropName_items);
            ItemArraySerializeHandler(writer, value.items);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutputCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                Name = "items",
                ParameterType = typeof(IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Item[]),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };

        public JsonTypeInfo<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input> IPCHandlersFileSystemOpenFileRequestHandlerInput
        {
            get => _IPCHandlersFileSystemOpenFileRequestHandlerInput ??= (JsonTypeInfo<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input>)Options.GetTypeInfo(typeof(IPC.Handlers.FileSystem.OpenFileRequestHandler.Input));
        }

        private JsonTypeInfo<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input> Create_IPCHandlersFileSystemOpenFileRequestHandlerInput(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input>(options, out JsonTypeInfo<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input> jsonTypeInfo))
            {
                JsonObjectInfoValues<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new IPC.Handlers.FileSystem.OpenFileRequestHandler.Input((string)args[0],(string)args[1]),
                    PropertyMetadataInitializer = _ => IPCHandlersFileSystemOpenFileRequestHandlerInputPropInit(options),
                    ConstructorParameterMetadataInitializer = IPCHandlersFileSystemOpenFileRequestHandlerInputCtorParamInit,
                    SerializeHandler = IPCHandlersFileSystemOpenFileRequestHandlerInputSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<IPC.Handlers.FileSystem.OpenFileRequestHandler.Input>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] IPCHandlersFileSystemOpenFileRequestHandlerInputPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[2];
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(IPC.Handlers.FileSystem.OpenFileRequestHandler.Input),
                Converter = null,
                Getter = static obj => ((IPC.Handlers.FileSystem.OpenFileRequestHandler.Input)obj).path,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "path",
                JsonPropertyName = null
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            var info1 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(IPC.Handlers.FileSystem.OpenFileRequestHandler.Input),
                Converter = null,
                Getter = static obj => ((IPC.Handlers.FileSystem.OpenFileRequestHandler.Input)obj).app,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "app",
                JsonPropertyName = null
            };
            properties[1] = JsonMetadataServices.CreatePropertyInfo(options, info1);
            return properties;
        }
        private void IPCHandlersFileSystemOpenFileRequestHandlerInputSerializeHandler(Utf8JsonWriter writer, IPC.Handlers.FileSystem.OpenFileRequestHandler.Input value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(PropName_path, value.path);
            writer.WriteString(PropName_app, value.app);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] IPCHandlersFileSystemOpenFileRequestHandlerInputCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                Name = "path",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            },
            new JsonParameterInfoValues
            {
                Name = "app",
                ParameterType = typeof(string),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };

        public JsonTypeInfo<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input> IPCHandlersFileSystemPlaceInTrashRequestHandlerInput
        {
            get => _IPCHandlersFileSystemPlaceInTrashRequestHandlerInput ??= (JsonTypeInfo<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input>)Options.GetTypeInfo(typeof(IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input));
        }

        private JsonTypeInfo<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input> Create_IPCHandlersFileSystemPlaceInTrashRequestHandlerInput(JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input>(options, out JsonTypeInfo<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input> jsonTypeInfo))
            {
                JsonObjectInfoValues<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input((string)args[0]),
                    PropertyMetadataInitializer = _ => IPCHandlersFileSystemPlaceInTrashRequestHandlerInputPropInit(options),
                    ConstructorParameterMetadataInitializer = IPCHandlersFileSystemPlaceInTrashRequestHandlerInputCtorParamInit,
                    SerializeHandler = IPCHandlersFileSystemPlaceInTrashRequestHandlerInputSerializeHandler
                };

                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        private static JsonPropertyInfo[] IPCHandlersFileSystemPlaceInTrashRequestHandlerInputPropInit(JsonSerializerOptions options)
        {
            var properties = new JsonPropertyInfo[1];
            var info0 = new JsonPropertyInfoValues<string>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input),
                Converter = null,
                Getter = static obj => ((IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input)obj).path,
                Setter = static (obj, value) => throw new System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "path",
                JsonPropertyName = null
            };
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);
            return properties;
        }

        private void IPCHandlersFileSystemPlaceInTrashRequestHandlerInputSerializeHandler(Utf8JsonWriter writer, IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            writer.WriteString(PropName_path, value.path);
            writer.WriteEndObject();
        }

        private static JsonParameterInfoValues[] IPCHandlersFileSystemPlaceInTrashRequestHandlerInputCtorParamInit() => new JsonParameterInfoValues[]
        {
            new JsonParameterInfoValues
            {
                Name = "path",
                ParameterType = typeof(string),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null
            }
        };
    }
}
