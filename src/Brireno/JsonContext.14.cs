/*
 * Declares the System.Text.Json source-generated serializer context, so JSON metadata for the
 * listed types is produced at compile time rather than found by reflection at run time. The types
 * cover clipboard entries, messages sent between instances over a pipe, IPC client and handler
 * inputs and outputs, node backend configuration and key data, WebView2 and WebSocket bridge
 * messages, and log event arrays. The generator fills in the partial class with one JsonTypeInfo
 * property per type. That property, or this context, is passed to JsonSerializer. A type that is
 * neither listed here nor reachable through a listed type's members has no metadata in this
 * context.
 */
using System.Text.Json.Serialization;
using App;
using Brireno;
using Brireno.HostAPI.ClipboardHistory;
using Brireno.IPC.Client;
using Brireno.IPC.Client.Auth;
using Brireno.IPC.Client.Clipboard;
using Brireno.IPC.Client.Hotkey;
using Brireno.IPC.Client.Indexer;
using Brireno.IPC.Client.Settings;
using Brireno.IPC.Client.System;
using Brireno.IPC.Handlers.Clipboard;
using Brireno.IPC.Handlers.FileSystem;
using Brireno.IPC.Handlers.Hotkey;
using Brireno.IPC.Handlers.Settings;
using Brireno.IPC.Handlers.System;
using InteropCertificates;

namespace Brireno {

	// WriteIndented false writes compact JSON with no line breaks or indentation. GenerationMode
	// Default generates both type metadata and the fast-path serialization code. IncludeFields
	// true serializes public fields as well as properties, so a type that stores its data in
	// fields is still covered. The generator names each property after the type's simple name.
	// Because many handlers nest a type called Input or Output, TypeInfoPropertyName gives those
	// entries distinct names, for example IPCHandlersFileSystemDragStartRequestHandlerInput versus
	// IPCHandlersBrirenoDragStartRequestHandlerInput. Renaming one of those values changes the
	// generated property name that callers refer to.
	[JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
	[JsonSerializable(typeof(NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
    [JsonSerializable(typeof(ClipboardData.ContentType))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntry))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntryItem))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardEntrySource))]
    [JsonSerializable(typeof(ClipboardData.HostClipboardItemRepresentation))]
    [JsonSerializable(typeof(Dictionary<string, string>))]
    [JsonSerializable(typeof(Data))]
    [JsonSerializable(typeof(Data))]
    [JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
    [JsonSerializable(typeof(InterBrirenoPipe.Message))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
    [JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]
    [JsonSerializable(typeof(Brireno.IPC.Client.Auth.GetUserOutput), TypeInfoPropertyName = "IPCClientAuthGetUserOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Clipboard.AddInput), TypeInfoPropertyName = "IPCClientClipboardAddInput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.GetAllOutput.HotKey), TypeInfoPropertyName = "IPCClientHotkeyGetAllOutputHotKey")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Hotkey.OnActivationInput), TypeInfoPropertyName = "IPCClientHotkeyOnActivationInput")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntryContentType")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput.Entry), TypeInfoPropertyName = "IPCClientIndexerUpdateInputEntry")]
    [JsonSerializable(typeof(Brireno.IPC.Client.Indexer.UpdateInput), TypeInfoPropertyName = "IPCClientIndexerUpdateInput")]
    [JsonSerializable(typeof(GetGeneralSettingsOutput), TypeInfoPropertyName = "IPCClientSettingsGetGeneralSettingsOutput")]
    [JsonSerializable(typeof(HandleCliDeeplinkInput), TypeInfoPropertyName = "IPCClientSystemHandleCliDeeplinkInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetDefaultApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetDefaultApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllApplicationsRequestHandler.AppItem), TypeInfoPropertyName = "IPCHandlersGetAllApplicationsRequestHandlerAppItem")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetAllRunningApplicationsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetAllRunningApplicationsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFrontmostApplicationRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersGetFrontmostApplicationRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.OpenRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsOpenRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RunAsAdministratorRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRunAsAdministratorRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.RevealRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsRevealRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetFileAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetFileAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.GetTextAppActionsRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersApplicationsGetTextAppActionsRequestHandlerOutput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Applications.ExecuteAppActionRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersApplicationsExecuteAppActionRequestHandlerInput")]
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
    [JsonSerializable(typeof(DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(DragStartRequestHandler.DragItem), TypeInfoPropertyName = "IPCHandlersFileSystemDragStartRequestHandlerDragItem")]
    [JsonSerializable(typeof(ShowFileInfoRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowFileInfoRequestHandlerInput")]
    [JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerInput")]
    [JsonSerializable(typeof(ShowOpenFileDialogRequestHandler.Output), TypeInfoPropertyName = "IPCHandlersFileSystemShowOpenFileDialogRequestHandlerOutput")]
    [JsonSerializable(typeof(EnableRecordingModeHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyEnableRecordingModeHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RegisterRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRegisterRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.RemoveRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyRemoveRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateGlobalRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateGlobalRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Hotkey.UpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersHotkeyUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Media.SetVolumeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersMediaSetVolumeRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.DragStartRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoDragStartRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetAppearanceRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetAppearanceRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.SetCompactModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoSetCompactModeRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.ShowMainWindowRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoShowMainWindowHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Brireno.UpdateUserRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoUpdateUserRequestHandlerInput")]
    [JsonSerializable(typeof(Brireno.IPC.Handlers.Releases.PerformInstallUpdateRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersReleasesPerformInstallUpdateRequestHandlerInput")]
    [JsonSerializable(typeof(MenuBarItemRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleMenuBarItemHandlerInput")]
    [JsonSerializable(typeof(OpenAtLoginRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleOpenAtLoginHandlerInput")]
    [JsonSerializable(typeof(WindowPresentationModeRequestHandler.Input), TypeInfoPropertyName = "IPCHandlersBrirenoToggleWindowPresentationModeHandlerInput")]
    [JsonSerializable(typeof(OpenPreferenceRequestHandler.Input), TypeInfoPropertyName = "BrirenoIPCHandlersSystemOpenPreferenceRequestHandlerInput")]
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
    internal partial class JsonContext : JsonSerializerContext
	{ }

}
