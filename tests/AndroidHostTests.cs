/*
 * Checks, against the headless Android platform, the behaviour the app head relies on: main-thread
 * work and timers, the Forms page lifecycle, dialogs, renderer registration, activity launch
 * modes, alarms, orientation locking and image resizing. Work that must run on the main looper
 * goes through OnMain, which posts it and returns a task that completes with its result or
 * exception. Until polls a condition and Within waits on a task, and each fails the test after
 * five seconds. LoadApp builds a Forms application on the main thread and loads it through a
 * FormsAppCompatActivity subclass. That makes it the current application and the one
 * HeadlessScreen shows, state that later tests in the collection see too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Plugin.CurrentActivity;
using SkiaSharp;
using TalroNor.Mobile.Droid.Core;
using TalroNor.Mobile.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using XamarinForms.CustomControls.CustomRenderer;
using XamarinForms.CustomControls.Droid.CustomRenderer;
using Xunit;
using Application = Android.App.Application;
using FormsApplication = Xamarin.Forms.Application;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// Tests in this collection never run in parallel with each other, because they share
    /// process-wide state: the main looper, HeadlessScreen's front page, HeadlessDialogs' queues,
    /// CountingReceiver's counter and the static Lifecycle list.
    /// </summary>
    [CollectionDefinition("Android platform", DisableParallelization = true)]
    public class AndroidPlatformCollection
    {
    }

    /// <summary>
    /// The platform rules the app head's jobs rest on: the main thread and timers, dialogs, pages
    /// coming to the front, activity starts, alarms and the renderers' joins.
    /// </summary>
    [Collection("Android platform")]
    public class AndroidHostTests
    {
        /// <summary>
        /// Runnables posted here run on the main thread one after another, in the order they were
        /// posted.
        /// </summary>
        private static readonly Handler Main = new Handler(Looper.MainLooper);

        public AndroidHostTests()
        {
            // xUnit builds a new instance for each test, so this setup, including Forms.Init, runs
            // before every test, not once.
            Application.HostDataDirectory = Path.Combine(Path.GetTempPath(), "android-host-tests");
            // The app head's renderers are registered from the loaded assemblies.
            GC.KeepAlive(typeof(CustomSearchBarRenderer));
            Xamarin.Forms.Forms.Init(Application.Context, null);
        }

        private static Task<T> OnMain<T>(Func<Task<T>> work)
        {
            // RunContinuationsAsynchronously keeps the waiting test's continuation from running
            // inline on the main looper thread inside SetResult or SetException.
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Any throw from the work, before or after one of its awaits, lands in SetException
            // instead of escaping the posted callback.
            Main.Post(async () =>
            {
                try
                {
                    done.SetResult(await work());
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        /// <summary>
        /// Polls every 10 ms. A condition that turns true after 35 ms is seen on about the fourth
        /// check. Past five seconds the assert fails with "timed out".
        /// </summary>
        private static void Until(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(5);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Wait returns false on timeout, which fails the assert. A faulted task makes Wait throw
        /// its AggregateException here instead.
        /// </summary>
        private static Task<T> Within<T>(Task<T> task)
        {
            Assert.True(task.Wait(TimeSpan.FromSeconds(5)), "timed out");
            return task;
        }

        [Fact]
        public void MainThreadWorkRunsInOrderOnTheMainThreadAndATimerRunsUntilItReturnsFalse()
        {
            var ran = new List<int>();
            var onMain = true;
            var all = new CountdownEvent(50);
            Task.Run(() =>
            {
                // The loop runs on a pool thread, so every BeginInvokeOnMainThread call below has
                // to cross to the main looper.
                Assert.True(Device.IsInvokeRequired);
                for (var i = 0; i < 50; i++)
                {
                    var n = i;
                    // ran is only touched inside these callbacks, all on the main thread, so the
                    // list needs no lock.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        onMain &= !Device.IsInvokeRequired;
                        ran.Add(n);
                        all.Signal();
                    });
                }
            }).Wait();
            Assert.True(all.Wait(TimeSpan.FromSeconds(5)));
            Assert.True(onMain);
            // Posting from one thread must keep order, so the callbacks have to have run in the
            // order 0 to 49.
            Assert.Equal(Enumerable.Range(0, 50), ran);

            var ticks = 0;
            // The callback returns ++ticks < 3. Tick 1 gives true, tick 2 gives true, and tick 3
            // gives false, which stops the timer, so ticks must end at 3.
            Device.StartTimer(TimeSpan.FromMilliseconds(10), () => ++ticks < 3);
            Until(() => ticks == 3);
            // The 100 ms sleep leaves about ten more intervals in which a fourth tick would show
            // if returning false did not stop the timer.
            Thread.Sleep(100);
            Assert.Equal(3, ticks);
        }

        /// <summary>
        /// This subclass only exposes the protected LoadApplication to the tests.
        /// </summary>
        private class TestFormsActivity : FormsAppCompatActivity
        {
            public void Load(FormsApplication application) => LoadApplication(application);
        }

        private class TestApp : FormsApplication
        {
            public bool Started { get; private set; }

            protected override void OnStart() => Started = true;
        }

        /// <summary>
        /// The pages and the application are built on the main thread. The front page starts as the
        /// content page, because the screen walks down from the NavigationPage to its CurrentPage.
        /// </summary>
        private static (TestApp App, ContentPage Page, NavigationPage Navigation) LoadApp()
        {
            return Within(OnMain(() =>
            {
                var page = new ContentPage { Title = "first" };
                var navigation = new NavigationPage(page);
                var app = new TestApp { MainPage = navigation };
                new TestFormsActivity().Load(app);
                return Task.FromResult((app, page, navigation));
            })).Result;
        }

        [Fact]
        public void LoadedApplicationIsStartedAndPagesComingToTheFrontAppear()
        {
            var (app, first, navigation) = LoadApp();
            Assert.Same(app, FormsApplication.Current);
            Assert.True(app.Started);
            Assert.Same(first, HeadlessScreen.FrontPage);

            // The handlers are added after loading, so the first page's initial Appearing is not
            // recorded.
            var events = new List<string>();
            var second = new ContentPage { Title = "second" };
            first.Disappearing += (s, e) => events.Add("first disappearing");
            first.Appearing += (s, e) => events.Add("first appearing");
            second.Appearing += (s, e) => events.Add("second appearing");

            // The push hides first and shows second. The pop hides second, which has no handler
            // here, and shows first again. That gives exactly the three expected entries, each
            // disappearing before the matching appearing.
            Within(OnMain(async () =>
            {
                await navigation.PushAsync(second);
                Assert.Same(second, HeadlessScreen.FrontPage);
                await navigation.PopAsync();
                return true;
            }));
            Assert.Same(first, HeadlessScreen.FrontPage);
            Assert.Equal(new[] { "first disappearing", "second appearing", "first appearing" }, events);
        }

        [Fact]
        public void DialogsWaitForTheirAnswerAndGetIt()
        {
            var (_, page, _) = LoadApp();

            // DisplayAlert's task is returned without being awaited, so the test holds the
            // still-open alert. The 100 ms sleep shows that nothing answers it on its own.
            var alert = Within(OnMain(() => Task.FromResult(page.DisplayAlert("Delete", "Delete the report?", "Yes", "No")))).Result;
            Thread.Sleep(100);
            Assert.False(alert.IsCompleted);
            // Answering false is the cancel button ("No"), so the alert's task completes with
            // false. The result is posted on the main looper, which is why Within waits for it.
            HeadlessDialogs.AnswerAlert(false);
            Assert.False(Within(alert).Result);

            // The answer is given before the sheet is shown, so it is queued. It is paired with
            // the sheet as soon as the sheet shows, and "Camera" is one of its buttons.
            HeadlessDialogs.AnswerActionSheet("Camera");
            var sheet = Within(OnMain(() => page.DisplayActionSheet("Add", "Cancel", null, "Gallery", "Camera")));
            Assert.Equal("Camera", sheet.Result);
        }

        [Fact]
        public void RenderersAreJoinedToTheirControls()
        {
            // The registrar must map each Forms type to the app head's renderer, found from the
            // loaded assemblies, and not to a stock renderer.
            Assert.Equal(typeof(CustomSearchBarRenderer), Registrar.Registered.GetHandlerType(typeof(CustomSearchBar)));
            Assert.Equal(typeof(EditorCustomRenderer), Registrar.Registered.GetHandlerType(typeof(Editor)));
            Assert.Equal(typeof(TabbedPageCustomRenderer), Registrar.Registered.GetHandlerType(typeof(TabbedPage)));
            Assert.Equal(typeof(CircleImageRenderer), Registrar.Registered.GetHandlerType(typeof(Common.Mobile.Forms.Controls.CircleImage)));
            Assert.Equal(typeof(PrirotixMapRenderer), Registrar.Registered.GetHandlerType(typeof(Xamarin.Forms.Maps.Map)));
        }

        private static readonly List<string> Lifecycle = new List<string>();

        /// <summary>
        /// NoHistory takes this activity off the stack once Home covers it, so it stops. The
        /// "launch stopped" entry marks the moment Home is up.
        /// </summary>
        [Activity(NoHistory = true)]
        private class LaunchActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                StartActivity(new Intent(this, typeof(HomeActivity)));
            }

            protected override void OnStop()
            {
                base.OnStop();
                Lifecycle.Add("launch stopped");
            }
        }

        /// <summary>
        /// SingleInstance keeps one Home. A second start hands its intent to OnNewIntent on that
        /// instance instead of creating a new one.
        /// </summary>
        [Activity(LaunchMode = LaunchMode.SingleInstance)]
        private class HomeActivity : Activity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Lifecycle.Add("home created");
            }

            protected override void OnResume()
            {
                base.OnResume();
                Lifecycle.Add("home resumed");
            }

            protected override void OnNewIntent(Intent intent)
            {
                Lifecycle.Add("home new intent " + intent.GetBooleanExtra("backgroundUpload", false));
            }
        }

        [Fact]
        public void ASingleInstanceActivityStartedAgainGetsTheIntentInsteadOfANewInstance()
        {
            // Lifecycle is static and outlives the test, so it is emptied before this test runs.
            lock (Lifecycle)
                Lifecycle.Clear();
            Application.Context.StartActivity(new Intent(Application.Context, typeof(LaunchActivity)));
            Until(() => Lifecycle.Contains("launch stopped"));

            var intent = new Intent(Application.Context, typeof(HomeActivity)).PutExtra("backgroundUpload", true);
            Application.Context.StartActivity(intent);
            // The five entries come from the first launch (created, resumed), the launcher
            // stopping, and then the second start: the intent with its extra set to True, followed
            // by another resume. There is no second "home created".
            Until(() => Lifecycle.Count == 5);
            Assert.Equal(new[] { "home created", "home resumed", "launch stopped", "home new intent True", "home resumed" }, Lifecycle);

            // GetMyMemoryState fills in this process's importance. With Home resumed, the process
            // has to be foreground.
            var state = new ActivityManager.RunningAppProcessInfo();
            ActivityManager.GetMyMemoryState(state);
            Assert.Equal(Importance.Foreground, state.Importance);
        }

        private class CountingReceiver : BroadcastReceiver
        {
            public static int Received;

            public override void OnReceive(Context context, Intent intent) => Interlocked.Increment(ref Received);
        }

        [Fact]
        public void AnAlarmSetAgainForTheSameIntentReplacesTheFirstAndGoesOffOnce()
        {
            var context = Application.Context;
            var alarms = (AlarmManager)context.GetSystemService(Context.AlarmService);
            // Both pending intents use request code 0 and an equal intent, so they name the same
            // PendingIntent. Android cancels an earlier alarm set for the same PendingIntent, so
            // the +50 ms alarm is replaced by the +100 ms one.
            var pending = PendingIntent.GetBroadcast(context, 0, new Intent(context, typeof(CountingReceiver)), PendingIntentFlags.UpdateCurrent);
            // The counter is static, so it is reset before the alarms are set.
            CountingReceiver.Received = 0;

            alarms.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + 50, pending);
            alarms.Set(AlarmType.ElapsedRealtimeWakeup, SystemClock.ElapsedRealtime() + 100,
                PendingIntent.GetBroadcast(context, 0, new Intent(context, typeof(CountingReceiver)), PendingIntentFlags.UpdateCurrent));
            Until(() => CountingReceiver.Received > 0);
            // After the first delivery, 200 ms more gives a second delivery time to arrive, so the
            // count proves the first alarm did not also fire.
            Thread.Sleep(200);
            Assert.Equal(1, CountingReceiver.Received);
        }

        [Fact]
        public void AnOrientationLockedForAPageIsPutBackWhenUnlocked()
        {
            var activity = new Activity { RequestedOrientation = ScreenOrientation.Portrait };
            // The orientation service is given this activity as the current one, and the asserts
            // read its RequestedOrientation after each call.
            CrossCurrentActivity.Current.Activity = activity;
            var orientation = new OrientationService();

            // Caching before locking is what lets the unlock put Portrait back. TabbedPage below
            // has nothing cached, so its unlock is expected to leave Unspecified.
            orientation.CacheOrientation<ContentPage>();
            orientation.LockToLandscape<ContentPage>();
            Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);
            orientation.UnlockOrientation<ContentPage>();
            Assert.Equal(ScreenOrientation.Portrait, activity.RequestedOrientation);

            orientation.LockToLandscape<TabbedPage>();
            orientation.UnlockOrientation<TabbedPage>();
            Assert.Equal(ScreenOrientation.Unspecified, activity.RequestedOrientation);
        }

        [Fact]
        public void AResizedImageFitsTheBoundsAndKeepsItsShape()
        {
            byte[] png;
            // The source is a blank 400×200 bitmap, encoded as PNG.
            using (var bitmap = new SKBitmap(400, 200))
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                png = data.ToArray();

            // To fit 400×200 into 100×100 while keeping its shape, the image is scaled by
            // min(100/400, 100/200) = 0.25, which gives 100×50.
            var resized = SKBitmap.Decode(new ImageResizerAndroid().ResizeImage(png, 100, 100));
            Assert.Equal(100, resized.Width);
            Assert.Equal(50, resized.Height);
        }
    }
}
