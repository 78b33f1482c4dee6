/*
 * Declares a System.Text.Json source-generated serializer context that produces compile-time
 * serialization metadata for the listed types, which span IPC client and handler inputs and
 * outputs, clipboard and certificate data, log events and WebView/WebSocket bridge messages. Code
 * elsewhere reads or writes these types through the generated JsonContext.Default properties
 * rather than through runtime reflection. Each property is named after its type, or after the
 * given TypeInfoPropertyName, for example JsonContext.Default.Message or
 * JsonContext.Default.IPCClientAuthGetUserOutput. A type missing from this list has no metadata in
 * the context, so any new payload type must be registered here before it can be serialized through
 * the context. The using directives exist so that the attribute arguments can name these types
 * briefly.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Brireno.HostAPI.ClipboardHistory;
using Brireno.IPC.Handlers.Clipboard;
using Brireno.InterBrirenoPipe;
using Brireno.IPC;
using Brireno.IPC.Client.Auth;
using Brireno.IPC.Client.Indexer;
using Brireno.IPC.Client.System;
using Brireno.IPC.Client.Hotkey;
using Brireno.IPC.Client.Settings;
using Brireno.IPC.Client.Clipboard;
using Brireno.IPC.Handlers.Applications;
using Brireno.IPC.Handlers.FileSystem;
using Brireno.IPC.Handlers.Brireno;
using Brireno.IPC.Handlers.Settings;
using Brireno.IPC.Handlers.Media;
using Brireno.IPC.Handlers.Hotkey;
using Brireno.IPC.Handlers.Releases;
using Brireno.IPC.Handlers.System;
using NodeBackend;

namespace Brireno
{
    // Output is compact JSON with no indentation, and public fields are serialized along with
    // properties. TypeInfoPropertyName gives each nested Input, Output or similar type its own
    // distinct generated property name, because these short names repeat across handler classes
    // and the generator would otherwise derive the same property name for several types. Both
    // DragStartRequestHandler types are written with their full namespaces, because the FileSystem
    // and Brireno handler namespaces each declare one under that name. Renaming a
    // TypeInfoPropertyName renames the generated property, so every caller that refers to it must
    // be changed as well.
    [JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
    [JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
    [JsonSerializable(typeof(ClipboardData.ContentType))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntry))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntryItem))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntrySource))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardItemRepresentation))]
    [JsonSerializable(typeof(Dictionary<string, string>))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(InteropCertificates.Data))]
    [JsonSerializable(typeof(BringBrirenoToFront))]
    [JsonSerializable(typeof(Message))]
    [JsonSerializable(typeof(BrirenoOAuthData))]
    [JsonSerializable(typeof(BrirenoCliData))]
    // Client Auth
    [JsonSerializable(typeof(GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
    // Client Clipboard
    [JsonSerializable(typeof(AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
    // Client Hotkey
    [JsonSerializable(typeof(GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
    [JsonSerializable(typeof(GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
    [JsonSerializable(typeof(OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
    // Client Indexer
    [JsonSerializable(typeof(UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
    [JsonSerializable(typeof(UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
    [JsonSerializable(typeof(UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
    // Client Settings
    [JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
    // Client System
    [JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
    // Handlers Applications
    [JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
    [JsonSerializable(typeof(GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
    [JsonSerializable(typeof(GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
    [JsonSerializable(typeof(RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
    [JsonSerializable(typeof(RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
    [JsonSerializable(typeof(GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
    [JsonSerializable(typeof(GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
    // Handlers Clipboard
    [JsonSerializable(typeof(CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
    [JsonSerializable(typeof(PasteableEntry))]
    [JsonSerializable(typeof(PasteableItem))]
    [JsonSerializable(typeof(PasteableRepresentation))]
    [JsonSerializable(typeof(PasteTarget))]
    [JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
    // Handlers FileSystem
    [JsonSerializable(typeof(GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
    [JsonSerializable(typeof(GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
    [JsonSerializable(typeof(OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
    [JsonSerializable(typeof(PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
    [JsonSerializable(typeof(RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
    [JsonSerializable(typeof(ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
    [JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
    [JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
    // Handlers Hotkeys
    [JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
    [JsonSerializable(typeof(RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
    [JsonSerializable(typeof(RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
    [JsonSerializable(typeof(UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
    [JsonSerializable(typeof(UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
    // Handlers Media
    [JsonSerializable(typeof(SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
    // Handlers Brireno
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
    [JsonSerializable(typeof(SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
    [JsonSerializable(typeof(ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
    [JsonSerializable(typeof(UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
    // Handlers Releases
    [JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
    // Handlers Settings
    [JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
    [JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
    [JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
    // Handlers System
    [JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
    [JsonSerializable(typeof(StdinConfig))]
    [JsonSerializable(typeof(LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
    [JsonSerializable(typeof(LogEventData[]))]
    [JsonSerializable(typeof(VersionedData))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketBaseMessage))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketClientMessage))]
    [JsonSerializable(typeof(WebView2Bridge.HandleOAuthCallbackParams))]
    [JsonSerializable(typeof(WebView2Bridge.RecordKeyboardEventParams))]
    [JsonSerializable(typeof(WebView2Bridge.WebSocketErrorResponse))]
    [JsonSerializable(typeof(WebView2Bridge.WebSocketSuccessResponse))]
    [JsonSerializable(typeof(WebView2Bridge.WebViewMessage))]
    [JsonSerializable(typeof(WebViewWindowAppearance))]
    internal partial class JsonContext : JsonSerializerContext
    {
    }
}
