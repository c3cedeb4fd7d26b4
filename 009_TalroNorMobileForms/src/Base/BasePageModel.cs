using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Resources;

using Melberel.DataSync.Client;
using Melberel.DataSync.Core;

using Plugin.Media.Abstractions;

using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Interfaces;

using TalroNor.Mobile.Forms.PageModels;

namespace TalroNor.Mobile.Forms.Base
{
    /// <inheritdoc />
    public abstract class BasePageModel : Common.Mobile.Forms.Base.BasePageModel
    {
        /// <summary>
        /// These factories are static and can be replaced before first use; each instance resolves
        /// its service once, lazily, and caches it, so replacing a factory later does not affect
        /// instances that already resolved it.
        /// </summary>
        public static Func<IAuthenticationManager> AuthenticationManagerFactory { get; set; } = DI.Get<IAuthenticationManager>;

        public static Func<IDataSyncManager> DataSyncManagerFactory { get; set; } = DI.Get<IDataSyncManager>;

        public static Func<IOidcClientFactory> OidcClientFactoryFactory { get; set; } = DI.Get<IOidcClientFactory>;

        public static Func<IAlertButtonService> AlertButtonServiceFactory { get; set; } = DI.Get<IAlertButtonService>;

        private IAuthenticationManager _authenticationManager;
        protected IAuthenticationManager AuthenticationManager
        {
            get
            {
                if (_authenticationManager == null)
                {
                    _authenticationManager = AuthenticationManagerFactory();
                }

                return _authenticationManager;
            }
        }


        private IDataSyncManager _dataSyncManager;
        protected IDataSyncManager DataSyncManager
        {
            get
            {
                if (_dataSyncManager == null)
                {
                    _dataSyncManager = DataSyncManagerFactory();
                }

                return _dataSyncManager;
            }
        }

        private IOidcClientFactory _oidcClientFactory;
        protected IOidcClientFactory OidcClientFactory
        {
            get
            {
                if (_oidcClientFactory == null)
                {
                    _oidcClientFactory = OidcClientFactoryFactory();
                }

                return _oidcClientFactory;
            }
        }

        private IAlertButtonService _alertButtonService;
        protected IAlertButtonService AlertButtonService
        {
            get
            {
                if (_alertButtonService == null)
                {
                    _alertButtonService = AlertButtonServiceFactory();
                }
                return _alertButtonService;
            }
        }

        public override void PushPageModel<T>(object data = null)
        {
            // The authentication check runs before any navigation, so an unauthenticated user's
            // push is silently dropped with no error or alert.
            if (!AuthenticationManager.IsAuthenticated)
            {
                return;
            }

            base.PushPageModel<T>(data);
        }

        public override async Task PushPageModelAsync<T>(object data = null)
        {
            if (!AuthenticationManager.IsAuthenticated)
            {
                return;
            }

            await base.PushPageModelAsync<T>(data);
        }

        public override async Task PushModalPageModelAsync<T>(object data = null)
        {
            if (!AuthenticationManager.IsAuthenticated)
            {
                return;
            }

            await base.PushModalPageModelAsync<T>(data);
        }

        public override void PushModalPageModel<T>(object data = null)
        {
            if (!AuthenticationManager.IsAuthenticated)
            {
                return;
            }

            base.PushModalPageModel<T>(data);
        }

        protected internal async Task GoToMainDashboard(object data = null)
        {
            await RootNavigation.GoToMainDashboard(data);
        }

        protected internal async Task GoToLoginLicenseRevoke()
        {
            if (Common.Mobile.Core.AuthenticationManager.IsLicenseRevokePopUpOpen)
            {
                return;
            }
            // The static flag guards against several screens reacting to the same revocation at
            // once; it is cleared only after the alert is dismissed, and if login navigation or
            // the alert throws it stays set.
            Common.Mobile.Core.AuthenticationManager.IsLicenseRevokePopUpOpen = true;

            await base.GoToLogin();
            await DeviceManager.DisplayAlert(NotificationResources.WarningTitle, NotificationResources.LicenseRevoked, "OK");

            Common.Mobile.Core.AuthenticationManager.IsLicenseRevokePopUpOpen = false;
        }

        protected internal async Task GoToServerUnavailablePage()
        {
            if (Common.Mobile.Core.AuthenticationManager.IsServerUnavailablePageOpen)
            {
                return;
            }

            // This flag is never cleared here, so later calls return early until code elsewhere
            // resets it, which keeps a second server-unavailable modal from stacking.
            Common.Mobile.Core.AuthenticationManager.IsServerUnavailablePageOpen = true;

            await RunOnUiThreadAsync(async () => { await PushModalPageModelAsync<ServerUnavailablePageModel>(); });
        }

        protected virtual async Task GoToUploads()
        {
            // Navigation happens only when an IUploadNavigation is registered; otherwise the call
            // does nothing.
            if (DI.TryGet(out IUploadNavigation uploadNavigation))
            {
                await uploadNavigation.GoToUploads();
            }
        }

        /// <summary>
        /// True only when there are unsynced changes and the app is not in offline mode, so retries
        /// are not attempted while offline.
        /// </summary>
        protected bool RetrySaveToServer()
        {
            return DataSyncManager.HasPendingSyncChanges() && !OfflineManager.IsOfflineMode;
        }

        protected async Task DisplayDigitalMediaActionSheetAsync(
            Func<MediaFile, Task> callback,
            bool showDeleted = false,
            Func<Task> deletedCallback = null)
        {
            // deletedCallback should ne not null if showDeleted is true;
            string deletedAction = showDeleted ? "Remove" : null;

            var action = await DisplayActionSheet("Select an action", "Cancel", deletedAction,
                new[] { "Select an existing photo", "Take a photo" });

            // Permission is checked before the switch so a denied request shows its alert and
            // returns without opening a picker; "Remove", "Cancel" and a dismissed sheet skip both
            // checks.
            if (action == "Select an existing photo")
            {
                if (!await RequestReadOnlyStoragePermission())
                {
                    await DisplayAlert(
                        NotificationResources.PermissionRequired,
                        NotificationResources.PermissionNoAccessStorage,
                        "OK");
                    return;
                }
            }
            else if (action == "Take a photo" && !await RequestCameraPermission())
            {
                await DisplayAlert(
                    NotificationResources.PermissionRequired,
                    NotificationResources.PermissionNoAccessCamera,
                    "OK");
                return;
            }

            switch (action)
            {
                case "Remove":
                    if (deletedCallback != null) await deletedCallback();
                    break;
                case "Select an existing photo":
                case "Take a photo":
                    {
                        // Either branch may return null when the user cancels or an error was
                        // caught, so callback can receive null; the using block disposes the media
                        // file after the callback finishes, so the callback must not keep it.
                        using (var image = action == "Take a photo"
                            ? await TakePhotoAsync(new StoreCameraMediaOptions
                            {
                                DefaultCamera = CameraDevice.Rear,
                                PhotoSize = PhotoSize.Medium,
                                CompressionQuality = 92
                            })
                            : await SelectPhotoAsync(new PickMediaOptions
                            {
                                PhotoSize = PhotoSize.Medium,
                                CompressionQuality = 92
                            }))
                        {
                            if (callback != null) await callback(image);
                        }

                        break;
                    }
            }
        }

        protected async Task<MediaFile> SelectPhotoAsync(PickMediaOptions options)
        {   // WORKAROUND CODE TO DISABLE ON RESUME ON AFTER OPENING CAMERA.
            MediaFile photo = null;

            try
            {
                await DeviceManager.RunOnUiThreadAsync(async () =>
                {
                    App.IsBackgroundForPhotoOrFile = true;

                    var media = MediaFactory();
                    photo = await media.PickPhotoAsync(options);
                });
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            finally
            {
                App.IsBackgroundForPhotoOrFile = false;
            }

            return photo;
        }

        protected async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            MediaFile photo = null;
            try
            {
                // Set before the camera opens so the app can tell the camera took it to the
                // background; finally resets it even when an error is logged.
                App.IsBackgroundForPhotoOrFile = true;

                var media = MediaFactory();
                photo = await media.TakePhotoAsync(options);
                // A photo with an empty path is still returned after the toast, so callers should
                // check Path as well as null.
                if (photo != null && string.IsNullOrWhiteSpace(photo.Path))
                {
                    ErrorToastNotification("The selected image is invalid or it cannot be opened, please select another image.");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Unexpected error selecting existing image for digital media", ex));
                Logger.Log(ex);
            }
            finally
            {
                App.IsBackgroundForPhotoOrFile = false;
            }

            return photo;
        }

        public byte[] MediaFileToByteArray(MediaFile mediaFile)
        {
            using (var ms = new MemoryStream())
            {
                // The stream comes with rotation applied and is copied fully into memory; a null
                // mediaFile throws here.
                mediaFile.GetStreamWithImageRotatedForExternalStorage().CopyTo(ms);
                return ms.ToArray();
            }
        }



        protected async Task WhenCachesComplete(params Func<CacheStatus>[] caches)
        {
            // Polls every 300 ms until every delegate reports Complete at the same check; with no
            // caches passed All is true and this returns at once, and there is no timeout, so a
            // cache that never completes keeps the caller waiting forever.
            while (!caches.All(x => x() == CacheStatus.CompletedSuccessfully))
            {
                await Task.Delay(300);
            }
        }

        protected Task<bool> DisplayDiscardChanges(string title, string message, string yesLabel = "Discard", string noLabel = "Keep Editing")
        {
            return DeviceManager.DisplayAlert(title, message, yesLabel, noLabel);
        }

        protected override bool ShouldShowToast()
        {
            // && binds tighter than ||, so UrlSetup screens always show toasts whether or not the
            // user is signed in; for other screens a server outage hides toasts unless offline
            // mode is on.
            return AuthenticationManager.IsAuthenticated && (!AuthenticationManager.IsServerUnavailable || OfflineManager.IsOfflineMode) || GetType().ToString().Contains("UrlSetup");
        }

        public virtual void ProcessSyncException(Exception ex)
        {
            Logger.Log(new Exception("Error syncing data: ", ex));

            var exceptionMessage = ex.Message;

            if (ex is DataSyncException dataSyncException)
            {
                // Server error detail is appended only when Details is a DataSyncError; otherwise
                // just the outer message is shown.
                if (dataSyncException.Details is DataSyncError dataSyncError)
                {
                    exceptionMessage = exceptionMessage + " " + dataSyncError.ExceptionMessage;
                }
            }

            // The toast uses a duration argument of 5 so this warning stays up longer than the
            // default.
            ErrorToastNotification($"Error syncing data: Data Loss may occur   {exceptionMessage}", 5);
        }
    }
}
