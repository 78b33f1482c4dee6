using System.Net.Http;
using System.Net.WebSockets;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Brireno.Utils;

static class WebSocket
{
	/// <summary>
	/// Connects to the loopback address with a client certificate over TLS 1.2; the server is
	/// accepted when either system trust passes or its chain builds to the given CA.
	/// </summary>
	public static async Task<ClientWebSocket> ConnectToLocalMTLS(int port, X509Certificate2 clientCertificate, X509Certificate2 caCertificate)
	{
		var serverUri = new Uri($"wss://127.0.0.1:{port}?clientIdentifier=host&clientType=host");

		var socket = new ClientWebSocket();

		// Disable proxy using ClientWebSocketOptions
		socket.Options.Proxy = null!;

		// Configure WebSocket
		var socketHandler = new HttpClientHandler()
		{
			// Proxy should be disabled again in client handler
			//https://github.com/dotnet/runtime/issues/22755#issuecomment-520867384
			UseProxy = false,
			Proxy = null!
		};

		try
		{
			socketHandler.ClientCertificates.Add(clientCertificate);
			socketHandler.ClientCertificateOptions = ClientCertificateOption.Manual;
			socketHandler.SslProtocols = SslProtocols.Tls12;

			socketHandler.ServerCertificateCustomValidationCallback = (_, cert, cetChain, policyErrors) =>
			{
				if (policyErrors == SslPolicyErrors.None)
					return true;

				ArgumentNullException.ThrowIfNull(cetChain, nameof(cetChain));
				ArgumentNullException.ThrowIfNull(cert, nameof(cert));

				// Only the given CA is trusted as root here, so a certificate from some other
				// system root fails this second check.
				cetChain.ChainPolicy.CustomTrustStore.Add(caCertificate);
				cetChain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;

				return cetChain.Build(cert);
			};

			var invoker = new HttpMessageInvoker(socketHandler);
			try
			{
				// The handler and invoker are disposed when the method returns; the open socket
				// keeps working after that.
				await socket.ConnectAsync(serverUri, invoker, CancellationToken.None);
				return socket;
			}
			finally
			{
				invoker.Dispose();
			}
		}
		finally
		{
			socketHandler.Dispose();
		}
	}

	/// <summary>
	/// Establishes an unencrypted WebSocket connection to localhost.
	/// 
	/// Summary of the flow:
	/// 1. Create Uri w/ protocol `ws://` for unencrypted WebSocket connections
	/// 2. Create `ClientWebSocket` with `ClientWebSocketOptions` and set `Options.Proxy` to `null` to disable proxy
	/// 3. Create `HttpClientHandler` and set `UseProxy` to `false` and `Proxy` to `null` to disable proxy
	/// 4. Create `HttpMessageInvoker` with `HttpClientHandler`
	/// 5. Connect to WebSocket with `ConnectAsync` and pass `HttpMessageInvoker`
	/// </summary>
	/// <param name="port">Server port</param>
	public static async Task<ClientWebSocket> ConnectToLocal(int port)
	{
		var serverUri = new Uri($"ws://localhost:{port}");

		var socket = new ClientWebSocket();

		// Disable proxy using ClientWebSocketOptions
		socket.Options.Proxy = null!;

		// Configure WebSocket
		var socketHandler = new HttpClientHandler()
		{
			// Proxy should be disabled again in client handler
			//https://github.com/dotnet/runtime/issues/22755#issuecomment-520867384
			UseProxy = false,
			Proxy = null!
		};

		try
		{
			var invoker = new HttpMessageInvoker(socketHandler);
			try
			{
				await socket.ConnectAsync(serverUri, invoker, CancellationToken.None);
				return socket;
			}
			finally
			{
				invoker.Dispose();
			}
		}
		finally
		{
			socketHandler.Dispose();
		}
	}
}
