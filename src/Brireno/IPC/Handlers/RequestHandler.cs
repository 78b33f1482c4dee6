namespace Brireno.IPC.Handlers;

using System.Text.Json;
using Serilog;

/// <summary>
/// Indirect runtime handler for a given request method
/// </summary>
/// <param name="Method">The given IPC method the user attempted to call</param>
/// <param name="Handler">A wrapped handler that invokes the request handler</param>
internal sealed record RequestHandler(string Method, Func<string, object, string, Task<object>> Handler)
{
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
