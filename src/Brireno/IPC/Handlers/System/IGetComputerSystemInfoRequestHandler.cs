/*
 * Names the IPC method "system.getComputerSystemInfo" for a handler that takes only the request
 * Source and returns a TOutput.
 */
namespace Brireno.IPC.Handlers.System;

internal interface IGetComputerSystemInfoRequestHandler<TOutput>
	: IRequestHandlerOutput<Source, TOutput> {

	static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);

	static string IRequestHandlerOutput<Source, TOutput>.Method() {
		return "system.getComputerSystemInfo";
	}
}
