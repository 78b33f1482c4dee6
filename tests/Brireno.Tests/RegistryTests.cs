/*
 * Tests the IPC handler registry through the delegate that TryGet returns: the PDF extraction
 * handler on a PDF generated with PdfPig, and rejection of unknown names, malformed input and
 * unknown sources. The last test checks the count, uniqueness and naming form of every handler
 * that MakeRequestHandlers builds.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Brireno.IPC.Handlers;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;
using PdfExtraction = Brireno.IPC.Handlers.Brireno.PdfExtractionRequestHandler;

namespace Brireno.Tests;

/// <summary>
/// The IPC handler registry, called as the bridges call it: TryGet, then handler(method, json, source).
/// </summary>
public class RegistryTests
{
    /// <summary>
    /// Registered names are case-sensitive, so this string must match exactly.
    /// </summary>
    private const string PdfMethod = "brireno.pdfExtraction";

    /// <summary>
    /// Fails the test if the name is missing. The returned delegate takes the method name, the
    /// input JSON and the source name.
    /// </summary>
    private static Func<string, object, string, Task<object>> Get(string method)
    {
        Assert.True(Registry.TryGet(method, out var handler));
        return handler;
    }

    [Fact]
    public async Task PdfExtraction_ReturnsTheTextOfEveryPageAndThePageCount()
    {
        var builder = new PdfDocumentBuilder();
        // A standard-14 font needs no font file, so the PDF can be built in memory.
        var font = builder.AddStandard14Font(Standard14Font.Helvetica);
        builder.AddPage(PageSize.A4).AddText("First page", 12, new PdfPoint(25, 700), font);
        builder.AddPage(PageSize.A4).AddText("Second page", 12, new PdfPoint(25, 700), font);
        // A GUID in the name keeps parallel runs from sharing a file.
        var path = Path.Combine(Path.GetTempPath(), $"brireno-{Guid.NewGuid():N}.pdf");
        File.WriteAllBytes(path, builder.Build());
        try
        {
            // The input is a JSON object with a single filePath property.
            var json = JsonSerializer.Serialize(new Dictionary<string, string> { ["filePath"] = path });

            var result = await Get(PdfMethod)(PdfMethod, json, "Backend");

            var output = Assert.IsType<PdfExtraction.Output>(result);
            // The text of the two pages is joined with a single space, in page order.
            Assert.Equal("First page Second page", output.text);
            Assert.Equal(2, output.pageCount);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void TryGet_FindsOnlyRegisteredNamesWithTheirExactCase()
    {
        Assert.False(Registry.TryGet("brireno.noSuchMethod", out _));
        Assert.False(Registry.TryGet("Brireno.PdfExtraction", out _));
    }

    [Fact]
    public async Task Input_NullOrMalformedIsRejected()
    {
        var handler = Get(PdfMethod);

        // A null input and the JSON literal null are both rejected with ArgumentNullException.
        await Assert.ThrowsAsync<ArgumentNullException>(() => handler(PdfMethod, null!, "Main"));
        await Assert.ThrowsAsync<ArgumentNullException>(() => handler(PdfMethod, "null", "Main"));
        // ThrowsAnyAsync accepts subclasses of JsonException, which truncated JSON may raise.
        await Assert.ThrowsAnyAsync<JsonException>(() => handler(PdfMethod, "{\"filePath\":", "Main"));
    }

    [Fact]
    public async Task Source_UnknownNameIsRejected()
    {
        var json = JsonSerializer.Serialize(new Dictionary<string, string> { ["filePath"] = "missing.pdf" });

        // ThrowsAsync requires exactly Exception, so the source check must fail before the missing
        // file is ever opened.
        var error = await Assert.ThrowsAsync<Exception>(() => Get(PdfMethod)(PdfMethod, json, "Nowhere"));
        Assert.Contains("Could not parse value Nowhere", error.Message);
    }

    [Fact]
    public void RegisteredNames_AreUniqueAndOfTheFormGroupDotVerb()
    {
        // Every name must start with one of these groups.
        string[] groups = ["applications", "clipboard", "debug", "fileSystem", "hotkey", "media", "brireno",
            "releases", "settings", "snippets", "system", "userDefaults", "windowManagement"];
        var names = Registry.MakeRequestHandlers().Select(handler => handler.Method).ToArray();

        // The expected count must change whenever a handler is added or removed.
        Assert.Equal(101, names.Length);
        Assert.Equal(names.Length, names.Distinct(StringComparer.Ordinal).Count());
        Assert.All(names, name =>
        {
            // One dot between two letter-only parts, each starting with a lower-case letter.
            Assert.Matches(new Regex("^[a-z][A-Za-z]*\\.[a-z][A-Za-z]*$"), name);
            Assert.Contains(name.Split('.')[0], groups);
        });
    }
}
