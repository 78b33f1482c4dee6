/*
 * Creates the WebView2 environment used by the app's web views, blocking until creation finishes.
 * A missing runtime becomes WebView2RuntimeNotInstalledException, and any other creation failure
 * is wrapped in InvalidOperationException. Browser-process exits are logged, and a Failed exit
 * ends the app through ShowFatalErrorAndExit. RegisterProcessFailedHandler attaches a handler to
 * each CoreWebView2. That handler shuts the app down when the browser process exits, reloads the
 * page when the renderer exits or hangs, and only logs other failure kinds.
 */
using System.Diagnostics;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using Serilog;

namespace Brireno;

/// <summary>
/// Lets callers tell a missing runtime apart from other setup failures, keeping the original
/// exception as the inner one.
/// </summary>
public class WebView2RuntimeNotInstalledException(Exception innerException)
    : Exception("WebView2 Runtime is not installed", innerException);

public class WebView2Env
{
    public CoreWebView2Environment Environment { get; }

    public WebView2Env()
    {
        try
        {
            Environment = CreateEnvironmentSync();
            Environment.BrowserProcessExited += HandleBrowserProcessExited;
        }
        catch (AggregateException ae) when (ae.InnerException is WebView2RuntimeNotFoundException)
        {
            // Task.Wait in CreateEnvironmentSync wraps creation failures in AggregateException, so
            // the missing-runtime case is recognised here by its inner exception. The next catch
            // handles the same exception when it arrives unwrapped.
            HandleWebView2RuntimeNotFound(ae.InnerException);
        }
        catch (WebView2RuntimeNotFoundException ex)
        {
            HandleWebView2RuntimeNotFound(ex);
        }
        catch (Exception ex)
        {
            // Any other failure is logged as fatal and rethrown, with the original kept as the
            // inner exception.
            Log.Fatal(ex, "Failed to initialize WebView2 environment");
            throw new InvalidOperationException($"Failed to initialize WebView2 environment: {ex.Message}", ex);
        }
    }

    private static void HandleWebView2RuntimeNotFound(Exception ex)
    {
        // This method always throws, so the constructor never completes when the runtime is
        // missing and Environment is never left unset.
        Log.Logger.ErrorWithoutSentry(ex, "WebView2 Runtime not found");
        throw new WebView2RuntimeNotInstalledException(ex);
    }

    static CoreWebView2Environment CreateEnvironmentSync()
    {
        // Leading and trailing spaces keep the switches separated when debug flags are appended
        // below.
        // WebResourceRequested is raised for a custom scheme only once it is registered: the pages'
        // ipc://image?path=... requests reach WebView2ResourceHandler through it.
        var options = new CoreWebView2EnvironmentOptions(
            customSchemeRegistrations: [new CoreWebView2CustomSchemeRegistration("ipc") { HasAuthorityComponent = true }])
        {
            AdditionalBrowserArguments = " --allow-file-access-from-files --disable-background-timer-throttling ",
            EnableTrackingPrevention = false,
            AreBrowserExtensionsEnabled = false,
            ScrollBarStyle = CoreWebView2ScrollbarStyle.FluentOverlay,
            ExclusiveUserDataFolderAccess = false,
            AllowSingleSignOnUsingOSPrimaryAccount = false
        };

        if (WebViewDebugOptions.EnableAllWebViewLogs)
        {
            options.AdditionalBrowserArguments += " --enable-logging=stderr --v=1";
        }

        if (WebViewDebugOptions.EnableReactDevTools)
        {
            options.AdditionalBrowserArguments += " --remote-debugging-port=8097";
        }

        var environmentTask = CoreWebView2Environment.CreateAsync(options: options);
        // Blocks the calling thread until the environment exists. A failure surfaces from Wait as
        // an AggregateException, which the constructor unwraps.
        environmentTask.Wait();
        return environmentTask.Result;
    }

    private void HandleBrowserProcessExited(object? sender, CoreWebView2BrowserProcessExitedEventArgs e)
    {
        Log.Warning("Browser process exited. Kind: {Kind}, ProcessId: {ProcessId}",
            e.BrowserProcessExitKind, e.BrowserProcessId);

        // Only a Failed exit ends the app. A normal exit and any unrecognised kind are only
        // logged.
        switch (e.BrowserProcessExitKind)
        {
            case CoreWebView2BrowserProcessExitKind.Normal:
                Log.Information("Browser process exited normally");
                break;

            case CoreWebView2BrowserProcessExitKind.Failed:
                Log.Fatal("Browser process failed. Shutting down");
                App.Current.ShowFatalErrorAndExit("WebView2 browser process failed unexpectedly.");
                break;

            default:
                Log.Warning("Unknown browser process exit kind. Proceeding with caution");
                break;
        }
    }

    public void RegisterProcessFailedHandler(CoreWebView2 coreWebView, IPC.WebViewIdentifier identifier)
    {
        // The lambda captures both identifier and coreWebView, so each failure is logged and
        // recovered against the web view that raised it.
        coreWebView.ProcessFailed += (_, e) => HandleProcessFailed(e, identifier, coreWebView);
    }

    private void HandleProcessFailed(CoreWebView2ProcessFailedEventArgs e, IPC.WebViewIdentifier identifier, CoreWebView2 coreWebView)
    {
        Log.Error("WebView2 process failed. Kind: {Kind}, Reason: {Reason} on webview {Identifier}",
            e.ProcessFailedKind, e.Reason, identifier.ToString());

        switch (e.ProcessFailedKind)
        {
            case CoreWebView2ProcessFailedKind.BrowserProcessExited:
                Log.Fatal("Main browser process exited unexpectedly. Shutting down on webview {Identifier}", identifier.ToString());
                // Losing the main browser process is fatal, matching the Failed case in
                // HandleBrowserProcessExited.
                App.Current.ShowFatalErrorAndExit("WebView2 browser process exited unexpectedly.");
                break;

            case CoreWebView2ProcessFailedKind.RenderProcessExited:
                Log.Warning("Render process exited. Attempting to reload on webview {Identifier}", identifier.ToString());
                // Both renderer exit and renderer unresponsiveness recover the same way, by
                // reloading the page in that web view.
                coreWebView.Reload();
                break;

            case CoreWebView2ProcessFailedKind.RenderProcessUnresponsive:
                Log.Warning("Render process unresponsive. Attempting to reload on webview {Identifier}", identifier.ToString());
                coreWebView.Reload();
                break;

            case CoreWebView2ProcessFailedKind.FrameRenderProcessExited:
                // Frame, GPU, utility and unrecognised failures are only logged. No recovery
                // action is taken for them here.
                Log.Warning("Frame render process exited. Frames affected: {FrameCount} on webview {Identifier}", e.FrameInfosForFailedProcess.Count, identifier.ToString());
                break;

            case CoreWebView2ProcessFailedKind.GpuProcessExited:
                Log.Information("GPU process exited. Auto-recovering on webview {Identifier}", identifier.ToString());
                break;

            case CoreWebView2ProcessFailedKind.UtilityProcessExited:
                Log.Information("Utility process exited. Process description: {Description} on webview {Identifier}", e.ProcessDescription, identifier.ToString());
                break;

            default:
                Log.Warning("Other process exited. Kind: {Kind} on webview {Identifier}", e.ProcessFailedKind, identifier.ToString());
                break;
        }
    }
}
