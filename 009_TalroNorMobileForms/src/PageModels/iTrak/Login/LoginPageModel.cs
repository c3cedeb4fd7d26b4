/*
 * Backs a login screen: it binds the username, password, remember-username flag and Active
 * Directory domain list, and routes the login command down an offline or an online path. Init runs
 * first and reads the authentication mode (Melberel single sign-on or password), loads domains
 * when password login applies, and sets the authenticated state from a stored token only in
 * offline mode. Offline login checks cache age and compares input with stored credentials, or for
 * Melberel with a stored refresh token. Online login first pushes any pending offline data of the
 * previous user, then authenticates against the main server and, when its settings require it, the
 * guard tour server. ProcessAuthenticateAsync and FinalizeLoginProcess then store credentials,
 * load settings, open the dashboard and load the cache. IsLoginExecuting is both the loading
 * indicator and the guard against starting a second login.
 */
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Utilities;
using iTrak.Mobile.DTO;
using Common.Mobile.Forms.Helpers;
using Plugin.Connectivity.Abstractions;
using Shiny;
using Xamarin.Forms;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Services.iTrak;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using Common.Mobile.Core.Services.DataManagement;
using IdentityModel.OidcClient;
using Common.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Models;
using Melberel.DataSync.Client;
using IUserData = TELRETIA.Mobile.Core.Services.iTrak.IUserData;

namespace TalroNor.Mobile.Forms.PageModels.iTrak.Login
{
    public class LoginPageModel : ITrakBasePageModel, ILoginPageModel
    {

        #region Interface Properties
        /// <summary>
        /// Set true by ExecuteUsernameCompletedCommand and false by the password commands, so the
        /// view can move focus from the username field to the password field.
        /// </summary>
        public bool IsPasswordFocused
        {
            get => _isPasswordFocused;
            set
            {
                _isPasswordFocused = value;
                RaisePropertyChanged(nameof(IsPasswordFocused));
            }
        } 

        /// <summary>
        /// Also notifies IsDomainListVisible so bindings re-read it; the stored visibility value is
        /// only recalculated when IsDomainListVisible itself is assigned.
        /// </summary>
        public bool IsMelberelSecurityEnabled
        {
            get => _isMelberelSecurityEnabled;
            set
            {
                _isMelberelSecurityEnabled = value;
                RaisePropertyChanged(nameof(IsMelberelSecurityEnabled));
                RaisePropertyChanged(nameof(IsDomainListVisible));
            }
        }

        /// <summary>
        /// Showing or hiding the "Logging In" overlay is tied to this flag, so every path that sets
        /// it false also dismisses any loading display, including the "Loading..." one from
        /// ExecuteMelberelSecurityLogin. ExecuteLoginCommand returns early while it is true.
        /// </summary>
        public bool IsLoginExecuting
        {
            get => _isLoginExecuting;
            set
            {
                _isLoginExecuting = value;
                if (_isLoginExecuting)
                {
                    DisplayLoading("Logging In");
                }
                else
                {
                    DismissLoading();
                }
                RaisePropertyChanged(nameof(IsLoginExecuting));
                RaisePropertyChanged(nameof(IsLoginButtonEnabled));
            }
        }

        /// <summary>
        /// Has no backing field; the IsLoginExecuting setter raises its change notification.
        /// </summary>
        public bool IsLoginButtonEnabled => IsLoginExecuting == false;

        public string Username
        {
            get => _username;
            set
            {
                _username = value;
                RaisePropertyChanged(nameof(Username));
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                RaisePropertyChanged(nameof(Password));
            }
        }

        public bool RememberUsername
        {
            get => _rememberUsername;
            set
            {
                _rememberUsername = value;
                RaisePropertyChanged(nameof(RememberUsername));
            }
        }

        public string VersionInfo
        {
            get => _versionInfo;
            set
            {
                _versionInfo = value;
                RaisePropertyChanged(nameof(VersionInfo));
            }
        }

        public string CopyrightYear
        {
            get => _copyrightYear;
            set
            {
                _copyrightYear = value;
                RaisePropertyChanged(nameof(CopyrightYear));
            }
        }

        public string SelectedDomain
        {
            get => _selectedDomain;
            set
            {
                _selectedDomain = value;
                RaisePropertyChanged(nameof(SelectedDomain));
            }
        }
        public bool IsDomainListVisible
        {
            get => _IsDomainListVisible;
            set
            {
                // The stored flag is forced to false while Melberel security is on, so the domain
                // picker never shows for single sign-on, even when true is assigned.
                _IsDomainListVisible = IsMelberelSecurityEnabled == false && value;
                RaisePropertyChanged(nameof(IsDomainListVisible));
            }
        }
        /// <summary>
        /// The default action clears the session user info when in online mode. CancelLoginAsync
        /// invokes it only when LogoutAsync returns true. The public setter lets another action
        /// replace it.
        /// </summary>
        public Action ClearMobileSessionIfOnlineDelegate { get; set; } = delegate
        {
            ZenmerelMobileSession.ClearMobileSessionUserInfoIfOnlineMode();
        };
        /// <summary>
        /// Init fills it through ReplaceRange on the UI thread. The constructor also assigns a
        /// fresh instance.
        /// </summary>
        public Common.Mobile.Forms.Helpers.ObservableRangeCollection<string> DomainList { get; private set; } = new Common.Mobile.Forms.Helpers.ObservableRangeCollection<string>();
        /// <summary>
        /// Exposes the injected user data through the interface as its base type.
        /// </summary>
        IUserDataBase ILoginPageModel.UserData => _userData;

        /// <summary>
        /// All five commands are created in the constructor with GetTapCommand, and each one runs
        /// its handler through Task.Run.
        /// </summary>
        public ICommand LoginCommand { get; private set; }
        public ICommand SettingsCommand { get; private set; }
        public ICommand UsernameCompletedCommand { get; private set; }
        public ICommand PasswordUnfocusedCommand { get; private set; }
        public ICommand PasswordCompleted { get; private set; }
        #endregion

        #region Private Variables
        private readonly IUserData _userData;
        private readonly ICacheManager _cacheManager;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly IGlobalSettingsData _globalSettingsData;
        private readonly IDesignFieldData _designFieldData;
        /// <summary>
        /// Read without the lock for a fast exit and again inside _initLock, so only one Init body
        /// runs at a time; Init clears it in its finally block.
        /// </summary>
        private bool _initIsRunning;
        private readonly object _initLock = new object();
        private bool _isPasswordFocused;
        /// <summary>
        /// Set by Init only when it receives a string dictionary. It is passed to GoToMainDashboard
        /// only on the online path through ProcessAuthenticateAsync; the offline paths navigate
        /// without it.
        /// </summary>
        private IDictionary<string, string> _subjectDetails;
        private bool _isMelberelSecurityEnabled;
        private bool _isLoginExecuting;
        private string _username;
        private string _password;
        private bool _rememberUsername;
        private string _versionInfo;
        private string _copyrightYear;
        /// <summary>
        /// Starts as an empty string and is sent as the Domain of every main-server
        /// AuthenticateRequest, including reauthentication of the previous user.
        /// </summary>
        private string _selectedDomain = string.Empty;
        private bool _IsDomainListVisible;
        #endregion

        #region Constructors
        /// <summary>
        /// Resolves each dependency through DI.Get and chains to the injecting constructor.
        /// </summary>
        public LoginPageModel() : this(
            DI.Get<IUserData>(),
            DI.Get<ICacheManager>(),
            DI.Get<ISystemSettingsData>(),
            DI.Get<IGlobalSettingsData>(),
            DI.Get<IDesignFieldData>())
        {

        }

        public LoginPageModel(IUserData userData, ICacheManager cacheManager, ISystemSettingsData systemSettingsData,
            IGlobalSettingsData globalSettingsData, IDesignFieldData designFieldData)
        {
            _userData = userData;
            _cacheManager = cacheManager;
            _systemSettingsData = systemSettingsData;
            _globalSettingsData = globalSettingsData;
            _designFieldData = designFieldData;

            // Settings must be loaded before SaveUsername and StoredUsername are read below.
            ApplicationSettings.Load();
            //used to not show last used username if SaveUsername is false
            if (!ApplicationSettings.SaveUsername)
            {
                Username = string.Empty;
            }
            // The password is always cleared, so it is never pre-filled on this screen.
            Password = string.Empty;

            RememberUsername = ApplicationSettings.SaveUsername;
            if (ApplicationSettings.SaveUsername) //show last used username if SaveUsername is true
            {
                Username = ApplicationSettings.StoredUsername;
            }

            ZenmerelAppVersionInfo appVersionInfo = ApplicationSettings.ZenmerelAppVersion;
            // With AppMajorVersion 3.2 and AppMinorVersion 45 this gives "Version: 3.2 (Build
            // 45)".
            VersionInfo = $"Version: {appVersionInfo.AppMajorVersion} (Build {appVersionInfo.AppMinorVersion})";
            // Uses the device clock's current year, with a leading space.
            CopyrightYear = $" {DateTime.Now.Year}";

            // Each handler runs on a pool thread through Task.Run. Collection changes that must
            // happen on the UI thread go through RunOnUiThreadAsync, as in Init.
            LoginCommand = GetTapCommand(async () => await Task.Run(ExecuteLoginCommand));
            SettingsCommand = GetTapCommand(async () => await Task.Run(ExecuteSettingsCommand));
            UsernameCompletedCommand = GetTapCommand(async () => await Task.Run(ExecuteUsernameCompletedCommand));
            PasswordUnfocusedCommand = GetTapCommand(async () => await Task.Run(ExecutePasswordUnfocusedCommand));
            PasswordCompleted = GetTapCommand(async () => await Task.Run(PasswordCompletedCommand));
            DomainList = new Common.Mobile.Forms.Helpers.ObservableRangeCollection<string>();
        }

        #endregion

        #region Init

        
        #region Init Process Methods
        /// <summary>
        /// Callers that arrive while another Init is running return at once and do not wait for it.
        /// The finally block dismisses the loading display and clears the running flag even when a
        /// step throws. The Melberel check must come before the domain lookup because domains only
        /// apply to password login. An optional string dictionary argument is kept for navigation
        /// after an online login.
        /// </summary>
        public async Task Init(object data = null)
        {
            if (_initIsRunning)
            {
                return;
            }

            lock (_initLock)
            {
                if (_initIsRunning)
                {
                    return;
                }
                else
                {
                    _initIsRunning = true;
                }
            }

            try
            {
            DisplayLoading("Loading...");

            {
                // Any other argument type, including null, leaves the previously stored subject
                // details unchanged.
                if (data is IDictionary<string, string> subjectData)
                {
                    _subjectDetails = subjectData;
                }
            }

            await CheckMelberelSecurity();

            if (IsMelberelSecurityEnabled == false)
            {
                // Queried only for password login; under Melberel the domain picker stays hidden.
                var ActiveDirResp = await _globalSettingsData.GetActiveDirectorySettings();

                if (ActiveDirResp.IsActiveDirectoryEnabled)
                {
                    IsDomainListVisible = true;
                    List<string> domainList = ActiveDirResp.Domains;
                    // An empty list gets a single empty entry, so the picker has one item and
                    // SelectedDomain becomes "" instead of First throwing on an empty list. The
                    // list from the response is changed in place.
                    if (domainList.Count == 0)
                        domainList.Add("");
                    // ReplaceRange raises collection-changed notifications that the bound view
                    // reacts to, so it runs on the UI thread.
                    await RunOnUiThreadAsync(() =>
                    {
                        DomainList.ReplaceRange(domainList);
                        SelectedDomain = domainList.First();
                        return Task.CompletedTask;
                    });
                }
                
            }

            
            ITrakUser itrakUser = _userData.GetUser();
            AuthorizationInfoModel authInfo = _userData.GetCurrentAuthorizationInfo();
            // The state counts as authenticated only in offline mode, with a stored user and a
            // non-empty access token. Every other case is marked unauthenticated and offline mode
            // is turned off, so an online login always starts from an unauthenticated state.
            if (OfflineManager.IsOfflineMode && authInfo != null && !string.IsNullOrEmpty(authInfo.AccessToken) && itrakUser != null)
            {
                AuthenticationManager.SetIsAuthenticated(true, authInfo.AccessToken);
            }
            else
            {
                AuthenticationManager.SetIsAuthenticated(false, null);
                /*  this might have been set manually at the url setup page.  we need to 
                *  set it back to the proper status.
                **/
                if (OfflineManager.IsOfflineMode)
                {
                    OfflineManager.SetIsOfflineMode(false);
                }
            }

            }
            finally
            {
                DismissLoading();

                lock (_initLock)
                {
                    _initIsRunning = false;
                }
            }
        }

        #endregion


        #endregion

        #region Login Execute Methods
        /// <summary>
        /// Password login rejects an empty username or password by logging out and showing an
        /// alert. Melberel skips that check because the identity provider supplies the credentials.
        /// After the reentry check, the order is: save the username, clear stored credentials for a
        /// different user, try the offline path, check connectivity, then run the connected path.
        /// Any exception clears the flag, is logged, and is shown with its full text after a
        /// logout.
        /// </summary>
        public async Task ExecuteLoginCommand()
        {
            if (IsMelberelSecurityEnabled == false)
            {
                if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
                {
                    await CancelLoginAsync(Common.Mobile.Resources.NotificationResources.ErrorPleaseEnterUsernameOrPassword);
                    return;
                }
            }
            if (IsLoginExecuting)
            {
                return;
            }

            try
            {
                SaveUsername();

                var username = Username;
                var storedUsername = await CredentialsService.GetUsernameAsync();
                // String inequality is ordinal and case-sensitive, so a change only in letter case
                // also deletes the stored credentials. This happens before the offline branch,
                // which then finds no credentials.
                if (username != storedUsername)
                {
                    // Delete Prirotix credentials if we are logging in a different user
                    await CredentialsService.DeletePrirotixCredentialsAsync();
                }

                // Offline mode takes precedence over actual connectivity.
                if (OfflineManager.IsOfflineMode)
                {
                    await ExecuteNotConnectedCode();
                    return;
                }

                // IsLoginExecuting has not been set yet at this point, so this alert needs no
                // reset.
                if (!ConnectivityManager.IsConnected)
                {
                    await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorNotConnectedToTheInternet, "Ok");
                    return;
                }

                await ExecuteConnectedCode();
            }
            catch (Exception ex)
            {
                IsLoginExecuting = false;
                Logger.Log(ex);
                await CancelLoginAsync($"LOGIN Error: {ex.ToString()} Please try Login again");
            }
        }

        public async Task ExecuteSettingsCommand()
        {
            await GoToUrlSetup();
        }

        public void ExecuteUsernameCompletedCommand()
        {
            IsPasswordFocused = true;
        }

        public void ExecutePasswordUnfocusedCommand()
        {
            IsPasswordFocused = false;
        }

        /// <summary>
        /// Focus is cleared before login so the keyboard is released while the login runs.
        /// </summary>
        public async Task PasswordCompletedCommand()
        {
            IsPasswordFocused = false;
            await ExecuteLoginCommand();
        }

        #endregion

        #region Login Helper Methods
        private async Task CheckMelberelSecurity()
        {
            // Passes the current connectivity to the settings lookup. Null settings, or any mode
            // other than exactly "MELBEREL", gives password login.
            var authSettings = await _globalSettingsData.GetAuthenticationSettingsAsync(ConnectivityManager.IsConnected);
            IsMelberelSecurityEnabled = authSettings?.AuthenticationMode == "MELBEREL";
        }

        /// <summary>
        /// Logs out using the current connectivity, offline and server-availability states. The
        /// session-clearing delegate runs only when logout returns true, and the alert appears only
        /// when the reason is not blank. SyncLastLoginData calls it without a reason to sign out
        /// silently.
        /// </summary>
        private async Task CancelLoginAsync(string reason = null)
        {
            var refreshDataAvailability = await _userData.LogoutAsync(
                    ConnectivityManager.IsConnected, OfflineManager.IsOfflineMode, AuthenticationManager.IsServerUnavailable);

            if (refreshDataAvailability)
            {
                ClearMobileSessionIfOnlineDelegate();
            }

            if (!string.IsNullOrWhiteSpace(reason))
            {
                await DisplayAlert("Login Result", reason, "Ok");
            }
        }

        /// <summary>
        /// Returns at once under Melberel. Otherwise Username is non-empty here, because
        /// ExecuteLoginCommand rejects empty input in that mode, so Trim is applied to a real
        /// value.
        /// </summary>
        private void SaveUsername()
        {
            if (IsMelberelSecurityEnabled)
            {
                return;
            }
            ApplicationSettings.Load();
            ApplicationSettings.SaveUsername = RememberUsername;
            /* 
             * only save the username if remember username is true. 
             * otherwise, save a blank username. */
            ApplicationSettings.StoredUsername = RememberUsername ? Username.Trim() : string.Empty;
            ApplicationSettings.Save();
        }

        /// <summary>
        /// Converts the global timeout to minutes with integer division: 900 gives 15, while 59
        /// gives 0. A null, zero or negative timeout leaves the earlier AutoLogoutIdleMinutes as it
        /// was, but Save still runs.
        /// </summary>
        private void SaveAutoLogoffTimeout()
        {
            ApplicationSettings.Load();
            int? autoLogoffTimeout = _globalSettingsData.GetGlobalSettings()?.AutoLogoffTimeout;
            if (autoLogoffTimeout != null && autoLogoffTimeout > 0)
            {
                int autoLogoutIdleMinutes = (int)autoLogoffTimeout / 60;
                ApplicationSettings.AutoLogoutIdleMinutes = autoLogoutIdleMinutes;
            }

            ApplicationSettings.Save();
        }
        #endregion

        #region Offline Login Methods
        /// <summary>
        /// Offline login is refused when the cache is more than 24 hours old, before any credential
        /// check.
        /// </summary>
        private async Task ExecuteNotConnectedCode()
        {
            //if device is offline, check if cache is newer than 24 hours from previous execution of OnAppearing method
            if (_cacheManager.IsCacheNewerThan24Hours() == false)
            {
                await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorCacheNotSyncdIn24Hours, "Ok");
                return;
            }

            await ExecuteOfflineLogin();
        }

        /// <summary>
        /// Password offline login needs stored credentials, a username that matches the stored one
        /// ignoring case, and a password that matches exactly. Each failure shows an alert and
        /// clears IsLoginExecuting. Melberel offline login is sent to its own method before any
        /// credential check.
        /// </summary>
        private async Task ExecuteOfflineLogin()
        {
            IsLoginExecuting = true;

            Analytics.TrackEvent("Offline Login");

            if (IsMelberelSecurityEnabled)
            {
                await ExecuteMelberelSecurityLoginOffline();
                return;
            }

            // Make sure credentials exist
            var doCredentialsExist = await CredentialsService.DoCredentialsExistAsync();
            if (!doCredentialsExist)
            {
                await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorYouMustLoginOnline, "Ok");
                IsLoginExecuting = false;
                return;
            }

            //if username is different than last used username, display error message.  only one user per device is allowed to login while offline
            var storedUsername = await CredentialsService.GetUsernameAsync();
            // Username is non-null here because ExecuteLoginCommand validated it. A null stored
            // username never matches.
            if (Username.ToLower() != storedUsername?.ToLower())
            {
                await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorYouMustLoginOnlineInitially, "Ok");
                IsLoginExecuting = false;
                return;
            }

            // if the username matches the saved username, verify that the password also matches
            var password = Password;
            var storedPassword = await CredentialsService.GetPasswordAsync();
            if (password != storedPassword)
            {
                await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorUsernameOrPasswordProvidedAreInvalid, "Ok");
                IsLoginExecuting = false;
                return;
            }

            // Subscribers hear about a successful login before navigation starts.
            Messaging.Send(this, "LoginSuccessful");

            await GoToMainDashboard();

            IsLoginExecuting = false;

            // Runs after the dashboard is shown and the flag is cleared, so cache loading
            // continues behind the dashboard.
            await FinalizeLoginProcess();
        }

        /// <summary>
        /// Data sync permissions are set before the sync tables are created; the argument is true
        /// only when online. Guard tour session data loads only when HasGuardTour is set in
        /// settings. That flag comes from the last ProcessAuthenticateAsync, which on the offline
        /// path is the earlier session. The cache is then either marked for offline use or loaded,
        /// and ProcessLoggedInUser receives the result.
        /// </summary>
        private async Task FinalizeLoginProcess()
        {
            // Need to create data sync user permissions when UserData was successfully loaded
            // WebApiUrl state depends on whether we are in offline mode
            _cacheManager.SetDataSyncUserPermissions();
            _cacheManager.CreateOfflineSyncTables(!OfflineManager.IsOfflineMode);

            ZenmerelMobileSession.IsItrakUser = true;

            // Always load groupDateTimeFormatDict and DateTime.UtcNow
            ApplicationSettings.Load();
            if (ApplicationSettings.HasGuardTour)
            {
                ZenmerelMobileSession.GroupDateTimeFormatDict = _systemSettingsData.GetGroupDateTimeFormatDict();

                Datum allowDuplicateCheckpointSetting = _systemSettingsData.GetIndividualSystemSetting(null, "GuardTourAllowDuplicateCheckpoints");
                // The comparison ignores case, so "true" or "True" enables it, while "yes" or a
                // missing setting leaves it false.
                ZenmerelMobileSession.GuardTourAllowDuplicateCheckpoints = allowDuplicateCheckpointSetting != null && allowDuplicateCheckpointSetting.Data.ToUpper() == "TRUE";

                var telretiaUser = _userData.GetTelretiaUser();
                ZenmerelMobileSession.LoggedInUser = telretiaUser;
            }

            var loadCacheTask = false;
            if (OfflineManager.IsOfflineMode)
            {
                _cacheManager.ForceSetOfflineModeCacheStatus();
            }
            else
            {
                // A false result lets ProcessLoggedInUser try a reload when the cache is
                // incomplete and a connection exists.
                loadCacheTask = await _cacheManager.LoadCache(false);
            }

            await ProcessLoggedInUser(loadCacheTask);
        }

        /// <summary>
        /// Melberel offline login succeeds only with stored authorization marked authorized and a
        /// non-empty refresh token. Unlike the password path, it does not call
        /// FinalizeLoginProcess.
        /// </summary>
        private async Task ExecuteMelberelSecurityLoginOffline()
        {
            var authInfo = _userData.GetCurrentAuthorizationInfo();
            if (authInfo?.IsAuthorized == true && !string.IsNullOrEmpty(authInfo?.RefreshToken))
            {
                Messaging.Send(this, "LoginSuccessful");
                await GoToMainDashboard();
                IsLoginExecuting = false;
            }
            else
            {
                await DisplayAlert("Login Result", Common.Mobile.Resources.NotificationResources.ErrorYouMustLoginOnline, "Ok");
                IsLoginExecuting = false;
            }
        }
        #endregion

        #region Login Methods

        /// <summary>
        /// Runs the browser-based OIDC login. On error it hides the loading display and alerts
        /// without touching IsLoginExecuting, which was never set. The tokens are stored through
        /// ProcessMelberelLoginResponse before StartSessionAsync. The session counts as successful
        /// only with exactly one authenticated result.
        /// </summary>
        private async Task ExecuteMelberelSecurityLogin()
        {
            if (IsMelberelSecurityEnabled == false)
            {
                return;
            }

            DisplayLoading("Loading...");

            var oidcClient = await OidcClientFactory.GetOidcClientAsync();

            var loginButtonResult = await oidcClient.LoginAsync(new LoginRequest());

            if (loginButtonResult.IsError)
            {
                DismissLoading();

                await DisplayAlert("Error", "The app can't authenticate you: " + loginButtonResult.Error, "OK");
                return;
            }

            IsLoginExecuting = true; 

            var authInfo = new AuthorizationInfoModel()
            {
                AccessToken = loginButtonResult.AccessToken,
                IdToken = loginButtonResult.IdentityToken,
                IsAuthorized = true,
                RefreshToken = loginButtonResult.RefreshToken,
                Expiration = loginButtonResult.AccessTokenExpiration.ToUniversalTime()
            };

            _userData.ProcessMelberelLoginResponse(authInfo);

            Response<AuthenticateResponse> authenticateResponse = null;
            ResponseDTO<MobileLogin> guardTourAuthenticateResponse = null;

            var isSuccessfullyAuthenticated = await TryAuthenticate(async () =>
            {
                authenticateResponse = await _userData.StartSessionAsync();
                if (authenticateResponse?.Results?.Count == 1 && authenticateResponse.Results.FirstOrDefault()?.IsAuthenticated == true)
                {
                    return null;
                }
                // A null return means success; otherwise the response message is used, or the
                // server-unavailable text when there is none.
                return authenticateResponse?.ResponseStatus?.Message ?? Common.Mobile.Resources.NotificationResources.ErrorServerUnavailable;
            });

            // Results[0] can be read safely here because success required exactly one result.
            if (isSuccessfullyAuthenticated && authenticateResponse.Results[0].GuardTourSettings != null && authenticateResponse.Results[0].GuardTourSettings.HasGuardTour)
            {
                isSuccessfullyAuthenticated = isSuccessfullyAuthenticated && await TryAuthenticate(async () =>
                {
                    guardTourAuthenticateResponse = await _userData.StartGuardTourSessionAsync(authenticateResponse.Results[0].GuardTourSettings.GuardTourWebApiUrl);
                    // Failure is reported only when the guard tour server is both unauthenticated
                    // and marked unavailable; an unauthenticated reply with the server available
                    // returns null and counts as success.
                    if (guardTourAuthenticateResponse?.Results?.FirstOrDefault()?.IsAuthenticated != true && AuthenticationManager.IsServerUnavailable)
                    {
                        return authenticateResponse?.ResponseStatus?.Message ?? Common.Mobile.Resources.NotificationResources.ErrorGuardTourServerUnavailable;
                    }
                    return null;
                });
            }

            // On failure TryAuthenticate has already logged out, alerted and cleared
            // IsLoginExecuting, which also hid the loading display.
            if (!isSuccessfullyAuthenticated)
            {
                return;
            }

            await ProcessAuthenticateAsync(authenticateResponse, guardTourAuthenticateResponse);

            DismissLoading();
        }

        /// <summary>
        /// Entry point for the connected path; the actual login happens in ExecuteOnlineLogin.
        /// </summary>
        private async Task ExecuteConnectedCode()
        {
            if (OfflineManager.IsOfflineMode)
            {
                OfflineManager.ValidateAndSetOfflineMode(OfflineManager.IsOfflineMode);
            }

            await ExecuteOnlineLogin();
        }

        /// <summary>
        /// Pushes the previous user's pending offline data before a new user authenticates. It
        /// allows two attempts: an Unauthorized DataSyncException on the first attempt leads to
        /// reauthentication with the stored credentials and one more push. Any other exception, or
        /// any failure on the second attempt, shows a toast, logs, and returns false. For example,
        /// attempt 0 throws Unauthorized, reauthentication succeeds, attempt 1 pushes, and the
        /// previous user is then logged out silently before true is returned.
        /// </summary>
        private async Task<bool> SyncLastLoginData()
        {
            // Tables are migrated before the sync tables are created from them.
            _userData.EnsureTablesAreMigrated();

            string lastLoggedInUsername = await CredentialsService.GetUsernameAsync();

            string defaultErrorMessage = $"Error syncing offline data from last User ({lastLoggedInUsername}), check WebApi log for more detailed message";

            bool authenticated = false;
            // Retry login to WebApi if token request fails due to invalid password
            for (int retries = 0; retries <= 1; ++retries)
            {
                try
                {
                    // Must create tables in order to get pending syncs
                    _cacheManager.HasGuardTour = _userData.GetGuardTourSettings()?.HasGuardTour ?? false;
                    _cacheManager.SetDataSyncUserPermissions();
                    _cacheManager.CreateOfflineSyncTables(false);

                    // We updated the username/password, do not overwrite with last user offline tables
                    await _cacheManager.PushOfflineSyncTables();
                    break;
                }
                catch (DataSyncException ex)
                {
                    if (retries == 1 || ex.Type != DataSyncExceptionType.Unauthorized)
                    {
                        ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4);
                        Logger.Log(new Exception(defaultErrorMessage, ex));
                        return false;
                    }

                    authenticated = await TryReauthenticateAndProcess(ex);

                    if (!authenticated)
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4);
                    Logger.Log(new Exception(defaultErrorMessage, ex));
                    return false;
                }
            }

            if (authenticated)
            {
                // Saving the current authInfo for the user
                await CancelLoginAsync();
            }

            return true;
        }

        /// <summary>
        /// Reauthenticates the stored last user against the main server and, when required, the
        /// guard tour server. A null response or any message counts as failure. Processing passes
        /// clearOfflineTables false so pending data stays, and syncInitialData false so no
        /// navigation or credential save happens. The token is then kept while the session is
        /// marked unauthenticated, for use by the sync push.
        /// </summary>
        private async Task<bool> TryReauthenticateAndProcess(DataSyncException ex)
        {
            string lastLoggedInUsername = await CredentialsService.GetUsernameAsync();
            string lastLoggedInPassword = await CredentialsService.GetPasswordAsync();

            (Response<AuthenticateResponse> lastLoggedInUserAuthenticateResponse, string lastLoggedInUserAuthenticationMessage) =
                await Authenticate(lastLoggedInUsername, lastLoggedInPassword);

            if (lastLoggedInUserAuthenticateResponse == null || !string.IsNullOrWhiteSpace(lastLoggedInUserAuthenticationMessage))
            {
                ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4);
                Logger.Log(new Exception($"Error syncing offline data, error reauthenticating user {lastLoggedInUsername}: {lastLoggedInUserAuthenticationMessage}", ex));
                return false;
            }

            ResponseDTO<MobileLogin> lastLoggedInUserGuardTourAuthenticateResponse = null;

            if (lastLoggedInUserAuthenticateResponse.Results[0].GuardTourSettings?.HasGuardTour == true)
            {
                string lastLoggedInUserGuardTourAuthenticationMessage;
                (lastLoggedInUserGuardTourAuthenticateResponse, lastLoggedInUserGuardTourAuthenticationMessage) =
                await AuthenticateGuardTourAsync(lastLoggedInUsername, lastLoggedInPassword,
                    lastLoggedInUserAuthenticateResponse.Results[0].GuardTourSettings.GuardTourWebApiUrl);

                if (!string.IsNullOrWhiteSpace(lastLoggedInUserGuardTourAuthenticationMessage))
                {
                    ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4);
                    Logger.Log(new Exception($"Error syncing offline data, error reauthenticating user {lastLoggedInUsername}: {lastLoggedInUserGuardTourAuthenticationMessage}",
                        ex));
                    return false;
                }
            }


            await ProcessAuthenticateAsync(lastLoggedInUserAuthenticateResponse,
                lastLoggedInUserGuardTourAuthenticateResponse, clearOfflineTables: false, syncInitialData: false);

            // Saving the current authInfo for the last logged in user before sync fails
            AuthenticationManager.SetIsAuthenticated(false, lastLoggedInUserAuthenticateResponse.Results[0].Token);

            return true;
        }

        /// <summary>
        /// Melberel goes to the OIDC flow. Otherwise a leftover server-unavailable flag is cleared
        /// and the login cancelled, so the next attempt starts clean. Previous offline data is
        /// synced next; on failure the user decides whether to continue and risk data loss.
        /// Main-server and, if needed, guard tour authentication follow, then processing and
        /// navigation.
        /// </summary>
        private async Task ExecuteOnlineLogin()
        {
            if (IsMelberelSecurityEnabled)
            {
                await ExecuteMelberelSecurityLogin();
                return;
            }

            IsLoginExecuting = true;

            Analytics.TrackEvent("Online Login");

            if (AuthenticationManager.IsServerUnavailable)
            {
                AuthenticationManager.SetIsServerUnavailable(false);
                await CancelLoginAsync(Common.Mobile.Resources.NotificationResources.ErrorServerUnavailable);
                IsLoginExecuting = false;
                return;
            }

            bool syncLastLoginDataSuccessful = await this.SyncLastLoginData();

            var continueLogin = true;
            if (!syncLastLoginDataSuccessful)
            {
                continueLogin = await DisplayConfirmation("Caution:",
                    "There was an error syncing Offline Data from a previous login. Continuing to" +
                    " Login may cause possible data loss. Do you want to continue anyway?",
                    "Continue Login", "Cancel Login");
            }
            if (!continueLogin)
            {
                await CancelLoginAsync("User Cancelled");
                IsLoginExecuting = false;
                return;
            }

            Response<AuthenticateResponse> authenticateResponse = null;
            ResponseDTO<MobileLogin> guardTourAuthenticateResponse = null;

            var isSuccessfullyAuthenticated = await TryAuthenticate(async () =>
            {
                (authenticateResponse, string message) = await Authenticate(Username, Password);
                return message;
            });

            // Guard tour authentication runs only when the main server's result says the user has
            // guard tour, and uses the URL it supplies.
            if (isSuccessfullyAuthenticated && authenticateResponse.Results[0].GuardTourSettings?.HasGuardTour == true)
            {
                isSuccessfullyAuthenticated = isSuccessfullyAuthenticated && await TryAuthenticate(async () =>
                {
                    (guardTourAuthenticateResponse, string message) =
                        await AuthenticateGuardTourAsync(Username, Password, authenticateResponse.Results[0].GuardTourSettings.GuardTourWebApiUrl);
                    return message;
                });
            }

            if (!isSuccessfullyAuthenticated)
            {
                return;
            }

            await ProcessAuthenticateAsync(authenticateResponse, guardTourAuthenticateResponse);

            DismissLoading();
        }

        /// <summary>
        /// Runs the callback and reads its message. When the server-unavailable flag is set, the
        /// flag is cleared and a blank message becomes the server-unavailable text. For example, a
        /// callback that returns null while the flag is set still cancels the login. A non-blank
        /// message logs out, alerts, clears IsLoginExecuting and returns false.
        /// </summary>
        private async Task<bool> TryAuthenticate(Func<Task<string>> authenticateMethod)
        {
            var message = await authenticateMethod.Invoke();

            if (AuthenticationManager.IsServerUnavailable)
            {
                AuthenticationManager.SetIsServerUnavailable(false);

                if (string.IsNullOrWhiteSpace(message))
                {
                    message = Common.Mobile.Resources.NotificationResources.ErrorServerUnavailable;
                }
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                await CancelLoginAsync(message);
                IsLoginExecuting = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Failure means a null response, null results, or a first result that is not
        /// authenticated. The message is then the result's own error, else the server-unavailable
        /// text when that flag is set, else "ERROR: Login Failed". An authenticated user fails too
        /// when the license check applies and no mobile license exists. A null message means
        /// success.
        /// </summary>
        private async Task<(Response<AuthenticateResponse> response, string errorMessage)> Authenticate(string username, string password)
        {
            string errorMessage = "ERROR: Login Failed";
            var authenticateRequest = new AuthenticateRequest
            {
                Username = username,
                Password = password,
                Domain = _selectedDomain
            };
            var authenticateResponse = await _userData.Login(authenticateRequest);

            if (authenticateResponse == null || authenticateResponse.Results == null || authenticateResponse.Results.FirstOrDefault()?.IsAuthenticated != true)
            {
                var dtoErrorMessage = authenticateResponse?.Results?.FirstOrDefault()?.ErrorMessage;
                if (!string.IsNullOrWhiteSpace(dtoErrorMessage))
                {
                    errorMessage = dtoErrorMessage;
                }
                else if (AuthenticationManager.IsServerUnavailable)
                {
                    errorMessage = Common.Mobile.Resources.NotificationResources.ErrorServerUnavailable;
                }
            }
            else if (authenticateResponse.Results.FirstOrDefault()?.CheckMobileAccessLicense == true &&
                authenticateResponse.Results.FirstOrDefault()?.HasMobileAccessLicense == false)
            {
                errorMessage = "iTrak is not licensed for mobile access. Please contact your supervisor.";
            }
            else
            {
                errorMessage = null;
            }

            return (authenticateResponse, errorMessage);
        }

        /// <summary>
        /// No domain is sent. An error is returned only when the user is not authenticated and the
        /// server is marked unavailable; otherwise an empty string, which TryAuthenticate treats as
        /// success.
        /// </summary>
        private async Task<(ResponseDTO<MobileLogin> response, string errorMessage)> AuthenticateGuardTourAsync(string username, string password, string telretiaUrl)
        {
            string errorMessage = string.Empty;

            var authenticateRequest = new AuthenticateRequest
            {
                Username = username,
                Password = password
            };
            var authenticateResponse = await _userData.LoginGuardTourAsync(authenticateRequest, telretiaUrl);

            if (authenticateResponse?.Results?.FirstOrDefault()?.IsAuthenticated != true && AuthenticationManager.IsServerUnavailable)
            {
                errorMessage = Common.Mobile.Resources.NotificationResources.ErrorGuardTourServerUnavailable;
            }

            return (authenticateResponse, errorMessage);
        }

        /// <summary>
        /// HasGuardTour is taken from the guard tour result, or false when there is none. It is
        /// saved to settings and copied to the cache manager. When clearing is requested, offline
        /// tables are created before being deleted, delta-sync ones included. With syncInitialData
        /// the full sequence runs: credentials are saved, login is announced, the token is marked
        /// authenticated, settings are loaded, the dashboard opens, and the cache is finalized.
        /// </summary>
        private async Task ProcessAuthenticateAsync(Response<AuthenticateResponse> authenticateResponse, ResponseDTO<MobileLogin> guardTourAuthenticateResponse,
            bool clearOfflineTables = true, bool syncInitialData = true)
        {
            var guardTourAuthenticateResponseResult = guardTourAuthenticateResponse?.Results?.FirstOrDefault();

            ApplicationSettings.Load();
            ApplicationSettings.HasGuardTour = guardTourAuthenticateResponseResult?.HasGuardTour ?? false;
            ApplicationSettings.Save();

            _cacheManager.HasGuardTour = ApplicationSettings.HasGuardTour;

            if (clearOfflineTables) // Don't clear offline Tables if we are trying to sync data from the last logged in user
            {
                _cacheManager.CreateOfflineTables();
                _cacheManager.DeleteOfflineTables(deleteTablesWithDeltaSync: true);
            }

            await _userData.ProcessAuthenticateResponse(authenticateResponse, guardTourAuthenticateResponse);

            if (guardTourAuthenticateResponseResult?.CurrentUser != null)
            {
                ZenmerelMobileSession.LoggedInUser = guardTourAuthenticateResponseResult.CurrentUser;
            }

            if (syncInitialData)
            {
                // Load groupDateTimeFormatDict in order to floor session start time for tour tracking
                // Load startSessionResult.CurrentServerDateTimeUtc after startSessionResult.HasGuardTour is set and data persisted
                await _systemSettingsData.LoadSystemSettingData();

                await SaveOfflineCredentialsAsync();
                Messaging.Send(this, "LoginSuccessful");
                AuthenticationManager.SetIsAuthenticated(true, authenticateResponse.Results[0].Token);

                await SetupPushNotification(authenticateResponse.Results[0]);
                await _globalSettingsData.LoadGlobalSettings();
                await _designFieldData.LoadDesignFields();
                // Runs after LoadGlobalSettings because it reads the global settings that were
                // just loaded.
                SaveAutoLogoffTimeout();

                // The subject details from Init go with this navigation.
                await GoToMainDashboard(_subjectDetails);
                IsLoginExecuting = false;

                await FinalizeLoginProcess();
            }
        }
        /// <summary>
        /// Does nothing unless authenticated. When connected, with the cache incomplete and the
        /// earlier LoadCache having returned false, it warns and reloads once. It then reports
        /// up-to-date data and stores the user's date and time formats, or reports the failed
        /// download.
        /// </summary>
        private async Task ProcessLoggedInUser(bool loadCacheTask)
        {
            if (AuthenticationManager.IsAuthenticated)
            {
                if (_cacheManager.IsCacheCompletedSuccessfully() == false && ConnectivityManager.IsConnected && !loadCacheTask)
                {
                    WarningToastNotification(Common.Mobile.Resources.NotificationResources.WarningDataDidNotDownloadSuccessfullyRetryingNow);
                    await _cacheManager.ReloadCache(true);
                }

                if (_cacheManager.IsCacheCompletedSuccessfully())
                {
                    // Always store the last usernames loaded dateformat (for instnace if we load a date time attribute and that column needs to be rendered as text)
                    UserSettings settings = _userData.GetUserSettings();
                    ZenmerelMobileSession.ITrakUserDateFormat = settings.DateFormat;
                    ZenmerelMobileSession.ITrakUserTimeFormat = settings.TimeFormat;

                    InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoYourLocalDataisUpToDate);
                }
                else
                {
                    ErrorToastNotification(Common.Mobile.Resources.NotificationResources.ErrorCacheNotDownloadedSuccessfully);
                }
            }
        }

        /// <summary>
        /// The stored pair is what offline login compares against and what SyncLastLoginData uses
        /// to reauthenticate the previous user.
        /// </summary>
        private async Task SaveOfflineCredentialsAsync()
        {
            // This will allow our next Login Attempt to determine if we are trying to offlineLogin
            await CredentialsService.DeleteCredentialsAsync();
            await CredentialsService.SaveCredentialsAsync(Username, Password);
        }

        /// <summary>
        /// Notification access is requested, and the username sent as external id, only when both
        /// the watched-list license and watched-list notifications flags are true. Device info with
        /// the token and device id from settings is saved in every case.
        /// </summary>
        private async Task SetupPushNotification(AuthenticateResponse authenticateResponse)
        {
            bool hasNotifications = authenticateResponse.WatchedListSettings?.HasWatchedListLicense == true &&
                    authenticateResponse.WatchedListSettings?.HasWatchedListNotifications == true;

            if (hasNotifications)
            {
                await RemoteNotification.RequestAccess();
            }

            // FirebaseRegistrationToken is stored in setting and retrieved since it is not critical.
            // If user used option to clear app data the token is retrieved when app restarts or on token refresh
            ApplicationSettings.Load();
            var firebaseRegistrationToken = ApplicationSettings.FirebaseRegistrationToken;

            // DeviceId is stored in Shiny.Infrastructure.LibraryCore.CrossPlatformId in preference UniqueId
            // Device id is also stored in setting in case user user blocks UniqueId
            var deviceId = ApplicationSettings.DeviceId;

            var externalId = hasNotifications ? _userData.GetUserName() : null;

            await _userData.SaveMobileDeviceInfoAsync(deviceId, firebaseRegistrationToken, externalId);
        }

        #endregion
    }
}
