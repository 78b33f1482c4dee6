/*
 * Declares a System.Text.Json serializer context that covers the app's JSON traffic: IPC client
 * inputs and outputs, IPC request handler inputs and outputs, clipboard history entries, messages
 * between app instances over the pipe, WebView2 and WebSocket bridge messages, backend
 * configuration and log event arrays. The source generator reads the attributes at build time and
 * emits serialization metadata into the partial class, so no reflection is needed at runtime.
 * Callers pass a generated type-info property of the context to JsonSerializer. A new wire type
 * gets metadata here only if it is listed below or reachable from a listed type's members.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brireno;

// WriteIndented = false produces compact output, and IncludeFields = true means public fields are
// serialized as well as properties. Each JsonSerializable entry becomes a typed metadata property
// on the generated context. Many handlers nest types with the same simple name, such as Input,
// Output or Entry, and those names would collide as generated property names. TypeInfoPropertyName
// gives each one a unique name, for example "IPCHandlersMediaSetVolumeRequestHandlerInput".
// Entries without it take a name built from the type name, so Dictionary<string, string> becomes
// DictionaryStringString. Renaming an entry renames the property that callers reference. The class
// must stay partial because the generator supplies its members.
[JsonSourceGenerationOptions(WriteIndented = false, IncludeFields = true)]
[JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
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
[JsonSerializable(typeof(Brireno.IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput.HotKey),
    TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Settings.GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.System.HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.AppItem),
    TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllRunningApplicationsRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.OpenRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RunAsAdministratorRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RevealRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetTextAppActionsRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.ExecuteAppActionRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.CopyFileRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableEntry))]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableItem))]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteableRepresentation))]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PasteTarget))]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Clipboard.PlaceInPasteboardRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.GetSelectedItemsRequestHandler.Item),
    TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.OpenFileRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.PlaceInTrashRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.RevealFileRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem),
    TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowFileInfoRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Output),
    TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.EnableRecordingModeHandler.Input),
    TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RegisterRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RemoveRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateGlobalRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Media.SetVolumeRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.UpdateUserRequestHandler.Input),
                  TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Releases.PerformInstallUpdateRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.MenuBarItemRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.OpenAtLoginRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Settings.WindowPresentationModeRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.System.OpenPreferenceRequestHandler.Input),
    TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
[JsonSerializable(typeof(NodeBackend.LegacyDatabaseEncryptionKeyData),
    TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
[JsonSerializable(typeof(NodeBackend.StdinConfig))]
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
internal partial class JsonContext : JsonSerializerContext;
