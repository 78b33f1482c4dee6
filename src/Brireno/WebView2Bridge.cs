/*
 * Connects a WebView2 page and the host in both directions over web messages. Host-originated
 * requests get a fresh GUID id and are posted as JSON. A TaskCompletionSource then waits in
 * _pendingRequests until the page answers with a Response carrying that id. Forwarded requests do
 * the same with an id supplied by the caller. Page messages prefixed "request:" are decoded off
 * the UI thread and routed to a Registry host handler or to the backend, and the encoded reply is
 * posted back through the window dispatcher while IsActive is true. Public entry points assert
 * they run on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brireno.Utils;
using Brireno.IPC;
using Brireno.IPC.Handlers;
using System.Text.Json;
using Microsoft.Web.WebView2.Core;
using Brireno.IPC.Payload;
using static Brireno.IPC.Payload.Outbound;
using uniffi.xray_backend_coordinator;

namespace Brireno
{
    public partial class WebView2Bridge
    {
        private readonly CoreWebView2 _coreWebView;
        private readonly WebViewWindow _hostWindow;

        /// <summary>
        /// Keyed by request id. An entry lives from posting until a Response with that id arrives,
        /// and is removed then. A response whose id has no entry is logged and dropped.
        /// </summary>
        private readonly Dictionary<string, TaskCompletionSource<RawJson>> _pendingRequests = new();
        /// <summary>
        /// When false, replies to page-originated requests are dropped. It is checked at the moment
        /// of posting, not when handling starts.
        /// </summary>
        internal bool IsActive = true;

        public WebView2Bridge(CoreWebView2 coreWebView, WebViewWindow hostWindow)
        {
            _coreWebView = coreWebView;
            _hostWindow = hostWindow;

            // Subscribing in the constructor means page traffic is handled as soon as the bridge
            // exists.
            coreWebView.WebMessageReceived += CoreWebView2_WebMessageReceived;
        }

        /// <summary>
        /// Posts a request to the page and awaits the matching response, then deserializes its data
        /// into TOutput. An error response from the page rethrows as an exception from the await.
        /// </summary>
        public async Task<TOutput?> SendRequestAsync<TOutput>(string method, object? input = null)
        {
            Assert.OnUIThread();

            // Without RunContinuationsAsynchronously, the code after the await could run inline
            // inside the message handler that calls SetResult.
            var tcs = new TaskCompletionSource<RawJson>(TaskCreationOptions.RunContinuationsAsynchronously);

            // A fresh GUID per call keeps concurrent requests from sharing a pending-map key.
            var id = Guid.NewGuid().ToString();
            _pendingRequests[id] = tcs;

            var inbound = new Request(id, method, RawJson.FromObject(input));

            _coreWebView.PostWebMessageAsJson(inbound.Serialize(method, _hostWindow.Identifier));

            var result = await tcs.Task;
            
            if (result.IsEmpty)
            {

                // An empty result is accepted only when TOutput's default is null. For a reference
                // type or int?, null is returned. For int, default is 0, not null, so the
                // exception below is thrown.
                if (default(TOutput) == null)
                {
                    return default;
                }

                throw new Exception($"Expected a response for {method} but received null/empty result");
            }

            try
            {
                return result.Deserialize<TOutput>(JsonSerializerEx.DefaultOptions);
            }
            catch (Exception ex)
            {
                // The original exception is only logged. Callers get a generic message naming the
                // method and window.
                Serilog.Log.Error(ex, "Failed to deserialize response for {Method} on webview {Identifier}",
                    method, _hostWindow.Identifier.ToString());
                throw new Exception($"Failed to deserialize response for {method} on webview {_hostWindow.Identifier}");
            }
        }

        /// <summary>
        /// No pending entry is created because notifications expect no response.
        /// </summary>
        public void SendForwardedIPCNotification(string encodedNotification)
        {
            Assert.OnUIThread();
            _coreWebView.PostWebMessageAsJson(encodedNotification);
        }

        /// <summary>
        /// Returns a task that will be fulfilled with the appropriate response
        /// </summary>
        public async Task<RawJson> SendForwardedIPCRequest(string id, string encodedRequest)
        {
            Assert.OnUIThread();

            var tcs = new TaskCompletionSource<RawJson>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pendingRequests[id] = tcs;
            _coreWebView.PostWebMessageAsJson(encodedRequest);
            
            return await tcs.Task;
        }

        private void CoreWebView2_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            Assert.OnUIThread();

            // move all work off the CoreWebView2 thread, but send a response back from the UI thread,
            // because CoreWebview2 blocks if we try to `Dispatcher.Invoke` a call in this method.
            _hostWindow.Dispatcher.InvokeIfNeeded(async () =>
            {
                // Declared outside the try so the switch below can use the parsed value after the
                // catch.
                IPC.Payload.Inbound.ResponseOrNotification? inbound;
                try
                {
                    var jsonString = e.TryGetWebMessageAsString();
                    // The prefix marks page-originated requests. For example, "request:{...}" has
                    // its first eight characters stripped before parsing.
                    const string requestPrefix = "request:";
                    if (jsonString.StartsWith(requestPrefix))
                    {
                        // Task.Run keeps handler work, such as awaiting the backend, off the UI
                        // thread.
                        var encodedResponse = await Task.Run(() => HandleRequest(jsonString[requestPrefix.Length..]));
                        if (encodedResponse != null)
                        {
                            Assert.OnUIThread();
                            _hostWindow.Dispatcher.InvokeIfNeeded(() =>
                            {
                                if (IsActive)
                                    _coreWebView.PostWebMessageAsJson(encodedResponse);
                            });
                        }

                        return;
                    }
                    
                    // Anything without the request prefix must parse as either a Response or a
                    // Notification.
                    inbound = JsonSerializer.Deserialize<IPC.Payload.Inbound.ResponseOrNotification>(jsonString, JsonSerializerEx.DefaultOptions);
                }
                catch (Exception ex)
                {
                    const string msg = "Failed to deserialize inbound payload for webview {Identifier}";
                    var identifier = _hostWindow.Identifier;
                    Serilog.Log.Error(ex, msg, identifier.ToString());
                    return;
                }

                switch (inbound)
                {
                    case IPC.Payload.Inbound.Response inboundResponse:
                    {
                        // Removing before completing means a duplicate response with the same id
                        // finds no entry and is only logged.
                        if (_pendingRequests.Remove(inboundResponse.Id, out var tcs) == false)
                        {
                            Serilog.Log.Warning("Received response with id '{Id}' but we don't have a queued request", inboundResponse.Id);
                            break;
                        }

                        switch (inboundResponse)
                        {
                            case IPC.Payload.Inbound.Response.ErrorContent errorContent:
                                // Only the error's message crosses over. The awaiting caller sees
                                // a plain Exception.
                                tcs.SetException(new Exception(errorContent.Error.Message));
                                break;
                            case IPC.Payload.Inbound.Response.DataContent dataContent:
                                tcs.SetResult(dataContent.Data);
                                break;
                        }

                        break;
                    }
                    case IPC.Payload.Inbound.Notification notification:
                        Serilog.Log.Error("Received notification '{Method}' from {Identifier} but they aren't supported from the frontend.", notification.Method, _hostWindow.Identifier);
                        break;
                }
            });
        }

        /// <summary>
        /// Returns the encoded response to post back, or null when the page should receive nothing
        /// at all.
        /// </summary>
        private async Task<string?> HandleRequest(string json)
        {
            IPC.Payload.Inbound.Request request;
            try
            {
                request = JsonSerializer.Deserialize<IPC.Payload.Inbound.Request>(json, JsonSerializerEx.DefaultOptions)!;
            }
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "Failed to deserialize inbound request for webview {Identifier}", _hostWindow.Identifier.ToString());
                // Returning null means the page's request never gets a reply.
                return null;
            }

            Response response;
            switch (request.destination)
            {
                case IPC.Payload.Inbound.Request.Destination.Host:
                    // Route to host
                    if (Registry.TryGet(request.Method, out var hostHandler))
                    {
                        try
                        {
                            // A host handler receives the method, the data as raw JSON text, and
                            // the window identifier. Whatever it returns is serialized as the
                            // response data.
                            var result = await hostHandler(request.Method, request.Data.GetRawText(),
                                _hostWindow.Identifier.ToString());
                            response = new Response.DataContent(request.Id, RawJson.FromObject(result));
                        }
                        catch (Exception ex)
                        {
                            Serilog.Log.Error(ex, "Failed to handle '{Method}' for webview {Identifier}",
                                request.Method, _hostWindow.Identifier.ToString());
                            // The exception message is returned to the page as the error text.
                            response = new Response.ErrorContent(request.Id, ex.Message);
                        }
                    }
                    else
                    {
                        Serilog.Log.Error(
                            "Request with '{Method}' for webview {Identifier}, but it's not implemented",
                            request.Method, _hostWindow.Identifier.ToString());
                        response = new Response.ErrorContent(request.Id,
                            $"Method {request.Method} not implemented");
                    }

                    break;
                
                case IPC.Payload.Inbound.Request.Destination.Backend:
                    // Route to backend
                    if (App.Current.Backend is Backend backend)
                    {
                        try
                        {
                            // The timeout arrives in seconds. For example, 30 becomes a 30-second
                            // TimeSpan, and an absent value becomes null.
                            var timeout = request.Timeout.HasValue
                                ? TimeSpan.FromSeconds(request.Timeout.Value)
                                : (TimeSpan?)null;

                            // The page's request id is passed through to the backend alongside the
                            // method and payload bytes.
                            var composedRequestResult = await backend.Instance.Send(
                                request.Id,
                                request.Method,
                                request.Data.ToBytes(),
                                timeout
                            );

                            // The backend's reply bytes are wrapped as raw JSON without conversion
                            // into a .NET object.
                            response = new Response.DataContent(request.Id, RawJson.FromBytes(composedRequestResult));
                        }
                        catch (Exception ex)
                        {
                            // Backend send failures are serialized to the same format as host failures,
                            // so the frontend can display the error without special handling.
                            response = new Response.ErrorContent(request.Id, ex is SendException managedBackendEx
                                ? managedBackendEx.SerializableMessage()
                                : ex.Message
                            );
                        }
                    }
                    else
                    {
                        // Reached when App.Current.Backend is not a Backend instance.
                        Serilog.Log.Error(
                            "Received backend destined request on the host ({Method}) but we're using the legacy backend integration",
                            request.Method);

                        response = new Response.ErrorContent(request.Id,
                            "Attempting to reach backend from host but we're using the legacy backend integration");
                    }

                    break;

                default:
                    // An unrecognized destination gets no reply.
                    return null;
            }

            return response.SerializedOrErrorContent(request.Method, _hostWindow.Identifier);
        }
    }
}
