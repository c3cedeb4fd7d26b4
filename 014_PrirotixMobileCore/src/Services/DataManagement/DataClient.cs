/*
 * Sends every API call for the app as a form-encoded POST and turns transport and HTTP failures
 * into unsuccessful Response objects. The constructor hands a request filter to the shared HTTP
 * service. That filter adds the app token to login calls. All other calls get credential headers
 * and an HMAC-SHA256 signature built from the first PrirotixUserSettings row. The class also opens
 * and owns the OfflineDatabase that the settings services read and write. A user row must exist
 * before a signed request can be made.
 */
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Services.DataManagement;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Core.Interfaces;
using Prirotix.Mobile.Core.Dto;
using Prirotix.Mobile.Core.Models;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SQLite;

namespace Prirotix.Mobile.Core.Services.DataManagement
{
    public class DataClient : IDataClient
    {
        public const string DEV_BASE_URL = "https://dev.incidents.example";
        public const string BASE_URL = "https://incidents.example";
        /// <summary>
        /// Endpoints are appended after this. For example, BASE_URL plus "/api/v2/" plus "login"
        /// ends in "/login", which the filter treats as a login.
        /// </summary>
        public const string API_VERSION = "/api/v2/";
        
        private readonly IHttpService _sharedHttpRestClient;
        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Assigned once, in the constructor; the null check in InitializeOfflineDatabase stops it
        /// from being reopened.
        /// </summary>
        public OfflineDatabase OfflineDB { get; private set; }
 
        public DataClient(IHttpService httpClient, ISQLite sqlite, IApplicationSettings applicationSettings)
        {
            _sharedHttpRestClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
            // The filter reads OfflineDB when a request is sent, and OfflineDB is assigned on the
            // next line, so both are ready before any request can be made.
            _sharedHttpRestClient.RequestFilter = IncludeCommonHeader;
            InitializeOfflineDatabase(sqlite);
        }

        protected IHttpService SharedRestClient => _sharedHttpRestClient;

        /// <summary>
        /// Only HttpServiceException and HttpRequestException are turned into a TResponse with
        /// Success false; any other exception reaches the caller.
        /// </summary>
        public async Task<TResponse> PostAsync<TResponse>(string endpoint, IDictionary<string, string> parameters) where TResponse : Response, new()
        {
            try
            {
                return await ExecuteRequestAsync(endpoint, async url => await SharedRestClient.PostAsync<TResponse>(url, parameters));
            }
            catch (HttpServiceException httpEx)
            {
                TResponse responseException = default(TResponse);
                try
                {
                    // The error message is parsed as the server's JSON error body and cast to the
                    // caller's type. If that throws, the fallback below keeps the raw message.
                    responseException = JsonConvert.DeserializeObject<Response>(httpEx.Message).CastTo<TResponse>();
                }
                catch
                {
                    var tempResponse = new TResponse() { Success = false, Message = httpEx.Message };
                    responseException = tempResponse;
                }

                // Whatever the body said, a 401 is reported with the message "Unauthorized".
                if (httpEx.StatusCode == HttpStatusCode.Unauthorized)
                {
                    responseException.Message = "Unauthorized";
                }

                return responseException;
            }
            catch (HttpRequestException httpReqEx)
            {
                Logger.Log(httpReqEx);
                var tempResponse = new TResponse() { Success = false, Message = httpReqEx.Message };
                return tempResponse;
            }
        }
        /// <summary>
        /// Turns the endpoint into a full URL and passes it to the request delegate.
        /// </summary>
        private async Task<TResponse> ExecuteRequestAsync<TResponse>(string endPoint, Func<string, Task<TResponse>> request)
        {
            var fullApiPath = GetFullApiUrl(endPoint);
            return await request(fullApiPath);
        }

        private string GetFullApiUrl(string endPoint)
        {
            // Builds on the PrirotixUrl setting, else on BASE_URL; DEV_BASE_URL is not used here.
            _applicationSettings.Load();
            // Settings are reloaded on every call, so a changed PrirotixUrl applies to the next
            // request. A blank or whitespace value counts as unset.
            var baseUrl = string.IsNullOrWhiteSpace(_applicationSettings.PrirotixUrl) ? BASE_URL : _applicationSettings.PrirotixUrl;
            return $"{baseUrl}{API_VERSION}{endPoint}";
        }

        private void IncludeCommonHeader(HttpRequestMessage request)
        {
            // Login requests get only the app token and no signature, because no stored
            // credentials exist yet. The match is case-insensitive on the end of the full URI
            // string.
            if (request.RequestUri.ToString().EndsWith("/login", StringComparison.InvariantCultureIgnoreCase))
            {
                if (!request.Headers.Contains("x-rhod-app-token"))
                {
                    request.Headers.TryAddWithoutValidation("x-rhod-app-token", "YOUR_APP_TOKEN");
                }
                return;
            }

            // One Unix millisecond value feeds both the timestamp header and the signed string, so
            // the two stay identical.
            string timestamp = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString();

            // With no stored user, the request goes out without any auth headers.
            var user = OfflineDB.Table<PrirotixUserSettings>().FirstOrDefault();
            if(user == null)
            {
                return;
            }

            // Reads the form body synchronously, for example "action=getAll", because it becomes
            // part of the signed string.
            string parameters = (request.Content as FormUrlEncodedContent).ReadAsStringAsync().Result;

            // Each header is added only if it is not already present, so headers set by the caller
            // are kept.
            if (!request.Headers.Contains("x-rhod-security-token"))
            {
                request.Headers.TryAddWithoutValidation("x-rhod-security-token", user.SecurityToken);
            }
            if (!request.Headers.Contains("x-rhod-credential"))
            {
                request.Headers.TryAddWithoutValidation("x-rhod-credential", user.AccessKeyId);
            }
            if (!request.Headers.Contains("x-rhod-timestamp"))
            {
                request.Headers.TryAddWithoutValidation("x-rhod-timestamp", timestamp ?? "");
            }

            if (!request.Headers.Contains("x-auth-signature"))
            {
                request.Headers.TryAddWithoutValidation("x-auth-signature", CreatePrirotixSignature(user, request, parameters, timestamp));
            }

            if (!request.Headers.Contains("User-Agent"))
            {
                request.Headers.TryAddWithoutValidation("User-Agent", "Prirotix Mobile");
            }
        }

        /// <summary>
        /// Signs five lines joined by "\n": upper-case verb, URL path, form body,
        /// "x-rhod-timestamp: &lt;ms&gt;" and "x-rhod-credential: &lt;key id&gt;". For example:
        /// POST, /api/v2/incident, action=getAll, then the two header lines. The MAC is keyed with
        /// the UTF-8 bytes of the stored secret.
        /// </summary>
        private string CreatePrirotixSignature(PrirotixUserSettings settings, HttpRequestMessage request, string parameters, string timestamp)
        {

            string credential = settings.AccessKeyId;
            string secret = settings.Secret;
            string verb = request.Method.Method.ToUpper();
            // AbsolutePath leaves out the host and the query, so only the path is signed.
            string path = request.RequestUri.AbsolutePath;

            var stringAuth = $"{verb}\n{path}\n{parameters}\nx-rhod-timestamp: {timestamp}\nx-rhod-credential: {credential}";

            var key = Encoding.UTF8.GetBytes(secret);
            HMACSHA256 myhmacsha256 = new HMACSHA256(key);
            byte[] hash = myhmacsha256.ComputeHash(Encoding.UTF8.GetBytes(stringAuth));
            return GetStringFromHash(hash);
        }

        /// <summary>
        /// Writes each byte as two lower-case hex digits, so the 32-byte SHA-256 MAC becomes 64
        /// characters.
        /// </summary>
        private string GetStringFromHash(byte[] hash)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                result.Append(hash[i].ToString("x2"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Opens the platform connection only to learn the database path and disposes it right
        /// away. It then opens its own read-write, create-if-missing connection with full mutex and
        /// shared cache, which is reused for every later query.
        /// </summary>
        private void InitializeOfflineDatabase(ISQLite sqlite)
        {
            if (sqlite == null)
                throw new ArgumentNullException(nameof(sqlite));
            if (OfflineDB != null)
                return;
            using (var db = sqlite.GetConnection())
            {
                OfflineDB = new OfflineDatabase(db.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache);
            }
        }
    }
}
