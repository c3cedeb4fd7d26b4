/*
 * Each test gets a new temporary SQLite file, an HttpListener on a free loopback port, and a
 * DataSyncManager wired to both, with Note and NoteLine configured for sync. ServeAsync runs in
 * the background: it accepts each request, unzips gzip bodies, and records method, path, body and
 * encoding in _requests. It answers with whatever _route returns, so a test sets _route before its
 * first call that reaches the server. Assertions read the recorded requests and rows taken
 * straight from the database, including DataSyncTransactionLog, which holds the pending changes.
 * Dispose stops the listener, closes the connection and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Melberel.DataSync.Client;
using Melberel.DataSync.Client.Storage.SQLite;
using Melberel.DataSync.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 006: the sync manager against its SQLite storage and a sync server on 127.0.0.1.
    public class DataSyncClientTests : IDisposable
    {
        /// <summary>
        /// ReferenceId is redeclared with new so that [PrimaryKey] can be placed on it, while reads
        /// and writes still go to the base value. NoteId is stored in the column named id.
        /// </summary>
        public class Note : Synchronizable
        {
            [PrimaryKey] public new Guid ReferenceId { get => base.ReferenceId; set => base.ReferenceId = value; }
            [Column("id")] public int NoteId { get; set; }
            public string Text { get; set; }
        }

        public class NoteLine : Synchronizable
        {
            [PrimaryKey] public new Guid ReferenceId { get => base.ReferenceId; set => base.ReferenceId = value; }
            [Column("id")] public int NoteLineId { get; set; }
            /// <summary>
            /// Links NoteId to Note.NoteId. When the parent is pushed, the server's id replaces the
            /// local one in the child, as the child test checks.
            /// </summary>
            [Reference(typeof(Note), nameof(Note.NoteId))] public int NoteId { get; set; }
        }

        /// <summary>
        /// A binary synchronizable row keyed like the others, with a Guid id and a settable
        /// ParentId. It is configured only in the test that uses it.
        /// </summary>
        public class Photo : BinarySynchronizable
        {
            [PrimaryKey] public new Guid ReferenceId { get => base.ReferenceId; set => base.ReferenceId = value; }
            [Column("id")] public Guid PhotoId { get; set; }
            public override string ParentId { get; set; }
        }

        /// <summary>
        /// Ignores event subscriptions, returns the upload's id as its handle, and completes every
        /// cancellation at once.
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
        /// Accepts any update and always reports an empty DataSyncAuthenticationInfo.
        /// </summary>
        private class AuthenticationProvider : IDataSyncAuthenticationProvider
        {
            public Task UpdateAuthenticationInfoAsync(DataSyncAuthenticationInfo info) => Task.CompletedTask;
            public Task<DataSyncAuthenticationInfo> GetCurrentAuthenticationInfoAsync() => Task.FromResult(new DataSyncAuthenticationInfo());
        }

        /// <summary>
        /// The Guid in the file name keeps test instances running in parallel from sharing a
        /// database.
        /// </summary>
        private readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"datasync-{Guid.NewGuid()}.db3");
        private readonly SQLiteConnection _db;
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<(string Method, string Path, string Body, string Encoding)> _requests = new List<(string, string, string, string)>();
        private readonly DataSyncManager _manager = new DataSyncManager();
        /// <summary>
        /// Receives the method, the path with its query, and the decoded body, and returns the
        /// status code and reply text ServeAsync sends.
        /// </summary>
        private Func<string, string, string, (int Status, string Reply)> _route;

        public DataSyncClientTests()
        {
            _db = new SQLiteConnection(_dbPath);
            var port = FreePort();
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            // The serving loop is started without being awaited and runs until the listener
            // closes.
            _ = Task.Run(ServeAsync);
            // Incremental sync makes pulls add a lower bound on UpdatedAt, which the pull tests
            // check.
            _manager.Init(cfg =>
            {
                cfg.Storage = new DataSyncSQLiteStorage(_db);
                cfg.Client = new DataSyncHttpClient($"http://127.0.0.1:{port}/api", _manager);
                cfg.EnableIncrementalSync = true;
                cfg.EnableBackgroundUpload = true;
                cfg.UploadHandler = new UploadHandler();
                cfg.AuthenticationProvider = new AuthenticationProvider();
            });
            _manager.ConfigureSyncFor<Note>();
            _manager.ConfigureSyncFor<NoteLine>();
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContextAsync throw, which ServeAsync
            // catches to leave its loop.
            _listener.Close();
            _db.Close();
            File.Delete(_dbPath);
        }

        /// <summary>
        /// Port 0 lets the operating system pick a free port. The probe is stopped so the
        /// HttpListener can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                var encoding = context.Request.Headers["Content-Encoding"];
                Stream input = context.Request.InputStream;
                // The client gzips bodies once the server reports compression support. Unzipping
                // here lets tests compare plain JSON whatever the encoding.
                if (encoding == "gzip")
                    input = new GZipStream(input, CompressionMode.Decompress);
                var body = new StreamReader(input).ReadToEnd();
                // PathAndQuery includes any query string, so routes match against the full path.
                var path = context.Request.Url.PathAndQuery;
                // Requests are recorded on the serving task while the test may read the list, so
                // the add is locked.
                lock (_requests)
                    _requests.Add((context.Request.HttpMethod, path, body, encoding));

                var (status, reply) = _route(context.Request.HttpMethod, path, body);
                context.Response.StatusCode = status;
                // A null reply is sent as an empty body.
                var bytes = Encoding.UTF8.GetBytes(reply ?? "");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        // A legacy server: no version or feature routes; rows are stored with a new Version, and
        // notes get the server's id 100.
        private (int, string) LegacyServer(string method, string path, string body)
        {
            // With the library routes answering 404, the client sends one request per row to the
            // plain routes, as the asserted paths show.
            if (path.Contains("/library/"))
                return (404, "");
            var row = JObject.Parse(body);
            // The new Version is base64 of the single byte 7. The test later reads it back as the
            // bytes {7}.
            row["Version"] = Convert.ToBase64String(new byte[] { 7 });
            // Only a create for a note gets the server id 100. Every other call echoes the row
            // with the new Version.
            if (method == "POST" && path == "/api/sync/NoteSync")
                row["NoteId"] = 100;
            return (200, row.ToString());
        }

        /// <summary>
        /// Every queued change is one row of this table, and a successful push removes it.
        /// </summary>
        private int PendingLogEntries() => _db.ExecuteScalar<int>("SELECT COUNT(*) FROM DataSyncTransactionLog");

        [Fact]
        public async Task AnInsertIsPostedAndAnEditPutThenEachLeavesTheQueue()
        {
            _route = LegacyServer;
            var note = new Note { Text = "first" };

            // The insert only queues the change; nothing reaches the server until PushAsync.
            await _manager.InsertAsync(note);
            Assert.True(_manager.HasPendingSyncChanges());
            await _manager.PushAsync();

            Assert.False(_manager.HasPendingSyncChanges());
            Assert.Contains(_requests, r => r.Method == "POST" && r.Path == "/api/sync/NoteSync" && r.Body.Contains("\"first\""));
            var stored = _db.Table<Note>().Single();
            // The push writes the server's id and Version back into the stored row.
            Assert.Equal(100, stored.NoteId);
            Assert.Equal(new byte[] { 7 }, stored.Version);

            stored.Text = "second";
            await _manager.UpdateAsync(stored);
            // The edit queues exactly one entry. It is pushed as a PUT whose path carries the
            // server id 100.
            Assert.Equal(1, PendingLogEntries());
            await _manager.PushAsync();

            Assert.Equal(0, PendingLogEntries());
            Assert.Contains(_requests, r => r.Method == "PUT" && r.Path == "/api/sync/NoteSync/100" && r.Body.Contains("\"second\""));
        }

        [Fact]
        public async Task AFailedCreateStaysQueuedAndItsRetryFindsTheRowInsteadOfPostingAgain()
        {
            // Every non-library request fails with 500 and a JSON body whose Message field is
            // "server failed".
            _route = (method, path, body) => path.Contains("/library/") ? (404, "") : (500, "{\"Message\":\"server failed\"}");
            var note = new Note { Text = "draft" };
            await _manager.InsertAsync(note);

            var error = await Assert.ThrowsAsync<DataSyncException>(() => _manager.PushAsync());
            Assert.Equal(DataSyncExceptionType.Unexpected, error.Type);
            // The server's Message is kept as LastError on the queued entry, and the entry stays
            // queued.
            Assert.Equal("server failed", _db.ExecuteScalar<string>("SELECT LastError FROM DataSyncTransactionLog"));

            // During the retry, only the lookup by ReferenceId answers; it returns the row with id
            // 100. Any other request, including a second POST, gets 404.
            _route = (method, path, body) => path == $"/api/sync/NoteSync/reference/{note.ReferenceId}"
                ? (200, JsonConvert.SerializeObject(new Note { ReferenceId = note.ReferenceId, NoteId = 100, Text = "draft" }))
                : (404, "");
            await _manager.PushAsync();

            Assert.Equal(0, PendingLogEntries());
            // Only one POST appears across both pushes, so the retry found the existing row by its
            // ReferenceId instead of creating it again.
            Assert.Single(_requests, r => r.Method == "POST");
            Assert.Equal(100, _db.Table<Note>().Single().NoteId);
        }

        [Fact]
        public async Task AnHtmlErrorPageGivesADataSyncExceptionAndTheCreateStaysQueued()
        {
            // An HTML body is not JSON, yet the failure still surfaces as an Unexpected
            // DataSyncException, and the create stays queued.
            _route = (method, path, body) => path.Contains("/library/") ? (404, "") : (500, "<html><body>Server Error</body></html>");
            await _manager.InsertAsync(new Note { Text = "draft" });

            var error = await Assert.ThrowsAsync<DataSyncException>(() => _manager.PushAsync());
            Assert.Equal(DataSyncExceptionType.Unexpected, error.Type);
            Assert.Equal(1, PendingLogEntries());
        }

        [Fact]
        public async Task WithoutBackgroundUploadAnInsertIsStillPushed()
        {
            _route = LegacyServer;
            // A second manager with only storage and a client: no incremental sync, no background
            // upload, no upload handler and no authentication provider. It shares the same
            // database file.
            var manager = new DataSyncManager();
            manager.Init(cfg =>
            {
                cfg.Storage = new DataSyncSQLiteStorage(_db);
                // The listener's single prefix ends in a slash, so adding "api" gives the same
                // base URL as the main manager.
                cfg.Client = new DataSyncHttpClient(_listener.Prefixes.Single() + "api", manager);
            });
            manager.ConfigureSyncFor<Note>(false);

            await manager.InsertAsync(new Note { Text = "first" });
            await manager.PushAsync();

            Assert.Equal(0, PendingLogEntries());
            Assert.Equal(100, _db.Table<Note>().Single().NoteId);
        }

        [Fact]
        public async Task AChildCreatedOfflineIsPushedWithTheIdTheServerGaveItsParent()
        {
            _route = LegacyServer;
            var note = new Note { Text = "parent" };
            await _manager.InsertAsync(note);
            // The parent's local NoteId is 1 after insert, and the child refers to that local
            // value.
            await _manager.InsertAsync(new NoteLine { NoteId = note.NoteId });
            Assert.Equal(1, note.NoteId);

            await _manager.PushAsync();

            var childPost = _requests.Single(r => r.Path == "/api/sync/NoteLineSync");
            // The child's POST carries 100, the id the server gave its parent, and the stored
            // child is updated to 100 as well.
            Assert.Equal(100, JObject.Parse(childPost.Body)["NoteId"].Value<int>());
            Assert.Equal(100, _db.Table<NoteLine>().Single().NoteId);
        }

        [Fact]
        public async Task ATemporaryRowAndItsChildrenAreHeldBackFromThePush()
        {
            _route = LegacyServer;
            // A row marked temporary, followed by a child that refers to it.
            var note = new Note { Text = "unfinished", IsTemporary = true };
            await _manager.InsertAsync(note);
            await _manager.InsertAsync(new NoteLine { NoteId = note.NoteId });

            Assert.False(_manager.HasPendingSyncChanges());
            await _manager.PushAsync();

            // Only GET requests may appear, so neither the temporary row nor its child was sent.
            Assert.DoesNotContain(_requests, r => r.Method != "GET");
            // Both entries stay queued, which is why HasPendingSyncChanges reported false with two
            // rows in the log.
            Assert.Equal(2, PendingLogEntries());
        }

        [Fact]
        public async Task AServerWithBatchAndCompressionGetsOneGzippedBatchOfCreateEnvelopes()
        {
            // Reporting version 2 and features [1,2] leads the client to use the batch route and
            // gzip the body, as the asserts show.
            _route = (method, path, body) =>
            {
                if (path.EndsWith("/library/version"))
                    return (200, "2");
                if (path.EndsWith("/library/features"))
                    return (200, "[1,2]");
                // Each envelope's Data is deserialized as its DataType, given Version {9}, and
                // returned as a Created result for that envelope.
                var results = JsonConvert.DeserializeObject<List<BatchOperationEnvelope>>(body).Select(envelope =>
                {
                    var row = (Note)JsonConvert.DeserializeObject(envelope.Data, envelope.DataType);
                    row.Version = new byte[] { 9 };
                    return BatchOperationResult.Create(envelope, HttpStatusCode.Created, row);
                });
                return (200, JsonConvert.SerializeObject(results));
            };
            await _manager.InsertAsync(new Note { Text = "a" });
            await _manager.InsertAsync(new Note { Text = "b" });

            await _manager.PushAsync();

            // Two inserts produce one POST, so both creates travel in a single batch.
            var batch = _requests.Single(r => r.Method == "POST");
            Assert.Equal("/api/sync/NoteSync/library/batch", batch.Path);
            Assert.Equal("gzip", batch.Encoding);
            var envelopes = JsonConvert.DeserializeObject<List<BatchOperationEnvelope>>(batch.Body);
            Assert.Equal(2, envelopes.Count);
            Assert.All(envelopes, e => Assert.Equal(DataSyncOperation.Create, e.Operation));
            Assert.Equal(0, PendingLogEntries());
            Assert.All(_db.Table<Note>(), n => Assert.Equal(new byte[] { 9 }, n.Version));
        }

        [Fact]
        public async Task APullFilterIsIncrementalFromTheLastSyncOfTheSameKey()
        {
            var filters = new List<string>();
            // Every pull answers with the same single note.
            var serverRows = JsonConvert.SerializeObject(new[] { new Note { NoteId = 5, Text = "pulled" } });
            _route = (method, path, body) =>
            {
                filters.Add(JsonConvert.DeserializeObject<SyncQueryOptions>(body).FilterExpression);
                return (200, serverRows);
            };

            await _manager.PullAsync<Note>("officer", new SyncQueryOptions { FilterExpression = "Text = \"pulled\"" });
            // Taken after the first pull returns. The last-sync time sent with the second pull
            // must fall within the five seconds before it.
            var firstSync = DateTime.UtcNow;
            await _manager.PullAsync<Note>("officer", new SyncQueryOptions { FilterExpression = "Text = \"pulled\"" });
            await _manager.PullAsync<Note>("another key", new SyncQueryOptions { FilterExpression = "Text = \"pulled\"" });

            Assert.All(_requests, r => Assert.Equal("/api/sync/NoteSync/Pull", r.Path));
            // The first pull for a key is not incremental: the caller's filter is ORed with a
            // clause for inactive rows updated since some time.
            Assert.StartsWith("(Text = \"pulled\") OR (IsInactive = True and UpdatedAt >= Datetime(", filters[0]);
            // The second pull with the same key ANDs an UpdatedAt lower bound in front of the
            // original expression.
            Assert.Matches("^\\(\\(UpdatedAt >= Datetime\\(\"([-0-9T:]+)\"\\)\\) and \\(\\(Text = \"pulled\"\\) OR ", filters[1]);
            var lastSync = DateTime.Parse(System.Text.RegularExpressions.Regex.Match(filters[1], "Datetime\\(\"([-0-9T:]+)\"\\)").Groups[1].Value);
            Assert.InRange(lastSync, firstSync.AddSeconds(-5), firstSync);
            // A different key starts without the lower bound, so last-sync times are tracked per
            // key.
            Assert.StartsWith("(Text = \"pulled\") OR ", filters[2]);
            // Three pulls of the same row leave a single stored row.
            Assert.Equal("pulled", _db.Table<Note>().Single().Text);
        }

        [Fact]
        public async Task APullAfterTheAppRestartsIsStillIncremental()
        {
            var filters = new List<string>();
            _route = (method, path, body) =>
            {
                filters.Add(JsonConvert.DeserializeObject<SyncQueryOptions>(body).FilterExpression);
                return (200, "[]");
            };

            await _manager.PullAsync<Note>("officer", new SyncQueryOptions { FilterExpression = "Text = \"pulled\"" });
            // The next start opens the same database with a new storage.
            new DataSyncSQLiteStorage(_db);
            await _manager.PullAsync<Note>("officer", new SyncQueryOptions { FilterExpression = "Text = \"pulled\"" });

            Assert.StartsWith("((UpdatedAt >= Datetime(", filters[1]);
        }

        [Fact]
        public async Task ABatchPullSendsTheKeysOfStoredRowsItDependsOnAndStoresEachResult()
        {
            // The insert only stores the parent locally with NoteId 1. This route is replaced
            // before any push.
            _route = LegacyServer;
            var note = new Note { Text = "parent" };
            await _manager.InsertAsync(note);
            PullOperation sent = null;
            _route = (method, path, body) =>
            {
                // Captures the one PullOperation sent, then answers with a NoteLine result keyed
                // by its type.
                sent = JsonConvert.DeserializeObject<List<PullOperation>>(body).Single();
                var lines = new List<NoteLine> { new NoteLine { NoteLineId = 3, NoteId = 1 } };
                var reply = new Dictionary<Type, BatchOperationResult> { [typeof(NoteLine)] = BatchOperationResult.Create(sent, HttpStatusCode.OK, lines) };
                return (200, JsonConvert.SerializeObject(reply));
            };

            // DependOn and DependOnProperty make the client gather the NoteId values of stored
            // notes into ExistingDependencies.
            await _manager.PullAsync("officer", new[] { new PullOperation { DataType = typeof(NoteLine), DependOn = typeof(Note), DependOnProperty = nameof(Note.NoteId) } });

            // The batch pull goes to the route of the pulled type, NoteLine.
            Assert.Equal("/api/sync/NoteLineSync/library/pull/batch", _requests.Last().Path);
            Assert.Equal(new object[] { 1 }, sent.ExistingDependencies);
            Assert.Equal(3, _db.Table<NoteLine>().Single().NoteLineId);
        }

        [Fact]
        public async Task ABinaryTableWithGenerateIdIfUnsetKeepsAKeyAlreadySet()
        {
            // Photo is configured here with generateIdIfUnset, so an empty PhotoId is filled on
            // insert.
            _manager.ConfigureSyncFor<Photo>(generateIdIfUnset: true, true);
            var preset = new Photo { PhotoId = Guid.NewGuid() };
            var unset = new Photo();

            await _manager.InsertAsync(preset);
            await _manager.InsertAsync(unset);

            // A PhotoId set before insert is kept, while the photo without one receives a
            // generated id.
            Assert.Equal(preset.PhotoId, _db.Table<Photo>().Single(p => p.ReferenceId == preset.ReferenceId).PhotoId);
            Assert.NotEqual(Guid.Empty, unset.PhotoId);
        }
    }
}
