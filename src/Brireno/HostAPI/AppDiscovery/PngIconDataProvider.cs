/*
 * Serves application icons as PNG to WebView2 for paths under the application index prefix. The
 * path is parsed into an ApplicationId and checked against the repository, then answered from
 * IconStorage. A cached icon is returned at once, while an icon not yet extracted is requested
 * with priority and awaited. Every miss or failure resolves to null.
 */
using Icon = Brireno.HostAPI.AppDiscovery.IconStorage.Icon;

namespace Brireno.HostAPI.AppDiscovery;

internal class PngIconDataProvider : IWebView2ResourceProvider
{
    private Repository Repository;
    private IconStorage IconStorage;

    public string ResourcePrefix => ApplicationId.IndexPathPrefix;

    public PngIconDataProvider(Repository repository, IconStorage iconStorage)
    {
        Repository = repository;
        IconStorage = iconStorage;
    }

    public Task<IWebView2ResourceProvider.Image?> TryObtainImageResourceAsync(string imagePath, Windows.Win32.Foundation.SIZE? size)
    {
        // A path that does not parse into an ApplicationId is logged as an error and answered with
        // null.
        ApplicationId? applicationId = ApplicationId.CreateFromIndexPath(imagePath);
        if (applicationId == null)
        {
            Serilog.Log.Error("Requesting icon for application with malformed Id {ApplicationId}", imagePath);
            return Task.FromResult<IWebView2ResourceProvider.Image?>(null);
        }

        if (!Repository.TryGetById(applicationId.Value, out CollectedApplication? collectedApplication))
        {
            Serilog.Log.Warning("Requesting app icon for {AppId} but application not present", applicationId.Value);
            return Task.FromResult<IWebView2ResourceProvider.Image?>(null);
        }

        // Check if icon is already extracted
        if (IconStorage.TryGet(applicationId.Value.Guid, out Icon? iconData))
        {
            if (iconData != null)
            {
                var pngData = iconData.PngData;
                if (pngData.Length > 0)
                {
                    return Task.FromResult<IWebView2ResourceProvider.Image?>(new IWebView2ResourceProvider.Image(pngData, "image/png"));
                }
                else
                {
                    Serilog.Log.Warning("Icon cached for {AppId} but has no valid data", applicationId.Value);
                }
            }
            return Task.FromResult<IWebView2ResourceProvider.Image?>(null);
        }

        // Icon not yet extracted - request priority extraction
        return RequestIconPriority(applicationId.Value.Guid);
    }

    private async Task<IWebView2ResourceProvider.Image?> RequestIconPriority(Guid applicationId)
    {
        Serilog.Log.Debug("Icon not yet extracted for {AppId}, requesting priority extraction", applicationId);
        
        // The returned task completes when IconStorage delivers this application's icon; null
        // means no icon was produced.
        var icon = await IconStorage.RequestIconPriority(applicationId);

        if (icon is null)
        {
            Serilog.Log.Debug("Icon extraction failed or not available for {AppId}", applicationId);
            return null;
        }

        var pngData = icon.PngData;
        // Even after extraction, an icon with empty PNG data yields null instead of an empty
        // image.
        return pngData.Length > 0 ? new IWebView2ResourceProvider.Image(pngData, "image/png") : null;
    }
}
