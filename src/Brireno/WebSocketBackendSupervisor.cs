using System.Diagnostics;
using System.IO;
using Serilog;

namespace Brireno;

/// <summary>
/// Runs a backend that is reached over a WebSocket (the legacy Node backend): kills an orphan left
/// by an earlier run, launches the process, pipes its output into the backend's log buffer, waits
/// for the port it writes, connects and wraps the socket in a WebSocketBridge. An unexpected
/// closure of the socket or exit of the process relaunches it, at most MaxRelaunchAttempts times
/// over the supervisor's life; after that FailAndExit ends the app.
/// </summary>
internal sealed class WebSocketBackendSupervisor
{
    /// <summary>
    /// Shared with the native coordinator's configuration (XrayBackendCoordinatorFactory).
    /// </summary>
    internal const int MaxRelaunchAttempts = 3;

    // The same waits the native coordinator is configured with.
    private static readonly TimeSpan InitTimeout = TimeSpan.FromMinutes(5);
    private static readonly TimeSpan HandshakeTimeout = TimeSpan.FromSeconds(30);
    private static readonly TimeSpan OrphanPollTimeout = TimeSpan.FromSeconds(10);
    private static readonly TimeSpan RelaunchDelay = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan ShutdownTimeout = TimeSpan.FromSeconds(5);
    private static readonly TimeSpan PortFilePollInterval = TimeSpan.FromMilliseconds(100);

    private readonly IWebSocketBackend _backend;
    private readonly WebSocketBackendSupervisorConfig _config;
    private readonly ILogger _log;
    private readonly object _lock = new();

    private TaskCompletionSource<WebSocketBridge> _bridgeTcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private TaskCompletionSource<int> _portTcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private WebSocketBridge? _bridge;
    private Process? _process;
    /// <summary>
    /// Bumped on every failure, so that the closure and the exit of one crashed run, or a launch
    /// that is already superseded, trigger a single relaunch.
    /// </summary>
    private int _generation;
    private int _relaunchAttempts;
    private bool _isStopping;

    /// <summary>
    /// The bridge of the running backend. While a relaunch is pending this is a new task that
    /// completes once the relaunched backend is connected.
    /// </summary>
    internal Task<WebSocketBridge> Bridge
    {
        get { lock (_lock) return _bridgeTcs.Task; }
    }

    /// <summary>
    /// The port the running backend listens on; replaced like Bridge while a relaunch is pending.
    /// </summary>
    internal Task<int> Port
    {
        get { lock (_lock) return _portTcs.Task; }
    }

    /// <summary>
    /// Raised on the thread pool after each successful connection, with IsRelaunchAfterFailure set
    /// for every launch but the first.
    /// </summary>
    internal event EventHandler<IBackendLaunchedEventArgs>? Launched;

    internal WebSocketBackendSupervisor(IWebSocketBackend backend)
    {
        _backend = backend;
        _config = backend.Config;
        _log = Log.ForContext("SourceContext", _config.ContextName);

        // Stops the backend with the host, as the native backend does.
        AppDomain.CurrentDomain.ProcessExit += (_, _) =>
        {
            try
            {
                KillGracefullyIfPossible().Wait();
            }
            catch
            {
                // Nothing we can really do
            }
        };

        _ = Task.Run(() => LaunchAsync(isRelaunch: false));
    }

    /// <summary>
    /// Ends the app after the backend failed for good: logs it and shows the fatal error, which
    /// shuts the app down.
    /// </summary>
    internal static void FailAndExit()
    {
        Log.Fatal("The backend failed and could not be relaunched");
        App.Current.ShowFatalErrorAndExit("The Brireno backend stopped unexpectedly and could not be restarted.");
    }

    /// <summary>
    /// Stops supervising, closes the connection and gives the process ShutdownTimeout to exit
    /// before it is killed.
    /// </summary>
    internal async Task KillGracefullyIfPossible()
    {
        WebSocketBridge? bridge;
        Process? process;
        lock (_lock)
        {
            _isStopping = true;
            bridge = _bridge;
            process = _process;
        }

        bridge?.StopListening();
        if (process is null) return;

        try
        {
            if (!process.HasExited)
            {
                using var cts = new CancellationTokenSource(ShutdownTimeout);
                try
                {
                    await process.WaitForExitAsync(cts.Token);
                }
                catch (OperationCanceledException)
                {
                    _log.Warning("Backend did not exit within {Seconds} s -> killing it", ShutdownTimeout.TotalSeconds);
                    process.Kill(entireProcessTree: true);
                }
            }

            File.Delete(_config.PidFilePath);
        }
        catch (Exception ex)
        {
            _log.Warning(ex, "Failed to stop the backend");
        }
    }

    private async Task LaunchAsync(bool isRelaunch)
    {
        int generation;
        lock (_lock)
        {
            if (_isStopping) return;
            generation = _generation;
        }

        try
        {
            KillOrphan();
            // The backend writes a new port file once it listens, so a stale one must not be read.
            File.Delete(_config.PortFilePath);

            var process = _backend.Launch();
            lock (_lock)
            {
                _process = process;
            }
            File.WriteAllText(_config.PidFilePath, process.Id.ToString());
            _log.Information("Launched backend process {Pid}", process.Id);

            process.OutputDataReceived += (_, e) =>
            {
                if (e.Data != null) _backend.LogBuffer.ProcessStdOutLine(e.Data, _log);
            };
            process.ErrorDataReceived += (_, e) =>
            {
                if (e.Data != null) _backend.LogBuffer.ProcessStdErrLine(e.Data, _log);
            };
            process.EnableRaisingEvents = true;
            process.Exited += (_, _) => OnProcessExited(process, generation);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            var port = await WaitForPort(process);
            using var handshakeCts = new CancellationTokenSource(HandshakeTimeout);
            var socket = await _backend.Connect(port).WaitAsync(handshakeCts.Token);
            var bridge = new WebSocketBridge(socket);
            bridge.OnUnexpectedClosure += (_, _) => HandleFailure(generation, "the connection closed unexpectedly");

            lock (_lock)
            {
                if (_isStopping || generation != _generation)
                {
                    bridge.StopListening();
                    return;
                }

                _bridge = bridge;
                _portTcs.TrySetResult(port);
                _bridgeTcs.TrySetResult(bridge);
            }

            _log.Information("Connected to backend on port {Port}", port);
            Launched?.Invoke(this, new IBackendLaunchedEventArgs
            {
                IsRelaunchAfterFailure = isRelaunch,
                IsLegacyBackend = true
            });
        }
        catch (Exception ex)
        {
            _log.Error(ex, "Failed to launch the backend");
            HandleFailure(generation, "the launch failed");
        }
    }

    /// <summary>
    /// Polls for the port file the backend writes once it listens; fails if the process exits first
    /// or InitTimeout passes.
    /// </summary>
    private async Task<int> WaitForPort(Process process)
    {
        var deadline = DateTime.UtcNow + InitTimeout;
        while (DateTime.UtcNow < deadline)
        {
            if (process.HasExited)
            {
                throw new Exception($"Backend exited with code {process.ExitCode} before writing its port");
            }

            if (File.Exists(_config.PortFilePath)
                && int.TryParse(File.ReadAllText(_config.PortFilePath).Trim(), out var port))
            {
                return port;
            }

            await Task.Delay(PortFilePollInterval);
        }

        throw new TimeoutException($"Backend did not write {_config.PortFilePath} within {InitTimeout}");
    }

    private void OnProcessExited(Process process, int generation)
    {
        // Waiting once more lets the asynchronous stdout and stderr readers reach their end before
        // the buffers are flushed.
        process.WaitForExit();
        _backend.LogBuffer.FlushAllBuffers(_log);
        _log.Information("Backend process {Pid} exited with code {ExitCode}", process.Id, process.ExitCode);

        HandleFailure(generation, $"the process exited with code {process.ExitCode}");
    }

    private void HandleFailure(int generation, string reason)
    {
        WebSocketBridge? bridge;
        Process? process;
        int attempt;
        lock (_lock)
        {
            if (_isStopping || generation != _generation) return;

            _generation++;
            attempt = ++_relaunchAttempts;
            bridge = _bridge;
            process = _process;
            _bridge = null;
            _process = null;

            // Requests made from now on wait for the relaunched backend.
            if (_bridgeTcs.Task.IsCompleted) _bridgeTcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
            if (_portTcs.Task.IsCompleted) _portTcs = new(TaskCreationOptions.RunContinuationsAsynchronously);
        }

        _log.Error("Backend failed: {Reason}", reason);
        bridge?.StopListening();
        try
        {
            if (process is { HasExited: false }) process.Kill(entireProcessTree: true);
        }
        catch (Exception ex)
        {
            _log.Warning(ex, "Failed to kill the failed backend process");
        }

        if (attempt > MaxRelaunchAttempts)
        {
            lock (_lock)
            {
                _bridgeTcs.TrySetException(new Exception("The backend failed and was not relaunched"));
                _portTcs.TrySetException(new Exception("The backend failed and was not relaunched"));
            }
            FailAndExit();
            return;
        }

        _log.Warning("Relaunching backend in {Seconds} s (attempt {Attempt}/{MaxAttempts})", RelaunchDelay.TotalSeconds, attempt, MaxRelaunchAttempts);
        _ = Task.Run(async () =>
        {
            await Task.Delay(RelaunchDelay);
            await LaunchAsync(isRelaunch: true);
        });
    }

    /// <summary>
    /// Kills the process named in the pid file if it is still running under the backend's process
    /// name, e.g. after the host crashed and left it behind.
    /// </summary>
    private void KillOrphan()
    {
        if (!File.Exists(_config.PidFilePath)) return;

        try
        {
            if (int.TryParse(File.ReadAllText(_config.PidFilePath).Trim(), out var pid))
            {
                using var orphan = Process.GetProcessById(pid);
                if (string.Equals(orphan.ProcessName, _config.BackendProcessNameToKill, StringComparison.OrdinalIgnoreCase))
                {
                    _log.Warning("Killing orphaned backend process {Pid}", pid);
                    orphan.Kill(entireProcessTree: true);
                    orphan.WaitForExit(OrphanPollTimeout);
                }
            }
        }
        catch (ArgumentException)
        {
            // No process with that id is running any more.
        }
        catch (Exception ex)
        {
            _log.Warning(ex, "Failed to kill the orphaned backend process");
        }

        File.Delete(_config.PidFilePath);
    }
}
