/*
 * Supplies PNG icons for file and folder paths to WebView2, extracting them through
 * App.Current.STACOMDispatcher and returning null whenever the extractor yields no image data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Win32.Foundation;

namespace Brireno
{
    internal class FileInfoIconProvider : IWebView2ResourceProvider
    {
        public string? ResourcePrefix => null;

        public async Task<IWebView2ResourceProvider.Image?> TryObtainImageResourceAsync(string imagePath, SIZE? size)
        {
            // Get icon from file/folder path...
            var imageData = await App.Current.STACOMDispatcher.InvokeAsync(() => PngIconExtractor.ForExplorerItem(imagePath, size) );
            if (imageData == null) return null;

            // Return icon...
            return new IWebView2ResourceProvider.Image(imageData, "image/png");
        }
    }
}
