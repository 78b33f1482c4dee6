/*
 * Produces PNG bytes for the icon of a file or folder path. Both entry points can try the shell
 * image factory first, which renders a bitmap that must show enough visible content before it is
 * encoded. When that yields nothing, they fall back to a classic icon handle, which is converted
 * to a bitmap and encoded the same way. The shell attempt needs an STA thread; on any other thread
 * it logs, throws inside its own catch and returns null, so the fallback runs. Every failure is
 * logged at verbose level and ends as a null result.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;
using Serilog;
using CsBindgen;

namespace Brireno;

internal static class PngIconExtractor
{
    private static readonly SIZE DEFAULT_SIZE = new()
    {
        cx = 256,
        cy = 256
    };

    /// <summary>
    /// Threshold for the content check: requests no larger than 48x48 on both sides skip it, while
    /// larger ones must show content at least half the requested width and height.
    /// </summary>
    private static readonly SIZE DEFAULT_ICON_SIZE = new()
    {
        cx = 48,
        cy = 48
    };

    internal static byte[]? ForExplorerItem(string path, SIZE? size = null)
    {
        var thumbnailData = GetShellItemIconPngData(path, size);
        if (thumbnailData != null)
            return thumbnailData;

        using var icon = NativeMethods.GetFileInfoIcon(path, false);

        if (icon == null)
        {
            Log.Verbose("Failed to extract icon for '{Path}'", path);
            return null;
        }

        using var bitmap = icon.ToBitmap();
        return ConvertBitmapToPng(bitmap);
    }

    /// <summary>
    /// The shell image is tried only when iconLocation is explicitly null. With the default 0 or
    /// any other index, the method goes straight to ExtractIcon with that index, so a caller asking
    /// for a specific icon never gets the shell rendering.
    /// </summary>
    internal static byte[]? FromBinary(string path, SIZE? size = null, int? iconLocation = 0)
    {
        if (iconLocation is null)
        {
            var thumbnailData = GetShellItemIconPngData(path, size);
            if (thumbnailData != null)
                return thumbnailData;
        }

        // Null here only after the shell attempt failed, so that fallback takes the first icon,
        // index 0.
        iconLocation ??= 0;

        using var nativeHIcon = PInvoke.ExtractIcon(path, (uint)iconLocation);

        if (nativeHIcon.IsInvalid)
        {
            Log.Verbose("Failed to extract icon from '{Path}'", path);
            return null;
        }

        using var icon = Icon.FromHandle(nativeHIcon.DangerousGetHandle());
        using var bitmap = icon.ToBitmap();

        return ConvertBitmapToPng(bitmap);
    }

    /// <summary>
    /// Returns true or throws, so the null check at its call site is not reached on a non-STA
    /// thread; the exception is caught by the caller's catch and turned into null there.
    /// </summary>
    private static bool EnsureSTAThread()
    {
        if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
        {
            Log.Error("Icon extraction must be performed on an STA thread");
            throw new InvalidOperationException("Icon extraction must be performed on an STA thread");
        }

        return true;
    }

    private static byte[]? GetShellItemIconPngData(string path, SIZE? desiredSize)
    {
        try
        {
            if (!EnsureSTAThread())
                return null;

            path = Path.GetFullPath(path);

            // Create a shell item from the path
            var createItemResult =
                PInvoke.SHCreateItemFromParsingName(path, null,
                    typeof(IShellItemImageFactory).GUID, out var shellFactoryObject);

            if (createItemResult.Failed)
            {
                Log.Verbose("Failed to create shell item for '{Path}' '{Result}'", path, createItemResult);
                return null;
            }

            try
            {
                var imageFactory = (IShellItemImageFactory)shellFactoryObject;
                // ICONONLY asks the shell for the item's icon rather than a content thumbnail, and
                // BIGGERSIZEOK lets it hand back an image larger than requested instead of
                // failing.
                var flags = SIIGBF.SIIGBF_BIGGERSIZEOK | SIIGBF.SIIGBF_ICONONLY;

                // Try to get the requested size
                var size = desiredSize ?? DEFAULT_SIZE;
                imageFactory.GetImage(size, flags, out var hBitmap);

                if (hBitmap.IsInvalid)
                {
                    Log.Verbose("Failed to get thumbnail for '{Path}'", path);
                    return null;
                }

                using var bitmap = GetBitmapFromHBitmap(hBitmap.DangerousGetHandle());

                // If the visible content is much smaller than requested, give up on the shell image
                if (size.Width > DEFAULT_ICON_SIZE.Width || size.Height > DEFAULT_ICON_SIZE.Height)
                {
                    var imageBounds = GetContentBounds(bitmap);

                    // For a 256x256 request the content must be at least 128 wide and 128 tall. A
                    // 48-pixel icon centred in transparent padding gives bounds of about 48x48, so
                    // null is returned and the caller falls back. Empty bounds also count as too
                    // small.
                    if (imageBounds.Width < size.Width * 0.5 || imageBounds.Height < size.Height * 0.5)
                    {
                        Log.Verbose(
                            "Content too small ({Width}x{Height}) for requested size ({RequestedWidth}x{RequestedHeight})",
                            imageBounds.Width, imageBounds.Height, size.Width, size.Height);
                        return null;
                    }
                }

                return ConvertBitmapToPng(bitmap);
            }
            finally
            {
                Marshal.ReleaseComObject(shellFactoryObject);
            }
        }
        catch (Exception ex)
        {
            Log.Verbose(ex, "Error getting thumbnail for '{Path}'", path);
            return null;
        }
    }

    private static byte[] ConvertBitmapToPng(Bitmap bitmap)
    {
        using var memoryStream = new MemoryStream();
        bitmap.Save(memoryStream, ImageFormat.Png);
        return memoryStream.ToArray();
    }

    private static Bitmap GetBitmapFromHBitmap(nint nativeHBitmap)
    {
        var bmp = Image.FromHbitmap(nativeHBitmap);

        var pixelFormatSize = Image.GetPixelFormatSize(bmp.PixelFormat);

        return pixelFormatSize < 32 ? bmp : CreateAlphaBitmap(bmp, PixelFormat.Format32bppArgb);
    }

    /// <summary>
    /// Reads each pixel as a raw 32-bit value from the locked source and writes it into the new
    /// bitmap, keeping the top byte as alpha. The copy is returned only if some pixel is partly
    /// transparent (alpha 1 to 254). If every pixel has alpha 0 or 255, the source bitmap is
    /// returned instead.
    /// </summary>
    private static Bitmap CreateAlphaBitmap(Bitmap srcBitmap, PixelFormat targetPixelFormat)
    {
        var result = new Bitmap(srcBitmap.Width, srcBitmap.Height, targetPixelFormat);

        var bmpBounds = new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height);
        var srcData = srcBitmap.LockBits(bmpBounds, ImageLockMode.ReadOnly, srcBitmap.PixelFormat);

        var foundAlpha = false;
        try
        {
            for (var y = 0; y < srcData.Height; y++)
                for (var x = 0; x < srcData.Width; x++)
                {
                    var pixelColor = Color.FromArgb(
                        Marshal.ReadInt32(srcData.Scan0, srcData.Stride * y + 4 * x));

                    if (pixelColor.A > 0 & pixelColor.A < 255)
                        foundAlpha = true;

                    result.SetPixel(x, y, pixelColor);
                }
        }
        finally
        {
            srcBitmap.UnlockBits(srcData);
        }

        return foundAlpha ? result : srcBitmap;
    }

    /// <summary>
    /// Returns the smallest rectangle holding every pixel whose alpha byte is non-zero, with
    /// exclusive right and bottom edges, or Rectangle.Empty if there is none. Each pixel is read as
    /// 4 bytes with alpha at offset 3.
    /// </summary>
    private static Rectangle GetContentBounds(Bitmap bitmap)
    {
        // Skip a few padding pixels at the edges, depending on the image size
        var checkFrom = bitmap.Width switch
        {
            128 => 3,
            64 => 2,
            256 => 5,
            _ => 0
        };

        var minX = bitmap.Width;
        var maxX = 0;
        var minY = bitmap.Height;
        var maxY = 0;

        var bounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
        var bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, bitmap.PixelFormat);

        try
        {
            unsafe
            {
                var ptr = (byte*)bitmapData.Scan0.ToPointer();

                // For a 256-wide bitmap checkFrom is 5, so rows and columns 5 through 250 are
                // scanned and the outer 5-pixel frame is ignored. Widths not listed in the switch
                // are scanned in full.
                for (var y = checkFrom; y < bitmapData.Height - checkFrom; y++)
                {
                    var row = ptr + y * bitmapData.Stride;

                    for (var x = checkFrom; x < bitmapData.Width - checkFrom; x++)
                    {
                        var pixel = x * 4;

                        if (row[pixel + 3] <= 0)
                            continue;

                        minX = Math.Min(minX, x);
                        maxX = Math.Max(maxX, x);
                        minY = Math.Min(minY, y);
                        maxY = Math.Max(maxY, y);
                    }
                }
            }
        }
        finally
        {
            bitmap.UnlockBits(bitmapData);
        }

        return minX <= maxX && minY <= maxY
            ? Rectangle.FromLTRB(minX, minY, maxX + 1, maxY + 1)
            : Rectangle.Empty;
    }
}
