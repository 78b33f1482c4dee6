/*
 * Declares the three brireno.* request contracts in one pattern. Each re-abstracts the base Handle
 * as static abstract and fixes Method() to a constant string, so implementers supply only the
 * static Handle.
 */
using Brireno.InteropGen;

namespace Brireno.IPC.Handlers.Brireno;

/// <summary>
/// Implementers supply Handle; the method name is fixed here as "brireno.showSettingsWindow".
/// </summary>
internal interface IShowSettingsWindowRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "brireno.showSettingsWindow";
}
 
/// <summary>
/// TInput stays generic, so the implementing class chooses its input record.
/// </summary>
internal interface ILogRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.log";
}

internal interface IUpdateUserRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.updateUser";
}
