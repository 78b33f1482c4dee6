/*
 * Runs Windows OCR on the image file at the requested path and returns the recognized text. The
 * file is decoded into a software bitmap before recognition. An empty string is returned when the
 * file does not exist or the image is larger than the OCR engine accepts.
 */
using System.IO;
using System.Threading.Tasks;
using Serilog;
using Windows.Globalization;
using Windows.Graphics.Imaging;
using Windows.Media.Ocr;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Brireno.IPC.Handlers.Clipboard;

[IPCHandler]
internal class PerformOcrRequestHandler : IPerformOcrRequestHandler<PerformOcrRequestHandler.Input, string>
{
    public static async Task<string> Handle(Input input, Source _)
    {
        if (!File.Exists(input.path)) return "";

        var file = await StorageFile.GetFileFromPathAsync(input.path);
        
        // Prefers the user profile languages and falls back to an English engine when none can be
        // created from them.
        var ocr = OcrEngine.TryCreateFromUserProfileLanguages() ?? OcrEngine.TryCreateFromLanguage(new Language("en"));
        using var stream = await file.OpenAsync(FileAccessMode.Read);
        var decoder = await BitmapDecoder.CreateAsync(stream);
        using var bitmap = await decoder.GetSoftwareBitmapAsync();

        var maxDimension = OcrEngine.MaxImageDimension;
        // Either side going over the limit is enough to skip recognition and return an empty
        // string.
        if (bitmap.PixelWidth > maxDimension || bitmap.PixelHeight > maxDimension)
        {
            Log.Warning(
                "Image dimensions {Width}x{Height} exceed maximum OCR dimension of {MaxDimension}. Skipping OCR.",
                bitmap.PixelWidth, bitmap.PixelHeight, maxDimension);
            return "";
        }
        
        var result = await ocr.RecognizeAsync(bitmap);
        return result.Text;
    }

    internal sealed record Input(string path);
}
