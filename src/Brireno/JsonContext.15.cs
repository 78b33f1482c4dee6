/*
 * Declares a System.Text.Json source-generated serializer context for the types that cross the
 * app's boundaries: pipe messages between instances, IPC client inputs and outputs, IPC handler
 * inputs and outputs, Node backend configuration, WebView and WebSocket messages, and log event
 * arrays. Serialization metadata is generated at compile time only for the types listed here, so a
 * type must be registered below before it can be serialized or deserialized through this context.
 * Callers reach each type's metadata through a generated property on JsonContext.Default. Where
 * TypeInfoPropertyName is given, that name is the property name. For example,
 * LegacyDatabaseEncryptionKeyData is reached as JsonContext.Default.DatabaseEncryptionKeyData.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using Brireno.HostAPI.ClipboardHistory;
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
using Brireno.IPC.Handlers.System;
using Brireno.IPC.Handlers.Settings;
using NodeBackend;
using WebSocketBridge;
using WebView2Bridge;

namespace Brireno;

// IncludeFields makes public fields serialize alongside properties, so DTOs that carry data in
// fields keep it; turning it off would drop those values without an error. WriteIndented false
// produces compact JSON with no added whitespace. The Default generation mode emits both metadata
// and fast-path serializers. Many handlers share simple nested names such as Input and Output, and
// DragStartRequestHandler exists in both the FileSystem and Brireno namespaces. Those entries
// therefore use global:: qualification and a distinct TypeInfoPropertyName so the generated
// properties don't clash. The class is declared partial because the source generator supplies the
// rest of its body.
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

// inter Brireno pipes
[JsonSerializable(typeof(BringBrirenoToFront))]
[JsonSerializable(typeof(Message))]
[JsonSerializable(typeof(BrirenoOAuthData))]
[JsonSerializable(typeof(BrirenoCliData))]

// IPC client auth
[JsonSerializable(typeof(GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]

// IPC client clipboard
[JsonSerializable(typeof(AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]

// IPC client hotkey
[JsonSerializable(typeof(GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]

// IPC client indexer
[JsonSerializable(typeof(UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]

// IPC client settings
[JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]

// IPC client system
[JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]

// IPC handlers applications
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
[JsonSerializable(typeof(GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
[JsonSerializable(typeof(GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Applications.OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
[JsonSerializable(typeof(RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]

// IPC handlers clipboard
[JsonSerializable(typeof(CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
[JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]

// IPC handlers file system
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerOutput")]
[JsonSerializable(typeof(GetSelectedItemsRequestHandler.Item), TypeInfoPropertyName = "IPCHandlersFileSystemGetSelectedItemsRequestHandlerItem")]
[JsonSerializable(typeof(OpenFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemOpenFileRequestHandlerInput")]
[JsonSerializable(typeof(PlaceInTrashRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemPlaceInTrashRequestHandlerInput")]
[JsonSerializable(typeof(RevealFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemRevealFileRequestHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.FileSystem.DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.FileSystem.ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
[JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
[JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]

// IPC handlers hotkey
[JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Hotkey.RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Hotkey.RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Hotkey.UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Hotkey.UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]

// IPC handlers media
[JsonSerializable(typeof(SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]

// IPC handlers brireno
[JsonSerializable(typeof(global::Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
[JsonSerializable(typeof(SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]

// IPC handlers releases
[JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]

// IPC handlers settings
[JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]

// IPC handlers system
[JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]

// Node
[JsonSerializable(typeof(StdinConfig))]
[JsonSerializable(typeof(LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]

// WebView
[JsonSerializable(typeof(VersionedData))]
[JsonSerializable(typeof(WebViewWindowAppearance))]
[JsonSerializable(typeof(HandleOAuthCallbackParams))]
[JsonSerializable(typeof(RecordKeyboardEventParams))]
[JsonSerializable(typeof(WebSocketErrorResponse))]
[JsonSerializable(typeof(WebSocketSuccessResponse))]
[JsonSerializable(typeof(WebViewMessage))]

// WebSocket bridge
[JsonSerializable(typeof(WebSocketBaseMessage))]
[JsonSerializable(typeof(WebSocketClientMessage))]

// logs
[JsonSerializable(typeof(LogEventData[]))]
partial class JsonContext : JsonSerializerContext;
