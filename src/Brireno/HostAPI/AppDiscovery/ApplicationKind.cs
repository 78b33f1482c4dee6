/*
 * Two kinds for classifying applications, Application or Game, with Application as value zero.
 */
namespace Brireno.HostAPI.AppDiscovery;


internal enum ApplicationKind
{
    Application,
    Game,
}
