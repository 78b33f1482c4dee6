using System.Diagnostics;
using Serilog;
using Windows.Win32;
using Windows.Win32.System.Com;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Collects applications from Windows shortcuts (.lnk, .appref-ms, .url) found in standard Start Menu
/// directories and other well-known paths. Uses multi-threaded STA COM execution to efficiently parse
/// COM-based shortcut files and extract icons from native .exe files.
/// </summary>
internal class ShortcutApplicationsCollector : IApplicationsCollector
{
    private readonly Repository _repository;
    private readonly IconStorage _iconStorage;

    public ShortcutApplicationsCollector(Repository repository, IconStorage iconStorage)
    {
        _repository = repository;
        _iconStorage = iconStorage;
    }

    /// <summary>
    /// Scans high-priority system folders for shortcut files, processes them via COM STA threads,
    /// and synchronously waits for all worker threads to complete.
    /// </summary>
    public void Collect()
    {
        try
        {
            var sw = Stopwatch.StartNew();

            int collected = 0;

            // Use a set to deduplicate shortcuts that appear in multiple scanned folders
            var shortcutPaths = new HashSet<(string Path, string Extension)>();

            foreach (var (folderPath, depth) in ShortcutApplicationBuilder.SourcePaths)
            {
                foreach (var extension in ShortcutApplicationBuilder.SourceExtensions)
                {
                    try
                    {
                        foreach (var shortcutPath in Brireno.Utils.File.EnumerateFilesEx(folderPath, "*" + extension, maxDepth: depth))
                        {
                            shortcutPaths.Add((shortcutPath, extension));
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Error enumerating shortcuts from {Folder}", folderPath);
                    }
                }
            }

            collected = ProcessShortcutsOnSTAThreads(shortcutPaths.ToList(), _repository, _iconStorage);

            sw.Stop();
            Log.Information("[app-discovery] Collected {Count} shortcut apps from {TotalFiles} files in {ElapsedMs}ms",
                collected, shortcutPaths.Count, sw.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error collecting Start Menu shortcuts");
        }
    }

    /// <summary>
    /// Dispatches a shortcut file to the matching builder based on its extension.
    /// </summary>
    internal static (CollectedLink Metadata, Func<IconStorage.Icon?> GetIcon)? CollectFromShortcut(string filePath, string extension)
    {
        return extension switch
        {
            ".lnk" => ShortcutApplicationBuilder.CollectedApplicationFromLink(filePath),
            ".appref-ms" => ShortcutApplicationBuilder.CollectedApplicationFromAppRef(filePath),
            ".url" => ShortcutApplicationBuilder.CollectedApplicationFromUrlLink(filePath),
            _ => null,
        };
    }

    /// <summary>
    /// Processes a list of shortcut files across multiple STA threads (one per available processor).
    /// Each worker chunk initializes its own apartment-threaded COM context, wraps execution in a
    /// try/finally to guarantee <see cref="PInvoke.CoUninitialize"/>, signals a <see cref="ManualResetEvent"/>
    /// on completion, and defers all icon extractions collected into a dictionary only to be registered
    /// into the icon storage once the threads finish.
    /// </summary>
    private static int ProcessShortcutsOnSTAThreads(List<(string Path, string Extension)> shortcuts, Repository repository, IconStorage iconStorage)
    {
        int collected = 0;
        int threadCount = Environment.ProcessorCount;
        // This is ceiling division. For 10 shortcuts on 4 cores, chunkSize is 3, giving chunks of
        // 3, 3, 3 and 1.
        int chunkSize = (shortcuts.Count + threadCount - 1) / threadCount;

        var threads = new List<Thread>();
        var doneEvents = new List<ManualResetEvent>();
        var extractionsPerThread = new List<Dictionary<Guid, Func<IconStorage.Icon?>>>();

        for (int t = 0; t < threadCount; t++)
        {
            int startIndex = t * chunkSize;
            int endIndex = Math.Min(startIndex + chunkSize, shortcuts.Count);
            // With few shortcuts, the later threads would get empty ranges, so no thread or event
            // is created for them. With zero shortcuts, no threads start at all.
            if (startIndex >= shortcuts.Count) break;

            var chunk = shortcuts.GetRange(startIndex, endIndex - startIndex);
            var doneEvent = new ManualResetEvent(false);
            doneEvents.Add(doneEvent);
            // Each thread writes only to its own dictionary, so no locking is needed. They are
            // read only after every thread has signalled completion.
            var threadExtractions = new Dictionary<Guid, Func<IconStorage.Icon?>>();
            extractionsPerThread.Add(threadExtractions);

            var thread = new Thread(() =>
            {
                // Each worker sets up its own single-threaded COM apartment, which the shell link
                // objects created in the builder run in.
                PInvoke.CoInitializeEx(COINIT.COINIT_APARTMENTTHREADED | COINIT.COINIT_DISABLE_OLE1DDE);

                try
                {
                    foreach (var (filePath, extension) in chunk)
                    {
                        try
                        {
                            var shortcut = CollectFromShortcut(filePath, extension);
                            if (shortcut is not null)
                            {
                                repository.Add(shortcut.Value.Metadata);
                                // Assigning by id means the last shortcut processed with a given
                                // id keeps its icon task within this thread.
                                threadExtractions[shortcut.Value.Metadata.Id.Guid] = shortcut.Value.GetIcon;
                                // The count is shared across workers, so it is updated atomically.
                                Interlocked.Increment(ref collected);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "Error processing shortcut '{Path}'", filePath);
                        }
                    }
                }
                finally
                {
                    PInvoke.CoUninitialize();
                    // The event is set in finally so the wait below cannot hang when a worker
                    // throws.
                    doneEvent.Set();
                }
            })
            {
                IsBackground = true,
                Name = $"ShortcutDiscoveryWorker-{t}"
            };

            // The apartment state must be set before Start, because it cannot be changed
            // afterwards.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            threads.Add(thread);
        }

        // Synchronously wait for all worker threads to finish
        var waitHandles = doneEvents.ToArray();
        if (waitHandles.Length > 0)
        {
            // WaitAll accepts at most 64 handles, which is why handles are counted per thread
            // rather than per file.
            WaitHandle.WaitAll(waitHandles);
        }

        // Dispose wait event handles
        doneEvents.ForEach(e => e.Dispose());

        // Register all staged icon extractions once threads are confirmed complete
        foreach (var threadExtractions in extractionsPerThread)
        {
            foreach (var (guid, getIcon) in threadExtractions)
            {
                // Icon tasks are registered only after all workers finish, so extraction is
                // deferred rather than done on the scanning threads.
                iconStorage.RegisterExtractionTask(guid, getIcon);
            }
        }
        return collected;
    }
}
