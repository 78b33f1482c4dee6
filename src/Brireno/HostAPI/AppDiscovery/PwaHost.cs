namespace Brireno.HostAPI.AppDiscovery;

using static Brireno.HostAPI.AppDiscovery.Win32.Native;
using Serilog;
using Windows.Win32.Foundation;
using static Windows.Win32.PInvoke;
using System.Text.Json;

/// <summary>
/// Browser that hosts a web app; Unknown is the first value, 0.
/// </summary>
internal enum PwaHost
{
    Unknown,
    Edge,
    Chrome,
    Brave,
}
