/*
 * Backs an administrator settings screen with Prirotix and high-resolution license scan toggles,
 * an auto-logout idle-time picker, and buttons for URL setup and print settings. Persisted values
 * go through IApplicationSettings, which is reloaded with Load before reads and written with Save
 * after each change. Server-side limits come from the "timeout" and "AuthenticationMode" system
 * settings in ISystemSettingsData. A constructor sets the initial toggle states and their labels,
 * and Init then sets the user login, whether the hi-res option is shown, and the stored idle time.
 * The URL setup and Prirotix paths can log the user out, and the URL setup path also resets the
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Models;
using Common.Mobile.Forms.PageModels.UrlSetup;
using IdentityModel.OidcClient;
using Microsoft.AppCenter.Analytics;
using TELRETIA.Core.Authorization;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// Helpers such as GetTapCommand, PushModalPageModelAsync, AlertNotification and the toast
    /// methods are not declared here, so they come from the TalroNorBasePageModel chain.
    /// </summary>
    public class AdminSettingsPageModel : TalroNorBasePageModel
    {
        #region Members

        private readonly IUserData _userData;
        private readonly IGroupData _groupData;
        private readonly IUserPermissionData _userPermissionData;
        private readonly ISystemSettingsData _systemSettingsData;
        private readonly IApplicationSettings _applicationSettings;
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Feature names are joined with an "Enable" or "Disable" prefix to form the button labels,
        /// and the hi-res name also appears in toast text.
        /// </summary>
        private readonly string _prirotixText = "Prirotix Mobile";
        private readonly string _hiResDriversLicenseScanText = "HiResolution Drivers License Scan";
        /// <summary>
        /// Zero means no stored value has been applied, because Init only overwrites this when the
        /// stored idle time is greater than zero.
        /// </summary>
        private int _currentAutoLogoutMinutes = 0;
        /// <summary>
        /// Built lazily by AutoLogoutMinutesList and rebuilt whenever it is null or empty.
        /// </summary>
        private List<int> _autoLogoutMinutesList = null;
        /// <summary>
        /// Caches the formatted version label once it is non-blank.
        /// </summary>
        private string _appVersion = string.Empty;
        private string _userLogin = string.Empty;
        private bool _printSettingsButtonEnabled = true;
        private bool _printSettingsButtonBusy = false;
        private bool _isPrirotixEnabled = false;
        private string _enablePrirotixText = string.Empty;
        private bool _isHiResDriversLicenseScan = false;        
        private string _enableHiResDriversLicenseScanText = string.Empty;
        private bool _isVisibleOptionToHiResDriversLicenseScan = false;        

        #endregion

        #region Properties
        
        /// <summary>
        /// Runs only after a successful logout in LogoutAndRedirectToLogin; setting it to null
        /// skips the session clearing but still navigates to login.
        /// </summary>
        public Action ClearMobileSessionIfOnlineDelegate { get; set; } = ZenmerelMobileSession.ClearMobileSessionUserInfoIfOnlineMode;

        public string UserLogin
        {
            get => _userLogin;
            set
            {
                _userLogin = value;
                RaisePropertyChanged();
            }
        }        

        /// <summary>
        /// Computed on each read, and refreshed in the UI because the IsPrirotixEnabled setter
        /// raises change notifications for it.
        /// </summary>
        public Color PrirotixOnColor
        {
            get
            {
                if (IsPrirotixEnabled)
                {
                    return Color.DarkSlateGray;
                }
                else
                {                    
                    return Color.LightSlateGray;
                }
            }
        }

        public Color HiResDriversLicenseScanOnColor
        {
            get
            {
                if (IsHiResDriversLicenseScan)
                {
                    return Color.DarkSlateGray;
                }
                else
                {
                    return Color.LightSlateGray;
                }
            }
        }


        /// <summary>
        /// Same pattern as the track colour: orange thumb when on, slate gray when off.
        /// </summary>
        public Color PrirotixThumbColor
        {
            get
            {
                if (IsPrirotixEnabled)
                {
                    return Color.DarkOrange;
                }
                else
                {
                    return Color.DarkSlateGray;
                }
            }
        }

        public Color HiResDriversLicenseScanThumbColor
        {
            get
            {
                if (IsHiResDriversLicenseScan)
                {
                    return Color.DarkOrange;
                }
                else
                {
                    return Color.DarkSlateGray;
                }
            }
        }


        /// <summary>
        /// Raises a change notification only when the text actually differs.
        /// </summary>
        public string EnablePrirotixText
        {
            get => _enablePrirotixText;
            set
            {
                if (_enablePrirotixText != value)
                {
                    _enablePrirotixText = value;
                    RaisePropertyChanged();
                }
            }
        }

        public string EnableHiResDriversLicenseScanText
        {
            get => _enableHiResDriversLicenseScanText;
            set
            {
                if (_enableHiResDriversLicenseScanText != value)
                {
                    _enableHiResDriversLicenseScanText = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Raises notifications for itself and both derived colour properties, even when the value
        /// is unchanged, so the bound switch colours always repaint.
        /// </summary>
        public bool IsPrirotixEnabled
        {
            get => _isPrirotixEnabled;
            set
            {
                _isPrirotixEnabled = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(PrirotixOnColor));
                RaisePropertyChanged(nameof(PrirotixThumbColor));
            }
        }

        /// <summary>
        /// Set by Init; the option stays hidden until Init runs with a non-empty login on a
        /// non-iTrak product.
        /// </summary>
        public bool IsVisibleOptionToHiResDriversLicenseScan
        {
            get => _isVisibleOptionToHiResDriversLicenseScan;
            set
            {
                _isVisibleOptionToHiResDriversLicenseScan = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Like IsPrirotixEnabled, also notifies the two dependent colour properties.
        /// </summary>
        public bool IsHiResDriversLicenseScan
        {
            get => _isHiResDriversLicenseScan;
            set
            {
                _isHiResDriversLicenseScan = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(HiResDriversLicenseScanOnColor));
                RaisePropertyChanged(nameof(HiResDriversLicenseScanThumbColor));
            }
        }

        /// <summary>
        /// Bound to the picker, seeded from the stored idle time in Init, and persisted through
        /// AutoLogoutChangedCommand.
        /// </summary>
        public int CurrentAutoLogoutMinutes
        {
            get => _currentAutoLogoutMinutes;
            set
            {
                _currentAutoLogoutMinutes = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// When the "timeout" setting is missing or not positive, the list stays empty, so each
        /// read queries the system settings again.
        /// </summary>
        public List<int> AutoLogoutMinutesList
        {
            get
            {
                if (_autoLogoutMinutesList == null || _autoLogoutMinutesList.Count <= 0)
                {
                    _autoLogoutMinutesList = GetAutoLogoutMinutesList();
                }

                return _autoLogoutMinutesList;
            }
        }

        /// <summary>
        /// For example, major 3 and minor 42 give "Version: 3 (Build 42)"; if ZenmerelAppVersion is
        /// null, the empty value is returned and the lookup is retried on the next read.
        /// </summary>
        public string AppVersion
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_appVersion))
                {
                    var version = _applicationSettings.ZenmerelAppVersion;
                    if (version != null)
                    {
                        _appVersion = $"Version: {version.AppMajorVersion} (Build {version.AppMinorVersion})";
                    }                    
                }

                return _appVersion;
            }
        }

        /// <summary>
        /// Turned off while ExecutePrintSettingsCommand waits for the cache, so the user cannot
        /// queue repeat taps.
        /// </summary>
        public bool PrintSettingsButtonEnabled
        {
            get => _printSettingsButtonEnabled;
            set
            {
                if (_printSettingsButtonEnabled != value)
                {
                    _printSettingsButtonEnabled = value;
                    RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// True only during the cache wait, for a busy indicator.
        /// </summary>
        public bool PrintSettingsButtonBusy
        {
            get => _printSettingsButtonBusy;
            set
            {
                if (_printSettingsButtonBusy != value)
                {
                    _printSettingsButtonBusy = value;
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand AutoLogoutChangedCommand { get; }

        public bool PrintSettingsButtonIsVisible
        {
            get
            {
                // Shown only to administrators or supervisors of one of the user's groups, and never
                // when the server's AuthenticationMode is "ITRAK".
                if (UserIsGroupAdminOrSupervisor() && !AppIsItrakAuthenticationMode)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reloads settings on every read, so a product change made elsewhere is picked up; hidden
        /// for iTrak products.
        /// </summary>
        public bool AutoLogoutIsVisible
        {
            get
            {
                _applicationSettings.Load();
                return !_applicationSettings.Product.IsITrak();
            }
        }

        public bool URLSetupButtonIsVisible
        {
            get 
            {
                _applicationSettings.Load();
                return !_applicationSettings.Product.IsITrak();
            }
        }

        /// <summary>
        /// Queried on every read; only an exact, case-sensitive "ITRAK" gives true, and a missing
        /// setting gives false.
        /// </summary>
        public bool AppIsItrakAuthenticationMode
        {
            get
            {
                var systemSetting = _systemSettingsData.GetIndividualSystemSetting(null, "AuthenticationMode");

                return systemSetting?.Data == "ITRAK";
            }
        }

        public ICommand URLSetupCommand { get; }

        public ICommand EnablePrirotixCommand { get; }

        public ICommand EnableHiResDriversLicenseScanCommand { get; }

        public ICommand PrintSettingsCommand { get; }

        #endregion

        /// <summary>
        /// Resolves its services from the DI container, then loads the persisted toggle states and
        /// builds their labels.
        /// </summary>
        public AdminSettingsPageModel()
        {
            _groupData = DI.Get<IGroupData>();
            _userPermissionData = DI.Get<IUserPermissionData>();
            _systemSettingsData = DI.Get<ISystemSettingsData>();
            _applicationSettings = DI.Get<IApplicationSettings>();
            _cacheManager = DI.Get<ICacheManager>();

            // Load must come before the reads below, or the toggles would reflect stale settings.
            _applicationSettings.Load();
            IsHiResDriversLicenseScan = _applicationSettings.IsHiResDriversLicenseScan;
            IsPrirotixEnabled = _applicationSettings.Product.HasPrirotix();
            EnablePrirotixText = $"{(IsPrirotixEnabled ? "Disable" : "Enable")} {_prirotixText}";
            EnableHiResDriversLicenseScanText = $"{(IsHiResDriversLicenseScan ? "Disable" : "Enable")} {_hiResDriversLicenseScanText}";
        }
        
        /// <summary>
        /// Any null dependency throws ArgumentNullException before commands are wired or settings
        /// are read.
        /// </summary>
        public AdminSettingsPageModel(IUserData userData,
            IGroupData groupData,
            IUserPermissionData userPermissionData,
            ISystemSettingsData systemSettingsData,
            IApplicationSettings applicationSettings,
            ICacheManager cacheManager)
        {
            _userData = userData ?? throw new ArgumentNullException(nameof(userData));
            _groupData = groupData ?? throw new ArgumentNullException(nameof(groupData));
            _userPermissionData = userPermissionData ?? throw new ArgumentNullException(nameof(userPermissionData));
            _systemSettingsData = systemSettingsData ?? throw new ArgumentNullException(nameof(systemSettingsData));
            _applicationSettings = applicationSettings ?? throw new ArgumentNullException(nameof(applicationSettings));
            _cacheManager = cacheManager ?? throw new ArgumentNullException(nameof(cacheManager));

            AutoLogoutChangedCommand = GetTapCommand(ExecuteAutoLogoutChangedCommand);
            CloseCommand = GetTapCommandAsync(ExecuteCloseCommand);
            URLSetupCommand = GetTapCommandAsync(ExecuteURLSetupCommand);
            EnablePrirotixCommand = GetTapCommandAsync(ExecuteEnablePrirotixCommand);
            EnableHiResDriversLicenseScanCommand = GetTapCommandAsync(ExecuteEnableHiResDriversLicenseScanCommand);
            PrintSettingsCommand = GetTapCommandAsync(ExecutePrintSettingsCommand);

            // Reload so the initial Prirotix and hi-res states match what is persisted.
            _applicationSettings.Load();
            IsPrirotixEnabled = _applicationSettings.Product.HasPrirotix();
            EnablePrirotixText = $"{(IsPrirotixEnabled ? "Disable" : "Enable")} {_prirotixText}";
            IsHiResDriversLicenseScan = _applicationSettings.IsHiResDriversLicenseScan;
            EnableHiResDriversLicenseScanText = $"{(IsHiResDriversLicenseScan ? "Disable" : "Enable")} {_hiResDriversLicenseScanText}";
        }

        #region Public

        /// <summary>
        /// A null or empty userLogin hides the hi-res scan option; a stored idle time of zero or
        /// less leaves CurrentAutoLogoutMinutes unchanged.
        /// </summary>
        public void Init(string userLogin = null)
        {
            UserLogin = userLogin;

            _applicationSettings.Load();
            IsVisibleOptionToHiResDriversLicenseScan = !string.IsNullOrEmpty(UserLogin) && !_applicationSettings.Product.IsITrak();

            int timeout = GetAutoLogoutTime();
            if (timeout > 0)
            {
                CurrentAutoLogoutMinutes = timeout;
            }
        }        

        #endregion

        #region Private

        /// <summary>
        /// Validation and saving are done in SaveAutoLogoutTime, so a rejected value stays shown in
        /// the picker but is not persisted.
        /// </summary>
        private void ExecuteAutoLogoutChangedCommand()
        {
            SaveAutoLogoutTime(CurrentAutoLogoutMinutes);
        }

        private async Task ExecuteCloseCommand()
        {
            await PopModalPageModelAsync();
        }

        /// <summary>
        /// Swaps the persisted product for its counterpart with or without Prirotix, updates the
        /// toggle and label, and announces the result in a toast.
        /// </summary>
        private async Task ExecuteEnablePrirotixCommand()
        {
            _applicationSettings.Load();

            // Each product has a counterpart with or without Prirotix, and this switch swaps
            // between the two. A product not listed here is left as it is, so IsPrirotixEnabled and
            // the text stay unchanged for it.
            switch (_applicationSettings.Product)
            {
                case Product.TalroNor: _applicationSettings.Product = Product.TalroNor_Prirotix; break;
                case Product.TalroNor_Prirotix: _applicationSettings.Product = Product.TalroNor; break;
                case Product.iTrak: _applicationSettings.Product = Product.iTrak_Prirotix; break;
                case Product.iTrak_Prirotix: _applicationSettings.Product = Product.iTrak; break;
            }

            IsPrirotixEnabled = _applicationSettings.Product.HasPrirotix();
            EnablePrirotixText = $"{(IsPrirotixEnabled ? "Disable" : "Enable")} {_prirotixText}";
            // Turning Prirotix off also logs out the Prirotix user and unloads its page, both
            // awaited before the new product is saved.
            if (!IsPrirotixEnabled)
            {
                var prirotixUserData = DI.Get<Prirotix.Mobile.Core.Services.IUserData>();
                await prirotixUserData.Logout();
                await UnloadPrirotixPage();
            }

            // Persists the product, which now holds the swapped value if the product was one of
            // the four listed.
            _applicationSettings.Save();

            IToastService toastService = DI.Get<IToastService>();
            // Builds "enabled" or "disabled" by appending "d", and shows the toast with duration
            // 3.
            toastService.SendToast(ToastNotificationType.Message, "Prirotix", $"Prirotix was {(IsPrirotixEnabled ? "enable" : "disable")}d.", 3);
        }

        /// <summary>
        /// Flips the flag, copies it into settings, saves, then refreshes the label and announces
        /// the new state in a toast.
        /// </summary>
        private async Task ExecuteEnableHiResDriversLicenseScanCommand()
        {
            IsHiResDriversLicenseScan = !IsHiResDriversLicenseScan;
            _applicationSettings.IsHiResDriversLicenseScan = IsHiResDriversLicenseScan;

            _applicationSettings.Save();
            EnableHiResDriversLicenseScanText = $"{(IsHiResDriversLicenseScan ? "Disable" : "Enable")} {_hiResDriversLicenseScanText}";

            IToastService toastService = DI.Get<IToastService>();
            toastService.SendToast(ToastNotificationType.Message, "Drivers License Scan", $"{_hiResDriversLicenseScanText} was {(IsHiResDriversLicenseScan ? "enable" : "disable")}d.", 3);            
        }

        /// <summary>
        /// Opens the URL setup flow with one hook that runs before the new URL is validated and one
        /// that runs after it is accepted.
        /// </summary>
        private async Task ExecuteURLSetupCommand()
        {
            Analytics.TrackEvent("Settings URL Setup Tapped");

            await GoToUrlSetup(new UrlSetupPageOptions
            {
                OnBeforeValidateUrl = async (state) =>
                {
                    // Answering No returns false and stops the change; on Yes, offline mode is
                    // turned off with a notice before validation goes ahead.
                    var result = await DisplayConfirmation("Caution:", "Do you want to continue and lose unsaved changes?", "Yes", "No");
                    if (result)
                    {
                        if (OfflineManager.IsOfflineMode)
                        {
                            InfoToastNotification(Common.Mobile.Resources.NotificationResources.InfoGoingOnlineToChangeUrl);
                            OfflineManager.ValidateAndSetOfflineMode(false);
                        }
                    }
                    return result;
                },
                OnAfterValidateUrl = async (state) =>
                {
                    // After the URL is accepted, the server-unavailable flag is cleared, the user
                    // is logged out and sent to login, and only then is the cache reset.
                    AuthenticationManager.SetIsServerUnavailable(isServerUnavailable: false); //Remove offline mode
                    await LogoutAndRedirectToLogin();
                    _cacheManager.Reset();
                }
            });
        }

        /// <summary>
        /// Polls every 300 ms until the cache completes, with no time limit, keeping the button
        /// disabled and busy meanwhile; then opens print settings as a modal page.
        /// </summary>
        private async Task ExecutePrintSettingsCommand()
        {            
            Analytics.TrackEvent("Settings Print Settings Tapped");

            if (!_cacheManager.IsCacheCompletedSuccessfully())
            {
                PrintSettingsButtonEnabled = false;
                PrintSettingsButtonBusy = true;
                while (!_cacheManager.IsCacheCompletedSuccessfully())
                {
                    await Task.Delay(300);
                }
                PrintSettingsButtonBusy = false;
                PrintSettingsButtonEnabled = true;
            }
            
            await PushModalPageModelAsync<PrintSettingsTabbedPageModel>();
        }

        /// <summary>
        /// Builds the choices 1 through N, where N is the "timeout" system setting; for example
        /// "15" gives 1..15, while a missing or unparsable value gives an empty list.
        /// </summary>
        private List<int> GetAutoLogoutMinutesList()
        {
            List<int> autoLogoutIdesetMinutes = new List<int>();

            int forceLogoutIdleMinutes = 0;
            var webTimeoutSetting = _systemSettingsData.GetIndividualSystemSetting(null, "timeout");
            if (webTimeoutSetting != null)
            {
                // A failed parse leaves forceLogoutMinutes at 0, so no minutes are offered.
                Int32.TryParse(webTimeoutSetting.Data, out int forceLogoutMinutes);
                forceLogoutIdleMinutes = forceLogoutMinutes;
            }

            for (int idleMinutes = 1; idleMinutes <= forceLogoutIdleMinutes; idleMinutes++)
            {
                autoLogoutIdesetMinutes.Add(idleMinutes);
            }

            return autoLogoutIdesetMinutes;
        }

        /// <summary>
        /// Collects the user's groups and returns on the first group where the user holds the
        /// Administrator or Supervisor role. Groups with no Id are skipped.
        /// </summary>
        private bool UserIsGroupAdminOrSupervisor()
        {
            // Copies the groups into a new list before iterating, so the check runs over a
            // snapshot of what GetAllGroups returned.
            var userGroups = new List<TELRETIA.Dto.Group>();
            userGroups.AddRange(_groupData.GetAllGroups());

            foreach (var group in userGroups)
            {
                if (group.Id.HasValue)
                {
                    if (_userPermissionData.UserIsGrantedRoleInGroup(RoleType.Administrator, group.Id.Value) ||
                        _userPermissionData.UserIsGrantedRoleInGroup(RoleType.Supervisor, group.Id.Value))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// For example, with "timeout" at 30 a request for 45 minutes shows an alert and saves
        /// nothing; with no usable server limit, 45 is saved and 90 is rejected by the 60-minute
        /// cap.
        /// </summary>
        private void SaveAutoLogoutTime(int minutes)
        {
            var webTimeoutSetting = _systemSettingsData.GetIndividualSystemSetting(null, "timeout");
            if (webTimeoutSetting != null)
            {
                Int32.TryParse(webTimeoutSetting.Data, out int forceLogoutMinutes);
                // A zero, negative or unparsable server value skips this check and leaves only the
                // local cap.
                if (forceLogoutMinutes > 0 && forceLogoutMinutes < minutes)
                {
                    var alertMessage = $"Cannot set the timeout higher than the system setting 'Client Web Time Out' currently set to {forceLogoutMinutes} minutes";                    
                    AlertNotification(Common.Mobile.Resources.NotificationResources.WarningTitle, alertMessage, null);
                    return;
                }
            }

            // A fixed local cap is applied after the server limit, so the effective maximum is the
            // smaller of the two.
            int maximumMinutes = 60;
            if (minutes > 0 && minutes <= maximumMinutes)
            {
                // Reload before writing so only AutoLogoutIdleMinutes changes and the other
                // persisted settings keep their current values.
                _applicationSettings.Load();
                _applicationSettings.AutoLogoutIdleMinutes = minutes;
                _applicationSettings.Save();
            }
            else
            {
                WarningToastNotification($"Maximum allowed idle time is {maximumMinutes} minutes");
            }
        }

        /// <summary>
        /// Reloads first so the value read is the persisted one, not a stale in-memory copy.
        /// </summary>
        private int GetAutoLogoutTime()
        {
            _applicationSettings.Load();
            return _applicationSettings.AutoLogoutIdleMinutes;
        }

        private async Task LogoutAndRedirectToLogin()
        {
            // Passes the current connectivity and offline state to the logout, which is marked as
            // manual.
            bool userLoggedOut = await _userData.LogoutAsync(ConnectivityManager.IsConnected, OfflineManager.IsOfflineMode, isManualLogout: true);
            // If logout fails, the session is kept and the user stays on this page; in the URL
            // setup flow the cache is still reset afterwards.
            if (userLoggedOut)
            {
                ClearMobileSessionIfOnlineDelegate?.Invoke(); 
                await GoToLogin();
            }
        }

        #endregion
    }
}
