/*
 * Maps request method names to async handler delegates so that incoming IPC requests can be
 * dispatched by name. The list of handler registrations is built by MakeRequestHandlers, turned
 * into a dictionary once by ToDictionary, and stored in a static read-only field the first time
 * Registry is touched. TryGet is the lookup used at dispatch time. Each registration pairs a
 * handler class with the Source type and, where it has them, its Input and Output types. The
 * RequestHandler factory it goes through (From, FromInput, FromOutput or FromInputOutput) follows
 * which of these the handler uses. After initialization the map never changes, so adding a handler
 * only means adding an entry to the array.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace Brireno.IPC.Handlers
{
    /// <summary>
    /// A registry mapping message names to their respective request handlers.
    /// </summary>
    internal static class Registry
    {
        /// <summary>
        /// A dictionary containing all the available request handlers.
        /// </summary>
        private static readonly ReadOnlyDictionary<string, Func<string, object, string, Task<object>>> _store = ToDictionary();

        /// <summary>
        /// Looks up the handler registered under the given name and reports whether one exists, for
        /// callers that route a request by its method string. When it returns false the out
        /// parameter holds no usable delegate, as the MaybeNullWhen(false) attribute tells the
        /// compiler. The caller must check the result before invoking. The first call also triggers
        /// the static initializer that builds the map, so a registration problem would surface here
        /// rather than at startup.
        /// </summary>
        internal static bool TryGet(string method, [MaybeNullWhen(false)] out Func<string, object, string, Task<object>> handler)
        {
            // The dictionary was built by Enumerable.ToDictionary without a comparer, so keys
            // match ordinally and case-sensitively. A name that differs from a registered one only
            // in letter case finds nothing and returns false. A null method makes the underlying
            // dictionary throw ArgumentNullException instead of returning false.
            return _store.TryGetValue(method, out handler);
        }

        /// <summary>
        /// Converts the collection of available request handlers into a dictionary for efficient lookup.
        /// </summary>
        /// <returns>A ReadOnlyDictionary containing the method names mapped to their respective handlers.</returns>
        private static ReadOnlyDictionary<string, Func<string, object, string, Task<object>>> ToDictionary()
        {
            // Builds the map by projecting each RequestHandler onto its Method as key and its
            // Handler delegate as value. Enumerable.ToDictionary throws ArgumentException on a
            // repeated key. Because this runs from a static field initializer, that failure would
            // appear as a TypeInitializationException, and Registry would stay unusable for the
            // rest of the process. Every entry therefore needs a distinct Method. Wrapping the
            // result in ReadOnlyDictionary keeps the inner dictionary out of reach, so no code can
            // add or remove handlers later.
            return new ReadOnlyDictionary<string, Func<string, object, string, Task<object>>>(
                MakeRequestHandlers().ToDictionary(
                    p => p.Method,
                    p => p.Handler
                )
            );
        }

        /// <summary>
        /// Creates an array of all the available request handlers defined in the application.
        /// </summary>
        /// <returns>An array of RequestHandler objects.</returns>
        internal static RequestHandler[] MakeRequestHandlers()
        {
            // Each call returns a new array, because the collection expression is evaluated
            // afresh. Calling this method directly does not touch the stored map, which was
            // captured once during type initialization. Order here has no effect on lookup, but
            // Method values must stay unique across the whole list. That matters where the same
            // class name appears in different namespaces, for example RestartRequestHandler under
            // Applications, Brireno and System, or RegisterRequestHandler under Hotkey and
            // Snippets. Each entry's generic arguments are compile-time types, so a referenced
            // Input or Output type that does not exist fails the build, not the lookup.
            return [
                RequestHandler.FromInputOutput<Applications.GetAllApplicationsForPathRequestHandler, Source, Applications.GetAllApplicationsForPathRequestHandler.Input, Applications.GetAllApplicationsForPathRequestHandler.Output>(),
				RequestHandler.FromOutput<Applications.GetAllRunningApplicationsRequestHandler, Source, Applications.GetAllRunningApplicationsRequestHandler.Output>(),
				RequestHandler.FromInputOutput<Applications.GetDefaultApplicationRequestHandler, Source, Applications.GetDefaultApplicationRequestHandler.Input, Applications.GetDefaultApplicationRequestHandler.Output>(),
				RequestHandler.FromOutput<Applications.GetFrontmostApplicationRequestHandler, Source, Applications.GetFrontmostApplicationRequestHandler.Output>(),
				RequestHandler.FromInputOutput<Applications.GetPathRequestHandler, Source, Applications.GetPathRequestHandler.Input, string>(),
				RequestHandler.FromOutput<Applications.GetSelectedTextRequestHandler, Source, string>(),
				RequestHandler.From<Applications.HideAllAppsExceptFrontmostRequestHandler, Source>(),
				RequestHandler.FromInput<Applications.HideAppRequestHandler, Source, Applications.HideAppRequestHandler.Input>(),
				RequestHandler.FromInput<Applications.OpenRequestHandler, Source, Applications.OpenRequestHandler.Input>(),
				RequestHandler.FromInput<Applications.QuitAllRequestHandler, Source, Applications.QuitAllRequestHandler.Input>(),
				RequestHandler.FromInput<Applications.RestartRequestHandler, Source, Applications.HideAppRequestHandler.Input>(),
				RequestHandler.FromInputOutput<Applications.RevealRequestHandler, Source, Applications.RevealRequestHandler.Input, string>(),
				RequestHandler.FromInput<Applications.RunAsAdministratorRequestHandler, Source, Applications.RunAsAdministratorRequestHandler.Input>(),
				RequestHandler.From<Applications.ShowDesktopRequestHandler, Source>(),
				RequestHandler.FromInputOutput<Applications.TerminateRequestHandler, Source, Applications.TerminateRequestHandler.Input, bool>(),
				RequestHandler.FromInput<Applications.UninstallAppRequestHandler, Source, Applications.UninstallAppRequestHandler.Input>(),
				RequestHandler.From<Clipboard.ClearPasteboardRequestHandler, Source>(),
				RequestHandler.FromInput<Clipboard.CopyFileRequestHandler, Source, Clipboard.CopyFileRequestHandler.Input>(),
				RequestHandler.FromOutput<Clipboard.GetFilePathsRequestHandler, Source, string[]>(),
				RequestHandler.FromInputOutput<Clipboard.PerformOcrRequestHandler, Source, Clipboard.PerformOcrRequestHandler.Input, string>(),
				RequestHandler.FromInput<Clipboard.PlaceInPasteboardRequestHandler, Source, Clipboard.PlaceInPasteboardRequestHandler.Input>(),
				RequestHandler.FromInput<Clipboard.ToggleAvailabilityRequestHandler, Source, Clipboard.ToggleAvailabilityRequestHandler.Input>(),
				RequestHandler.From<Debug.EmitSentryHostErrorRequestHandler, Source>(),
				RequestHandler.FromInput<Debug.SimulateHostCrashRequestHandler, Source, Debug.SimulateHostCrashRequestHandler.Input>(),
				RequestHandler.From<Debug.TestBackendGracefulShutdownRequestHandler, Source>(),
				RequestHandler.FromInput<FileSystem.DragStartRequestHandler, Source, FileSystem.DragStartRequestHandler.Input>(),
				RequestHandler.From<FileSystem.EmptyTrashRequestHandler, Source>(),
				RequestHandler.FromOutput<FileSystem.GetSelectedItemsRequestHandler, Source, FileSystem.GetSelectedItemsRequestHandler.Output>(),
				RequestHandler.FromInput<FileSystem.OpenFileRequestHandler, Source, FileSystem.OpenFileRequestHandler.Input>(),
				RequestHandler.FromInput<FileSystem.OpenInTerminalRequestHandler, Source, FileSystem.OpenInTerminalRequestHandler.Input>(),
				RequestHandler.From<FileSystem.OpenTrashRequestHandler, Source>(),
				RequestHandler.FromInput<FileSystem.PlaceInTrashRequestHandler, Source, FileSystem.PlaceInTrashRequestHandler.Input>(),
				RequestHandler.FromInput<FileSystem.RevealFileRequestHandler, Source, FileSystem.RevealFileRequestHandler.Input>(),
				RequestHandler.FromInput<FileSystem.ShowFileInfoRequestHandler, Source, FileSystem.ShowFileInfoRequestHandler.Input>(),
				RequestHandler.FromInputOutput<FileSystem.ShowOpenFileDialogRequestHandler, Source, FileSystem.ShowOpenFileDialogRequestHandler.Input, FileSystem.ShowOpenFileDialogRequestHandler.Output>(),
				RequestHandler.FromInputOutput<FileSystem.ShowSaveFileDialogRequestHandler, Source, FileSystem.ShowSaveFileDialogRequestHandler.Input, FileSystem.ShowSaveFileDialogRequestHandler.Output>(),
				RequestHandler.From<FileSystem.ToggleHiddenFilesRequestHandler, Source>(),
				RequestHandler.From<Hotkey.DisableRecordingModeRequestHandler, Source>(),
				RequestHandler.FromInput<Hotkey.EnableRecordingModeHandler, Source, Hotkey.EnableRecordingModeHandler.Input>(),
				RequestHandler.FromInput<Hotkey.RegisterRequestHandler, Source, Hotkey.RegisterRequestHandler.Input>(),
				RequestHandler.FromInput<Hotkey.RemoveRequestHandler, Source, Hotkey.RemoveRequestHandler.Input>(),
				RequestHandler.FromInput<Hotkey.ToggleRecordingModeHandler, Source, Hotkey.ToggleRecordingModeHandler.Input>(),
				RequestHandler.FromInput<Hotkey.UpdateGlobalRequestHandler, Source, Hotkey.UpdateGlobalRequestHandler.Input>(),
				RequestHandler.FromInput<Hotkey.UpdateRequestHandler, Source, Hotkey.UpdateRequestHandler.Input>(),
				RequestHandler.From<Media.NextTrackRequestHandler, Source>(),
				RequestHandler.From<Media.PlayPauseRequestHandler, Source>(),
				RequestHandler.From<Media.PreviousTrackRequestHandler, Source>(),
				RequestHandler.FromInput<Media.SetVolumeRequestHandler, Source, Media.SetVolumeRequestHandler.Input>(),
				RequestHandler.FromOutput<Media.ToggleMuteRequestHandler, Source, bool>(),
				RequestHandler.FromOutput<Media.TurnVolumeDownRequestHandler, Source, Media.TurnVolumeDownRequestHandler.Output>(),
				RequestHandler.FromOutput<Media.TurnVolumeUpRequestHandler, Source, Media.TurnVolumeUpRequestHandler.Output>(),
				RequestHandler.From<Brireno.AcceptTosRequestHandler, Source>(),
				RequestHandler.From<Brireno.CompleteOnboardingRequestHandler, Source>(),
				RequestHandler.FromInput<Brireno.ConfettiRequestHandler, Source, Brireno.ConfettiRequestHandler.Input>(),
				RequestHandler.From<Brireno.CopyLogFilesRequestHandler, Source>(),
				RequestHandler.FromInput<Brireno.DragStartRequestHandler, Source, Brireno.DragStartRequestHandler.Input>(),
				RequestHandler.FromOutput<Brireno.GetConfigRequestHandler, Source, NodeConfig>(),
				RequestHandler.FromOutput<Brireno.GetRecentLogsRequestHandler, Source, LogEventData[]>(),
				RequestHandler.FromOutput<Brireno.GetTosAcceptedRequestHandler, Source, bool>(),
				RequestHandler.From<Brireno.HideMainWindowRequestHandler, Source>(),
				RequestHandler.FromInput<Brireno.OpenBrirenoCommandRequestHandler, Source, Brireno.OpenBrirenoCommandRequestHandler.Input>(),
				RequestHandler.FromInputOutput<Brireno.PdfExtractionRequestHandler, Source, Brireno.PdfExtractionRequestHandler.Input, Brireno.PdfExtractionRequestHandler.Output>(),
				RequestHandler.From<Brireno.QuitRequestHandler, Source>(),
				RequestHandler.From<Brireno.ResetPositionRequestHandler, Source>(),
				RequestHandler.From<Brireno.RestartRequestHandler, Source>(),
				RequestHandler.FromInput<Brireno.SetAppearanceRequestHandler, Source, Brireno.SetAppearanceRequestHandler.Input>(),
				RequestHandler.FromInput<Brireno.SetCompactModeRequestHandler, Source, Brireno.SetCompactModeRequestHandler.Input>(),
				RequestHandler.FromInput<Brireno.ShowAiChatWindowRequestHandler, Source, Brireno.ShowAiChatWindowRequestHandler.Input>(),
				RequestHandler.FromInput<Brireno.ShowMainWindowRequestHandler, Source, Brireno.ShowMainWindowRequestHandler.Input>(),
				RequestHandler.FromInput<Brireno.ShowSettingsWindowRequestHandler, Source, Brireno.ShowSettingsWindowRequestHandler.Input>(),
				RequestHandler.From<Brireno.ShowWelcomeWindowRequestHandler, Source>(),
				RequestHandler.From<Brireno.WebViewReadyRequestHandler, Source>(),
				RequestHandler.FromOutput<Releases.CheckForMSStoreUpdateRequestHandler, Source, Releases.CheckForMSStoreUpdateRequestHandler.Output>(),
				RequestHandler.FromInput<Releases.InstallMSStoreUpdateRequestHandler, Source, Releases.InstallMSStoreUpdateRequestHandler.Input>(),
				RequestHandler.FromInput<Releases.PerformInstallUpdateRequestHandler, Source, Releases.PerformInstallUpdateRequestHandler.Input>(),
				RequestHandler.FromInput<Settings.KeepMainWindowVisibleOnResignKeyRequestHandler, Source, Settings.KeepMainWindowVisibleOnResignKeyRequestHandler.Input>(),
				RequestHandler.FromInput<Settings.MenuBarItemRequestHandler, Source, Settings.MenuBarItemRequestHandler.Input>(),
				RequestHandler.FromInput<Settings.OpenAtLoginRequestHandler, Source, Settings.OpenAtLoginRequestHandler.Input>(),
				RequestHandler.FromInput<Settings.WindowPresentationModeRequestHandler, Source, Settings.WindowPresentationModeRequestHandler.Input>(),
				RequestHandler.FromInput<Snippets.EnableAutoExpansionRequestHandler, Source, Snippets.EnableAutoExpansionRequestHandler.Input>(),
				RequestHandler.FromInput<Snippets.RegisterRequestHandler, Source, Snippets.RegisterRequestHandler.Input>(),
				RequestHandler.FromInput<Snippets.RemoveRequestHandler, Source, Snippets.RemoveRequestHandler.Input>(),
				RequestHandler.FromInput<Snippets.UpdateAutoExpansionConfigRequestHandler, Source, Snippets.UpdateAutoExpansionConfigRequestHandler.Input>(),
				RequestHandler.FromOutput<System.CanInstallMSStoreUpdatesInBackgroundRequestHandler, Source, System.CanInstallMSStoreUpdatesInBackgroundRequestHandler.Output>(),
				RequestHandler.FromOutput<System.GetComputerSystemInfoRequestHandler, Source, System.GetComputerSystemInfoRequestHandler.Output>(),
				RequestHandler.FromOutput<System.GetProcessMemoryUsageRequestHandler, Source, System.GetProcessMemoryUsageRequestHandler.Output>(),
				RequestHandler.From<System.HibernateRequestHandler, Source>(),
				RequestHandler.From<System.LockScreenRequestHandler, Source>(),
				RequestHandler.From<System.LogOutRequestHandler, Source>(),
				RequestHandler.FromInput<System.OpenPreferenceRequestHandler, Source, System.OpenPreferenceRequestHandler.Input>(),
				RequestHandler.From<System.RestartRequestHandler, Source>(),
				RequestHandler.From<System.ShutDownRequestHandler, Source>(),
				RequestHandler.From<System.SleepDisplaysRequestHandler, Source>(),
				RequestHandler.From<System.SleepRequestHandler, Source>(),
				RequestHandler.From<System.ToggleBluetoothRequestHandler, Source>(),
				RequestHandler.FromInput<System.ToggleQuickLookPreviewRequestHandler, Source, System.ToggleQuickLookPreviewRequestHandler.Input>(),
				RequestHandler.FromInput<UserDefaults.DidChangeRequestHandler, Source, UserDefaults.DidChangeRequestHandler.Input>(),
				RequestHandler.FromOutput<WindowManagement.GetActiveWindowRequestHandler, Source, WindowManagement.Window>(),
				RequestHandler.FromOutput<WindowManagement.GetDesktopsRequestHandler, Source, WindowManagement.GetDesktopsRequestHandler.Desktop[]>(),
				RequestHandler.FromOutput<WindowManagement.GetWindowsOnActiveDesktopRequestHandler, Source, WindowManagement.Window[]>(),
				RequestHandler.FromInput<WindowManagement.SetWindowBoundsRequestHandler, Source, WindowManagement.SetWindowBoundsRequestHandler.Input>()
            ];
        }
    }
}
