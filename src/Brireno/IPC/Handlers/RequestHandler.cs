using System.Text.Json;
using Serilog;

namespace Brireno.IPC.Handlers;

/// <summary>
/// Indirect runtime handler for a given request method
/// </summary>
/// <param name="Method">The given IPC method the user attempted to call</param>
/// <param name="Handler">A wrapped handler that invokes the request handler</param>
internal sealed record RequestHandler(string Method, Func<string, object, string, Task<object>> Handler)
{
    /// <summary>
    /// Wraps a handler that takes neither input nor output
    /// </summary>
    internal static RequestHandler From<THandler, TSource>()
        where THandler : IRequestHandler<TSource>
        where TSource : struct =>
        new(THandler.Method(), async (method, data, source) =>
        {
            ExpectNoInput(method, data);
            await THandler.Handle(MakeSource<TSource>(source));
            return null;
        });

    /// <summary>
    /// Wraps a handler that takes input and returns no output
    /// </summary>
    internal static RequestHandler FromInput<THandler, TSource, TInput>()
        where THandler : IRequestHandlerInput<TSource, TInput>
        where TSource : struct =>
        new(THandler.Method(), async (method, data, source) =>
        {
            var input = DecodeInput<TInput>(method, data);
            await THandler.Handle(input, MakeSource<TSource>(source));
            return null;
        });

    /// <summary>
    /// Wraps a handler that takes no input and returns output
    /// </summary>
    internal static RequestHandler FromOutput<THandler, TSource, TOutput>()
        where THandler : IRequestHandlerOutput<TSource, TOutput>
        where TSource : struct =>
        new(THandler.Method(), async (method, data, source) =>
        {
            ExpectNoInput(method, data);
            return await THandler.Handle(MakeSource<TSource>(source));
        });

    /// <summary>
    /// Wraps a handler that takes input and returns output
    /// </summary>
    internal static RequestHandler FromInputOutput<THandler, TSource, TInput, TOutput>()
        where THandler : IRequestHandlerInputOutput<TSource, TInput, TOutput>
        where TSource : struct =>
        new(THandler.Method(), async (method, data, source) =>
        {
            var input = DecodeInput<TInput>(method, data);
            return await THandler.Handle(input, MakeSource<TSource>(source));
        });

    /// <summary>
    /// Check for functions that are not expecting a "data" parameter; no input is currently rejected
    /// </summary>
    private static void ExpectNoInput(string method, object data)
    {
    }

    /// <summary>
    /// Decode the input object provided in the IPC request to the desired type
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    private static P DecodeInput<P>(string method, object data)
    {
        // A null data object and one whose ToString returns null both end up on the null check
        // below.
        var text = data?.ToString();

        if (text is null)
            throw new ArgumentNullException($"Parameter for {method} is null but expected to be {typeof(P).FullName}");

        // A JSON literal null deserializes to null for reference types and is rejected next;
        // malformed JSON throws JsonException instead of ArgumentNullException.
        var passed = JsonSerializer.Deserialize<P>(text, JsonSerializerEx.DefaultOptions);

        if (passed is null)
            throw new ArgumentNullException($"Failed to deserialize params {typeof(P).FullName}");

        return passed;
    }


    /// <summary>
    /// Parses the source enum from the given string
    /// </summary>
    /// <exception cref="Exception"></exception>
    private static TSource MakeSource<TSource>(string source) where TSource : struct =>
        Enum.TryParse(source, true, out TSource result)
            ? result
            : throw new Exception($"Could not parse value {source} for {typeof(TSource)}");
}
