// Stand-in for the servers the app talks to, in one ASP.NET Core app on 127.0.0.1: the TalroNor
// web API (/api/...), the iTrak web API (/api/v1/...), their DataSync routes, the Prirotix API
// (/api/v2/...), the iTrak SignalR hub, the TalroNor legacy SignalR endpoint (/signalr) and a
// plain sign-in (OIDC) server. Started by Program (command line) or in-process by tests.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Stubs.Server
{
    public sealed class ServerStandIn : IDisposable
    {
        private readonly WebApplication _app;

        public string BaseUrl { get; }
        public Store Store { get; }
        public SyncStore Sync { get; }
        public System.Threading.CancellationToken Stopping => _app.Lifetime.ApplicationStopping;

        private ServerStandIn(WebApplication app, Store store, SyncStore sync)
        {
            _app = app;
            Store = store;
            Sync = sync;
            BaseUrl = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First().TrimEnd('/');
        }

        /// <summary>
        /// Starts on 127.0.0.1 (port 0 takes a free one). authenticationMode overrides the seed's
        /// TalroNor and iTrak sign-in mode ("DB"/"ITRAK" or "MELBEREL" for single sign-on).
        /// </summary>
        public static ServerStandIn Start(int port, string authenticationMode = null)
        {
            var store = new Store();
            if (authenticationMode != null)
            {
                store.Seed["TalroNor"]["Settings"]["AuthenticationMode"] = authenticationMode;
                store.Seed["iTrak"]["Settings"]["AuthenticationMode"] = authenticationMode == "DB" ? "ITRAK" : authenticationMode;
                foreach (var datum in store.Collection("TalroNor/Datum").Where(d => (string)d["DataType"] == "AuthenticationMode"))
                    datum["Data"] = authenticationMode;
            }
            var sync = new SyncStore();

            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.WebHost.UseKestrel(options => options.Listen(IPAddress.Loopback, port));
            builder.Logging.ClearProviders();
            builder.Services.AddSignalR();
            builder.Services.AddSingleton(store);
            var app = builder.Build();

            // Paths as built by the app may hold "//" (e.g. "/api/Property//Get"); a web server reads them as one.
            app.Use((context, next) =>
            {
                if (context.Request.Path.Value?.Contains("//") == true)
                    context.Request.Path = new PathString(Regex.Replace(context.Request.Path.Value, "/{2,}", "/"));
                return next(context);
            });
            app.Use(async (context, next) =>
            {
                if (NeedsSession(context.Request))
                {
                    var session = store.SessionFromHeader(context.Request.Headers.Authorization);
                    if (session == null)
                    {
                        context.Response.StatusCode = 401;
                        return;
                    }
                    context.Items["session"] = session;
                }
                await next(context);
            });
            app.UseWebSockets();
            app.UseRouting();

            var legacyHub = new LegacySignalR(store);
            sync.RowWritten += row =>
            {
                if (row is TELRETIA.Portable.DTO.Dispatch.DispatchedOfficer officer)
                    legacyHub.Send("dispatchedOfficerHub", "Refresh", officer.DispatchedOfficerId);
            };

            sync.Map(app);
            TalroNorApi.Map(app, store, sync);
            ITrakApi.Map(app, store, sync);
            PrirotixApi.Map(app, store);
            legacyHub.Map(app);
            OidcStandIn.Map(app, store);

            app.StartAsync().GetAwaiter().GetResult();
            return new ServerStandIn(app, store, sync);
        }

        private static readonly string[] AnonymousPaths =
        {
            "/api/mobilelogin", "/api/htmlemail", "/api/systemsetting/authentication",
            "/api/v1/auth", "/api/v1/auth/settings", "/api/v1/auth/logout", "/api/v1/validation", "/api/v1/settings/activedirectory",
        };

        private static bool NeedsSession(HttpRequest request)
        {
            var path = request.Path.Value?.TrimEnd('/').ToLowerInvariant() ?? string.Empty;
            return path.StartsWith("/api/") && !path.StartsWith("/api/v2/") && !AnonymousPaths.Contains(path)
                && !Regex.IsMatch(path, @"sync/[^/]+sync/library/(version|features)$");
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }

    /// <summary>Replies written with the app's own JSON settings (Newtonsoft, PascalCase).</summary>
    public static class Http
    {
        public static IResult Json(object value, int status = 200) =>
            Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, status);

        public static Session Session(this HttpContext context) => context.Items["session"] as Session;
    }
}
