/*
 * Connects the mobile app to the TalroNor web API and supplies credentials for data sync. Each
 * request's authorization comes from the first rows of local OfflineDB tables: MELBEREL mode
 * delegates to the base class, and any other mode builds a session token from the stored user id
 * and session id. GetUrl moves relative web API paths onto an address derived from the shared rest
 * client's base URI. Idle handling pings the server once the idle limit is reached and falls back
 * to a user lookup when the ping endpoint answers 404. The two explicit
 * IDataSyncAuthenticationProvider members hand out the current credentials and renew them, either
 * by refresh token or by logging in again with encrypted credentials.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Portable.DTO;
using IdentityModel.OidcClient.Results;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;

namespace TELRETIA.Mobile.Core.Services.TalroNor.DataManagement
{
    /// <summary>
    ///  The data client class for making requests to the TalroNor Web APIs
    /// </summary>
    public class DataClient : Services.DataManagement.DataClientBase, IDataClient, IDataSyncAuthenticationProvider
    {
        /// <summary>
        /// Scheme word that GetLegacyToken places before the Base64 user and session value.
        /// </summary>
        public const string TELRETIA_MOBILE_AUTH_SCHEME = "TELRETIA-MOBILE-SESSION";
        private const string PingUrl = "/api/ping";
        /// <summary>
        /// Key given to StringHelper.EncryptString for the username and password handed to data
        /// sync. Those values come back through UpdateAuthenticationInfoAsync into LoginAsync with
        /// isEncrypted set.
        /// </summary>
        private const string CredentialsEncryptionKey = "YOUR-16-CHAR-KEY";

        private readonly IApplicationSettings _applicationSettings;
        /// <summary>
        /// Cached idle limit. It stays null while the KeepAlivePing datum is missing or not an
        /// integer, so each later read queries the table again.
        /// </summary>
        private int? _maximumIdleTimoutMinutes;
        
        /// <summary>
        /// Both flags are read from the first stored MobileLogin row and are false when no login is
        /// stored.
        /// </summary>
        public bool HasEnhancedSyncFilters => OfflineDB.Table<MobileLogin>().FirstOrDefault()?.HasEnhancedSyncFilters ?? false;
        public bool HasBolo => OfflineDB.Table<MobileLogin>().FirstOrDefault()?.HasBolo ?? false;
        /// <summary>
        /// The login entry matches exactly the prefix that LoginAsync builds in front of its query
        /// string.
        /// </summary>
        public override string[] AnonymousUrls => new string[]
            {
                "/api/MobileLogin/?",
                "/api/HtmlEmail",
                "/api/systemsetting/authentication?"
            };
        
        public override string AuthorizationHeader
        {
            get
            {
                // Needs a stored AuthenticationSettingsModel row, because an empty table yields
                // null and the mode check then dereferences it.
                AuthenticationSettingsModel authenticationSettings = OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
                
                // Exact, case-sensitive match. Any other value, null included, takes the legacy
                // session token path.
                if (authenticationSettings.AuthenticationMode == "MELBEREL")
                {                   
                    return GetAuthorizationHeaderForMelberelAuthorization();
                }
                else
                {
                    return GetAuthorizationHeaderForOtherAuthorization();
                }
            }
        }
                
        public override int MaximumIdleTimeoutMinutes
        {
            get
            {
                // Example: Data "15" is parsed and cached, and later reads return 15 without a
                // query. With no datum or Data "abc", 5 is returned and nothing is cached.
                if (!_maximumIdleTimoutMinutes.HasValue)
                {
                    Datum datum = OfflineDB.Table<Datum>().FirstOrDefault(p => p.DataType == "KeepAlivePing");
                    
                    if (datum != null && int.TryParse(datum.Data, out int value))
                    {
                        _maximumIdleTimoutMinutes = value;
                    }
                    else
                    {
                        return 5;
                    }
                }

                return _maximumIdleTimoutMinutes.Value;
            }
        }

        public override string BaseUri
        {
            get
            {
                // Settings are loaded before every read and write so both act on the latest stored
                // values.
                _applicationSettings.Load();

                return _applicationSettings.TalroNorUrl;
            }
            set
            {
                _applicationSettings.Load();
                _applicationSettings.TalroNorUrl = value;
                _applicationSettings.Save();
            }
        }

        public DataClient(
            IHttpService restClient,
            IApplicationSettings applicationSettings,
            ICredentialsService credentialsService,
            IDeviceManager deviceManager,
            ISQLite sqlite,
            IAuthenticationManager authenticationManager,
            Func<IOidcClientFactory> oidcClientFactory
            ) : base(restClient, credentialsService, deviceManager, sqlite, authenticationManager, oidcClientFactory)
        {

            _applicationSettings = applicationSettings;
        }

        public async Task<ResponseDTO<MobileLogin>> LoginAsync(string userName, string userPassword, string baseUri, bool isEncrypted = false, CancellationToken cancellationToken = default)
        {
            string iPAddress = "1.1.1.1";
            string iPEndPointUri = baseUri.ToLower().Replace("/cesitalronor", "/cesitalronorwebapi");
            // Null username or password is sent as empty. Both are escaped with
            // Uri.EscapeDataString, and isEncrypted is sent as 1 or 0.
            string serviceMethodUri = "/api/MobileLogin/?"
                 + "username=" + Uri.EscapeDataString(userName ?? string.Empty)
                 + "&password=" + Uri.EscapeDataString(userPassword ?? string.Empty)
                 + "&ipaddress=" + iPAddress
                 + "&isEncrypted=" + (isEncrypted ? "1" : "0");
            // The URL is absolute, so GetUrl passes it through unchanged whenever baseUri starts
            // with "http".
            ResponseDTO<MobileLogin> responseDTO = await GetAsync<ResponseDTO<MobileLogin>>(iPEndPointUri + serviceMethodUri, false, cancellationToken);
            return responseDTO;
        }
        public ResponseDTO<MobileLogout> Logout(string sessionId, int userId)
        {
            var serviceMethodUri = $"/api/logout/?SessionId={sessionId}&UserId={userId}";
            return Get<ResponseDTO<MobileLogout>>(serviceMethodUri, false);
        }
        /// <summary>
        /// Returns true only when ping answers 200. A 404 HttpServiceException switches to
        /// BackwardsCompatiblePing, and any other exception is logged and gives false.
        /// </summary>
        public override bool KeepSessionAlive()
        {
            try
            {
                // A null response counts as failure through the null-conditional comparison.
                HttpResponseMessage response = Get<HttpResponseMessage>(PingUrl, false);  
                return response?.StatusCode == HttpStatusCode.OK;
            }
            catch (HttpServiceException exception) when (exception.StatusCode == HttpStatusCode.NotFound)
            {
                // Fall back for servers that lack the ping endpoint
                return BackwardsCompatiblePing();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        public override async Task SendDiagnosticDataAsync()
        {
            await SendDiagnosticDataAsync("/api/MobileDevice/SendDiagnosticData");
        }

        protected override string GetUrl(string relativeOrAbsoluteUrl)
        {
            string url;
            // Only relative web API paths are rewritten. Absolute URLs and other paths are
            // returned as given.
            if (!relativeOrAbsoluteUrl.StartsWith("http") && IsWebApiUrl(relativeOrAbsoluteUrl))
            {
                if (!SharedRestClient.BaseUri.ToLower().Contains("cesitalronorwebapi"))
                {
                    url = SharedRestClient.BaseUri.ToLower().Replace("/cesitalronor", "/ZENMERELTalroNorWebApi");
                }
                else
                {
                    url = SharedRestClient.BaseUri;
                }

                url += relativeOrAbsoluteUrl;
            }
            else
            {
                url = relativeOrAbsoluteUrl;
            }

            return url;
        }

        /// <summary>
        /// Always returns true. The ping is the only effect, and it runs only when settings are
        /// cached, a user is stored, the app is online and the idle limit is reached.
        /// </summary>
        protected override bool ExecuteIdleTimeout()
        {
            if (SystemSettingsData.CacheStatus != Bases.CacheStatus.CompletedSuccessfully)
            {
                return true;
            }

            CurrentUser user = OfflineDB.Table<CurrentUser>().FirstOrDefault();
            if (user == null)
            {
                return true;
            }
            
            // The cast truncates, so 4.9 idle minutes count as 4. With a limit of 5, an idle time
            // of 7 minutes triggers the ping.
            int idleTime = (int)DateTime.Now.Subtract(_lastActivityDateTime).TotalMinutes;
            if (idleTime >= MaximumIdleTimeoutMinutes)
            {
                // No ping is attempted in offline mode or without connectivity.
                if (DI.Get<IOfflineManager>().IsOfflineMode || !DI.Get<IConnectivity>().IsConnected)
                {
                    return true;
                }

                ExecuteKeepSessionAlivePingPong();
            }

            return true;
        }

        protected override void IncludeSessionHeader(HttpRequestMessage request)
        {
            base.IncludeSessionHeader(request);

            // Requests already sent without authorization, such as anonymous ones, are left as
            // they are.
            if (request.Headers.Authorization == null)
            {
                return;
            }

            AuthenticationSettingsModel authenticationSettings = OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
            if (authenticationSettings.AuthenticationMode != "MELBEREL")
            {
                // A missing login row becomes an unauthenticated placeholder, so the check below
                // clears the header instead of throwing.
                MobileLogin mobileLogin = OfflineDB.Table<MobileLogin>().FirstOrDefault() ?? new MobileLogin { IsAuthenticated = false };                
                mobileLogin.CurrentUser = OfflineDB.Table<CurrentUser>().FirstOrDefault();
                if (!mobileLogin.IsAuthenticated || string.IsNullOrWhiteSpace(mobileLogin.sessionId) ||
                    mobileLogin.CurrentUser == null || !mobileLogin.CurrentUser.Id.HasValue)
                {
                    request.Headers.Authorization = null;   // Force it to do anonymousUrl authentication and be redirected to the login page.
                    return;
                }
            }
        }

        private string GetAuthorizationHeaderForOtherAuthorization()
        {
            MobileLogin mobileLogin = OfflineDB.Table<MobileLogin>().FirstOrDefault();
            if (mobileLogin != null)
            {
                mobileLogin.CurrentUser = OfflineDB.Table<CurrentUser>().FirstOrDefault();
                if (mobileLogin.CurrentUser != null)
                {
                    return GetLegacyToken(mobileLogin);
                }
            }

            // Gives an empty string when no login or no current user is stored.
            return string.Empty;
        }

        private string GetLegacyToken(MobileLogin mobileLogin)
        {
            // Example: user id 42 and session "abc" give "42:abc". It is encoded as UTF-16 bytes
            // (Encoding.Unicode), then Base64, then prefixed with the scheme and a space.
            var authorizationValue = $"{mobileLogin.CurrentUser.Id}:{mobileLogin.sessionId}";
            authorizationValue = Convert.ToBase64String(Encoding.Unicode.GetBytes(authorizationValue));
            return $"{TELRETIA_MOBILE_AUTH_SCHEME} {authorizationValue}";
        }

        /// <summary>
        /// Treats a 200 for the stored user's record as proof that the session is alive. With no
        /// stored user it returns false without sending a request.
        /// </summary>
        private bool BackwardsCompatiblePing()
        {
            try
            {
                CurrentUser user = OfflineDB.Table<CurrentUser>().FirstOrDefault();

                if (user != null)
                {
                    string serviceMethodUri = $"/api/user/?Id={user.Id}";
                    var response = Get<HttpResponseMessage>(serviceMethodUri, false);

                    return response?.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        async Task IDataSyncAuthenticationProvider.UpdateAuthenticationInfoAsync(DataSyncAuthenticationInfo authenticationInfo)
        {
            // If we have a refresh token, then we should use it to get a new authentication, otherwise login with credentials
            if (!string.IsNullOrWhiteSpace(authenticationInfo.RefreshToken))
            {
                RefreshTokenResult refreshTokenResult = await RefreshToken(authenticationInfo.RefreshToken);

                // On a refresh error the info is left unchanged, so the caller keeps the old
                // token.
                if (!refreshTokenResult.IsError)
                {
                    // The token is stored with the Bearer scheme, and the rotated refresh token
                    // replaces the old one for the next renewal.
                    authenticationInfo.Token = $"Bearer {refreshTokenResult.AccessToken}";
                    authenticationInfo.RefreshToken = refreshTokenResult.RefreshToken;
                }
            }
            else
            {
                // The credentials were encrypted and then URL-encoded by
                // GetCurrentAuthenticationInfoAsync. URL-decoding here undoes only the URL
                // encoding, isEncrypted tells LoginAsync the values are still encrypted, and
                // LoginAsync escapes them again for the query.
                ResponseDTO<MobileLogin> responseDTO = await LoginAsync(WebUtility.UrlDecode(authenticationInfo.Username), WebUtility.UrlDecode(authenticationInfo.Password), _applicationSettings.TalroNorUrl, true);
                MobileLogin mobileLogin = responseDTO?.Results?.FirstOrDefault();

                // The token changes only when the login returns a user. Otherwise the previous
                // token stays.
                if (mobileLogin != null && mobileLogin.CurrentUser != null)
                {
                    authenticationInfo.Token = GetLegacyToken(mobileLogin);
                }
            }
        }

        async Task<DataSyncAuthenticationInfo> IDataSyncAuthenticationProvider.GetCurrentAuthenticationInfoAsync()
        {
            AuthenticationSettingsModel authenticationSettings = OfflineDB.Table<AuthenticationSettingsModel>().FirstOrDefault();
            // The non-MELBEREL branch returns encrypted, URL-encoded credentials so
            // UpdateAuthenticationInfoAsync can log in again. Its token is empty when no login is
            // stored.
            if (authenticationSettings.AuthenticationMode != "MELBEREL")
            {
                string encryptedUsername = StringHelper.EncryptString(await _credentialsService.GetUsernameAsync(), CredentialsEncryptionKey);
                encryptedUsername = WebUtility.UrlEncode(encryptedUsername);
                string encryptedPassword = StringHelper.EncryptString(await _credentialsService.GetPasswordAsync(), CredentialsEncryptionKey);
                encryptedPassword = WebUtility.UrlEncode(encryptedPassword);

                return new DataSyncAuthenticationInfo
                {
                    Username = encryptedUsername,
                    Password = encryptedPassword,
                    Token = GetAuthorizationHeaderForOtherAuthorization()
                };
            }
            else
            {
                // The MELBEREL branch needs a stored AuthorizationInfoModel row, since its refresh
                // token is read without a null check.
                AuthorizationInfoModel authorizationInfo = OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();

                return new DataSyncAuthenticationInfo
                {
                    Token = GetAuthorizationHeaderForMelberelAuthorization(),
                    RefreshToken = authorizationInfo.RefreshToken
                };
            }
        }
    }
}
