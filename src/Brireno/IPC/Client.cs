/*
 * Typed entry points for inter-process calls. Each nested static class groups wrappers that pack
 * their arguments into input records and pass them, sometimes with a WebViewIdentifier
 * destination, to _UntypedClient<Dispatcher>. Dispatcher is the transport for those calls: it
 * sends either to App.Current.Backend through its Send methods or, via WebviewDispatcher, to the
 * window that a WebViewIdentifier resolves to. Indexer is the only part with its own state. A
 * static flag, a lock and a TaskCompletionSource let one caller at a time prepopulate the indexer
 * before any caller sends incremental updates, and failures are retried.
 */
using System.Text.Json.Serialization;
using Brireno.Utils;
using Serilog;

namespace Brireno.IPC;

internal static class Client
{
    internal static class Ai
    {
        internal static Task CreateNewChat(CreateNewChatInput input)
        {
            // The destination is fixed to the Ai webview here, while the General and Snippets
            // wrappers take a destination parameter that defaults to Main.
            return _UntypedClient<Dispatcher>.AiCreateNewChat(input, WebViewIdentifier.Ai);
        }

        internal sealed record CreateNewChatInput(string query, string aiModeId);
    }

    internal static class Auth
    {
        internal static Task<GetUserOutput> GetUser()
        {
            return _UntypedClient<Dispatcher>.AuthGetUser<GetUserOutput>();
        }

        /// <summary>
        /// id is declared nullable, so callers have to handle a null value.
        /// </summary>
        internal sealed record GetUserOutput(string? id);
    }

    internal static class Clipboard
    {
        internal static Task Add(AddInput input)
        {
            return _UntypedClient<Dispatcher>.ClipboardAdd(input);
        }

        internal sealed record AddInput(Brireno.HostAPI.ClipboardHistory.ClipboardData.HostClipboardEntry entry);
    }

    internal static class Indexer
    {
        /// <summary>
        /// Prepopulate and Update are private, so indexer traffic from outside goes through
        /// UpdateOrPrepopulate and its prepopulation bookkeeping.
        /// </summary>
        private static Task Prepopulate(PrepopulateInput input)
        {
            return _UntypedClient<Dispatcher>.IndexerPrepopulate(input);
        }

        private static Task Update(UpdateInput input)
        {
            return _UntypedClient<Dispatcher>.IndexerUpdate(input);
        }

        /// <summary>
        /// Guards the creation, completion and clearing of _prepopulationTcs; the flag itself is
        /// read and written with Interlocked outside the lock.
        /// </summary>
        private static readonly object _prepopulationLock = new();
        /// <summary>
        /// Holds 0 until a prepopulation succeeds, then 1; it is never set back to 0 here. It is a
        /// long so that Interlocked.Read and Interlocked.Exchange can be used on it.
        /// </summary>
        private static long _prepopulationDone;
        /// <summary>
        /// Non-null while one caller is running prepopulation, and other callers await its Task. It
        /// is completed with SetResult on success and on final failure, then set to null so the
        /// next caller starts fresh.
        /// </summary>
        private static TaskCompletionSource? _prepopulationTcs;

        /// <summary>
        /// Prepopulation sends only newEntries; deletionPaths is used only on the Update path.
        /// Makes up to three attempts and rethrows the last exception if all of them fail.
        /// </summary>
        internal static async Task UpdateOrPrepopulate(Entry[] newEntries, string[] deletionPaths)
        {
            const int maxAttempts = 3;

            // If our indexer isn't ready yet we wait for it to prepopulate
            var needsPrepopulation = Interlocked.Read(ref _prepopulationDone) != 1;
            // Only the caller that creates _prepopulationTcs becomes the first waiter, and it is
            // the one responsible for completing that task.
            var isFirstWaiter = false;
            // The loop is left in one of three ways: the flag is already set (Update path), this
            // caller created the task (prepopulation path), or the flag is found set after
            // awaiting. If the awaited prepopulation failed, the flag is still 0 and the loop runs
            // again. The failing caller cleared the task, so this caller becomes the new first
            // waiter and tries itself.
            while (needsPrepopulation)
            {
                // Furthermore, allow only one thread to run the prepopulation to prevent it from being invoked multiple times,
                // the other threads await its completion
                Task taskToWait;
                lock (_prepopulationLock)
                {
                    // A caller that read the flag before another finished prepopulating takes the
                    // Update path.
                    if (Interlocked.Read(ref _prepopulationDone) == 1)
                    {
                        needsPrepopulation = false;
                        // This break leaves the while loop, not only the lock block, and the lock
                        // is released on the way out.
                        break;
                    }

                    isFirstWaiter = _prepopulationTcs is null;
                    if (isFirstWaiter)
                    {
                        _prepopulationTcs = new TaskCompletionSource();
                        // Leaves the loop with needsPrepopulation and isFirstWaiter both true, so
                        // this caller runs Prepopulate below.
                        break;
                    }

                    // The task is captured under the lock because the first waiter sets the field
                    // to null as soon as it completes the task.
                    taskToWait = _prepopulationTcs!.Task;
                }

                // The task is awaited outside the lock so the first waiter can take the lock to
                // complete it; C# does not allow await inside a lock body.
                await taskToWait;
                // The first waiter also calls SetResult on failure, so completion alone does not
                // mean success, and the flag must be read again.
                needsPrepopulation = Interlocked.Read(ref _prepopulationDone) != 1;
            }

            // The path chosen above is kept for every attempt.
            for (var attempt = 1; attempt <= maxAttempts; attempt++)
            {
                try
                {
                    if (needsPrepopulation)
                    {
                        await Prepopulate(new PrepopulateInput(newEntries));
                        // The flag is set before the task is completed, so waiters that wake up
                        // read 1 and leave the loop for the Update path.
                        Interlocked.Exchange(ref _prepopulationDone, 1);

                        if (isFirstWaiter)
                        {
                            // the first thread completes the task awaited by subsequent callers
                            // so any further updates can be handled by `Update`
                            lock (_prepopulationLock)
                            {
                                // The task is completed and cleared under the lock. A later caller
                                // that enters the lock therefore either sees the flag as 1 or
                                // creates a new task, and never picks up a task that has already
                                // completed.
                                _prepopulationTcs!.SetResult();
                                _prepopulationTcs = null;
                            }
                        }

                        Log.Information("[app-discovery] Prepopulated indexer with {NumEntries} entries successfully", newEntries.Length);
                    }
                    else
                    {
                        // Both arrays are sent as given, even if one of them is empty.
                        await Update(new UpdateInput(newEntries, deletionPaths));
                        Log.Information("[app-discovery] Updated indexer with {NumEntries} new entries and {NumDeleted} deleted entries successfully", newEntries.Length, deletionPaths.Length);
                    }

                    // Success on any attempt ends the method with no further retries.
                    return;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "[app-discovery] UpdateOrPrepopulate failed (attempt {Attempt}/{MaxAttempts})", attempt, maxAttempts);
                    if (attempt < maxAttempts)
                    {
                        // Linear backoff: a failure on attempt 1 waits 5000 ms and a failure on
                        // attempt 2 waits 10000 ms. A failure on attempt 3 is not delayed but
                        // rethrown, so the total waiting is at most 15 s.
                        var delay = attempt * 5000;
                        Log.Information("[app-discovery] Retrying UpdateOrPrepopulate in {DelayMs}ms", delay);
                        await Task.Delay(delay);
                    }
                    else
                    {
                        Log.Error(ex, "[app-discovery] UpdateOrPrepopulate failed after {MaxAttempts} attempts", maxAttempts);

                        // let any waiting threads know that the task failed
                        // so they don't wait forever
                        if (isFirstWaiter)
                        {
                            lock (_prepopulationLock)
                            {
                                // SetResult rather than SetException, so waiters wake without
                                // throwing. They then re-check the flag, see 0, and one of them
                                // starts a new prepopulation.
                                _prepopulationTcs!.SetResult();
                                _prepopulationTcs = null;
                            }
                        }

                        // A bare throw keeps the original stack trace, so the caller sees the last
                        // attempt's exception.
                        throw;
                    }
                }
            }
        }

        internal sealed record Entry(string name, string path, string applicationId, Entry.ContentType contentType,
            long modifiedAt, long lastusedAt, bool startupItem)
        {
            /// <summary>
            /// Each constant is a distinct single bit, from 1 up to 2048 (bits 0 to 11). Being a
            /// record struct, two values compare equal when their field0 values match.
            /// </summary>
            internal record struct ContentType(ulong field0)
            {
                internal static readonly ContentType Other = new(1);
                internal static readonly ContentType App = new(2);
                internal static readonly ContentType Preference = new(4);
                internal static readonly ContentType Archive = new(8);
                internal static readonly ContentType Document = new(16);
                internal static readonly ContentType Image = new(32);
                internal static readonly ContentType Video = new(64);
                internal static readonly ContentType Audio = new(128);
                internal static readonly ContentType Pdf = new(256);
                internal static readonly ContentType Presentation = new(512);
                internal static readonly ContentType Text = new(1024);
                internal static readonly ContentType Game = new(2048);
            }
        }

        internal sealed record PrepopulateInput(Entry[] initialItems);

        internal sealed record UpdateInput(Entry[] newEntries, string[] deletionPaths);
    }

    internal static class System
    {
        internal static Task HandleDeeplink(DeepLinkInput input)
        {
            return _UntypedClient<Dispatcher>.SystemHandleDeeplink(input);
        }

        /// <summary>
        /// The System inputs carry a windowId, while General's window inputs carry only a bool and
        /// rely on the destination to pick the webview.
        /// </summary>
        internal static Task UpdateWindowClosed(UpdateWindowClosedInput input)
        {
            return _UntypedClient<Dispatcher>.SystemUpdateWindowClosed(input);
        }

        internal static Task UpdateWindowFocus(UpdateWindowFocusInput input)
        {
            return _UntypedClient<Dispatcher>.SystemUpdateWindowFocus(input);
        }

        internal static Task UpdateWindowVisibility(UpdateWindowVisibilityInput input)
        {
            return _UntypedClient<Dispatcher>.SystemUpdateWindowVisibility(input);
        }

        internal sealed record DeepLinkInput(string url);

        internal sealed record UpdateWindowClosedInput(string windowId);

        internal sealed record UpdateWindowFocusInput(string windowId, bool focused);

        internal sealed record UpdateWindowVisibilityInput(string windowId, bool visible);
    }

    internal static class Hotkey
    {
        internal static Task<GetAllOutput> GetAll()
        {
            return _UntypedClient<Dispatcher>.HotkeyGetAll<GetAllOutput>();
        }

        internal sealed record GetAllOutput(GetAllOutput.HotKey[] hotkeys)
        {
            /// <summary>
            /// hotkey is left as object, so this code imposes no fixed shape on it.
            /// </summary>
            internal sealed record HotKey(string id, object hotkey);
        }
    }

    #region snippets

    internal static class Snippets
    {
        internal static Task<SnippetKeyword[]> GetAllKeywordSnippets()
        {
            return _UntypedClient<Dispatcher>.SnippetsGetAllKeywordSnippets<SnippetKeyword[]>();
        }

        /// <summary>
        /// The destination defaults to the Main webview, and callers may pass another.
        /// </summary>
        internal static Task<ExpandSnippetOutput> ExpandSnippet(ExpandSnippetInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.SnippetsExpandSnippet<ExpandSnippetInput, ExpandSnippetOutput>(input, destination);
        }

        internal static Task<SnippetsAutoExpansionConfig> GetAutoExpansionConfig()
        {
            return _UntypedClient<Dispatcher>.SnippetsGetAutoExpansionConfig<SnippetsAutoExpansionConfig>();
        }

        internal sealed record SnippetKeyword(int id, string keyword);

        internal sealed record ExpandSnippetInput(int snippetId);

        /// <summary>
        /// resolvedText is nullable and comes alongside the cancelled flag.
        /// </summary>
        internal sealed record ExpandSnippetOutput(bool cancelled, string? resolvedText);

        internal sealed record SnippetsAutoExpansionConfig(bool enabled);
    }

    #endregion

    internal static class General
    {
        internal static Task OpenBrirenoCommand(OpenBrirenoCommandInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralOpenBrirenoCommand(input, destination);
        }

        internal static Task UpdateConfig(UpdateConfigInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralConfigurationUpdate(input, destination);
        }

        /// <summary>
        /// Unlike the other General wrappers, this one requires an explicit destination.
        /// </summary>
        internal static Task EmitKeyboardEvent(EmitKeyboardEventInput input, WebViewIdentifier destination)
        {
            return _UntypedClient<Dispatcher>.GeneralEmitKeyboardEvent(input, destination);
        }

        /// <summary>
        /// This call and ApplicationDiscoveryComplete send no input record; only the method and
        /// destination identify them.
        /// </summary>
        internal static Task InvalidateApplications(WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralInvalidateApplications(destination);
        }

        internal static Task OnApplicationDelete(OnApplicationDeleteInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralOnApplicationDelete(input, destination);
        }

        internal static Task ApplicationDiscoveryComplete(WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralApplicationDiscoveryComplete(destination);
        }

        internal static Task UpdateWindowVisibility(UpdateWindowVisibilityInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralUpdateWindowVisibility(input, destination);
        }

        internal static Task UpdateWindowFocus(UpdateWindowFocusInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralUpdateWindowFocus(input, destination);
        }

        internal static Task RunningApplicationsUpdate(RunningApplicationsUpdateRequestInput input, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralRunningApplicationsUpdate(input, destination);
        }

        internal static Task DispatchNativeEvent(NativeEvent nativeEvent, WebViewIdentifier destination = WebViewIdentifier.Main)
        {
            return _UntypedClient<Dispatcher>.GeneralDispatchNativeEvent(nativeEvent, destination);
        }

        internal sealed record OpenBrirenoCommandInput(string id);

        internal sealed record UpdateConfigInput(int nodePort, string webViewClientAuthToken);

        /// <summary>
        /// keyboardSequence is serialized through RawJsonStringConverter instead of the
        /// serializer's default string handling.
        /// </summary>
        internal sealed record EmitKeyboardEventInput(
            [property: JsonConverter(typeof(RawJsonStringConverter))]
            string keyboardSequence);

        internal sealed record OnApplicationDeleteInput(string appId);

        internal sealed record UpdateWindowVisibilityInput(bool visible);

        internal sealed record UpdateWindowFocusInput(bool focused);

        internal sealed record RunningApplicationWithHidden(string path, bool hidden);

        internal record RunningApplicationsUpdateRequestInput(List<RunningApplicationWithHidden> applications, bool showIndicators);

        /// <summary>
        /// domain groups events, name identifies the event within that domain, and data is an
        /// optional payload. DragAndDrop fixes the domain to "drag-and-drop".
        /// </summary>
        internal record NativeEvent(string domain, string name, object? data)
        {
            internal record DragAndDrop(string name, object? data) : NativeEvent("drag-and-drop", name, data)
            {
                internal sealed record DropData(string[] filePaths);

                internal static DragAndDrop Enter() => new("drag-enter", null);

                internal static DragAndDrop Exit() => new("drag-exit", null);

                internal static DragAndDrop End() => new("drag-end", null);

                /// <summary>
                /// Drop is the only drag event with a payload. It wraps the paths in DropData so
                /// that data has a filePaths member, and the other three factories pass null.
                /// </summary>
                internal static DragAndDrop Drop(string[] filePaths) =>
                    new("drop", new DropData(filePaths));
            }
        }
    }

    internal static class Settings
    {
        internal static Task<GetGeneralSettingsOutput> GetGeneralSettings()
        {
            return _UntypedClient<Dispatcher>.SettingsGetGeneralSettings<GetGeneralSettingsOutput>();
        }

        internal static Task<GetInternalExtensionSettingsOutput> GetInternalExtensionSettings(ExtensionIdentifier identifier)
        {
            // The enum is turned into its string id by ToExtensionId before it is sent as
            // GetInternalExtensionSettingsInput.
            return _UntypedClient<Dispatcher>.SettingsGetInternalExtensionSettings<GetInternalExtensionSettingsInput, GetInternalExtensionSettingsOutput>(
                new GetInternalExtensionSettingsInput(identifier.ToExtensionId())
            );
        }

        /// <summary>
        /// globalHotkey is typed as object, so its structure is passed along without being checked
        /// here.
        /// </summary>
        internal sealed record GetGeneralSettingsOutput(bool followSystemAppearance, string themeId, bool openAtLogin,
            bool showInMenuBar, string windowMode, string windowPresentationMode, object globalHotkey);

        internal enum ExtensionIdentifier
        {
            Clipboard,
            Snippets
        }

        internal sealed record GetInternalExtensionSettingsInput(string extensionId);

        internal sealed record GetInternalExtensionSettingsOutput(bool enabled);
    }

    /// <summary>
    /// The dispatch implementation for commands.
    /// It sends requests either to the backend over the WebSocket connection
    /// or to the webview identified by the destination,
    /// and so implements the communication transport layer with TypeScript.
    /// The generated code calls these methods using the appropriate input, output and options.
    /// </summary>
    private class Dispatcher : IWebSocketRequestDispatcher, IWebViewMultiRequestDispatcher<WebViewIdentifier>
    {
        /// <summary>
        /// The WebSocket overloads forward straight to App.Current.Backend.Send. The overload
        /// without TOutput expects no typed response.
        /// </summary>
        public static Task<TOutput> DispatchWebSocketRequest<TInput, TOutput>(string method, TInput input)
        {
            return App.Current.Backend.Send<TInput, TOutput>(method, input);
        }

        public static Task DispatchWebSocketRequest<TInput>(string method, TInput input)
        {
            return App.Current.Backend.Send(method, input);
        }

        /// <summary>
        /// TInput is not kept when the input is passed on: WebviewDispatcher accepts it as object,
        /// and only TOutput remains generic.
        /// </summary>
        public static Task<TOutput> DispatchWebViewRequest<TInput, TOutput>(WebViewIdentifier destination, string method, TInput input)
        {
            return WebviewDispatcher.Request<TOutput>(destination, method, input);
        }

        public static Task DispatchWebViewRequest<TInput>(WebViewIdentifier destination, string method, TInput input)
        {
            return WebviewDispatcher.Request(destination, method, input);
        }
    }

    private static class WebviewDispatcher
    {
        internal static Task Request(WebViewIdentifier destination, string method, object input)
        {
            // SendMessage runs inside DispatcherEx.InvokeIfNeeded with App.Current.Dispatcher, so
            // both the window lookup and the send happen in the dispatched delegate. This overload
            // uses SendMessage<object> and exposes only completion.
            return DispatcherEx.InvokeIfNeeded(App.Current.Dispatcher, () => SendMessage<object>(destination, method, input));
        }

        internal static Task<TOutput?> Request<TOutput>(WebViewIdentifier destination, string method, object input)
        {
            return DispatcherEx.InvokeIfNeeded(App.Current.Dispatcher, () => SendMessage<TOutput>(destination, method, input));
        }

        private static Task<TOutput?> SendMessage<TOutput>(WebViewIdentifier destination, string method,
            object input)
        {
            // GetWindow resolves the identifier to a window, and that window's SendIPCRequest
            // carries the method name and input.
            return destination.GetWindow().SendIPCRequest<TOutput>(method, input);
        }
    }
}
