using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Client;
using Melberel.DataSync.Client.Storage.SQLite;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using Prirotix.Mobile.Core.Models;
using Prirotix.Mobile.Core.Services;
using Prirotix.Mobile.Core.Services.DataManagement;
using SQLite;
using Stubs.Server;
using MobileLogin = TELRETIA.Dto.MobileLogin;
using TELRETIA.Portable.DTO;
using BackupOfficer = TELRETIA.Portable.DTO.DailyEvent.BackupOfficer;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // The server stand-in: what the app's sign-ins and synchronization rest on.
    public class ServerStandInTests : IDisposable
    {
        private readonly ServerStandIn _server = ServerStandIn.Start(0);
        /// <summary>
        /// Every database path is recorded here so Dispose can remove it.
        /// </summary>
        private readonly List<string> _files = new List<string>();

        public void Dispose()
        {
            _server.Dispose();
            foreach (var file in _files)
                File.Delete(file);
        }

        private string NewDatabase()
        {
            // A GUID in the name keeps each database separate within and across tests.
            var path = Path.Combine(Path.GetTempPath(), $"stand-in-{Guid.NewGuid():N}.db3");
            _files.Add(path);
            return path;
        }

        [Fact]
        public void PullFiltersAreEvaluatedOnTheServersColumnNames()
        {
            // Three reports: a updated May 2, b May 1, and c May 3 but inactive.
            var a = new CaseReport { ReportId = Guid.NewGuid(), UpdatedAt = new DateTime(2024, 5, 2) };
            var b = new CaseReport { ReportId = Guid.NewGuid(), UpdatedAt = new DateTime(2024, 5, 1) };
            var c = new CaseReport { ReportId = Guid.NewGuid(), UpdatedAt = new DateTime(2024, 5, 3), IsInactive = true };
            // The {0} placeholder is replaced by an IN filter on fk_Report built from the ids
            // passed below.
            var pull = new PullOperation { FilterExpression = "({0}) and IsInactive = False", FilterReplacement = new InOperatorFilterReplacement("fk_Report", typeof(Guid)) };
            var selected = pull.CreateSyncQueryOptions(new object[] { a.ReportId, b.ReportId, c.ReportId }).FilterExpression;
            // As the client's incremental pull wraps it.
            var incremental = $"((UpdatedAt >= Datetime(\"2024-05-01T12:00:00\")) and (({selected}) OR (IsInactive = True and UpdatedAt >= Datetime(\"2024-05-03T00:00:00\"))))";

            var filter = FilterExpression.Parse(incremental, typeof(CaseReport));
            // Tracing it: a (May 2 after May 1 12:00, id listed, active) passes; b (May 1 00:00)
            // fails the first clause; c fails the selected part as inactive but passes the OR
            // branch (inactive, May 3 00:00), so a and c remain.
            Assert.Equal(new[] { a, c }, new[] { a, b, c }.Where(filter.Matches));
            // A constant-false comparison matches no row.
            Assert.False(FilterExpression.Parse("1<>1", typeof(CaseReport)).Matches(a));
            // An empty group must count as true here, since a is active and fails the right side.
            Assert.True(FilterExpression.Parse("() OR (IsInactive = True)", typeof(CaseReport)).Matches(a));

            // iTrak's lists: ParentID=(a;b) on the media's ParentId.
            var media = new iTrak.Mobile.DTO.IncidentFile.IncidentFileDigitalMedia { ParentId = a.ReportId.ToString() };
            // The ParentID column resolves to the media's ParentId property, and the semicolon
            // list matches by membership; a's id is second.
            Assert.True(FilterExpression.Parse($"ParentID=({b.ReportId};{a.ReportId})", media.GetType()).Matches(media));
            // An unknown column fails at parse time with FormatException instead of matching
            // nothing.
            Assert.Throws<FormatException>(() => FilterExpression.Parse("NoSuchColumn = 1", typeof(CaseReport)));
        }

        [Fact]
        public async Task APushIsKeptAndPulledBackByAnotherDevice()
        {
            // A real session header from the login endpoint; both managers send it.
            var header = await TalroNorSessionHeaderAsync("jsmith", "Patrol#1");
            // Each manager has its own SQLite file, so the two act as separate devices for one
            // user.
            var first = SyncManager(header);
            var dailyEvent = new DailyEvent { RecordDate = DateTime.Now, UserId = 1, EventStart = DateTime.Now, Note = "north gate check" };
            await first.InsertAsync(dailyEvent);
            // The officer row uses the DailyEventId the insert left on the event object.
            await first.InsertAsync(new BackupOfficer { DailyEventId = dailyEvent.DailyEventId, OfficerId = 2 });
            await first.PushAsync();

            var second = SyncManager(header);
            // The second operation depends on the first: its {0} is filled with the DailyEventIds
            // pulled by the first, so only officers of today's events come down.
            await second.PullAsync("today", new[]
            {
                new PullOperation { DataType = typeof(DailyEvent), FilterExpression = $"IsInactive = False and fk_User = 1 and RecordDate >= Datetime(\"{DateTime.Today:yyyy-MM-ddTHH:mm:ss}\")" },
                new PullOperation { DataType = typeof(BackupOfficer), FilterExpression = "({0}) and IsInactive = False", DependOn = typeof(DailyEvent),
                    DependOnProperty = nameof(DailyEvent.DailyEventId), FilterReplacement = new InOperatorFilterReplacement("fk_DailyEvent", typeof(int)) },
            });
            var pulled = second.GetTable<DailyEvent>().Single();
            Assert.Equal("north gate check", pulled.Note);
            Assert.Equal(pulled.DailyEventId, second.GetTable<BackupOfficer>().Single().DailyEventId);

            // An edit made against an older copy is refused with the server's row.
            pulled.Note = "edited";
            await second.UpdateAsync(pulled);
            // After this push the server's row is newer than the copy the first manager still
            // holds.
            await second.PushAsync();
            var stale = first.GetTable<DailyEvent>().Single();
            using var http = new HttpClient();
            // A raw PUT bypasses the sync client so the status code and body can be checked.
            var put = new HttpRequestMessage(HttpMethod.Put, $"{_server.BaseUrl}/api/sync/DailyEventSync/{stale.DailyEventId}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(stale), Encoding.UTF8, "application/json"),
            };
            put.Headers.TryAddWithoutValidation("Authorization", header);
            var reply = await http.SendAsync(put);
            Assert.Equal(HttpStatusCode.Conflict, reply.StatusCode);
            // The conflict reply carries the server's current row, with the second device's edit.
            Assert.Contains("edited", await reply.Content.ReadAsStringAsync());
            // Without the Authorization header the request is refused, even with a filter that
            // matches nothing.
            Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync($"{_server.BaseUrl}/api/sync/DailyEventSync?FilterExpression=1<>1")).StatusCode);
        }

        [Fact]
        public async Task TalroNorSignInTakesTheEncryptedSeededUserAndReportsNoPremiumLicence()
        {
            var login = await MobileLoginAsync("jsmith", "Patrol#1");
            var wrong = await MobileLoginAsync("jsmith", "Patrol#2");
            // Plain-text fields with isEncrypted=0; this login must also report no premium
            // licences.
            var probe = await MobileLoginAsync("mobileUserX13", "mobileUserX13", encrypted: false);

            Assert.True(login.IsAuthenticated && login.UseNewDtos);
            Assert.Equal(0, login.NumPremiumLicenses);
            Assert.Equal("jsmith", login.CurrentUser.User1);
            Assert.Equal(new[] { 1 }, login.Groups.Select(g => g.Id.Value));
            Assert.False(wrong.IsAuthenticated);
            // A refused login returns no session id, so no session header can be built from it.
            Assert.Null(wrong.sessionId);
            Assert.Equal(0, probe.NumPremiumLicenses);

            using var http = new HttpClient();
            var ping = new HttpRequestMessage(HttpMethod.Get, $"{_server.BaseUrl}/api/ping");
            ping.Headers.TryAddWithoutValidation("Authorization", SessionHeader(login));
            Assert.Equal(HttpStatusCode.OK, (await http.SendAsync(ping)).StatusCode);
            // The same ping without the header is refused.
            Assert.Equal(HttpStatusCode.Unauthorized, (await http.GetAsync($"{_server.BaseUrl}/api/ping")).StatusCode);
        }

        [Fact]
        public async Task PrirotixCallsAreRefusedWhenTheirSignatureIsWrong()
        {
            // DispatchProxy builds an IApplicationSettings from the test's Settings proxy; casting
            // back to the proxy class is how its URL is set.
            var settings = DispatchProxy.Create<IApplicationSettings, PrirotixCoreTests.Settings>();
            ((PrirotixCoreTests.Settings)(object)settings).PrirotixUrl = _server.BaseUrl;
            var client = new DataClient(new HttpService(), new Sqlite(NewDatabase()), settings);
            // The offline tables must exist before the user and incident data classes read or
            // write them.
            new CacheManager(client).CreateOfflineTables();
            var user = new UserData(client);
            var incidents = new IncidentData(client);

            Assert.False((await user.Login("rcruz", "wrong")).Success);
            // Processing the successful response stores the user settings, secret included, in the
            // offline database.
            user.ProcessPrirotixLoginResponse(await user.Login("rcruz", "Respond#5"));
            Assert.Equal(2, (await incidents.GetAllIncidents()).Data.Incidents.Length);

            var stored = client.OfflineDB.Table<PrirotixUserSettings>().Single();
            // Changing the stored secret makes the next call's signature wrong.
            stored.Secret = "not-the-secret";
            client.OfflineDB.Update(stored);
            var refused = await incidents.GetAllIncidents();

            Assert.False(refused.Success);
            Assert.Equal("Unauthorized", refused.Message);
            // Closed so Dispose can delete the database file.
            client.OfflineDB.Close();
        }

        // As the login page and 010's DataClient build it: AES with the page's key, URL-encoded, escaped again.
        private async Task<MobileLogin> MobileLoginAsync(string userName, string password, bool encrypted = true)
        {
            // When encrypted, each field is encrypted, URL-encoded here, then escaped again in the
            // query below, so the server has to undo both encodings.
            string Field(string value) => encrypted ? WebUtility.UrlEncode(StringHelper.EncryptString(value, "YOUR_16_CHAR_KEY")) : value;
            using var http = new HttpClient();
            var json = await http.GetStringAsync($"{_server.BaseUrl}/api/MobileLogin/?username={Uri.EscapeDataString(Field(userName))}" +
                $"&password={Uri.EscapeDataString(Field(password))}&ipaddress=1.1.1.1&isEncrypted={(encrypted ? 1 : 0)}");
            // The response wrapper must hold exactly one login result.
            return JsonConvert.DeserializeObject<ResponseDTO<MobileLogin>>(json).Results.Single();
        }

        /// <summary>
        /// The scheme name is followed by the base64 of "userId:sessionId" in UTF-16; for example,
        /// user 1 with session abc encodes "1:abc".
        /// </summary>
        private static string SessionHeader(MobileLogin login) =>
            "TELRETIA-MOBILE-SESSION " + Convert.ToBase64String(Encoding.Unicode.GetBytes($"{login.CurrentUser.Id}:{login.sessionId}"));

        private async Task<string> TalroNorSessionHeaderAsync(string userName, string password) => SessionHeader(await MobileLoginAsync(userName, password));

        private DataSyncManager SyncManager(string header)
        {
            var manager = new DataSyncManager();
            manager.Init(cfg =>
            {
                cfg.Storage = new DataSyncSQLiteStorage(new SQLiteConnection(NewDatabase()));
                var client = new DataSyncHttpClient(_server.BaseUrl + "/api", manager);
                // Every request from this client carries the session header; the authentication
                // provider below supplies nothing itself.
                client.ConfigureCustomHeaders(new Dictionary<string, string> { ["Authorization"] = header });
                cfg.Client = client;
                cfg.EnableIncrementalSync = true;
                // Background upload needs an upload handler, so the stub below is set with it.
                cfg.EnableBackgroundUpload = true;
                cfg.UploadHandler = new UploadHandler();
                cfg.AuthenticationProvider = new AuthenticationProvider();
            });
            // Only these three types are set up for sync; the pulls and pushes above use two of
            // them.
            manager.ConfigureSyncFor<TELRETIA.Portable.DTO.Report.Report>();
            manager.ConfigureSyncFor<DailyEvent>();
            manager.ConfigureSyncFor<BackupOfficer>();
            return manager;
        }

        /// <summary>
        /// A stub: its events drop every subscriber, and TriggerUpload uploads nothing and returns
        /// the upload's id as text.
        /// </summary>
        private class UploadHandler : IDataSyncUploadHandler
        {
            public event EventHandler<UploadSucceededEventArgs> UploadSucceeded { add { } remove { } }
            public event EventHandler<UploadEventArgs> UploadFailed { add { } remove { } }
            public event EventHandler<UploadEventArgs> UploadStarted { add { } remove { } }
            public string TriggerUpload(IDataSyncBinaryUpload upload) => upload.Id.ToString();
            public Task CancelUploadAsync(IDataSyncBinaryUpload upload) => Task.CompletedTask;
        }

        /// <summary>
        /// Returns empty authentication info, leaving the custom Authorization header as the only
        /// credentials sent.
        /// </summary>
        private class AuthenticationProvider : IDataSyncAuthenticationProvider
        {
            public Task UpdateAuthenticationInfoAsync(DataSyncAuthenticationInfo info) => Task.CompletedTask;
            public Task<DataSyncAuthenticationInfo> GetCurrentAuthenticationInfoAsync() => Task.FromResult(new DataSyncAuthenticationInfo());
        }

    }
}
