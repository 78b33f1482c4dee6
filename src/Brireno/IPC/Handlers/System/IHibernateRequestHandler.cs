/*
 * Names the IPC method "system.hibernate" for a handler that takes only the Source, with no
 * result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IHibernateRequestHandler
	: IRequestHandler<Source> {

	static abstract Task IRequestHandler<Source>.Handle(Source source);

	static string IRequestHandler<Source>.Method() {
		return "system.hibernate";
	}
}
