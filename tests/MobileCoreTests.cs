/*
 * Runs `DataClient`, `CacheManager` and the data classes against a real SQLite file in the temp
 * folder and an `HttpListener` on loopback, both new for each test instance. The constructor
 * starts the listener and runs `ServeAsync` in the background. `ServeAsync` records every request
 * in `_requests` and answers it through `_route`, which each test replaces to script the server's
 * replies. Interfaces the code needs are built with `Fake<T>`: `Values` holds property values,
 * `Handlers` method bodies, and `Calls` the calls made. The constructor seeds a signed-in user,
 * then registers the client, authentication manager and logger in DI for classes that resolve them
 * there. `Dispose` stops the listener, closes the database and deletes its file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity.Abstractions;
using SQLite;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Bolo;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 010: the TalroNor data classes against SQLite in a temp folder and a server on 127.0.0.1.
    public class MobileCoreTests : IDisposable
    {
        /// <summary>
        /// A new GUID in each file name keeps every test instance on its own database.
        /// </summary>
        readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"mobilecore-{Guid.NewGuid():N}.db3");
        readonly HttpListener _listener = new HttpListener();
        /// <summary>
        /// Filled by the serving loop under a lock; tests read it after their awaited calls return.
        /// </summary>
        readonly List<(string Method, string Path, string Body, string Authorization)> _requests = new List<(string, string, string, string)>();
        /// <summary>
        /// Gets method, path with query, and body. Until a test sets its own route, every request
        /// gets a 404 with an empty body.
        /// </summary>
        Func<string, string, string, (int Status, string Reply)> _route = (m, p, b) => (404, "");
        readonly int _port;
        readonly IApplicationSettings _settings;
        readonly Fake<IAuthenticationManager> _authentication;
        readonly Fake<IUserPermissionData> _permissions;
        readonly DataClient _client;
        readonly DataSyncManager _syncManager = new DataSyncManager();
        readonly CacheManager _cacheManager;

        public MobileCoreTests()
        {
            // The port is found before the prefix is added, because `HttpListener` needs a
            // concrete port.
            _port = FreePort();
            _listener.Prefixes.Add($"http://127.0.0.1:{_port}/");
            _listener.Start();
            // The task is discarded; the loop ends by itself once the listener stops.
            _ = Task.Run(ServeAsync);

            var settings = Fake<IApplicationSettings>.Create().Proxy;
            _settings = settings;
            // The base URL ends in the site path; requests built from it are checked against web
            // API paths.
            _settings.TalroNorUrl = $"http://127.0.0.1:{_port}/cesitalronor";
            _authentication = Fake<IAuthenticationManager>.Create();
            var authentication = _authentication.Proxy;
            // The client is told the user is authenticated.
            _authentication.Values["IsAuthenticated"] = true;
            // The handler stores the argument, so a later read of `IsServerUnavailable` sees the
            // value that was set.
            _authentication.Handlers["SetIsServerUnavailable"] = args => _authentication.Values["IsServerUnavailable"] = args[0];
            var connectivityFake = Fake<IConnectivity>.Create();
            var connectivity = connectivityFake.Proxy;
            connectivityFake.Values["IsConnected"] = true;
            _permissions = Fake<IUserPermissionData>.Create();
            var permissions = _permissions.Proxy;

            _client = new DataClient(new HttpService(), _settings, Fake<ICredentialsService>.Create().Proxy, Fake<IDeviceManager>.Create().Proxy,
                new Sqlite(_dbPath), authentication, () => null);
            _cacheManager = new CacheManager(_client, _settings, connectivity, _syncManager, Fake<IDataSyncUploadHandler>.Create().Proxy, permissions);
            // The offline tables must exist before the rows below are inserted.
            _cacheManager.CreateOfflineTables();
            _cacheManager.ResetCacheStatus();

            // A signed-in user 5 of session "s1" on a password login.
            _client.OfflineDB.Insert(new AuthenticationSettingsModel { AuthenticationMode = "DB" });
            // Session "s1", offline number "M7-41" and `HasBolo` are read back by the client and
            // the data classes in the tests.
            _client.OfflineDB.Insert(new MobileLogin { IsAuthenticated = true, sessionId = "s1", ReportOfflineNumber = "M7-41", HasBolo = true });
            // User 5 together with session "s1" makes up the session header.
            _client.OfflineDB.Insert(new CurrentUser { Id = 5 });

            DI.RegisterInstance<IDataClient>(_client);
            DI.RegisterInstance<IAuthenticationManager>(authentication);
            var loggerFake = Fake<ILogger>.Create();
            var logger = loggerFake.Proxy;
            // Logged messages are echoed to the console so they show in test output.
            loggerFake.Handlers["Log"] = args => { Console.WriteLine(args[0]); return null; };
            DI.RegisterInstance(logger);
        }

        public void Dispose()
        {
            // Stopping the listener makes `GetContextAsync` throw, which ends the serving loop.
            _listener.Stop();
            _client.OfflineDB.Close();
            // Deleted only after the connection is closed.
            File.Delete(_dbPath);
        }

        [Fact]
        public void WebApiCallsGoToTheWebApiBesideTheSiteWithTheSessionHeader()
        {
            // Every request gets a 200 with an empty `Results` array.
            _route = (m, p, b) => (200, "{\"Results\":[]}");

            Assert.True(_client.KeepSessionAlive());
            // The URL is switched to a path that already ends in "WebApi", before the user request
            // is made.
            _settings.TalroNorUrl = $"http://127.0.0.1:{_port}/CesiTalroNorWebApi";
            _client.Get<ResponseDTO<User>>("/api/user/?Id=5");

            // The ping, sent while the URL still ended in the site path, went to the web API path
            // asserted here rather than under the site path.
            Assert.Equal("/ZENMERELTalroNorWebApi/api/ping", _requests[0].Path);
            // With the URL already ending in "WebApi", the request goes under that path as it
            // stands.
            Assert.Equal("/CesiTalroNorWebApi/api/user/?Id=5", _requests[1].Path);
            // The token is the Base64 of the UTF-16 bytes of "userId:sessionId", here "5:s1" from
            // the rows seeded in the constructor.
            var token = Convert.ToBase64String(Encoding.Unicode.GetBytes("5:s1"));
            Assert.Equal($"TELRETIA-MOBILE-SESSION {token}", _requests[0].Authorization);
        }

        [Fact]
        public async Task AnUnauthorizedReplyEndsTheSessionAndTimeoutsOrServerErrorsMarkTheServerUnavailable()
        {
            // Each status is paired with the `showPage` flag passed to the call.
            foreach (var (status, showPage) in new[] { (401, true), (408, true), (503, false) })
            {
                // Cleared every round, so `Assert.Single` sees only this round's call.
                _authentication.Calls.Clear();
                _route = (m, p, b) => (status, "");

                var reply = await _client.GetAsync<ResponseDTO<User>>("/api/user/?Id=5", showPage);

                // A failed call still returns a response with empty `Results` rather than
                // throwing.
                Assert.Empty(reply.Results);
                // 401 leads only to `SetIsAuthenticated(false)`. 408 and 503 lead only to
                // `SetIsServerUnavailable(true, showPage)`, passing the caller's flag through.
                var call = Assert.Single(_authentication.Calls);
                if (status == 401)
                    Assert.Equal(("SetIsAuthenticated", false), (call.Name, (bool)call.Args[0]));
                else
                    Assert.Equal(("SetIsServerUnavailable", true, showPage), (call.Name, (bool)call.Args[0], (bool)call.Args[1]));
            }
        }

        [Fact]
        public async Task TheCacheLoadsTheReferenceDataIntoTheLocalDatabase()
        {
            // Maps each data class to its interface so that `CacheManager` can resolve them while
            // loading.
            foreach (var map in new Action[]
            {
                DI.MapClassToInterface<DictionaryData, IDictionaryData>, DI.MapClassToInterface<GroupDictionaryMappingData, IGroupDictionaryMappingData>,
                DI.MapClassToInterface<GroupModuleReportTypeData, IGroupModuleReportTypeData>, DI.MapClassToInterface<SubReportTypeData, ISubReportTypeData>,
                DI.MapClassToInterface<LocationData, ILocationData>, DI.MapClassToInterface<IncidentTypeData, IIncidentTypeData>,
                DI.MapClassToInterface<ViolationData, IViolationData>, DI.MapClassToInterface<DispositionData, IDispositionData>,
                DI.MapClassToInterface<LocationBeaconData, ILocationBeaconData>
            })
                map();
            // Routed by path: dispositions get two rows and locations one, the dictionary
            // endpoints get a bare empty array, and anything else gets empty `Results`.
            _route = (m, p, b) =>
                p.EndsWith("/api/Disposition") ? (200, "{\"Results\":[{\"ID\":1,\"Value\":\"Closed\"},{\"ID\":2,\"Value\":\"Open\"}]}")
                : p.StartsWith("/ZENMERELTalroNorWebApi/api/locations") ? (200, "{\"Results\":[{\"Id\":9,\"Name\":\"Gate\",\"FullString\":\"Gate\"}]}")
                : p.Contains("/api/MobileDictionary") || p.Contains("/api/Dictionary/") ? (200, "[]")
                : (200, "{\"Results\":[]}");
            // Sync permissions are set before the cache loads.
            _cacheManager.SetDataSyncUserPermissions();

            // `forceCacheDownload` true downloads without regard to the cache's age.
            Assert.True(await _cacheManager.LoadCache(forceCacheDownload: true));

            Assert.Equal(new[] { "Closed", "Open" }, _client.OfflineDB.Table<Disposition>().OrderBy(d => d.ID).Select(d => d.Value));
            Assert.Equal("Gate", _client.OfflineDB.Table<HLocation>().Single().Name);
            Assert.True(_cacheManager.IsCacheCompletedSuccessfully());
            Assert.Contains(_requests, r => r.Path.StartsWith("/ZENMERELTalroNorWebApi/api/violations"));
            // A finished load stamps `OfflineEnableStartDateTime` with the current time; a
            // one-minute margin allows for the test's run time.
            Assert.True(_settings.OfflineEnableStartDateTime > DateTime.Now.AddMinutes(-1));

            // Within 24 hours a finished cache is not downloaded again.
            _requests.Clear();
            // Cleared requests that stay empty prove that nothing was fetched.
            Assert.True(await _cacheManager.LoadCache(forceCacheDownload: false));
            Assert.Empty(_requests);
            // Past 24 hours the cache is stale (offline login is refused on it).
            _settings.OfflineEnableStartDateTime = DateTime.Now.AddHours(-24);
            Assert.False(_cacheManager.IsCacheNewerThan24Hours());
        }

        [Fact]
        public async Task BeaconsLoadedWhileTheServerIsUnreachableKeepTheCachedOnes()
        {
            var beaconData = new LocationBeaconData(_client);
            // A new GUID each time gives the beacon a well-formed proximity id.
            _route = (m, p, b) => (200, $"{{\"Results\":[{{\"LocationBeaconId\":4,\"Name\":\"Gate\",\"ProximityUid\":\"{Guid.NewGuid()}\"}}]}}");
            await beaconData.LoadLocationBeaconData();
            Assert.Equal("Gate", beaconData.GetLocationBeaconsFromSQLite().Single().Name);

            // With the listener stopped, every further request fails to connect.
            _listener.Stop();
            await beaconData.LoadLocationBeaconData();

            // `CacheStatus` is static on the class, so it is shared by every instance.
            Assert.Equal(CacheStatus.CompletedFailed, LocationBeaconData.CacheStatus);
            // The failed load leaves the row cached earlier in place.
            Assert.Equal("Gate", beaconData.GetLocationBeaconsFromSQLite().Single().Name);
        }

        [Fact]
        public async Task GuardTourOfficersAndGroupReportTypesLoadedWhileTheServerIsUnreachableKeepTheCachedOnes()
        {
            var officerData = new GuardTourOfficerData(_client);
            var reportTypeData = new GroupModuleReportTypeData(_client);
            // The officers endpoint returns one officer in group 3; every other path returns one
            // group report type for group 3.
            _route = (m, p, b) => p.Contains("/api/Officers/") ? (200, "{\"Results\":[{\"Id\":8,\"LastName\":\"Ode\",\"GroupIds\":[3]}]}")
                : (200, "{\"Results\":[{\"GroupModuleReportId\":6,\"GroupId\":3,\"ReportTypeId\":103}]}");
            await officerData.LoadGuardTourOfficerData(new[] { 3 });
            await reportTypeData.LoadGroupModuleReportTypeData();

            // The second loads run with no server and must keep what the first loads stored.
            _listener.Stop();
            await officerData.LoadGuardTourOfficerData(new[] { 3 });
            await reportTypeData.LoadGroupModuleReportTypeData();

            Assert.Equal("Ode", officerData.GetGuardTourOfficersByGroupIdsCache(new[] { 3 }).Single().LastName);
            Assert.Equal(6, _client.OfflineDB.Table<GroupModuleReportType>().Single().GroupModuleReportId);
        }

        [Fact]
        public async Task ABoloReadOfflineIsSentWithTheNextLoadAndTheListComesFromTheServer()
        {
            var reportUserFake = Fake<IReportUserData>.Create();
            var reportUser = reportUserFake.Proxy;
            // The report user data answers with user 5, the user the read marks belong to.
            reportUserFake.Handlers["GetUser"] = args => new User { Id = 5 };
            // Read permission on every group lets the sync permissions include the bolos.
            _permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            _cacheManager.SetDataSyncUserPermissions();
            // Sync tables are created after the permissions are set.
            _cacheManager.CreateOfflineSyncTables();
            var boloData = new BoloData(_client, _cacheManager, DI.Get<IAuthenticationManager>(), Fake<IReportMiscData>.Create().Proxy, reportUser);
            Guid first = Guid.NewGuid(), second = Guid.NewGuid();
            // Two bolos are cached for group 3, both unread at first.
            boloData.InsertSingleBoloIntoCache(new Bolo { ReportId = first, GroupId = 3 });
            boloData.InsertSingleBoloIntoCache(new Bolo { ReportId = second, GroupId = 3 });
            // The bolo list returns both cached bolos, library paths 404, pulls return nothing,
            // and any other post gets its own row back with a version.
            _route = (m, p, b) =>
                p == "/ZENMERELTalroNorWebApi/api/Bolo/" ? (200, $"{{\"Results\":[{{\"ReportId\":\"{first}\",\"GroupId\":3}},{{\"ReportId\":\"{second}\",\"GroupId\":3}}]}}")
                : p.Contains("/library/") ? (404, "")
                : p.EndsWith("/Pull") ? (200, "[]")
                : (200, EchoWithVersion(b));

            // Marked offline, the read is kept locally and no request is made.
            await boloData.MarkAsRead(5, first, isOffline: true);

            Assert.Empty(_requests);
            // One of the two bolos is unread.
            Assert.Equal(1, boloData.GetUnreadBoloCount());

            // The load first pushes the pending read row, then pulls the read rows and the list.
            await boloData.LoadBoloAndData(loadReportDetails: false);

            // The offline read goes out as exactly one POST to the user bolo sync endpoint.
            var push = Assert.Single(_requests, r => r.Method == "POST" && r.Path == "/ZENMERELTalroNorWebApi/api/sync/UserBoloSync");
            var pushed = JObject.Parse(push.Body);
            Assert.Equal((5, first, true), ((int)pushed["UserId"], (Guid)pushed["ReportId"], (bool)pushed["IsRead"]));
            // The pull sends a filter for user 5 in its body.
            Assert.Contains(_requests, r => r.Path.EndsWith("/api/sync/UserBoloSync/Pull") && r.Body.Contains("UserId = 5"));
            Assert.Equal(CacheStatus.CompletedSuccessfully, BoloData.CacheStatus);
            Assert.Equal(2, boloData.GetBoloListFromCache().Count);
            // The read mark survives the reload even though the server sends the same two bolos.
            Assert.Equal(1, boloData.GetUnreadBoloCount());
            Assert.True(boloData.GetReadInformation(5, first).IsRead);

            // An unavailable server leaves the cached list as it was.
            _route = (m, p, b) => (503, "");
            await boloData.LoadBoloAndData(loadReportDetails: false);
            Assert.Equal(2, boloData.GetBoloListFromCache().Count);
        }

        [Fact]
        public async Task APassDownEntryReadOfflineIsMarkedReadAndKeepsItsReadMark()
        {
            var reportUserFake = Fake<IReportUserData>.Create();
            var reportUser = reportUserFake.Proxy;
            reportUserFake.Handlers["GetUser"] = args => new User { Id = 5 };
            // Pass-down log access comes from this flag on the login row.
            _client.OfflineDB.Execute("UPDATE MobileLogin SET HasPassDownLog = 1");
            _permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            _cacheManager.SetDataSyncUserPermissions();
            _cacheManager.CreateOfflineSyncTables();
            var passDownLogData = new PassDownLogData(_client, _cacheManager, DI.Get<IAuthenticationManager>(), reportUser, Fake<IDailyEventData>.Create().Proxy);
            var report = Guid.NewGuid();
            // The case report's id is stored upper-cased while the calls below pass the lower-case
            // form, so a passing test shows that lookups match the id whatever its letter case.
            _client.OfflineDB.Insert(new TELRETIA.Portable.DTO.PassDownLog.PassDownLog { ReportId = report.ToString().ToUpper(), Type = TELRETIA.Common.Enums.ReportType.CaseReport });
            _client.OfflineDB.Insert(new TELRETIA.Portable.DTO.PassDownLog.PassDownLog { ReportId = "12", Type = TELRETIA.Common.Enums.ReportType.DailyEvent });

            // Marked offline, the read is stored locally without a request.
            await passDownLogData.MarkAsRead(5, report, null, null, isOffline: true);

            Assert.Equal(1, passDownLogData.GetUnreadPassDownLogCount());
            Assert.True(passDownLogData.GetPassDownLogByReportIdFromCache(report.ToString()).IsRead);
            Assert.Equal(5, passDownLogData.GetReadInformation(5, report).fk_User);

            // A reload keeps the read mark on the entry the server sends again.
            _route = (m, p, b) =>
                p == "/ZENMERELTalroNorWebApi/api/PassDownLog/" ? (200, $"{{\"Results\":[{{\"ReportId\":\"{report}\",\"Type\":103}},{{\"ReportId\":\"12\",\"Type\":100}}]}}")
                : p.Contains("/library/") ? (404, "")
                : p.EndsWith("/Pull") ? (200, "[]")
                : (200, EchoWithVersion(b));
            await passDownLogData.LoadPassDownLogAndData(loadReportDetails: false);

            Assert.Contains(_requests, r => r.Method == "POST" && r.Path.EndsWith("/api/sync/PassDownIsReadSync"));
            // Sorting on "is daily event" puts the case report first, since false sorts before
            // true. The case report keeps its read mark and the daily event stays unread.
            Assert.Equal(new[] { true, false }, passDownLogData.GetPassDownLogListFromCache().OrderBy(p => p.Type == TELRETIA.Common.Enums.ReportType.DailyEvent).Select(p => p.IsRead));
        }

        [Fact]
        public async Task ACaseReportMadeOfflineTakesTheNextOfflineNumberAndIsKeptWithItsDates()
        {
            _permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            _cacheManager.SetDataSyncUserPermissions();
            _cacheManager.CreateOfflineSyncTables();
            var caseReportData = new CaseReportData(_client, _cacheManager, new FieldDefFieldData(_client), DI.Get<IAuthenticationManager>(),
                Fake<IReportMiscData>.Create().Proxy, Fake<IReportUserData>.Create().Proxy, new DictionaryData(_client), new IncidentTypeData(_client));

            var caseReport = caseReportData.NewCaseReport(5, 3);
            // Saved offline, the report gets no server request.
            await caseReportData.UpdateInsertCaseReport(caseReport, isOffline: true, DateTime.Now);

            // The report takes the login's current offline number, and the stored number moves on
            // to the next one, "M7-42".
            Assert.Equal("M7-41", caseReport.Report.OfflineMobileNumber);
            Assert.Equal("M7-42", _client.OfflineDB.Table<MobileLogin>().Single().ReportOfflineNumber);
            Assert.Empty(_requests);
            var saved = caseReportData.GetCaseReportByReferenceId(caseReport.ReferenceId);
            Assert.Equal("M7-41", saved.Report.OfflineMobileNumber);
            Assert.Equal(caseReport.Report.ReportId, saved.ReportId);
            // Only the calendar day of the record date and the reported date is compared.
            Assert.Equal(caseReport.RecordDate.Date, saved.Report.DateReported.Date?.Date);
        }

        [Fact]
        public async Task AFullPullOfACaseReportEndsAfterTheMissingVehicleOwnersArePulled()
        {
            _permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            _cacheManager.SetDataSyncUserPermissions();
            _cacheManager.CreateOfflineSyncTables();
            // Owner pulls finish only after a delay, so the pulled list is filled only if the full
            // pull awaits them.
            var (reportMisc, pulledOwners) = ReportMiscPullingOwnersSlowly();
            var caseReportData = new CaseReportData(_client, _cacheManager, new FieldDefFieldData(_client), DI.Get<IAuthenticationManager>(),
                reportMisc, Fake<IReportUserData>.Create().Proxy, new DictionaryData(_client), new IncidentTypeData(_client));
            var reportId = Guid.NewGuid();
            // A vehicle on the report with owner entity 77 and no local contact for it, so the
            // pull has to fetch that owner.
            _client.OfflineDB.Insert(new TELRETIA.Portable.DTO.Vehicle.Vehicle { ReferenceId = Guid.NewGuid(), ReportId = reportId, EntityId = 77 });
            // Library paths 404, pulls return nothing, and every other request gets empty
            // `Results`.
            _route = (m, p, b) => p.Contains("/library/") ? (404, "") : p.EndsWith("/Pull") ? (200, "[]") : (200, "{\"Results\":[]}");

            await caseReportData.PullSingleCaseReportAndData(reportId, shouldIgnoreDelta: true);

            // Exactly the vehicle's owner 77 was pulled, and that pull had finished before the
            // full pull returned.
            Assert.Equal(new[] { 77 }, pulledOwners);
        }

        [Fact]
        public async Task AFullPullOfACitationEndsAfterTheMissingVehicleOwnersArePulled()
        {
            _permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            _cacheManager.SetDataSyncUserPermissions();
            _cacheManager.CreateOfflineSyncTables();
            var (reportMisc, pulledOwners) = ReportMiscPullingOwnersSlowly();
            var citationData = new CitationData(_client, _cacheManager, new FieldDefFieldData(_client), DI.Get<IAuthenticationManager>(),
                reportMisc, Fake<IReportUserData>.Create().Proxy);
            var reportId = Guid.NewGuid();
            // Citation 12 is tied to the same report as the vehicle, so pulling the citation
            // reaches the vehicle's owner.
            _client.OfflineDB.Insert(new TELRETIA.Portable.DTO.Citation.Citation { ReferenceId = Guid.NewGuid(), CitationId = 12, ReportId = reportId });
            _client.OfflineDB.Insert(new TELRETIA.Portable.DTO.Vehicle.Vehicle { ReferenceId = Guid.NewGuid(), ReportId = reportId, EntityId = 77 });
            _route = (m, p, b) => p.Contains("/library/") ? (404, "") : p.EndsWith("/Pull") ? (200, "[]") : (200, "{\"Results\":[]}");

            await citationData.PullSingleCitationAndData(12, shouldIgnoreDelta: true);

            Assert.Equal(new[] { 77 }, pulledOwners);
        }

        // Report data whose owner contact pulls take a moment, as they do over the network.
        static (IReportMiscData, List<int>) ReportMiscPullingOwnersSlowly()
        {
            var reportMisc = Fake<IReportMiscData>.Create();
            var pulledOwners = new List<int>();
            // `args[1]` is the contact id. The handler returns a task that records the id only
            // after 200 ms, so an un-awaited pull leaves the list empty at the assertion.
            reportMisc.Handlers["PullContactById"] = args => Task.Delay(200).ContinueWith(_ => pulledOwners.Add((int)args[1]));
            return (reportMisc.Proxy, pulledOwners);
        }

        static string EchoWithVersion(string body)
        {
            // Returns the posted JSON row with a `Version` field added as Base64 of a single fixed
            // byte, so every sync post gets back the row it sent plus a version.
            var row = JObject.Parse(body);
            row["Version"] = Convert.ToBase64String(new byte[] { 7 });
            return row.ToString();
        }

        static int FreePort()
        {
            // Port 0 makes the OS pick a free port. The probe is stopped at once so that the
            // `HttpListener` can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // `GetContextAsync` throws once the listener stops; returning ends the loop.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                // The body is read in full before recording, so `_route` and the tests both see
                // it.
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var path = context.Request.Url.PathAndQuery;
                // Locked because the tests read the list from another thread.
                lock (_requests)
                    _requests.Add((context.Request.HttpMethod, path, body, context.Request.Headers["Authorization"]));

                // The route is read again for each request, so a route set between calls applies
                // to the next request.
                var (status, reply) = _route(context.Request.HttpMethod, path, body);
                context.Response.StatusCode = status;
                // A null reply is sent as an empty body.
                var bytes = Encoding.UTF8.GetBytes(reply ?? "");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
