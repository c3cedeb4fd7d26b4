/*
 * Drives the real DataClient, UserData and CacheManager through an HttpMessageHandler that records
 * each request with its body and answers with whatever _reply returns. The offline SQLite database
 * file is made per test instance and deleted on Dispose. The login test checks that the login
 * request carries the app token but no signature, and that the next call carries the session
 * credentials and an HMAC-SHA256 signature over method, path, body, timestamp and credential. The
 * error test checks how non-success status codes become Response objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Services;
using Prirotix.Mobile.Core.Services.DataManagement;
using SQLite;
using Xunit;

namespace TalroNor.Mobile.Tests
{
    // 014: the Prirotix login, the signed requests that follow it, and how server errors come back.
    public class PrirotixCoreTests : IDisposable
    {
        const string ServerUrl = "http://localhost:5123";

        /// <summary>
        /// A new file name for each test instance, so no two tests share the offline database.
        /// </summary>
        readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"prirotix-{Guid.NewGuid():N}.db3");
        readonly List<(HttpRequestMessage Request, string Body)> _requests = new List<(HttpRequestMessage, string)>();
        /// <summary>
        /// Set by each test before its first call and read by Handler on every request, so a test
        /// can change the answer between calls.
        /// </summary>
        Func<HttpRequestMessage, HttpResponseMessage> _reply;
        readonly DataClient _dataClient;

        public PrirotixCoreTests()
        {
            var settings = DispatchProxy.Create<IApplicationSettings, Settings>();
            ((Settings)(object)settings).PrirotixUrl = ServerUrl;

            _dataClient = new DataClient(new HttpService(new Handler(this)), new Sqlite(_databasePath), settings);
            // Tables are created up front because the login test reads the user settings back from
            // SQLite through UserData.
            new CacheManager(_dataClient).CreateOfflineTables();
        }

        public void Dispose()
        {
            // The connection is closed before the delete, so the file is no longer held open by
            // it.
            _dataClient.OfflineDB.Close();
            File.Delete(_databasePath);
        }

        [Fact]
        public async Task LoginSendsTheAppTokenAndLaterCallsAreSignedWithItsCredentials()
        {
            var userData = new UserData(_dataClient);
            // Any path ending in /login gets a full session with key id, secret and security
            // token, and every other request gets a bare success.
            _reply = r => Json(HttpStatusCode.OK, r.RequestUri.AbsolutePath.EndsWith("/login")
                ? "{\"success\":true,\"data\":{\"id\":\"7\",\"name\":\"Ann\",\"access_key_id\":\"AK1\",\"secret\":\"s3cret\",\"security_token\":\"ST\",\"callsign\":\"A1\",\"task_id\":3}}"
                : "{\"success\":true}");

            var login = await userData.Login("ann", "pw");
            // The login result is handed to ProcessPrirotixLoginResponse before ChangeCallSign,
            // whose request the test then finds signed with the returned key id, secret and token.
            userData.ProcessPrirotixLoginResponse(login);
            var change = await userData.ChangeCallSign("B2");

            Assert.True(change.Success);
            Assert.Equal("B2", userData.GetUserSettingsFromSqlite().CallSign);

            // _requests keeps the order of sending: entry 0 is the login and entry 1 is the
            // call-sign change.
            var (loginRequest, loginBody) = _requests[0];
            Assert.Equal($"{ServerUrl}/api/v2/login", loginRequest.RequestUri.ToString());
            Assert.Equal("username=ann&password=pw", loginBody);
            Assert.True(loginRequest.Headers.Contains("x-rhod-app-token"));
            Assert.False(loginRequest.Headers.Contains("x-auth-signature"));

            var (request, body) = _requests[1];
            string Header(string name) => request.Headers.GetValues(name).Single();
            Assert.Equal($"{ServerUrl}/api/v2/user", request.RequestUri.ToString());
            Assert.Equal("ST", Header("x-rhod-security-token"));
            Assert.Equal("AK1", Header("x-rhod-credential"));
            var timestamp = Header("x-rhod-timestamp");
            // The timestamp is in Unix milliseconds and must fall within the minute before this
            // check.
            Assert.InRange(long.Parse(timestamp), DateTimeOffset.Now.AddMinutes(-1).ToUnixTimeMilliseconds(), DateTimeOffset.Now.ToUnixTimeMilliseconds());
            // The text to sign, rebuilt here: method, path, form body, then the timestamp and
            // credential headers, joined with \n.
            var signed = $"POST\n/api/v2/user\n{body}\nx-rhod-timestamp: {timestamp}\nx-rhod-credential: AK1";
            // HMAC-SHA256 keyed with the UTF-8 bytes of the secret from the login reply, written
            // as lowercase hex, so it matches only if the client signed exactly the text above.
            var expected = Convert.ToHexString(new HMACSHA256(Encoding.UTF8.GetBytes("s3cret")).ComputeHash(Encoding.UTF8.GetBytes(signed))).ToLowerInvariant();
            Assert.Equal(expected, Header("x-auth-signature"));
            Assert.Equal("action=updateCallsign&callsign=B2", body);
        }

        [Fact]
        public async Task ServerErrorsComeBackAsUnsuccessfulResponses()
        {
            // A JSON error body on 400: its success flag and message are read into the response.
            _reply = r => Json(HttpStatusCode.BadRequest, "{\"success\":false,\"message\":\"no such incident\"}");
            var parsed = await _dataClient.PostAsync<Response<RespondersList>>("incident", new Dictionary<string, string> { { "action", "getOtherResponders" } });
            Assert.False(parsed.Success);
            Assert.Equal("no such incident", parsed.Message);

            // A body that is not JSON on 500: the raw text becomes the Message.
            _reply = r => new HttpResponseMessage(HttpStatusCode.InternalServerError) { Content = new StringContent("boom") };
            var raw = await _dataClient.PostAsync<Response<object>>("user", new Dictionary<string, string> { { "action", "updateStatus" } });
            Assert.False(raw.Success);
            Assert.Equal("boom", raw.Message);

            // On 401 the Message is Unauthorized, not the body's own message.
            _reply = r => Json(HttpStatusCode.Unauthorized, "{\"success\":false,\"message\":\"expired\"}");
            var unauthorized = await _dataClient.PostAsync<Response>("user", new Dictionary<string, string>());
            Assert.Equal("Unauthorized", unauthorized.Message);
        }

        static HttpResponseMessage Json(HttpStatusCode status, string json)
            => new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") };

        class Handler : HttpMessageHandler
        {
            readonly PrirotixCoreTests _test;

            public Handler(PrirotixCoreTests test) => _test = test;

            /// <summary>
            /// The body is read before answering because the tests assert on the exact form text
            /// once the call has returned.
            /// </summary>
            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                _test._requests.Add((request, await request.Content.ReadAsStringAsync()));
                return _test._reply(request);
            }
        }

        // Settings holding only the Prirotix server; every other member reads as its default.
        public class Settings : DispatchProxy
        {
            public string PrirotixUrl;

            /// <summary>
            /// DispatchProxy routes every IApplicationSettings member here. Matching is by accessor
            /// name alone, so any setter falls to the default branch and stores nothing.
            /// </summary>
            protected override object Invoke(MethodInfo method, object[] args)
            {
                if (method.Name == "get_PrirotixUrl")
                {
                    return PrirotixUrl;
                }

                // Activator.CreateInstance gives a value type its zero value, such as false or 0.
                // Void is left out because it cannot be instantiated, so void calls return null.
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }
    }
}
