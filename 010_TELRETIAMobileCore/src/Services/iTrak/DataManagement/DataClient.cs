/*
 * Connects the app to the iTrak web API: login, logout, keep-alive and URL validation calls, plus
 * the idle-timeout check. The server address lives in application settings, while idle timeout and
 * upload limits come from GlobalSettings rows in the offline SQLite database. The authorization
 * header comes from the stored authentication mode: a Melberel header, or the legacy "Bearer"
 * token from the authentication manager. The same header and a fresh login are handed to the
 * data-sync layer through the explicit IDataSyncAuthenticationProvider members.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using SQLite;

namespace TELRETIA.Mobile.Core.Services.iTrak.DataManagement
{
    public class DataClient : DataClientBase, IDataClient
    {
        readonly IApplicationSettings _applicationSettings;

        public override string[] AnonymousUrls => new string[] { "/api/v1/auth", "/api/v1/auth/settings", "/api/v1/validation" };
        /// <summary>
        /// Queries the offline database on every read, so a change of authentication mode takes
        /// effect without restarting. A missing settings row, or any mode other than "MELBEREL",
        /// falls back to the legacy bearer token.
        /// </summary>
        public override string AuthorizationHeader
        {
            get
            {

                AuthenticationSettingsModel authenticationSettings = ((SQLiteConnection)OfflineDB).Table<AuthenticationSettingsModel>().FirstOrDefault();

                if (authenticationSettings?.AuthenticationMode == "MELBEREL")
                {
                    return GetAuthorizationHeaderForMelberelAuthorization();
                }
                else
                {
                    return GetLegacyToken(_authenticationManager.Token);
                }
            }
        }

        /// <summary>
        /// Has no backing field. Every get reloads settings, and every set loads, changes and saves
        /// them, so the value survives restarts.
        /// </summary>
        public override string BaseUri
        {
            get
            {
                _applicationSettings.Load();

                return _applicationSettings.ITrakUrl;
            }

            set
            {
                _applicationSettings.Load( );

                _applicationSettings.ITrakUrl = value;
                _applicationSettings.Save( );
            }
        }

        const string PingUrl = "/api/v1/auth/keepalive";
        int? _maximumIdleTimoutMinutes = null;

        /// <summary>
        /// AutoLogoffTimeout is divided by 60 with integer division: 300 gives 5, while 59 gives 0
        /// and falls to the default. Only a usable value is cached in the field. A default result
        /// is not cached, so the table is read again on the next call.
        /// </summary>
        public override int MaximumIdleTimeoutMinutes
        {
            get
            {
                if (_maximumIdleTimoutMinutes == null)
                {
                    GlobalSettings globalSettingsDTO = ((SQLiteConnection)OfflineDB).Table<GlobalSettings>().FirstOrDefault();

                    if (globalSettingsDTO?.AutoLogoffTimeout > 0 && globalSettingsDTO.AutoLogoffTimeout / 60 > 0)
                        _maximumIdleTimoutMinutes = globalSettingsDTO.AutoLogoffTimeout / 60;
                    else
                        return 5; // return default timout of 5 mins if there is no timeout found, global settings is null, or value is zero.
                }

                return _maximumIdleTimoutMinutes.Value;
            }
        }

        int? _maxFileSize = null;
        /// <summary>
        /// The same caching scheme as the idle timeout: a positive value from GlobalSettings is
        /// kept, and otherwise DEFAULT_MAXFILESIZE is returned without caching.
        /// </summary>
        public override int MaxFileSize
        {
            get
            {
                if (_maxFileSize == null)
                {
                    GlobalSettings globalSettingsDTO = ((SQLiteConnection)OfflineDB).Table<GlobalSettings>().FirstOrDefault();

                    if (globalSettingsDTO?.MaxFileSize > 0)
                        _maxFileSize = globalSettingsDTO.MaxFileSize;
                    else
                        return DEFAULT_MAXFILESIZE; // return default value if there is no maxfilesize found , global settings is null, or value is zero
                }

                return _maxFileSize.Value;
            }
        }

        public DataClient(IHttpService restClient,
            IApplicationSettings applicationSettings,
            ICredentialsService credentialsService,
            IDeviceManager deviceManager,
            ISQLite sqlite,
            IAuthenticationManager authenticationManager, Func<IOidcClientFactory> oidcClientFactory) : base(
            restClient, credentialsService, deviceManager, sqlite, authenticationManager, oidcClientFactory)
        {
            _applicationSettings = applicationSettings;
        }

        /// <summary>
        /// Both 200 and 401 count as logged out. A null response gives false.
        /// </summary>
        public async Task<bool> LogoutAsync()
        {
            string url = GetUrl("/api/v1/auth/logout");

            var response = await GetAsync<HttpResponseMessage>(url, false);
            return response?.StatusCode == HttpStatusCode.OK || response?.StatusCode == HttpStatusCode.Unauthorized;
        }

        public async Task<Response<AuthenticateResponse>> LoginAsync(AuthenticateRequest authenticateRequest)
        {
            string url = GetUrl("/api/v1/auth");

            var response = await CreateAsync<Response<AuthenticateResponse>>(url, authenticateRequest);
            return response;
        }

        /// <summary>
        /// Synchronous ping. Exceptions are logged and reported as false, the same result as a
        /// non-OK status.
        /// </summary>
        public override bool KeepSessionAlive()
        {
            try
            {
                var response = Get<HttpResponseMessage>(PingUrl, false);
                return (response?.StatusCode == HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// The check is built from the url argument and not from BaseUri, so a server address can
        /// be tested before it is saved.
        /// </summary>
        public async Task<bool> ValidateURLAsync(string url, System.Threading.CancellationToken cancellationToken = default)
        {
            string validationUrl = $"{url}/api/v1/validation";

            var response = await GetAsync<HttpResponseMessage>(validationUrl, true, cancellationToken);
            return response?.StatusCode == HttpStatusCode.OK;
        }

        public override Task SendDiagnosticDataAsync()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Only relative paths that IsWebApiUrl accepts get the shared client's base URI prefixed.
        /// Anything starting with "http" is returned unchanged.
        /// </summary>
        protected override string GetUrl(string relativeOrAbsoluteUrl)
        {
            if (!relativeOrAbsoluteUrl.StartsWith("http") && IsWebApiUrl(relativeOrAbsoluteUrl))
            {
                return SharedRestClient.BaseUri + relativeOrAbsoluteUrl;
            }

            return relativeOrAbsoluteUrl;
        }

        
        /// <summary>
        /// Returns true on every path. Its only effect is to mark the user unauthenticated once the
        /// idle limit has passed while online.
        /// </summary>
        protected override bool ExecuteIdleTimeout()
        {
            if (GlobalSettingsData.CacheStatus != CacheStatus.CompletedSuccessfully)
                return true;
            

            // With a null legacy token the header is just "Bearer ". Stripping that prefix leaves
            // an empty string, so no idle check happens before a token exists.
            if (String.IsNullOrWhiteSpace(AuthorizationHeader.Replace("Bearer ", String.Empty)))
                return true;

            var lastActivitySpan = DateTime.Now.Subtract(_lastActivityDateTime);
            if (lastActivitySpan.TotalMinutes > MaximumIdleTimeoutMinutes)
            {
                // Offline mode and lost connectivity both skip the logout, so an idle user is not
                // signed out while the server cannot be reached.
                if (DI.Get<IOfflineManager>().IsOfflineMode || !DI.Get<IConnectivity>().IsConnected)
                    return true;

                _authenticationManager.SetIsAuthenticated(false);
            }

            return true;
        }

        string GetLegacyToken(string token)
        {
            return $"Bearer {token}";
        }
        
        #region IDataSyncAuthenticationProvider

        /// <summary>
        /// Logs in again with the sync layer's stored credentials. If the response has no results,
        /// the token is left unchanged.
        /// </summary>
        async Task IDataSyncAuthenticationProvider.UpdateAuthenticationInfoAsync(DataSyncAuthenticationInfo authenticationInfo)
        {
            var result = await LoginAsync(new AuthenticateRequest
            {
                Username = authenticationInfo.Username,
                Password = authenticationInfo.Password,
            });

            if (result?.Results?.FirstOrDefault() != null)
            {
                authenticationInfo.Token = GetLegacyToken(result.Results[0].Token);
            }
        }

        /// <summary>
        /// Username and password come from the credentials service, and the token is the header as
        /// currently computed, which includes its scheme prefix.
        /// </summary>
        async Task<DataSyncAuthenticationInfo> IDataSyncAuthenticationProvider.GetCurrentAuthenticationInfoAsync()
        {
            var authenticationInfo = new DataSyncAuthenticationInfo();
            authenticationInfo.Username = await _credentialsService.GetUsernameAsync();
            authenticationInfo.Password = await _credentialsService.GetPasswordAsync();
            authenticationInfo.Token = AuthorizationHeader;

            return authenticationInfo;
        }
        #endregion

    }

}
