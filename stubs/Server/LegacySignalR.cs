// Stand-in for the TalroNor legacy ASP.NET SignalR 2.x endpoint (/signalr, hub
// "dispatchedOfficerHub"), which ASP.NET Core SignalR cannot serve: a plain implementation of
// the 2.x wire protocol's negotiate, server-sent-events connect/reconnect, start, send, ping and
// abort, enough for the 2.4.2 client to connect and receive hub calls such as Refresh(int).
// The connection's query "p" carries the app's whole Authorization header.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    public class LegacySignalR
    {
        private class Connection
        {
            public string Id;
            public HashSet<string> Hubs;
            public Channel<string> Outgoing = Channel.CreateUnbounded<string>();
        }

        private readonly Store _store;
        private readonly Dictionary<string, Connection> _connections = new();
        private long _messageId;

        public LegacySignalR(Store store) => _store = store;

        /// <summary>Calls a client method of a hub on every connection that joined it.</summary>
        public void Send(string hub, string method, params object[] arguments)
        {
            var message = JsonConvert.SerializeObject(new
            {
                C = "d-" + Interlocked.Increment(ref _messageId),
                M = new[] { new { H = hub, M = method, A = arguments } },
            });
            lock (_connections)
                foreach (var connection in _connections.Values.Where(c => c.Hubs.Contains(hub)))
                    connection.Outgoing.Writer.TryWrite(message);
        }

        public void Map(WebApplication app)
        {
            app.MapGet("/signalr/negotiate", (HttpContext context) =>
            {
                if (_store.SessionFromHeader(context.Request.Query["p"]) == null)
                    return Results.Unauthorized();
                var hubs = JArray.Parse(context.Request.Query["connectionData"].FirstOrDefault() ?? "[]").Select(h => (string)(h["Name"] ?? h["name"]));
                var connection = new Connection { Id = Guid.NewGuid().ToString(), Hubs = new HashSet<string>(hubs, StringComparer.OrdinalIgnoreCase) };
                lock (_connections)
                    _connections[connection.Id] = connection;
                return Http.Json(new
                {
                    Url = "/signalr", ConnectionToken = connection.Id, ConnectionId = connection.Id, KeepAliveTimeout = 20.0, DisconnectTimeout = 30.0,
                    ConnectionTimeout = 110.0, TryWebSockets = false, ProtocolVersion = "2.1", TransportConnectTimeout = 5.0, LongPollDelay = 0.0,
                });
            });
            app.MapGet("/signalr/connect", Stream);
            app.MapGet("/signalr/reconnect", Stream);
            app.MapGet("/signalr/start", (HttpContext context) => Find(context) == null ? Results.NotFound() : Http.Json(new { Response = "started" }));
            app.MapGet("/signalr/ping", () => Http.Json(new { Response = "pong" }));
            app.MapPost("/signalr/send", async Task<IResult> (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                var invocation = JObject.Parse(form["data"].FirstOrDefault() ?? "{}");
                return Find(context) == null ? Results.NotFound() : Http.Json(new { I = (string)invocation["I"] });
            });
            app.MapPost("/signalr/abort", (HttpContext context) =>
            {
                lock (_connections)
                    if (_connections.Remove(context.Request.Query["connectionToken"].ToString(), out var connection))
                        connection.Outgoing.Writer.TryComplete();
                return Results.Ok();
            });
        }

        private Connection Find(HttpContext context)
        {
            lock (_connections)
                return _connections.GetValueOrDefault(context.Request.Query["connectionToken"].ToString());
        }

        /// <summary>The server-sent-events transport: "initialized", the init message, then messages and keep-alives.</summary>
        private async Task Stream(HttpContext context)
        {
            var connection = Find(context);
            if (connection == null || context.Request.Query["transport"] != "serverSentEvents")
            {
                context.Response.StatusCode = connection == null ? 404 : 400;
                return;
            }
            context.Response.ContentType = "text/event-stream";
            context.Response.Headers.CacheControl = "no-cache";
            await context.Response.WriteAsync("data: initialized\n\n");
            await context.Response.WriteAsync($"data: {{\"C\":\"d-{Interlocked.Read(ref _messageId)}\",\"S\":1,\"M\":[]}}\n\n");
            await context.Response.Body.FlushAsync();
            // The stream ends when the client goes or aborts, or the server stops.
            var stopping = context.RequestServices.GetRequiredService<Microsoft.Extensions.Hosting.IHostApplicationLifetime>().ApplicationStopping;
            using var ended = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, stopping);
            try
            {
                while (!ended.IsCancellationRequested)
                {
                    using var keepAlive = CancellationTokenSource.CreateLinkedTokenSource(ended.Token);
                    keepAlive.CancelAfter(TimeSpan.FromSeconds(10));
                    string message;
                    try
                    {
                        message = await connection.Outgoing.Reader.ReadAsync(keepAlive.Token);
                    }
                    catch (OperationCanceledException) when (!ended.IsCancellationRequested)
                    {
                        message = "{}";
                    }
                    await context.Response.WriteAsync($"data: {message}\n\n");
                    await context.Response.Body.FlushAsync();
                }
            }
            catch (Exception e) when (e is OperationCanceledException or ChannelClosedException)
            {
            }
        }
    }
}
