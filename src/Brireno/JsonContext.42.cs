/*
 * Declares the compile-time JSON metadata that the app uses to serialize and deserialize its
 * message, settings, clipboard and log types with System.Text.Json. The source generator reads the
 * attributes on the partial class and fills in the rest of it, adding one JsonTypeInfo property
 * per listed type. Callers reach these through the generated Default instance (for example
 * JsonContext.Default.StdinConfig) and pass them to JsonSerializer, so no runtime reflection is
 * needed. The using directives are needed because each typeof below names its type by its short
 * name. A type that is not listed here gets no named property on the context, so adding a new
 * message type means adding an entry.
 */
using App;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Brireno.HostAPI.ClipboardHistory.ClipboardData;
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
using Brireno.IPC.Handlers.NodeProject;
using Brireno.IPC.Handlers.Brireno;
using Brireno.IPC.Handlers.Releases;
using Brireno.IPC.Handlers.Settings;
using Brireno.IPC.Handlers.System;
using NodeBackend;
using DotNetCoreDataStorage;
using Serilog;
using WebSocketBridge;
using WebView2Bridge;

namespace Brireno;

// WriteIndented = false makes output compact, with no line breaks or indentation. IncludeFields =
// true makes public fields serialize as well as properties. GenerationMode.Default asks the
// generator for both metadata and fast-path serialization code. TypeInfoPropertyName is set
// wherever two listed types would otherwise get the same generated property name, since the
// generator names properties after a type's short name. For example, the FileSystem and Brireno
// DragStartRequestHandler.Input types would both become "Input" and collide; here they become
// IPCHandlersFileSystemDragStartRequestHandlerInput and
// IPCHandlersBrirenoDragStartRequestHandlerInput.
[JsonSourceGenerationOptions(
    WriteIndented = false,
    GenerationMode = JsonSourceGenerationMode.Default,
    IncludeFields = true
)]
[JsonSerializable(typeof(NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
[JsonSerializable(typeof(ContentType))]
[JsonSerializable(typeof(HostClipboardEntry))]
[JsonSerializable(typeof(HostClipboardEntryItem))]
[JsonSerializable(typeof(HostClipboardEntrySource))]
[JsonSerializable(typeof(HostClipboardItemRepresentation))]
[JsonSerializable(typeof(Dictionary<string, string>))]
[JsonSerializable(typeof(Data))]
[JsonSerializable(typeof(InteropCertificates.Data), TypeInfoPropertyName = "InteropCertificatesData")]
[JsonSerializable(typeof(BringBrirenoToFront))]
[JsonSerializable(typeof(Message))]
[JsonSerializable(typeof(BrirenoOAuthData))]
[JsonSerializable(typeof(BrirenoCliData))]
[JsonSerializable(typeof(GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
[JsonSerializable(typeof(AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
[JsonSerializable(typeof(GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
[JsonSerializable(typeof(UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
[JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
[JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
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
[JsonSerializable(typeof(CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
[JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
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
[JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
[JsonSerializable(typeof(RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
[JsonSerializable(typeof(RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
[JsonSerializable(typeof(UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
[JsonSerializable(typeof(UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
[JsonSerializable(typeof(SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
[JsonSerializable(typeof(SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
[JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
[JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
[JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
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
internal partial class JsonContext : JsonSerializerContext;
