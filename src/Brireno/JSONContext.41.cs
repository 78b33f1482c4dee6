/*
 * Declares a System.Text.Json source-generated serializer context that produces compile-time
 * serialization metadata for the payloads used across the program's boundaries: clipboard history
 * data, messages between instances over a pipe, IPC client inputs and outputs, IPC request handler
 * inputs and outputs, WebView2 and WebSocket bridge messages, backend configuration and log event
 * arrays. The using aliases give short names to deeply nested clipboard, indexer and hotkey types
 * so the attribute list can reference them. Callers pass a generated type info from this context
 * to the serializer in place of runtime reflection.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Brireno.NativeAPI.Internals;

using HostClipboardEntry = Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry;
using HostClipboardEntryItem = Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem;
using HostClipboardEntrySource = Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource;
using HostClipboardItemRepresentation = Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardItemRepresentation;
using ContentType = Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType;
using IpcClientIndexerUpdateInput = Brireno.IPC.Client.Indexer.UpdateInput;
using IpcClientIndexerUpdateInputEntry = Brireno.IPC.Client.Indexer.UpdateInput.Entry;
using IpcClientHotkeyGetAllOutput = Brireno.IPC.Client.Hotkey.GetAllOutput;
using IpcClientHotkeyGetAllOutputHotKey = Brireno.IPC.Client.Hotkey.GetAllOutput.HotKey;

namespace Brireno
{
    // Each attribute asks the source generator for a type info property on JsonContext. Types
    // reached through the listed types' members also receive metadata. TypeInfoPropertyName sets
    // the property name explicitly. This keeps same-named nested types distinct, such as the two
    // DragStartRequestHandler.Input classes under FileSystem and Brireno, which would otherwise
    // collide on a name like Input. Renaming one of these changes the property callers must use.
    // IncludeFields makes public fields serialize as well as properties. WriteIndented false gives
    // compact single-line JSON. Default generation mode emits both metadata and fast-path
    // serialization code. A new payload type must be listed here to get generated metadata from
    // this context.
    [JsonSerializable(typeof(Dictionary<string, string>))]

    [JsonSourceGenerationOptions(
        IncludeFields = true,
        GenerationMode = JsonSourceGenerationMode.Default,
        WriteIndented = false)]

    [JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]

    [JsonSerializable(typeof(ContentType))]
    [JsonSerializable(typeof(HostClipboardEntry))]
    [JsonSerializable(typeof(HostClipboardEntryItem))]
    [JsonSerializable(typeof(HostClipboardEntrySource))]
    [JsonSerializable(typeof(HostClipboardItemRepresentation))]

    [JsonSerializable(typeof(InteropCertificates.Data))]

    [JsonSerializable(typeof(InteropCertificates.Data))]

    [JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
    [JsonSerializable(typeof(InterBrirenoPipe.Message))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]

    [JsonSerializable(typeof(IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
    [JsonSerializable(typeof(IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]

    [JsonSerializable(typeof(IpcClientHotkeyGetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
    [JsonSerializable(typeof(IpcClientHotkeyGetAllOutputHotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
    [JsonSerializable(typeof(IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]

    [JsonSerializable(typeof(IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
    [JsonSerializable(typeof(IpcClientIndexerUpdateInputEntry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
    [JsonSerializable(typeof(IpcClientIndexerUpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]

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
    internal partial class JsonContext : JsonSerializerContext { }
}
