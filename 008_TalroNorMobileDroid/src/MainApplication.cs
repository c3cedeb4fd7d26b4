/*
 * Sets up process-wide services when the Android app starts and tracks whether the app is in the
 * foreground. OnCreate registers this object for activity lifecycle callbacks, routes unhandled
 * managed exceptions to crash reporting, starts the Shiny host, initializes the shared app
 * context, and then binds Android implementations to the cross-platform interfaces in the
 * dependency container. The lifecycle callbacks keep the static State and the current-activity
 * plugin in step with the most recently created, started or resumed activity. Dispose removes the
 * exception handler that OnCreate added.
 */
using Android.App;
using Android.OS;
using Android.Runtime;

using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;

using IdentityModel.OidcClient.Browser;

using Microsoft.AppCenter.Crashes;

using Plugin.CurrentActivity;

using TalroNor.Mobile.Droid.Core;
using TalroNor.Mobile.Droid.Services;
using TalroNor.Mobile.Forms;
using TalroNor.Mobile.Forms.Util;

using TELRETIA.Mobile.Core.Interfaces;

using Shiny;

using System;
using System.Collections.Generic;

using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Application = Android.App.Application;

namespace TalroNor.Mobile.Droid
{
    /// <summary>
    /// Debuggable = false is written into the generated manifest entry for this application class.
    /// </summary>
    [Application(Debuggable = false)]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        #region Constructors

        /// <summary>
        /// Xamarin.Android calls this constructor to wrap an existing Java-side instance, so the
        /// JNI handle is passed to the base unchanged.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set to Active when any activity is created, started or resumed, and to Background when
        /// any activity pauses. When one activity hands over to another, it briefly reads
        /// Background until the next one resumes. Before the first callback it holds the enum's
        /// default value.
        /// </summary>
        internal static ApplicationState State { get; set; }

        #endregion

        #region Overrides

        public override void OnCreate()
        {
            base.OnCreate();

            // Register the lifecycle callbacks
            RegisterActivityLifecycleCallbacks(this);
            // The handler is static, so the same delegate can be removed in Dispose.
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionHandler;
            AndroidShinyHost.Init(this, new Startup());

            // The context is initialized here, before ConfigureAndroidSpecificDependencyInjection
            // registers this same instance for ICommonAppContext.
            CommonAppContext.Instance.Init();

            ConfigureAndroidSpecificDependencyInjection();
        }

        public override void OnTerminate()
        {
            base.OnTerminate();

            // Unregister the lifecycle callbacks
            UnregisterActivityLifecycleCallbacks(this);
        }

        protected override void Dispose(bool disposing)
        {
            AndroidEnvironment.UnhandledExceptionRaiser -= UnhandledExceptionHandler;
            base.Dispose(disposing);
        }

        #endregion

        #region ExceptionHadling

        internal static void UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs ex)
        {
            // The message and stack trace are always written to the console, whether or not a user
            // is known.
            Console.WriteLine(ex.Exception.Message + System.Environment.NewLine + ex.Exception.StackTrace);

            // A positive user ID marks a signed-in session, and the report is then tagged with
            // that ID and the company name. With an ID of zero or below, the error is sent without
            // properties.
            if (ZenmerelMobileSession.CurrentUserId > 0)
            {
                Crashes.TrackError(ex.Exception, new Dictionary<string, string>()
                {
                    { "User ID", ZenmerelMobileSession.CurrentUserId.ToString() },
                    { "Organization", ZenmerelMobileSession.CompanyName },
                });
            }
            else
                Crashes.TrackError(ex.Exception);
        }

        /// <summary>
        /// Called once from OnCreate. It pairs the app's own Android services and the
        /// Xamarin.Essentials implementations with their interfaces.
        /// </summary>
        private static void ConfigureAndroidSpecificDependencyInjection()
        {
            DI.MapClassToInterface<SQLiteAndroid, ISQLite>();
            DI.MapClassToInterface<ApplicationSettingsAndroid, IApplicationSettings>();
            DI.MapClassToInterface<BluetoothPrinterAndroid, IBluetoothPrinter>();
            DI.MapClassToInterface<HudDisplay, IHudDisplay>();
            DI.MapClassToInterface<LocalStorageServiceAndroid, ILocalStorageService>();
            DI.MapClassToInterface<ImageResizerAndroid, IImageResizer>();
            DI.MapClassToInterface<CredentialsService, ICredentialsService>();
            DI.MapClassToInterface<TalroNor.Mobile.Forms.Helpers.XamarinMessagingCenter, IMessagingCenter>();
            DI.MapClassToInterfaceSingleton<BluetoothBeaconAndroid, IBluetoothBeacon>();
            DI.MapClassToInterface<NfcTagReader, INfcTagReader>();
            DI.MapClassToInterface<OrientationService, IOrientationService>();
            DI.MapClassToInterface<LocalNotificationImplementation, ILocalNotification>();
            DI.MapClassToInterfaceSingleton<Melberel.DataSync.Client.BackgroundUploadHandler, Melberel.DataSync.Client.IDataSyncUploadHandler>();

            DI.MapClassToInterface<ChromeCustomTabsBrowser, IBrowser>();
            DI.MapClassToInterface<GpsForegroundServiceManager, IGpsForegroundServiceManager>();
            DI.MapClassToInterfaceSingleton<AlertButtonService, IAlertButtonService>();
            DI.MapClassToInterfaceSingleton<RemoteNotificationService, IRemoteNotificationService>();
            DI.MapClassToInterfaceSingleton<PermissionsImplementation, IPermissions>();
            DI.MapClassToInterfaceSingleton<FileSystemImplementation, IFileSystem>();
            DI.MapClassToInterfaceSingleton<ConnectivityImplementation, IConnectivity>();
            DI.MapClassToInterfaceSingleton<BatteryImplementation, IBattery>();

            // Registers the instance that OnCreate already initialized, so anything that resolves
            // ICommonAppContext receives that same object.
            DI.RegisterInstance<Common.Mobile.Forms.ICommonAppContext>(TalroNor.Mobile.Forms.CommonAppContext.Instance);

            // Static settings for the background upload service: the MainActivity type, the
            // notification icon resource and the localized upload message.
            Melberel.DataSync.Client.BackgroundUploadService.Configuration.CallbackActivity = typeof(MainActivity);
            Melberel.DataSync.Client.BackgroundUploadService.Configuration.NotificationIcon = Resource.Drawable.melberel_notification_icon;
            Melberel.DataSync.Client.BackgroundUploadService.Configuration.NotificationMessage = Common.Mobile.Resources.NotificationResources.DigitalMediaUploadMessage;
        }

        #endregion

        #region Lifecycle Callbacks

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            State = ApplicationState.Active;

            // Keeps the plugin pointing at the newest activity, so code that needs an Activity
            // gets the current one.
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityResumed(Activity activity)
        {
            State = ApplicationState.Active;

            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStarted(Activity activity)
        {
            State = ApplicationState.Active;

            Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = activity;
        }

        /// <summary>
        /// Destroying an activity neither changes State nor clears the plugin's activity reference.
        /// </summary>
        public void OnActivityDestroyed(Activity activity)
        {
            // This method is deliberately empty :)
        }

        public void OnActivityPaused(Activity activity)
        {
            // A pause alone marks the app as backgrounded. The stop callback below adds nothing
            // further.
            State = ApplicationState.Background;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
            // This method is deliberately empty :)
        }

        public void OnActivityStopped(Activity activity)
        {
            // This method is deliberately empty :)
        }

        #endregion
    }
}
