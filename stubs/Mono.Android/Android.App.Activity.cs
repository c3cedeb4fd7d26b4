// Stand-in for Mono.Android's Android.App activities, application lifecycle, alarms and dialogs.
// Headless, the host plays Android's part: it creates the application and calls OnCreate, then starts
// the launcher activity. Starting an activity runs on the main looper as on Android: the activity in
// front is paused, the new one (or the running one, for a single-instance or single-task activity,
// which gets the intent through OnNewIntent) is created, started and resumed, and the one that was in
// front is stopped, and dropped from the task if it keeps no history. Each base callback tells the
// application's lifecycle callbacks, as on Android. Nothing here calls OnDestroy: on Android an activity
// is destroyed when the system ends it, and this process is ended by being killed. An intent with no
// activity class of this app goes to another app (a link to view, the dialer, mail, the browser): none
// runs here and the app stays in front, so the intent is kept (Activity.StartedInOtherApps) for a run to
// read; one started for a result is also kept (InAnotherApp) until the user comes back with Back, when its
// activity gets Canceled. Alarms go off on the main looper when due (a run lets time pass with
// SystemClock.LetTimePass); dialogs are shown nowhere.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public enum Importance
    {
        Foreground = 100,
        Visible = 200,
        Service = 300,
        Cached = 400,
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPath { get; set; }
    }

    public partial class Application
    {
        private readonly List<IActivityLifecycleCallbacks> _lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_lifecycleCallbacks)
                _lifecycleCallbacks.Add(callback);
        }

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_lifecycleCallbacks)
                _lifecycleCallbacks.Remove(callback);
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_lifecycleCallbacks)
                callbacks = _lifecycleCallbacks.ToArray();
            foreach (var callback in callbacks)
                call(callback);
        }
    }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public partial class Activity : Context
    {
        /// <summary>
        /// The app's task: its running activities, the one in front last.
        /// </summary>
        private static readonly List<Activity> Task = new List<Activity>();

        private static readonly List<Intent> OtherApps = new List<Intent>();

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        public IWindowManager WindowManager => (IWindowManager)GetSystemService(WindowService);

        public Application Application => Application.Context as Application;

        public bool IsFinishing { get; private set; }

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        /// <summary>
        /// True between OnResume and OnPause: the user sees the activity.
        /// </summary>
        internal bool IsResumed { get; private set; }

        /// <summary>
        /// The intents started for another app, oldest first.
        /// </summary>
        public static IReadOnlyList<Intent> StartedInOtherApps
        {
            get
            {
                lock (OtherApps)
                    return OtherApps.ToList();
            }
        }

        /// <summary>
        /// The activity in front of the app's task, or null.
        /// </summary>
        internal static Activity Front
        {
            get
            {
                lock (Task)
                    return Task.LastOrDefault();
            }
        }

        // The host's calls, as Android makes them.
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        protected virtual void OnStart()
        {
            Application?.Dispatch(c => c.OnActivityStarted(this));
        }

        protected virtual void OnResume()
        {
            IsResumed = true;
            Application?.Dispatch(c => c.OnActivityResumed(this));
        }

        protected virtual void OnPause()
        {
            IsResumed = false;
            Application?.Dispatch(c => c.OnActivityPaused(this));
        }

        protected virtual void OnStop()
        {
            Application?.Dispatch(c => c.OnActivityStopped(this));
        }

        protected virtual void OnDestroy()
        {
            Application?.Dispatch(c => c.OnActivityDestroyed(this));
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Closes the activity: it is paused and stopped and leaves the task, and the one below it
        /// comes to the front again.
        /// </summary>
        public virtual void Finish()
        {
            if (IsFinishing)
                return;
            IsFinishing = true;
            Looper.MainLooper.Post(() =>
            {
                Activity below;
                lock (Task)
                {
                    Task.Remove(this);
                    below = Task.LastOrDefault();
                }

                if (IsResumed)
                    PerformPause();
                if (below != null && !below.IsResumed)
                {
                    below.PerformStart();
                    below.PerformResume();
                }
                PerformStop();
            }, 0);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            if (intent?.Component == null)
            {
                lock (WaitingForResult)
                    WaitingForResult.Add((this, requestCode, intent));
            }

            StartActivity(intent);
        }

        /// <summary>
        /// The intents started for a result that no activity of this app takes (they go to another app,
        /// a web address to the browser), each with the activity waiting for its result, the last one last.
        /// </summary>
        private static readonly List<(Activity Requester, int RequestCode, Intent Intent)> WaitingForResult = new List<(Activity, int, Intent)>();

        /// <summary>
        /// What the app last handed to another app for a result (the address the browser shows, for one),
        /// or null.
        /// </summary>
        public static Intent InAnotherApp
        {
            get
            {
                lock (WaitingForResult)
                    return WaitingForResult.LastOrDefault().Intent;
            }
        }

        /// <summary>
        /// The user leaves the other app with Back: the activity that started it gets Canceled as its result.
        /// </summary>
        public static void BackFromAnotherApp()
        {
            (Activity Requester, int RequestCode, Intent Intent) left;
            lock (WaitingForResult)
            {
                left = WaitingForResult.Last();
                WaitingForResult.RemoveAt(WaitingForResult.Count - 1);
            }

            Looper.MainLooper.Post(() => left.Requester.OnActivityResult(left.RequestCode, Result.Canceled, null), 0);
        }

        /// <summary>
        /// Starts the intent's activity on the main looper, as the system does.
        /// </summary>
        internal static void Launch(Intent intent)
        {
            var type = intent?.Component;
            if (intent != null && type == null)
            {
                lock (OtherApps)
                    OtherApps.Add(intent);
                return;
            }

            if (type == null || !typeof(Activity).IsAssignableFrom(type))
                return;

            Looper.MainLooper.Post(() =>
            {
                var attribute = type.GetCustomAttribute<ActivityAttribute>();
                var mode = attribute?.LaunchMode ?? LaunchMode.Multiple;
                Activity front, running;
                lock (Task)
                {
                    front = Task.LastOrDefault();
                    running = Task.LastOrDefault(a => a.GetType() == type);
                }

                var reuse = running != null
                            && (mode == LaunchMode.SingleInstance || mode == LaunchMode.SingleTask
                                || (running == front && (mode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0)));

                if (front != null && front.IsResumed)
                    front.PerformPause();

                if (reuse)
                {
                    lock (Task)
                    {
                        Task.Remove(running);
                        Task.Add(running);
                    }

                    running.PerformNewIntent(intent);
                    if (running != front)
                        running.PerformStart();
                    running.PerformResume();
                }
                else
                {
                    var activity = (Activity)Activator.CreateInstance(type, true);
                    activity.Intent = intent;
                    lock (Task)
                        Task.Add(activity);
                    activity.PerformCreate(null);
                    activity.PerformStart();
                    activity.PerformResume();
                }

                if (front != null && front != (reuse ? running : null))
                {
                    front.PerformStop();
                    if (front.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                    {
                        front.IsFinishing = true;
                        lock (Task)
                            Task.Remove(front);
                    }
                }
            }, 0);
        }
    }

    [Register("android/app/ActivityManager", DoNotGenerateAcw = true)]
    public partial class ActivityManager : Java.Lang.Object
    {
        [Register("android/app/ActivityManager$RunningAppProcessInfo", DoNotGenerateAcw = true)]
        public partial class RunningAppProcessInfo : Java.Lang.Object
        {
            public RunningAppProcessInfo()
            {
            }

            public Importance Importance { get; set; }
        }

        /// <summary>
        /// Fills in this process's importance: in the foreground while one of its activities is
        /// resumed, else cached.
        /// </summary>
        public static void GetMyMemoryState(RunningAppProcessInfo outState)
        {
            outState.Importance = Activity.Front?.IsResumed == true ? Importance.Foreground : Importance.Cached;
        }
    }

    /// <summary>
    /// Alarms keyed by their pending intent: setting one again replaces it. Only the elapsed-realtime
    /// clocks (SystemClock.ElapsedRealtime) and the wall clock are kept; an alarm goes off on the main
    /// looper once due.
    /// </summary>
    [Register("android/app/AlarmManager", DoNotGenerateAcw = true)]
    public partial class AlarmManager : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _alarms = new Dictionary<string, object>();

        internal AlarmManager()
        {
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            var now = type == AlarmType.ElapsedRealtime || type == AlarmType.ElapsedRealtimeWakeup
                ? SystemClock.ElapsedRealtime()
                : DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var token = new object();
            lock (_alarms)
            {
                if (_alarms.TryGetValue(operation.Key, out var previous))
                    Looper.MainLooper.Remove(previous);
                _alarms[operation.Key] = token;
            }

            Looper.MainLooper.Post(() =>
            {
                lock (_alarms)
                    _alarms.Remove(operation.Key);
                operation.Send();
            }, triggerAtMillis - now, token);
        }
    }

    /// <summary>
    /// A dialog window; shown nowhere here.
    /// </summary>
    [Register("android/app/Dialog", DoNotGenerateAcw = true)]
    public partial class Dialog : Java.Lang.Object
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public bool IsShowing { get; private set; }

        public virtual void Show() => IsShowing = true;

        public event EventHandler DismissEvent;

        public virtual void Dismiss()
        {
            IsShowing = false;
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    [Register("android/app/AlertDialog", DoNotGenerateAcw = true)]
    public partial class AlertDialog : Dialog
    {
        private readonly Dictionary<int, EventHandler<DialogClickEventArgs>> _buttons = new Dictionary<int, EventHandler<DialogClickEventArgs>>();

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Title { get; private set; }

        public void SetTitle(string title) => Title = title;

        public void SetView(View view)
        {
        }

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler)
        {
            SetButton((int)DialogButtonType.Positive, text, handler);
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons[whichButton] = handler;
        }

        [Register("android/app/AlertDialog$Builder", DoNotGenerateAcw = true)]
        public partial class Builder : Java.Lang.Object
        {
            private readonly Context _context;

            public Builder(Context context)
            {
                _context = context;
            }

            public AlertDialog Create() => new AlertDialog(_context);
        }
    }

    [Register("android/app/DatePickerDialog", DoNotGenerateAcw = true)]
    public partial class DatePickerDialog : AlertDialog
    {
        /// <summary>
        /// The month is 0 to 11, as on Android.
        /// </summary>
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            DatePicker = new Android.Widget.DatePicker(context) { DateTime = new DateTime(year, monthOfYear + 1, dayOfMonth) };
        }

        public Android.Widget.DatePicker DatePicker { get; }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(Android.Widget.DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            }

            public DateTime Date { get; }
        }
    }

    [Register("android/app/TimePickerDialog", DoNotGenerateAcw = true)]
    public partial class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : base(context)
        {
        }

        public interface IOnTimeSetListener : IJavaObject
        {
            void OnTimeSet(Android.Widget.TimePicker view, int hourOfDay, int minute);
        }
    }
}
