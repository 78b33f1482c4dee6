/*
 * Declares the compile-time System.Text.Json context for the app's JSON payloads: clipboard
 * history entries, IPC client and request handler inputs and outputs, node backend configuration
 * and key data, WebView and WebSocket messages, and arrays of log event data. The source generator
 * reads the attributes on this partial class and writes the type metadata and serializers into its
 * generated half. Callers then pass members of this context to JsonSerializer in place of
 * reflection. A type not listed here has no metadata in the context, so serializing it through the
 * context fails at run time. The using directives let the attribute type arguments resolve.
 */
using System.Text.Json.Serialization;
using App;
using Brireno.HostAPI.ClipboardHistory.ClipboardData;
using Brireno.InterBrirenoPipe;
using InteropCertificates;
using NodeBackend;
using WebView2Bridge;
using WebSocketBridge;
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
using Serilog.Events;
using WindowsHost;

namespace Brireno;

// Output is compact, with no indentation. IncludeFields makes public fields serialize alongside
// properties, so payload types may use plain fields. Default mode has the generator emit both
// metadata and fast-path serialization code. TypeInfoPropertyName sets the name of the generated
// property on the context. It is given where simple type names repeat, such as the many nested
// Input and Output classes, because two generated properties with the same name would clash. The
// two DragStartRequestHandler types come from different imported namespaces, so they are written
// with a namespace prefix to keep each reference unambiguous.
[JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
[JsonSerializable(typeof(NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
// HostAPI
[JsonSerializable(typeof(ContentType))]
[JsonSerializable(typeof(HostClipboardEntry))]
[JsonSerializable(typeof(HostClipboardEntryItem))]
[JsonSerializable(typeof(HostClipboardEntrySource))]
[JsonSerializable(typeof(HostClipboardItemRepresentation))]
// HostSpawn
[JsonSerializable(typeof(Dictionary<string, string>))]
// Interop Certificates
[JsonSerializable(typeof(Data))]
[JsonSerializable(typeof(Data))]
// InterBrireno
[JsonSerializable(typeof(BringBrirenoToFront))]
[JsonSerializable(typeof(Message))]
[JsonSerializable(typeof(BrirenoOAuthData))]
[JsonSerializable(typeof(BrirenoCliData))]
// IPC
//  - Client
//     - Auth
[JsonSerializable(typeof(GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
//     - Clipboard
[JsonSerializable(typeof(AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
//     - Hotkey
[JsonSerializable(typeof(GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
//     - Indexer
[JsonSerializable(typeof(UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
//     - Settings
[JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
//     - System
[JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
//  - UI
//     - Handlers
//          - Applications
//              - GetDefaultApplicationHandler
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
//              - GetAllApplicationsHandler
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
//              - GetAllRunningApplicationsHandler
[JsonSerializable(typeof(GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
//              - GetFrontmostApplicationHandler
[JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
[JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
//              - OpenApplicationHandler
[JsonSerializable(typeof(OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
//              - RunAsAdministratorHandler
[JsonSerializable(typeof(RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
//              - RevealApplicationHandler
[JsonSerializable(typeof(RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
//              - GetFileAppActionsHandler
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
//              - GetTextAppActionsHandler
[JsonSerializable(typeof(GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
//              - ExecuteAppActionHandler
[JsonSerializable(typeof(ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
//          - Clipboard
//              - CopyFileHandler
[JsonSerializable(typeof(CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
//              - PasteRequestHandler
[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
//              - PlaceInClipboardHandler
[JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
//          - FileSystem
//              - GetSelectedItemsHandler
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
//              - OpenFileHandler
[JsonSerializable(typeof(OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
//              - PlaceInTrashHandler
[JsonSerializable(typeof(PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
//              - RevealFileHandler
[JsonSerializable(typeof(RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
//              - DragStartHandler
[JsonSerializable(typeof(IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
[JsonSerializable(typeof(IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
//              - ShowFileInfoHandler
[JsonSerializable(typeof(ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
//              - ShowOpenFileDialogHandler
[JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
[JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
//          - Hotkey
//              - EnableRecordingModeHandler
[JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
//              - RegisterHandler
[JsonSerializable(typeof(RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
//              - RemoveHandler
[JsonSerializable(typeof(RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
//              - UpdateGlobalHandler
[JsonSerializable(typeof(UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
//              - UpdateHandler
[JsonSerializable(typeof(UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
//          - Media
//              - SetVolumeHandler
[JsonSerializable(typeof(SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
//          - Brireno
//              - DragStartHandler
[JsonSerializable(typeof(IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
//              - SetAppearanceHandler
[JsonSerializable(typeof(SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
//              - SetCompactModeHandler
[JsonSerializable(typeof(SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
//              - ShowMainWindowHandler
[JsonSerializable(typeof(ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
//              - UpdateUserHandler
[JsonSerializable(typeof(UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
//          - Releases
//              - PerformInstallUpdateHandler
[JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
//          - Settings
//              - MenuBarItemHandler
[JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
//              - OpenAtLoginHandler
[JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
//              - WindowPresentationModeHandler
[JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
//          - System
//              - OpenPreferenceHandler
[JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
// NodeBackend
[JsonSerializable(typeof(StdinConfig))]
[JsonSerializable(typeof(LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
[JsonSerializable(typeof(VersionedData))]
// WebViewBridge
[JsonSerializable(typeof(WebViewWindowAppearance))]
[JsonSerializable(typeof(HandleOAuthCallbackParams))]
[JsonSerializable(typeof(RecordKeyboardEventParams))]
[JsonSerializable(typeof(WebSocketErrorResponse))]
[JsonSerializable(typeof(WebSocketSuccessResponse))]
[JsonSerializable(typeof(WebViewMessage))]
// WebSocketBridge
[JsonSerializable(typeof(WebSocketBaseMessage))]
[JsonSerializable(typeof(WebSocketClientMessage))]
// Serilog
[JsonSerializable(typeof(LogEventData[]))]
internal partial class JsonContext : JsonSerializerContext;
