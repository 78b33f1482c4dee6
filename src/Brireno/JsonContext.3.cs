using System.Collections.Generic;
using System.Text.Json.Serialization;
// Clipboard History
using Brireno.HostAPI.ClipboardHistory.ClipboardData;
using InteropCertificates;
using Brireno.InterBrirenoPipe;
using Brireno.IPC.Handlers.Applications;
using Brireno.IPC.Handlers.Clipboard;
using Brireno.IPC.Handlers.FileSystem;
using Brireno.IPC.Handlers.Hotkey;
using Brireno.IPC.Handlers.Media;
using Brireno.IPC.Handlers.Brireno;
using Brireno.IPC.Handlers.Releases;
using Brireno.IPC.Handlers.Settings;
using Brireno.IPC.Handlers.System;
using NodeBackend;
using WebView2Bridge;
using WebSocketBridge;
using Serilog.Events;

namespace Brireno;

// We should keep this file as up-to-date as possible with our models
// Especially the outputs of JSON serializers. If we don't have a model
// registered here, we end up using reflection with an anonymous type,
// which is bad for performance, AOT compatibility and breaks the source
// generated serializer.
//
// Foreign types need to be changed with extreme care. Easy source generator
// errors :(

[JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
[JsonSerializable(typeof(Dictionary<string, string>))]
[JsonSerializable(typeof(Brireno.IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
[JsonSerializable(typeof(Data))]
[JsonSerializable(typeof(InteropCertificates.Data))]
[JsonSerializable(typeof(Message))]
[JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
[JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
[JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
[JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
[JsonSerializable(typeof(NodeBackend.StdinConfig))]
[JsonSerializable(typeof(Brireno.IPC.Client.Settings.GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
[JsonSerializable(typeof(Brireno.IPC.Client.System.HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
[JsonSerializable(typeof(GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
[JsonSerializable(typeof(OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
[JsonSerializable(typeof(RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
[JsonSerializable(typeof(RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
[JsonSerializable(typeof(GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
[JsonSerializable(typeof(ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
[JsonSerializable(typeof(CopyFileRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardCopyFileRequestHandlerInput")]
[JsonSerializable(typeof(PlaceInPasteboardRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersClipboardPlaceInClipboardRequestHandlerInput")]
[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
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
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
[JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
[JsonSerializable(typeof(PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
[JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
[JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
[JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
[JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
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
[JsonSerializable(typeof(ContentType))]
[JsonSerializable(typeof(HostClipboardEntry))]
[JsonSerializable(typeof(HostClipboardEntryItem))]
[JsonSerializable(typeof(HostClipboardEntrySource))]
[JsonSerializable(typeof(HostClipboardItemRepresentation))]
[JsonSerializable(typeof(LogEventData[]))]
internal partial class JsonContext : JsonSerializerContext;
