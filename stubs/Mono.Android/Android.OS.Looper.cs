// Stand-in for Mono.Android's Android.OS looper, clock and vibrator. Headless: the main looper is one
// thread of this process (the app's main thread) that runs the work posted to it one piece at a time,
// in the order it falls due, with a synchronization context that brings awaited work back to it, as on
// Android. Work that throws is handed to AndroidEnvironment.UnhandledExceptionRaiser; the looper goes on.
// The host can tell when the main thread's work has ended (Looper.IsIdle).
// The clock is this process's, and a run can let time pass on it (SystemClock.LetTimePass); the wall clock
// is the machine's. There is no vibrator motor.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    [Register("android/os/Looper", DoNotGenerateAcw = true)]
    public sealed partial class Looper : Java.Lang.Object
    {
        private static readonly Lazy<Looper> Main = new Lazy<Looper>(() => new Looper("main"));

        [ThreadStatic]
        private static Looper _current;

        private readonly Thread _thread;
        private readonly List<Message> _queue = new List<Message>();
        private bool _working;
        private int _started;

        private Looper(string name)
        {
            _thread = new Thread(Loop) { Name = name, IsBackground = true };
            _thread.Start();
        }

        /// <summary>
        /// The app's main thread.
        /// </summary>
        public static Looper MainLooper => Main.Value;

        public static Looper MyLooper() => _current;

        public bool IsCurrentThread => Thread.CurrentThread == _thread;

        /// <summary>
        /// The host's hook (not Android's): this looper's work has ended: none runs or is due now, and the
        /// async work started on it (an async void method: a command, an event handler) has no step left.
        /// </summary>
        public bool IsIdle
        {
            get
            {
                lock (_queue)
                    return !_working && Volatile.Read(ref _started) == 0 && (_queue.Count == 0 || _queue[0].Due > SystemClock.UptimeMillis());
            }
        }

        /// <summary>
        /// Queues the work to run on this looper's thread once the delay has passed; work due at the
        /// same time runs in the order it was posted.
        /// </summary>
        internal void Post(Action work, long delayMillis, object token = null)
        {
            var message = new Message(work, SystemClock.UptimeMillis() + Math.Max(0, delayMillis), token);
            lock (_queue)
            {
                var index = _queue.FindIndex(m => m.Due > message.Due);
                _queue.Insert(index < 0 ? _queue.Count : index, message);
                Monitor.PulseAll(_queue);
            }
        }

        /// <summary>
        /// Drops the queued work posted with the token.
        /// </summary>
        internal void Remove(object token)
        {
            lock (_queue)
                _queue.RemoveAll(m => m.Token == token);
        }

        private void Loop()
        {
            _current = this;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
            while (true)
            {
                Message next;
                lock (_queue)
                {
                    while (true)
                    {
                        if (_queue.Count == 0)
                        {
                            Monitor.Wait(_queue);
                            continue;
                        }

                        var wait = _queue[0].Due - SystemClock.UptimeMillis();
                        if (wait <= 0)
                            break;
                        Monitor.Wait(_queue, (int)Math.Min(wait, int.MaxValue));
                    }

                    next = _queue[0];
                    _queue.RemoveAt(0);
                    _working = true;
                }

                try
                {
                    next.Work();
                }
                catch (Exception ex)
                {
                    if (!AndroidEnvironment.RaiseUnhandled(ex))
                        Console.Error.WriteLine(ex);
                }

                lock (_queue)
                    _working = false;
            }
        }

        private sealed class Message
        {
            public Message(Action work, long due, object token)
            {
                Work = work;
                Due = due;
                Token = token;
            }

            public Action Work { get; }
            public long Due { get; }
            public object Token { get; }
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => _looper.Post(() => d(state), 0);

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }

                using (var done = new ManualResetEventSlim())
                {
                    _looper.Post(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, 0);
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;

            public override void OperationStarted() => Interlocked.Increment(ref _looper._started);

            public override void OperationCompleted() => Interlocked.Decrement(ref _looper._started);
        }
    }

    public static partial class SystemClock
    {
        private static readonly Stopwatch SinceStart = Stopwatch.StartNew();

        private static long _passed;

        /// <summary>
        /// Milliseconds since this process started (the device's boot, here), with the time let pass.
        /// </summary>
        public static long ElapsedRealtime() => SinceStart.ElapsedMilliseconds + Interlocked.Read(ref _passed);

        public static long UptimeMillis() => ElapsedRealtime();

        /// <summary>
        /// The host's hook (not Android's): the time goes by on the device at once, as if the user had
        /// waited that long; the main looper's work that falls due in it (alarms, timers) runs.
        /// </summary>
        public static void LetTimePass(TimeSpan time)
        {
            Interlocked.Add(ref _passed, (long)time.TotalMilliseconds);
            Looper.MainLooper.Post(() => { }, 0);
        }
    }

    public static partial class Environment
    {
        public static string DirectoryDownloads => "Download";
    }

    [Register("android/os/VibrationEffect", DoNotGenerateAcw = true)]
    public abstract partial class VibrationEffect : Java.Lang.Object
    {
        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) => new OneShot();

        private sealed class OneShot : VibrationEffect
        {
        }
    }

    /// <summary>
    /// The device has no vibrator motor here.
    /// </summary>
    [Register("android/os/Vibrator", DoNotGenerateAcw = true)]
    public partial class Vibrator : Java.Lang.Object
    {
        internal Vibrator()
        {
        }

        public bool HasVibrator => false;

        public void Vibrate(long milliseconds)
        {
        }

        public void Vibrate(VibrationEffect vibe)
        {
        }
    }
}
