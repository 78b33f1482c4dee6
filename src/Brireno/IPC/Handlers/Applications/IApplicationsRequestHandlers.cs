/*
 * Declares one handler contract per applications.* IPC method. Each interface narrows one of four
 * generic request-handler shapes (no payload, input only, output only, or input and output) to the
 * Source caller type. Each re-declares the base's static Handle as static abstract, so every
 * implementing class must supply its own. Each also supplies a default static Method() returning
 * the wire name. Shapes with an output return Task<TOutput> from Handle, and the rest return a
 * plain Task. An implementer picks its interface by the method name it serves, as the
 * getAllForPath and getAllRunning handlers do.
 */
using static Brireno.IPC.Client.General;

using Brireno.IPC;
using Brireno.HostAPI.AppDiscovery;

using Brireno.IPC.Handlers;
namespace Brireno.IPC.Handlers.Applications;

/// <summary>
/// Input-and-output shape: Handle receives the decoded request and returns a result task.
/// </summary>
internal interface IGetAllForPathRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	/// <summary>
	/// Re-abstracting keeps Handle mandatory even though this interface fills in Method;
	/// GetAllApplicationsForPathRequestHandler meets it with a public static Handle.
	/// </summary>
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	/// <summary>
	/// Being an explicit default, Method is inherited without being declared and is reachable only
	/// through the base interface, such as a type parameter constrained to it, not as a member of
	/// the class itself.
	/// </summary>
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.getAllForPath";
	}
}

/// <summary>
/// Output-only shape: Handle takes just the Source, as in GetAllRunningApplicationsRequestHandler.
/// </summary>
internal interface IGetAllRunningRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
	static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
	static string IRequestHandlerOutput<Source, TOutput>.Method() {
		return "applications.getAllRunning";
	}
}

/// <summary>
/// Same output-only shape as getAllRunning; the result type is left entirely to the implementer.
/// </summary>
internal interface IGetSelectedTextRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
	static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
	static string IRequestHandlerOutput<Source, TOutput>.Method() {
		return "applications.getSelectedText";
	}
}

/// <summary>
/// Input-only shape: the returned Task carries no value, so the caller learns only completion or
/// failure.
/// </summary>
internal interface IOpenRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.open";
	}
}

/// <summary>
/// getDefault needs both a request payload and a result, hence the three-parameter base.
/// </summary>
internal interface IGetDefaultRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.getDefault";
	}
}

internal interface IGetFrontmostRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput> {
	static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);
	static string IRequestHandlerOutput<Source, TOutput>.Method() {
		return "applications.getFrontmost";
	}
}

internal interface IQuitAllRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.quitAll";
	}
}

/// <summary>
/// Bare shape with no type parameters: Handle receives only the Source and returns an untyped Task.
/// </summary>
internal interface IToggleStageManagerRequestHandler : IRequestHandler<Source> {
	static abstract Task IRequestHandler<Source>.Handle(Source source);
	static string IRequestHandler<Source>.Method() {
		return "applications.toggleStageManager";
	}
}

internal interface IShowDesktopRequestHandler : IRequestHandler<Source> {
	static abstract Task IRequestHandler<Source>.Handle(Source source);
	static string IRequestHandler<Source>.Method() {
		return "applications.showDesktop";
	}
}

internal interface IUnhideAllHiddenRequestHandler : IRequestHandler<Source> {
	static abstract Task IRequestHandler<Source>.Handle(Source source);
	static string IRequestHandler<Source>.Method() {
		return "applications.unhideAllHidden";
	}
}

internal interface IHideAllExceptFrontmostRequestHandler : IRequestHandler<Source> {
	static abstract Task IRequestHandler<Source>.Handle(Source source);
	static string IRequestHandler<Source>.Method() {
		return "applications.hideAllExceptFrontmost";
	}
}

internal interface IHideRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.hide";
	}
}

/// <summary>
/// reveal returns a result, unlike hide just above, which only takes input.
/// </summary>
internal interface IRevealRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.reveal";
	}
}

internal interface IGetPathRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.getPath";
	}
}

internal interface IRunAsAdministratorRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.runAsAdministrator";
	}
}

internal interface IUninstallRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.uninstall";
	}
}

/// <summary>
/// terminate has both input and output, while quitAll and restart take input but return nothing.
/// </summary>
internal interface ITerminateRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.terminate";
	}
}

internal interface IRestartRequestHandler<TInput> : IRequestHandlerInput<Source, TInput> {
	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "applications.restart";
	}
}

/// <summary>
/// Every interface here repeats the same two members; a new method copies this pattern with its own
/// name string and the base shape matching its payload and result.
/// </summary>
internal interface IGetAllFilesRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput> {
	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);
	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "applications.getAllFiles";
	}
}
