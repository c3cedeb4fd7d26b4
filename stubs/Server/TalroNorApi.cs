// Stand-in for the TalroNor web API (/api/...): sign-in (MobileLogin, session header, logout,
// ping), the reference data the cache loads, the searches over what the app synchronized, and
// the small posts (devices, positions, safety timer, alert button, printer settings, media).
// Replies are ResponseDTO<T> from 013 unless the app reads them bare. No premium licence is
// reported (NumPremiumLicenses 0) and the alert-button licence is off.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.GuardTour;
using TELRETIA.Portable.DTO.Notification;
using TELRETIA.Portable.DTO.Report;
using SyncCaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using CaseReportSearchModel = TELRETIA.Portable.DTO.CaseReport.CaseReportSearchModel;
using SyncReport = TELRETIA.Portable.DTO.Report.Report;
using SyncProperty = TELRETIA.Portable.DTO.Property.Property;
using SyncVehicle = TELRETIA.Portable.DTO.Vehicle.Vehicle;

namespace Stubs.Server
{
    public static class TalroNorApi
    {
        // The key strings the app encrypts its credentials with (login page; DataClient's re-login).
        private static readonly string[] CredentialKeys = { "YOUR_16_CHAR_KEY", "YOUR-16-CHAR-KEY" };
        // The key the app decrypts the single-sign-on settings with.
        private const string CommonSecretKey = "YOUR_SECRET_KEY";
        private const string T = "TalroNor/";

        public static void Map(WebApplication app, Store store, SyncStore sync)
        {
            IResult List<TItem>(string collection, HttpContext context, Func<JObject, bool> where = null) =>
                Http.Json(Reply(Search(store, T + collection, context.Request.Query, where).Select(o => o.ToObject<TItem>())));

            // Sign-in.
            app.MapGet("/api/MobileLogin", (HttpContext context) =>
            {
                var query = context.Request.Query;
                var user = query["isEncrypted"] == "1"
                    ? CredentialKeys.Select(key => FindUser(store, Decrypt(query["username"], key), Decrypt(query["password"], key))).FirstOrDefault(u => u != null)
                    : FindUser(store, query["username"], query["password"]);
                var reply = Reply(new[] { MobileLogin(store, user, user == null ? null : store.OpenSession("TalroNor", user)) });
                if (user == null)
                    reply.ResponseStatus.ErrorCode = "Unauthorized";
                return Http.Json(reply);
            });
            app.MapPost("/api/MobileLogin/StartSession", (HttpContext context) =>
            {
                var user = UserOf(store, context);
                var reply = Reply(new[] { MobileLogin(store, user, user == null ? null : store.OpenSession("TalroNor", user)) });
                if (user == null)
                    reply.ResponseStatus.Message = $"{context.Session().UserName} has no TalroNor account.";
                return Http.Json(reply);
            });
            app.MapGet("/api/logout", (HttpContext context) =>
            {
                var sessionId = (string)context.Request.Query["SessionId"];
                var known = store.FindSession(sessionId) != null;
                store.CloseSession(sessionId);
                return Http.Json(Reply(new[] { new MobileLogout { LogoutSuccessful = known } }));
            });
            app.MapGet("/api/ping", () => Results.Ok());
            app.MapPost("/api/MobileDevice/SendDiagnosticData", async Task<IResult> (HttpContext context) =>
            {
                var form = await context.Request.ReadFormAsync();
                using var data = new MemoryStream();
                await form.Files["binary"].CopyToAsync(data);
                store.Add(T + "DiagnosticData", new { UserId = (int?)UserOf(store, context)?["Id"], Size = data.Length, Data = data.ToArray(), RecordDate = DateTime.UtcNow });
                return Results.Ok();
            });

            // Settings and reference data (the cache load).
            app.MapGet("/api/systemsetting", (HttpContext context) => List<Datum>("Datum", context));
            app.MapGet("/api/systemsetting/authentication", (HttpContext context) =>
            {
                // Single sign-on settings go out encrypted with the key the app decrypts them with.
                var mode = store.Setting("TalroNor", "AuthenticationMode");
                return Http.Json(mode != AuthenticationSettingsModel.MELBEREL ? new AuthenticationSettingsModel { AuthenticationMode = mode } : new AuthenticationSettingsModel
                {
                    AuthenticationMode = mode,
                    Authority = OidcStandIn.Issuer(context.Request),
                    ClientId = StringHelper.EncryptString(store.Setting("Oidc", "ClientId"), CommonSecretKey),
                    RedirectUri = StringHelper.EncryptString(store.Setting("Oidc", "RedirectUri"), CommonSecretKey),
                    PostLogoutRedirectUri = StringHelper.EncryptString(store.Setting("Oidc", "PostLogoutRedirectUri"), CommonSecretKey),
                });
            });
            app.MapGet("/api/MobileDictionary", () => Http.Json(store.All<Dictionary>(T + "Dictionary")));
            app.MapGet("/api/Dictionary", () => Http.Json(store.All<Dictionary>(T + "Dictionary")));
            app.MapGet("/api/GroupDictionaryMapping", (HttpContext context) => List<GroupDictionaryMapping>("GroupDictionaryMapping", context));
            app.MapGet("/api/Disposition", (HttpContext context) => List<Disposition>("Disposition", context));
            app.MapGet("/api/Locations/Beacons", (HttpContext context) => List<LocationBeacon>("LocationBeacon", context));
            app.MapGet("/api/AreaBeatSector", (HttpContext context) => List<AreaBeatSector>("AreaBeatSector", context));
            app.MapGet("/api/CitationPaymentFormula/GetAll", (HttpContext context) => List<CitationPaymentFormula>("CitationPaymentFormula", context));
            app.MapGet("/api/GroupModuleReportType/GetAllByReportTypeIds", (HttpContext context) =>
                List<GroupModuleReportType>("GroupModuleReportType", context, o => InList(context, "reportTypeIds", o["ReportTypeId"])));
            app.MapGet("/api/SubReportType/GetAll", (HttpContext context) => List<GroupReportSubReportType>("GroupReportSubReportType", context));
            app.MapGet("/api/SubReportType", (HttpContext context) => List<GroupReportSubReportType>("GroupReportSubReportType", context, o =>
                InList(context, "subReportTypeIds", o["SubReportTypeId"]) && InList(context, "reportType", o["ReportTypeId"])));
            app.MapGet("/api/officers", (HttpContext context) => List<DailyEventBackupOfficer>("DailyEventBackupOfficer", context));
            app.MapGet("/api/Officers/GuardTour/AllGuardTourMobileOfficersByGroups", (HttpContext context) =>
            {
                var groups = ((string)context.Request.Query["groupIds"] ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
                return Http.Json(Reply(store.All<Officer>(T + "Officer", o => groups.Contains("-1") || o["GroupIds"].Any(g => groups.Contains((string)g)))));
            });
            foreach (var (route, collection) in new[] { ("locations", "HLocation"), ("violations", "HViolation"), ("incidenttypes", "HIncidentType") })
            {
                app.MapGet("/api/" + route, (HttpContext context) =>
                {
                    var since = DateTime.TryParse(context.Request.Query["lastSynced"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var d) ? d : DateTime.MinValue;
                    var rows = store.Collection(T + collection).Where(o => !DateTime.TryParse((string)o["RecordDate"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var r) || r >= since);
                    return collection switch
                    {
                        "HLocation" => Http.Json(Reply(rows.Select(o => o.ToObject<HLocation>()))),
                        "HViolation" => Http.Json(Reply(rows.Select(o => o.ToObject<HViolation>()))),
                        _ => Http.Json(Reply(rows.Select(o => o.ToObject<HIncidentType>()))),
                    };
                });
            }
            app.MapGet("/api/FieldDefField", (HttpContext context) => List<FieldDefField>("FieldDefField", context, o =>
                (string)o["FieldDefPageId"] == context.Request.Query["pageId"]));
            app.MapPost("/api/FieldDefField/GetBatch", async Task<IResult> (HttpContext context) =>
            {
                var requests = JsonConvert.DeserializeObject<List<FieldDefFieldRequest>>(await SyncStore.ReadTextAsync(context));
                if (requests == null)
                    return Http.Json(new ResponseDTO<object>());
                var fields = requests.Select(r => store.All<FieldDefField>(T + "FieldDefField", o => (int)o["FieldDefPageId"] == r.PageId
                    && (!r.IsForMobile || (bool?)o["IsMobile"] != false))).ToList();
                return Http.Json(new ResponseDTO<(List<FieldDefFieldRequest>, List<List<FieldDefField>>)> { Result = (requests, fields) });
            });
            app.MapGet("/api/printersettings", (HttpContext context) => List<PrinterSettings>("PrinterSettings", context));
            app.MapMethods("/api/printersettings", new[] { "POST", "PUT" }, async Task<IResult> (HttpContext context) =>
            {
                var request = JsonConvert.DeserializeObject<PrinterSettingsRequest>(await SyncStore.ReadTextAsync(context));
                request.PrinterSetting.GroupId ??= int.TryParse(context.Request.Query["groupid"], out var group) ? group : null;
                return Http.Json(Reply(new[] { store.Add(T + "PrinterSettings", request.PrinterSetting, "Id").ToObject<PrinterSettings>() }));
            });

            // Users.
            app.MapGet("/api/user", (HttpContext context) =>
            {
                var query = context.Request.Query;
                return Http.Json(Reply(store.All<User>(T + "Users", u =>
                    (query["groupIds"].Count == 0 || u["GroupIds"].Any(g => query["groupIds"].Contains((string)g)))
                    && (!query.ContainsKey("groupId") || query["groupId"] == "-1" || u["GroupIds"].Any(g => (string)g == query["groupId"]))
                    && (!query.ContainsKey("Id") || (string)u["Id"] == query["Id"]))));
            });
            app.MapGet("/api/person", (HttpContext context) => Http.Json(Reply(store.Collection(T + "Users")
                .Where(u => (string)u["Person"]?["Id"] == context.Request.Query["Id"]).Select(u => u["Person"].ToObject<Person>()).ToList())));
            app.MapPost("/api/MobileSafetyCheckOfficer", async Task<IResult> (HttpContext context) =>
            {
                // The app sends only the user: the check is timed as it is received.
                var check = await ReadJson(context);
                check["RecordDate"] = check["LastUpdatedTimerDateTime"] = DateTime.UtcNow;
                return Http.Json(Reply(new[] { store.Add(T + "MobileSafetyCheckOfficerTimer", check, "MobileSafetyCheckOfficerTimerId").ToObject<MobileSafetyCheckOfficerTimer>() }));
            });
            app.MapPost("/api/User/{id:int}/GeoLocation", async (HttpContext context, int id) =>
            {
                var request = (await ReadJson(context)).ToObject<GeoLocationRequest>();
                request.GeoLocation.ParentID ??= id;
                return Http.Json(Reply(new[] { store.Add(T + "GeoLocation", request.GeoLocation, "Id").ToObject<GeoLocation>() }));
            });
            app.MapPost("/api/UserMobileDevice", async Task<IResult> (HttpContext context) =>
                Http.Json(Reply(new[] { store.Add(T + "UserMobileDevice", await ReadJson(context), "Id").ToObject<UserMobileDevice>() })));
            app.MapPost("/api/AlertButtonNotification", async Task<IResult> (HttpContext context) =>
                Http.Json(Reply(new[] { store.Add(T + "AlertButtonNotification", await ReadJson(context), "AlertButtonNotificationId").ToObject<AlertButtonNotification>() })));

            // Contacts, vehicles, property and their histories.
            foreach (var (route, value, dictionary) in new[] { ("HairColor", "hairColor", "HairColor"), ("EyeColor", "eyeColor", "EyeColor"), ("Gender", "gender", "Gender"), ("Race", "race", "C_Race") })
            {
                app.MapGet($"/api/entity/Get{route}IdByValueAsync", (HttpContext context) => Http.Json(new ResponseDTO<int>
                {
                    Result = store.All<Dictionary>(T + "Dictionary").Where(d => d.Name == dictionary).SelectMany(d => d.Rows)
                        .FirstOrDefault(r => string.Equals(r.Value, context.Request.Query[value], StringComparison.OrdinalIgnoreCase))?.Id ?? -1
                }));
            }
            app.MapGet("/api/entity", (HttpContext context) => List<Entity>("Entity", context, o => (string)o["pk_Entity"] == context.Request.Query["id"]));
            app.MapPost("/api/entity/{id:int}/copytoreport/{trackingNumber}", (HttpContext context, int id, string trackingNumber) =>
            {
                if (!store.Collection(T + "Entity").Any(o => (int)o["pk_Entity"] == id))
                    return Results.NotFound();
                store.Add(T + "EntityCopy", new { EntityId = id, TrackingNumber = trackingNumber, OwnedVehicleId = (string)context.Request.Query["ownedVehicleId"] });
                return Results.Ok();
            });
            app.MapGet("/api/MasterName", (HttpContext context) => List<MasterName>("MasterName", context));
            app.MapGet("/api/ODBCConnector", (HttpContext context) => List<ODBCData>("ODBCData", context));
            app.MapGet("/api/MasterVehicle", (HttpContext context) => List<MasterVehicle>("MasterVehicle", context));
            app.MapGet("/api/Vehicle", (HttpContext context) => Http.Json(Reply(Filter(sync.Rows<SyncVehicle>().Select(v => Project(v, new { Id = v.VehicleId, ReportId = v.ReportId.ToString() })),
                context.Request.Query).Select(o => o.ToObject<TELRETIA.Dto.Vehicle>()))));
            app.MapGet("/api/Property/GenerateBarCodeForGroup", (HttpContext context) =>
            {
                var group = store.Collection(T + "Group").FirstOrDefault(g => (string)g["Id"] == context.Request.Query["groupId"]);
                if (group?["BarCodeType"] == null || group["BarCodeType"].Type == JTokenType.Null)
                    return Http.Json(new ResponseDTO<string>());
                var number = store.Add(T + "PropertyBarCode", new { GroupId = (int)group["Id"] }, "Id")["Id"];
                return Http.Json(new ResponseDTO<string> { Result = $"{group["Prefix"]}{number:D6}" });
            });
            app.MapGet("/api/Property/Get", (HttpContext context) => Http.Json(Reply(Filter(sync.Rows<SyncProperty>().Select(p => Project(p, null)),
                context.Request.Query).Select(o => o.ToObject<TELRETIA.Dto.Property>()))));
            app.MapGet("/api/ContactHistory", (HttpContext context) => List<ContactHistory>("ContactHistory", context));
            app.MapGet("/api/PropertyHistory", (HttpContext context) => List<PropertyHistory>("PropertyHistory", context));
            app.MapGet("/api/VehicleHistory", (HttpContext context) => List<VehicleHistory>("VehicleHistory", context));

            // Reports and the searches over what the app synchronized.
            SyncReport ReportOf(Guid reportId) => sync.Rows<SyncReport>().FirstOrDefault(r => r.ReportId == reportId);
            string NameOf(int userId) => store.Collection(T + "Users").Where(u => (int)u["Id"] == userId)
                .Select(u => $"{u["Person"]?["FirstName"]} {u["Person"]?["LastName"]}".Trim()).FirstOrDefault();
            app.MapGet("/api/report", (HttpContext context) => Http.Json(Reply(sync.Rows<SyncReport>()
                .Where(r => r.ReportId.ToString() == context.Request.Query["id"])
                .Select(r => Project(r, new { Id = r.ReportId.ToString(), StatusId = (int)r.Status }).ToObject<TELRETIA.Dto.Report>()))));
            app.MapPost("/api/Report/Submit", async Task<IResult> (HttpContext context) =>
            {
                var request = (await ReadJson(context)).ToObject<SubmitReportRequest>();
                var report = ReportOf(request.ReportId);
                if (report == null)
                    return Http.Json(new ResponseDTO<SubmitReportResponse> { Result = new SubmitReportResponse { ErrorMessage = "The report has not reached the server yet." } });
                report.Status = ReportStatus.ToReview;
                // A report submitted without a number gets its group's prefix and the next number.
                if (string.IsNullOrWhiteSpace(report.ReferenceNumber))
                {
                    var group = store.Collection(T + "Group").FirstOrDefault(g => (int?)g["Id"] == report.GroupId);
                    var number = store.Add(T + "ReportNumber", new { report.ReportId, report.GroupId }, "Id")["Id"];
                    report.ReferenceNumber = $"{group?["Prefix"]}{number:D6}";
                }
                sync.Push(Melberel.DataSync.Core.DataSyncOperation.Update, report, report.ReportId);
                return Http.Json(new ResponseDTO<SubmitReportResponse> { Result = new SubmitReportResponse { Success = true, ReportStatus = report.Status } });
            });
            app.MapGet("/api/casereport", (HttpContext context) => Http.Json(Reply(Searched(context, sync.Rows<SyncCaseReport>().Select(c => (c, r: ReportOf(c.ReportId))).Where(x => x.r != null)
                .Select(x => new CaseReportSearchModel
                {
                    IsSingleGroup = true, ReportNumber = x.r.ReferenceNumber, OfflineMobileNumber = x.r.OfflineMobileNumber, ReportDateTime = x.r.RecordDate,
                    OfficerName = NameOf(x.r.Recorder), GroupId = x.r.GroupId ?? 0, ReportId = x.r.ReportId.ToString(), Recorder = x.r.Recorder,
                }), x => x.ReportDateTime, x => x.Recorder, x => x.ReportNumber, x => x.GroupId, x => x.ReportId))));
            app.MapGet("/api/citation", (HttpContext context) => Http.Json(Reply(Searched(context, sync.Rows<TELRETIA.Portable.DTO.Citation.Citation>().Select(c => (c, r: ReportOf(c.ReportId))).Where(x => x.r != null)
                .Select(x => new CitationSearch
                {
                    IsSingleGroup = true, SingleGroupId = x.r.GroupId ?? 0, CitationNumber = x.r.ReferenceNumber, OfflineMobileNumber = x.r.OfflineMobileNumber,
                    CitationDateTime = x.c.RecordDate, ReportId = x.r.ReportId.ToString(), CitationId = x.c.CitationId, GroupId = x.r.GroupId ?? 0,
                    Recorder = x.c.Recorder, IssuingOfficerId = x.c.IssuingOfficerId,
                    ViolationText = string.Join(", ", sync.Rows<TELRETIA.Portable.DTO.Report.ReportViolation>().Where(v => v.ReportId == x.r.ReportId && !v.IsInactive)
                        .Select(v => store.Collection(T + "HViolation").Where(h => (int?)h["Id"] == v.StatuteId).Select(h => (string)h["Name"]).FirstOrDefault())),
                }), x => x.CitationDateTime, x => x.IssuingOfficerId, x => x.CitationNumber, x => x.GroupId, x => x.CitationId.ToString()))));
            app.MapGet("/api/DailyEvents", (HttpContext context) => Http.Json(Reply(Searched(context, sync.Rows<TELRETIA.Portable.DTO.DailyEvent.DailyEvent>()
                .Where(e => (!int.TryParse(context.Request.Query["ActivityTypeId"], out var type) || type <= 0 || e.ActivityTypeId == type)
                    && (!int.TryParse(context.Request.Query["LocationId"], out var location) || location <= 0 || e.LocationId == location))
                .Select(e => new DailyEventSearch
                {
                    Id = e.DailyEventId, StartDateTime = e.EventStart, EndDateTime = e.EventEnd ?? e.EventStart, GroupId = e.GroupId ?? 0, Recorder = e.Recorder,
                    OfficerFullname = NameOf(e.UserId), ReferenceId = e.ReferenceId,
                    Location = store.Collection(T + "HLocation").Where(l => (int?)l["Id"] == e.LocationId).Select(l => (string)l["Name"]).FirstOrDefault(),
                    DailyEventType = store.All<Dictionary>(T + "Dictionary").SelectMany(d => d.Rows).Where(r => r.Id == e.ActivityTypeId).Select(r => r.Value).FirstOrDefault(),
                }), x => x.StartDateTime, x => x.Recorder, x => null, x => x.GroupId, x => x.Id.ToString()))));

            // Digital media outside DataSync.
            app.MapGet("/api/digitalmediamanager", (HttpContext context) =>
            {
                var query = context.Request.Query;
                var found = store.All<DigitalMediaManager>(T + "DigitalMediaManager", o => (string)o["ParentId"] == query["parentid"]
                    && (!query.ContainsKey("itemType") || (string)o["itemTypeId"] == query["itemType"])
                    && (query["isInactive"] != "0" || (bool?)o["IsInactive"] != true));
                var max = int.TryParse(query["MaxRecordsReturned"], out var m) && m > 0 ? m : int.MaxValue;
                return Http.Json(Reply(found.Take(max)));
            });
            foreach (var master in new[] { "mastervehicle", "masterentity" })
                app.MapGet($"/api/digitalmediamanager/{master}/{{id:int}}", (int id) =>
                    Http.Json(Reply(store.All<DigitalMediaManager>(T + "DigitalMediaManager", o => (string)o["ParentId"] == id.ToString() && (string)o["Master"] == master))));
            app.MapMethods("/api/digitalmediamanager", new[] { "POST", "PUT" }, async Task<IResult> (HttpContext context) =>
            {
                var request = (await ReadJson(context)).ToObject<DigitalMediaManagerRequest>();
                return Http.Json(Reply(new[] { store.Add(T + "DigitalMediaManager", request.digitalMedia, "ID").ToObject<DigitalMediaManager>() }));
            });
            app.MapGet("/api/DocumentFiles/{fileId:int}/Download/Direct", (int fileId) =>
            {
                var file = store.Collection(T + "DocumentFile").FirstOrDefault(f => (int)f["FileId"] == fileId);
                return file == null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String((string)file["Content"]), (string)file["ContentType"] ?? "application/octet-stream");
            });
            foreach (var entity in new[] { "Violations", "Locations", "IncidentTypes" })
                app.MapGet($"/api/{entity}/{{id:int}}/DocumentSets", (int id) => Http.Json(Reply(store.Collection(T + "DocumentSet")
                    .Where(s => (string)s["Entity"] == entity && (int)s["EntityId"] == id).Select(s => s["Set"].ToObject<EntityMappedDocumentSet>()))));
            app.MapGet("/api/CallTypes/DocumentSets", (HttpContext context) => Http.Json(Reply(store.Collection(T + "DocumentSet")
                .Where(s => (string)s["Entity"] == "CallTypes" && (string)s["CallTypeName"] == context.Request.Query["callTypeName"]).Select(s => s["Set"].ToObject<EntityMappedDocumentSet>()))));

            // Dispatch.
            app.MapGet("/api/DispatchCallInfo/{userId:int}/{callId:int}", (int userId, int callId) =>
                Http.Json(Reply(store.All<DispatchCallInfo>(T + "DispatchCallInfo", o => (int)o["fk_User"] == userId && (int)o["fk_DispatchCallId"] == callId))));
            app.MapGet("/api/DispatchCallInfo/GetAllDispatchCallsByUser/{userId:int}", (int userId) =>
                Http.Json(Reply(store.All<DispatchCallInfo>(T + "DispatchCallInfo", o => (int)o["fk_User"] == userId && (bool?)o["IsCompleted"] != true))));
            app.MapGet("/api/DispatchCallInfo/IsOfficerOnDuty/{userId:int}", (int userId) =>
                Http.Json(new ResponseDTO<bool> { Result = store.Collection(T + "Users").Any(u => (int)u["Id"] == userId && (bool?)u["IsOnDuty"] == true) }));

            // Guard tours.
            app.MapGet("/api/GuardTourSchedule", (HttpContext context) =>
            {
                var filters = new GuardTourServerFilters
                {
                    StartDate = DateTime.TryParse(context.Request.Query["StartDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var s) ? s : DateTime.MinValue,
                    EndDate = DateTime.TryParse(context.Request.Query["EndDate"], CultureInfo.InvariantCulture, DateTimeStyles.None, out var e) ? e : DateTime.MaxValue,
                };
                return Http.Json(Reply(store.All<GuardTourModel>(T + "GuardTourModel").Where(t =>
                    (t.StartDate ?? DateTime.MinValue) <= filters.EndDate && (t.EndDate ?? DateTime.MaxValue) >= filters.StartDate)));
            });
            app.MapPost("/api/GuardTourSchedule/{id:int}/Report/{reportId:guid}", (HttpContext context, int id, Guid reportId) =>
            {
                var tour = store.Collection(T + "GuardTourModel").FirstOrDefault(t => (int)t["Id"] == id);
                if (tour == null)
                    return Http.Json(new ResponseDTO<bool> { Result = false });
                store.Add(T + "GuardTourScheduleReport", new { GuardTourScheduleId = id, ReportId = reportId, MobileUnixTime = (string)context.Request.Query["mobileUnixTime"] });
                return Http.Json(new ResponseDTO<bool> { Result = true });
            });
            app.MapPost("/api/GuardTourStatusNotification", async Task<IResult> (HttpContext context) =>
            {
                var request = await ReadJson(context);
                var ids = request.Properties().SelectMany(p => p.Value.Values<int>()).ToList();
                // Each notice goes to a user's device once: the users it was sent to are kept on it.
                var userId = (int)UserOf(store, context)["Id"];
                lock (store.Sync)
                {
                    var notices = store.Collection(T + "GuardTourStatusNotification").Where(n => ids.Contains((int)n["GuardTourScheduleId"])
                        && !(n["SentTo"]?.Values<int>().Contains(userId) ?? false)).ToList();
                    foreach (var notice in notices)
                        notice["SentTo"] = new JArray((notice["SentTo"]?.Values<int>() ?? Enumerable.Empty<int>()).Append(userId));
                    return Http.Json(Reply(notices.Select(n => n.ToObject<GuardTourStatusNotification>())));
                }
            });

            // BOLOs and pass-down log (their readers are not in the tree yet; see the README).
            app.MapGet("/api/Bolo", (HttpContext context) => List<TELRETIA.Portable.DTO.Bolo.Bolo>("Bolo", context));
            app.MapGet("/api/PassDownLog", (HttpContext context) => List<TELRETIA.Portable.DTO.PassDownLog.PassDownLog>("PassDownLog", context));
        }

        private static JObject FindUser(Store store, string userName, string password) =>
            userName == null || password == null ? null : store.FindUser("TalroNor", userName, password);

        private static string Decrypt(string value, string key)
        {
            try
            {
                return StringHelper.DecryptString(Uri.UnescapeDataString(value ?? string.Empty), key);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The TalroNor account of the caller: its own session's, or the one a sign-in token names.</summary>
        public static JObject UserOf(Store store, HttpContext context)
        {
            var session = context.Session();
            return session == null ? null : session.Product == "TalroNor" ? session.User : store.FindUser("TalroNor", session.UserName);
        }

        private static MobileLogin MobileLogin(Store store, JObject user, Session session)
        {
            var login = (store.Seed["TalroNor"]["Features"] as JObject ?? new JObject()).ToObject<MobileLogin>();
            login.NumPremiumLicenses = 0;
            login.HasAlertButton = false;
            login.UseNewDtos = true;
            if (user == null)
                return login;

            var groupIds = user["GroupIds"].Values<int>().ToList();
            login.IsAuthenticated = true;
            login.sessionId = session.Key;
            login.licenseCompanyName = store.Setting("TalroNor", "CompanyName");
            login.userLicenseDomain = store.Setting("TalroNor", "LicenseDomain");
            login.ReportOfflineNumber = $"{user["User1"]}-1".ToUpperInvariant();
            login.GroupId = groupIds.FirstOrDefault();
            login.CurrentUser = user.ToObject<User>();
            login.Groups = store.All<Group>("TalroNor/Group", g => groupIds.Contains((int)g["Id"]));
            login.GroupMemberships = groupIds.Select((groupId, index) => new GroupMember
            {
                Id = (int)user["Id"] * 100 + index, GroupId = groupId, UserId = (int)user["Id"], IsMemberGroup = true, MemberRoleId = (int)user["MemberRoleId"],
                IsDefaultGroup = index == 0, IsGroupAdmin = (bool?)user["IsGroupAdmin"] ?? false, IsGroupSupervisor = (bool?)user["IsGroupSupervisor"] ?? false,
                UserName = (string)user["User1"], RecordDate = (string)user["RecordDate"],
            }).ToList();
            login.Permissions = store.All<Permission>("TalroNor/Permission", p => (int?)p["MemberRoleId"] == (int)user["MemberRoleId"]);
            login.Modules = store.All<Module>("TalroNor/Module");
            return login;
        }

        public static ResponseDTO<TItem> Reply<TItem>(IEnumerable<TItem> items)
        {
            var list = items.ToList();
            return new ResponseDTO<TItem>(list, list.Count) { ResponseStatus = new TELRETIA.Portable.DTO.ResponseStatus() };
        }

        private static bool InList(HttpContext context, string key, JToken value) =>
            context.Request.Query[key].Count == 0 || context.Request.Query[key].Contains((string)value);

        private static async Task<JObject> ReadJson(HttpContext context) => Store.Parse(await SyncStore.ReadTextAsync(context));

        private static JObject Project(object row, object extra)
        {
            var json = Store.Parse(JsonConvert.SerializeObject(row));
            if (extra != null)
                json.Merge(Store.Parse(JsonConvert.SerializeObject(extra)));
            return json;
        }

        private static IEnumerable<JObject> Search(Store store, string collection, IQueryCollection query, Func<JObject, bool> where)
        {
            lock (store.Sync)
                return Filter(store.Collection(collection).Where(where ?? (_ => true)).ToList(), query);
        }

        /// <summary>
        /// The generic search: each query key (a request's dotted path, e.g. "Vehicle.Plate") whose
        /// last part names a field of the items must match it; text matches in part, other values
        /// exactly. Keys the items lack, "-1" (any group) and unset values (0, False, empty ids)
        /// set nothing. A record limit ("MaxRecordLimit", "RecordMax") caps the list.
        /// </summary>
        private static List<JObject> Filter(IEnumerable<JObject> items, IQueryCollection query)
        {
            var list = items.ToList();
            var limit = int.MaxValue;
            foreach (var (key, values) in query)
            {
                var name = key.Split('.').Last();
                var value = values.ToString();
                if (name is "MaxRecordLimit" or "RecordMax" && int.TryParse(value, out var max) && max > 0)
                    limit = max;
                if (value is "-1" or "0" or "False" or "0001-01-01" || value == Guid.Empty.ToString())
                    continue;
                list = list.Where(item =>
                {
                    var field = item.Properties().FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
                    return field == null || (field is JArray array ? array.Any(v => values.Contains((string)v))
                        : field.Type == JTokenType.String ? ((string)field ?? string.Empty).Contains(value, StringComparison.OrdinalIgnoreCase)
                        : string.Equals(field.ToString(), value, StringComparison.OrdinalIgnoreCase));
                }).ToList();
            }
            return list.Take(limit).ToList();
        }

        /// <summary>
        /// The report searches' request rules: Start/End on the date, the officer
        /// (currentUserId/SearchOfficerId/UserId), ReferenceNumber/SearchTerm in part, GroupId, Id,
        /// RecordMax.
        /// </summary>
        private static IEnumerable<TItem> Searched<TItem>(HttpContext context, IEnumerable<TItem> items, Func<TItem, DateTime> date, Func<TItem, int> officer,
            Func<TItem, string> number, Func<TItem, int> group, Func<TItem, string> id)
        {
            var query = context.Request.Query;
            string Get(params string[] keys) => keys.Select(k => (string)query[k]).FirstOrDefault(v => !string.IsNullOrEmpty(v));
            if (DateTime.TryParse(Get("Start"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var start))
                items = items.Where(x => date(x) >= start);
            if (DateTime.TryParse(Get("End"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var end))
                items = items.Where(x => date(x) <= end);
            if (int.TryParse(Get("SearchOfficerId", "UserId"), out var officerId) && officerId > 0)
                items = items.Where(x => officer(x) == officerId);
            if (Get("ReferenceNumber", "referencenumber", "SearchTerm") is string text)
                items = items.Where(x => number(x)?.Contains(text, StringComparison.OrdinalIgnoreCase) == true);
            if (int.TryParse(Get("GroupId", "groupId"), out var groupId) && groupId > 0)
                items = items.Where(x => group(x) == groupId);
            if (Get("Id") is string itemId)
                items = items.Where(x => id(x) == itemId);
            if (int.TryParse(Get("RecordMax"), out var recordMax) && recordMax > 0)
                items = items.Take(recordMax);
            return items;
        }
    }
}
