/*
 * IPC handlers that answer application queries and perform application actions: resolving the
 * default application for a path, reporting the frontmost application, looking up an application
 * path, copying the selected text, minimizing windows and opening applications. They share state
 * through App.Current, whose HostApi.AppDiscoveryService, Dispatcher and BrirenoWindow they use,
 * and through the last foreground window recorded by NativeContext. Work that touches windows or
 * the discovery service is run on App.Current.Dispatcher.
 */
using System.IO;
using Brireno.HostAPI.AppDiscovery;
using Brireno.Utils;
using Windows.Win32.Foundation;
using CsBindgen;
using Path = System.IO.Path;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
internal class GetDefaultApplicationRequestHandler :
    IGetDefaultRequestHandler<GetDefaultApplicationRequestHandler.Input,
        GetDefaultApplicationRequestHandler.Output>
{
    /// <summary>
    /// Sentinel path that stands for the default browser; it is resolved through the http scheme
    /// instead of being parsed.
    /// </summary>
    private const string DefaultBrowserValue = "__brireno_remote_url__";
    
    public static async Task<Output> Handle(Input input, Source source)
    {
        string executablePath;
        CollectedApplication? application;

        // A directory path is handled by the file explorer: the custom one if
        // GetCustomFileExplorer returns a value, otherwise DefaultExplorer.
        if (Directory.Exists(input.path))
        {
            executablePath = Explorer.GetCustomFileExplorer() ?? Explorer.DefaultExplorer;
            if (string.IsNullOrEmpty(executablePath))
            {
                throw new Exception("Could not find application associated to " + input.path);
            }
            
            application = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(executablePath);
        }
        else
        {
            var potentialScheme = input.path == DefaultBrowserValue
                ? Uri.UriSchemeHttp
                : Uri.TryCreate(input.path, UriKind.Absolute, out var uri) && uri != null
                    ? uri.Scheme
                    : Path.GetExtension(input.path);

            executablePath = FileAssociations.GetExecutable(potentialScheme);
            application = await FileAssociations.GetAssociatedApplication(potentialScheme);
        }
        
        // A discovered application is preferred because it carries an index path for windowsAppId.
        // Otherwise the raw executable is reported with its friendly name and an empty
        // windowsAppId.
        if (application != null)
        {
            return new Output(application.DisplayName, application.GetPath(), application.Id.IndexPath);
        }
        // The friendly-name lookup is skipped when no executable was found, leaving name empty so
        // the method falls through to the exception.
        var name = string.IsNullOrEmpty(executablePath) ? "" : FileAssociations.GetApplicationFriendlyName(executablePath);

        if (!string.IsNullOrEmpty(name))
        {
            return new Output(name, executablePath, string.Empty);
        }

        // Reached when neither a discovered application nor a named executable exists for the
        // path.
        throw new Exception("Could not find application associated to " + input.path);
    }

    internal sealed record Input(string path);

    internal sealed record Output(string name, string path, string windowsAppId);
}

[IPCHandler]
internal class GetFrontmostApplicationRequestHandler :
    IGetFrontmostRequestHandler<GetFrontmostApplicationRequestHandler.Output>
{
    public static unsafe Task<Output?> Handle(Source source)
    {
        // With no recorded foreground window there is nothing to report, so the result is null
        // rather than an error.
        var lastOutsideWindow = NativeContext.GetLastForegroundWindow();

        if (lastOutsideWindow == null)
        {
            return Task.FromResult((Output?)null);
        }

        var appInfo = NativeContext.GetFrontmostApplication((uint)lastOutsideWindow.Value);

        if (appInfo == null)
        {
            return Task.FromResult((Output?)null);
        }

        // The native struct gives pointers and character counts, and ToString copies each span
        // into a managed string before the handler returns.
        var name = new ReadOnlySpan<char>(appInfo->name_ptr, (int)appInfo->name_len);
        var path = new ReadOnlySpan<char>(appInfo->path_ptr, (int)appInfo->path_len);
        
        var nameString = name.ToString();
        var pathString = path.ToString();

        // The reported name is the friendly name looked up from the executable path.
        return Task.FromResult<Output?>(new Output(FileAssociations.GetApplicationFriendlyName(pathString), pathString));
    }

    internal sealed record Input(string path);

    internal sealed record Output(string name, string path);
}

[IPCHandler]
internal class GetPathRequestHandler :
    IGetPathRequestHandler<GetPathRequestHandler.Input, string>
{
    public static Task<string> Handle(Input input, Source source)
    {
        return Task.FromResult(App.Current.HostApi.AppDiscoveryService.GetApplicationPath(input.path));
    }

    internal sealed record Input(string path);
}

[IPCHandler]
internal class GetSelectedTextRequestHandler : IGetSelectedTextRequestHandler<string>
{
    /// <summary>
    /// Upper bound passed to the copy from the foreground app, so a slow or unresponsive app cannot
    /// stall the request for long.
    /// </summary>
    private static readonly TimeSpan CopyTextTimeout = TimeSpan.FromMilliseconds(200);

    public static async Task<string?> Handle(Source source)
    {
        var windowHandle = NativeContext.GetLastForegroundWindow();
        if (windowHandle == null)
        {
            return null;
        }

        // A process id of 0 means no owning process was found for the handle, so no text is
        // requested.
        var windowProcessId = NativeMethods.GetWindowThreadProcessId((HWND)windowHandle.Value);
        if (windowProcessId == 0)
        {
            return null;
        }

        // The copy runs on the dispatcher inside PerformActionUnfocused. Only the text element of
        // the returned tuple is passed back, and it may be null.
        return await App.Current.Dispatcher.InvokeAsyncFlatten(async () =>
        {
            var window = App.Current.BrirenoWindow;

            var (_, text) = await window.PerformActionUnfocused(
                () => NativeContext.CopyTextFromForegroundApp(windowProcessId, CopyTextTimeout));

            return text;
        });
    }
}

[IPCHandler]
internal class HideAllAppsExceptFrontmostRequestHandler :
    IHideAllExceptFrontmostRequestHandler
{
    public static Task Handle(Source source)
    {
        // Invoke is synchronous, so minimizing finishes before the completed task is returned.
        App.Current.Dispatcher.Invoke(() =>
        {
            var lastOutsideWindow = NativeContext.GetLastForegroundWindow();

            if (lastOutsideWindow == null)
            {
                return;
            }

            var procId = NativeMethods.GetWindowThreadProcessId((HWND)lastOutsideWindow.Value);

            if (procId != 0)
            {
                // Only the process that owns the last foreground window is excluded from
                // minimizing.
                NativeContext.MinimizeAllWindowsExcept([procId], true);
            }
        });

        return Task.CompletedTask;
    }
}

[IPCHandler]
internal class HideAppRequestHandler :
    IHideRequestHandler<HideAppRequestHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        // The returned task completes once Minimize has run on the dispatcher.
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            App.Current.HostApi.AppDiscoveryService.Minimize(input.path);
        }).Task;
    }

    internal sealed record Input(string path);
}

[IPCHandler]
internal class OpenRequestHandler :
    IOpenRequestHandler<OpenRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            // foregroundIfRunning is passed through unchanged from the request.
            App.Current.HostApi.AppDiscoveryService.OpenApplication(input.path, input.foregroundIfRunning, true);
        }).Task;
    }

    internal sealed record Input(string path, bool foregroundIfRunning);
}
