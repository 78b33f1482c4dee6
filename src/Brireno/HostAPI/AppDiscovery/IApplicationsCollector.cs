/*
 * Contract for a collector whose single Collect call takes no input and returns nothing, so any
 * results must come out through side effects.
 */
namespace Brireno.HostAPI.AppDiscovery;

using Brireno;
using Serilog;
using System.Text.Json;

internal interface IApplicationsCollector
{
    public void Collect();
}
