/*
 * Declares the System.Text.Json source-generation context that supplies compile-time serialization
 * metadata for the types the app exchanges and stores. These include app node config, clipboard
 * history entries, messages between instances over the pipe, IPC client and handler inputs and
 * outputs, WebView2 and WebSocket bridge messages, and arrays of log events. At build time the
 * generator reads each JsonSerializable attribute and emits a JsonTypeInfo property on the partial
 * JsonContext, reached through JsonContext.Default. Callers pass that property to JsonSerializer
 * instead of relying on reflection. Types reached through the members of a listed type get
 * metadata as well, so a listing matters mostly for root types handed straight to the serializer.
 */
using App;
using Brireno.BackendHandler;
using Brireno.HostAPI.ClipboardHistory;
using Brireno.HostAPI.Application.Wpf;
using System.Text.Json;
using System.Text.Json.Serialization;
using NodeBackend;

namespace Brireno;

using static Brireno.IPC.Client.Indexer.UpdateInput;

// WriteIndented = false writes compact single-line JSON with no extra whitespace. IncludeFields =
// true serializes public fields as well as properties, so types that keep their data in fields
// still round-trip. Each generated property takes the type's simple name unless
// TypeInfoPropertyName sets one. Many handlers nest classes called Input or Output, whose default
// names would collide, so each gets a flattened name such as IPCClientAuthGetUserOutput. An
// unnamed array or generic gets a composed name, e.g. LogEventDataArray. A type with no metadata
// here, direct or through a listed type, cannot be serialized through this context.
[JsonSourceGenerationOptions(WriteIndented = false, IncludeFields = true)]
// App
[JsonSerializable(typeof(NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
// ClipboardHistory
[JsonSerializable(typeof(ClipboardData.ContentType))]
[JsonSerializable(typeof(ClipboardData.HostClipboardEntry))]
[JsonSerializable(typeof(ClipboardData.HostClipboardEntryItem))]
[JsonSerializable(typeof(ClipboardData.HostClipboardEntrySource))]
[JsonSerializable(typeof(ClipboardData.HostClipboardItemRepresentation))]
[JsonSerializable(typeof(Dictionary<string, string>))]
// InteropCertificates
[JsonSerializable(typeof(InteropCertificates.Data))]
[JsonSerializable(typeof(InteropCertificates.Data))]
// Pipes
[JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
[JsonSerializable(typeof(InterBrirenoPipe.Message))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]
// IPC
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
// Misc
[JsonSerializable(typeof(StdinConfig))]
[JsonSerializable(typeof(LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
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
