using System.Collections.Concurrent;
using System.Threading.Tasks;
using Windows.Win32;
using Windows.Win32.System.Com;

namespace Brireno.HostAPI.AppDiscovery;

internal class IconStorage
{
    internal record Icon
    {
        public byte[]? DarkIcon { get; init; }
        public byte[]? LightIcon { get; init; }

        /// <summary>
        /// At least one icon must be non-null, so PngData never returns null.
        /// </summary>
        public Icon(byte[]? lightIcon, byte[]? darkIcon = null)
        {
            if (darkIcon == null && lightIcon == null)
            {
                throw new ArgumentException("At least one icon (Dark or Light) must be provided");
            }

            DarkIcon = darkIcon;
            LightIcon = lightIcon;
        }

        /// <summary>
        /// The null-forgiving operator is backed by the constructor check. An init accessor can
        /// still clear both properties, though.
        /// </summary>
        public byte[] PngData => LightIcon ?? DarkIcon!;
    }

    // Simplified architecture: just cache and extraction tasks
    private readonly ConcurrentDictionary<Guid, Icon> _icons = new();

    // Pre-computed extraction tasks registered during Phase 1 discovery
    private readonly ConcurrentDictionary<Guid, Func<Icon?>> _allExtractionTasks = new();

    // High-priority queue: applications requested by UI via HTTP
    private readonly ConcurrentQueue<Guid> _priorityQueue = new();

    // Track pending priority requests with TaskCompletionSources
    // When UI requests an icon, we create a TCS and queue the work.
    // When extraction completes (success or failure), we complete the TCS.
    // The HTTP handler awaits the TCS, getting event-driven response.
    private readonly ConcurrentDictionary<Guid, TaskCompletionSource<Icon?>> _pendingRequests = new();

    // Track failed extractions to avoid repeatedly trying apps that don't have icons
    // When ProcessIconExtraction fails, we add the ID here.
    // RequestIconPriority checks this to return null immediately without processing.
    private readonly ConcurrentDictionary<Guid, byte> _failedExtractions = new();

    // Single worker thread for background processing
    private Thread? _backgroundWorker;
    /// <summary>
    /// This is volatile because the worker thread reads it while StopBackgroundWorker writes it
    /// from another thread.
    /// </summary>
    private volatile bool _isShuttingDown;

    // Signal for worker when new work added
    private readonly ManualResetEvent _workAvailable = new(false);

    // Cache management
    private readonly IconCache _cache;
    /// <summary>
    /// It is set once, by the worker, the first time the general task set drains, which gates the
    /// single automatic save.
    /// </summary>
    private volatile bool _fullRefreshComplete;

    public IconStorage(string cachePath)
    {
        _cache = new IconCache(cachePath);
    }

    /// <summary>
    /// Load cached icons from disk for fast startup
    /// </summary>
    public void LoadCache()
    {
        // Load cached icons from disk
        _cache.TryLoad();
        Serilog.Log.Information("IconStorage: Loaded {Count} icons from cache",  _cache.Count);

        // Cached icons remain in _cache dictionary for fallback access via TryGet
        // We don't populate _icons because those are for actively extracted icons
        // being served to the UI - the cache acts as a warm fallback.
    }

    /// <summary>
    /// Register an extraction task during Phase 1 discovery (fast)
    /// </summary>
    public void RegisterExtractionTask(Guid applicationId, Func<Icon?> extractionTask)
    {
        // Registering the same id again replaces the earlier task. If that id was already
        // extracted, the worker runs it again.
        _allExtractionTasks[applicationId] = extractionTask;

        // Signal worker that work is available
        _workAvailable.Set();
    }

    /// <summary>
    /// Try to get an icon from cache (fast path for pre-warm)
    /// </summary>
    public bool TryGet(Guid applicationId, out Icon? icon)
    {
        // Check if extraction already failed (negative cache)
        if (_failedExtractions.ContainsKey(applicationId))
        {
            icon = null;
            // True with a null icon means "known to have no icon", which is different from false
            // meaning "unknown".
            return true; // Found in cache as failure
        }

        // Check in-memory icons first (fastest - no disk I/O)
        if (_icons.TryGetValue(applicationId, out icon))
        {
            return true;
        }

        // Check disk cache (avoid re-extraction but slower)
        if (_cache.TryGet(applicationId, out var iconData) && iconData is { Length: > 0 })
        {
            // Cache hit - create Icon and add to _icons for future access
            icon = new Icon(lightIcon: iconData);
            // TryAdd keeps any icon that was extracted concurrently, so a fresh extraction is
            // never replaced by the older disk copy.
            _icons.TryAdd(applicationId, icon);
            return true;
        }

        icon = null;
        return false;
    }

    /// <summary>
    /// Request high-priority extraction and wait for result (event-driven for UI)
    /// Returns Task that completes when either:
    /// 1. Extraction finishes (success or failure)
    /// 2. Immediate result available (cache hit or known failure)
    /// Called by HTTP handler when UI requests icon
    /// </summary>
    public Task<Icon?> RequestIconPriority(Guid applicationId)
    {
        // Fast path: check failure cache first
        if (_failedExtractions.ContainsKey(applicationId))
        {
            // Failures are checked first so an app without an icon never waits on the worker.
            return Task.FromResult<Icon?>(null);
        }

        // Check in-memory icons (instant)
        if (_icons.TryGetValue(applicationId, out var icon))
        {
            return Task.FromResult<Icon?>(icon);
        }

        // Check disk cache (avoid re-extraction but slower)
        if (_cache.TryGet(applicationId, out var iconData) && iconData is { Length: > 0 })
        {
            // Cache hit - create and cache Icon
            icon = new Icon(lightIcon: iconData);
            _icons.TryAdd(applicationId, icon);
            return Task.FromResult<Icon?>(icon);
        }

        // Not cached - need extraction
        // Check if extraction task exists
        if (_allExtractionTasks.ContainsKey(applicationId))
        {
            // Create or get existing TaskCompletionSource for this app
            var tcs = _pendingRequests.GetOrAdd(applicationId, _ =>
                new TaskCompletionSource<Icon?>());

            // Queue it for priority processing
            _priorityQueue.Enqueue(applicationId);

            // Signal worker that priority work is available
            _workAvailable.Set();

            // Return the task - HTTP handler will await this
            return tcs.Task;
        }

        // No extraction task available
        return Task.FromResult<Icon?>(null);
    }

    /// <summary>
    /// Start background worker thread
    /// </summary>
    public void StartBackgroundWorker()
    {
        // Only one worker may exist. A second call is logged and ignored, and it never restarts a
        // stopped worker.
        if (_backgroundWorker != null)
        {
            Serilog.Log.Error("IconStorage: Background worker already started");
            return;
        }

        _backgroundWorker = new Thread(BackgroundWorkerLoop)
        {
            IsBackground = true,
            Name = "IconExtractionWorker"
        };
        // This must be set before Start; the shell icon extraction in the tasks needs a
        // single-threaded COM apartment.
        _backgroundWorker.SetApartmentState(ApartmentState.STA);
        _backgroundWorker.Start();
    }

    /// <summary>
        /// Stop background worker thread gracefully
        /// Falls back to cached icons if extraction didn't complete
        /// </summary>
    public void StopBackgroundWorker()
    {
        if (_backgroundWorker == null)
        {
            return;
        }

        _isShuttingDown = true;
        _workAvailable.Set(); // Wake up worker to exit

        // The thread is a background thread, so a worker stuck inside an extraction task after the
        // timeout won't keep the process alive.
        if (!_backgroundWorker.Join(1000))
        {
            Serilog.Log.Warning("IconStorage: Background worker did not stop within timeout. {Pending} tasks pending.", _allExtractionTasks.Count);
        }

        // Keep icons in _icons for fallback access via TryGet
        // TryGet falls back to _cache
        // (which was populated from disk at startup). This provides a warm
        // fallback for icons that weren't freshly extracted before shutdown.

        // Clean up resources
        _workAvailable.Dispose();
    }

    /// <summary>
    /// Background worker loop - processes priority queue first, then all applications
    /// </summary>
    private void BackgroundWorkerLoop()
    {
        // The HRESULT is discarded; CoUninitialize in the finally block is called regardless.
        _ = PInvoke.CoInitializeEx(dwCoInit: COINIT.COINIT_APARTMENTTHREADED | COINIT.COINIT_DISABLE_OLE1DDE);

        try
        {
            Serilog.Log.Information("IconStorage: Background worker started. Processing {Count} applications for cache refresh.", _allExtractionTasks.Count);

            var processed = 0;
            var failed = 0;

            while (!_isShuttingDown)
            {
                // Process priority queue first
                while (_priorityQueue.TryDequeue(out var appId))
                {
                    // Priority items are drained fully before any general work, so UI requests
                    // jump ahead of the bulk refresh.
                    if (ProcessIconExtraction(appId))
                    {
                        processed++;
                    }
                    else
                    {
                        failed++;
                    }
                }

                // No priority work, process some from general queue
                if (!_allExtractionTasks.IsEmpty)
                {
                    // Process up to 50 icons before checking priority queue again
                    var batch = _allExtractionTasks.Keys.Take(50).ToArray();

                    // Batches are capped at 50 and rechecked between items, so a priority request
                    // waits for at most one extraction in progress.
                    foreach (var appId2 in batch)
                    {
                        // Check priority queue again (may have new high-priority request)
                        if (!_priorityQueue.IsEmpty || _isShuttingDown)
                        {
                            break; // Switch to priority mode
                        }

                        // The batch is a snapshot of the keys; an id that a priority pass already
                        // removed returns false and is counted as a failure.
                        if (ProcessIconExtraction(appId2))
                        {
                            processed++;
                        }
                        else
                        {
                            failed++;
                        }
                    }
                }
                else
                {
                    // No more work - full refresh complete, save cache
                    if (!_fullRefreshComplete)
                    {
                        // It is set before saving, so a later drain after new registrations never
                        // saves again automatically.
                        _fullRefreshComplete = true;
                        SaveCache();
                        Serilog.Log.Information("IconStorage: Initial cache refresh complete. Processed {Processed} icons ({Failed} failed). Cache saved.", processed, failed);
                    }

                    // Wait for more work instead of exiting
                    _workAvailable.WaitOne();
                    // Resetting after the wake-up can lose a Set that races in between; the loop
                    // re-checks the queues on the next pass in any case.
                    _workAvailable.Reset();
                }
            }

            Serilog.Log.Information("IconStorage: Background worker stopped. Processed {Processed} icons ({Failed} failed, {Pending} pending).", processed, failed, _allExtractionTasks.Count);
        }
        finally
        {
            // Uninitialize COM for this thread
            PInvoke.CoUninitialize();
        }
    }

    /// <summary>
    /// Process a single icon extraction task and notify any waiting requests
    /// </summary>
    private bool ProcessIconExtraction(Guid applicationId)
    {
        // TryRemove ensures each registered task runs once, even if the id is both queued and in a
        // batch.
        if (!_allExtractionTasks.TryRemove(applicationId, out var extractionTask))
        {
            return false; // Already processed
        }

        try
        {
            var icon = extractionTask();

            if (icon == null)
            {
                Serilog.Log.Debug("Icon extraction returned null for {ApplicationId}", applicationId);
                // Failures are never retried. A recorded id stays negative for the rest of the
                // session, including later registrations.
                _failedExtractions.TryAdd(applicationId, 0);

                // Notify waiting priority request that extraction failed
                if (_pendingRequests.TryRemove(applicationId, out var tcs))
                {
                    tcs.TrySetResult(null);
                }

                return false;
            }

            var hasValidData = icon.PngData.Length > 0;

            // Complete any pending priority request
            if (_pendingRequests.TryRemove(applicationId, out var tcs2))
            {
                // A waiting request is completed before the empty-data check, so it receives null
                // instead of hanging.
                tcs2.TrySetResult(hasValidData ? icon : null);
            }

            // Check for 0-length icon data
            if (!hasValidData)
            {
                Serilog.Log.Debug("Icon extraction returned empty data for {ApplicationId}", applicationId);
                _failedExtractions.TryAdd(applicationId, 0);
                return false;
            }

            // Store the extracted icon with full structure
            _icons[applicationId] = icon;

            // Also add to cache for persistence
            _cache.Set(applicationId, icon);

            return true;
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to extract icon for {ApplicationId}", applicationId);
            _failedExtractions.TryAdd(applicationId, 0);

            // Notify waiting priority request that extraction failed
            if (_pendingRequests.TryRemove(applicationId, out var tcs3))
            {
                tcs3.TrySetResult(null);
            }

            return false;
        }
    }

    /// <summary>
    /// Save icon cache to disk (called after full refresh completes)
    /// </summary>
    public void SaveCache()
    {
        _cache.Save();
    }

    /// <summary>
    /// Gets the total number of cached icons (from disk persistence)
    /// </summary>
    public int CachedCount => _cache.Count;

    /// <summary>
    /// Gets the number of icons extracted in current session
    /// </summary>
    public int ExtractedCount => _icons.Count;

    /// <summary>
    /// Gets the number of extraction tasks pending
    /// </summary>
    public int PendingCount => _allExtractionTasks.Count;

    /// <summary>
    /// Gets the number of failed extractions
    /// </summary>
    public int FailedCount => _failedExtractions.Count;

    /// <summary>
    /// Whether background refresh has completed
    /// </summary>
    public bool IsRefreshComplete => _fullRefreshComplete;
}
