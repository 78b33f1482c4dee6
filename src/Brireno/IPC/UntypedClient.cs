/*
 * Maps each client call onto a named wire request through the dispatcher type. TDispatcher's
 * dispatch methods are called on the type parameter itself, so the class holds no state and needs
 * no instance. Backend calls go over the web socket, and web view calls also carry the target
 * view. Calls with a result return Task<TOutput> and the others a plain Task. The method strings
 * are not checked by the compiler, so a name that differs from the handler's fails only at run
 * time.
 */
namespace Brireno.IPC;

/// <summary>
/// The untyped side of <see cref="Client"/>: one member per client call, each naming its wire method
/// ("group.verb" in lower camel case, as the host handlers are named) and handing the request to the
/// dispatcher, either to the backend (DispatchWebSocketRequest) or to the web view given as
/// destination (DispatchWebViewRequest). Calls without input send null.
/// </summary>
internal static class _UntypedClient<TDispatcher>
    where TDispatcher : IWebSocketRequestDispatcher, IWebViewMultiRequestDispatcher<WebViewIdentifier>
{
    // ai (web view)

    internal static Task AiCreateNewChat<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "ai.createNewChat", input);

    // auth (backend)

    internal static Task<TOutput> AuthGetUser<TOutput>() =>
        TDispatcher.DispatchWebSocketRequest<object?, TOutput>("auth.getUser", null);

    // clipboard (backend)

    internal static Task ClipboardAdd<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("clipboard.add", input);

    // indexer (backend)

    internal static Task IndexerPrepopulate<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("indexer.prepopulate", input);

    /// <summary>
    /// This is a separate wire method from indexer.prepopulate. The caller picks TInput, and
    /// nothing here checks it against the handler.
    /// </summary>
    internal static Task IndexerUpdate<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("indexer.update", input);

    // system (backend)

    internal static Task SystemHandleDeeplink<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("system.handleDeeplink", input);

    /// <summary>
    /// The system.updateWindow* calls inform the backend and the general.updateWindow* calls inform
    /// one web view, so a caller that wants both informed makes two requests.
    /// </summary>
    internal static Task SystemUpdateWindowClosed<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("system.updateWindowClosed", input);

    internal static Task SystemUpdateWindowFocus<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("system.updateWindowFocus", input);

    internal static Task SystemUpdateWindowVisibility<TInput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest("system.updateWindowVisibility", input);

    // hotkey (backend)

    internal static Task<TOutput> HotkeyGetAll<TOutput>() =>
        TDispatcher.DispatchWebSocketRequest<object?, TOutput>("hotkey.getAll", null);

    // snippets (backend, and the web view for expansion)

    internal static Task<TOutput> SnippetsGetAllKeywordSnippets<TOutput>() =>
        TDispatcher.DispatchWebSocketRequest<object?, TOutput>("snippets.getAllKeywordSnippets", null);

    /// <summary>
    /// This is the only web view call that returns a result. Both type arguments are given
    /// explicitly because TOutput cannot be inferred from the arguments.
    /// </summary>
    internal static Task<TOutput> SnippetsExpandSnippet<TInput, TOutput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest<TInput, TOutput>(destination, "snippets.expandSnippet", input);

    /// <summary>
    /// It takes no input: null is sent with object? as the input type, as for the other getters.
    /// </summary>
    internal static Task<TOutput> SnippetsGetAutoExpansionConfig<TOutput>() =>
        TDispatcher.DispatchWebSocketRequest<object?, TOutput>("snippets.getAutoExpansionConfig", null);

    // general (web view)

    internal static Task GeneralOpenBrirenoCommand<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.openBrirenoCommand", input);

    internal static Task GeneralConfigurationUpdate<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.configurationUpdate", input);

    internal static Task GeneralEmitKeyboardEvent<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.emitKeyboardEvent", input);

    /// <summary>
    /// Without input, the type argument object? must be given, since a bare null gives nothing to
    /// infer TInput from.
    /// </summary>
    internal static Task GeneralInvalidateApplications(WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest<object?>(destination, "general.invalidateApplications", null);

    internal static Task GeneralOnApplicationDelete<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.onApplicationDelete", input);

    /// <summary>
    /// It carries no payload; the destination alone says which view is told that discovery
    /// finished.
    /// </summary>
    internal static Task GeneralApplicationDiscoveryComplete(WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest<object?>(destination, "general.applicationDiscoveryComplete", null);

    internal static Task GeneralUpdateWindowVisibility<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.updateWindowVisibility", input);

    internal static Task GeneralUpdateWindowFocus<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.updateWindowFocus", input);

    internal static Task GeneralRunningApplicationsUpdate<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.runningApplicationsUpdate", input);

    internal static Task GeneralDispatchNativeEvent<TInput>(TInput input, WebViewIdentifier destination) =>
        TDispatcher.DispatchWebViewRequest(destination, "general.dispatchNativeEvent", input);

    // settings (backend)

    internal static Task<TOutput> SettingsGetGeneralSettings<TOutput>() =>
        TDispatcher.DispatchWebSocketRequest<object?, TOutput>("settings.getGeneralSettings", null);

    /// <summary>
    /// This is the one settings call with input. Both type arguments are spelled out because
    /// TOutput appears only in the return type.
    /// </summary>
    internal static Task<TOutput> SettingsGetInternalExtensionSettings<TInput, TOutput>(TInput input) =>
        TDispatcher.DispatchWebSocketRequest<TInput, TOutput>("settings.getInternalExtensionSettings", input);
}
