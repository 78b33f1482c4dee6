/*
 * Declares a source-generated System.Text.Json serializer context that lists every type the
 * program turns to or from JSON. It covers clipboard history, pipe messages between app instances,
 * IPC client and handler payloads, node backend config, WebView2 and WebSocket bridge messages,
 * and log events. Each JsonSerializable attribute makes the generator emit that type's
 * serialization metadata at compile time, so no runtime reflection is needed. The generator
 * supplies the body of the empty partial class. Callers pass the generated JsonContext.Default
 * type-info properties to JsonSerializer. The aliases above keep the long nested type names short
 * inside the typeof expressions.
 */
using NodeBackend = App.NodeBackend;

namespace Brireno;

using Applications = IPC.Handlers.Applications;
using Auth = IPC.Client.Auth;
using Clipboard = IPC.Client.Clipboard;
using Hotkey = IPC.Client.Hotkey;
using Indexer = IPC.Client.Indexer;
using InterBrirenoPipe = InterBrirenoPipe;
using InteropCertificates = InteropCertificates;
using Media = IPC.Handlers.Media;
using WebView2Bridge = WebView2Bridge;
using WebSocketBridge = WebSocketBridge;
using System.Text.Json.Serialization;
using Settings = IPC.Handlers.Settings;
using SSettings = IPC.Client.Settings;
using System.Collections.Generic;
using Releases = IPC.Handlers.Releases;

// These options apply to every type registered on this context. Default generation mode emits both
// metadata and fast-path serialization code. WriteIndented false produces compact single-line
// JSON. IncludeFields true makes public fields count alongside properties, so payload types that
// use fields are read and written; without it those fields would be left out with no error. Many
// registered types share simple names such as Input or Output. TypeInfoPropertyName gives each one
// a distinct property on the context, because equal simple names would otherwise produce clashing
// generated property names.
[JsonSourceGenerationOptions(GenerationMode = JsonSourceGenerationMode.Default, WriteIndented = false, IncludeFields = true)]

[JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]

// Clipboard history
[JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.ContentType))]
[JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry))]
[JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem))]
[JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource))]
[JsonSerializable(typeof(HostAPI.ClipboardHistory.ClipboardData.HostClipboardItemRepresentation))]

[JsonSerializable(typeof(Dictionary<string,string>))]

[JsonSerializable(typeof(InteropCertificates.Data))]
[JsonSerializable(typeof(InteropCertificates.Data))]

//Inter-brireno pipe messages
[JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
[JsonSerializable(typeof(InterBrirenoPipe.Message))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]


// IPC Client 
[JsonSerializable(typeof(Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]

[JsonSerializable(typeof(Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]

[JsonSerializable(typeof(Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(Hotkey.GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]

[JsonSerializable(typeof(Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]

[JsonSerializable(typeof(SSettings.GetGeneralSettingsOutput),TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]

[JsonSerializable(typeof(IPC.Client.System.HandleCliDeeplinkInput),TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]


// IPC Handlers

// Applications
[JsonSerializable(typeof(Applications.GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
[JsonSerializable(typeof(Applications.GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]

[JsonSerializable(typeof(Applications.GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
[JsonSerializable(typeof(Applications.GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(Applications.GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]

[JsonSerializable(typeof(Applications.GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]

[JsonSerializable(typeof(Applications.GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
[JsonSerializable(typeof(Applications.GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]

[JsonSerializable(typeof(Applications.OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
[JsonSerializable(typeof(Applications.RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
[JsonSerializable(typeof(Applications.RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]

[JsonSerializable(typeof(Applications.GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
[JsonSerializable(typeof(Applications.GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(Applications.GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(Applications.ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]

// Clipboard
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

[JsonSerializable(typeof(Media.SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]

// Brireno
[JsonSerializable(typeof(IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
[JsonSerializable(typeof(IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(IPC.Handlers.Brireno.UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]

[JsonSerializable(typeof(Releases.PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]

[JsonSerializable(typeof(Settings.MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(Settings.OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(Settings.WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]

// System
[JsonSerializable(typeof(IPC.Handlers.System.OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
[JsonSerializable(typeof(NodeBackend.StdinConfig))]
[JsonSerializable(typeof(NodeBackend.LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
[JsonSerializable(typeof(VersionedData))]
[JsonSerializable(typeof(WebViewWindowAppearance))]
[JsonSerializable(typeof(WebView2Bridge.WebViewMessage))]
[JsonSerializable(typeof(WebView2Bridge.WebSocketErrorResponse))]
[JsonSerializable(typeof(WebView2Bridge.WebSocketSuccessResponse))]
[JsonSerializable(typeof(WebView2Bridge.HandleOAuthCallbackParams))]
[JsonSerializable(typeof(WebView2Bridge.RecordKeyboardEventParams))]
[JsonSerializable(typeof(WebSocketBridge.WebSocketBaseMessage))]
[JsonSerializable(typeof(WebSocketBridge.WebSocketClientMessage))]
[JsonSerializable(typeof(LogEventData[]))]
internal partial class JsonContext : JsonSerializerContext
{
}
