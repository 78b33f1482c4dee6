/*
 * Runs a JSON request/response protocol in both directions over a ClientWebSocket that must
 * already be open. The constructor starts a background receive loop that reassembles frames into
 * whole text messages and sorts each one by its id and method fields. Replies complete the
 * matching pending Request task, while incoming requests go to Registry handlers whose results or
 * errors are sent back under the same id. All sends share one semaphore, and a closure not
 * preceded by StopListening raises OnUnexpectedClosure.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Brireno.IPC.Handlers;
using Serilog;

namespace Brireno;

[IDisposableGenerator.GenerateDispose(addParameterlessDispose: false)]
public partial class WebSocketBridge : IDisposable
{
    /// <summary>
    /// A message that completes within one receive of this size is parsed straight from the buffer;
    /// larger ones are stitched together in a StringBuilder.
    /// </summary>
    private const int ReceiveBufferSize = 1024 * 1024 * 4; // 4MB,
    private const int SendTimeout = 10000;

    [IDisposableGenerator.DisposeField(true)]
    private ClientWebSocket _connection;

    [IDisposableGenerator.DisposeField(true)]
    private SemaphoreSlim _sendSemaphore = new(1, 1);
    private bool isDisposed = false;

    private readonly string _typeName;

    /// <summary>
    /// Keyed by the GUID string sent as the message id; an entry is removed either by the reply
    /// that completes it or by Request's finally block, whichever comes first.
    /// </summary>
    private readonly ConcurrentDictionary<string, TaskCompletionSource<object?>> _pendingRequests = new();

    internal event EventHandler? OnUnexpectedClosure;
    /// <summary>
    /// Cleared by StopListening before closing, so a later Close frame or socket error counts as
    /// expected rather than as a failure.
    /// </summary>
    internal bool ShouldContinueListenning = true;

    public WebSocketBridge(ClientWebSocket clientConnection)
    {
        _connection = clientConnection;

        _typeName = GetType().Name;
        // The loop runs only while the socket is Open, so a connection passed in any other state
        // ends listening at once without raising OnUnexpectedClosure.
        _ = Task.Run(StartListening);
    }

    public async Task<object?> Request(string method, object? data = null)
    {
        var requestId = Guid.NewGuid().ToString();

        // Continuations run asynchronously, so completing this task from the receive loop does not
        // run the caller's code on that loop and stall it.
        var tcs = new TaskCompletionSource<object?>(TaskCreationOptions.RunContinuationsAsynchronously);

        _pendingRequests[requestId] = tcs;

        try
        {
            var response = new WebSocketMessage(id: requestId, method: method, data: data, error: null);
            var payload = new ReadOnlyMemory<byte>(JsonSerializer.SerializeToUtf8Bytes(response, JsonSerializerEx.DefaultOptions));
            await SendMessageAsync(payload);

            // The SendTimeout wait (10000 ms) starts only after the send finishes; because
            // SendMessageAsync logs and swallows send failures, an unsent request also ends here
            // as a TimeoutException, while an error reply rethrows the exception set in
            // ProcessReceivedMessage.
            using var cts = new CancellationTokenSource(SendTimeout);
            return await tcs.Task.WaitAsync(cts.Token);
        }
        catch (OperationCanceledException)
        {
            throw new TimeoutException($"Request '{method}' timed out after {SendTimeout / 1000} seconds.");
        }
        finally
        {
            _pendingRequests.TryRemove(requestId, out _);
        }
    }

    public async Task<T?> Request<T>(string method, object? data = null)
    {
        var rawData = await Request(method, data);
        // The untyped response is turned back into JSON text (raw text for a JsonElement, ToString
        // otherwise) and parsed again; a null response becomes the JSON literal null and gives default(T).
        var typedData = JsonSerializer.Deserialize<T>(rawData is JsonElement element ? element.GetRawText() : rawData?.ToString() ?? "null", JsonSerializerEx.DefaultOptions);
        return typedData;
    }

    private async Task SendMessageAsync(ReadOnlyMemory<byte> buffer)
    {
        bool semaphoreAquired = false;
        try
        {
            // ClientWebSocket allows only one send at a time, so the semaphore serialises callers;
            // if it cannot be taken within SendTimeout, the message is dropped and only logged.
            semaphoreAquired = await _sendSemaphore.WaitAsync(SendTimeout);

            if (semaphoreAquired)
            {
                await _connection.SendAsync(buffer, WebSocketMessageType.Text, endOfMessage: true, CancellationToken.None);
            }
            else
            {
                Log.Error("Sending message timed out after {TimeoutSeconds} seconds. Payload length: {PayloadLength}", SendTimeout / 1000, buffer.Length);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to send message of length {PayloadLength}", buffer.Length);
        }
        finally
        {
            if (semaphoreAquired)
            {
                _sendSemaphore.Release();
            }
        }
    }

    private async Task StopListeningAsync()
    {
        ShouldContinueListenning = false;
        // Other states mean the close handshake is already under way or finished; errors from
        // CloseAsync are ignored.
        if (_connection.State == WebSocketState.Open || _connection.State == WebSocketState.CloseReceived)
        {
            try
            {
                await _connection.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
            }
            catch
            {
            }
        }
    }

    internal void StopListening()
    {
        ShouldContinueListenning = false;
        _ = Task.Run(StopListeningAsync);
    }

    private async Task StartListening()
    {
        var messageBuffer = new byte[ReceiveBufferSize];
        var messageBuilder = new StringBuilder();
        var isFailure = false;

        while (_connection.State == WebSocketState.Open)
        {
            try
            {
                ValueWebSocketReceiveResult result;
                do
                {
                    result = await _connection.ReceiveAsync(messageBuffer.AsMemory(), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // A Close frame counts as a failure only if StopListening was not called
                        // first.
                        isFailure = ShouldContinueListenning;
                        await StopListeningAsync();
                        break;
                    }

                    var isSplittedMessage = messageBuilder.Length > 0;

                    // Fast path: a message that began and ended in this receive is parsed
                    // directly, and continue jumps to the loop condition, which ends the inner
                    // loop because EndOfMessage is true.
                    if (!isSplittedMessage && result.EndOfMessage)
                    {
                        await ProcessReceivedMessage(new ReadOnlySpan<byte>(messageBuffer, 0, result.Count));
                        continue;
                    } 
                    
                    // The warning is logged once per oversized message, on its first chunk. For
                    // example, a 10 MB message arrives as several chunks that are appended one by
                    // one, then re-encoded and parsed once the last chunk arrives.
                    if (!isSplittedMessage)
                    {
                        Log.Warning("{Bridge} received a message larger than the receive buffer size ({Size} KB). Consider increasing {BufferName} for better performance.", _typeName, ReceiveBufferSize / 1024, nameof(ReceiveBufferSize));
                    }
                    
                    // Append partial message chunk to buffer.
                    messageBuilder.Append(Encoding.UTF8.GetString(messageBuffer, 0, result.Count));
                } while (!result.EndOfMessage);

                // If we've accumulated any chunks and this is the final chunk, process as a split message
                if (messageBuilder.Length > 0 && result.EndOfMessage)
                {
                    try
                    {
                        await ProcessReceivedMessage(Encoding.UTF8.GetBytes(messageBuilder.ToString()));
                    }
                    finally
                    {
                        messageBuilder.Clear();
                    }
                }
            }
            catch (WebSocketException)
            {
                // A socket error ends the loop and counts as a failure unless StopListening was
                // called; other exceptions are logged and listening continues.
                isFailure = ShouldContinueListenning;
                await StopListeningAsync();
                break;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to process message");
            }
        }

        Log.Information("{Bridge} connection closed with state {State}", _typeName, _connection.State);
        if (isFailure)
        {
            OnUnexpectedClosure?.Invoke(this, new EventArgs());
        }
    }


    /// <summary>
    /// Requests carry an id and a method, and replies carry the request's id with a null method and
    /// either data or an error; a message without an id is treated as a notification.
    /// </summary>
    internal record WebSocketMessage(string id, string? method, object? data, WebSocketClientError? error);
    internal sealed record WebSocketClientError(string message, int code);

    /// <summary>
    /// Not async because a ReadOnlySpan parameter cannot be used in an async method; all the work
    /// here is synchronous and a completed task is returned.
    /// </summary>
    private Task ProcessReceivedMessage(ReadOnlySpan<byte> message)
    {
        try
        {
            var baseMessage = JsonSerializer.Deserialize<WebSocketMessage>(message, JsonSerializerEx.DefaultOptions);

            if (baseMessage == null)
            {
                Log.Error("Failed to deserialize message");
                return Task.CompletedTask;
            }

            if (baseMessage.id == null)
            {
                Log.Warning("Received websocket notification but they aren't handled");
                return Task.CompletedTask;
            }

            if (baseMessage.method == null)
            {
                // A reply whose request has already timed out, or was never sent, is no longer in
                // the dictionary and is dropped.
                if (!this._pendingRequests.TryRemove(baseMessage.id, out var pendingRequest))
                {
                    Log.Warning("Received websocket response for request we didn't emit");
                    return Task.CompletedTask;
                }

                if (baseMessage.error != null)
                {
                    pendingRequest.SetException(new Exception($"{_typeName} responded with '{baseMessage.error!.message}', code: {baseMessage.error!.code}"));
                    return Task.CompletedTask;
                }

                pendingRequest.TrySetResult(baseMessage.data);
                return Task.CompletedTask;
            }

            // Incoming requests run on the thread pool so a slow handler does not hold up the
            // receive loop; their replies can therefore go out in a different order from the
            // requests.
            _ = Task.Run(() => {
                return HandleRequestAndRespond(baseMessage.id, baseMessage.method, baseMessage.data);
            });
        }
        catch (JsonException ex)
        {
            var rawPayload = Encoding.UTF8.GetString(message);
            Log.Error(ex, "Failed to deserialize message '{Payload}'", rawPayload);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error processing message");
        }

        return Task.CompletedTask;
    }

    private async Task HandleRequestAndRespond(string id, string method, object? data)
    {
        // Handlers get the method name, the raw data and Source.Backend as text; the result goes
        // back under the same id with a null method, so the peer reads it as a reply.
        if (Registry.TryGet(method, out var handler))
        {
            try
            {
                var response = await handler(method, data, Source.Backend.ToString());
                var responseMessage = new WebSocketMessage(id: id, method: null, response, error: null);
                var responsePayload = new ReadOnlyMemory<byte>(JsonSerializer.SerializeToUtf8Bytes(responseMessage, JsonSerializerEx.DefaultOptions));
                await SendMessageAsync(responsePayload);
            }
            catch (Exception ex)
            {
                // A handler exception becomes an error reply carrying only its message; send
                // failures are already caught inside SendMessageAsync and never reach this catch.
                await RespondError(id, ex.Message);
                return;
            }
            return;
        }
        
        Log.Error("{Bridge} got '{Method}' request but it isn't implemented.", _typeName, method);
        await RespondError(id, $"Method '{method}' not implemented on host");
    }

    private async Task RespondError(string id, string message)
    {
        try
        {
            // Every error reply uses code 500, whether the handler threw or the method was not
            // found in Registry.
            var response = new WebSocketMessage(id, method: null, data: null, new WebSocketClientError(message: message, code: 500));
            var payload = new ReadOnlyMemory<byte>(JsonSerializer.SerializeToUtf8Bytes(response, JsonSerializerEx.DefaultOptions));
            await SendMessageAsync(payload);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "{Bridge} couldn't send an error response.", _typeName);
        }
    }
}
