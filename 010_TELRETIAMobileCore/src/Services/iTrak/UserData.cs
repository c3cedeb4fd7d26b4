/*
 * Caches the signed-in user's data from the primary backend in the offline database and reads it
 * back synchronously for the UI. Login or StartSessionAsync returns an authentication response,
 * and ProcessAuthenticateResponse then clears and refills the user, department, role, property and
 * settings tables and stores the access token. LoadUserData fetches user settings once per
 * process, tracked by the static CacheStatus. LogoutAsync posts device info without a user id,
 * logs out of the backend, raises LoggedOut and then ends either the guard-tour or the OIDC
 * session. The constructor subscribes to Firebase token changes so they reach the server, and
 * Dispose removes that subscription.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO;
using Newtonsoft.Json;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using Xamarin.Forms;
using IUserData = TELRETIA.Mobile.Core.Services.iTrak.IUserData;
using Property = iTrak.Mobile.DTO.Property;
using RolePermission = iTrak.Mobile.DTO.RolePermission;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    /// <summary>
    /// Session and offline user store for the primary backend. The guard-tour backend is reached
    /// through the TalroNor user data and data client only when the cached GuardTourSettings
    /// report HasGuardTour.
    /// </summary>
    public class UserData : BaseData, IUserData
    {
        /// <summary>
        /// Relative route, combined with "/Settings" and "/StartSession" for the GET calls below.
        /// </summary>
        public const string UserUrl = "/api/v1/User";
        /// <summary>
        /// Posted to by SaveMobileDeviceInfoAsync, both when the Firebase token changes and during
        /// logout.
        /// </summary>
        public const string MobileDeviceInfoUrl = "/api/v1/MobileDeviceInfo";
        
        private readonly IApplicationSettings _applicationSettings;
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IAuthenticationManager _authenticationManager;
        /// <summary>
        /// Guard-tour counterparts, used only through their own methods or when cached
        /// GuardTourSettings has HasGuardTour set.
        /// </summary>
        private readonly TELRETIA.Mobile.Core.Services.TalroNor.IUserData _telretiaUserData;
        private readonly TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient _telretiaDataClient;
        private readonly IMessagingCenter _messagingCenter;

        /// <summary>
        /// Event raised when the user has logged out.
        /// </summary>
        public event EventHandler? LoggedOut;

        /// <summary>
        /// Static, so every UserData instance shares it: after one successful LoadUserData, later
        /// calls on any instance return at once.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public UserData(
            IApplicationSettings applicationSettings,
            IDataClient dataClient,
            ICacheManager cacheManager,
            IAuthenticationManager authenticationManager,
            TELRETIA.Mobile.Core.Services.TalroNor.IUserData telretiaUserData,
            TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient telretiaDataClient,
            IMessagingCenter messagingCenter)
        {
            _applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
            _dataClient = dataClient ?? throw new ArgumentNullException(nameof(dataClient));
            _cacheManager = cacheManager ?? throw new ArgumentNullException(nameof(cacheManager));
            _authenticationManager = authenticationManager ?? throw new ArgumentNullException(nameof(authenticationManager));
            _telretiaUserData = telretiaUserData ?? throw new ArgumentNullException(nameof(telretiaUserData));
            _telretiaDataClient = telretiaDataClient ?? throw new ArgumentNullException(nameof(telretiaDataClient));
            _messagingCenter = messagingCenter ?? throw new ArgumentNullException(nameof(messagingCenter));

            // Subscribed with this instance as key; Dispose unsubscribes with the same message
            // name, so both strings must stay equal.
            _messagingCenter.Subscribe<IApplicationSettings>(this, "FirebaseTokenUpdated", HandleFirebaseTokenUpdated);
        }

        public async Task LoadUserData()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            // Marks loading as in progress before the network call, so the shared status can show
            // that a load is under way.
            CacheStatus = CacheStatus.Started;
            try
            {
                var result = await _dataClient.GetAsync<Response<UserSettings>>($"{UserUrl}/Settings");

                //Load UserSettings
                if (result.Results?.Count > 0)
                {
                    // Only a non-empty result replaces the cached settings; a null or empty
                    // Results keeps the old rows and still counts as success below.
                    SaveUserSettingsCache(result.Results);
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // A status that already records success is not downgraded to failure.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }

        }

        /// <summary>
        /// Gets Department information. This call method is called to get information from cache. 
        /// Meant to be called from UI events.
        /// </summary>
        public Department GetDepartment()
        {
            // Returns the first row, or null when no login has stored a department.
            return _dataClient.OfflineDB.Table<Department>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the User information. This call method is called to get information from cache. 
        /// Meant to be called from UI events.
        /// </summary>
        public ITrakUser GetUser()
        {
            // Declared outside the try so the catch can return what was read: null if the user
            // read throws, the user without a department if the department read throws.
            ITrakUser? user = null;
            try
            {
                user = _dataClient.OfflineDB.Table<ITrakUser>().FirstOrDefault();
                if (user is not null)
                {
                    // The department is read from its own table rather than stored with the user
                    // row; this pairing holds because ProcessAuthenticateResponse keeps a single
                    // row in each table.
                    user.Department = _dataClient.OfflineDB.Table<Department>().FirstOrDefault();
                }

                return user;
            }
            catch
            {
                return user;
            }
        }

        public User GetTelretiaUser()
        {
            return _telretiaUserData.GetUser();
        }

        /// <summary>
        /// Gets the UserSettings information. This call method is called to get information from cache. 
        /// Meant to be called from UI events.
        /// </summary>
        public UserSettings GetUserSettings()
        {
            return _dataClient.OfflineDB.Table<UserSettings>().FirstOrDefault();
        }

        /// <summary>
        /// Gets the User GuardTourSettings. This call method is called to get information from cache. 
        /// Meant to be called from UI events.
        /// </summary>
        public GuardTourSettings GetGuardTourSettings()
        {
            // Also drives the branching in EnsureTablesAreMigrated and LogoutAsync; null before
            // any login, which those callers treat as no guard tour.
            return _dataClient.OfflineDB.Table<GuardTourSettings>().FirstOrDefault();
        }

        public async Task<Response<AuthenticateResponse>> Login(AuthenticateRequest authenticateRequest)
        {
            // Stays null when LoginAsync throws, so callers must check for null before using the
            // response.
            Response<AuthenticateResponse> result = null;
            try
            {
                result = await _dataClient.LoginAsync(authenticateRequest);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return result;
        }

        public async Task<ResponseDTO<MobileLogin>?> LoginGuardTourAsync(AuthenticateRequest authenticateRequest, string telretiaUrl)
        {
            try
            {
                // Sets the base address before logging in, so later guard-tour calls on this
                // client go to the same server.
                _telretiaDataClient.BaseUri = telretiaUrl;

                return await _telretiaDataClient.LoginAsync(authenticateRequest.Username, authenticateRequest.Password, telretiaUrl);
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // Failure is logged and reported as null rather than thrown.
                return null;
            }
        }

        public async Task<Response<AuthenticateResponse>> StartSessionAsync()
        {
            Response<AuthenticateResponse> result = null;
            try
            {
                // GET /api/v1/User/StartSession; null on any exception, as in Login.
                result = await _dataClient.GetAsync<Response<AuthenticateResponse>>($"{UserUrl}/StartSession");
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result;
        }

        public async Task<ResponseDTO<MobileLogin>?> StartGuardTourSessionAsync(string telretiaUrl)
        {
            ResponseDTO<MobileLogin>? result = null;
            try
            {
                // The session is started against telretiaUrl, which also becomes the base for later
                // guard-tour calls.
                _telretiaDataClient.BaseUri = telretiaUrl;
                result = await _telretiaUserData.StartMobileSessionAsync();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result;
        }

        public Task ProcessAuthenticateResponse(Response<AuthenticateResponse> authenticateResponse, ResponseDTO<MobileLogin>? guardTourAuthenticateResponse = null)
        {
            // Only a missing response or a null Results list is rejected here, synchronously,
            // before any cached data is deleted.
            if (authenticateResponse?.Results == null)
            {
                throw new ArgumentNullException(nameof(authenticateResponse));
            }

            // The database work runs on the thread pool; exceptions from it surface when the
            // returned task is awaited.
            return Task.Run(async () =>
            {
                // Every table is emptied first so each holds only this login's rows, which the
                // single-row Get methods rely on.
                _dataClient.OfflineDB.DeleteAll<ITrakUser>();
                _dataClient.OfflineDB.DeleteAll<Department>();
                _dataClient.OfflineDB.DeleteAll<RoleAssignment>();
                _dataClient.OfflineDB.DeleteAll<Property>();
                _dataClient.OfflineDB.DeleteAll<PropertyGroup>();
                _dataClient.OfflineDB.DeleteAll<RolePermission>();
                _dataClient.OfflineDB.DeleteAll<GuardTourSettings>();
                _dataClient.OfflineDB.DeleteAll<WatchedListSettings>();

                _dataClient.OfflineDB.Insert(authenticateResponse.Results[0].User);
                _dataClient.OfflineDB.Insert(authenticateResponse.Results[0].User.Department);
                _dataClient.OfflineDB.InsertAll(authenticateResponse.Results[0].RoleAssignments);
                _dataClient.OfflineDB.InsertAll(authenticateResponse.Results[0].Properties);
                _dataClient.OfflineDB.InsertAll(authenticateResponse.Results[0].PropertyGroups);                   

                // Permissions are nested per role assignment and flattened into the RolePermission
                // table emptied above.
                foreach (RoleAssignment roleAssignment in authenticateResponse.Results[0].RoleAssignments)
                {
                    _dataClient.OfflineDB.InsertAll(roleAssignment.Permissions);
                }

                // GuardTourSettings is inserted without a null check, while WatchedListSettings
                // below is inserted only when present.
                _dataClient.OfflineDB.Insert(authenticateResponse.Results[0].GuardTourSettings);

                if (authenticateResponse.Results[0].WatchedListSettings != null)
                {
                    _dataClient.OfflineDB.Insert(authenticateResponse.Results[0].WatchedListSettings);
                }

                // The guard-tour response is processed only when its first result reports
                // HasGuardTour true; a null response or empty Results skips it.
                if (guardTourAuthenticateResponse?.Results?.FirstOrDefault()?.HasGuardTour == true)
                {
                    await _telretiaUserData.ProcessMobileLoginResponse(guardTourAuthenticateResponse);
                }

                // The primary backend's token is stored last, through the same path that replaces
                // any earlier token.
                var authInfo = new AuthorizationInfoModel { AccessToken = authenticateResponse.Results[0].Token };
                ProcessMelberelLoginResponse(authInfo);
            });
        }

        public AuthorizationInfoModel? GetCurrentAuthorizationInfo()
        {
            // Creates the table first so the read has a table to query even before any token is
            // stored; with no row the result is null.
            _dataClient.OfflineDB.CreateTable<AuthorizationInfoModel>();

            return _dataClient.OfflineDB.Table<AuthorizationInfoModel>().FirstOrDefault();
        }

        public void ProcessMelberelLoginResponse(AuthorizationInfoModel authInfo)
        {
            // Dropping and recreating the table removes any previous token, leaving exactly one
            // row.
            _dataClient.OfflineDB.DropTable<AuthorizationInfoModel>();
            _dataClient.OfflineDB.CreateTable<AuthorizationInfoModel>();
            _dataClient.OfflineDB.Insert(authInfo);
        }

        public string GetUserName()
        {
            var user = GetUser();

            // Returns an empty string rather than null when no user is cached.
            return user != null
                ? user.UserName
                : string.Empty;
        }

        public string GetUserFullName()
        {
            var user = GetUser();

            // For FirstName "Jo" and LastName "Kim" this gives "Jo Kim"; an empty string when no
            // user is cached.
            return user != null
                ? $"{user.FirstName} {user.LastName}"
                : string.Empty;
        }

        public Task<ImageSource?> GetUserImageAsync()
        {
            // Always completes at once with null.
            return Task.FromResult<ImageSource?>(null);
        }

        /// <summary>
        /// Guards Dispose so the unsubscribe runs only once, however many times Dispose is called.
        /// </summary>
        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _messagingCenter.Unsubscribe<IApplicationSettings>(this, "FirebaseTokenUpdated");
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void EnsureTablesAreMigrated()
        {
            // Migrates the primary backend's tables first, so the guard-tour check below reads a
            // migrated GuardTourSettings table.
            _dataClient.EnsureTableIsMigrated<ITrakUser>();
            _dataClient.EnsureTableIsMigrated<RolePermission>();
            _dataClient.EnsureTableIsMigrated<Department>();
            _dataClient.EnsureTableIsMigrated<PropertyGroup>();
            _dataClient.EnsureTableIsMigrated<GuardTourSettings>();
            _dataClient.EnsureTableIsMigrated<WatchedListSettings>();

            // Guard-tour tables are migrated only when cached settings say so; before any login
            // nothing is cached, so they are skipped.
            var hasGuardTour = GetGuardTourSettings()?.HasGuardTour ?? false;
            if (hasGuardTour)
            {
                _telretiaUserData.EnsureTablesAreMigrated();
            }
        }

        public async Task<bool> LogoutAsync(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode, bool isServerUnavailable = false, bool isAuthenticated = true)
        {
            // With no connection, offline mode, an unavailable server or no authentication, logout
            // reports success without contacting the server.
            if (!isCurrentlyConnected || isCurrentlyInOfflineMode || isServerUnavailable || !isAuthenticated)
            {
                return true;
            }

            var user = GetUser();
            // Without a cached user name or a current token there is no server session to end, so
            // logout reports failure.
            if (string.IsNullOrWhiteSpace(user?.UserName))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(_authenticationManager.Token))
            {
                return false;
            }

            // Refuses to log out while the cache is downloading; the exception carries a localized
            // warning that the caller must handle.
            if (_cacheManager.IsCacheLoading())
            {
                throw new InvalidOperationException(global::Common.Mobile.Resources.NotificationResources.WarningWaitForCacheToFinishDownloading);
            }

            // The cache status is reset before any network call, even if the logout below then
            // fails.
            _cacheManager.ResetCacheStatus();

            try
            {
                var watchedListSettings = _dataClient.OfflineDB.Table<WatchedListSettings>().FirstOrDefault();
                // Only with both the watched-list license and notifications is the device info
                // re-posted with a null user id, while the session is still valid.
                if (watchedListSettings?.HasWatchedListLicense == true && watchedListSettings?.HasWatchedListNotifications == true)
                {
                    // Reloads settings so the current DeviceId and Firebase token are sent.
                    _applicationSettings.Load();
                    await SaveMobileDeviceInfoAsync(_applicationSettings.DeviceId, _applicationSettings.FirebaseRegistrationToken, null);
                }

                // LoggedOut is raised and the second logout runs only if the backend confirms the
                // logout; otherwise, or on any exception, the result is false.
                var isLoggedOut = await _dataClient.LogoutAsync();
                if (isLoggedOut)
                {
                    LoggedOut?.Invoke(this, EventArgs.Empty);

                    // The guard-tour flag is read from the cache, which logout does not clear.
                    if (GetGuardTourSettings()?.HasGuardTour ?? false)
                    {
                        await _telretiaUserData.LogoutAsync(isCurrentlyConnected, isCurrentlyInOfflineMode, isServerUnavailable, isAuthenticated, false);
                    }
                    else
                    {
                        // OIDC logout runs only when there is no guard tour.
                        await _dataClient.LogoutMelberelOidcAsync();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return false;
        }

        public bool IsUnableToPing(bool isCurrentlyConnected, bool isCurrentlyInOfflineMode)
        {
            if (!isCurrentlyConnected || isCurrentlyInOfflineMode)
            {
                // No ping is expected while disconnected or offline, so this reports false.
                return false;
            }

            // A failed keep-alive call means the server could not be reached.
            return !_dataClient.KeepSessionAlive();
        }

        public async Task SaveMobileDeviceInfoAsync(string deviceId, string firebaseToken, string userId)
        {
            // Whitespace user ids are sent as null; for example GetUserName returns "" when no
            // user is cached, and that becomes null here.
            if (string.IsNullOrWhiteSpace(userId))
            {
                userId = null;
            }
            await _dataClient.CreateAsync<HttpResponseMessage>(MobileDeviceInfoUrl, new MobileDeviceInfoRequest
            {
                DeviceId = deviceId,
                FirebaseToken = firebaseToken,
                UserId = userId
            });
        }

        /// <summary>
        /// Private method for handling updated FirebaseRegistrationTokens.
        /// </summary>
        private void HandleFirebaseTokenUpdated(IApplicationSettings applicationSettings)
        {
            // Blocks the messaging-center callback until the post finishes; the user name comes
            // from the offline cache at that moment.
            SaveMobileDeviceInfoAsync(applicationSettings.DeviceId, applicationSettings.FirebaseRegistrationToken, GetUserName())
                .Wait();
        }

        private void SaveUserSettingsCache(List<UserSettings> settings)
        {
            // When Retry passes 1, the table is dropped and recreated before clearing and
            // inserting; other values only clear and insert.
            Retry(retry =>
            {
                if (retry == 1)
                {
                    _dataClient.OfflineDB.DropTable<UserSettings>();
                    _dataClient.OfflineDB.CreateTable<UserSettings>();
                }
                _dataClient.OfflineDB.DeleteAll<UserSettings>();
                _dataClient.OfflineDB.InsertAll(settings);
            });
        }
    }
}
