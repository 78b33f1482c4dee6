using System.Diagnostics;
using System.IO;
using System.Xml;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Collects the management consoles (.msc) of the system folder, each with a deferred icon loader.
/// </summary>
internal class MmcConsoleCollector : IApplicationsCollector
{
    private readonly Repository _repository;
    private readonly IconStorage _iconStorage;

    public MmcConsoleCollector(Repository repository, IconStorage iconStorage)
    {
        _repository = repository;
        _iconStorage = iconStorage;
    }

    public void Collect()
    {
        try
        {
            var sw = Stopwatch.StartNew();
            int collected = 0;

            foreach (var consolePath in Directory.EnumerateFiles(Environment.SystemDirectory, "*.msc"))
            {
                try
                {
                    // The id comes from the file name, so a console keeps its id when its title
                    // changes with the display language.
                    var consoleName = Path.GetFileName(consolePath).ToLowerInvariant();
                    var console = new CollectedMmcConsole(ReadTitle(consolePath) ?? Path.GetFileNameWithoutExtension(consolePath),
                        consolePath, ApplicationId.CreateForMmcConsole(consoleName));

                    _repository.Add(console);
                    _iconStorage.RegisterExtractionTask(console.Id.Guid, () =>
                    {
                        // A null index lets the shell image of the console file be tried first.
                        var png = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(consolePath, iconLocation: null));
                        return png is null || png.Length == 0 ? null : new IconStorage.Icon(png);
                    });
                    collected++;
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error processing console '{Path}'", consolePath);
                }
            }

            Log.Information("[app-discovery] Collected {Count} MMC consoles in {ElapsedMs}ms", collected, sw.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error collecting MMC consoles");
        }
    }

    /// <summary>
    /// The console file is XML: its VisualAttributes element names the string id of the application
    /// title, which the string table holds. Null when either is missing or the title is an indirect
    /// resource reference.
    /// </summary>
    internal static string? ReadTitle(string consolePath)
    {
        var document = new XmlDocument { XmlResolver = null };
        document.Load(consolePath);

        var titleId = (document.SelectSingleNode("//VisualAttributes/String[@Name='ApplicationTitle']") as XmlElement)?.GetAttribute("ID");
        if (string.IsNullOrEmpty(titleId))
            return null;

        var title = document.SelectSingleNode($"//StringTables//String[@ID='{titleId}']")?.InnerText?.Trim();
        return string.IsNullOrEmpty(title) || title.StartsWith('@') ? null : title;
    }
}
