/*
 * Declares the release IPC methods, each named with the "releases." prefix, in the same
 * static-abstract pattern as the app's other handler interfaces. performInstallUpdate and
 * installMSStoreUpdate take input only, while checkForMSStoreUpdate returns output only.
 */
using CommunityToolkit.Mvvm.Input;
using Brireno.Utils;
using Serilog;
using Sentry;
using Windows.ApplicationModel;

namespace Brireno.IPC.Handlers.Releases;

/// <summary>
/// PerformInstallUpdateRequestHandler binds TInput to its Input record, which holds a path and a
/// silent flag.
/// </summary>
internal interface IPerformInstallUpdateRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "releases.performInstallUpdate";
}

internal interface ICheckForMSStoreUpdateRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
  static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
  static string IRequestHandlerOutput<Source, TOutput>.Method() => "releases.checkForMSStoreUpdate";
}

internal interface IInstallMSStoreUpdateRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "releases.installMSStoreUpdate";
}
