using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Windows;
using Microsoft.Web.WebView2.Core;
using Serilog;
using Windows.Win32.Foundation;
using CsBindgen;

namespace Brireno;

public class WebView2ResourceHandler
{
    /// <summary>
    /// ConcurrentBag has no defined enumeration order, so providers are not tried in the order they
    /// were registered.
    /// </summary>
    private readonly ConcurrentBag<IWebView2ResourceProvider> _resourceProviders = [];

    /// <summary>
    /// Only requests in the Image context pass the filter below.
    /// </summary>
    private const CoreWebView2WebResourceContext HandledResourceTypes =
        CoreWebView2WebResourceContext.Image;

    public void RegisterFor(CoreWebView2 coreWebView, IPC.WebViewIdentifier identifier)
    {
        try
        {
            coreWebView.AddWebResourceRequestedFilter("ipc://image*", HandledResourceTypes, CoreWebView2WebResourceRequestSourceKinds.All);
        }
        catch (NotImplementedException ex)
        {
            // A NotImplementedException from adding the filter is treated as the runtime not being
            // available. The user is offered the download page, the runtime version is logged, and
            // the process exits with code 0.
            if (MessageBox.Show("WebView2 Runtime is required to run Brireno but is not installed on your system.\n\nWould you like to download and install it now?", "WebView2 Runtime Not Found", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                NativeMethods.ShellExecute(@"https://go.microsoft.com/fwlink/p/?LinkId=2124703", null, NativeMethods.ShellExecuteOp.open);
            }
            Log.Error(ex, "AddWebResourceRequestedFilter failed. WebView2 version: {Version}", coreWebView.Environment.BrowserVersionString);
            Environment.Exit(0);
        }
        coreWebView.WebResourceRequested += async (sender, e) =>
        {
            // The deferral keeps the request pending across the await. Completing it in finally
            // releases the request even if the handler throws.
            var deferral = e.GetDeferral();
            try
            {
                // CreateHandler is called for every request, so each request gets its own freshly
                // created 404 response.
                await CreateHandler(coreWebView, identifier).Invoke(sender, e);
            }
            finally
            {
                deferral.Complete();
            }
        };
    }

    internal void AddResourceProvider(IWebView2ResourceProvider provider)
    {
        _resourceProviders.Add(provider);
    }

    private Func<object, CoreWebView2WebResourceRequestedEventArgs, Task> CreateHandler(CoreWebView2 coreWebView, IPC.WebViewIdentifier identifier)
    {
        var notFoundResponse = coreWebView.Environment.CreateWebResourceResponse(
            null, 404, "Not Found", "Content-Type: text/plain"
        );

        return async (_, requestedEvent) =>
        {
            try
            {
                await HandleWebResourceRequest(coreWebView, requestedEvent, identifier, notFoundResponse);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so they do not escape the async event handler.
                // In that case no Response is assigned.
                Log.Error(ex, "Couldn't handle resource request '{Uri}' on webview {Identifier}", requestedEvent.Request.ToString(), identifier.ToString());
            }
        };
    }

    private async Task HandleWebResourceRequest(CoreWebView2 coreWebView, CoreWebView2WebResourceRequestedEventArgs requestedEvent, IPC.WebViewIdentifier identifier, CoreWebView2WebResourceResponse notFoundResponse)
    {
        var uri = new Uri(requestedEvent.Request.Uri);

        if (uri.Scheme != "ipc" || uri.Host != "image")
        {
            Log.Warning("Unexpected URI: {Uri} on webview {Identifier}", requestedEvent.Request.ToString(), identifier.ToString());
            return;
        }

        // Pairs without exactly one '=' are dropped, and only values are URL-decoded, not keys. A
        // repeated key makes ToDictionary throw, and CreateHandler's catch logs it. Example:
        // "?path=C%3A%5Ca.png&width=64" gives path "C:\a.png" and width "64".
        var query = uri.Query.TrimStart('?')
            .Split('&')
            .Select(param => param.Split('='))
            .Where(parts => parts.Length == 2)
            .ToDictionary(
                parts => parts[0],
                parts => System.Net.WebUtility.UrlDecode(parts[1])
            );

        if (!query.TryGetValue("path", out var decodedPath))
        {
            Log.Warning("Missing path parameter in URI: {Uri} on webview {Identifier}", requestedEvent.Request.ToString(), identifier.ToString());
            return;
        }

        var width = query.TryGetValue("width", out var w) && int.TryParse(w, out var parsedWidth) ? parsedWidth : (int?)null;
        var height = query.TryGetValue("height", out var h) && int.TryParse(h, out var parsedHeight) ? parsedHeight : (int?)null;

        // A missing or unparsable side copies the other one, so width=64 alone gives 64x64. When
        // neither side parses, size stays null.
        SIZE? size = (width is null && height is null) ? null : new SIZE { cx = width ?? height!.Value, cy = height ?? width!.Value };

        foreach (var resourceProvider in ResourceProvidersForPath(decodedPath))
        {
            // The first provider that returns an image wins, and the remaining providers are not
            // asked.
            if (await resourceProvider.TryObtainImageResourceAsync(decodedPath, size) is { } image)
            {
                requestedEvent.Response = coreWebView.Environment.CreateWebResourceResponse(new MemoryStream(image.Data), 200, "OK", "Content-Type: " + image.ContentType);
                return;
            }
        }

        Log.Debug("Image not found: {Path} on webview {Identifier}", decodedPath, identifier.ToString());
        requestedEvent.Response = notFoundResponse;
    }

    private IEnumerable<IWebView2ResourceProvider> ResourceProvidersForPath(string path)
    {
        // Copying to an array keeps enumeration stable while providers are added concurrently. The
        // Where queries below are deferred and read this snapshot.
        var snapshot = _resourceProviders.ToArray();

        // Matching ignores case. For example, path "C:\Photos\a.png" matches the prefix
        // "c:\photos". When any prefix matches, providers without a prefix are not tried, even if
        // every matching provider returns nothing.
        var matchingProviders = snapshot.Where(p => p.ResourcePrefix != null && path.StartsWith(p.ResourcePrefix, StringComparison.OrdinalIgnoreCase));
        if (matchingProviders.Any())
        {
            return matchingProviders;
        }

        return snapshot.Where(p => p.ResourcePrefix == null);
    }
}
