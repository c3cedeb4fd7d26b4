// Stand-in for the AndroidX.Core.App namespace (the AndroidX core library's notification builder):
// headless, the builder takes the notification's parts and builds a notification that is shown nowhere.
using Android.App;
using Android.Content;
using Android.Runtime;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat
    {
        [Register("androidx/core/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
        public partial class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder SetChannelId(string channelId) => this;

            public Builder SetContentIntent(PendingIntent intent) => this;

            public Builder SetContentText(string text) => this;

            public Builder SetContentTitle(string title) => this;

            public Builder SetOngoing(bool ongoing) => this;

            public Builder SetProgress(int max, int progress, bool indeterminate) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build() => new Notification();
        }
    }
}
