/*
 * Declares one interface per app-level IPC method, each binding a method name to the static Handle
 * signature a handler class must provide. A handler class such as AcceptTosRequestHandler
 * implements one interface and writes only a static Handle, while Method() comes from the
 * interface's static default body. Four base shapes appear: no input or output, input only, output
 * only, and input plus output. TInput and TOutput stay generic so each handler can pass its own
 * nested record. Every method name in this file starts with "brireno.".
 */
using CommunityToolkit.Mvvm.Input;
using Serilog;

namespace Brireno.IPC.Handlers.Brireno;

/// <summary>
/// Generic in TInput so the implementing class picks its input type, typically a record nested in
/// itself, as the Releases and Snippets handlers do with Input.
/// </summary>
internal interface IShowMainWindowRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  /// <summary>
  /// Restating Handle as static abstract keeps it abstract here, so each implementing class must
  /// declare its own static Handle with this exact parameter order: input first, Source second.
  /// </summary>
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  /// <summary>
  /// A static default body, so implementers inherit the name instead of overriding it; changing
  /// this string changes the method name tied to every class implementing this interface.
  /// </summary>
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.showMainWindow";
}

/// <summary>
/// Shape with neither input nor output: Handle receives only the Source, and its Task carries no
/// value.
/// </summary>
internal interface IWarmupMainWindowRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.warmupMainWindow";
}

internal interface IHideMainWindowRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.hideMainWindow";
}

internal interface IShowSettingsWindowRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.showSettingsWindow";
}

internal interface IShowWelcomeWindowRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.showWelcomeWindow";
}

/// <summary>
/// Implemented by CompleteOnboardingRequestHandler, which ignores the Source and sets the
/// onboarding flag synchronously.
/// </summary>
internal interface ICompleteOnboardingRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.completeOnboarding";
}

/// <summary>
/// Implemented by AcceptTosRequestHandler; it pairs with getTosAccepted below, whose output type is
/// left to its implementer.
/// </summary>
internal interface IAcceptTosRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.acceptTos";
}

/// <summary>
/// Output-only shape: Handle takes just the Source and returns Task&lt;TOutput&gt;, as
/// CheckForMSStoreUpdateRequestHandler does with its Output record.
/// </summary>
internal interface IGetTosAcceptedRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
  static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
  static string IRequestHandlerOutput<Source, TOutput>.Method() => "brireno.getTosAccepted";
}

internal interface IGetRecentLogsRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
  static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
  static string IRequestHandlerOutput<Source, TOutput>.Method() => "brireno.getRecentLogs";
}

/// <summary>
/// The only interface in this file with both type parameters; Handle still takes the input before
/// the Source and returns Task&lt;TOutput&gt;.
/// </summary>
internal interface IPdfExtractionRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
  static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
  static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "brireno.pdfExtraction";
}

internal interface IWebViewReadyRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.webViewReady";
}

/// <summary>
/// The AI chat window has two separate input methods, one to show it and one to set whether it
/// floats.
/// </summary>
internal interface IShowAiChatWindowRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.showAiChatWindow";
}

internal interface ISetAiChatWindowFloatingRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.setAiChatWindowFloating";
}

/// <summary>
/// Although the method toggles, it has the output shape, so the handler returns a value rather than
/// a bare Task.
/// </summary>
internal interface IToggleInspectWebViewRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
  static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
  static string IRequestHandlerOutput<Source, TOutput>.Method() => "brireno.toggleInspectWebView";
}

internal interface IShowPlaygroundWindowRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.showPlaygroundWindow";
}

internal interface IShowNotesWindowRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.showNotesWindow";
}

internal interface IRestartRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.restart";
}

internal interface IQuitRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.quit";
}

internal interface ISetCompactModeRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.setCompactMode";
}

internal interface IDragStartRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.dragStart";
}

internal interface IGetConfigRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
  static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
  static string IRequestHandlerOutput<Source, TOutput>.Method() => "brireno.getConfig";
}

/// <summary>
/// Config reading and updating are split: getConfig is output-only, while updateConfig takes input
/// and returns no value.
/// </summary>
internal interface IUpdateConfigRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.updateConfig";
}

internal interface ISetAppearanceRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.setAppearance";
}

internal interface IOpenBrirenoCommandRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.openBrirenoCommand";
}

/// <summary>
/// copyLogFiles and revealLogFiles share the no-input, no-output shape, unlike getRecentLogs above,
/// which returns output.
/// </summary>
internal interface ICopyLogFilesRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.copyLogFiles";
}

internal interface IRevealLogFilesRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.revealLogFiles";
}

internal interface IResetPositionRequestHandler : IRequestHandler<Source> {
  static abstract Task IRequestHandler<Source>.Handle(Source source);
  static string IRequestHandler<Source>.Method() => "brireno.resetPosition";
}

/// <summary>
/// Last of the input-only interfaces; like the others, its TInput is fixed only when a handler
/// class implements it.
/// </summary>
internal interface IConfettiRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
  static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
  static string IRequestHandlerInput<Source, TInput>.Method() => "brireno.confetti";
}
