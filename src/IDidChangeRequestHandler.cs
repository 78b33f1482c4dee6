/*
 * Binds input-taking handlers to the method name userDefaults.didChange.
 */
namespace Brireno.IPC.Handlers.UserDefaults;

internal interface IDidChangeRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static string IRequestHandlerInput<Source, TInput>.Method() => "userDefaults.didChange";
}
