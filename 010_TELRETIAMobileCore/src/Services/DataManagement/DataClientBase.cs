#region

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Services.DataManagement;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Results;
using Melberel.DataSync.Core;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO;
using ServiceStack;
using SQLite;

#endregion

namespace TELRETIA.Mobile.Core.Services.DataManagement
{
    /// <summary>
    /// Data client base class.
    /// </summary>
    /// <remarks>
    /// Derived types must provide (as needed) constructors appropriate for IOC creation of each object.
    /// </remarks>
    public abstract class DataClientBase : IDataClientBase
    {
        #region Public Methods
        /// <summary>
        /// Found on https://docs.servicestack.net/sqlite-orm#ado-net-provider-usage-examples<br/>
        /// It could happen that the Tables are missing columns.<br/>
        /// For example, TELRETIA Mobile Connect might have an old local DB (user never installed a newer version)<br/>
        /// and the new version of the application might want to insert a new column into the local DB and if missing,<br/>
        /// it will cause an exception.<br/>
        /// <br/>
        /// With this method, the table will be compared and if missing it will create a new table.<br/>
        /// <br/>
        /// </summary>
        /// <typeparam name="TTable"></typeparam>
        public void EnsureTableIsMigrated<TTable>()
            where TTable : class, new()
        {
            // The table name defaults to the class name and is replaced by the Table attribute's
            // name when one is present, so the raw query and the schema lookup hit the same table
            // that SQLite-net maps.
            var type = typeof(TTable);
            var tableName = typeof(TTable).Name;

            // Check if type has Table Attribute with a different name
            if (type.GetCustomAttributes().OfType<TableAttribute>().FirstOrDefault() != null)
            {
                tableName = type.GetCustomAttributes().OfType<TableAttribute>().FirstOrDefault().Name;
            }

            var currentTableInfo = OfflineDB.GetTableInfo(tableName);

            // An empty column list means the table does not exist yet, so it is created and there
            // is nothing to migrate.
            if (currentTableInfo == null || currentTableInfo.Count == 0)
            {
                OfflineDB.CreateTable<TTable>();
                return;
            }

            // The schema counts as current only when the column count matches and every mapped
            // column name exists; a renamed column or an extra column on disk both force a
            // rebuild.
            var mapping = OfflineDB.GetMapping<TTable>();
            if (mapping.Columns.Count() == currentTableInfo.Count && mapping.Columns.All(x =>
                    currentTableInfo.Any(y => y.Name == x.Name)))
            {
                return;
            }

            // Rows are read before the drop so they can be written back; columns that no longer
            // exist in the model are lost, and new columns take their defaults.
            var items = OfflineDB.Query<TTable>($"SELECT * FROM [{tableName}]");

            // Drop and Re-create
            OfflineDB.DropTable<TTable>();
            OfflineDB.CreateTable<TTable>();

            // Reinsert values (users don't want to lose the data on a local DB migration)
            if (items?.Count > 0)
            {
                // InsertAll runs only when rows were read, so an empty table is simply recreated.
                OfflineDB.InsertAll(items);
            }
        }


        /// <summary>
        /// Sends an HTTP POST request to the Service URL and gets back the response.
        /// If the Service URL requires authentication then the required authentication headers are applied to the HTTP POST request.
        /// The HTTP POST request headers can be altered in the component response action if necessary.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <param name="requestDto">Request DTO to send to the Service.</param>
        /// <returns>Service response.</returns>
        public TResponse Create<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class
        {
            // All verbs go through ExecuteRequest, so auth failures, timeouts and 5xx errors
            // return a default response instead of throwing.
            return ExecuteRequest(relativeOrAbsoluteUrl, url => SharedRestClient.Post<TResponse>(url, requestDto));
        }

        /// <summary>
        /// Asynchronously sends an HTTP POST request to the Service URL and gets back the response.
        /// If the Service URL requires authentication then the required authentication headers are applied to the HTTP POST request.
        /// The HTTP POST request headers can be altered in the component response action if necessary.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <param name="requestDto">Request DTO to send to the Service.</param>
        /// <returns>Service response.</returns>
        public async Task<TResponse> CreateAsync<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class
        {
            return await ExecuteRequestAsync(relativeOrAbsoluteUrl, async url => await SharedRestClient.PostAsync<TResponse>(url, requestDto));
        }

        /// <summary>
        /// Sends an HTTP GET request to the service URL and gets back the response.
        /// If the Service requires authentication using the required authentication headers are applied to the HTTP GET request.
        /// The HTTP GET request headers can be altered in the component response action if necessary.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <returns>Service response.</returns>
        public TResponse Get<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage = true) where TResponse : class
        {
            return ExecuteRequest(relativeOrAbsoluteUrl, url => SharedRestClient.Get<TResponse>(url),
                showServerIsUnavailablePage);
        }

        public TResponse Get<TResponse, TRequest>(TRequest request, string relativeOrAbsoluteUrl) where TResponse : class
        {
            // The request object is flattened into a query string and appended with "?", so the
            // URL passed in must not already carry one.
            var queryString = global::Common.Mobile.Core.Services.DataManagement.QueryStringHelper.ToQueryString(request);

            return this.Get<TResponse>(relativeOrAbsoluteUrl + "?" + queryString);
        }

        /// <summary>
        /// Asynchronously sends an HTTP GET request to the service URL and gets back the response.
        /// If the Service requires authentication using the required authentication headers are applied to the HTTP GET request.
        /// The HTTP GET request headers can be altered in the component response action if necessary.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <returns>Service response.</returns>
        public async Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage = true) where TResponse : class
        {
            return await this.GetAsync<TResponse>(relativeOrAbsoluteUrl, showServerIsUnavailablePage, CancellationToken.None);
        }

        /// <summary>
        /// Asynchronously sends an HTTP GET request to the service URL and gets back the response.
        /// If the Service requires authentication using the required authentication headers are applied to the HTTP GET request.
        /// The HTTP GET request headers can be altered in the component response action if necessary.
        ///  (with a cancellation token to be able to cancel the operation)
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <returns>Service response.</returns>
        public async Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl, bool showServerIsUnavailablePage, CancellationToken cancellationToken) where TResponse : class
        {
            return await ExecuteRequestAsync(relativeOrAbsoluteUrl, async url => await SharedRestClient.GetAsync<TResponse>(url, cancellationToken), showServerIsUnavailablePage);
        }

        public async Task<TResponse> GetAsync<TResponse, TRequest>(TRequest request, string relativeOrAbsoluteUrl) where TResponse : class
        {
            var queryString = global::Common.Mobile.Core.Services.DataManagement.QueryStringHelper.ToQueryString(request);

            return await this.GetAsync<TResponse>(relativeOrAbsoluteUrl + "?" + queryString);
        }

        /// <summary>
        /// Sends an HTTP PUT request to the service URL and gets back the response.
        /// If the Service requires authentication using the required authentication headers are applied to the HTTP PUT request.
        /// The HTTP PUT request headers can be altered in the component response action if necessary.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <param name="requestDto">Request DTO to send to the Service.</param>
        /// <returns>Service response.</returns>
        public TResponse Update<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class
        {
            return ExecuteRequest(relativeOrAbsoluteUrl, url => SharedRestClient.Put<TResponse>(url, requestDto));
        }

        /// <summary>
        /// Asynchronously sends an HTTP PUT request to the Service URL.
        /// Adds an authentication header to the headers collection.
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <param name="relativeOrAbsoluteUrl">Service relative or absolute URL.</param>
        /// <param name="requestDto">Request DTO to send to the Service.</param>
        /// <returns>Service response.</returns>
        public async Task<TResponse> UpdateAsync<TResponse>(string relativeOrAbsoluteUrl, object requestDto) where TResponse : class
        {
            return await ExecuteRequestAsync(relativeOrAbsoluteUrl, async url => await SharedRestClient.PutAsync<TResponse>(url, requestDto));
        }

        public bool TableExists<T>() where T : class
        {
            return TableExists(typeof(T));
        }

        public bool TableExists(Type table)
        {
            try
            {
                // Any exception, including a type SQLite-net cannot map, is reported as a missing
                // table rather than thrown.
                var tableMapping = this.OfflineDB.GetMapping(table);

                if (tableMapping != null)
                {
                    var query = "SELECT name FROM sqlite_master WHERE type='table' AND name=?";
                    var result = OfflineDB.ExecuteScalar<string>(query, tableMapping.TableName);
                    return !string.IsNullOrEmpty(result);
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        public async Task LogoutMelberelOidcAsync()
        {
            var settings = this.OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();

            // The settings row is read without a null check, so this expects authentication
            // settings to be stored before logout.
            if (settings.AuthenticationMode == "MELBEREL")
            {
                var authorizationInfo = this.OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();

                // The OIDC client is built per call from the factory so it picks up the current
                // configuration.
                var oidcClient = await _oidcClientFactory().GetOidcClientAsync();

                var result = await oidcClient.LogoutAsync(new LogoutRequest()
                {
                    IdTokenHint = authorizationInfo?.IdToken,
                });
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Sends diagnostic data to Telretia Server
        /// </summary>
        /// <returns></returns>
        protected async Task SendDiagnosticDataAsync(string relativeUrl)
        {
            using (var compressedBinary = new MemoryStream())
            {
                // leaveOpen is true so the archive can be disposed, which writes the zip
                // directory, while the memory stream stays readable for upload.
                using (var zip = new ZipArchive(compressedBinary, ZipArchiveMode.Create, true))
                {
                    // The archive holds one entry, a backup copy of the local database, rather
                    // than the live file that may be in use.
                    var zipEntry = zip.CreateEntry("Telretia.db3");

                    using (var zippedFile = zipEntry.Open())
                    {
                        using (var databaseBackup = await _sqlite.GetDatabaseBackupAsync())
                        {
                            databaseBackup.CopyTo(zippedFile);
                        }
                    }
                }

                // Reset the stream si we can read from the first position
                compressedBinary.Position = 0;

                // Gets an absolute URL from the relative one
                var url = GetUrl(relativeUrl);

                // Uploads the data
                await _sharedRestClient.UploadAsync(url, compressedBinary);
            }
        }

        /// <summary>
        /// So we can know if the device is active before trying to use this client.
        /// LastActivityDateTime should only reset once an actual API is called from this client exclusively
        /// </summary>
        protected DateTime _lastActivityDateTime;

        /// <summary>
        /// A locking technique to ensure only a single request to refresh the token is made at a time[REFRESH]
        /// </summary>
        protected readonly object _refreshTokenRequestLock = new object();

        /// <summary>
        /// Returns authorization header V1 or V2 (anonymous header) depending on what's available for the current application session
        /// </summary>
        //  Warning: It needs to happen before the Shared Rest client made the request. V1 and V2 headers are exclusive.
        protected virtual void IncludeSessionHeader(HttpRequestMessage request)
        {
            // Every outgoing request, anonymous or not, counts as activity for the idle timeout.
            ResetIdleTimeout(request);

            // Anonymous URLs get their Authorization header cleared so a stale token is never sent
            // with them; OnBeforeRequest still fires in both branches.
            if (IsAnonymousUrl(request.RequestUri))
            {
                request.Headers.Authorization = null;
                OnBeforeRequest?.Invoke(this, request);
                return;
            }

            // AuthorizationHeader may refresh the token synchronously, and Parse throws if it
            // yields an empty string.
            request.Headers.Authorization = AuthenticationHeaderValue.Parse(this.AuthorizationHeader);
            OnBeforeRequest?.Invoke(this, request);
        }

        /// <summary>
        /// Executes the idle timeout function
        /// </summary>
        /// <returns>Returns true to stop</returns>
        protected abstract bool ExecuteIdleTimeout();

        /// <summary>
        /// Keep-Alive
        /// </summary>
        /// <returns>Establish if the session needs a handshake (From the server)</returns>
        public abstract bool KeepSessionAlive();

        /// <summary>
        /// Generates default response object
        /// </summary>
        /// <typeparam name="TResponse">Response type to return after executing the service request.</typeparam>
        /// <returns></returns>
        protected TResponse CreateDefaultResponse<TResponse>()
        {
            // Stream and HttpWebResponse have no usable default instance, so null is returned for
            // them; every other response type needs a public parameterless constructor.
            if (typeof(TResponse).Equals(typeof(Stream))
                || typeof(TResponse).Equals(typeof(HttpWebResponse)))
            {
                return default;
            }

            return (TResponse)Activator.CreateInstance(typeof(TResponse));
        }

        /// <summary>
        /// This resets the idle timeout tracking clock
        /// </summary>
        protected void ResetIdleTimeout(HttpRequestMessage request = null)
        {
            _lastActivityDateTime = DateTime.Now;
        }

        protected bool IsWebApiUrl(string relativeOrAbsoluteUrl)
        {
            return relativeOrAbsoluteUrl.Contains(DEFAULT_WEBAPI_URL_PREFIX);
        }

        /// <summary>
        /// Executes a timebased keep-alive call to the server
        /// </summary>

        protected void ExecuteKeepSessionAlivePingPong()
        {
            // The keep-alive runs on a background task so the timer callback is not blocked;
            // activity is only bumped when the server confirms the session.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                if (KeepSessionAlive())
                {
                    _lastActivityDateTime = DateTime.Now;
                }
            });
        }

        protected async Task<AuthorizationInfoModel> RefreshToken(AuthorizationInfoModel session)
        {
            var refreshResult = await RefreshToken(session.RefreshToken);

            // On a failed refresh the old, expired session is returned unchanged, so callers keep
            // sending the expired token.
            if (refreshResult.IsError)
            {
                return await Task.FromResult(session);
            }

            // Copy the new data to the cached session
            session = new AuthorizationInfoModel
            {
                AccessToken = refreshResult.AccessToken,
                IdToken = refreshResult.IdentityToken,
                IsAuthorized = true,
                RefreshToken = refreshResult.RefreshToken,
                Expiration = refreshResult.AccessTokenExpiration.ToUniversalTime(),
            };

            // The table is dropped and recreated so exactly one session row exists and
            // FirstOrDefault always reads the newest one.
            this.OfflineDB.DropTable<AuthorizationInfoModel>();
            this.OfflineDB.CreateTable<AuthorizationInfoModel>();
            this.OfflineDB.Insert(session);

            return await Task.FromResult(session);
        }

        protected async Task<RefreshTokenResult> RefreshToken(string refreshToken)
        {
            var oidcClient = await _oidcClientFactory().GetOidcClientAsync();

            var refreshResult = await oidcClient.RefreshTokenAsync(refreshToken);

            return refreshResult;
        }

        /// <summary>
        /// Checks if the current Melberel session needs to refresh its AccessToken and if it does then it
        /// automatically refreshes it for you
        /// </summary>
        /// <returns></returns>
        protected string GetAuthorizationHeaderForMelberelAuthorization()
        {
            var authorizationInfo = this.OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();

            if (authorizationInfo != null)
            {
                // Expiration is stored in UTC by RefreshToken and compared here in local time
                // against the local clock.
                if (authorizationInfo.Expiration.ToLocalTime() < DateTime.Now)
                {
                    // Thread-Safety
                    lock (_refreshTokenRequestLock)
                    {
                        // The row is read again inside the lock so a thread that waited does not
                        // refresh a token another thread has already replaced.
                        authorizationInfo = this.OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();

                        if (authorizationInfo.Expiration.ToLocalTime() < DateTime.Now)
                        {
                            // Refreshes the access token without asynchronisim
                            var expiredSession = authorizationInfo;
                            authorizationInfo = Task.Run(() => this.RefreshToken(expiredSession)).GetAwaiter().GetResult();
                        }
                    }
                }

                return $"Bearer {authorizationInfo.AccessToken}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks whether the request URL can be called without an authorization header
        /// </summary>
        protected bool IsAnonymousUrl(Uri requestUri)
        {
            // Any URL without the API prefix, case-insensitively, is treated as anonymous, so only
            // API calls get an auth header.
            var url = requestUri.ToString().ToLower();

            if (!url.Contains(ApiUrlPrefix))
            {
                return true;
            }

            if (AnonymousUrls == null || AnonymousUrls.Length == 0)
            {
                return false;
            }

            foreach (var anonymousUrl in AnonymousUrls)
            {
                // An entry ending in "?" matches anywhere in the URL, so query-string endpoints
                // match whatever parameters follow.
                if (anonymousUrl.EndsWith("?") && url.Contains(anonymousUrl.ToLower()))
                {
                    return true;
                }

                // Entries without a trailing slash also match URLs that end with the slash added.
                if (!anonymousUrl.EndsWith("/") && url.EndsWith(anonymousUrl + "/", StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }

                if (url.EndsWith(anonymousUrl, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Executes if an exception is triggered
        /// </summary>
        public EventHandler<Exception> OnException { get; set; }

        /// <summary>
        /// The event occurs right before the request to the server is made.<br/>
        /// Headers are included at this stage.<br/>
        /// Content and other properties can be edited (like RequestUri).<br/>
        /// </summary>
        public event EventHandler<HttpRequestMessage> OnBeforeRequest;

        public OfflineDatabase OfflineDB { get; private set; }

        /// <summary>
        /// Shared rest client for main REST calls
        /// </summary>
        protected IHttpService SharedRestClient
        {
            get
            {
                // The base URI is synced on every access because derived classes may change
                // BaseUri at any time.
                RefreshBaseUri();
                return _sharedRestClient;
            }
        }

        private readonly IHttpService _sharedRestClient;
        protected readonly IDeviceManager _deviceManager;
        protected readonly IAuthenticationManager _authenticationManager;
        protected readonly ICredentialsService _credentialsService;
        protected readonly Func<IOidcClientFactory> _oidcClientFactory;
        private readonly ISQLite _sqlite;
        #endregion

        #region Private Methods
        private TResponse ExecuteRequest<TResponse>(string relativeOrAbsuluteUrl, Func<string, TResponse> request, bool showServerIsUnavailablePage = true)
        {
            // The synchronous call is wrapped in a completed task so both paths share one
            // error-handling routine.
            return ExecuteRequestAsync<TResponse>(relativeOrAbsuluteUrl, url => Task.FromResult(request(url)), showServerIsUnavailablePage).GetAwaiter().GetResult();
        }

        private async Task<TResponse> ExecuteRequestAsync<TResponse>(string relativeOrAbsuluteUrl, Func<string, Task<TResponse>> request, bool showServerIsUnavailablePage = true)
        {
            try
            {
                var url = GetUrl(relativeOrAbsuluteUrl);
                return await request(url);
            }
            catch (HttpServiceException fx) when (fx.StatusCode == HttpStatusCode.Unauthorized)
            {
                _authenticationManager.SetIsAuthenticated(false);
            }
            catch (HttpServiceException fx) when (fx.StatusCode == HttpStatusCode.RequestTimeout)
            {
                this._authenticationManager.SetIsServerUnavailable(true, showServerIsUnavailablePage);
            }
            catch (HttpServiceException fx) when (fx.StatusCode >= HttpStatusCode.InternalServerError &&
                                fx.StatusCode <= HttpStatusCode.HttpVersionNotSupported)
            {
                this._authenticationManager.SetIsServerUnavailable(true, showServerIsUnavailablePage);
            }
            catch (Exception ex)
            {
                // Connection failures are swallowed; other exceptions are rethrown unless an
                // OnException handler is attached.
                if (!IsConnectionFailure(ex, showServerIsUnavailablePage))
                {
                    if (TryHandleException(ex) == false)
                    {
                        throw;
                    }
                }
            }

            return CreateDefaultResponse<TResponse>();
        }

        private bool IsConnectionFailure(Exception ex, bool showServerIsUnavailablePage = true)
        {
            if (ex is WebException fx)
            {
                if (fx.Status == WebExceptionStatus.ConnectFailure || fx.Status == WebExceptionStatus.ConnectionClosed)
                {
                    this._authenticationManager.SetIsServerUnavailable(true, showServerIsUnavailablePage);
                    return true;
                }
            }

            return false;
        }

        private bool TryHandleException(Exception ex)
        {
            if (OnException == null)
            {
                return false;
            }

            OnException(this, ex);

            return true;
        }

        private void RefreshBaseUri()
        {
            if (_sharedRestClient.BaseUri != this.BaseUri)
            {
                _sharedRestClient.BaseUri = this.BaseUri;
            }
        }

        private void InitializeOfflineDatabase(ISQLite sqlite)
        {
            if (sqlite == null)
            {
                throw new ArgumentNullException(nameof(sqlite));
            }

            // The database is opened once per instance; later calls keep the existing connection.
            if (OfflineDB != null)
            {
                return;
            }

            using (var connection = sqlite.GetConnection())
            {
                // The temporary connection is used only to learn the path; FullMutex lets the
                // shared OfflineDatabase be used from several threads.
                OfflineDB = new OfflineDatabase(connection.DatabasePath,
                    SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create | SQLiteOpenFlags.FullMutex | SQLiteOpenFlags.SharedCache);
            }
        }

        private void InitializeIdleTimeout()
        {
            if (_isIdleTimeoutRunning)
            {
                return;
            }

            _isIdleTimeoutRunning = true;

            // The idle check runs every 20 seconds, and the guard flag keeps a second timer from
            // starting.
            this._deviceManager.StartTimer(TimeSpan.FromSeconds(20), ExecuteIdleTimeout);
        }
        #endregion

        #region Constructor
        protected DataClientBase(IHttpService httpClient, ICredentialsService credentialsService, IDeviceManager deviceManager, ISQLite sqlite, IAuthenticationManager authenticationManager, Func<IOidcClientFactory> oidcClientFactory)
        {
            this._credentialsService = credentialsService ?? throw new ArgumentNullException(nameof(credentialsService));
            this._sharedRestClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            this._deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            this._authenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
            this._oidcClientFactory = oidcClientFactory ?? throw new ArgumentNullException(nameof(oidcClientFactory));
            this._sqlite = sqlite;

            // The filter is set before anything else runs so every request goes through the
            // session header logic.
            _sharedRestClient.RequestFilter = IncludeSessionHeader;

            ResetIdleTimeout();

            InitializeOfflineDatabase(sqlite);

            InitializeIdleTimeout();
        }
        #endregion
        public const string DEFAULT_WEBAPI_URL_PREFIX = "/api";
        public const int DEFAULT_IDLE_TIMEOUT_MINUTES = 5;
        public const int DEFAULT_MAXFILESIZE = 1000;
        private bool _isIdleTimeoutRunning;

        #region Abstract / Virtual Implementations

        public virtual int MaximumIdleTimeoutMinutes => DEFAULT_IDLE_TIMEOUT_MINUTES;

        public virtual int MaxFileSize => DEFAULT_MAXFILESIZE;

        /// <summary>
        /// Url of the service. (Including the URL of the host)
        /// </summary>
        public abstract string BaseUri { get; set; }

        public virtual string[] AnonymousUrls { get; } = Array.Empty<string>();

        public virtual string ApiUrlPrefix { get; } = DEFAULT_WEBAPI_URL_PREFIX;

        public abstract string AuthorizationHeader { get; }

        // Task of sending diagnostic data to Telretia Server
        public abstract Task SendDiagnosticDataAsync();

        protected abstract string GetUrl(string relativeOrAbsoluteUrl);

        #endregion
    }
}
