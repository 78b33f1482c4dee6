/*
 * Names the IPC method "weather.getCurrentWeather" for a handler that receives a TInput with the
 * Source and returns a TOutput; implementers supply Handle.
 */
namespace Brireno.IPC.Handlers.Weather;

internal interface IGetCurrentWeatherRequestHandler<TInput, TOutput>
	: IRequestHandlerInputOutput<Source, TInput, TOutput> {

	static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);

	static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() {
		return "weather.getCurrentWeather";
	}
}
