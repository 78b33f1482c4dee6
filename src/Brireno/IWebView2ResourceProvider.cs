using System.Threading.Tasks;
using Windows.Win32.Foundation;

namespace Brireno;

/// <summary>
/// Serves images to the web views for the "ipc://image?path=..." requests that
/// <see cref="WebView2ResourceHandler"/> routes to it. A provider with a <see cref="ResourcePrefix"/>
/// receives the paths starting with that prefix; a provider without one is the fallback for paths no
/// prefix matches.
/// </summary>
internal interface IWebView2ResourceProvider
{
    string? ResourcePrefix { get; }

    /// <summary>
    /// Null means this provider has no image for the path.
    /// </summary>
    Task<Image?> TryObtainImageResourceAsync(string imagePath, SIZE? size);

    internal sealed record Image(byte[] Data, string ContentType);
}
