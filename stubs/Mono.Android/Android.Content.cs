// Stand-in for Mono.Android's Android.Content namespace: contexts, intents and service connections.
// Headless: a context gives the system services kept in this process, and starting a service creates it
// in this process (one instance per service type, as Android keeps it) and hands it the intent. The
// app's private files are kept under Application.HostDataDirectory.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        FromBackground = 0x4,
        LaunchAdjacent = 0x1000,
        ClearTop = 0x4000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
        NewTask = 0x10000000,
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
    }

    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 0x1,
    }

    public interface IServiceConnection : IJavaObject
    {
    }

    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract partial class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string AudioService = "audio";
        public const string VibratorService = "vibrator";
        public const string WindowService = "window";

        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>
        {
            { NotificationService, new NotificationManager() },
            { AlarmService, new AlarmManager() },
            { AudioService, new Android.Media.AudioManager() },
            { VibratorService, new Vibrator() },
            { WindowService, new Android.Views.WindowManager() },
        };

        private static readonly Dictionary<Type, Service> RunningServices = new Dictionary<Type, Service>();
        private static int _lastStartId;

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The name of the program that runs the app.
        /// </summary>
        public virtual string PackageName => Assembly.GetEntryAssembly()?.GetName().Name;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return SystemServices.TryGetValue(name, out var service) ? service : null;
        }

        /// <summary>
        /// Creates the intent's service unless it runs, then hands it the intent.
        /// </summary>
        public virtual void StartService(Intent service)
        {
            Service running;
            bool created = false;
            lock (RunningServices)
            {
                if (!RunningServices.TryGetValue(service.Component, out running))
                {
                    running = (Service)Activator.CreateInstance(service.Component);
                    RunningServices.Add(service.Component, running);
                    created = true;
                }
            }

            // Unlike Android, where StartService returns at once and OnCreate and OnStartCommand
            // run later on the main thread, this stub creates the service and calls both on the
            // caller's thread before StartService returns.
            if (created)
                running.OnCreate();
            // The StartCommandResult that OnStartCommand returns is ignored here, while on Android
            // it decides whether a service killed with its process is started again, and with
            // which intent.
            running.OnStartCommand(service, 0, System.Threading.Interlocked.Increment(ref _lastStartId));
        }

        public virtual void StartForegroundService(Intent service)
        {
            // Android requires a service started this way to call StartForeground soon after, or
            // it stops the app. This stub sets no such deadline and starts the service as a plain
            // one.
            StartService(service);
        }

        /// <summary>
        /// Stops the intent's service if it runs; true when it did.
        /// </summary>
        public virtual bool StopService(Intent name)
        {
            Service running;
            lock (RunningServices)
            {
                if (!RunningServices.TryGetValue(name.Component, out running))
                    return false;
            }

            running.StopSelf();
            return true;
        }

        /// <summary>
        /// No service of another package answers a bind here.
        /// </summary>
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => false;

        public virtual void UnbindService(IServiceConnection conn)
        {
        }

        public virtual void StartActivity(Intent intent)
        {
            Activity.Launch(intent);
        }

        /// <summary>
        /// Takes a service off the running ones, once it stops; true when it was running.
        /// </summary>
        internal static bool ServiceStopped(Service service)
        {
            lock (RunningServices)
                return RunningServices.Remove(service.GetType());
        }

        public Looper MainLooper => Looper.MainLooper;

        public Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();

        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        public Android.Content.Res.Resources.Theme Theme => Resources.NewTheme();

        /// <summary>
        /// The app's private files folder.
        /// </summary>
        public Java.IO.File FilesDir => Folder("files");

        public Java.IO.File GetExternalFilesDir(string type) => Folder(type == null ? "external" : System.IO.Path.Combine("external", type));

        public Java.IO.File GetFileStreamPath(string name) => new Java.IO.File(System.IO.Path.Combine(FilesDir.Path, name));

        public System.IO.Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            return new System.IO.FileStream(GetFileStreamPath(name).Path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
        }

        private static Java.IO.File Folder(string name)
        {
            var path = System.IO.Path.Combine(Application.HostDataDirectory, name);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// The class the intent starts.
        /// </summary>
        public Type Component { get; }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        public string DataString => Data?.ToString();

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public Bundle Extras { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            // The target intent is dropped here, so the chooser holds only its title. On Android
            // the chooser carries the target in its android.intent.extra.INTENT extra.
            return new Intent(ActionChooser).PutExtra("android.intent.extra.TITLE", title);
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return Extras != null && Extras.ContainsKey(name) ? Extras.GetBoolean(name) : defaultValue;
        }

        public Intent PutExtra(string name, bool value)
        {
            (Extras ?? (Extras = new Bundle())).PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ?? (Extras = new Bundle())).PutString(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            (Extras ?? (Extras = new Bundle())).PutAll(extras);
            return this;
        }
    }
}
