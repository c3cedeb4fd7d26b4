/*
 * A view model for a side menu. It shows the signed-in user's name and picture, a sync status icon
 * with a line of text, and an online or offline switch. Its commands go to uploads, settings or
 * alert button setup, run a sync, switch modes, log out and send diagnostic data. Construction
 * only wires the commands. Init must then be called to subscribe to authentication, offline-mode
 * and sync events and to fill the properties the first time. Services are looked up through DI
 * each time a command or refresh runs, and results from the offline and sync events are applied on
 * the UI thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.Mobile.Core.Extensions;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Mobile.Core.Services;
using TELRETIA.Mobile.Core.Services.DataManagement;
using Xamarin.Forms;

namespace TalroNor.Mobile.Forms.PageModels
{
    /// <summary>
    /// The side menu of TalroNor and iTrak: the signed-in user, sync state, uploads, settings,
    /// alert button setup, sync now, going offline or online, logout and diagnostic data.
    /// It is built with the root before the product's services are registered, so those are
    /// resolved when used.
    /// </summary>
    public class MenuPageModel : BasePageModel
    {
        private string _userName;
        private ImageSource _userImage;
        private string _syncIconText;
        private Color _syncIconTextColor;
        private bool _syncIconVisible;
        private string _syncText;
        private string _toggleOnlineText;
        /// <summary>
        /// Starts as white, the online colour, so the button looks right before RefreshOnlineState
        /// first runs.
        /// </summary>
        private Color _toggleOnlineTextColor = Color.White;
        private bool _isToggleOnlineButtonBusy;
        /// <summary>
        /// Starts as true so the switch can be tapped before it has been used once; only
        /// ExecuteToggleOnlineCommand turns it off and back on.
        /// </summary>
        private bool _isToggleOnlineButtonEnabled = true;
        private bool _settingsButtonVisible;
        private bool _hasAlertButton;
        private bool _sendDiagnosticDataLabelVisible;

        public string UserName { get => _userName; set => Set(ref _userName, value); }
        public ImageSource UserImage { get => _userImage; set => Set(ref _userImage, value); }
        public string SyncIconText { get => _syncIconText; set => Set(ref _syncIconText, value); }
        public Color SyncIconTextColor { get => _syncIconTextColor; set => Set(ref _syncIconTextColor, value); }
        public bool SyncIconVisible { get => _syncIconVisible; set => Set(ref _syncIconVisible, value); }
        public string SyncText { get => _syncText; set => Set(ref _syncText, value); }
        public string ToggleOnlineText { get => _toggleOnlineText; set => Set(ref _toggleOnlineText, value); }
        public Color ToggleOnlineTextColor { get => _toggleOnlineTextColor; set => Set(ref _toggleOnlineTextColor, value); }
        public bool IsToggleOnlineButtonBusy { get => _isToggleOnlineButtonBusy; set => Set(ref _isToggleOnlineButtonBusy, value); }
        public bool IsToggleOnlineButtonEnabled { get => _isToggleOnlineButtonEnabled; set => Set(ref _isToggleOnlineButtonEnabled, value); }
        public bool SettingsButtonVisible { get => _settingsButtonVisible; set => Set(ref _settingsButtonVisible, value); }
        public bool HasAlertButton { get => _hasAlertButton; set => Set(ref _hasAlertButton, value); }
        public bool SendDiagnosticDataLabelVisible { get => _sendDiagnosticDataLabelVisible; set => Set(ref _sendDiagnosticDataLabelVisible, value); }

        public ICommand UploadsCommand { get; }
        public ICommand SettingsCommand { get; }
        public ICommand AlertButtonSetupCommand { get; }
        public ICommand SyncCommand { get; }
        public ICommand ToggleOnlineCommand { get; }
        public ICommand LogoutCommand { get; }
        public ICommand SendDiagnosticDataCommand { get; }

        /// <summary>
        /// Settings are loaded again on every read, so each access reflects what is stored now;
        /// RefreshUser copies the value into a local so it reads them only once.
        /// </summary>
        private bool IsITrak
        {
            get
            {
                ApplicationSettings.Load();
                return ApplicationSettings.Product.IsITrak();
            }
        }

        public MenuPageModel()
        {
            UploadsCommand = GetTapCommandAsync(GoToUploads);
            // The navigation service is resolved when the button is tapped, not in the
            // constructor, so it only has to exist by the time of the tap.
            SettingsCommand = GetTapCommandAsync(() => DI.Get<ITalroNorRootNavigation>().GoToSettings());
            AlertButtonSetupCommand = GetTapCommandAsync(() => DI.Get<ITalroNorRootNavigation>().GoToAlertButtonSetup());
            SyncCommand = GetTapCommandAsync(ExecuteSyncCommand);
            ToggleOnlineCommand = GetTapCommandAsync(ExecuteToggleOnlineCommand);
            LogoutCommand = GetTapCommandAsync(ExecuteLogoutCommand);
            SendDiagnosticDataCommand = GetTapCommandAsync(ExecuteSendDiagnosticDataCommand);
        }

        public void Init()
        {
            // RefreshUser is called on the raising thread, but its async part posts the name and
            // image to the UI thread itself.
            AuthenticationManager.AuthenticationChanged += (s, e) => RefreshUser();
            OfflineManager.OfflineModeChanged += (s, e) => RunOnUiThread(RefreshOnlineState);
            DataSyncManager.SyncChanged += (s, e) => RunOnUiThread(RefreshSyncState);

            // The first refresh fills the menu before any of the three events has fired.
            RefreshUser();
            RefreshOnlineState();
            RefreshSyncState();
        }

        /// <summary>
        /// The user, and what the server licensed for them, is read again at each sign-in.
        /// </summary>
        private void RefreshUser()
        {
            // When signed out, the old values are left in place; the logout command clears the
            // name and image itself.
            if (!AuthenticationManager.IsAuthenticated)
            {
                return;
            }

            var isITrak = IsITrak;
            // For iTrak there is no login data, so both flags below become false.
            var loginData = isITrak ? null : ZenmerelMobileSession.LoginData;

            // Settings need the TalroNor services, which iTrak does not register.
            SettingsButtonVisible = !isITrak;
            // Comparing with true turns a null login data or a null flag into false.
            HasAlertButton = loginData?.HasAlertButton == true;
            SendDiagnosticDataLabelVisible = loginData?.HasDiagnosticEndpoint == true;

            // The load is not awaited, so RefreshUser returns before the name and image arrive.
            LoadUserAsync(isITrak).FireAndForgetSafe();
        }

        private async Task LoadUserAsync(bool isITrak)
        {
            // The cast gives both branches of the conditional a common type, so one variable holds
            // either product's user data.
            IUserDataBase userData = isITrak
                ? (IUserDataBase)DI.Get<TELRETIA.Mobile.Core.Services.iTrak.IUserData>()
                : DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserData>();

            var userName = userData.GetUserFullName();
            var userImage = await userData.GetUserImageAsync();

            // Both values are posted to the UI thread together, so the bindings update there no
            // matter which thread the await resumes on.
            RunOnUiThread(() =>
            {
                UserName = userName;
                UserImage = userImage;
            });
        }

        private void RefreshOnlineState()
        {
            // The text names the action, not the current state: in offline mode the button reads
            // "Go Online".
            ToggleOnlineText = OfflineManager.IsOfflineMode ? "Go Online" : "Go Offline";
            // GetColor falls back to plain yellow when the app resources have no entry under that
            // key.
            ToggleOnlineTextColor = OfflineManager.IsOfflineMode ? GetColor("MelberelYellowColor", Color.Yellow) : Color.White;
        }

        /// <summary>
        /// The same icon as the pages' offline banner: a check when everything is sent, an
        /// exclamation mark while changes wait to be synced.
        /// </summary>
        private void RefreshSyncState()
        {
            // The icon stays hidden until the sync manager is ready; the text and colour keep
            // their old values until then.
            SyncIconVisible = DataSyncManager.IsInitialized;
            if (!DataSyncManager.IsInitialized)
            {
                return;
            }

            var hasPendingChanges = DataSyncManager.HasPendingSyncChanges();
            // If the resource is missing, GetResource returns null and the icon text becomes null.
            SyncIconText = GetResource(hasPendingChanges ? "FaExclamation" : "FaCheck") as string;
            SyncIconTextColor = hasPendingChanges ? GetColor("MelberelYellowColor", Color.Yellow) : GetColor("IsCompletedStatus", Color.Green);
            SyncText = hasPendingChanges
                ? "Changes waiting to sync"
                : $"Synced {DataSyncManager.LastSyncDate:g}";
        }

        /// <summary>
        /// Sends the changes made on the device, then reloads the cached reference data.
        /// </summary>
        private async Task ExecuteSyncCommand()
        {
            Analytics.TrackEvent("Menu Sync Tapped");

            // Both offline mode and a lost connection stop the sync before any loading indicator
            // is shown.
            if (OfflineManager.IsOfflineMode || !ConnectivityManager.IsConnected)
            {
                WarningToastNotification(NotificationResources.ErrorNotConnectedToTheInternet);
                return;
            }

            DisplayLoading("Syncing...");
            try
            {
                var cacheManager = DI.Get<ICacheManagerBase>();
                // Changes made on the device are pushed before the cache reload starts.
                await cacheManager.PushOfflineSyncTables();
                await cacheManager.ReloadCache(forceCacheDownload: false);
                SuccessToastNotification(NotificationResources.SuccessSavedSuccessfully);
            }
            catch (Exception ex)
            {
                ProcessSyncException(ex);
            }
            finally
            {
                DismissLoading();
                // Runs on success and on failure, so the indicator is always dismissed and the
                // icon shows whatever is still pending.
                RunOnUiThread(RefreshSyncState);
            }
        }

        /// <summary>
        /// The offline manager refuses the switch when the cache is not ready (it says why); going
        /// online sends what was saved offline.
        /// </summary>
        private async Task ExecuteToggleOnlineCommand()
        {
            // The button is marked busy and disabled while the switch runs, which blocks a second
            // tap during the await.
            IsToggleOnlineButtonBusy = true;
            IsToggleOnlineButtonEnabled = false;
            try
            {
                var goOffline = !OfflineManager.IsOfflineMode;
                OfflineManager.ValidateAndSetOfflineMode(goOffline);

                // Mode is read again after the call. For example, if the app is offline, goOffline
                // is false. If the manager refuses the switch, IsOfflineMode stays true and
                // nothing is pushed.
                if (!goOffline && !OfflineManager.IsOfflineMode)
                {
                    await DI.Get<ICacheManagerBase>().PushOfflineSyncTables();
                }
            }
            catch (Exception ex)
            {
                ProcessSyncException(ex);
            }
            finally
            {
                IsToggleOnlineButtonBusy = false;
                IsToggleOnlineButtonEnabled = true;
                // Called directly here, so the text is also corrected when the manager refused the
                // switch and may not have raised its event.
                RefreshOnlineState();
            }
        }

        private async Task ExecuteLogoutCommand()
        {
            Analytics.TrackEvent("Menu Logout Tapped");

            if (!await DisplayConfirmation(NotificationResources.ConfirmationTitle, "Are you sure you want to log out?"))
            {
                return;
            }

            bool isLoggedOut;
            // Only the TalroNor logout takes isManualLogout; both receive the same connectivity
            // and authentication flags.
            if (IsITrak)
            {
                isLoggedOut = await DI.Get<TELRETIA.Mobile.Core.Services.iTrak.IUserData>().LogoutAsync(
                    ConnectivityManager.IsConnected, OfflineManager.IsOfflineMode, AuthenticationManager.IsServerUnavailable, AuthenticationManager.IsAuthenticated);
            }
            else
            {
                isLoggedOut = await DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserData>().LogoutAsync(
                    ConnectivityManager.IsConnected, OfflineManager.IsOfflineMode, AuthenticationManager.IsServerUnavailable, AuthenticationManager.IsAuthenticated, isManualLogout: true);
            }

            // When logout reports failure, the user stays on the menu with the name and image
            // unchanged.
            if (isLoggedOut)
            {
                UserName = null;
                UserImage = null;
                await GoToLogin();
            }
        }

        private async Task ExecuteSendDiagnosticDataCommand()
        {
            if (!await DisplayConfirmation(NotificationResources.ConfirmationTitle, "Send the diagnostic data of this device?"))
            {
                return;
            }

            DisplayLoading("Sending...");
            try
            {
                await DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient>().SendDiagnosticDataAsync();
                SuccessToastNotification("Diagnostic data sent");
            }
            catch (Exception ex)
            {
                // The error is logged and shown as a toast, not rethrown; the finally block still
                // dismisses the indicator.
                Logger.Log(ex);
                ErrorToastNotification("The diagnostic data could not be sent");
            }
            finally
            {
                DismissLoading();
            }
        }

        private static object GetResource(string key)
        {
            object value = null;
            // With no current application or no resources, TryGetValue is skipped and value stays
            // null, the same as a missing key.
            Application.Current?.Resources?.TryGetValue(key, out value);
            return value;
        }

        private static Color GetColor(string key, Color fallback)
        {
            // A resource that exists but is not a Color also gives the fallback.
            return GetResource(key) is Color color ? color : fallback;
        }

        private void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // object.Equals is used so reference types, value types and nulls all compare
            // correctly. PropertyChanged is raised only on a real change, under the name of the
            // calling property that CallerMemberName supplies.
            if (!Equals(field, value))
            {
                field = value;
                RaisePropertyChanged(propertyName);
            }
        }
    }
}
