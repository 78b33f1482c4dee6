/*
 * Names the IPC method "system.ejectAllDisks" for a handler that takes only the Source, with no
 * result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IEjectAllDisksRequestHandler
	: IRequestHandler<Source> {

	static abstract Task IRequestHandler<Source>.Handle(Source source);

	static string IRequestHandler<Source>.Method() {
		return "system.ejectAllDisks";
	}
}
