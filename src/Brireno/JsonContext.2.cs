/*
 * Declares a System.Text.Json source-generated serializer context that lists every type the app
 * serializes or deserializes as a top-level value: node configuration, clipboard history entries,
 * IPC client payloads, IPC handler inputs and outputs, stored key data, WebView appearance and
 * messages, WebSocket messages and log event batches. At build time the generator fills in the
 * partial class with one JsonTypeInfo property per listed type, so callers pass, for example,
 * JsonContext.Default.StdinConfig to JsonSerializer and no reflection-based metadata is needed.
 * The using directives are what let the attributes name many types by their short names. A type
 * that is not listed here has no generated metadata in this context, so it cannot be passed as a
 * root value through it. Types reachable only as members of a listed type still get metadata
 * generated for them.
 */
using System.Text.Json.Serialization;
using NodeBackend;
using Brireno.HostAPI.ClipboardHistory;
using App;
using InteropCertificates;
using Brireno.InterBrirenoPipe;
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
using WebView2Bridge;
using WebSocketBridge;

namespace Brireno;

// WriteIndented = false produces compact single-line JSON. IncludeFields = true makes public
// fields take part in serialization along with properties, so payload types that use fields
// round-trip. Each generated property defaults to the type's simple name. TypeInfoPropertyName
// overrides that name wherever two listed types share a simple name, such as the many nested Input
// and Output classes or the two DragStartRequestHandler classes in different namespaces; without
// the override those generated names would collide. The chosen name then becomes the accessor
// callers must use. For example, NodeConfig is reached as JsonContext.Default.AppNodeConfig and
// LegacyDatabaseEncryptionKeyData as JsonContext.Default.DatabaseEncryptionKeyData. Renaming one
// of these breaks every call site that uses it.
[JsonSourceGenerationOptions(WriteIndented = false, IncludeFields = true)]
[JsonSerializable(typeof(NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
[JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.ContentType))]
[JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry))]
[JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntryItem))]
[JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntrySource))]
[JsonSerializable(typeof(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardItemRepresentation))]
[JsonSerializable(typeof(Dictionary<string, string>))]
[JsonSerializable(typeof(Data))]
[JsonSerializable(typeof(Data))]
[JsonSerializable(typeof(BringBrirenoToFront))]
[JsonSerializable(typeof(Message))]
[JsonSerializable(typeof(BrirenoOAuthData))]
[JsonSerializable(typeof(BrirenoCliData))]
[JsonSerializable(typeof(GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
[JsonSerializable(typeof(AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
[JsonSerializable(typeof(GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType),
    TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
[JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
[JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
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
[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
[JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
[JsonSerializable(typeof(OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
[JsonSerializable(typeof(PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
[JsonSerializable(typeof(RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
[JsonSerializable(typeof(ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.FileSystem.ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
[JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
[JsonSerializable(typeof(RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
[JsonSerializable(typeof(RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
[JsonSerializable(typeof(UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
[JsonSerializable(typeof(SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
[JsonSerializable(typeof(SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
[JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
[JsonSerializable(typeof(MenuBarItemRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(OpenAtLoginRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input),
    TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.System.OpenPreferenceRequestHandler.Input),
    TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
[JsonSerializable(typeof(StdinConfig))]
[JsonSerializable(typeof(LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
[JsonSerializable(typeof(VersionedData))]
[JsonSerializable(typeof(WebViewWindowAppearance))]
[JsonSerializable(typeof(HandleOAuthCallbackParams))]
[JsonSerializable(typeof(RecordKeyboardEventParams))]
[JsonSerializable(typeof(WebSocketErrorResponse))]
[JsonSerializable(typeof(WebSocketSuccessResponse))]
[JsonSerializable(typeof(WebViewMessage))]
[JsonSerializable(typeof(WebSocketBaseMessage))]
[JsonSerializable(typeof(WebSocketClientMessage))]
[JsonSerializable(typeof(LogEventData[]))]
internal partial class JsonContext : JsonSerializerContext { }
