/*
 * Posts Android local notifications, and plays the default notification sound or a short vibration
 * on request. The Notify overloads build an intent to MainActivity with the payload as extras,
 * wrap it in a pending intent and post the built notification through the system
 * NotificationManager. NotifySafetyCheck opens the launcher activity through a task stack instead.
 * On Android O and later a notification channel is created before each post. Notify(messageData)
 * takes a fresh id from a static counter under a lock; the other posts reuse id 0.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Provider;
using AndroidX.Core.App;
using Common.Mobile.Core.Utilities;
using Exception = Java.Lang.Exception;
using Application = Android.App.Application;
using Common.Mobile.Core.Interfaces;

namespace TalroNor.Mobile.Droid.Core
{
    using System.Diagnostics.CodeAnalysis;

    [ExcludeFromCodeCoverage]
    public class LocalNotificationImplementation : Java.Lang.Object, ILocalNotification
    {
        private readonly Context _context;
        private readonly string _packageName = Application.Context.PackageName;
        private readonly Android.App.NotificationManager _manager = (Android.App.NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

        /// <summary>
        /// Channel used by Notify(messageData); CreateBuilder uses a separate channel made of the
        /// package name plus ".general".
        /// </summary>
        public const string NOTIFICATION_CHANNEL_ID = "com.melberel.app.pushnotification.channel";
        private static readonly object _notificationLocker = new object();
        /// <summary>
        /// Static, so ids keep rising across instances; the lock below makes increment and read one
        /// step.
        /// </summary>
        private static int NotificationId { get; set; } = 0;

        public LocalNotificationImplementation()
        {
            _context = Application.Context;
        }

        public void SoundAndVibrate(bool sound, bool vibrate)
        {
            var notificationManager = AndroidX.Core.App.NotificationManagerCompat.From(Application.Context);
            // Returns without sound or vibration when the user has disabled this app's
            // notifications.
            if (!notificationManager.AreNotificationsEnabled())
                return;

            if (sound)
                Sound();

            if (vibrate)
                Vibrate();
        }

        public void Notify(string title, string message, bool sound, bool vibrate)
        {
            Notify(title, message, sound, vibrate, null);
        }

        public void Notify(string title, string message, bool sound, bool vibrate, IDictionary<string, string> data)
        {
            var intent = GetIntent(title, message);
            if (data != null)
                foreach (var kv in data)
                    intent.PutExtra(kv.Key, kv.Value);

            // Request code 0 on every call; OneShot lets the pending intent fire once, and
            // Immutable keeps its extras from being changed.
            var pendingIntent = Android.App.PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);
            var builder = CreateBuilder(title, message, sound, vibrate, pendingIntent);
            // Id 0 replaces any notification this class posted earlier with id 0.
            _manager.Notify(0, builder.Build());
        }
        public void Notify(IDictionary<string, string> messageData)
        {
            try
            {

                // TryGetValue leaves title or message null when the key is missing, without
                // throwing.
                messageData.TryGetValue("Title", out string title);
                messageData.TryGetValue("Body", out string message);

                int notificationId = 0;

                lock (_notificationLocker)
                {
                    // Wraps to 0 at int.MaxValue instead of overflowing; from a fresh start the
                    // first call yields 1 and the next 2.
                    if (NotificationId < int.MaxValue)
                        NotificationId++;
                    else
                        NotificationId = 0;

                    notificationId = NotificationId;
                }

                var intent = GetIntent(title, message);
                foreach (var item in messageData)
                {
                    // Title and Body are already shown, so only the other keys go into the intent
                    // as extras.
                    if (item.Key != "Title" && item.Key != "Body") intent.PutExtra(item.Key, item.Value);
                }

                // The notification id is also the request code, so each pending intent stays
                // distinct and a tap opens with its own extras.
                var pendingIntent = Android.App.PendingIntent.GetActivity(_context, notificationId, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);
                var builder =
                    new AndroidX.Core.App.NotificationCompat.Builder(_context, NOTIFICATION_CHANNEL_ID)
                        .SetContentTitle(title)
                        .SetSound(Android.Provider.Settings.System.DefaultNotificationUri)
                        .SetAutoCancel(true)
                        .SetContentText(message)
                        .SetChannelId(NOTIFICATION_CHANNEL_ID)
                        .SetPriority((int)NotificationPriority.High)
                        .SetVibrate(new long[0])
                        .SetDefaults((int)(NotificationDefaults.Sound | NotificationDefaults.Vibrate))
                        .SetVisibility((int)NotificationVisibility.Public)
                        .SetSmallIcon(Resource.Drawable.icon)
                        .SetContentIntent(pendingIntent);

                // BigTextStyle shows the full message when expanded, not only one truncated line.
                var bigTextStyle = new NotificationCompat.BigTextStyle();
                bigTextStyle.SetBigContentTitle(title);
                bigTextStyle.BigText(message);
                builder.SetStyle(bigTextStyle);

                // Channels exist only from Android O; this one takes the notification title as its
                // user-visible name.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    AudioAttributes audioAttributes = new AudioAttributes.Builder()
                        .SetContentType(AudioContentType.Sonification)
                        .SetUsage(AudioUsageKind.Notification)
                        .Build();

                    var channel = new NotificationChannel(NOTIFICATION_CHANNEL_ID, title, NotificationImportance.High);
                    channel.EnableLights(true);
                    channel.EnableVibration(true);
                    channel.SetSound(Android.Provider.Settings.System.DefaultNotificationUri, audioAttributes);
                    channel.SetShowBadge(true);
                    channel.Importance = NotificationImportance.High;
                    // Entries alternate off and on in milliseconds, starting with a 100 ms wait
                    // and then 200 ms of vibration.
                    channel.SetVibrationPattern(new long[] { 100, 200, 300, 400, 500, 400, 300, 200, 400 });

                    builder.SetChannelId(NOTIFICATION_CHANNEL_ID);

                    _manager.CreateNotificationChannel(channel);
                }

                _manager.Notify(notificationId, builder.Build());
            }
            catch (Exception ex)
            {
                // Exception is Java.Lang.Exception through the using alias, so this block catches
                // Java-side exceptions.
                Logger.Log(ex);
            }
        }
        public void NotifySafetyCheck(string title, string message, bool sound, bool vibrate)
        {
            Intent resultIntent = GetLauncherActivity();
            resultIntent.SetFlags(ActivityFlags.FromBackground);
            PendingIntent resultPendingIntent =
                AndroidX.Core.App.TaskStackBuilder.Create(Android.App.Application.Context)
                    .AddNextIntent(resultIntent)
                    .GetPendingIntent(0, (int)(PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable));

            var builder = CreateBuilder(title, message, sound, vibrate, resultPendingIntent);
            _manager.Notify(0, builder.Build());
        }

        /// <summary>
        /// On Android O and later, sound and vibration are set on the ".general" channel; on older
        /// versions they are set directly on the builder, as a 0 ms wait and then 400 ms of
        /// vibration.
        /// </summary>
        NotificationCompat.Builder CreateBuilder(string title, string message, bool sound, bool vibrate, PendingIntent pendingIntent)
        {
            NotificationCompat.Builder builder = new NotificationCompat.Builder(Application.Context, _packageName + ".general")
                .SetSmallIcon(Resource.Drawable.icon);

            var uri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channelId = _packageName + ".general";
                var channel = new NotificationChannel(channelId, "General", NotificationImportance.Default);

                if (sound)
                    channel.SetSound(uri, null);

                if (vibrate)
                    channel.EnableVibration(vibrate);

                _manager.CreateNotificationChannel(channel);
                builder.SetChannelId(channelId);
            }
            else
            {
                if (sound)
                    builder.SetSound(uri);

                if (vibrate)
                    builder.SetVibrate(new long[] { 0, 400 });
            }

            builder.SetContentIntent(pendingIntent)
                    .SetContentText(message)
                    .SetContentTitle(title)
                    .SetAutoCancel(true);

            return builder;
        }

        static Intent GetLauncherActivity()
        {
            var packageName = Android.App.Application.Context.PackageName;
            // Returns the intent for the app's own launcher activity.
            return Android.App.Application.Context.PackageManager
                .GetLaunchIntentForPackage(packageName);
        }

        private Intent GetIntent(string title, string message)
        {
            var intent = new Intent(_context, typeof(MainActivity));
            // ClearTop brings an existing MainActivity forward and removes activities above it;
            // the title itself is used as the extra key, with the message as its value.
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.PutExtra(title, message);
            return intent;
        }

        void Sound()
        {
            try
            {
                var notification = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
                RingtoneManager.GetRingtone(Application.Context, notification).Play();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        void Vibrate()
        {
            try
            {
                var audioManager = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
                // No vibration when the ringer is silent or the device has no vibrator; either
                // case returns quietly.
                if (audioManager.RingerMode == RingerMode.Silent)
                    return;

                var vibrator = (Vibrator)Application.Context.GetSystemService(Context.VibratorService);
                if (!vibrator.HasVibrator)
                    return;

                // 400 ms at amplitude 255, the highest; older versions take only the duration.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                    vibrator.Vibrate(VibrationEffect.CreateOneShot(400, 255));
                else
                    vibrator.Vibrate(400);

            }
            catch(Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
}
