using Serilog;
using Log = Serilog.Log;

namespace Brireno.HostAPI.ClipboardHistory;

internal static class ClipboardEntryProducer
{
    /// <summary>
    /// This method is async void, so the caller cannot await it. An exception from Add is logged
    /// here, as it cannot be returned to the caller.
    /// </summary>
    internal static async void ClipboardChangedNotifyNative(
        ClipboardData.HostClipboardEntry? entry, string processPath)
    {
        // A null entry means nothing usable was captured, so nothing is sent.
        if (entry == null) return;

        try
        {
            await IPC.Client.Clipboard.Add(new IPC.Client.Clipboard.AddInput(EntryWithAppSource(entry, processPath)));
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to add clipboard entry");
        }
    }

    private static ClipboardData.HostClipboardEntry EntryWithAppSource(
        ClipboardData.HostClipboardEntry entry, string processPath)
    {
        if (string.IsNullOrEmpty(processPath))
            return entry;

        // If the process path is not a known application, the entry keeps its original source.
        var app = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(processPath);

        if (app != null)
        {
            // Only source is replaced. The items and categories arrays are shared with the
            // original entry, not copied.
            return entry with
            {
                source = new(app.DisplayName, app.Id.IndexPath)
            };
        }

        return entry;
    }
}
