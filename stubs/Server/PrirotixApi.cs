// Stand-in for the Prirotix incident service (/api/v2/{login,logout,user,incident,heartbeat}):
// form-encoded posts; login takes the app token, every other call must carry the signed headers
// 014's DataClient makes (HMAC-SHA256 of verb, path, body, timestamp and credential with the
// secret handed out at login). Replies use 014's Response<T> and snake_case DTOs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json.Linq;
using Prirotix.Mobile.Core.Dto;

namespace Stubs.Server
{
    public static class PrirotixApi
    {
        // The app token 014's DataClient sends with a login.
        private const string AppToken = "YOUR_APP_TOKEN";
        private const string P = "Prirotix/";

        private class Credentials
        {
            public string Secret;
            public string SecurityToken;
            public JObject User;
        }

        public static void Map(WebApplication app, Store store)
        {
            var credentials = new Dictionary<string, Credentials>();

            app.MapPost("/api/v2/login", async Task<IResult> (HttpContext context) =>
            {
                if (context.Request.Headers["x-rhod-app-token"] != AppToken)
                    return Http.Json(new Response { Success = false, Message = "Unknown application." }, 401);
                var form = QueryHelpers.ParseQuery(await SyncStore.ReadTextAsync(context));
                var user = store.FindUser("Prirotix", form.GetValueOrDefault("username"), form.GetValueOrDefault("password").ToString());
                if (user == null)
                    return Http.Json(new Response<AuthenticateResponse> { Success = false, Message = "Invalid username or password." });

                var keyId = "AK" + Store.NewToken().Substring(0, 18).ToUpperInvariant();
                var granted = new Credentials { Secret = Store.NewToken(), SecurityToken = Store.NewToken(), User = user };
                lock (credentials)
                    credentials[keyId] = granted;
                return Http.Json(new Response<AuthenticateResponse>
                {
                    Success = true,
                    Message = "Logged in.",
                    Data = new AuthenticateResponse
                    {
                        Id = (string)user["id"], Name = (string)user["name"], IncidentId = (int?)user["incident_id"], TaskId = (int?)user["task_id"],
                        Status = (string)user["status"], CallSign = (string)user["callsign"], Sid = Store.NewToken(),
                        AccessKeyId = keyId, Secret = granted.Secret, SecurityToken = granted.SecurityToken,
                    },
                });
            });

            foreach (var endpoint in new[] { "logout", "user", "incident", "heartbeat" })
            {
                app.MapPost("/api/v2/" + endpoint, async Task<IResult> (HttpContext context) =>
                {
                    var body = await SyncStore.ReadTextAsync(context);
                    var keyId = context.Request.Headers["x-rhod-credential"].ToString();
                    Credentials caller;
                    lock (credentials)
                        caller = credentials.GetValueOrDefault(keyId);
                    if (caller == null || !SignatureIsValid(context.Request, body, keyId, caller))
                        return Http.Json(new Response { Success = false, Message = "Invalid signature." }, 401);

                    var form = QueryHelpers.ParseQuery(body);
                    var user = caller.User;
                    lock (store.Sync)
                    {
                        switch (endpoint, (string)form.GetValueOrDefault("action"))
                        {
                            case ("logout", "logout"):
                                lock (credentials)
                                    credentials.Remove(keyId);
                                return Http.Json(new Response<string> { Success = true, Message = "Logged out.", Data = "logged out" });
                            case ("user", "updateCallsign"):
                                user["callsign"] = (string)form["callsign"];
                                break;
                            case ("user", "updateStatus"):
                                user["status"] = (string)form["status"];
                                break;
                            case ("user", "updateCurrentIncident"):
                                user["incident_id"] = int.TryParse(form["incident_id"], out var incident) ? incident : null;
                                break;
                            case ("user", "updateUserLocation"):
                                user["latitude"] = (string)form["latitude"];
                                user["longitude"] = (string)form["longitude"];
                                user["coordinate_timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case ("incident", "getAll"):
                                return Http.Json(new Response<IncidentList> { Success = true, Data = new IncidentList { Incidents = store.All<Incident>(P + "Incidents").ToArray() } });
                            case ("incident", "getOtherResponders"):
                                return Http.Json(new Response<RespondersList> { Success = true, Data = new RespondersList { Responders = Responders(store, form["incident_id"], user) } });
                            case ("heartbeat", "check"):
                                store.Add(P + "Heartbeats", new
                                {
                                    id = (string)user["id"], network_connection = (string)form["network_connection"], incident_id = (string)form["incident_id"],
                                    tracking_status = (string)form["tracking_status"], battery_level = (string)form["battery_level"],
                                    application_state = (string)form["application_state"], time = DateTime.UtcNow,
                                });
                                return Http.Json(new Response<Heartbeat>
                                {
                                    Success = true,
                                    Data = new Heartbeat
                                    {
                                        Incidents = store.All<Incident>(P + "Incidents").ToArray(),
                                        Responders = Responders(store, (string)user["incident_id"], user),
                                        Users = new[] { user.ToObject<User>() },
                                    },
                                });
                            default:
                                return Http.Json(new Response { Success = false, Message = $"Unknown action '{form.GetValueOrDefault("action")}'." }, 400);
                        }
                    }
                    return Http.Json(new Response<object> { Success = true, Message = "Updated." });
                });
            }
        }

        private static Responder[] Responders(Store store, string incidentId, JObject caller) => store.Collection(P + "Users")
            .Where(u => u != caller && !string.IsNullOrEmpty(incidentId) && (string)u["incident_id"] == incidentId)
            .Select(u => u.ToObject<Responder>()).ToArray();

        private static bool SignatureIsValid(HttpRequest request, string body, string keyId, Credentials caller)
        {
            var timestamp = request.Headers["x-rhod-timestamp"].ToString();
            if (request.Headers["x-rhod-security-token"] != caller.SecurityToken || !long.TryParse(timestamp, out var milliseconds)
                || Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - milliseconds) > TimeSpan.FromMinutes(5).TotalMilliseconds)
                return false;
            var text = $"{request.Method.ToUpperInvariant()}\n{request.PathBase}{request.Path}\n{body}\nx-rhod-timestamp: {timestamp}\nx-rhod-credential: {keyId}";
            using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(caller.Secret));
            var expected = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
            return CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(expected), Encoding.ASCII.GetBytes(request.Headers["x-auth-signature"].ToString()));
        }
    }
}
