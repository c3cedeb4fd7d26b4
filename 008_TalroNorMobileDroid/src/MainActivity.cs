/*
 * Hosts the Xamarin.Forms app as a single-instance activity. It sets up the UI and plugin
 * libraries, the Flic 2 button manager and the push notification channel, then loads App with any
 * launch extras. Later lifecycle calls route work through the DI container: leaving the foreground
 * arms a safety-check alarm, new intents go to uploads or to a push-notification handler, and
 * destruction stops the GPS and alert-button services before killing the process. The static Flic
 * callbacks turn button events into static events, and OnActivityResult tells OidcCallbackActivity
 * that the login tab was left.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Factories;
using Common.Mobile.Forms.Handlers;
using DeviceOrientation.Forms.Plugin.Droid;
using FFImageLoading.Forms.Platform;
using IO.Flic.Flic2libandroid;
using Melberel.Mobile.Forms;
using Plugin.Permissions;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Util;
using Rg.Plugins.Popup.Services;
using Shiny;
using Shiny.Locations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using HttpClient = System.Net.Http.HttpClient;
using Console = System.Console;
using Application = Android.App.Application;

namespace TalroNor.Mobile.Droid
{
    [Activity(Label = "TalroNor Mobile", Theme = "@style/MyTheme", LaunchMode = LaunchMode.SingleInstance, ConfigurationChanges = ConfigChanges.FontScale | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    [ExcludeFromCodeCoverage]
    public class MainActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Raised with a null sender by the static OnAlertButton methods; as static events, their
        /// subscriptions last as long as the process rather than one activity instance.
        /// </summary>
        public static event EventHandler<AlertButtonEventArgs> AlertButtonClick;
        public static event EventHandler<AlertButtonEventArgs> AlertButtonDoubleClick;
        public static event EventHandler<AlertButtonEventArgs> AlertButtonHold;
        public static event EventHandler<AlertButtonEventArgs> AlertButtonDidConnect;

        /// <summary>
        /// Stays unset if Flic2Manager initialisation throws in OnCreate.
        /// </summary>
        public static Flic2Manager AlertButtonManager { get; set; }

        public override void OnBackPressed()
        {
            // Back presses go to the popup plugin only; base.OnBackPressed is not called.
            Rg.Plugins.Popup.Popup.SendBackPressed(null);

        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Layout resources have to be assigned before base.OnCreate, which reads them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            // Forms flags have to be set before Forms.Init.
            Xamarin.Forms.Forms.SetFlags("SwipeView_Experimental");

            Rg.Plugins.Popup.Popup.Init(this);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Xamarin.FormsMaps.Init(this, savedInstanceState);
            UserDialogs.Init(this);
            PlatformExtensions.ShinyOnCreate(this);

            // Copies each view's AutomationId into the native content description; see
            // Forms_ViewInitialized.
            Xamarin.Forms.Forms.ViewInitialized += Forms_ViewInitialized;

            DeviceOrientationImplementation.Init();
            CachedImageRenderer.Init(true);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            FFImageLoading.ImageService.Instance.Initialize(new FFImageLoading.Config.Configuration()
            {
                HttpClient = new HttpClient(new AuthenticatedHttpImageClientHandler())
            });

            try
            {
                // A failure is only logged, and start-up goes on without a new manager.
                AlertButtonManager = Flic2Manager.InitAndGetInstance(this, new Handler(MainLooper));
            }
            catch (Exception ex)
            {
                Console.WriteLine("MAINACTIVITY EXCEPTION: " + ex.Message);
            }

            // Extras on the launch intent, for example from a tapped push notification, are turned
            // into a string dictionary for App. The value stays null when there are none.
            IDictionary<string, string> pushNotificationBundle = null;
            if (this.Intent?.Extras != null)
            {
                pushNotificationBundle = ToDictionary(Intent.Extras);
            }
            LoadApplication(new App(pushNotificationBundle));

            // Removing before adding keeps exactly one subscription if OnCreate runs again in the
            // same process.
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= MainApplication.UnhandledExceptionHandler;
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += MainApplication.UnhandledExceptionHandler;

            Window.SetSoftInputMode(SoftInput.AdjustResize);

            var availability = GoogleApiAvailability.Instance;
            // The channel is created only when Play Services is available and on Android O or
            // later, which has notification channels. The early return skips nothing else, because
            // this is the last step.
            if (availability.IsGooglePlayServicesAvailable(this) == ConnectionResult.Success)
            {
                //Create the notification channel for melberel
                if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                {
                    return;
                }
                var channel = new NotificationChannel("com.melberel.app.pushnotification.channel", "Melberel Mobile", NotificationImportance.Default)
                {
                    Description = "Melberel Mobile notifications appear in this channel"
                };
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        protected override void OnPause()
        {
            base.OnPause();

            // The safety-check alarm is re-armed every time the activity leaves the foreground,
            // for the TalroNor product only.
            if (DI.Get<IApplicationSettings>().Product.IsTalroNor())
            {
                StartBackgroundSafetyCheck();
            }
        }

        protected override void OnDestroy()
        {
            // Errors while stopping services are only logged, so base.OnDestroy and the process
            // kill still run.
            try
            {
                var locationService = DI.Get<IGpsManager>();
                var foregroundService = DI.Get<IGpsForegroundServiceManager>();
                // The foreground service is stopped only while GPS is listening; the listener is
                // stopped in either case.
                if (locationService.IsListening)
                {
                    foregroundService.StopService();
                }
                locationService.StopListener();
                DI.Get<IAlertButtonService>().StopForegroundService();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            base.OnDestroy();
            // Ends the whole process, so static state such as AlertButtonManager and event
            // subscribers does not carry over to the next launch.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            // An intent flagged backgroundUpload opens the uploads screen, and the rest of the
            // handling is skipped.
            if (intent.GetBooleanExtra("backgroundUpload", false))
            {
                DI.Get<IUploadNavigation>().GoToUploads();
                return;
            }

            // If the factory returns a handler for these extras, its press handler is started
            // without being awaited, and the base and Shiny handling are skipped.
            if (DI.TryGet<INotificationHandlerFactory>(out var handlerFactory))
            {
                var pushData = ToDictionary(intent.Extras);
                var handler = handlerFactory.Get(pushData);
                if (handler != null)
                {
                    handler.OnNotificationPressedAsync(pushData);
                    return;
                }
            }

            base.OnNewIntent(intent);
            PlatformExtensions.ShinyOnNewIntent(this, intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The login tab returned under its request code. Raising the callbacks with null makes
            // ChromeCustomTabsBrowser complete any pending login as a user cancel. Other request
            // codes go to the base.
            if (requestCode == ChromeCustomTabsBrowser.LOGIN_DISMISSED)
            {
                OidcCallbackActivity.RaiseCallbacks(null);
                return;
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void Forms_ViewInitialized(object sender, ViewInitializedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(e.View.AutomationId))
            {
                e.NativeView.ContentDescription = e.View.AutomationId;
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Marks the app foregrounded, then hands the same result to each of the three
            // permission libraries in turn.
            MainApplication.State = ApplicationState.Foregrounded;
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PlatformExtensions.ShinyRequestPermissionsResult(this, requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Each Flic callback wraps the button name, address, queued flag, timestamp and action in
        /// AlertButtonEventArgs, then raises the matching static event if anyone has subscribed.
        /// </summary>
        public static void OnAlertButtonDoubleClick(Flic2Button button, bool queued, long timestamp)
        {
            AlertButtonDoubleClick?.Invoke(null, new AlertButtonEventArgs(
                button.Name, button.BdAddr, queued, timestamp, AlertButtonEventArgs.AlertButtonAction.DoubleClick, false));
        }

        public static void OnAlertButtonHold(Flic2Button button, bool queued, long timestamp)
        {
            AlertButtonHold?.Invoke(null, new AlertButtonEventArgs(
                button.Name, button.BdAddr, queued, timestamp, AlertButtonEventArgs.AlertButtonAction.Hold, false));
        }

        public static void OnAlertButtonClick(Flic2Button button, bool queued, long timestamp)
        {
            AlertButtonClick?.Invoke(null, new AlertButtonEventArgs(
                button.Name, button.BdAddr, queued, timestamp, AlertButtonEventArgs.AlertButtonAction.Click, false));
        }

        public static void OnAlertButtonDidConnect(Flic2Button button)
        {
            // A connection event has no queued flag, timestamp or action.
            AlertButtonDidConnect?.Invoke(null, new AlertButtonEventArgs(
                button.Name, button.BdAddr, false, null, null, false));
        }

        /// <summary>
        /// Schedules SafetyCheckReceiver for when the current safety-check window runs out, counted
        /// from the last recorded check.
        /// </summary>
        private void StartBackgroundSafetyCheck()
        {
            // No alarm is set until the settings cache has completed and the safety check is enabled.
            if (SystemSettingsData.CacheStatus != TELRETIA.Mobile.Core.Bases.CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            if (!TalroNorBasePageModel.IsSafetyCheckEnabled.Value)
            {
                return;
            }

            var intent = new Intent(this, typeof(SafetyCheckReceiver));
            // Request code 0 with UpdateCurrent gives the same PendingIntent each time, so each
            // call replaces the earlier alarm rather than adding another.
            var pendingIntent = PendingIntent.GetBroadcast(this, 0, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);
            var alarmManager = GetSystemService(AlarmService).JavaCast<AlarmManager>();

            // The int cast truncates elapsed minutes. Example: with a maximum of 60 and the last
            // check 45.8 minutes ago, elapsed is 45, leaving 15 minutes, or 900000 ms. At 70
            // minutes ago the remainder is 0, and the alarm is due at once.
            var timeElapsedMinutes = (int)DateTime.Now.Subtract(TalroNorBasePageModel.LastSafetyCheckDateTime).TotalMinutes;
            var maxSafetyCheckMinutes = TalroNorBasePageModel.MaxSafetyCheckMinutes.Value;
            var remainingMillis = (timeElapsedMinutes <= maxSafetyCheckMinutes ? maxSafetyCheckMinutes - timeElapsedMinutes : 0) * 60 * 1000;
            // ElapsedRealtimeWakeup counts from boot and wakes the device when the alarm is due.
            alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + remainingMillis, pendingIntent);
        }

        /// <summary>
        /// Every extra is read with GetString, so values that are not strings come back as null. A
        /// null bundle yields an empty dictionary.
        /// </summary>
        private IDictionary<string, string> ToDictionary(Bundle bundle)
        {
            var dict = new Dictionary<string, string>();
            if (bundle == null)
            {
                return dict;
            }

            foreach (var key in bundle.KeySet())
            {
                dict.Add(key, bundle.GetString(key));
            }

            return dict;
        }
    }

}
