/*
 * Binds an input-taking handler to the method name debug.simulateHostCrash.
 */
namespace Brireno.IPC.Handlers.Debug;

internal interface ISimulateHostCrashRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static string IRequestHandlerInput<Source, TInput>.Method() => "debug.simulateHostCrash";
}
