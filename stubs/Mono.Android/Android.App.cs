// Stand-in for Mono.Android's Android.App namespace: the application, services and notifications.
// Headless: the application created last is the app's context; a service runs in this process and
// stops when it stops itself; the notification manager keeps the notifications posted and not cancelled
// (NotificationManager.Shade, as the device's notification shade shows them, a foreground service's own
// among them) for a run to read, and a tap on one sends its content intent (PendingIntent.Send); channels
// are shown nowhere.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum NotificationImportance
    {
        Low = 2,
        Default = 3,
        High = 4,
    }

    public enum NotificationPriority
    {
        High = 1,
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 0x1,
        Vibrate = 0x2,
    }

    public enum NotificationVisibility
    {
        Public = 1,
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
        Immutable = 0x4000000,
        OneShot = 0x40000000,
    }

    public enum StopForegroundFlags
    {
        Remove = 1,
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
        public Android.Content.PM.ForegroundService ForegroundServiceType { get; set; }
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

        private static string _hostDataDirectory;

        /// <summary>
        /// The host's hook (not Android's): the folder that stands for the app's private data on the
        /// device. By default a folder named after the package under this user's local data.
        /// </summary>
        public static string HostDataDirectory
        {
            get => _hostDataDirectory ?? System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create),
                "android-data", Context.PackageName ?? "app");
            set => _hostDataDirectory = value;
        }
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

        private int? _foregroundId;

        /// <summary>
        /// The service's notification is posted in the shade, as on Android.
        /// </summary>
        public void StartForeground(int id, Notification notification)
        {
            _foregroundId = id;
            ((NotificationManager)GetSystemService(NotificationService)).Notify(id, notification);
        }

        public void StopForeground(bool removeNotification)
        {
            if (removeNotification && _foregroundId != null)
                ((NotificationManager)GetSystemService(NotificationService)).Cancel(_foregroundId.Value);
            _foregroundId = null;
        }

        public void StopForeground(StopForegroundFlags flags) => StopForeground(flags == StopForegroundFlags.Remove);

        /// <summary>
        /// Stops the service if it runs: it is no longer running, and is destroyed once.
        /// </summary>
        public void StopSelf()
        {
            if (ServiceStopped(this))
                OnDestroy();
        }
    }

    [Register("android/app/Notification", DoNotGenerateAcw = true)]
    public partial class Notification : Java.Lang.Object
    {
        public const string ExtraText = "android.text";

        public const string ExtraTitle = "android.title";

        public Notification()
        {
        }

        /// <summary>
        /// What the builder put in: the title and text under ExtraTitle and ExtraText.
        /// </summary>
        public Bundle Extras { get; set; } = new Bundle();

        /// <summary>
        /// What a tap on the notification sends (null: the tap does nothing).
        /// </summary>
        public PendingIntent ContentIntent { get; set; }
    }

    [Register("android/app/NotificationChannel", DoNotGenerateAcw = true)]
    public sealed partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public string Description { get; set; }

        public NotificationImportance Importance { get; set; }

        public void EnableLights(bool lights)
        {
        }

        public void EnableVibration(bool vibration)
        {
        }

        public void SetShowBadge(bool showBadge)
        {
        }

        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes)
        {
        }

        public void SetVibrationPattern(long[] pattern)
        {
        }
    }

    /// <summary>
    /// The app's part of the device's notification shade.
    /// </summary>
    [Register("android/app/NotificationManager", DoNotGenerateAcw = true)]
    public partial class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

        internal NotificationManager()
        {
        }

        public void Cancel(int id)
        {
            lock (_posted)
                _posted.Remove(id);
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void DeleteNotificationChannel(string channelId)
        {
        }

        /// <summary>
        /// Posts the notification; one posted before with the same id is replaced.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (_posted)
                _posted[id] = notification;
        }

        /// <summary>
        /// The host's hook (not Android's): the app's notifications in the device's shade, posted and not
        /// cancelled, as the user sees them there.
        /// </summary>
        public Notification[] Shade
        {
            get
            {
                lock (_posted)
                    return _posted.Values.ToArray();
            }
        }
    }

    /// <summary>
    /// What to do later on the app's behalf: start an activity, or send a broadcast to a receiver.
    /// Two pending intents are the same when they do the same to the same class with the same request
    /// code, as on Android.
    /// </summary>
    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed partial class PendingIntent : Java.Lang.Object
    {
        internal enum PendingKind
        {
            Activity,
            Broadcast,
        }

        private PendingIntent(PendingKind kind, int requestCode, Intent intent)
        {
            Kind = kind;
            RequestCode = requestCode;
            Intent = intent;
        }

        internal PendingKind Kind { get; }

        internal int RequestCode { get; }

        internal Intent Intent { get; }

        internal string Key => $"{Kind}/{RequestCode}/{Intent?.Component?.FullName}/{Intent?.Action}";

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(PendingKind.Activity, requestCode, intent);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(PendingKind.Broadcast, requestCode, intent);
        }

        /// <summary>
        /// Does what was set aside: starts the activity, or creates the receiver and hands it the
        /// intent, on the main thread. An alarm going off sends it, and so does a tap on a notification
        /// in the shade that holds it as its content intent.
        /// </summary>
        public void Send()
        {
            var context = Application.Context;
            if (Kind == PendingKind.Activity)
            {
                context.StartActivity(Intent);
                return;
            }

            if (Intent?.Component == null || !typeof(BroadcastReceiver).IsAssignableFrom(Intent.Component))
                return;
            Android.OS.Looper.MainLooper.Post(() =>
            {
                var receiver = (BroadcastReceiver)Activator.CreateInstance(Intent.Component, true);
                receiver.OnReceive(context, Intent);
            }, 0);
        }
    }
}
