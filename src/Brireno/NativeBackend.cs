/*
 * Connects the app to the native backend coordinator and serves the requests the coordinator sends
 * back. Backend creates the coordinator with a BackendEventHandler, starts it on a background task
 * and raises Launched once it runs; a start failure ends the process through
 * WebSocketBackendSupervisor.FailAndExit. Send encodes input as UTF-8 JSON bytes, with an empty
 * array standing for null, and decodes replies the same way. BackendEventHandler routes
 * coordinator callbacks: redacted log lines into Serilog, WEB requests and notifications to the
 * app's windows on the UI dispatcher, and ODE requests to handlers found in Registry.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brireno.IPC;
using Brireno.IPC.Handlers;
using Brireno.IPC.Payload;
using Brireno.Utils;
using Serilog;
using InboundRequestDestination = uniffi.xray_backend_coordinator.InboundRequestDestination;
using LogLevel = uniffi.xray_backend_coordinator.LogLevel;
using RequestException = uniffi.xray_backend_coordinator.RequestException;
// ReSharper disable once CheckNamespace
namespace Brireno;

internal class Backend : IBackend
{
    internal readonly uniffi.xray_backend_coordinator.Coordinator Instance;
    
    internal Backend(IAppDataStorage appData, StartupTracer startupTracer, bool enableDiagnosticMode = false) {
        // Field initializers run before the constructor body, so _backendEventHandler already
        // exists when it is passed here.
        Instance = XrayBackendCoordinatorFactory.CreateCoordinator(appData, _backendEventHandler, startupTracer, enableDiagnosticMode);
        AppDomain.CurrentDomain.ProcessExit += OnMainProcessExit;
        // Start runs off the constructing thread, so the constructor returns before the backend is
        // up; only handlers subscribed to Launched by the time Start completes receive the
        // notification.
        Task.Run(async () =>
        {
            try
            {
                await Instance.Start();
                NotifyOfLaunch(isRelaunch: false);
            }
            catch (Exception)
            {
                WebSocketBackendSupervisor.FailAndExit();
            }
        });
    }

    public Task Stop() {
        return Instance.Stop();
    }

    public async Task<TOutput?> Send<TInput, TOutput>(string method, TInput input)
    {
        var serializedInput = input == null
            ? []
            : JsonSerializer.SerializeToUtf8Bytes(input, JsonSerializerEx.DefaultOptions);
        
        var serializedResult = await Instance.Send(
            id: null,
            method,
            data: serializedInput,
            timeout: TimeoutForMethod(method)
        );

        // An empty reply is accepted only when TOutput's default is null: a reference or nullable
        // type gets null back, while a non-nullable value type such as bool throws, because
        // default(bool) is false, not null.
        if (serializedResult.Length == 0)
        {
            if (default(TOutput) != null)
            {
                throw new Exception($"Expected a response for {method} but received null/empty result");
            }
            return default;
        }
        
        try
        {
            return JsonSerializer.Deserialize<TOutput?>(serializedResult, JsonSerializerEx.DefaultOptions);
        }
        catch (Exception ex)
        {
            // The original exception is logged here; the thrown one carries only the method name.
            Log.Error(ex, "Failed to deserialize response for {Method}", method);
            throw new Exception($"Failed to deserialize response for {method}");
        }
    }

    /// <summary>
    /// Only the two indexer methods get a 15-second limit; every other method passes a null timeout
    /// to the coordinator.
    /// </summary>
    private static TimeSpan? TimeoutForMethod(string method)
    {
        return method is "indexer.prepopulate" or "indexer.update"
            ? TimeSpan.FromSeconds(15) // Local indexing should respond quickly; fail fast and rely on later refresh.
            : null;
    }

    public Task Send<TInput>(string method, TInput input)
    {
        return Instance.Send(
            id: null,
            method,
            data: input == null ? [] : JsonSerializer.SerializeToUtf8Bytes(input, JsonSerializerEx.DefaultOptions),
            timeout: TimeoutForMethod(method)
        );
    }

    public event EventHandler<IBackendLaunchedEventArgs>? Launched {
        add => _launched += value;
        remove => _launched -= value;
    }
    private event EventHandler<IBackendLaunchedEventArgs>? _launched;

    private readonly BackendEventHandler _backendEventHandler = new BackendEventHandler();
    private readonly object _eventLock = new();
    
    /// <summary>
    /// Copies the delegate under _eventLock and invokes the copy, so handlers run outside the lock
    /// on the task that awaited Start.
    /// </summary>
    private void NotifyOfLaunch(bool isRelaunch) {
        EventHandler<IBackendLaunchedEventArgs>? backendLaunched;
        lock (_eventLock) {
            backendLaunched = _launched;
        }
        if (backendLaunched is not null) {
            backendLaunched(this, new IBackendLaunchedEventArgs
            {
                IsRelaunchAfterFailure = isRelaunch,
                IsLegacyBackend = false
            });
        }
    }

    /// <summary>
    /// Blocks the exiting thread until the coordinator has stopped; any failure is swallowed
    /// because the process is ending.
    /// </summary>
    private void OnMainProcessExit(object? _, EventArgs e) {
        try
        {
            Instance.Stop().Wait();
        }
        catch
        {
            // Nothing we can really do
        }
    }
}

internal class BackendEventHandler : uniffi.xray_backend_coordinator.EventHandler
{
    private readonly Serilog.ILogger _backendLog = Log.ForContext("SourceContext", "backend");
    public void OnBackendLog(LogLevel level, string message) {
        // There's no Disable log level, so we need an exhaustive switch default
        _backendLog.Write(level switch
        {
            LogLevel.OFF => Serilog.Events.LogEventLevel.Fatal,
            LogLevel.ERROR => Serilog.Events.LogEventLevel.Error,
            LogLevel.WARN => Serilog.Events.LogEventLevel.Warning,
            LogLevel.INFO => Serilog.Events.LogEventLevel.Information,
            LogLevel.DEBUG => Serilog.Events.LogEventLevel.Debug,
            _ => Serilog.Events.LogEventLevel.Verbose,
        }, SensitiveDataRedactor.Instance.Redact(message));
    }

    public void OnFailure() {
        WebSocketBackendSupervisor.FailAndExit();
    }

    /// <summary>
    /// The returned bytes are the reply handed back to the coordinator; failures of the web call or
    /// of a handler surface as RequestException.Other carrying only the exception message.
    /// </summary>
    public async Task<byte[]> OnRequest(string? uuid, string method, InboundRequestDestination destination, byte[] data) {
        switch (destination) {
            case InboundRequestDestination.WEB:
                // Encode request for browser extension
                IPC.Payload.Outbound.Request request = new(uuid!, method, RawJson.FromBytes(data));
                // The request is encoded for the Main web view, then the window is reached on the
                // UI dispatcher; Invoke returns the lambda's task, which is awaited outside the
                // dispatcher call and its result converted with ToBytes.
                string encodedRequest = request.Serialize(method: method, identifier: WebViewIdentifier.Main); 
                // Pass into web: send IPC request message over WebView2
                return (await App.Current.Dispatcher.Invoke(async () =>
                {
                    try
                    {
                        // Get handler results from web and copy them
                        return await App.Current.BrirenoWindow.SendForwardedIPCRequest(uuid!, encodedRequest);
                    }
                    catch (Exception ex)
                    {
                        throw new RequestException.Other(ex.Message);
                    }
                })).ToBytes();
            case InboundRequestDestination.ODE:
                // Find handler and await it
                if (Registry.TryGet(method, out var handler))
                {
                    try
                    {
                        // Empty data becomes a null argument for the handler; the handler's result
                        // is serialized back to JSON bytes, so a null result becomes the JSON text
                        // null rather than an empty array.
                        return JsonSerializer.SerializeToUtf8Bytes(await handler(method, data.Length == 0 ? null : Encoding.UTF8.GetString(data), Source.Backend.ToString()), JsonSerializerEx.DefaultOptions);
                    }
                    catch (Exception ex)
                    {
                        throw new RequestException.Other(ex.Message);
                    }
                }
                Log.Error("Got '{Method}' request but it isn't implemented.", method);
                // Methods without a registered handler are logged and reported back as
                // MethodNotImplemented.
                throw new RequestException.MethodNotImplemented(method, destination);
        }
        throw new RequestException.Other($"Unknown destination ${destination}");
    }

    /// <summary>
    /// The notification is encoded once and sent to every active window on the UI dispatcher; the
    /// call returns without waiting for delivery and does nothing when App.Current is null.
    /// </summary>
    public void OnNotification(string method, byte[] data) {
        IPC.Payload.Outbound.Notification notification = new(method, RawJson.FromBytes(data));
        var encodedNotification = notification.Serialize(method: method, identifier: WebViewIdentifier.Main);
        App.Current?.Dispatcher.InvokeAsync(async () =>
        {
            var windows = App.Current.ActiveWindows;
            await Task.WhenAll(windows.Select(w => w.SendForwardedIPCNotification(encodedNotification)));
        });
    }
}
