// Stand-in for the AndroidX.Core.App namespace (the AndroidX core library's notification builder):
// headless, the builder takes the notification's parts and builds a notification that holds its title,
// text and content intent (the shade is Android.App's NotificationManager);
// also AndroidX.Core.Content's context helpers and file provider.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat
    {
        [Register("androidx/core/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
        public partial class Builder : Java.Lang.Object
        {
            private readonly Bundle _extras = new Bundle();
            private PendingIntent _contentIntent;

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
            }

            public Builder SetAutoCancel(bool autoCancel) => this;

            public Builder SetDefaults(int defaults) => this;

            public Builder SetPriority(int priority) => this;

            public Builder SetSound(Android.Net.Uri sound) => this;

            public Builder SetStyle(Style style) => this;

            public Builder SetVibrate(long[] pattern) => this;

            public Builder SetVisibility(int visibility) => this;

            public Builder SetChannelId(string channelId) => this;

            public Builder SetContentIntent(PendingIntent intent)
            {
                _contentIntent = intent;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _extras.PutString(Notification.ExtraText, text);
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _extras.PutString(Notification.ExtraTitle, title);
                return this;
            }

            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetProgress(int max, int progress, bool indeterminate) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build()
            {
                var notification = new Notification { ContentIntent = _contentIntent };
                notification.Extras.PutAll(_extras);
                return notification;
            }
        }

        [Register("androidx/core/app/NotificationCompat$Style", DoNotGenerateAcw = true)]
        public abstract partial class Style : Java.Lang.Object
        {
        }

        [Register("androidx/core/app/NotificationCompat$BigTextStyle", DoNotGenerateAcw = true)]
        public partial class BigTextStyle : Style
        {
            public BigTextStyle()
            {
            }

            public BigTextStyle SetBigContentTitle(string title) => this;

            public BigTextStyle BigText(string cs) => this;
        }
    }

    /// <summary>
    /// The user has left the app's notifications on.
    /// </summary>
    [Register("androidx/core/app/NotificationManagerCompat", DoNotGenerateAcw = true)]
    public sealed partial class NotificationManagerCompat : Java.Lang.Object
    {
        private NotificationManagerCompat()
        {
        }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => true;
    }

    /// <summary>
    /// A back stack of intents; its pending intent starts the last one.
    /// </summary>
    [Register("androidx/core/app/TaskStackBuilder", DoNotGenerateAcw = true)]
    public sealed partial class TaskStackBuilder : Java.Lang.Object
    {
        private readonly Context _context;
        private Intent _last;

        private TaskStackBuilder(Context context)
        {
            _context = context;
        }

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder(context);

        /// <summary>
        /// Each call replaces the one kept intent, so only the last is kept. AndroidX keeps the
        /// whole stack and launches all of its intents.
        /// </summary>
        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            _last = nextIntent;
            return this;
        }

        public PendingIntent GetPendingIntent(int requestCode, int flags)
        {
            return PendingIntent.GetActivity(_context, requestCode, _last, (PendingIntentFlags)flags);
        }
    }
}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat
    {
        public static void StartForegroundService(Context context, Intent intent) => context.StartForegroundService(intent);
    }

    /// <summary>
    /// Content URIs for the app's own files: content://authority/name.
    /// </summary>
    [Register("androidx/core/content/FileProvider", DoNotGenerateAcw = true)]
    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/" + System.Uri.EscapeDataString(System.IO.Path.GetFileName(file.Path)));
        }
    }
}
