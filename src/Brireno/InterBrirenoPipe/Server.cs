/*
 * Receives messages on the named pipe and routes each one to the handlers registered for its
 * payload type. Start launches a long-running listener loop that accepts one client connection at
 * a time and reads newline-delimited Message JSON. For each message it resolves the type name,
 * deserializes the payload and calls DispatchMessage through reflection, so handlers run on the
 * listener thread as typed Action<T>. Subscribe and Unsubscribe edit the same dictionary the
 * listener reads. Stop cancels the token, which ends the pending wait or read and breaks the loop.
 */
using System.IO;
using System.IO.Pipes;
using System.Text.Json;
using Serilog;
using IDisposableGenerator;

namespace Brireno.InterBrirenoPipe;

[GenerateDispose(false)]
class Server : IDisposable
{
	[DisposeField(true)] CancellationTokenSource _cts = new();
	readonly Dictionary<Type, List<Delegate>> subscribers = [];

	internal static Server Start()
	{
		var server = new Server();
		// The listener runs on its own long-running task, and Start returns at once without
		// waiting for the pipe to open.
		Task.Factory.StartNew(server.StartListening, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		return server;
	}

	internal void Subscribe<T>(Action<T> handler) where T : class, IInterBrirenoMessage
	{
		var type = typeof(T);
		if (!subscribers.TryGetValue(type, out var delegates))
		{
			delegates = [];
			subscribers[type] = delegates;
		}
		delegates.Add(handler);
	}

	internal void Unsubscribe<T>(Action<T> handler) where T : class, IInterBrirenoMessage
	{
		if (subscribers.TryGetValue(typeof(T), out var delegates))
		{
			delegates.Remove(handler);
		}
	}

	internal void Stop() => _cts.Cancel();

	async Task StartListening()
	{
		while (!_cts.Token.IsCancellationRequested)
		{
			try
			{
				// A fresh pipe instance is made for each connection. When the client closes,
				// ReadLineAsync returns null, the using disposes the stream and the outer loop
				// opens the next one.
				using var pipeServer = new NamedPipeServerStream(
					pipeName: k.PIPE_NAME,
					direction: PipeDirection.In
				);

				await pipeServer.WaitForConnectionAsync(_cts.Token);
				using var reader = new StreamReader(pipeServer);
				while (await reader.ReadLineAsync(_cts.Token) is string line)
				{
					var message = JsonSerializer.Deserialize<Message>(line, JsonSerializerEx.DefaultOptions);
					if (message == null)
						continue;

					// Messages whose type name doesn't resolve, or whose type has no subscribers,
					// are read and dropped.
					if (Type.GetType(message.Type) is { } type && subscribers.TryGetValue(type, out var handlers))
					{
						var payload = JsonSerializer.Deserialize(message.Payload, type, JsonSerializerEx.DefaultOptions);
						// DispatchMessage is closed over the runtime type so that handlers can be
						// matched as Action<T>.
						var method = typeof(Server)
							.GetMethod(nameof(DispatchMessage), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?
							.MakeGenericMethod(type);

						if (method == null) continue;
						method.Invoke(this, [payload, handlers]);
					}
				}
			}
			catch (OperationCanceledException) { break; }
			catch (Exception e)
			{
				// Malformed JSON and handler exceptions (wrapped by Invoke) end up here. They are
				// logged, the rest of that connection is abandoned and the loop reopens the pipe
				// unless cancelled.
				Log.Error(e, "InterBrirenoNamedPipe server error");
				if (_cts.Token.IsCancellationRequested)
					break;
			}
		}
	}

	void DispatchMessage<T>(T message, List<Delegate> handlers) where T : class, IInterBrirenoMessage
	{
		if (message == null) return;

		// Iterates over a copy, so a handler may subscribe or unsubscribe during dispatch without
		// breaking the enumeration.
		foreach (var handler in handlers.ToList())
		{
			if (handler is Action<T> typedHandler)
			{
				typedHandler(message);
			}
		}
	}

	private bool isDisposed;

	~Server()
	{
		Dispose(disposing: false);
	}

	internal bool IsOwned { get; set; } = false;

	public void Dispose()
	{
		Dispose(disposing: true);
	}

	private void Dispose(bool disposing)
	{
		// Only an explicit Dispose does anything; the finalizer path is a no-op. The token source
		// is disposed only when IsOwned is set.
		if (!isDisposed && disposing)
		{
			if (IsOwned)
			{
				_cts?.Dispose();
				_cts = null!;
			}
			isDisposed = true;
		}
	}
}
