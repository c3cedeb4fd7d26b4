using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Firebase.Messaging;
using IO.Flic.Flic2libandroid;
using Melberel.DataSync.Client;
using Plugin.Geolocator;
using Shiny;
using Shiny.Locations;
using Stubs.Server;
using TalroNor.Mobile.Droid;
using TalroNor.Mobile.Droid.Services;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Android.App.Application;
using Position = Plugin.Geolocator.Abstractions.Position;
using TalroNorLogin = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using static TalroNor.Mobile.Tests.ProductJobsTests;
using static TalroNor.Mobile.Tests.StartTests;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The app head's background jobs (JOBS.md F) from the program's start, against the server
    /// stand-in: what the device hands the app reaches the server.
    /// </summary>
    [Collection("Android platform")]
    public class PlatformJobsTests
    {
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// The seeded TalroNor user logged in from the start, with the login feature <paramref name="feature"/>
        /// (if any) on for this login and the device set up by <paramref name="device"/>.
        /// </summary>
        static TalroNorLogin LogInToTalroNor(string feature, Action device)
        {
            var features = (Newtonsoft.Json.Linq.JObject)Server.Store.Seed["TalroNor"]["Features"];
            var seeded = features.DeepClone();
            if (feature != null)
                features[feature] = true;
            try
            {
                StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, Server.BaseUrl));
                device();
                var login = LoadedTalroNorLogin();
                OnMain(() =>
                {
                    (login.Username, login.Password) = ("jsmith", "Patrol#1");
                    login.LoginCommand.Execute(null);
                });
                WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
                return login;
            }
            finally
            {
                // A login that fails leaves the next test's login without the feature.
                features.Replace(seeded);
            }
        }

        // ---- F1: GPS tracking ----

        [Fact]
        public void WithGeoMappingTheLoginStartsTheGpsAndEachReadingIsSavedAsTheUsersPosition()
        {
            LogInToTalroNor("HasGeoMapping", () => { });
            try
            {
                ITrakApp.Until(() => ShinyHost.Resolve<IGpsManager>().IsListening);
                // The device is at a place.
                GeolocatorImplementation.ReportPosition(new Position { Latitude = 47.61, Longitude = -122.33, Accuracy = 8 });

                ITrakApp.Until(() => Server.Store.Collection("TalroNor/GeoLocation").Any());
                var saved = Server.Store.Collection("TalroNor/GeoLocation").Single();
                Assert.Equal((1, 47.61, -122.33), ((int)saved["ParentID"], (double)saved["Position"]["Latitude"], (double)saved["Position"]["Longitude"]));
            }
            finally
            {
                DI.Get<IGpsService>().StopGpsManager().Wait();
            }
        }

        // ---- F2: alert button ----

        [Fact]
        public void APairedAlertButtonsClickSendsTheAlertFromJustBehindTheLicenceCheck()
        {
            var login = LogInToTalroNor(null, () => { });
            Assert.False(DI.Get<IUserData>().GetMobileLogin().HasAlertButton);

            // A paired button on the device; then what the login does with the alert-button licence.
            var button = (Flic2Button)Activator.CreateInstance(typeof(Flic2Button), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "80:E4:DA:70:00:01" }, null);
            MainActivity.AlertButtonManager.Buttons.Add(button);
            var service = DI.Get<IAlertButtonService>();
            var send = (EventHandler<AlertButtonEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<AlertButtonEventArgs>), login, "AlertButtonHandler");
            try
            {
                OnMain(() => service.InitializeButtons());
                service.AlertButtonClick += send;

                // The button is clicked: the library calls the listeners the app attached to it.
                var listeners = (List<Flic2ButtonListener>)typeof(Flic2Button).GetField("_listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
                OnMain(() => listeners.ForEach(l => l.OnButtonSingleOrDoubleClickOrHold(button, false, false, 0, true, false, false)));
                // The alert asks for the device's location: the first time, the app says why and the user continues.
                HeadlessDialogs.AnswerAlert(false);
                ITrakApp.Until(() => Server.Store.Collection("TalroNor/AlertButtonNotification").Any());
                Assert.Equal(1, (int)Server.Store.Collection("TalroNor/AlertButtonNotification").Single()["Recorder"]);
            }
            finally
            {
                service.AlertButtonClick -= send;
                service.StopForegroundService();
                MainActivity.AlertButtonManager.ForgetButton(button);
            }
        }

        // ---- F4: background upload (the upload itself: ITrakPagesTests' incident file photo) ----

        [Fact]
        public void TappingTheUploadNotificationOpensTheUploadsOverTheRunningApp()
        {
            LogInToTalroNor(null, () => { });

            // The notification's intent, as the upload service builds it, started by the tap.
            var tap = new Intent(Application.Context, BackgroundUploadService.Configuration.CallbackActivity);
            tap.PutExtra(BackgroundUploadService.EXTRA_NAME, true);
            Application.Context.StartActivity(tap);

            WaitForFront<DigitalMediaUploadListPage>();
            Assert.IsType<DigitalMediaUploadListPageModel>(HeadlessScreen.FrontPage.BindingContext);
        }

        // ---- F6: keep-alive (the ping itself: MobileCoreTests) ----

        [Fact]
        public void AfterTheIdleTimeTheIdleCheckPingsTheServerToKeepTheSessionAlive()
        {
            LogInToTalroNor(null, () => { });
            var client = (DataClientBase)DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient>();
            var pinged = new System.Threading.ManualResetEventSlim();
            EventHandler<System.Net.Http.HttpRequestMessage> onRequest = (sender, request) =>
            {
                if (request.RequestUri.AbsolutePath.EndsWith("/api/ping"))
                    pinged.Set();
            };
            client.OnBeforeRequest += onRequest;
            try
            {
                // The user does nothing for longer than the idle time; the clock is wound back until the
                // check (every 20 s) has run, as the requests loading the reference data after the login count as activity.
                var lastActivity = typeof(DataClientBase).GetField("_lastActivityDateTime", BindingFlags.NonPublic | BindingFlags.Instance);
                ITrakApp.Until(() =>
                {
                    lastActivity.SetValue(client, DateTime.Now.AddMinutes(-(client.MaximumIdleTimeoutMinutes + 1)));
                    return pinged.IsSet;
                }, 45);
            }
            finally
            {
                client.OnBeforeRequest -= onRequest;
            }
        }

        [Fact]
        public async Task ITrakGoneOfflineFromItsMenuReportsItsOfflineModeOnTheServersConnectivityHub()
        {
            StartProgram(settings => (settings.Product, settings.ITrakUrl) = (Product.iTrak, Server.BaseUrl));
            var login = (TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.iTrak.Login.LoginPage>().BindingContext;
            // Its own load (the sign-in settings) ends first.
            var loading = typeof(TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel).GetField("_initIsRunning", BindingFlags.NonPublic | BindingFlags.Instance);
            OnMain(() => { });
            ITrakApp.Until(() => !(bool)loading.GetValue(login) && AndroidHUD.AndHUD.Shared.CurrentStatus == null);
            OnMain(() =>
            {
                (login.Username, login.Password) = ("mlee", "Tours#3");
                login.LoginCommand.Execute(null);
            });
            Assert.StartsWith("iTrak is not licensed for mobile access.", NextAlert().Message);
            await ITrakApp.RunTheLicensedBranch(login, "mlee", "Tours#3");
            var dashboard = (TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard.DashboardPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.iTrak.Dashboard.DashboardPage>().BindingContext;
            ITrakApp.Until(() => dashboard.IsDailyLogCacheLoaded && dashboard.IsIncidentFileCacheLoaded);

            var menu = (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
            OnMain(() => menu.ToggleOnlineCommand.Execute(null));
            var report = ITrakApp.Wait(() => Server.Store.Collection("iTrak/MobileDeviceInfo").FirstOrDefault(r => (bool)r["OfflineModeEnabled"]));
            Assert.Equal("mlee", (string)report["UserId"]);
        }

        // ---- F5: safety-check reminder ----

        [Fact]
        public void WithTheSafetyCheckOnLeavingTheAppRemindsTheUserWhenTheCheckIsDue()
        {
            // The server has the safety check on.
            var safetyCheck = Server.Store.Add("TalroNor/Datum", new { pk_Data = 99, DataType = "MobileEnableSafetyCheck", Data = "true", GroupId = (int?)null });
            try
            {
                LogInToTalroNor(null, () => { });
                Until(() => SystemSettingsData.CacheStatus == TELRETIA.Mobile.Core.Bases.CacheStatus.CompletedSuccessfully);
                // The user goes to the home screen, and the check's interval (15 minutes unless the server sets one) goes by.
                var activity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                OnMain(() => { activity.PerformPause(); activity.PerformStop(); });
                Android.OS.SystemClock.LetTimePass(TimeSpan.FromMinutes(15));

                var notifications = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);
                Until(() => notifications.Shade.Any(n => n.Extras.GetString(Notification.ExtraTitle) == Common.Mobile.Resources.NotificationResources.SafetyCheckTitle
                                                         && n.Extras.GetString(Notification.ExtraText) == Common.Mobile.Resources.NotificationResources.SafetyCheckMessage));
            }
            finally
            {
                lock (Server.Store.Sync)
                    Server.Store.Collection("TalroNor/Datum").Remove(safetyCheck);
            }
        }

        // ---- F3, C22: push ----

        [Fact]
        public void ABoloPushWithNoTitleReachesItsHandlerAndCountsAsUnreadOnTheDashboard()
        {
            LogInToTalroNor(null, () => { });
            var dashboard = (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;
            ITrakApp.Until(() => DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>().IsCacheCompletedSuccessfully());
            var unread = dashboard.BoloUnreadCount;

            // Firebase hands the app's messaging service a BOLO message with a body and no title.
            new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Body"] = "Be on the lookout", ["boloTypeId"] = "1", ["groupId"] = "1", ["recorderId"] = "2", ["userId"] = "1",
                ["reportId"] = "6f1e0f7a-3c55-4b8e-9d2a-5a1b2c3d4e5f", ["userBoloReferenceId"] = "0b7c2d9e-8f41-4a63-b5d0-1e2f3a4b5c6d", ["userBoloVersion"] = "AAAAAAAAB9E="
            }));

            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread + 1);
        }
    }
}
