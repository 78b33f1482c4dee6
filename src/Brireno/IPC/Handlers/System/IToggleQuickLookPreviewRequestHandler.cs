/*
 * Names the IPC method "system.toggleQuickLookPreview" for a handler given a TInput and the
 * request Source, returning no result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IToggleQuickLookPreviewRequestHandler<TInput>
	: IRequestHandlerInput<Source, TInput> {

	static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

	static string IRequestHandlerInput<Source, TInput>.Method() {
		return "system.toggleQuickLookPreview";
	}
}
