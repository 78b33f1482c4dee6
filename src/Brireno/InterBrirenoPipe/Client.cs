/*
 * Sends one message to the local pipe server. The record is serialized to JSON and wrapped in a
 * Message that carries its assembly-qualified type name. That Message is itself serialized and
 * written as a single line over a write-only named pipe connection.
 */
using System.IO;
using System.IO.Pipes;
using System.Text.Json;
using Serilog;

namespace Brireno.InterBrirenoPipe;

static class Client
{
	internal static async Task SendData<T>(T data) where T : class, IInterBrirenoMessage
	{
		try
		{
			var msg = new Message(typeof(T).AssemblyQualifiedName ?? throw new InvalidOperationException("Type name cannot be null"), JsonSerializer.Serialize(data, JsonSerializerEx.DefaultOptions));
			using var pipeClient = new NamedPipeClientStream(
				serverName: ".",
				pipeName: k.PIPE_NAME,
				direction: PipeDirection.Out,
				options: PipeOptions.WriteThrough | PipeOptions.Asynchronous
			);

			// Waits at most one second for a listening server. A timeout, or any other failure,
			// lands in the catch below, which logs it and swallows it, so callers never see an
			// exception.
			await pipeClient.ConnectAsync((int)TimeSpan.FromSeconds(1).TotalMilliseconds);
			using var writer = new StreamWriter(pipeClient);
			await writer.WriteLineAsync(JsonSerializer.Serialize(msg, JsonSerializerEx.DefaultOptions));
			await writer.FlushAsync();
		}
		catch (Exception e)
		{
			Log.Error(e, "InterBrirenoNamedPipe.SendData error when sending {Type}", typeof(T).Name);
		}
	}
}
