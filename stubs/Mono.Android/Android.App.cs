// Stand-in for Mono.Android's Android.App namespace: the application, services and notifications.
// Headless: the application created last is the app's context; a service runs in this process and
// stops when it stops itself; there is no notification shade, so notifications and channels are shown
// nowhere.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum NotificationImportance
    {
        Low = 2,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 0x1,
        Retry = 0x2,
    }

    public enum StartCommandResult
    {
        Sticky = 1,
        RedeliverIntent = 3,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
    }

    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public partial class Application : Context
    {
        private static Context _context;

        public Application()
        {
            _context = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _context = this;
        }

        /// <summary>
        /// The app's context: the application created last, or a plain one made on first use.
        /// </summary>
        public static Context Context => _context ?? new Application();
    }

    [Register("android/app/Service", DoNotGenerateAcw = true)]
    public abstract partial class Service : Context
    {
        protected Service()
        {
        }

        protected Service(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual void OnDestroy()
        {
        }

        public void StartForeground(int id, Notification notification)
        {
        }

        public void StopForeground(bool removeNotification)
        {
        }

        /// <summary>
        /// Stops the service: it is no longer running, and is destroyed.
        /// </summary>
        public void StopSelf()
        {
            ServiceStopped(this);
            OnDestroy();
        }
    }

    [Register("android/app/Notification", DoNotGenerateAcw = true)]
    public partial class Notification : Java.Lang.Object
    {
        public Notification()
        {
        }
    }

    [Register("android/app/NotificationChannel", DoNotGenerateAcw = true)]
    public sealed partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }
    }

    [Register("android/app/NotificationManager", DoNotGenerateAcw = true)]
    public partial class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager()
        {
        }

        public void Cancel(int id)
        {
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void DeleteNotificationChannel(string channelId)
        {
        }

        public void Notify(int id, Notification notification)
        {
        }
    }

    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private PendingIntent()
        {
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent();
        }
    }
}
