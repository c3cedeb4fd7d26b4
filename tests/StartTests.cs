using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Forms.Pages.UrlSetup;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Android.App.Application;
using IConnectivity = Plugin.Connectivity.Abstractions.IConnectivity;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The program started as the host starts it: the app head's Application class, then its
    /// launcher activity, on the main looper.
    /// </summary>
    [Collection("Android platform")]
    public class StartTests
    {
        /// <summary>
        /// Starts the program anew, with its files in a new folder (nothing set up yet, or the
        /// settings setUp stores), and waits for its first page. An activity left running by an earlier start is closed first, the
        /// page models' services are the app's again (other tests put fakes there) and the session of an earlier login is gone.
        /// </summary>
        public static Page StartProgram(Action<IApplicationSettings> setUp = null)
        {
            DropTheLastProgramsMainThreadWork();
            if (CrossCurrentActivity.Current.Activity is Activity running && !running.IsFinishing)
            {
                running.Finish();
            }

            Application.HostDataDirectory = Path.Combine(Path.GetTempPath(), "start-tests", Guid.NewGuid().ToString("N"));
            if (setUp != null)
            {
                var settings = new TalroNor.Mobile.Droid.Core.ApplicationSettingsAndroid();
                settings.Load();
                setUp(settings);
                settings.Save();
            }

            PageModelFactoriesFromDI();
            BasePageModel.PermissionsFactory = DI.Get<Xamarin.Essentials.Interfaces.IPermissions>;
            UrlSetupPageModel.HttpServiceFactory = DI.Get<IHttpService>;
            Logger.LoggerFactory = DI.Get<ILogger>;
            TalroNor.Mobile.Forms.Base.BasePageModel.AlertButtonServiceFactory = DI.Get<TELRETIA.Mobile.Core.Interfaces.IAlertButtonService>;
            TalroNor.Mobile.Forms.Base.TalroNorBasePageModel.UserPermissionDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserPermissionData>;
            // A new process starts without the last one's session (not even one its offline mode kept: an iTrak user's would set
            // up only the guard tours' sync tables for a TalroNor login), its upload handler (listening to the upload service until
            // disposed), its listening to the device's location or its table mappings (sqlite-net keeps them per process).
            foreach (var session in typeof(TalroNor.Mobile.Forms.Util.ZenmerelMobileSession).GetProperties().Where(p => p.CanWrite))
                session.SetValue(null, null);
            // Nor its loaded system settings (an activity's pause arms the safety check from them).
            TELRETIA.Mobile.Core.Services.TalroNor.SystemSettingsData.CacheStatus = default;
            DisposeTheUploadHandler();
            Plugin.Geolocator.CrossGeolocator.Current.StopListeningAsync().Wait();
            // Nor its GPS manager's (Shiny's, on the same positions).
            typeof(Plugin.Geolocator.GeolocatorImplementation).GetField("DevicePositionChanged", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var mappings = (System.Collections.IDictionary)typeof(SQLite.SQLiteConnection).GetField("_mappings", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            lock (mappings)
                mappings.Clear();

            var started = new ManualResetEventSlim();
            EventHandler<Page> onFront = (sender, page) => started.Set();
            HeadlessScreen.FrontPageChanged += onFront;
            try
            {
                Assert.True(AndroidHost.Program.Start());
                Assert.True(started.Wait(TimeSpan.FromSeconds(30)), "no page came to the front");
            }
            finally
            {
                HeadlessScreen.FrontPageChanged -= onFront;
            }

            // A new process has not read the settings the page models read once a process (the safety check's): their static
            // initializer runs anew, once the last program's activity has gone (its pause reads them) and before a login.
            var pageModelStatics = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, typeof(TalroNor.Mobile.Forms.Base.TalroNorBasePageModel).Module, true);
            var il = pageModelStatics.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Call, typeof(TalroNor.Mobile.Forms.Base.TalroNorBasePageModel).TypeInitializer);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            ((Action)pageModelStatics.CreateDelegate(typeof(Action)))();
            return HeadlessScreen.FrontPage;
        }

        /// <summary>
        /// The common page models' factories resolve through DI again (other tests point them elsewhere).
        /// </summary>
        internal static void PageModelFactoriesFromDI()
        {
            BasePageModel.RootNavigationFactory = DI.Get<IRootNavigation>;
            BasePageModel.ApplicationSettingsFactory = DI.Get<IApplicationSettings>;
            BasePageModel.OfflineManagerFactory = DI.Get<IOfflineManager>;
            BasePageModel.ConnectivityFactory = DI.Get<IConnectivity>;
            BasePageModel.DeviceManagerFactory = DI.Get<IDeviceManager>;
            BasePageModel.ToastServiceFactory = DI.Get<IToastService>;
            BasePageModel.HudDisplayFactory = DI.Get<IHudDisplay>;
            BasePageModel.AppFactory = DI.Get<IApp>;
        }

        /// <summary>
        /// The upload handler listens to the upload service until it is disposed.
        /// </summary>
        internal static void DisposeTheUploadHandler()
        {
            if (DI.TryGet(out Melberel.DataSync.Client.IDataSyncUploadHandler uploads))
                (uploads as IDisposable)?.Dispose();
        }

        /// <summary>
        /// A new process starts once the last one's main-thread work has ended (what runs there and the
        /// async work started there, each dialog it still shows closed), and has none of its work queued
        /// there: its timers (the data client's idle check, reading its own database) would otherwise tick
        /// on into the next program.
        /// </summary>
        internal static void DropTheLastProgramsMainThreadWork()
        {
            var queue = (System.Collections.IList)typeof(Android.OS.Looper).GetField("_queue", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Android.OS.Looper.MainLooper);
            ITrakApp.Until(() =>
            {
                CloseTheOpenDialogs();
                lock (queue)
                {
                    if (!Android.OS.Looper.MainLooper.IsIdle)
                        return false;
                    queue.Clear();
                    return true;
                }
            });
            // Nor its dialogs, nor the answers given ahead for dialogs that never showed (they would
            // answer the new program's first dialogs).
            foreach (var kind in typeof(HeadlessDialogs).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
                         .Select(f => f.GetValue(null)).Where(k => k?.GetType().GetProperty("Answers") != null))
            {
                foreach (var name in new[] { "Dialogs", "Answers" })
                {
                    var pending = kind.GetType().GetProperty(name).GetValue(kind);
                    pending.GetType().GetMethod("Clear").Invoke(pending, null);
                }
            }
        }

        /// <summary>
        /// Each dialog still open is closed with its cancel button.
        /// </summary>
        internal static void CloseTheOpenDialogs()
        {
            foreach (var dialog in HeadlessDialogs.Waiting)
            {
                if (dialog is Xamarin.Forms.Internals.AlertArguments)
                    HeadlessDialogs.AnswerAlert(false);
                else if (dialog is Xamarin.Forms.Internals.ActionSheetArguments sheet)
                    HeadlessDialogs.AnswerActionSheet(sheet.Cancel);
                else
                    HeadlessDialogs.AnswerPrompt(null);
            }
        }

        public static T WaitForFront<T>() where T : Page
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!(HeadlessScreen.FrontPage is T))
            {
                Assert.True(DateTime.UtcNow < deadline, $"{typeof(T).Name} did not come to the front; {HeadlessScreen.FrontPage?.GetType().Name} is there");
                Thread.Sleep(10);
            }

            return (T)HeadlessScreen.FrontPage;
        }

        [Fact]
        public void FirstStartShowsTheFirstLaunchPageAndAChosenProductOpensItsUrlSetup()
        {
            var first = Assert.IsType<FirstLaunchPage>(StartProgram());
            var model = Assert.IsType<FirstLaunchPageModel>(first.BindingContext);

            Device.BeginInvokeOnMainThread(() =>
            {
                model.SelectedProduct = Product.TalroNor;
                model.NextCommand.Execute(null);
            });

            WaitForFront<UrlSetupPage>();
            var settings = DI.Get<IApplicationSettings>();
            settings.Load();
            Assert.Equal(Product.TalroNor, settings.Product);
        }

        [Fact]
        public void PrirotixAloneNeedsNoUrlAndOpensItsLogin()
        {
            var model = (FirstLaunchPageModel)StartProgram().BindingContext;

            Device.BeginInvokeOnMainThread(() =>
            {
                model.SelectedProduct = Product.Prirotix;
                model.NextCommand.Execute(null);
            });

            WaitForFront<Prirotix.Mobile.Forms.Pages.Login.LoginPage>();
            Assert.IsType<Prirotix.Mobile.Forms.Pages.RootContainerPage>(Xamarin.Forms.Application.Current.MainPage);
        }

        [Fact]
        public void AProductWhoseServerUrlWasNeverSetStartsAtTheFirstLaunchAgain()
        {
            Assert.IsType<FirstLaunchPage>(StartProgram(settings => settings.Product = Product.TalroNor));
        }

        [Fact]
        public void LeavingTheAppPutsItInTheBackgroundUntilItResumesButLeavingForTheCameraDoesNot()
        {
            StartProgram();
            var app = (IApp)Xamarin.Forms.Application.Current;
            var activity = CrossCurrentActivity.Current.Activity;
            System.Threading.Tasks.Task resumed = null;

            OnMain(() =>
            {
                activity.PerformPause();
                resumed = app.WaitForOnResume();
            });
            Assert.True(app.IsAppInBackground);
            Assert.False(resumed.IsCompleted);

            OnMain(activity.PerformResume);
            Assert.False(app.IsAppInBackground);
            Assert.True(resumed.IsCompleted);

            app.IsBackgroundForPhotoOrFile = true;
            OnMain(activity.PerformPause);
            Assert.False(app.IsAppInBackground);
            Assert.True(app.WaitForOnResume().IsCompleted);
        }

        private static void OnMain(Action action)
        {
            var done = new ManualResetEventSlim();
            Device.BeginInvokeOnMainThread(() =>
            {
                action();
                done.Set();
            });
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
        }
    }
}
