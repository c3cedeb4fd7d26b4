using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Services.DataManagement;
using Common.Mobile.Resources;
using Microsoft.AppCenter.Analytics;
using Plugin.Connectivity.Abstractions;
using System;

namespace Common.Mobile.Core
{
    /// <summary>
    /// Holds the offline-mode flag, persists it through IApplicationSettings, and checks
    /// connectivity and cache state before switching modes.
    /// </summary>
    public class OfflineManager : IOfflineManager
    {
        readonly IToastService _toastService;
        readonly IConnectivity _crossConnectivity;
        readonly IDeviceManager _deviceManager;
        readonly IApplicationSettings _applicationSettings;
        readonly Func<ICacheCompletionHandler> _cacheCompletionHandler;
        public event EventHandler OfflineModeChanged;

        public virtual bool IsOfflineMode { get; private set; }

        /// <summary>
        /// Both cache checks report false when the lazy handler or its value is null.
        /// </summary>
        public bool IsCacheDownloadCompletedSuccessfully => _cacheCompletionHandler()?.IsCacheCompletedSuccessfully() ?? false;

        private bool IsCacheNewerThan24Hours => _cacheCompletionHandler()?.IsCacheNewerThan24Hours() ?? false;

        public bool IsConnected => _crossConnectivity.IsConnected;

        public OfflineManager(IToastService toastService,
                               IConnectivity crossConnectivity,
                               Lazy<ICacheCompletionHandler> cacheManager,
                               IDeviceManager deviceManager,
                               IApplicationSettings applicationSettings)
        {
            _toastService = toastService;

            _crossConnectivity = crossConnectivity;
            _crossConnectivity.ConnectivityChanged += HandleConnectivityChanged;

            _deviceManager = deviceManager;

            // Deferred through Lazy, so the cache handler is created only when a cache check first
            // runs.
            _cacheCompletionHandler = () => cacheManager?.Value;

            _applicationSettings = applicationSettings;
            // Settings are loaded before the flag is read, so offline mode survives restarts.
            _applicationSettings.Load();
            IsOfflineMode = _applicationSettings.IsOfflineMode;
        }

        public void SetIsOfflineMode(bool isOfflineMode)
        {
            IsOfflineMode = isOfflineMode;

            // ensures that no changes are overwritten
            _applicationSettings.Load();
            _applicationSettings.IsOfflineMode = IsOfflineMode;
            _applicationSettings.Save();

            // Raised only after the setting is saved, so handlers that read the settings see the
            // new value.
            RaiseOnOfflineModeChanged();
        }

        /// <summary>
        /// Toasts only report the outcome. On any error or warning the mode is left unchanged.
        /// </summary>
        public void ValidateAndSetOfflineMode(bool enableOfflineMode)
        {
            // Enabling succeeds when connected with a completed cache download, or when offline
            // with a cache newer than 24 hours.
            if (enableOfflineMode)
            {
                // Trying to set offline mode && user is not connected i.e. in offline mode && they don't have a cache view in the last 24 hours - error
                if (!IsConnected && !IsCacheNewerThan24Hours)
                {
                    ToastNotification(ToastNotificationType.Error, NotificationResources.ErrorTitle, NotificationResources.ErrorCacheNotSyncdIn24Hours, 3);
                    return;
                }
                // Trying to set offline mode && user is connected i.e. online mode && cache has not finished downloading - warning
                else if (IsConnected && !IsCacheDownloadCompletedSuccessfully)
                {
                    ToastNotification(ToastNotificationType.Warning, NotificationResources.WarningTitle, NotificationResources.WarningWaitForCacheToFinishDownloading, 3);
                    return;
                }

                ToastNotification(ToastNotificationType.Success, NotificationResources.SuccessTitle, NotificationResources.SuccessYouAreNowInOfflineMode, 3);
            }
            else
            {
                // Trying to disable offline mode when user is not connected i.e. offline mode
                if (!IsConnected)
                {
                    ToastNotification(ToastNotificationType.Error, NotificationResources.ErrorTitle, NotificationResources.ErrorNotConnectedToTheInternet, 3);
                    return;
                }
                // Trying to disable offline mode when user is connected i.e. online mode && cache has not finished downloading - error
                else if (!IsCacheDownloadCompletedSuccessfully)
                {
                    ToastNotification(ToastNotificationType.Error, NotificationResources.ErrorTitle, NotificationResources.ErrorCacheNotDownloadedSuccessfully, 3);
                    return;
                }

                // Disabling requires both a connection and a completed cache download.
                ToastNotification(ToastNotificationType.Success, NotificationResources.SuccessTitle, NotificationResources.SuccessYouAreNowOnline, 3);
            }
            SetIsOfflineMode(enableOfflineMode);
            // Tracked after the switch, so the event name reflects the new mode.
            Analytics.TrackEvent(IsOfflineMode ? "User in Offline Mode" : "User in Online Mode");
        }
        public string GetOfflineLabelText()
        {
            var offlineLabelText = string.Empty;
            if (IsOfflineMode)
            {
                // If offline mode is on, but active connection is available, the label says so
                // If offline mode is on, and active connection is not available, offline label should be displayed
                // If user is completely online, nothing is displayed on the label
                offlineLabelText = @"Offline";
                if (IsConnected)
                {
                    offlineLabelText = @"Offline (Active Connection available)";
                }
            }
            return offlineLabelText;
        }

        void ToastNotification(ToastNotificationType type, string title, string message, double seconds)
        {
            // Posted to the UI thread so this can be called from any thread. The toast appears
            // after this method returns.
            _deviceManager.RunOnUiThread(() => _toastService.SendToast(type, title, message, seconds));
        }

        void RaiseOnOfflineModeChanged()
        {
            OfflineModeChanged?.Invoke(this, EventArgs.Empty);
        }

        void HandleConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // When online, the label text does not depend on connectivity, so changes are
            // announced only in offline mode.
            if (IsOfflineMode)
            {
                RaiseOnOfflineModeChanged();
            }
        }
    }
}
