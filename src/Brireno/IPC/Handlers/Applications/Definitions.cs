/*
 * Declares the three applications.* request contracts. Each one re-abstracts its base Handle as
 * static abstract and gives Method() a fixed name, so an implementing class writes only a static
 * Handle and inherits the method string.
 */
using CommunityToolkit.Mvvm.Input;

namespace Brireno.IPC.Handlers.Applications;

/// <summary>
/// Unlike the other two contracts here, Handle returns a TOutput result.
/// </summary>
internal interface IGetAllRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput>
{
    static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
    static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "applications.getAll";
}

internal interface IQuitAllRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);
    static string IRequestHandler<Source>.Method() => "applications.quitAll";
}

internal interface IRevealRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
    static string IRequestHandlerInput<Source, TInput>.Method() => "applications.reveal";
}
