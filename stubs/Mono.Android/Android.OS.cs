// Stand-in for Mono.Android's Android.OS namespace: the build level, bundles, binders and handlers.
// Headless: a handler made without a looper runs the work posted to it on the thread pool once its
// delay has passed; one made on a looper (the main looper, say) runs it on that looper's thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        JellyBeanMr2 = 18,
        Lollipop = 21,
        O = 26,
        P = 28,
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            /// <summary>
            /// The API level the stand-in runs as.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public interface IBinder : IJavaObject
    {
    }

    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed partial class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// Android's bundle (an ArrayMap) takes a null key like any other; a dictionary takes none, so
        /// the null key is kept as this.
        /// </summary>
        private static readonly object NullKey = new object();

        private readonly Dictionary<object, object> _values = new Dictionary<object, object>();

        public Bundle()
        {
        }

        private static object Key(string key) => key ?? NullKey;

        public ICollection<string> KeySet() => _values.Keys.Select(k => k == NullKey ? null : (string)k).ToList();

        public bool ContainsKey(string key) => _values.ContainsKey(Key(key));

        public bool GetBoolean(string key) => _values.TryGetValue(Key(key), out var value) && value is bool b && b;

        public void PutAll(Bundle bundle)
        {
            foreach (var pair in bundle._values)
                _values[pair.Key] = pair.Value;
        }

        public void PutBoolean(string key, bool value) => _values[Key(key)] = value;

        public void PutInt(string key, int value) => _values[Key(key)] = value;

        public void PutString(string key, string value) => _values[Key(key)] = value;

        /// <summary>
        /// The int kept under the key, or 0.
        /// </summary>
        public int GetInt(string key) => _values.TryGetValue(Key(key), out var value) && value is int i ? i : 0;

        /// <summary>
        /// The string kept under the key, or null.
        /// </summary>
        public string GetString(string key) => _values.TryGetValue(Key(key), out var value) ? value as string : null;
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public partial class Handler : Java.Lang.Object
    {
        private readonly List<KeyValuePair<Java.Lang.IRunnable, CancellationTokenSource>> _posted =
            new List<KeyValuePair<Java.Lang.IRunnable, CancellationTokenSource>>();

        private readonly Looper _looper;

        public Handler()
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper;
        }

        public Looper Looper => _looper;

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool Post(Java.Lang.IRunnable r) => PostDelayed(r, 0);

        public bool PostDelayed(Action action, long delayMillis) => PostDelayed(new Java.Lang.Runnable(action), delayMillis);

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            if (_looper != null)
            {
                _looper.Post(r.Run, delayMillis, r);
                return true;
            }

            var cancel = new CancellationTokenSource();
            var post = new KeyValuePair<Java.Lang.IRunnable, CancellationTokenSource>(r, cancel);
            lock (_posted)
                _posted.Add(post);

            Task.Delay(TimeSpan.FromMilliseconds(delayMillis), cancel.Token).ContinueWith(t =>
            {
                lock (_posted)
                    _posted.Remove(post);
                if (!t.IsCanceled)
                    r.Run();
            });
            return true;
        }

        /// <summary>
        /// Drops the posts of the runnable that have not run yet.
        /// </summary>
        public void RemoveCallbacks(Java.Lang.IRunnable r)
        {
            _looper?.Remove(r);
            lock (_posted)
                foreach (var post in _posted.FindAll(p => p.Key == r))
                    post.Value.Cancel();
        }
    }
}
