// Stand-in for the iTrak web API (/api/v1/...) and its SignalR hub /hubs/connectivity: sign-in
// (bearer tokens), settings, dropdowns, searches over the synchronized daily logs and incident
// files, people and the watched list. Replies are Response<T> from 005. The licence it reports is
// absent: CheckMobileAccessLicense true with HasMobileAccessLicense false, and no watched-list
// licence; the sign-in still hands out a working token, as a real server does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using iTrak.Mobile.DTO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DailyLog = iTrak.Mobile.DTO.DailyLog.DailyLog;
using DailyLogInfoFrom = iTrak.Mobile.DTO.DailyLog.DailyLogInfoFrom;
using DailyLogInfoFromSelectionHistory = iTrak.Mobile.DTO.DailyLog.DailyLogInfoFromSelectionHistory;
using IncidentFile = iTrak.Mobile.DTO.IncidentFile.IncidentFile;

namespace Stubs.Server
{
    public static class ITrakApi
    {
        private const string I = "iTrak/";

        public static void Map(WebApplication app, Store store, SyncStore sync)
        {
            app.MapPost("/api/v1/auth", async Task<IResult> (HttpContext context) =>
            {
                var request = JsonConvert.DeserializeObject<AuthenticateRequest>(await SyncStore.ReadTextAsync(context));
                var user = request == null ? null : store.FindUser("iTrak", request.Username, request.Password ?? string.Empty);
                return Http.Json(Reply(Authenticate(store, context, user, user == null ? null : store.OpenSession("iTrak", user).Key)));
            });
            app.MapGet("/api/v1/User/StartSession", (HttpContext context) =>
            {
                var user = UserOf(store, context);
                var reply = Reply(Authenticate(store, context, user, context.Session().Key));
                if (user == null)
                    reply.Results[0].ErrorMessage = $"{context.Session().UserName} has no iTrak account.";
                return Http.Json(reply);
            });
            app.MapGet("/api/v1/auth/logout", (HttpContext context) =>
            {
                var session = store.SessionFromHeader(context.Request.Headers.Authorization);
                if (session == null)
                    return Results.Unauthorized();
                store.CloseSession(session.Key);
                return Results.Ok();
            });
            app.MapGet("/api/v1/auth/keepalive", () => Results.Ok());
            app.MapGet("/api/v1/validation", () => Results.Ok());
            app.MapGet("/api/v1/Auth/Settings", (HttpContext context) =>
            {
                var mode = store.Setting("iTrak", "AuthenticationMode");
                return Http.Json(Reply(mode != "MELBEREL" ? new AuthenticationSettings { AuthenticationMode = mode } : new AuthenticationSettings
                {
                    AuthenticationMode = mode,
                    Authority = OidcStandIn.Issuer(context.Request),
                    ClientId = store.Setting("Oidc", "ClientId"),
                    RedirectUri = store.Setting("Oidc", "RedirectUri"),
                    PostLogoutRedirectUri = store.Setting("Oidc", "PostLogoutRedirectUri"),
                }));
            });
            app.MapGet("/api/v1/Settings/Global", () => Http.Json(Reply(store.Seed["iTrak"]["GlobalSettings"].ToObject<GlobalSettings>())));
            app.MapGet("/api/v1/Settings/ActiveDirectory", () => Http.Json(Reply(store.Seed["iTrak"]["ActiveDirectory"].ToObject<ActiveDirectoryResponse>())));
            app.MapGet("/api/v1/User/Settings", () => Http.Json(Reply(store.Seed["iTrak"]["UserSettings"].ToObject<UserSettings>())));
            app.MapPost("/api/v1/MobileDeviceInfo", async Task<IResult> (HttpContext context) =>
            {
                store.Add(I + "MobileDeviceInfo", Store.Parse(await SyncStore.ReadTextAsync(context)));
                return Results.Ok();
            });
            app.MapGet("/api/v1/Dropdown", (HttpContext context) =>
                Http.Json(Reply(store.All<Dropdown>(I + "Dropdown", d => context.Request.Query["types"].Contains((string)d["Type"])).ToArray())));
            app.MapGet("/api/v1/DesignField/GetDesignFieldInfo", (HttpContext context) =>
                Http.Json(Reply(store.All<DesignFieldInfo>(I + "DesignFieldInfo").Where(d => d.DesignRecordType.ToString() == context.Request.Query["designRecordType"]).ToList())));

            app.MapGet("/api/v1/DailyLog", (HttpContext context) =>
            {
                var (start, end) = Range(context);
                var property = Guid.TryParse(context.Request.Query["PropertyGUID"], out var p) ? p : Guid.Empty;
                return Http.Json(Reply(sync.Rows<DailyLog>().Where(d => !d.IsInactive && d.OccurredDate >= start && d.OccurredDate <= end
                    && (property == Guid.Empty || d.PropertyGUID == property)).OrderByDescending(d => d.OccurredDate).ToArray()));
            });
            // The app leaves an info-from row's recorder to the server: the user of the session that sends it.
            sync.Receiving += (row, session) =>
            {
                if (row is DailyLogInfoFrom infoFrom && string.IsNullOrEmpty(infoFrom.Recorder))
                    infoFrom.Recorder = (string)UserOf(store, session)?["UserName"];
            };
            app.MapGet("/api/v1/DailyLog/InfoFromSelectionHistory", (HttpContext context) =>
            {
                var query = context.Request.Query;
                bool Include(string key) => query[key] != "False" && query[key] != "false";
                var types = new[] { ("IncludeContact", PersonType.Contact), ("IncludePersonnel", PersonType.Personnel), ("IncludeSubject", PersonType.Subject) }
                    .Where(t => Include(t.Item1)).Select(t => t.Item2).ToList();
                var max = int.TryParse(query["MaxResults"], out var m) && m > 0 ? m : int.MaxValue;
                var userName = UserOf(store, context)?["UserName"]?.ToString();
                return Http.Json(Reply(sync.Rows<DailyLogInfoFrom>().Where(i => !i.IsInactive && types.Contains(i.PersonType) && (userName == null || i.Recorder == userName))
                    .GroupBy(i => i.PersonGuid).Select(g => g.OrderByDescending(i => i.RecordDate).First())
                    .OrderByDescending(i => i.RecordDate).Take(max)
                    .Select(i => new DailyLogInfoFromSelectionHistory
                    {
                        PersonGuid = i.PersonGuid, PersonType = i.PersonType, PersonId = i.PersonId, FirstName = i.FirstName, MiddleName = i.MiddleName,
                        LastName = i.LastName, FullName = i.FullName, PropertyGUID = i.PropertyGUID, LastSelectedDate = i.RecordDate,
                    }).ToArray()));
            });
            app.MapGet("/api/v1/IncidentFile", (HttpContext context) =>
            {
                var (start, end) = Range(context);
                var max = int.TryParse(context.Request.Query["RecordMax"], out var m) && m > 0 ? m : int.MaxValue;
                return Http.Json(Reply(sync.Rows<IncidentFile>().Where(f => !f.IsInactive && f.OccurredDate >= start && f.OccurredDate <= end)
                    .OrderByDescending(f => f.OccurredDate).Take(max).ToArray()));
            });
            app.MapGet("/api/v1/Person/FindByName", (HttpContext context) =>
            {
                var term = (string)context.Request.Query["nameLookFor"] ?? string.Empty;
                PersonType? type = Enum.TryParse<PersonType>(context.Request.Query["personType"], out var t) ? t : null;
                var people = store.All<Person>(I + "Person")
                    .Concat(sync.Rows<Personnel>().Select(p => ToPerson(p, PersonType.Personnel)))
                    .Concat(sync.Rows<Contact>().Select(p => ToPerson(p, PersonType.Contact)))
                    .Concat(sync.Rows<Subject>().Select(p => ToPerson(p, PersonType.Subject)))
                    .GroupBy(p => p.PersonGuid).Select(g => g.First())
                    .Where(p => (type == null || p.PersonType == type)
                        && new[] { p.FullName, p.FirstName, p.LastName, $"{p.FirstName} {p.LastName}" }.Any(n => n?.Contains(term, StringComparison.OrdinalIgnoreCase) == true));
                return Http.Json(Reply(people.ToArray()));
            });
            app.MapGet("/api/v1/WatchedList", () => Http.Json(Reply(store.All<WatchedPerson>(I + "WatchedPerson").ToArray())));
            foreach (var kind in new[] { "Person", "PersonThumbnail" })
                app.MapGet("/api/v1/Media/" + kind, (HttpContext context) =>
                {
                    var media = store.Collection(I + "Media").FirstOrDefault(m => (string)m["Id"] == context.Request.Query["imageGuid"]);
                    return media == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String((string)media["Content"]), (string)media["ContentType"]);
                });

            // The hub takes the bearer token as its access token.
            app.Use(async (context, next) =>
            {
                if (context.Request.Path.StartsWithSegments("/hubs/connectivity"))
                {
                    var token = context.Request.Query["access_token"].ToString();
                    var session = token.Length > 0 ? store.FindSession(token) : store.SessionFromHeader(context.Request.Headers.Authorization);
                    if (session == null)
                    {
                        context.Response.StatusCode = 401;
                        return;
                    }
                    context.Items["session"] = session;
                }
                await next(context);
            });
            app.MapHub<ConnectivityHub>("/hubs/connectivity");
        }

        private static Person ToPerson(object row, PersonType type)
        {
            var person = JObject.FromObject(row).ToObject<Person>();
            person.PersonType = type;
            return person;
        }

        private static (DateTime start, DateTime end) Range(HttpContext context) => (
            DateTime.TryParse(context.Request.Query["Start"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var s) ? s : DateTime.MinValue,
            DateTime.TryParse(context.Request.Query["End"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var e) ? e : DateTime.MaxValue);

        public static JObject UserOf(Store store, HttpContext context) => UserOf(store, context.Session());

        private static JObject UserOf(Store store, Session session) =>
            session == null ? null : session.Product == "iTrak" ? session.User : store.FindUser("iTrak", session.UserName);

        private static AuthenticateResponse Authenticate(Store store, HttpContext context, JObject user, string token)
        {
            var response = new AuthenticateResponse
            {
                CheckMobileAccessLicense = true,
                HasMobileAccessLicense = false,
                WatchedListSettings = new WatchedListSettings { HasWatchedListLicense = false, HasWatchedListNotifications = false },
            };
            if (user == null)
                return response;

            response.IsAuthenticated = true;
            response.Token = token;
            response.User = user.ToObject<ITrakUser>();
            response.RoleAssignments = user["RoleAssignments"]?.ToObject<List<RoleAssignment>>() ?? new List<RoleAssignment>();
            response.Properties = store.All<Property>(I + "Property");
            response.PropertyGroups = store.All<PropertyGroup>(I + "PropertyGroup");
            response.GuardTourSettings = new GuardTourSettings
            {
                HasGuardTour = (bool?)store.Seed["iTrak"]["Settings"]["HasGuardTour"] ?? false,
                GuardTourWebApiUrl = $"{context.Request.Scheme}://{context.Request.Host}",
            };
            return response;
        }

        private static Response<TItem> Reply<TItem>(params TItem[] items) =>
            new Response<TItem> { Results = items.ToList(), ResponseStatus = new ResponseStatus() };
    }

    /// <summary>The iTrak connectivity hub: a device reports whether it works offline.</summary>
    public class ConnectivityHub : Hub
    {
        private readonly Store _store;
        public ConnectivityHub(Store store) => _store = store;

        public void UpdateOfflineMode(MobileDeviceInfoRequest request) =>
            _store.Add("iTrak/MobileDeviceInfo", JObject.FromObject(request), null);
    }
}
