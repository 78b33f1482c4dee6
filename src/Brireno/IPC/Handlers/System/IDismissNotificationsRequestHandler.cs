/*
 * Names the IPC method "system.dismissNotifications" for a handler that takes only the Source and
 * returns no result.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IDismissNotificationsRequestHandler
	: IRequestHandler<Source> {

	static abstract Task IRequestHandler<Source>.Handle(Source source);

	static string IRequestHandler<Source>.Method() {
		return "system.dismissNotifications";
	}
}
