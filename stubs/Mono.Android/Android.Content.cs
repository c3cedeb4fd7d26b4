// Stand-in for Mono.Android's Android.Content namespace: contexts, intents and service connections.
// Headless: a context gives the system services kept in this process, and starting a service creates it
// in this process (one instance per service type, as Android keeps it) and hands it the intent.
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
        FromBackground = 0x4,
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

        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>
        {
            { NotificationService, new NotificationManager() },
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

            if (created)
                running.OnCreate();
            running.OnStartCommand(service, 0, System.Threading.Interlocked.Increment(ref _lastStartId));
        }

        public virtual void StartForegroundService(Intent service)
        {
            StartService(service);
        }

        /// <summary>
        /// Takes a service off the running ones, once it stops.
        /// </summary>
        internal static void ServiceStopped(Service service)
        {
            lock (RunningServices)
                RunningServices.Remove(service.GetType());
        }
    }

    [Register("android/content/Intent", DoNotGenerateAcw = true)]
    public partial class Intent : Java.Lang.Object
    {
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        /// <summary>
        /// The class the intent starts.
        /// </summary>
        public Type Component { get; }

        public Bundle Extras { get; private set; }

        /// <summary>
        /// The flags tell Android how to start an activity; there is none to tell here.
        /// </summary>
        public Intent SetFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, bool value)
        {
            (Extras ?? (Extras = new Bundle())).PutBoolean(name, value);
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            (Extras ?? (Extras = new Bundle())).PutAll(extras);
            return this;
        }
    }
}
