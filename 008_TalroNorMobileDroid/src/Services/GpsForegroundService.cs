/*
 * An Android location foreground service that keeps Shiny's IGpsManager listener running behind an
 * ongoing notification. GpsForegroundServiceManager uses the static StartService and StopService
 * helpers, which launch or stop the service and keep a static running flag. OnCreate builds the
 * notification once. OnStartCommand promotes the service and starts a GPS listener on the main
 * thread. OnDestroy stops the listener and removes the notification. The running flag tracks only
 * requests made through the static helpers.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Shiny.Locations;
using System;
using System.Diagnostics.CodeAnalysis;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    [Service(ForegroundServiceType = Android.Content.PM.ForegroundService.TypeLocation)]
    public class GpsForegroundService : Service
    {
        const int ForegroundServiceId = 9000;
        const string ForegroundChannelId = "com.melberel.app.foreground";

        Notification _foregroundNotification;

        /// <summary>
        /// Only the static StartService and StopService change this flag. OnDestroy leaves it as it
        /// is.
        /// </summary>
        static bool _isRunning;
        public static bool IsRunning => _isRunning;

        /// <summary>
        /// The application context is captured once, when the type initialises, and shared by the
        /// static helpers and the notification builder.
        /// </summary>
        static Context Context { get; } = global::Android.App.Application.Context;

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            // OnCreate runs before the first OnStartCommand, so the notification exists by the
            // time StartForeground needs it.
            if (_foregroundNotification == null)
            {
                _foregroundNotification = BuildForegroundNotification();
            }
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // After StartForegroundService, StartForeground must be called promptly. Repeating it
            // with the same id on later start commands updates the single notification.
            StartForeground(ForegroundServiceId, _foregroundNotification);

            // The listener start is queued to the main thread and not awaited, so this method
            // returns before the GPS request completes.
            Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
            {
                var gpsManager = Common.Mobile.Core.Utilities.DI.Get<IGpsManager>();

                // This requests updates every 5 seconds with a 3-second throttled interval, at
                // normal priority and without background mode.
                var request = new GpsRequest
                {
                    UseBackground = false,
                    Priority = GpsPriority.Normal,
                    Interval = TimeSpan.FromSeconds(5),
                    ThrottledInterval = TimeSpan.FromSeconds(3)
                };

                await gpsManager.StartListener(request);
            });

            // Sticky asks the system to recreate the service after a kill and call this method
            // again, which restarts the listener.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            var gpsManager = Common.Mobile.Core.Utilities.DI.Get<IGpsManager>();

            // Stopping the listener is queued to the main thread, and any exception from it is
            // swallowed so that it cannot surface after the service is gone.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await gpsManager.StopListener();
                }
                catch (Exception)
                {
                }
            });

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                StopForeground(StopForegroundFlags.Remove);
            }
            else
            {
                StopForeground(true);
            }

            StopSelf();
        }

        /// <summary>
        /// This runs only when StopService is called on this service instance as a context. The
        /// static helper stops the service through the application context, and there OnDestroy
        /// stops the listener.
        /// </summary>
        public override bool StopService(Intent name)
        {
            var gpsManager = Common.Mobile.Core.Utilities.DI.Get<IGpsManager>();

            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                await gpsManager.StopListener();
            });

            return base.StopService(name);
        }

        public static void StartService()
        {
            if (IsRunning)
            {
                return;
            }

            var intent = new Intent(Context, typeof(GpsForegroundService));

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                AndroidX.Core.Content.ContextCompat.StartForegroundService(Context, intent);
            }
            else
            {
                Context.StartService(intent);
            }

            // The flag is set after the start call, so if that call throws, the flag stays false.
            _isRunning = true;
        }

        public static void StopService()
        {
            var intent = new Intent(Context, typeof(GpsForegroundService));

            Context.StopService(intent);
            _isRunning = false;
        }

        Notification BuildForegroundNotification()
        {
            var intent = new Intent(Context, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.SingleTop);

            // Request code 0 with a MainActivity intent matches the alert-button notification, so
            // both notifications share one pending intent that UpdateCurrent refreshes.
            PendingIntent pendingIntent = PendingIntent.GetActivity(Context, 0, intent, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            var title = "Melberel Mobile GPS";

            var mBuilder = new AndroidX.Core.App.NotificationCompat.Builder(Context, ForegroundChannelId)
                .SetContentTitle(title)
                .SetSmallIcon(Resource.Drawable.icon_notification)
                .SetOngoing(true)
                .SetContentIntent(pendingIntent);

            // A channel must exist on O and later. Creating it again with the same id is harmless,
            // so each build does it.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Create the NotificationChannel for Android O                
                var notificationChannel = new NotificationChannel(ForegroundChannelId, title, NotificationImportance.High)
                {
                    Importance = NotificationImportance.High
                };

                notificationChannel.SetShowBadge(true);

                var notificationManager = Context.GetSystemService(Context.NotificationService) as NotificationManager;
                if (notificationManager != null)
                {
                    mBuilder.SetChannelId(ForegroundChannelId);
                    notificationManager.CreateNotificationChannel(notificationChannel);
                }
            }

            var result = mBuilder.Build();
            return result;
        }
    }
}
