/*
 * Fixes the method name debug.simulateHostCrash; implementers supply only a static Handle that
 * takes the Source.
 */
using CommunityToolkit.Mvvm.Input;
using Brireno.InteropGen;

namespace Brireno.IPC.Handlers.Debug;

internal interface ISimulateHostCrashRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "debug.simulateHostCrash";
}
