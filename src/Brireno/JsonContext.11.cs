/*
 * Registers Brireno's clipboard, inter-process pipe, IPC handler, WebView bridge and logging types
 * with System.Text.Json, so they can be serialized without runtime reflection, and builds the
 * metadata for some of them. Public accessors such as EntryArray resolve a type's JsonTypeInfo
 * through Options.GetTypeInfo and cache it in a private nullable field, so each is resolved at
 * most once per context instance in single-threaded use. The Create_ methods first defer to any
 * converter the caller registered at runtime, and otherwise build object or array metadata. That
 * metadata points at SerializeHandler methods that write JSON directly with a Utf8JsonWriter.
 * Nested handlers call each other: the Entry array handler writes one element at a time through
 * the Entry handler.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Collections.Generic;

namespace Brireno
{
    // Output is compact (no indentation), public fields are included as well as properties, and
    // Default mode builds both metadata and direct-write handlers. Many registered types share
    // simple names such as Input, Output or ContentType, so TypeInfoPropertyName gives each
    // accessor a distinct name; for example AppNodeConfig for App.NodeConfig.
    [JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
    [JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType))]
    [JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry))]
    [JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem))]
    [JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource))]
    [JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardItemRepresentation))]
    [JsonSerializable(typeof(Dictionary<string, string>))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(Brireno.InterBrirenoPipe.BringBrirenoToFront))]
    [JsonSerializable(typeof(Brireno.InterBrirenoPipe.Message))]
    [JsonSerializable(typeof(Brireno.InterBrirenoPipe.BrirenoOAuthData))]
    [JsonSerializable(typeof(Brireno.InterBrirenoPipe.BrirenoCliData))]
    [JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Settings.GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.System.HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableEntry))]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableItem))]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableRepresentation))]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteTarget))]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Media.SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Releases.PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.System.OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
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
    [global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "8.0.12.31117")]
    internal partial class JsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        // Cache behind EntryArray; stays null until that property is first read.
        private JsonTypeInfo<Brireno.IPC.Client.Indexer.UpdateInput.Entry[]>? _EntryArray;
        // Cache behind IPCClientSettingsGetGeneralSettingsOutput; stays null until first read.
        private JsonTypeInfo<Brireno.IPC.Client.Settings.GetGeneralSettingsOutput>? _IPCClientSettingsGetGeneralSettingsOutput;

        public JsonTypeInfo<Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType> ContentType { get; }

        // The name "field0" is encoded once and reused, so each serialization writes the
        // already-escaped property name instead of encoding the string again.
        private static readonly global::System.Text.Json.JsonEncodedText PropName_field0 = global::System.Text.Json.JsonEncodedText.Encode("field0");

        // Describes the single ulong member field0 of the indexer entry ContentType, for use when
        // the type is read through metadata. The member appears in JSON under that exact name,
        // because JsonPropertyName is null and no naming policy is configured.
        private static JsonPropertyInfo[] IPCClientIndexerUpdateInputEntryContentTypePropInit(JsonSerializerOptions options)
        {
            // Sized to 1 because ContentType exposes exactly one serialized member.
            var properties = new JsonPropertyInfo[1];

            // A null Converter selects the default ulong handling. The Setter uses Unsafe.Unbox
            // because obj is a boxed value type: a plain cast would assign to a copy, while Unbox
            // gives a reference into the box, so the write lands in the object being deserialized.
            var info0 = new JsonPropertyInfoValues<ulong>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(IPC.Client.Indexer.UpdateInput.Entry.ContentType),
                Converter = null,
                Getter = static (obj) => ((IPC.Client.Indexer.UpdateInput.Entry.ContentType)obj).field0,
                Setter = static (obj, value) => Unsafe.Unbox<IPC.Client.Indexer.UpdateInput.Entry.ContentType>(obj).field0 = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "field0",
                JsonPropertyName = null
            };

            // CreatePropertyInfo binds the description to these options, so settings such as
            // number handling come from the caller's JsonSerializerOptions.
            properties[0] = JsonMetadataServices.CreatePropertyInfo(options, info0);

            return properties;
        }

        // Direct writer for ContentType. It needs no null branch because the Unbox setter above
        // shows it is a value type. For example, field0 = 3 is written as {"field0":3}.
        private void IPCClientIndexerUpdateInputEntryContentTypeSerializeHandler(Utf8JsonWriter writer, Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType value)
        {
            writer.WriteStartObject();
            // WriteNumber emits the ulong unquoted, so the full ulong range (up to
            // 18446744073709551615) round-trips exactly in the JSON text.
            writer.WriteNumber(PropName_field0, ((Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType)value).field0);

            writer.WriteEndObject();
        }

        // The first read resolves through Options.GetTypeInfo and stores the result, and later
        // reads return the stored instance. Two threads racing on the first read may both resolve,
        // and the last assignment wins.
        public JsonTypeInfo<Brireno.IPC.Client.Indexer.UpdateInput.Entry[]> EntryArray => _EntryArray ??= (JsonTypeInfo<Brireno.IPC.Client.Indexer.UpdateInput.Entry[]>)Options.GetTypeInfo(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry[]));

        // Builds metadata for an array of indexer entries, preferring a caller-supplied converter
        // when one exists.
        private JsonTypeInfo<Brireno.IPC.Client.Indexer.UpdateInput.Entry[]> Create_EntryArray(JsonSerializerOptions options)
        {
            // If the options carry a converter for Entry[] added at runtime, that converter's type
            // info is returned. The fast-path handler below is then not used, so custom converters
            // keep priority over the built-in writer.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]>(options, out JsonTypeInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]> jsonTypeInfo))
            {
                // ObjectCreator is null because an array has no parameterless constructor. The
                // array metadata factory handles building arrays when reading.
                var objectInfo = new JsonCollectionInfoValues<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]>
                {
                    ObjectCreator = null,
                    SerializeHandler = EntryArraySerializeHandler
                };

                // Element reads and writes resolve the Entry type info from the same options, so
                // both directions stay consistent with the per-entry handler.
                jsonTypeInfo = JsonMetadataServices.CreateArrayInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry>(options, objectInfo);
                // Default number handling means numbers inside the array must be JSON numbers, not
                // quoted strings.
                jsonTypeInfo.NumberHandling = default;
            }

            // Set on both branches, including the runtime-converter one, so the returned info
            // always reports this context as its resolver.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Writes an array of entries without going through converters, delegating each element to
        // the Entry handler.
        private void EntryArraySerializeHandler(Utf8JsonWriter writer, global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]? value)
        {
            // A null array becomes JSON null rather than an empty array, so callers can tell "no
            // list" from "empty list".
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            // An empty array reaches here and produces [], because the loop body never runs.
            writer.WriteStartArray();

            // Elements are written in index order. With two entries the output is [ {first},
            // {second} ], each object coming from the Entry handler.
            for (int i = 0; i < value.Length; i++)
            {
                IPCClientIndexerUpdateInputEntrySerializeHandler(writer, value[i]);
            }

            writer.WriteEndArray();
        }

        // Same lazy, cached resolution as EntryArray, for the general-settings result type.
        public JsonTypeInfo<Brireno.IPC.Client.Settings.GetGeneralSettingsOutput> IPCClientSettingsGetGeneralSettingsOutput => _IPCClientSettingsGetGeneralSettingsOutput ??= (JsonTypeInfo<Brireno.IPC.Client.Settings.GetGeneralSettingsOutput>)Options.GetTypeInfo(typeof(Brireno.IPC.Client.Settings.GetGeneralSettingsOutput));

        // Builds metadata for GetGeneralSettingsOutput, which is read through its six-argument
        // constructor rather than property setters.
        private JsonTypeInfo<Brireno.IPC.Client.Settings.GetGeneralSettingsOutput> Create_IPCClientSettingsGetGeneralSettingsOutput(JsonSerializerOptions options)
        {
            // As with the array, a converter registered at runtime wins over the metadata and
            // handler built below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.IPC.Client.Settings.GetGeneralSettingsOutput>(options, out JsonTypeInfo<global::Brireno.IPC.Client.Settings.GetGeneralSettingsOutput> jsonTypeInfo))
            {
                var objectInfo = new JsonObjectInfoValues<global::Brireno.IPC.Client.Settings.GetGeneralSettingsOutput>
                {
                    // ObjectCreator is null, so reading always goes through the parameterized
                    // constructor. Its args array is cast positionally as bool, string, bool,
                    // bool, string, string. The order from
                    // IPCClientSettingsGetGeneralSettingsOutputCtorParamInit must match these six
                    // positions, or a cast throws InvalidCastException while reading.
                    // PropertyMetadataInitializer ignores its argument and uses the options
                    // captured from this method.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new Brireno.IPC.Client.Settings.GetGeneralSettingsOutput((bool)args[0], (string)args[1], (bool)args[2], (bool)args[3], (string)args[4], (string)args[5]),
                    PropertyMetadataInitializer = _ => IPCClientSettingsGetGeneralSettingsOutputPropInit(options),
                    ConstructorParameterMetadataInitializer = IPCClientSettingsGetGeneralSettingsOutputCtorParamInit,
                    SerializeHandler = IPCClientSettingsGetGeneralSettingsOutputSerializeHandler
                };

                // The resulting info combines the constructor path for reading and the direct
                // SerializeHandler for writing.
                jsonTypeInfo = JsonMetadataServices.CreateObjectInfo<global::Brireno.IPC.Client.Settings.GetGeneralSettingsOutput>(options, objectInfo);
                // Default number handling: numeric members must arrive as JSON numbers.
                jsonTypeInfo.NumberHandling = default;
            }

            // Marks this context as the resolver that produced the info, on both branches.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
