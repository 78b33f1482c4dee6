/*
 * Names the IPC method "system.openPreference" for a handler given a TInput and the Source,
 * returning no result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IOpenPreferenceRequestHandler<TInput>
	: IRequestHandlerInput<Source, TInput> {

	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "system.openPreference";
	}
}
