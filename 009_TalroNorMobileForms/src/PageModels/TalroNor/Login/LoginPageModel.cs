/*
 * Drives the login screen: it binds the username, password and remember-me fields, then picks one
 * of three sign-in paths, which are credential login against the server, an external OpenID
 * Connect login, or offline login checked against stored credentials. Init runs first; it resets
 * the cache, checks licenses and the authentication mode, and sets the authenticated and offline
 * flags. ExecuteLoginCommand then validates the input and routes to the online or offline path.
 * Each successful path ends in ProcessMobileLoginAsync or directly in FinalizeLoginProcess, which
 * set up sync tables, the session, push notifications, the alert button, the cache and GPS. Static
 * session, settings, cache and authentication state is shared by all of these steps, so their
 * order matters.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Input;
using TalroNor.Mobile.Forms.Base;
using TELRETIA.Portable.DTO;
using TELRETIA.Mobile.Core.Services.DataManagement;
using System.Net;
using TELRETIA.Mobile.Core;
using Xamarin.Forms;
using Common.Mobile.Core;
using Common.Mobile.Core.Models;
using Common.Mobile.Forms.Models;
using Common.Mobile.Core.Utilities;
using System.Linq;
using TalroNor.Mobile.Forms.Pages;
using Common.Mobile.Resources;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Portable.Common;
using TELRETIA.Mobile.Core.Models;
using Microsoft.AppCenter.Analytics;
using FFImageLoading.Transformations;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Dto;
using IdentityModel.OidcClient;
using TalroNor.Mobile.Forms.Helpers;
using Common.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Bases;

namespace TalroNor.Mobile.Forms.PageModels.TalroNor.Login
{
    public class LoginPageModel : TalroNorBasePageModel, ILoginPageModel
    {
        /// <summary>
        /// Supplies the mobile login record, the user, logout and session start; most feature
        /// checks after login read their flags from GetMobileLogin().
        /// </summary>
        private readonly IUserData _userData;
        private readonly ICacheManager _cacheManager;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly Func<IAlertButtonData> _alertButtonDataFactory;

        /// <summary>
        /// Guard flag for Init, set and cleared only under _initLock, so overlapping Init calls
        /// return at once and do nothing.
        /// </summary>
        private bool _initIsRunning;

        /// <summary>
        /// Holds the dictionary passed to Init, if any; it is kept until a later Init passes
        /// another dictionary, and it is forwarded to the dashboard only after an online login.
        /// </summary>
        private IDictionary<string, string> _pushNotificationDetails;

        // USERNAME BLOCKED ON THE CLIENT SIDE
        const string SMARTSQUAD_USERNAME = "SMARTSQUAD";
        const string SAFEROADS_USERNAME = "SAFEROADS";

        private bool _isPasswordFocused;
        /// <summary>
        /// Called by CancelLoginAsync after a successful logout; it is a settable property, so the
        /// static session call can be replaced.
        /// </summary>
        public System.Action ClearMobileSessionIfOnlineDelegate { get; set; } = () => ZenmerelMobileSession.ClearMobileSessionUserInfoIfOnlineMode();
        public bool IsPasswordFocused
        {
            get => _isPasswordFocused;
            set
            {
                _isPasswordFocused = value;
                RaisePropertyChanged("IsPasswordFocused");
            }
        }

        bool _isLoginExecuting;
        /// <summary>
        /// Switching this on shows the loading overlay and switching it off hides it;
        /// IsLoginButtonEnabled is derived from the same field, so its change is raised here too.
        /// </summary>
        public bool IsLoginExecuting
        {
            get => _isLoginExecuting;
            set
            {
                _isLoginExecuting = value;
                if (_isLoginExecuting) DisplayLoading("Logging In");
                else DismissLoading();
                RaisePropertyChanged("IsLoginExecuting");
                RaisePropertyChanged("IsLoginButtonEnabled");
            }
        }

        bool _isMelberelSecurityEnabled;
        /// <summary>
        /// True when the server's authentication mode is MELBEREL (see CheckMelberelSecurity); it
        /// turns off the username and password checks and sends login through the OpenID Connect
        /// flow.
        /// </summary>
        public bool IsMelberelSecurityEnabled
        {
            get => _isMelberelSecurityEnabled;
            set
            {
                _isMelberelSecurityEnabled = value;
                RaisePropertyChanged("IsMelberelSecurityEnabled");
            }
        }

        public bool IsLoginButtonEnabled => !_isLoginExecuting;

        string _username;
        public string Username
        {
            get { return _username; }
            set { _username = value; RaisePropertyChanged("Username"); }
        }
        string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; RaisePropertyChanged("Password"); }
        }

        bool _rememberUsername;
        public bool RememberUsername
        {
            get { return _rememberUsername; }
            set { _rememberUsername = value; RaisePropertyChanged("RememberUsername"); }
        }

        string _versionInfo;
        public string VersionInfo
        {
            get { return _versionInfo; }
            set { _versionInfo = value; RaisePropertyChanged("VersionInfo"); }
        }

        string _copyrightYear;
        public string CopyrightYear
        {
            get { return _copyrightYear; }
            set { _copyrightYear = value; RaisePropertyChanged("CopyrightYear"); }
        }

        /// <summary>
        /// Explicit interface member, so ILoginPageModel callers see the user data only as
        /// IUserDataBase.
        /// </summary>
        IUserDataBase ILoginPageModel.UserData => _userData;

        public ICommand LoginCommand { get; private set; }
        public ICommand SettingsCommand { get; private set; }
        public ICommand UsernameCompletedCommand { get; private set; }
        public ICommand PasswordUnfocusedCommand { get; private set; }
        public ICommand PasswordCompleted { get; private set; }

        public LoginPageModel()
            : this(DI.Get<IUserData>(), DI.Get<ICacheManager>(), DI.Get<ISystemSettingsData>(), DI.Get<IAlertButtonData>)
        {
        }

        public LoginPageModel(IUserData userData, ICacheManager cacheManager, ISystemSettingsData systemSettingsData, Func<IAlertButtonData> alertButtonDataFactory)
        {
            _userData = userData;
            _cacheManager = cacheManager;
            _systemSettingsData = systemSettingsData;
            _alertButtonDataFactory = alertButtonDataFactory;

            // Password always starts empty; the username is kept only when the settings say to
            // remember it, and is then reloaded from StoredUsername after
            // ApplicationSettings.Load.
            if (!ApplicationSettings.SaveUsername)
            {
                Username = string.Empty;
            }
            Password = string.Empty;
            ApplicationSettings.Load();
            RememberUsername = ApplicationSettings.SaveUsername;
            if (ApplicationSettings.SaveUsername)
            {
                Username = ApplicationSettings.StoredUsername;
            }
            ZenmerelAppVersionInfo currentVersion = ApplicationSettings.ZenmerelAppVersion;
            // For example, major version 3 and minor version 120 give "Version: 3 (Build 120)".
            VersionInfo = $"Version: {currentVersion.AppMajorVersion} (Build {currentVersion.AppMinorVersion})";
            CopyrightYear = $" {DateTime.Now.Year}";

            // Each command runs its handler inside Task.Run, so the login and settings logic runs
            // on a pool thread rather than on the caller's thread.
            LoginCommand = GetTapCommand(async () => await Task.Run(async () => await ExecuteLoginCommand()));
            SettingsCommand = GetTapCommand(async () => await Task.Run(async () => await ExecuteSettingsCommand()));
            UsernameCompletedCommand = GetTapCommand(async () => await Task.Run(() => ExecuteUsernameCompletedCommand()));
            PasswordUnfocusedCommand = GetTapCommand(async () => await Task.Run(() => ExecutePasswordUnfocusedCommand()));
            PasswordCompleted = GetTapCommand(async () => await Task.Run(async () => await PasswordCompletedCommand()));
        }

        readonly object _initLock = new object();

        public async Task Init(object data = null)
        {
            // The check outside the lock is a cheap early exit; the second check inside the lock
            // stops two callers that both passed the first check from both running Init.
            if (_initIsRunning)
                return;

            lock (_initLock)
            {
                if (_initIsRunning)
                    return;
                _initIsRunning = true;
            }

            DisplayLoading("Loading...");
            // The cache is reset before any checks, so every visit to the login page starts from
            // an empty cache state.
            _cacheManager.Reset();
            var pushNotificationDetails = data as IDictionary<string, string>;
            if (pushNotificationDetails != null)
            {
                _pushNotificationDetails = pushNotificationDetails;
            }
            await CheckLicenseIfOnline();
            await CheckMelberelSecurity();

            var mobileLogin = _userData.GetMobileLogin();
            // Offline mode with a stored mobile login counts as already authenticated; in any
            // other case authentication is cleared and offline mode is switched off, so a later
            // login goes online.
            if (OfflineManager.IsOfflineMode && mobileLogin != null)
            {
                AuthenticationManager.SetIsAuthenticated(true);
            }
            else
            {
                AuthenticationManager.SetIsAuthenticated(false);
                if (OfflineManager.IsOfflineMode)
                    OfflineManager.SetIsOfflineMode(false);
            }


            DismissLoading();
            lock (_initLock)
            {
                _initIsRunning = false;
            }
        }

        public async Task ExecuteLoginCommand()
        {
            // Under MELBEREL the username and password are not needed, because the identity
            // provider collects them.
            if (!IsMelberelSecurityEnabled)
            {
                if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
                {
                    await CancelLoginAsync(NotificationResources.ErrorPleaseEnterUsernameOrPassword);
                    return;
                }
            }
            // HasBlockedAccess compares case-insensitively and fails with the same message as a
            // bad password, so a blocked name cannot be told apart from wrong credentials.
            if (HasBlockedAccess())
            {
                await CancelLoginAsync(NotificationResources.ErrorUsernameOrPasswordProvidedAreInvalid);
                return;
            }
            // This guard comes after validation, so a second tap while a login is running returns
            // silently, while empty fields still produce an alert.
            if (IsLoginExecuting)
                return;

            try
            {


                ZenmerelMobileSession.LoginData = null;

                SaveUsername();

                string lastUsername = await CredentialsService.GetUsernameAsync();

                // If the user differs from the last stored user, compared without case ("JDoe" and
                // "jdoe" match), the stored Prirotix credentials are removed before logging in.
                if (Username.ToLower() != lastUsername?.ToLower())
                {
                    await CredentialsService.DeletePrirotixCredentialsAsync();
                }

                if (OfflineManager.IsOfflineMode)
                {
                    await ExecuteNotConnectedCode();
                }
                else
                {
                    if (!ConnectivityManager.IsConnected)
                    {
                        // Online mode with no connection only shows an alert; it does not fall
                        // back to offline login, which happens only when offline mode is already
                        // set.
                        await DisplayAlert("Login Result", NotificationResources.ErrorNotConnectedToTheInternet, "Ok");
                       
                        return;
                    }
                    await ExecuteConnectedCode();
                }
            }
            catch (Exception x) 
            {
                
                Logger.Log(x);
                // Any exception from either login path ends here; CancelLoginAsync logs out and
                // shows the exception text to the user.
                await CancelLoginAsync("LOGIN Error: " + x.ToString()+ " Please try Login again");
                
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

        public async Task PasswordCompletedCommand()
        {
            IsPasswordFocused = false;
            await ExecuteLoginCommand();
        }

        private bool HasBlockedAccess()
        {
            // Username is upper-cased first, so "saferoads" or "SafeRoads" both match
            // SAFEROADS_USERNAME.
            bool result =
                Username.ToUpper() == SMARTSQUAD_USERNAME ||
                Username.ToUpper() == SAFEROADS_USERNAME;
            return result;
        }

        async Task SetupPushNotification()
        {
            bool hasDispatch = _userData.GetMobileLogin().HasDispatch;
            bool hasDispatchNotifications = _userData.GetMobileLogin().HasDispatchNotifications;
            bool hasBolo = _userData.GetMobileLogin().HasBolo;

            // Registration goes ahead when dispatch and dispatch notifications are both on, or
            // when BOLO is on; for example, dispatch on, notifications off and BOLO off returns
            // here.
            if (!hasDispatch || !hasDispatchNotifications)
            {
                if (!hasBolo)
                {
                    return;
                }
            }

            await RemoteNotification.RequestAccess();
            // Settings are reloaded after the permission request, so the Firebase token and device
            // id read next are the current stored values.
            ApplicationSettings.Load();
            string token = ApplicationSettings.FirebaseRegistrationToken;
            string deviceId = ApplicationSettings.DeviceId;
            int? mobileFcmUserId = _userData.GetUser().Id;
            await _userData.SaveUserMobileDeviceAsync(deviceId, token, mobileFcmUserId);
        }

        async Task ProcessGeoMapping()
        {
            bool hasGeoMapping = _userData.GetMobileLogin().HasGeoMapping;
            bool hasPrirotixGeoMapping = _userData.GetMobileLogin().HasPrirotixGeoMapping;

            if (!hasGeoMapping && !hasPrirotixGeoMapping)
            {
                return;
            }

            // Location permission is requested even in offline mode, but GPS tracking starts only
            // online.
            bool resultLocation = await RequestLocationPermission();

            if (OfflineManager.IsOfflineMode)
            {
                return;
            }

            bool canTrackGps = resultLocation;
            if (canTrackGps)
            {
                // Both GPS services can run at once when both geo-mapping flags are set.
                if (hasGeoMapping)
                {
                    //New TELRETIA GPS
                    await DI.Get<IGpsService>().RunGpsManager(GpsServiceKey.Telretia);
                }
                if (hasPrirotixGeoMapping)
                {
                    //Prirotix
                    await DI.Get<IGpsService>().RunGpsManager(GpsServiceKey.Prirotix);
                }
            }
        }

        async Task ProcessAlertButton()
        {
            bool hasAlertButton = _userData.GetMobileLogin().HasAlertButton;

            if (!hasAlertButton)
            {
                return;
            }

            await RemoteNotification.RequestAccess();
            AlertButtonService.InitializeButtons();
            AlertButtonService.ClearButtonEvents();
            AlertButtonService.AddTestPage<AlertButtonSettingsPage>();
            // Each handler is removed before it is added, so repeated logins leave at most one
            // subscription from this instance on each button event.
            AlertButtonService.AlertButtonClick -= AlertButtonHandler;
            AlertButtonService.AlertButtonClick += AlertButtonHandler;
            AlertButtonService.AlertButtonDoubleClick -= AlertButtonHandler;
            AlertButtonService.AlertButtonDoubleClick += AlertButtonHandler;
            AlertButtonService.AlertButtonHold -= AlertButtonHandler;
            AlertButtonService.AlertButtonHold += AlertButtonHandler;
        }

        private void AlertButtonHandler(object sender, AlertButtonEventArgs b)
        {
            // Test-mode and queued button events produce no alert.
            if (b.TestMode || b.Queued)
            {
                Console.WriteLine("Test Mode or was queued alert, ignoring action");
                return;
            }

            // A new alert-data object comes from the factory for each press; the returned task is
            // not awaited, so the handler returns before the send finishes.
            _alertButtonDataFactory().SendAlertButtonAsync((success) =>
            {
                if (success)
                {
                    // The result callback shows a local notification when the app is in the
                    // background and a toast otherwise, for both success and failure.
                    if (App.IsAppInBackground)
                    {
                        LocalNotification.Notify("Example Field App", "Alert Button alert sent!", true, true);
                    }
                    else
                    {
                        SuccessToastNotification("Alert Button alert sent!");
                    }
                }
                else
                {
                    if (App.IsAppInBackground)
                    {
                        LocalNotification.Notify("Example Field App", "Error sending Alert Button alert!", true, true);
                    }
                    else
                    {
                        ErrorToastNotification("Error sending Alert Button alert!");
                    }
                }
                return Task.CompletedTask;
            });
        }

        async Task ProcessLoggedInUser(bool loadCacheTask)
        {
            if (ZenmerelMobileSession.LoggedInUser != null)
            {
                // One forced reload is tried only when the cache is incomplete, the device is
                // online and LoadCache reported false; the result toast then reflects the cache
                // state after that attempt.
                if (!_cacheManager.IsCacheCompletedSuccessfully() && ConnectivityManager.IsConnected && !loadCacheTask)
                {
                    WarningToastNotification(NotificationResources.WarningDataDidNotDownloadSuccessfullyRetryingNow);
                    await _cacheManager.ReloadCache(true);
                }

                if (_cacheManager.IsCacheCompletedSuccessfully())
                {
                    InfoToastNotification(NotificationResources.InfoYourLocalDataisUpToDate);
                }
                else
                {
                    ErrorToastNotification(NotificationResources.ErrorCacheNotDownloadedSuccessfully);
                }
            }
        }

        async Task CheckLicenseIfOnline()
        {
            ApplicationSettings.Load();
            // No check is made without a configured server URL or a connection.
            if (string.IsNullOrWhiteSpace(ApplicationSettings.TalroNorUrl) || !ConnectivityManager.IsConnected)
                return;

            await Task.Run(async () =>
            {
                var response = await _userData.LoginAsync("mobileUserX13", "mobileUserX13", ApplicationSettings.TalroNorUrl);
                // The warning appears only when the first result reports a license count below
                // one; for example, 0 shows the alert, while a null count or an empty result list
                // shows nothing.
                if (response != null && response.Results != null && response.Results.Count > 0 && response.Results[0].NumPremiumLicenses != null &&
                    response.Results[0].NumPremiumLicenses < 1)
                {
                    await DisplayAlert("Notice:", NotificationResources.WarningNoPremiumLicensesAvailable, "Ok");
                }
            });
        }

        async Task CheckMelberelSecurity()
        {
            _systemSettingsData.EnsureTablesAreMigrated();
            AuthenticationSettingsModel authenticationSettings = await _systemSettingsData.GetAuthenticationSettingsAsync(ConnectivityManager.IsConnected);
            // A missing settings object or any mode other than exactly "MELBEREL" leaves this
            // false.
            IsMelberelSecurityEnabled = authenticationSettings?.AuthenticationMode == "MELBEREL";
        }

        async Task CancelLoginAsync(string reason = null)
        {

            // The session is cleared only when LogoutAsync reports success; a null or blank reason
            // logs out without showing an alert, which SyncLastLoginData uses.
            bool isLoggedOut = await _userData.LogoutAsync(ConnectivityManager.IsConnected, OfflineManager.IsOfflineMode, AuthenticationManager.IsServerUnavailable);



            if (isLoggedOut)
            {
                ClearMobileSessionIfOnlineDelegate();
            }

            if (!string.IsNullOrWhiteSpace(reason))
            {
                await DisplayAlert("Login Result", reason, "Ok");
            }
        }

        async Task ExecuteConnectedCode()
        {
            await ExecuteOnlineLogin();
        }

        async Task<bool> SyncLastLoginData()
        {
            
            _userData.EnsureTablesAreMigrated();
            AuthenticationSettingsModel authenticationSettings = await _systemSettingsData.GetAuthenticationSettingsAsync(force: true);
            // Only ITRAK mode gets ITRAK sync permissions while offline data from the previous
            // user is pushed.
            bool isiTrakUser = authenticationSettings.AuthenticationMode == "ITRAK";
            bool authenticated = false;
            var username = await CredentialsService.GetUsernameAsync();
            var password = await CredentialsService.GetPasswordAsync();
            var defaultErrorMessage = $"Error syncing offline data from last User ({username}), check WebApi log for more detailed message";
            // At most two passes run. If pass 0 fails as Unauthorized, the stored previous user is
            // signed in again and pass 1 retries the push. A second failure, any other sync error
            // or any other exception returns false.
            for (var retries = 0; retries <= 1; retries++)
            {
                try
                {
                    


                    _cacheManager.SetDataSyncUserPermissions(isiTrakUser);
                    _cacheManager.CreateOfflineSyncTables(false);
                    await _cacheManager.PushOfflineSyncTables();
                    break;
                }
                catch (Melberel.DataSync.Client.DataSyncException ex)
                {
                    if (retries == 1 || ex.Type != Melberel.DataSync.Client.DataSyncExceptionType.Unauthorized)
                    {
                        ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4.0);
                        Logger.Log(new Exception(defaultErrorMessage, ex));
                        return false;
                    }

                    // Re-authentication uses the credentials stored for the previous user, not
                    // what was typed, encrypted and URL-encoded the same way as in
                    // ExecuteOnlineLogin.
                    string encryptedUsername = StringHelper.EncryptString(username, "YOUR_16_CHAR_KEY");
                    encryptedUsername = WebUtility.UrlEncode(encryptedUsername);
                    string encryptedPassword = StringHelper.EncryptString(password, "YOUR_16_CHAR_KEY");
                    encryptedPassword = WebUtility.UrlEncode(encryptedPassword);

                    (ResponseDTO<MobileLogin> loginResponse, string errorMessage) = await Authenticate(encryptedUsername, encryptedPassword);
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4.0);
                        Logger.Log(new Exception($"Error syncing offline data, error reauthenticating user {username}: {errorMessage}", ex));
                        return false;
                    }

                    // The previous user's tables are kept and initial sync is skipped, so this
                    // only restores that user's session so the push can be retried.
                    await ProcessMobileLoginAsync(loginResponse, clearOfflineTables: false, syncInitialData: false);
                    authenticated = true;
                }
                catch (Exception ex)
                {
                    ErrorToastNotification($"Error syncing offline data from last User. Data loss may occur: {ex.Message}", 4.0);
                    Logger.Log(new Exception(defaultErrorMessage, ex));
                    return false;
                }
            }
            if (authenticated)
            {
                // After a re-authenticated push, the previous user is logged out silently before
                // the new user logs in.
                await CancelLoginAsync();
            }
            return true;
        }

        async Task ExecuteOnlineLogin()
        {
            if (IsMelberelSecurityEnabled)
            {
                await ExecuteMelberelSecurityLogin();
            }
            else
            {
                IsLoginExecuting = true;
                
                Analytics.TrackEvent("Online Login");
                if (AuthenticationManager.IsServerUnavailable)
                {
                    string serverUnavailableReason = NotificationResources.ErrorServerUnavailable;
                    // The unavailable flag is cleared before cancelling, so the next attempt
                    // starts without it.
                    AuthenticationManager.SetIsServerUnavailable(false);
                    await CancelLoginAsync(serverUnavailableReason);
                    IsLoginExecuting = false;
                    return;
                }
                // A failed sync does not stop the login by itself; the user chooses whether to
                // risk losing offline data or to cancel.
                bool syncSuccess = await SyncLastLoginData();
                if (syncSuccess == false)
                {
                    if (!await DisplayConfirmation("Caution:", "There was an error syncing Offline Data from a previous login. Continuing to Login may cause possible data loss. Do you want to continue anyway?",
                        "Continue Login", "Cancel Login"))
                    {
                        await CancelLoginAsync("User Cancelled");
                        IsLoginExecuting = false;
                        return;
                    }
                }

                // Both values are encrypted with StringHelper.EncryptString and then URL-encoded,
                // and Authenticate passes them on with isEncrypted: true.
                string encryptedUsername = StringHelper.EncryptString(Username, "YOUR_16_CHAR_KEY");
                encryptedUsername = WebUtility.UrlEncode(encryptedUsername);
                string encryptedPassword = StringHelper.EncryptString(Password, "YOUR_16_CHAR_KEY");
                encryptedPassword = WebUtility.UrlEncode(encryptedPassword);
                (ResponseDTO<MobileLogin> loginResponse, string reason) = await Authenticate(encryptedUsername, encryptedPassword);

                // A server-unavailable state set during Authenticate replaces any other reason and
                // is reset.
                if (AuthenticationManager.IsServerUnavailable)
                {
                    reason = NotificationResources.ErrorServerUnavailable;
                    AuthenticationManager.SetIsServerUnavailable(false);
                }

                if (reason == string.Empty && (loginResponse?.Results == null || loginResponse.Results.Count == 0))
                {
                    reason = "Unable to Login";
                }

                // Servers whose first result has UseNewDtos == false are refused even when
                // authentication succeeded.
                if (string.IsNullOrWhiteSpace(reason) && loginResponse?.Results[0].UseNewDtos == false)
                {
                    reason = "Your TalroNor version is not supported anymore. Contact support";
                }

                if (!string.IsNullOrWhiteSpace(reason))
                {
                    await CancelLoginAsync(reason);
                    IsLoginExecuting = false;
                    return;
                }

                // On success, ProcessMobileLoginAsync clears IsLoginExecuting and navigates; only
                // the overlay is dismissed here.
                await ProcessMobileLoginAsync(loginResponse);
                DismissLoading();
            }
        }

        async Task ExecuteNotConnectedCode()
        {
            // Offline login is allowed only when the cache was refreshed in the last 24 hours.
            if (_cacheManager.IsCacheNewerThan24Hours())
                await ExecuteOfflineLogin();
            else
            {
                await DisplayAlert("Login Result", NotificationResources.ErrorCacheNotSyncdIn24Hours, "Ok");
            }
        }

        async Task ExecuteOfflineLogin()
        {
            Analytics.TrackEvent("Offline Login");
            IsLoginExecuting = true;

            // IsLoginExecuting is already on when the MELBEREL branch runs;
            // ExecuteMelberelSecurityLoginOffline turns it off in both of its outcomes.
            if (IsMelberelSecurityEnabled)
            {
                await ExecuteMelberelSecurityLoginOffline();
                return;
            }

            var authenticationMode = _systemSettingsData.GetIndividualSystemSetting(null, "AuthenticationMode")?.Data;
            var doCredentialsExist = await CredentialsService.DoCredentialsExistAsync();
            // LDAP mode always needs an online login, as does any mode with no stored credentials;
            // DB mode gets the "initially" wording.
            if (!doCredentialsExist || authenticationMode == "LDAP")
            {
                string reason = NotificationResources.ErrorYouMustLoginOnline;
                if (authenticationMode == "DB")
                {
                    reason = NotificationResources.ErrorYouMustLoginOnlineInitially;
                }
                await DisplayAlert("Login Result", reason ?? "", "Ok");
                IsLoginExecuting = false;
                return;
            }

            var loginUsername = Username;
            var savedUsername = await CredentialsService.GetUsernameAsync();
            // The username must match the stored one exactly, case included, which is stricter
            // than the check in ExecuteLoginCommand.
            if (loginUsername != savedUsername)
            {
                await DisplayAlert("Login Result", NotificationResources.ErrorYouMustLoginOnlineInitially, "Ok");
                IsLoginExecuting = false;
                return;
            }
            var loginPassword = Password;
            // The stored password is the one SaveOfflineCredentialsAsync wrote at the last online
            // login in DB or ITRAK mode.
            var savedPassword = await CredentialsService.GetPasswordAsync();
            if (loginPassword != savedPassword)
            {
                await DisplayAlert("Login Result", NotificationResources.ErrorUsernameOrPasswordProvidedAreInvalid, "Ok");
                IsLoginExecuting = false;
                return;
            }

            Messaging.Send<ILoginPageModel>(this, "LoginSuccessful");

            // Offline login navigates without the push notification details.
            await GoToMainDashboard();
            await FinalizeLoginProcess();

            IsLoginExecuting = false;
        }

        async Task ExecuteMelberelSecurityLoginOffline()
        {
            var authorizationInfo = _userData.GetCurrentAuthorizationInfo();
            // Offline MELBEREL access needs a stored authorization marked authorized with a
            // non-empty refresh token; no new token is requested here.
            if (authorizationInfo?.IsAuthorized == true && !string.IsNullOrEmpty(authorizationInfo?.RefreshToken))
            {
                Messaging.Send<ILoginPageModel>(this, "LoginSuccessful");

                await GoToMainDashboard();

                IsLoginExecuting = false;

                await FinalizeLoginProcess();
            }
            else
            {
                await DisplayAlert("Login Result", NotificationResources.ErrorYouMustLoginOnline, "Ok");
                IsLoginExecuting = false;
            }
        }

        async Task FinalizeLoginProcess()
        {
            // Sync tables are created with true when online and false when offline.
            _cacheManager.CreateOfflineSyncTables(!OfflineManager.IsOfflineMode);

            ZenmerelMobileSession.GroupDateTimeFormatDict = _systemSettingsData.GetGroupDateTimeFormatDict();
            var guardTourAllowDuplicateCheckpointsSettings = _systemSettingsData.GetIndividualSystemSetting(null, "GuardTourAllowDuplicateCheckpoints");
            // The setting is compared without case, so "true" or "True" enables duplicates; a
            // missing setting leaves them disabled.
            ZenmerelMobileSession.GuardTourAllowDuplicateCheckpoints = guardTourAllowDuplicateCheckpointsSettings != null && guardTourAllowDuplicateCheckpointsSettings.Data.ToUpper() == "TRUE";
            _cacheManager.SetDataSyncUserPermissions(false);
            if (ConnectivityManager.IsConnected && AuthenticationManager.IsServerUnavailable)
            {
                await SetupPushNotification();
            }
            await ProcessAlertButton();

            if (OfflineManager.IsOfflineMode)
            {
                // Offline, the cache status is forced rather than loaded; online, the cache is
                // loaded and then checked, and GPS starts after that.
                _cacheManager.ForceSetOfflineModeCacheStatus();
            }
            else
            {
                bool loadCacheTask = await _cacheManager.LoadCache(false);
                await ProcessLoggedInUser(loadCacheTask);
                await ProcessGeoMapping();
            }
            User loggedInUser = _userData.GetUser();
            // LoggedInUser is set again from user data at the end, so it is also filled in after
            // an offline login.
            ZenmerelMobileSession.LoggedInUser = loggedInUser;
        }

        async Task ExecuteMelberelSecurityLogin()
        {
            if (!IsMelberelSecurityEnabled)
                return;

            DisplayLoading("Loading...");

            OidcClient client = await OidcClientFactory.GetOidcClientAsync();
            // Login runs through the IdentityModel OidcClient; on error only an alert is shown and
            // IsLoginExecuting stays as it was.
            LoginResult result = await client.LoginAsync(new LoginRequest());
            if (result.IsError)
            {
                DismissLoading();
                await DisplayAlert("Error", "The app can't authenticate you: " + result.Error, "OK");
                return;
            }

            DisplayLoading("Logging in...");

            var authorizationInfo = new AuthorizationInfoModel()
            {
                AccessToken = result.AccessToken,
                IdToken = result.IdentityToken,
                IsAuthorized = true,
                RefreshToken = result.RefreshToken,
                Expiration = result.AccessTokenExpiration.ToUniversalTime()
            };
            _userData.ProcessMelberelLoginResponse(authorizationInfo);

            ResponseDTO<MobileLogin> loginResponse = await _userData.StartMobileSessionAsync();
            // Exactly one authenticated result is required; two results or an unauthenticated one
            // show the server's status message.
            if (loginResponse.Results?.Count != 1 || loginResponse.Results?.FirstOrDefault()?.IsAuthenticated != true)
            {
                DismissLoading();
                await AlertNotificationAsync(NotificationResources.WarningTitle, loginResponse.ResponseStatus.Message);
                return;
            }

            await ProcessMobileLoginAsync(loginResponse);
            DismissLoading();
        }

        void SaveUsername()
        {
            // MELBEREL logins leave the stored username untouched.
            if (IsMelberelSecurityEnabled)
                return;

            ApplicationSettings.Load();
            ApplicationSettings.SaveUsername = RememberUsername;
            // Whitespace is trimmed before storing, so " jdoe " is saved as "jdoe"; turning
            // remember-me off stores an empty name.
            ApplicationSettings.StoredUsername = RememberUsername ? Username.Trim() : string.Empty;
            ApplicationSettings.Save();
        }

        async Task SaveOfflineCredentialsAsync()
        {
            // Nothing is saved while the cache has not started, and DB or ITRAK mode replaces the
            // stored credentials with the typed ones.
            if (SystemSettingsData.CacheStatus == CacheStatus.NotStarted)
                return;
            string authenticationMode = _systemSettingsData.GetIndividualSystemSetting(null, "AuthenticationMode")?.Data;
            if (authenticationMode == "DB" || authenticationMode == "ITRAK")
            {
                await CredentialsService.DeleteCredentialsAsync();
                await CredentialsService.SaveCredentialsAsync(Username, Password);
            }

        }

        async Task<(ResponseDTO<MobileLogin> response, string errorMessage)> Authenticate(string encryptedUsername, string encryptedPassword)
        {
            // The generic message stays unless the server gives a non-blank status message; a null
            // reason means the first result is authenticated.
            string reason = "ERROR: Login Failed";
            ApplicationSettings.Load();
            ResponseDTO<MobileLogin> loginResponse = await _userData.LoginAsync(encryptedUsername, encryptedPassword, ApplicationSettings.TalroNorUrl, isEncrypted: true);
            if (loginResponse == null || loginResponse.Results == null || loginResponse.Results.FirstOrDefault()?.IsAuthenticated != true)
            {
                if (!string.IsNullOrWhiteSpace(loginResponse?.ResponseStatus?.Message))
                {
                    reason = loginResponse.ResponseStatus.Message;
                }
            }
            else
            {
                reason = null;
            }

            return (loginResponse, reason);
        }

        async Task ProcessMobileLoginAsync(ResponseDTO<MobileLogin> loginResponse, bool clearOfflineTables = true, bool syncInitialData = true)
        {
            // By default the offline tables are created and then emptied, including delta-sync
            // tables, so the previous user's local data does not carry over.
            if (clearOfflineTables)
            {
                _cacheManager.CreateOfflineTables();
                _cacheManager.DeleteOfflineTables(deleteTablesWithDeltaSync: true);
            }

            await _userData.ProcessMobileLoginResponse(loginResponse);
            // The session user is taken from the first result, so the caller must make sure
            // Results has at least one entry.
            ZenmerelMobileSession.LoggedInUser = loginResponse.Results[0].CurrentUser;

            if (syncInitialData)
            {
                // System settings are loaded before the credentials are saved because
                // SaveOfflineCredentialsAsync reads AuthenticationMode from them.
                await _systemSettingsData.LoadSystemSettingData();
                await SaveOfflineCredentialsAsync();

                Messaging.Send<ILoginPageModel>(this, "LoginSuccessful");
                if (IsSafetyCheckEnabled.Value)
                {
                    StartSafetyCheckTimer();
                }

                _cacheManager.SetDataSyncUserPermissions(ZenmerelMobileSession.IsItrakUser);

                AuthenticationManager.SetIsAuthenticated(true);
                // Navigation passes any push notification details captured by Init, and
                // IsLoginExecuting is cleared before FinalizeLoginProcess runs its longer cache
                // and GPS work.
                await GoToMainDashboard(_pushNotificationDetails);
                IsLoginExecuting = false;

                await FinalizeLoginProcess();
            }
        }
    }
}
