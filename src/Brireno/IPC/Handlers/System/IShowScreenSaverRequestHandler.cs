/*
 * Names the IPC method "system.showScreenSaver" for a handler that takes only the Source,
 * returning no result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IShowScreenSaverRequestHandler
	: IRequestHandler<Source> {

	static abstract Task IRequestHandler<Source>.Handle(Source source);

	static string IRequestHandler<Source>.Method() {
		return "system.showScreenSaver";
	}
}
