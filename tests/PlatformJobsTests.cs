using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using IO.Flic.Flic2libandroid;
using Melberel.DataSync.Client;
using Plugin.Geolocator.Abstractions;
using Shiny;
using Shiny.Locations;
using Stubs.Server;
using TalroNor.Mobile.Droid;
using TalroNor.Mobile.Droid.Services;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.Pages.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using TELRETIA.Portable.DTO.Bolo;
using Firebase.Messaging;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Application = Android.App.Application;
using Position = Shiny.Position;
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

        sealed class Reading : IGpsReading
        {
            public Position Position { get; set; }
            public double PositionAccuracy { get; set; }
        }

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
            StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, Server.BaseUrl));
            device();
            var login = LoadedTalroNorLogin();
            OnMain(() =>
            {
                (login.Username, login.Password) = ("jsmith", "Patrol#1");
                login.LoginCommand.Execute(null);
            });
            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            features.Replace(seeded);
            // Its cache load resolves the services anew: it is over before the next test registers its own.
            ITrakApp.Until(() => DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>().IsCacheCompletedSuccessfully());
            return login;
        }

        // ---- F1: GPS tracking ----

        [Fact]
        public void WithGeoMappingTheLoginStartsTheGpsAndEachReadingIsSavedAsTheUsersPosition()
        {
            // The device has its location on (headless it has none).
            var geolocator = Fake<IGeolocator>.Create();
            geolocator.Values["IsGeolocationAvailable"] = geolocator.Values["IsGeolocationEnabled"] = true;
            LogInToTalroNor("HasGeoMapping", () => DI.RegisterInstance(geolocator.Proxy));
            try
            {
                ITrakApp.Until(() => ShinyHost.Resolve<IGpsManager>().IsListening);
                ShinyHost.Resolve<IGpsDelegate>().OnReading(new Reading { Position = new Position(47.61, -122.33), PositionAccuracy = 8 }).Wait();

                ITrakApp.Until(() => Server.Store.Collection("TalroNor/GeoLocation").Any());
                var saved = Server.Store.Collection("TalroNor/GeoLocation").Single();
                Assert.Equal((1, 47.61, -122.33), ((int)saved["ParentID"], (double)saved["Position"]["Latitude"], (double)saved["Position"]["Longitude"]));
            }
            finally
            {
                DI.Get<IGpsService>().StopGpsManager().Wait();
                // The device's own geolocator again.
                DI.MapFactoryToInterface<IGeolocator>(() => Plugin.Geolocator.CrossGeolocator.Current);
                DI.MapClassToInterfaceSingleton<TELRETIA.Mobile.Core.LocationManager, Common.Mobile.Core.ILocationManager>();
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

        // ---- F3: push notifications (BOLOs) ----

        static Dictionary<string, string> BoloPush(Guid reportId) => new Dictionary<string, string>
        {
            ["Title"] = "BOLO", ["Body"] = "Missing person", ["boloTypeId"] = "4", ["boloType"] = "Missing person", ["actionPlan"] = "Report sightings",
            ["groupId"] = "1", ["groupName"] = "Patrol", ["reportId"] = reportId.ToString(), ["recorderId"] = "2", ["userId"] = "1",
            ["userBoloReferenceId"] = Guid.NewGuid().ToString(), ["userBoloVersion"] = Convert.ToBase64String(new byte[] { 1 })
        };

        [Fact]
        public void AfterTheLoginTheDashboardsTilesLoadAndItsBadgeCountsTheUnreadBolosAndEachOnePushed()
        {
            Server.Store.Add("TalroNor/Bolo", new Bolo { ReportId = Guid.NewGuid(), GroupId = 1, Group = "Patrol", BoloType = "Stolen vehicle", RecordDate = DateTime.Now, Recorder = 2 });
            var unread = Server.Store.Collection("TalroNor/Bolo").Count - Server.Sync.Rows<UserBolo>().Count(r => r.UserId == 1 && r.IsRead == true);
            LogInToTalroNor(null, () => { });
            var dashboard = (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;

            ITrakApp.Until(() => dashboard.IsCacheLoaded && dashboard.IsBoloCacheLoaded && dashboard.IsDispatchCacheLoaded && dashboard.IsGuardTourCacheLoaded);
            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread);
            new MessagingService().OnMessageReceived(new RemoteMessage(BoloPush(Guid.NewGuid())));
            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread + 1);
        }

        [Fact]
        public void ABoloNotificationTappedWhileLoggedOutOpensTheBoloOnceTheOfficerHasLoggedIn()
        {
            var reportId = Guid.NewGuid();
            Server.Store.Add("TalroNor/Bolo", new Bolo { ReportId = reportId, GroupId = 1, Group = "Patrol", BoloType = "Missing person", ActionPlan = "Watch the north gate", RecordDate = DateTime.Now, Recorder = 2 });
            LogInToTalroNor(null, () =>
            {
                // The notification's intent, as the app builds it for the push, started by a tap on the login page:
                // the login opens again, with the BOLO to open.
                var shown = LoadedTalroNorLogin();
                var tap = new Intent(Application.Context, typeof(MainActivity));
                foreach (var (key, value) in BoloPush(reportId))
                    tap.PutExtra(key, value);
                Application.Context.StartActivity(tap);
                ITrakApp.Until(() => HeadlessScreen.FrontPage?.BindingContext is TalroNorLogin login && login != shown);
            });

            ITrakApp.Until(() => HeadlessScreen.FrontPage is BoloDetailPage);
            Assert.Equal("Watch the north gate", ((BoloTabbedPageModel)HeadlessScreen.FrontPage.Parent.BindingContext).BoloModel.ActionPlan);
        }

        // ---- F4: background upload: a photo stays in its list while it uploads ----

        [Fact]
        public async Task APhotoOnAReportsMediaTabStaysListedAfterTheReportsSync()
        {
            LogInToTalroNor(null, () => { });
            var report = await TalroNorRecordsTests.NewCaseReport(RecordsApp.Front<DashboardPageModel>());
            var photos = RecordsApp.Tab<DigitalMediaListPageModel>(report.TabPageList);
            await RecordsApp.OnMain(() => photos.AddDigitalMediaCommand.Execute(null));
            Assert.True(await (await ShellJobsTests.Photo(RecordsApp.Front<DigitalMediaDetailPageModel>(), "rack.png")).ExecuteSaveDigitalMediaCommand());
            ITrakApp.Until(() => photos.DigitalMediaList.Count == 1);

            await report.Sync(false);

            await RecordsApp.OnMain(() => { });
            UploadEnds(Assert.Single(photos.DigitalMediaList));
        }

        [Fact]
        public async Task APhotoOnADailyEventsMediaTabIsListedRightAfterItsSave()
        {
            LogInToTalroNor(null, () => { });
            await RecordsApp.OnMain(() => RecordsApp.Front<DashboardPageModel>().OpenDailyEventsCommand.Execute(null));
            await RecordsApp.OnMain(RecordsApp.Front<DailyEventListPageModel>().ExecuteAddDailyEventCommand);
            var groups = RecordsApp.FrontPage<Common.Mobile.Forms.Controls.AutoCompleteListPage>();
            await RecordsApp.OnMain(() => groups.SelectItem(groups.VisibleItems.Single(g => g.AutoCompleteObjectText == "Patrol")));
            var dailyEvent = RecordsApp.Front<DailyEventTabbedPageModel>();
            ITrakApp.Until(() => dailyEvent.PageList != null);
            await RecordsApp.OnMain(() => (dailyEvent.DailyEventModel.DailyEventType, dailyEvent.DailyEventModel.LocationId) = (new Common.Mobile.Forms.Controls.AutoCompleteObject("Foot Patrol", 50), 1));

            ShellJobsTests.PhotoTaken("gate.png");
            await RecordsApp.Tab<DailyEventDigitalMediaListPageModel>(dailyEvent.PageList).ExecuteAddDailyEventDigitalMediaCommand();
            var photo = RecordsApp.Front<DigitalMediaDetailPageModel>();
            await RecordsApp.OnMain(() => photo.CurrentDigitalMedia.Title = "North gate");
            Assert.True(await photo.ExecuteSaveDigitalMediaCommand());

            await RecordsApp.OnMain(() => { });
            UploadEnds(Assert.Single(dailyEvent.DigitalMediaList));
        }

        [Fact]
        public async Task APhotoInACheckpointsFormStaysInItsFieldAfterTheFormsSave()
        {
            var none = new object[0];
            Server.Store.Add("TalroNor/GuardTourModel", new
            {
                Id = 918, GuardTourId = 918, Title = "Dock round", GroupId = 1, AssignedOfficers = "Jordan Smith", StartDate = DateTime.UtcNow.AddHours(-1), EndDate = DateTime.UtcNow.AddHours(3),
                Checkpoints = new[] { new { GuardTourScheduledCheckpointId = 9181, GuardTourScheduleId = 918, LocationId = 3, Name = "Dock", Order = 1 } },
                LocationBarcodes = none, LocationNfcs = none, LocationGeolocations = none, LocationBeacons = none,
                LocationDynamicForms = new[] { new { LocationDynamicFormId = 9182, LocationId = 3, DynamicFormId = 9183, Name = "Dock" } },
                DynamicForms = new[] { new { DynamicFormId = 9183, GroupId = 1, Title = "Dock check", IsRequired = true, Fields = new[] { new { DynamicFormFieldId = 9184, DynamicFormId = 9183, Label = "Doors", FieldType = TELRETIA.Common.Enums.DynamicFormFieldType.DigitalMedia, IsRequired = true, Order = 1 } } } }
            });
            LogInToTalroNor(null, () => { });
            await RecordsApp.OnMain(() => RecordsApp.Front<DashboardPageModel>().OpenGuardTourCommand.Execute(null));
            var mine = RecordsApp.Tab<GuardTourListMyToursPageModel>(RecordsApp.Front<GuardTourListTabbedPageModel>().TabList);
            ITrakApp.Until(() => mine.GuardTourList.Any(t => t.Title == "Dock round"));
            await RecordsApp.OnMain(() => mine.TourSelectedCommand.Execute(mine.GuardTourList.Single(t => t.Title == "Dock round")));
            var tour = RecordsApp.Front<GuardTourTabbedPageModel>();
            Assert.True(await tour.ExecuteStartTourCommand());
            var checkpoints = RecordsApp.Tab<GuardTourCheckpointPageModel>(tour.TabList);
            await RecordsApp.OnMain(() => checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single());
            var forms = RecordsApp.Front<DynamicFormListPageModel>();
            await RecordsApp.OnMain(() => forms.SelectedLocationDynamicFormModel = forms.LocationDynamicFormModels.Single());
            var form = RecordsApp.Front<DynamicFormDetailPageModel>();
            await RecordsApp.OnMain(() => ((Xamarin.Forms.IButtonController)Descendants(form.CurrentPage).OfType<Xamarin.Forms.Button>().Single(b => b.Text == "Digital Media")).SendClicked());
            var photos = RecordsApp.Front<DynamicFormDigitalMediaListPageModel>();
            await RecordsApp.OnMain(photos.ExecuteAddDigitalMediaCommand);
            Assert.True(await (await ShellJobsTests.Photo(RecordsApp.Front<DigitalMediaDetailPageModel>(), "dock.png")).ExecuteSaveDigitalMediaCommand());
            await RecordsApp.OnMain(photos.ExecuteCloseCommand);

            await form.ExecuteSaveCommand();

            await RecordsApp.OnMain(() => { });
            UploadEnds(Assert.Single(form.DynamicFormFields.Single().DynamicFormDataDigitalMedia));
        }

        /// <summary>
        /// The photo's upload ends with its test: the upload service would report it to the next test's program.
        /// </summary>
        static void UploadEnds(Melberel.DataSync.Core.IBinarySynchronizable photo) =>
            ITrakApp.Until(() => !DI.Get<IDataSyncManager>().IsUploading(photo));
    }
}
