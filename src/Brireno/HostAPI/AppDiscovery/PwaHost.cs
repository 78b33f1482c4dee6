/*
 * Browser hosts for progressive web apps, with Unknown first, so it is value zero and the default.
 */
namespace Brireno.HostAPI.AppDiscovery;

using Serilog;
using Windows.Win32.Foundation;
using System.Text.Json;

internal enum PwaHost
{
    Unknown,
    Edge,
    Chrome,
    Brave,
}
