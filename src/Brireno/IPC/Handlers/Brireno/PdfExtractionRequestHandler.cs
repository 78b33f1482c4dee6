/*
 * Extracts the plain text of a PDF file with PdfPig and returns it with the page count. The page
 * texts are joined with spaces, then each run of whitespace is collapsed to one space and the ends
 * are trimmed. A missing file, an encrypted or malformed document, and any other failure are
 * logged and then rethrown as a plain exception with a readable message.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Brireno.IPC.Handlers.Brireno;

using Serilog;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Exceptions;
using Utils;

[IPCHandler]
internal class PdfExtractionRequestHandler : IPdfExtractionRequestHandler<PdfExtractionRequestHandler.Input,
    PdfExtractionRequestHandler.Output>
{
    public static Task<Output> Handle(Input input, Source source)
    {
        // This check sits outside the try, so its message is not replaced by the generic one from
        // the last catch.
        if (!global::System.IO.File.Exists(input.filePath))
        {
            Log.Error("PDF file not found at {FilePath}", input.filePath);
            throw new Exception($"PDF file not found: {input.filePath}");
        }

        try
        {
            using PdfDocument document = PdfDocument.Open(input.filePath);
            int totalPages = document.NumberOfPages;

            // An empty document returns empty text and zero pages without reading any page.
            if (totalPages == 0)
            {
                Log.Debug("PDF file {FilePath} has no pages", input.filePath);
                return Task.FromResult(new Output(string.Empty, 0));
            }

            // Extract text using PdfPig's built-in methods
            StringBuilder fullTextBuilder = new();
            foreach (var page in document.GetPages())
            {
                fullTextBuilder.Append(page.Text);
                // Without this separator, the last word of one page and the first word of the next
                // would merge, so "end" and "Start" would become "endStart".
                fullTextBuilder.Append(' '); // Add space between pages
            }

            // Clean up whitespace - replace multiple whitespace characters with single space
            string cleanedText = Regex.Replace(fullTextBuilder.ToString(), @"\s+", " ").Trim();

            Log.Debug("Extracted {CharCount} characters from {PageCount} pages in {FilePath}",
                cleanedText.Length, totalPages, input.filePath);

            return Task.FromResult(new Output(cleanedText, totalPages));
        }
        catch (PdfDocumentEncryptedException ex)
        {
            Log.Error(ex, "PDF file is password-protected: {FilePath}", input.filePath);
            throw new Exception($"PDF file '{input.filePath}' is password-protected and cannot be opened");
        }
        catch (PdfDocumentFormatException ex)
        {
            Log.Error(ex, "PDF file has invalid format: {FilePath}", input.filePath);
            throw new Exception($"PDF file '{input.filePath}' has an invalid format");
        }
        catch (Exception ex)
        {
            // This catches anything else from opening or reading pages; the inner exception
            // appears only in the log, not in the exception that is thrown.
            Log.Error(ex, "Failed to extract text from PDF: {FilePath}", input.filePath);
            throw new Exception($"Failed to read or process PDF file '{input.filePath}'");
        }
    }

    internal sealed record Input(string filePath);

    internal sealed record Output(string text, int pageCount);
}
