/*
 * An Android foreground service, declared for the location and connected-device types, that keeps
 * the alert-button process alive behind an ongoing notification. Each start command builds the
 * notification and promotes the service with it. Destroying the service removes that notification.
 * On Android O and later the channel is created while the notification is built, so it exists
 * before StartForeground posts the notification.
 */
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;

namespace TalroNor.Mobile.Droid.Services
{
    [ExcludeFromCodeCoverage]
    [Service(ForegroundServiceType = Android.Content.PM.ForegroundService.TypeLocation | Android.Content.PM.ForegroundService.TypeConnectedDevice)]
    class AlertButtonForegroundService : Android.App.Service
    {
        /// <summary>
        /// This channel id differs from the GPS service's channel, so the two foreground
        /// notifications sit in separate channels.
        /// </summary>
        private const string ForegroundChannelId = "com.melberel.mobile.alertbutton.channel";
        private const int ServiceRunningNotificationId = 10000;

        public override IBinder OnBind(Intent intent)
        {
            // Binding is not supported because the service is only ever started; returning null
            // rejects bind requests.
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            var notification = BuildNotification();

            StartForeground(ServiceRunningNotificationId, notification);

            // Sticky asks the system to recreate the service after a kill and call OnStartCommand
            // again, possibly with a null intent. The intent is not read here, so the notification
            // is simply rebuilt.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            // The flag overload of StopForeground exists from O on. Older versions use the boolean
            // form, where true also removes the notification.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                StopForeground(StopForegroundFlags.Remove);
            }
            else
            {
                StopForeground(true);
            }

            StopSelf();

            base.OnDestroy();
        }

        public Notification BuildNotification()
        {
            var activityIntent = new Intent(Application.Context, typeof(MainActivity));
            // SingleTop makes a tap on the notification reuse MainActivity when it is already on
            // top, instead of stacking a new instance.
            activityIntent.AddFlags(ActivityFlags.SingleTop);

            // Immutable is required for pending intents on current Android versions. With request
            // code 0 and the same MainActivity intent, UpdateCurrent updates one shared pending
            // intent rather than creating another.
            PendingIntent pendingIntent = PendingIntent.GetActivity(Application.Context, 0,
                                                                    activityIntent,
                                                                    PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            var mBuilder = new NotificationCompat.Builder(Application.Context, ForegroundChannelId)
                .SetContentTitle("Melberel Mobile Alert Button")
                .SetSmallIcon(Resource.Drawable.icon_notification)
                .SetOngoing(true)
                .SetContentIntent(pendingIntent);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // Create the NotificationChannel for Android O                
                var notificationChannel = new NotificationChannel(ForegroundChannelId,
                                                                  "Melberel Alert Button",
                                                                  NotificationImportance.High);

                notificationChannel.SetShowBadge(true);

                var notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
                if (notificationManager != null)
                {
                    mBuilder.SetChannelId(ForegroundChannelId);
                    notificationManager.CreateNotificationChannel(notificationChannel);
                }
            }

            return mBuilder.Build();
        }
    }
}
