/*
 * Runs the app's platform-facing jobs end to end against one shared ServerStandIn. Each test
 * starts the program and logs in to TalroNor or iTrak. It then acts as the device (GPS reading,
 * button click, NFC tag, beacon, pushed message, printer, clock) or as the user on page models,
 * and checks what the server's store or sync rows hold afterwards. The helpers chain:
 * CheckpointsOfTheStartedNorthLoop logs in first, and TheLibrarysFormWithItsLockStateFilledIn
 * builds on it. The server lives across tests, so tests that change its data undo the change in a
 * finally block, and they wait out background work (cache loads, uploads, the login's last toast)
 * so it does not reach the next test's program.
 */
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
using TELRETIA.Common.Enums;
using TalroNor.Mobile.Forms.Pages.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo;
using TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent;
using TELRETIA.Portable.DTO.Bolo;
using Firebase.Messaging;
using TELRETIA.Mobile.Core.Interfaces;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.GuardTour;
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
    /// The app head's background jobs, the jobs on the device's printer, alert buttons,
    /// beacons, NFC tags and location, other TalroNor jobs and the pushed
    /// notifications tapped from the program's start, against the server stand-in: what the device
    /// or the user hands the app reaches the server.
    /// </summary>
    [Collection("Android platform")]
    public class PlatformJobsTests
    {
        /// <summary>
        /// Static, so every test in the class shares one server and its store; tests read counts
        /// before acting instead of assuming the store is empty.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// The seeded TalroNor user (jsmith, or the one given) logged in from the start, with the login feature <paramref name="feature"/>
        /// (if any) on for this login and the device set up by <paramref name="device"/>.
        /// </summary>
        static TalroNorLogin LogInToTalroNor(string feature, Action device, string user = "jsmith", string password = "Patrol#1")
        {
            // Cast to JObject so that setting a feature changes the live seed the server answers
            // from, not a copy of it.
            var features = (Newtonsoft.Json.Linq.JObject)Server.Store.Seed["TalroNor"]["Features"];
            // A deep snapshot taken before any change, so the finally block can put the seeded
            // features back exactly.
            var seeded = features.DeepClone();
            // With a null feature, the login runs with the seeded features as they are.
            if (feature != null)
                features[feature] = true;
            // The try covers the whole login, so the feature is reset even if a step throws or a
            // wait gives up.
            try
            {
                // The product and server URL are set together in the start callback, so the
                // program's first screen is TalroNor's login pointed at this server.
                StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, Server.BaseUrl));
                // The device set-up runs after the program starts but before the user logs in.
                device();
                // The login page model already loaded, taken before the credentials are set.
                var login = LoadedTalroNorLogin();
                // The toast count now marks where to start looking, so an "up to date" toast left
                // by an earlier login cannot end the wait below.
                var shown = Toasts().Length;
                // Credentials and the command are set on the main thread, where the page model's
                // bound properties are changed.
                OnMain(() =>
                {
                    (login.Username, login.Password) = (user, password);
                    // The login command takes a null parameter here and wherever else this class
                    // runs it.
                    login.LoginCommand.Execute(null);
                });
                // The dashboard coming to the front is taken as the login having succeeded.
                WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
                // Its cache load resolves the services anew: it is over before the next test registers its own.
                ITrakApp.Until(() => DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>().IsCacheCompletedSuccessfully());
                // The login's last steps after it (its notice that the data is up to date) are over too.
                ITrakApp.Until(() => Toasts().Skip(shown).Any(t => t.Contains(Common.Mobile.Resources.NotificationResources.InfoYourLocalDataisUpToDate)));
                // Callers in this class ignore the returned model and read the front page or the
                // DI container instead.
                return login;
            }
            finally
            {
                // A login that fails leaves the next test's login without the feature.
                features.Replace(seeded);
            }
        }

        /// <summary>
        /// The app's notifications in the device's shade.
        /// </summary>
        internal static Notification[] Shade() => ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).Shade;

        /// <summary>
        /// The user taps, in the shade, the notification with a title that fits <paramref name="title"/> that has come
        /// there since the shade was <paramref name="seen"/>: the tap sends its content intent.
        /// </summary>
        internal static void Tap(Notification[] seen, Func<string, bool> title) =>
            ITrakApp.Wait(() => Shade().Except(seen).FirstOrDefault(n => title(n.Extras.GetString(Notification.ExtraTitle) ?? ""))).ContentIntent.Send();

        // ---- GPS tracking ----

        [Fact]
        public void WithGeoMappingTheLoginStartsTheGpsAndEachReadingIsSavedAsTheUsersPosition()
        {
            // The HasGeoMapping feature is turned on for this login only, and the device needs no
            // set-up.
            LogInToTalroNor("HasGeoMapping", () => { });
            try
            {
                // The GPS manager must be listening before a position is reported, or the reading
                // would reach nothing.
                ITrakApp.Until(() => ShinyHost.Resolve<IGpsManager>().IsListening);
                // The device is at a place.
                GeolocatorImplementation.ReportPosition(new Position { Latitude = 47.61, Longitude = -122.33, Accuracy = 8 });

                // The save reaches the server asynchronously, so the test waits for the collection
                // to have a row before reading it.
                ITrakApp.Until(() => Server.Store.Collection("TalroNor/GeoLocation").Any());
                // Single also checks that exactly one position was saved for the one reading.
                var saved = Server.Store.Collection("TalroNor/GeoLocation").Single();
                // ParentID is expected to be 1, the user id that this class's seeded rows and push
                // payloads also use for the default officer.
                Assert.Equal((1, 47.61, -122.33), ((int)saved["ParentID"], (double)saved["Position"]["Latitude"], (double)saved["Position"]["Longitude"]));
            }
            finally
            {
                // The GPS manager is stopped in finally, so it stops listening even when an
                // assertion above fails.
                DI.Get<IGpsService>().StopGpsManager().Wait();
            }
        }

        // ---- alert button ----

        [Fact]
        public void APairedAlertButtonsClickSendsTheAlertFromJustBehindTheLicenceCheck()
        {
            // A plain login with no extra feature, so the user's mobile login has no alert-button
            // licence.
            LogInToTalroNor(null, () => { });
            // This confirms the licence is off, which is why the click handler is wired by hand
            // below instead of by the login.
            Assert.False(DI.Get<IUserData>().GetMobileLogin().HasAlertButton);
            // The same service instance is used for set-up, subscription and clean-up.
            var service = DI.Get<IAlertButtonService>();
            // What the login's licensed branch does: the paired buttons set up and their clicks sent as
            // alerts (its handler, private, stands here as a call to the app's alert sender).
            EventHandler<AlertButtonEventArgs> send = (sender, click) => DI.Get<IAlertButtonData>().SendAlertButtonAsync();
            // The buttons are initialised on the main thread before the handler is attached.
            OnMain(() => service.InitializeButtons());
            // The handler is attached after initialisation and detached in finally, so a later
            // test's clicks do not send alerts through it.
            service.AlertButtonClick += send;
            // Clean-up of the subscription and the foreground service depends on this try.
            try
            {
                // A button paired by a scan, then clicked.
                var button = new Flic2PhysicalButton("80:E4:DA:70:00:01");
                // The scan starts before the physical button is held, so the hold is seen as a
                // pairing.
                service.StartScan();
                // Holding the button pairs it with the scan that is running.
                button.HoldToPair();
                // Pairing ends asynchronously; the click waits until the service lists the button
                // as known.
                ITrakApp.Until(() => service.GetKnownButtons().Any());
                // One click leads to one alert, which the Single below checks.
                button.Click();

                // The alert asks for the device's location: the first time, the app says why and the user continues.
                HeadlessDialogs.AnswerAlert(false);
                // The alert is posted in the background, so the test waits for the row to appear.
                ITrakApp.Until(() => Server.Store.Collection("TalroNor/AlertButtonNotification").Any());
                // Recorder 1 is the logged-in officer's user id in this class's seed data.
                Assert.Equal(1, (int)Server.Store.Collection("TalroNor/AlertButtonNotification").Single()["Recorder"]);
            }
            finally
            {
                // The handler is detached before the service is stopped.
                service.AlertButtonClick -= send;
                // The foreground service does not outlive this test and carry into the next one.
                service.StopForegroundService();
            }
        }

        // ---- background upload (the upload itself: ITrakPagesTests' incident file photo) ----

        [Fact]
        public async Task TappingTheUploadNotificationOpensTheUploadsOverTheRunningApp()
        {
            // A TalroNor login with the dashboard in front, which NewCaseReportWithAPhoto needs.
            LogInToTalroNor(null, () => { });
            // The shade as it is before the sync, so Tap looks only at notifications that come
            // after.
            var shade = Shade();
            // The report and its media tab both come back, so the tab's list can be checked after
            // the sync.
            var (report, photos) = await NewCaseReportWithAPhoto();

            // The report's sync uploads its photo; meanwhile the user taps the upload's notification.
            var sync = RecordsApp.OnMain(async () => { await report.Sync(false); return true; });
            // The tap happens while the sync task is still running, because its task is not
            // awaited until later.
            Tap(shade, title => title.Contains("in background"));

            // The uploads page coming to the front over the running app is what the tap is
            // expected to do.
            WaitForFront<DigitalMediaUploadListPage>();
            // The front page's binding context shows that the page model opened is the uploads
            // list's.
            Assert.IsType<DigitalMediaUploadListPageModel>(HeadlessScreen.FrontPage.BindingContext);
            // The sync is awaited only after the page checks, so the tap happened during it.
            await sync;
            // Assert.Single checks the photo is still the one item, and UploadEnds waits for its
            // upload to finish before the next test.
            UploadEnds(Assert.Single(photos.DigitalMediaList));
        }

        // ---- keep-alive (the ping itself: MobileCoreTests) ----

        [Fact]
        public void AfterTheIdleTimeTheIdleCheckPingsTheServerToKeepTheSessionAlive()
        {
            // A TalroNor login whose reference-data requests count as activity, which is why the
            // clock is wound back below.
            LogInToTalroNor(null, () => { });
            // The cast to DataClientBase reaches its OnBeforeRequest event and its private
            // last-activity field.
            var client = (DataClientBase)DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient>();
            // The event is set from the request hook, which may run on another thread, and polled
            // below.
            var pinged = new System.Threading.ManualResetEventSlim();
            // The hook sees every outgoing request and only marks the ping.
            EventHandler<System.Net.Http.HttpRequestMessage> onRequest = (sender, request) =>
            {
                // Only a path ending in /api/ping counts; other requests made during the wait are
                // ignored.
                if (request.RequestUri.AbsolutePath.EndsWith("/api/ping"))
                    pinged.Set();
            };
            // Subscribed before the clock is wound back, so the first ping after that is seen.
            client.OnBeforeRequest += onRequest;
            // The finally below always detaches the hook from the client.
            try
            {
                // The user does nothing for longer than the idle time; the clock is wound back until the
                // check (every 20 s) has run, as the requests loading the reference data after the login count as activity.
                var lastActivity = typeof(DataClientBase).GetField("_lastActivityDateTime", BindingFlags.NonPublic | BindingFlags.Instance);
                // Each poll winds the clock back again, since any request in between resets the
                // activity time. For example, with a 30-minute timeout the field is set to 31
                // minutes ago on every poll until the ping is seen.
                ITrakApp.Until(() =>
                {
                    // One minute past the timeout puts the last activity beyond the limit at the
                    // next check.
                    lastActivity.SetValue(client, DateTime.Now.AddMinutes(-(client.MaximumIdleTimeoutMinutes + 1)));
                    // The wait ends as soon as a ping request has gone out.
                    return pinged.IsSet;
                }, 45);
            }
            finally
            {
                // Detaching the hook keeps it off the client that later tests use.
                client.OnBeforeRequest -= onRequest;
            }
        }

        /// <summary>
        /// The seeded iTrak user (mlee) logged in from the start, from just behind the licence check: the dashboard once
        /// its caches are loaded.
        /// </summary>
        static async Task<TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard.DashboardPageModel> LogInToITrak()
        {
            // The program starts as iTrak with its URL pointed at this server.
            StartProgram(settings => (settings.Product, settings.ITrakUrl) = (Product.iTrak, Server.BaseUrl));
            // The login page's binding context is its page model, which the reflection below
            // reads.
            var login = (TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.iTrak.Login.LoginPage>().BindingContext;
            // Its own load (the sign-in settings) ends first.
            var loading = typeof(TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel).GetField("_initIsRunning", BindingFlags.NonPublic | BindingFlags.Instance);
            // An empty main-thread call lets work already queued on the main thread run before the
            // flag is read.
            OnMain(() => { });
            // Credentials go in only once the page's own load is over and no progress status is
            // shown.
            ITrakApp.Until(() => !(bool)loading.GetValue(login) && AndroidHUD.AndHUD.Shared.CurrentStatus == null);
            // Credentials and the command go in together on the main thread.
            OnMain(() =>
            {
                (login.Username, login.Password) = ("mlee", "Tours#3");
                // This first attempt is expected to end at the licence check.
                login.LoginCommand.Execute(null);
            });
            // The licence alert is the sign that the login got as far as the licence check.
            Assert.StartsWith("iTrak is not licensed for mobile access.", NextAlert().Message);
            // The same credentials are passed on, and the steps after the licence check are run by
            // the helper.
            await ITrakApp.RunTheLicensedBranch(login, "mlee", "Tours#3");
            // After the licensed branch, the dashboard must come to the front.
            var dashboard = (TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard.DashboardPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.iTrak.Dashboard.DashboardPage>().BindingContext;
            // Both caches must be loaded before a test acts, so their loads do not run into later
            // steps.
            ITrakApp.Until(() => dashboard.IsDailyLogCacheLoaded && dashboard.IsIncidentFileCacheLoaded);
            // The dashboard model is returned once its caches are loaded.
            return dashboard;
        }

        /// <summary>
        /// The menu's offline toggle is expected to be reported to the server's device-information
        /// collection.
        /// </summary>
        [Fact]
        public async Task ITrakGoneOfflineFromItsMenuReportsItsOfflineModeOnTheServersConnectivityHub()
        {
            // The dashboard returned is not needed; only the loaded program is.
            await LogInToITrak();
            // The menu's page model is the flyout's binding context on the root page.
            var menu = (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
            // The toggle runs on the main thread, as a tap would.
            OnMain(() => menu.ToggleOnlineCommand.Execute(null));
            // The report arrives asynchronously; any row flagged offline counts, whatever rows
            // came before it.
            var report = ITrakApp.Wait(() => Server.Store.Collection("iTrak/MobileDeviceInfo").FirstOrDefault(r => (bool)r["OfflineModeEnabled"]));
            // The offline report carries the iTrak user who was logged in.
            Assert.Equal("mlee", (string)report["UserId"]);
        }

        // ---- safety-check reminder ----

        [Fact]
        public void WithTheSafetyCheckOnLeavingTheAppRemindsTheUserWhenTheCheckIsDueAndTheReminderTappedBringsTheAppBack()
        {
            // The server has the safety check on.
            var safetyCheck = Server.Store.Add("TalroNor/Datum", new { pk_Data = 99, DataType = "MobileEnableSafetyCheck", Data = "true", GroupId = (int?)null });
            // The finally block removes the safety-check row even if the login or a wait fails.
            try
            {
                // A plain login, while the safety-check row is in place.
                LogInToTalroNor(null, () => { });
                // The system settings cache holds the safety-check flag, so it must be loaded
                // before the app is sent to the background.
                Until(() => SystemSettingsData.CacheStatus == TELRETIA.Mobile.Core.Bases.CacheStatus.CompletedSuccessfully);
                // The user goes to the home screen, and the check's interval (15 minutes unless the server sets one) goes by.
                var activity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
                // Pause, then stop, in the order Android takes an activity to the background.
                OnMain(() => { activity.PerformPause(); activity.PerformStop(); });
                // A snapshot taken after the app leaves the screen, so only notifications that
                // come later are considered.
                var shade = Shade();
                // The clock is moved by exactly the default interval, since the seeded row sets
                // none.
                Android.OS.SystemClock.LetTimePass(TimeSpan.FromMinutes(15));

                // Both the title and the text must match, so a different notification with the
                // same title does not count.
                Until(() => Shade().Except(shade).Any(n => n.Extras.GetString(Notification.ExtraTitle) == Common.Mobile.Resources.NotificationResources.SafetyCheckTitle
                                                           && n.Extras.GetString(Notification.ExtraText) == Common.Mobile.Resources.NotificationResources.SafetyCheckMessage));

                // The reminder tapped brings the app back where the user left it.
                Tap(shade, title => title == Common.Mobile.Resources.NotificationResources.SafetyCheckTitle);
                // The app must leave the background state before the front page is checked.
                Until(() => !((Common.Mobile.Forms.IApp)Xamarin.Forms.Application.Current).IsAppInBackground);
                // The dashboard is where the user left the app, so it must be the front page
                // again.
                Assert.IsType<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>(HeadlessScreen.FrontPage);
            }
            finally
            {
                // The removal holds the store's Sync lock, so it does not interleave with other
                // code that takes the same lock.
                lock (Server.Store.Sync)
                    Server.Store.Collection("TalroNor/Datum").Remove(safetyCheck);
            }
        }

        // ---- push ----

        [Fact]
        public void ABoloPushWithNoTitleReachesItsHandlerAndCountsAsUnreadOnTheDashboard()
        {
            // A plain login, with the dashboard as the front page.
            LogInToTalroNor(null, () => { });
            // The dashboard's model is read straight after login, while it is still the front
            // page.
            var dashboard = (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;
            // The unread count is read only after the caches are loaded, so a late load cannot
            // change it after the baseline.
            ITrakApp.Until(() => DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>().IsCacheCompletedSuccessfully());
            // The baseline count; the push must raise it by exactly one.
            var unread = dashboard.BoloUnreadCount;

            // Firebase hands the app's messaging service a BOLO message with a body and no title.
            new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Body"] = "Be on the lookout", ["boloTypeId"] = "1", ["groupId"] = "1", ["recorderId"] = "2", ["userId"] = "1",
                ["reportId"] = "6f1e0f7a-3c55-4b8e-9d2a-5a1b2c3d4e5f", ["userBoloReferenceId"] = "0b7c2d9e-8f41-4a63-b5d0-1e2f3a4b5c6d", ["userBoloVersion"] = "AAAAAAAAB9E="
            }));

            // The count going up by one shows the handler took the message even though it had no
            // title.
            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread + 1);
        }

        // ---- printing a citation on the paired Zebra printer ----

        [Fact]
        public async Task APrintedCitationsLabelOnThePairedZebraPrinterHoldsItsNumberAndViolation()
        {
            // A plain login, with the dashboard in front for adding the citation.
            LogInToTalroNor(null, () => { });
            // The citation is added from the dashboard by the records tests' helper.
            var citation = await TalroNorRecordsTests.AddCitation(RecordsApp.Front<DashboardPageModel>());
            // The save must succeed, since the report number printed is checked afterwards.
            Assert.True(await RecordsApp.OnMain(() => citation.ExecuteSaveCommand()));
            // The arguments are the printer's serial, Bluetooth address and model.
            var printer = new Android.Bluetooth.ZebraPrinterDevice("XXZQJ1839001", "00:22:58:3C:9E:11", "ZQ520");
            // Bonding puts the printer among the paired devices that the print sheet offers.
            printer.CreateBond();

            // The answer is queued before the print command shows its device sheet.
            HeadlessDialogs.AnswerActionSheet(printer.Name);
            // The print tab is found among the citation's tabs and its command is awaited on the
            // main thread.
            await RecordsApp.OnMain(async () => { await RecordsApp.Tab<PrintPageModel>(citation.TabPageList).ExecutePrintCommand(); return true; });

            // The number is read after the save and print, when the citation model holds it.
            var number = citation.CitationModel.ReportNumber;
            // An empty number would make the next check match any empty field, so it is ruled out
            // first.
            Assert.False(string.IsNullOrEmpty(number));
            // ^FD and ^FS open and close a field's data in the printer's label language, so the
            // number must be a whole field.
            Assert.Contains("^FD" + number + "^FS", printer.Received);
            // The violation text must open a field of the label.
            Assert.Contains("^FDExpired Meter", printer.Received);
        }

        // ---- guard tour checkpoints acknowledged by the device ----

        /// <summary>
        /// The officer's North loop (seed) opened from the dashboard and started, its checkpoints shown.
        /// </summary>
        static async Task<GuardTourCheckpointPageModel> CheckpointsOfTheStartedNorthLoop()
        {
            // The checkpoint helpers all start with a plain login.
            LogInToTalroNor(null, () => { });
            // The dashboard is read while it is still the front page.
            var dashboard = (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;
            // The login's loading of the records (the tours' among them) has ended, or stopped on an error.
            var cache = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>();
            // Either outcome ends the wait, so a failed records load fails later steps instead of
            // hanging here.
            ITrakApp.Until(() => cache.IsModuleCacheDownloadComplete() || cache.IsCacheWithErrors());
            // The guard tour list opens from the dashboard command.
            OnMain(() => dashboard.OpenGuardTourCommand.Execute(null));
            // Front waits for the list's page model to be in front.
            var list = RecordsApp.Front<GuardTourListTabbedPageModel>();
            // The first tab holds the officer's own tours.
            var mine = (GuardTourListMyToursPageModel)list.TabList[0].BindingContext;
            // The list loads the tours from the server as it opens.
            ITrakApp.Until(() => !list.IsBusy && mine.GuardTourList.Any());
            // Single also checks that the seed has exactly one tour with this title.
            OnMain(() => mine.ExecuteTourSelectedCommand(mine.GuardTourList.Single(t => t.Title == "North loop")));
            // Selecting the tour brings its tabbed page to the front.
            var tour = RecordsApp.Front<GuardTourTabbedPageModel>();
            // Started, and its start synced, before a checkpoint is acknowledged.
            Assert.True(await RecordsApp.OnMain(tour.ExecuteStartTourCommand));
            // The second tab, the checkpoints, is made current through its parent TabbedPage.
            OnMain(() => ((Xamarin.Forms.TabbedPage)tour.TabList[1].Parent).CurrentPage = tour.TabList[1]);
            // Its Parent is the tour's model, which the status test uses.
            return (GuardTourCheckpointPageModel)tour.TabList[1].BindingContext;
        }

        /// <summary>
        /// The required form of the started North loop's Library checkpoint, opened and its lock state filled in.
        /// </summary>
        static async Task<DynamicFormDetailPageModel> TheLibrarysFormWithItsLockStateFilledIn()
        {
            // Starts from a started North loop with its checkpoints shown.
            var checkpoints = await CheckpointsOfTheStartedNorthLoop();
            // Selecting the Library checkpoint opens its form list, since the checkpoint requires
            // a form.
            OnMain(() => checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Library"));
            // The form list comes to the front in response to the selection.
            var forms = RecordsApp.Front<DynamicFormListPageModel>();
            // Single checks that the location has exactly one form.
            OnMain(() => forms.SelectedLocationDynamicFormModel = forms.LocationDynamicFormModels.Single());
            // Choosing the form opens its detail page.
            var form = RecordsApp.Front<DynamicFormDetailPageModel>();
            // Only the lock state field is filled; the callers save the form or add a photo to it.
            OnMain(() => form.DynamicFormFields.Single(f => f.DynamicFormField.Label == "Lock state").DataText = "Locked");
            // The form is returned unsaved; each caller saves it itself.
            return form;
        }

        /// <summary>
        /// The checkpoint of the name as the server has it once acknowledged.
        /// </summary>
        static GuardTourPatrolCheckpoint Acknowledged(string name) =>
            ITrakApp.Wait(() => Server.Sync.Rows<GuardTourPatrolCheckpoint>().FirstOrDefault(c => c.IsCompleted && c.Name == name));

        /// <summary>
        /// Checks that, once the required form is in, the Library's own tag acknowledges the
        /// checkpoint with NFC.
        /// </summary>
        [Fact]
        public async Task TheLibraryCheckpointIsAcknowledgedWithItsNfcTagOnceItsRequiredFormIsFilledIn()
        {
            // The form is filled in but not yet saved.
            var form = await TheLibrarysFormWithItsLockStateFilledIn();
            // Save, then close, returns to the checkpoints, where the tag is read.
            await RecordsApp.OnMain(async () => { await form.ExecuteSaveCommand(); await form.ExecuteCloseCommand(); return true; });

            // The tag's text record holds the Library's NFC id; true means the tag was delivered
            // to the app.
            Assert.True(await Android.Nfc.NfcAdapter.HoldTag(new Android.Nfc.NdefMessage(new[] { Android.Nfc.NdefRecord.CreateTextRecord("en", "LIBRARY-3") })));

            // The server row records NFC as the technology that acknowledged the checkpoint.
            Assert.Equal(TechnologyType.Nfc, Acknowledged("Library").AcknowledgedTechnology);
        }

        /// <summary>
        /// Changes the seeded tour so the Main Gate needs its own tag, then holds the Library's tag
        /// instead.
        /// </summary>
        [Fact]
        public async Task TheLibrarysTagHeldForTheMainGatesOwnTagLeavesItsNfcUnacknowledged()
        {
            // The Main Gate requires its barcode and a tag of its own.
            var tour = Server.Store.Collection("TalroNor/GuardTourModel").Single(t => (int)t["Id"] == 40);
            // The cast gives a mutable JObject, so the changes below alter the seed that the
            // server serves.
            var gate = (Newtonsoft.Json.Linq.JObject)tour["Checkpoints"].Single(c => (string)c["Name"] == "Main Gate");
            // The new tag's id 92 is the one the gate is pointed at below.
            var tag = Newtonsoft.Json.Linq.JObject.FromObject(new { LocationNfcId = 92, LocationId = 1, Name = "Main Gate", NfcId = "GATE-8", IsInactive = false });
            ((Newtonsoft.Json.Linq.JArray)tour["LocationNfcs"]).Add(tag);
            // The gate now expects tag 92, not the Library's tag.
            gate["LocationNfcId"] = 92;
            // The two flags are combined with a bitwise or, so both a barcode and an NFC tag are
            // required.
            gate["RequiredTechnologyType"] = (int)(TechnologyType.Barcode | TechnologyType.Nfc);
            // The finally block restores the seeded tour even if a step fails.
            try
            {
                // The tour is started after the changes, so it loads the gate with two required
                // technologies.
                var checkpoints = await CheckpointsOfTheStartedNorthLoop();
                // Selecting the gate opens its list of required technologies.
                OnMain(() => checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Main Gate"));
                // The technology list is in front while the tag is held.
                var technologies = RecordsApp.Front<GuardTourTechnologyListPageModel>();

                // The tag is delivered (true) even though it belongs to another checkpoint.
                Assert.True(await Android.Nfc.NfcAdapter.HoldTag(new Android.Nfc.NdefMessage(new[] { Android.Nfc.NdefRecord.CreateTextRecord("en", "LIBRARY-3") })));

                // The NFC entry must stay incomplete, because the tag was the wrong one.
                Assert.False(technologies.RequiredTechnologies.Single(t => t.TechnologyType == TechnologyType.Nfc).IsCompleted);
                // The warning toast tells the user the tag was not the selected checkpoint's.
                Assert.Contains(Toasts(), t => t.Contains(Common.Mobile.Resources.NotificationResources.WarningDidNotScanTheSelectedCheckpoint));
            }
            finally
            {
                // Removing the tag from its array returns the tour's tag list to its seeded
                // members.
                tag.Remove();
                // Later tests starting the North loop must not see these gate changes.
                gate.Remove("LocationNfcId");
                // The required-technology flags are removed last.
                gate.Remove("RequiredTechnologyType");
            }
        }

        /// <summary>
        /// Checks that a beacon in range acknowledges the Loading Dock with Beacon as the
        /// technology.
        /// </summary>
        [Fact]
        public async Task TheLoadingDockCheckpointIsAcknowledgedWithItsBeaconInRange()
        {
            // The tour is started before the beacon comes into range.
            var checkpoints = await CheckpointsOfTheStartedNorthLoop();
            // The beacon is identified by its UUID with major 1 and minor 2.
            var dock = new Android.Bluetooth.BluetoothLeBeacon(Guid.Parse("f7826da6-4fa2-4e98-8024-bc5b71e0893e"), 1, 2);
            // The finally below takes the beacon out of range again.
            dock.ComeIntoRange();
            // The try makes sure the beacon leaves range even if a step fails.
            try
            {
                // The beacon must be in the service's range list before the checkpoint is chosen.
                ITrakApp.Until(() => DI.Get<IBluetoothBeacon>().GetBeaconsInRangeList().Any());
                // The checkpoint has a barcode too: the beacon is chosen, and the acknowledgement confirmed.
                HeadlessDialogs.AnswerActionSheet(TalroNor.Mobile.Resources.LabelResources.Beacon);
                // The confirmation is queued as well, before the selection raises it.
                HeadlessDialogs.AnswerAlert(true);
                // Selecting the checkpoint starts the acknowledgement, which uses the queued
                // answers.
                OnMain(() => checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Loading Dock"));

                // The acknowledged row names the beacon as the technology used.
                Assert.Equal(TechnologyType.Beacon, Acknowledged("Loading Dock").AcknowledgedTechnology);
            }
            finally
            {
                // Otherwise the beacon would still be in range in later tests.
                dock.LeaveRange();
            }
        }

        /// <summary>
        /// Checks that the device's position acknowledges Parking Lot B with geolocation.
        /// </summary>
        [Fact]
        public async Task TheParkingLotCheckpointIsAcknowledgedWhereTheDeviceIs()
        {
            // The tour is started before the position is reported.
            var checkpoints = await CheckpointsOfTheStartedNorthLoop();
            // The position is reported again on each poll until the location manager holds it.
            ITrakApp.Until(() =>
            {
                // Resending is harmless, and it covers a reading that arrives before anything is
                // listening.
                GeolocatorImplementation.ReportPosition(new Position { Latitude = 44.9791, Longitude = -93.2352, Accuracy = 5 });
                // Exact equality holds because the same literal is both reported and compared.
                return DI.Get<Common.Mobile.Core.ILocationManager>().LastKnownPosition.Latitude == 44.9791;
            });
            // The confirmation is queued before the selection raises it.
            HeadlessDialogs.AnswerAlert(true);
            // Selecting the checkpoint acknowledges it at the device's last known position.
            OnMain(() => checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Parking Lot B"));

            // The acknowledged row names geolocation as the technology used.
            Assert.Equal(TechnologyType.Geolocation, Acknowledged("Parking Lot B").AcknowledgedTechnology);
        }

        // ---- alert button set-up ----

        [Fact]
        public void TwoButtonsPairedOnTheSetUpPageGetTheirOwnNamesAndATestClickShows()
        {
            // A plain login; without the alert-button licence the set-up command is run directly
            // below.
            LogInToTalroNor(null, () => { });
            // The menu's alert-button set-up shows only with the alert-button licence: its command is
            // run from just behind that check.
            var menu = (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
            // The menu hides the set-up, which is why its command is run directly.
            Assert.False(menu.HasAlertButton);
            // The set-up page opens from the menu's command.
            OnMain(() => menu.AlertButtonSetupCommand.Execute(null));
            // The set-up page model comes from the page once it is in front.
            var setUp = (AlertButtonSettingsPageModel)WaitForFront<AlertButtonSettingsPage>().BindingContext;

            // Two buttons with distinct addresses, paired one after the other.
            var buttons = new[] { new Flic2PhysicalButton("80:E4:DA:70:00:11"), new Flic2PhysicalButton("80:E4:DA:70:00:12") };
            // Each pass runs a full scan-and-pair cycle before the next button.
            foreach (var button in buttons)
            {
                // Each pass starts its own scan from the page's command.
                OnMain(() => setUp.PairAlertButtonCommand.Execute(null));
                // The scanning text shows the scan is running before the button is held.
                ITrakApp.Until(() => setUp.PairButtonText == "Scanning for Button...");
                // The hold pairs the button with the running scan.
                button.HoldToPair();
                // The text returning to "Pair Button" marks the pairing as over.
                ITrakApp.Until(() => setUp.PairButtonText == "Pair Button");
            }
            // The names are numbered in pairing order, one per button.
            Assert.Equal(new[] { "Alert Button 1", "Alert Button 2" }, setUp.AlertButtons.Select(b => b.ButtonName));

            // The second button is clicked, so the test click must work for a button that is not
            // the first.
            buttons[1].Click();
            // The toast shows the page heard the click.
            ITrakApp.Until(() => Toasts().Any(t => t.EndsWith("Button clicked!")));
        }

        // ---- push notifications (BOLOs) ----

        static Dictionary<string, string> BoloPush(Guid reportId) => new Dictionary<string, string>
        {
            ["Title"] = "BOLO", ["Body"] = "Missing person", ["boloTypeId"] = "4", ["boloType"] = "Missing person", ["actionPlan"] = "Report sightings",
            ["groupId"] = "1", ["groupName"] = "Patrol", ["reportId"] = reportId.ToString(), ["recorderId"] = "2", ["userId"] = "1",
            ["userBoloReferenceId"] = Guid.NewGuid().ToString(), ["userBoloVersion"] = Convert.ToBase64String(new byte[] { 1 })
        };

        /// <summary>
        /// Checks the dashboard badge against the server's unread count, then one more for a push.
        /// </summary>
        [Fact]
        public void AfterTheLoginTheDashboardsTilesLoadAndItsBadgeCountsTheUnreadBolosAndEachOnePushed()
        {
            // One more BOLO is added, so at least one is unread.
            Server.Store.Add("TalroNor/Bolo", new Bolo { ReportId = Guid.NewGuid(), GroupId = 1, Group = "Patrol", BoloType = "Stolen vehicle", RecordDate = DateTime.Now, Recorder = 2 });
            // Unread is all BOLOs minus those user 1 has read; for example, 5 BOLOs with 2 read
            // rows gives 3.
            var unread = Server.Store.Collection("TalroNor/Bolo").Count - Server.Sync.Rows<UserBolo>().Count(r => r.UserId == 1 && r.IsRead == true);
            // The login comes after the seeding, so the dashboard loads the added BOLO.
            LogInToTalroNor(null, () => { });
            // The dashboard is read while it is still the front page.
            var dashboard = (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;

            // All four tiles' caches are loaded before the count is compared.
            ITrakApp.Until(() => dashboard.IsCacheLoaded && dashboard.IsBoloCacheLoaded && dashboard.IsDispatchCacheLoaded && dashboard.IsGuardTourCacheLoaded);
            // The badge must match the server's count before the push.
            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread);
            // A new report id makes the push a new BOLO, not one already counted.
            new MessagingService().OnMessageReceived(new RemoteMessage(BoloPush(Guid.NewGuid())));
            // The pushed BOLO raises the badge by one.
            ITrakApp.Until(() => dashboard.BoloUnreadCount == unread + 1);
        }

        /// <summary>
        /// Checks that a BOLO tapped while logged out opens once the officer logs back in.
        /// </summary>
        [Fact]
        public void ABoloNotificationTappedWhileLoggedOutOpensTheBoloOnceTheOfficerHasLoggedIn()
        {
            // The same id goes to the seeded row and the push, so the tap leads to this BOLO.
            var reportId = Guid.NewGuid();
            // The action plan here differs from the push's, so the page shows which source it
            // read.
            Server.Store.Add("TalroNor/Bolo", new Bolo { ReportId = reportId, GroupId = 1, Group = "Patrol", BoloType = "Missing person", ActionPlan = "Watch the north gate", RecordDate = DateTime.Now, Recorder = 2 });
            // A plain login, followed by a log-out from the menu.
            LogInToTalroNor(null, () => { });
            // The login page model from the log-out is kept, to tell the one opened by the tap
            // apart from it.
            var loggedOut = ShellJobsTests.LoggedOutFromTheMenu((MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext);

            // The BOLO is pushed while the officer is logged out; its notification tapped opens the login again, with the BOLO to open.
            var shade = Shade();
            // The push arrives while no one is logged in.
            new MessagingService().OnMessageReceived(new RemoteMessage(BoloPush(reportId)));
            // The tap sends the notification's content intent.
            Tap(shade, title => title == "BOLO");
            // A login model other than the one from the log-out shows the tap opened the login
            // again.
            ITrakApp.Until(() => HeadlessScreen.FrontPage?.BindingContext is TalroNorLogin login && login != loggedOut);
            // The login model the tap opened, once it has loaded.
            var again = LoadedTalroNorLogin();
            // The toast baseline, so the final wait sees only this login's toast.
            var shown = Toasts().Length;
            // Credentials and the command go in together on the main thread.
            OnMain(() =>
            {
                (again.Username, again.Password) = ("jsmith", "Patrol#1");
                // The officer logs back in with the seeded credentials.
                again.LoginCommand.Execute(null);
            });

            // After this login, the BOLO's detail opens instead of staying on the dashboard.
            ITrakApp.Until(() => HeadlessScreen.FrontPage is BoloDetailPage);
            // The seeded action plan, not the push's, shows the detail was loaded from the server.
            Assert.Equal("Watch the north gate", ((BoloTabbedPageModel)HeadlessScreen.FrontPage.Parent.BindingContext).BoloModel.ActionPlan);
            // The login's last steps are over before the next test's program starts.
            ITrakApp.Until(() => Toasts().Skip(shown).Any(t => t.Contains(Common.Mobile.Resources.NotificationResources.InfoYourLocalDataisUpToDate)));
        }

        // ---- a dispatched call's push ----

        [Fact]
        public void ADispatchNotificationTappedOpensTheCallDispatchedToTheOfficer()
        {
            // The dispatch is seeded for user 1 with call id 78, which the push refers to.
            Server.Store.Add("TalroNor/DispatchCallInfo", new TELRETIA.Portable.DTO.DispatchCallInfo
            {
                Id = 2, fk_User = 1, fk_DispatchCallId = 78, DispatchCallNumber = "D-78", DispatchFinalCallType = "Noise complaint", GroupId = 1,
                DispatchCallDateTime = DateTime.Now, DispatchedDateTime = DateTime.Now, DispatchedOfficerName = "Jordan Smith",
                DispatchCallInfoContacts = new List<TELRETIA.Portable.DTO.DispatchCallInfoContact>(), DispatchCallInfoNotes = new List<TELRETIA.Portable.DTO.DispatchCallInfoNote>()
            });
            // The login comes after the seeding, so the call is on the server.
            LogInToTalroNor(null, () => { });
            // The shade before the push, so Tap finds the new notification.
            var shade = Shade();

            // The push's callId and callNumber match the seeded call.
            new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = "Dispatch D-78", ["Body"] = "Noise complaint", ["callId"] = "78", ["callNumber"] = "D-78", ["finalCallType"] = "Noise complaint",
                ["userId"] = "1", ["groupId"] = "1", ["officerId"] = "1", ["refId"] = Guid.NewGuid().ToString(), ["version"] = Convert.ToBase64String(new byte[] { 1 }),
                ["dispatchedOfficerName"] = "Jordan Smith", ["dispatchedAction"] = "DispatchOfficerAdded"
            }));
            // The tap opens the call's detail page.
            Tap(shade, title => title == "Dispatch D-78");

            // The detail page must come to the front.
            var call = (TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch.DispatchCallInfoDetailPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dispatch.DispatchCallInfoDetailPage>().BindingContext;
            // The number and time fill in once the call has loaded.
            ITrakApp.Until(() => call.DispatchCallInfo?.DispatchCallNumber == "D-78" && call.DispatchCallInfoTime != null);
        }

        // ---- a watched-list push ----

        [Fact]
        public async Task AWatchedListNotificationTappedOpensTheSubjectsDetails()
        {
            // The watched-list push is handled in iTrak.
            await LogInToITrak();
            // The shade before the push, so Tap finds the new notification.
            var shade = Shade();

            // An Add action with a new subject id and the subject's names.
            new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = "Watched list", ["Body"] = "Dana Cole is watched", ["subjectAction"] = "Add", ["subjectId"] = Guid.NewGuid().ToString(),
                ["subjectFirstName"] = "Dana", ["subjectLastName"] = "Cole"
            }));
            // The tap opens the subject's detail page.
            Tap(shade, title => title == "Watched list");

            // The detail page must come to the front.
            var detail = (TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList.WatchedListDetailPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.iTrak.WatchedList.WatchedListDetailPage>().BindingContext;
            // With an Add action, the removed label stays hidden.
            Assert.Equal(("Dana", "Cole", false), (detail.WatchedPerson.FirstName, detail.WatchedPerson.LastName, detail.IsRemovedLabelVisible));
        }

        // ---- background upload: a photo stays in its list while it uploads ----

        [Fact]
        public async Task APhotoOnAReportsMediaTabStaysListedAfterTheReportsSync()
        {
            // A plain login, with the dashboard in front for the new report.
            LogInToTalroNor(null, () => { });
            // The report has one photo saved on its media tab.
            var (report, photos) = await NewCaseReportWithAPhoto();

            // The sync is awaited on the main thread until it completes.
            await RecordsApp.OnMain(async () => { await report.Sync(false); return true; });

            // An empty main-thread call lets any list updates queued by the sync run before the
            // check.
            await RecordsApp.OnMain(() => { });
            // Single checks the photo is still the one listed item; the wait keeps its upload out
            // of the next test.
            UploadEnds(Assert.Single(photos.DigitalMediaList));
        }

        /// <summary>
        /// Checks that a photo saved on a new daily event shows in its media list straight away.
        /// </summary>
        [Fact]
        public async Task APhotoOnADailyEventsMediaTabIsListedRightAfterItsSave()
        {
            // A plain login, with the dashboard in front.
            LogInToTalroNor(null, () => { });
            var dashboard = RecordsApp.Front<DashboardPageModel>();
            // The daily events list opens from the dashboard.
            await RecordsApp.OnMain(() => dashboard.OpenDailyEventsCommand.Execute(null));
            // The add command opens a group chooser.
            await RecordsApp.OnMain(RecordsApp.Front<DailyEventListPageModel>().ExecuteAddDailyEventCommand);
            // The chooser is a page, not a page model, so its items are picked on it directly.
            var groups = RecordsApp.FrontPage<Common.Mobile.Forms.Controls.AutoCompleteListPage>();
            // Choosing Patrol creates the daily event for that group.
            await RecordsApp.OnMain(() => groups.SelectItem(groups.VisibleItems.Single(g => g.AutoCompleteObjectText == "Patrol")));
            // The daily event's tabbed page is in front once the group is chosen.
            var dailyEvent = RecordsApp.Front<DailyEventTabbedPageModel>();
            // Its tab pages are created after it opens; the media tab is taken from them.
            ITrakApp.Until(() => dailyEvent.PageList != null);
            // Type and location are set together, since the event needs both before it is saved.
            await RecordsApp.OnMain(() => (dailyEvent.DailyEventModel.DailyEventType, dailyEvent.DailyEventModel.LocationId) = (new Common.Mobile.Forms.Controls.AutoCompleteObject("Foot Patrol", 50), 1));

            // The photo the camera will return is set before the add command asks for it.
            ShellJobsTests.PhotoTaken("gate.png");
            // The media tab's add command opens the photo detail.
            await RecordsApp.OnMain(async () => { await RecordsApp.Tab<DailyEventDigitalMediaListPageModel>(dailyEvent.PageList).ExecuteAddDailyEventDigitalMediaCommand(); return true; });
            // The photo detail page model is in front after the add.
            var photo = RecordsApp.Front<DigitalMediaDetailPageModel>();
            // A title is given before the save.
            await RecordsApp.OnMain(() => photo.CurrentDigitalMedia.Title = "North gate");
            // The save must succeed.
            Assert.True(await RecordsApp.OnMain(photo.ExecuteSaveDigitalMediaCommand));

            // An empty main-thread call lets queued list updates run first.
            await RecordsApp.OnMain(() => { });
            // The photo is the single item in the list, and its upload is waited out.
            UploadEnds(Assert.Single(dailyEvent.DigitalMediaList));
        }

        /// <summary>
        /// Checks that a photo in a checkpoint form's field is still in that field after the form
        /// is saved.
        /// </summary>
        [Fact]
        public async Task APhotoInACheckpointsFormStaysInItsFieldAfterTheFormsSave()
        {
            // The Library's form with its lock state filled in, not yet saved.
            var form = await TheLibrarysFormWithItsLockStateFilledIn();
            // The button is found by its text and clicked through IButtonController, as a tap
            // would.
            await RecordsApp.OnMain(() => ((Xamarin.Forms.IButtonController)Descendants(form.CurrentPage).OfType<Xamarin.Forms.Button>().Single(b => b.Text == "Digital Media")).SendClicked());
            // The field's media list is in front after the click.
            var photos = RecordsApp.Front<DynamicFormDigitalMediaListPageModel>();
            // The add command opens a photo detail.
            await RecordsApp.OnMain(photos.ExecuteAddDigitalMediaCommand);
            // The photo is attached and saved, and the save must succeed.
            Assert.True(await RecordsApp.OnMain((await ShellJobsTests.Photo(RecordsApp.Front<DigitalMediaDetailPageModel>(), "dock.png")).ExecuteSaveDigitalMediaCommand));
            // Closing the media list returns to the form.
            await RecordsApp.OnMain(photos.ExecuteCloseCommand);

            // The form save is awaited on the main thread.
            await RecordsApp.OnMain(async () => { await form.ExecuteSaveCommand(); return true; });

            // An empty main-thread call lets queued updates run before the field is checked.
            await RecordsApp.OnMain(() => { });
            // The photo field still holds exactly one item after the save, and its upload is
            // waited out.
            UploadEnds(Assert.Single(form.DynamicFormFields.Single(f => f.DynamicFormField.Label == "Photo").DynamicFormDataDigitalMedia));
        }

        /// <summary>
        /// A new case report, from the dashboard, with a photo saved on its media tab.
        /// </summary>
        static async Task<(CaseReportTabbedPageModel, DigitalMediaListPageModel)> NewCaseReportWithAPhoto()
        {
            // The new report is opened from the dashboard.
            var report = await TalroNorRecordsTests.NewCaseReport(RecordsApp.Front<DashboardPageModel>());
            // The media tab is found among the report's tabs.
            var photos = RecordsApp.Tab<DigitalMediaListPageModel>(report.TabPageList);
            // The add command opens a photo detail page.
            await RecordsApp.OnMain(() => photos.AddDigitalMediaCommand.Execute(null));
            // The photo is attached and saved, and the save must succeed.
            Assert.True(await RecordsApp.OnMain((await ShellJobsTests.Photo(RecordsApp.Front<DigitalMediaDetailPageModel>(), "rack.png")).ExecuteSaveDigitalMediaCommand));
            // The list holds the photo once the save has gone through.
            ITrakApp.Until(() => photos.DigitalMediaList.Count == 1);
            // Both the report and its media tab are returned for the caller's sync and checks.
            return (report, photos);
        }

        /// <summary>
        /// The photo's upload ends with its test: the upload service would report it to the next test's program.
        /// </summary>
        static void UploadEnds(Melberel.DataSync.Core.IBinarySynchronizable photo) =>
            ITrakApp.Until(() => !DI.Get<IDataSyncManager>().IsUploading(photo));

        // ---- the daily-event search by activity type ----

        [Fact]
        public async Task TheDailyEventSearchFindsTheOfficersEventsOfTheActivityTypeChosen()
        {
            // The officer's foot patrol and escort of today on the server.
            var events = new[] { 50, 53 }.Select(type => (TELRETIA.Portable.DTO.DailyEvent.DailyEvent)Server.Sync.Seed(new TELRETIA.Portable.DTO.DailyEvent.DailyEvent
                { ReferenceId = Guid.NewGuid(), GroupId = 1, UserId = 1, Recorder = 1, ActivityTypeId = type, EventStart = DateTime.Now, RecordDate = DateTime.Now })).ToList();
            // The login comes after the two events are seeded, so the list can load them.
            LogInToTalroNor(null, () => { });
            // The dashboard model is used to open the daily events.
            var dashboard = RecordsApp.Front<DashboardPageModel>();
            // The daily events list opens from the dashboard.
            OnMain(() => dashboard.OpenDailyEventsCommand.Execute(null));

            // The list's page model is in front.
            var list = RecordsApp.Front<DailyEventListPageModel>();
            // Both seeded events must be listed before any filtering.
            ITrakApp.Until(() => events.All(e => list.DailyEventList.Any(d => d.Id == e.DailyEventId)));

            // The filter command opens the filter page.
            OnMain(() => list.FilterCommand.Execute(null));
            // The filter page model is in front.
            var filter = RecordsApp.Front<DailyEventFilterPageModel>();
            // Single checks that exactly one activity type is named Escort.
            OnMain(() => filter.ActivityTypeSelectedCommand.Execute(filter.ActivityTypeList.Single(t => t.AutoCompleteObjectText == "Escort")));
            // The "Apply" parameter applies the filter as the page closes.
            OnMain(() => filter.CloseCommand.Execute("Apply"));

            // The list shows the escort, and escorts only.
            ITrakApp.Until(() => list.DailyEventList.Any(d => d.Id == events[1].DailyEventId) && list.DailyEventList.All(d => d.DailyEventType == "Escort"));

            // Picking the group again shows every activity type, and the search finds the foot patrol again.
            OnMain(() => list.FilterCommand.Execute(null));
            // A fresh filter page model, since the last one closed.
            filter = RecordsApp.Front<DailyEventFilterPageModel>();
            // Choosing the group again clears the activity type filter.
            await RecordsApp.OnMain(async () => { await filter.ExecuteGroupSelectedCommand(filter.GroupList.Single(g => g.AutoCompleteObjectText == "Patrol")); return true; });
            // The filter is applied again as the page closes.
            OnMain(() => filter.CloseCommand.Execute("Apply"));
            // The foot patrol, filtered out before, is listed again.
            ITrakApp.Until(() => list.DailyEventList.Any(d => d.Id == events[0].DailyEventId));
        }

        // ---- a status notice shown once ----

        [Fact]
        public async Task AStatusChangeReportedByTheServerOpensOneStatusPageHoweverOftenTheTourSyncs()
        {
            // The checkpoints model's Parent is the tour's tabbed page model.
            var tour = (GuardTourTabbedPageModel)(await CheckpointsOfTheStartedNorthLoop()).Parent;
            // The status row is for schedule 40, the tour being walked.
            Server.Store.Add("TalroNor/GuardTourStatusNotification", new { GuardTourScheduleId = 40, TourTitle = "North loop", Status = "Missed", StatusChangedBy = "Asha Patel", StatusDateTime = DateTime.UtcNow });
            // The third tab, the notes, is made current.
            OnMain(() => ((Xamarin.Forms.TabbedPage)tour.TabList[2].Parent).CurrentPage = tour.TabList[2]);
            // The notes tab is found among the tour's tabs.
            var notes = RecordsApp.Tab<GuardTourNotePageModel>(tour.TabList);
            // Each note saved syncs the tour.
            void Save(string note)
            {
                // The editor text is set before the add command reads it.
                OnMain(() => notes.NoteEditor = note);
                // Adding the note saves it, which syncs the tour.
                OnMain(() => notes.AddNoteCommand.Execute(null));
                // The note in the list shows that the save, and its sync, have gone through.
                ITrakApp.Until(() => notes.NoteList.Any(n => n.Note == note));
            }

            // The first sync opens the status page.
            Save("Side door left open");
            // The status page is in front after the first sync.
            var status = RecordsApp.Front<GuardTourStatusNotificationPageModel>();
            // Single checks that there is exactly one notice, and that it has the server's status.
            Assert.Equal("Missed", status.StatusNotifications.Single().Status);
            // Closing the status page returns to the tour.
            OnMain(() => status.CloseCommand.Execute(null));
            // The tour is in front again before the second note.
            RecordsApp.Front<GuardTourTabbedPageModel>();
            // A second sync with the same notice on the server.
            Save("Side door locked");

            // The tour, not a second status page, is still in front.
            Assert.Same(tour, RecordsApp.Front<object>());
            // The officer leaves the tour (its page, as it goes, needs the program's own main page: the next test's is not).
            OnMain(() => tour.CloseCommand.Execute(null));
            // The tour list in front shows that the tour has closed.
            RecordsApp.Front<GuardTourListTabbedPageModel>();
        }

        // ---- the safety check's time ----

        [Fact]
        public void TheSafetyCheckIsTimedAsTheServerReceivesIt()
        {
            // The server has the safety check on.
            var safetyCheck = Server.Store.Add("TalroNor/Datum", new { pk_Data = 99, DataType = "MobileEnableSafetyCheck", Data = "true", GroupId = (int?)null });
            // The finally block removes the safety-check row even if a step fails.
            try
            {
                // The row count and the send time are taken before the login, so only its check is
                // read and its time is bounded.
                var (checks, sent) = (Server.Store.Collection("TalroNor/MobileSafetyCheckOfficerTimer").Count, DateTime.UtcNow);
                // A plain login, which sends the safety check.
                LogInToTalroNor(null, () => { });

                // The login's check, sent with the user alone.
                var check = ITrakApp.Wait(() => Server.Store.All<TELRETIA.Portable.DTO.MobileSafetyCheckOfficerTimer>("TalroNor/MobileSafetyCheckOfficerTimer").Skip(checks).FirstOrDefault());
                // The check's time must fall between the moment before the login and now, both in
                // UTC.
                Assert.InRange(check.LastUpdatedTimerDateTime, sent, DateTime.UtcNow);
            }
            finally
            {
                // The removal holds the store's Sync lock.
                lock (Server.Store.Sync)
                    Server.Store.Collection("TalroNor/Datum").Remove(safetyCheck);
            }
        }

        // ---- print settings ----

        [Fact]
        public void AGroupAdministratorChangesThePrintHeaderOfHerGroupOnTheServer()
        {
            // Logs in as the group administrator account.
            LogInToTalroNor(null, () => { }, "apatel", "Supervisor#2");
            // The menu's page model is the flyout's binding context.
            var menu = (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
            // Settings opens from the menu.
            OnMain(() => menu.SettingsCommand.Execute(null));
            // The settings page model is in front.
            var settings = RecordsApp.Front<AdminSettingsPageModel>();
            // The print settings button shows only after the settings page has checked the user's
            // rights.
            ITrakApp.Until(() => settings.PrintSettingsButtonIsVisible);

            // The print settings open from the settings page.
            OnMain(() => settings.PrintSettingsCommand.Execute(null));
            // The print settings' tabbed page model is in front.
            var print = RecordsApp.Front<PrintSettingsTabbedPageModel>();
            // The group tab is found among the print settings' tabs.
            var group = RecordsApp.Tab<PrintSettingsPageModel>(print.TabList);
            // Choosing Patrol loads that group's seeded header.
            OnMain(() => group.ExecuteGroupSelectedCommand(group.Groups.Single(g => g.AutoCompleteObjectText == "Patrol")));
            // The seeded header is shown before it is changed.
            Assert.Equal("Northgate Campus Security", group.HeaderText);
            // Only the header text is changed.
            OnMain(() => group.HeaderText = "Northgate Campus Security - Parking");
            // The save sends the group's settings to the server.
            OnMain(() => print.SaveCommand.Execute(null));

            // The row saved with the new header is waited for; SingleOrDefault also checks that
            // only one row has it.
            var saved = ITrakApp.Wait(() => Server.Store.Collection("TalroNor/PrinterSettings").SingleOrDefault(s => (string)s["CustomHeaderText"] == "Northgate Campus Security - Parking"));
            // The row keeps the group id and the unchanged seeded footer.
            Assert.Equal((1, "Pay online or at the campus office."), ((int)saved["GroupId"], (string)saved["CustomFooterText"]));
        }

        /// <summary>
        /// Checks that the print settings stay hidden for an officer who logs in after the
        /// administrator.
        /// </summary>
        [Fact]
        public void AnOfficerLoggingInAfterTheGroupAdministratorOnTheSameDeviceIsNotOfferedThePrintSettings()
        {
            // The administrator logs in first.
            LogInToTalroNor(null, () => { }, "apatel", "Supervisor#2");
            // Logging out returns the login page model.
            var login = ShellJobsTests.LoggedOutFromTheMenu((MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext);
            // The officer logs in on the same running program.
            OnMain(() => { (login.Username, login.Password) = ("jsmith", "Patrol#1"); login.LoginCommand.Execute(null); });
            // The dashboard must come to the front after the officer's login.
            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // Caches are loaded before settings are opened.
            ITrakApp.Until(() => DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>().IsCacheCompletedSuccessfully());

            // The menu is read again after the second login.
            var menu = (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
            // Settings opens from the menu.
            OnMain(() => menu.SettingsCommand.Execute(null));
            // The button stays hidden, so the administrator's rights did not carry over to the
            // officer.
            Assert.False(RecordsApp.Front<AdminSettingsPageModel>().PrintSettingsButtonIsVisible);
        }
    }
}
