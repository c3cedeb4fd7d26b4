/*
 * Drives the iTrak and Prirotix apps end to end against one test server that every test in the
 * class shares, because the field holding it is static. iTrak tests build an `ITrakApp`, log in
 * behind its licence check and run page-model commands on the main thread through `OnMain`. They
 * then read the page model now in front with `Front` and poll with `Until` or `ITrakApp.Wait`
 * until the asynchronous loads land. Prirotix tests log in from the program's start to reach the
 * map and feed GPS positions through `Report`. They check the server's store (user records,
 * heartbeats), the local SQLite settings and the map's pins. `Dispose` stops the GPS manager after
 * each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Factories;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Prirotix.Mobile.Core.Models;
using Prirotix.Mobile.Forms.PageModels.Main;
using Prirotix.Mobile.Forms.Pages.Main;
using Rg.Plugins.Popup.Services;
using Shiny;
using Shiny.Locations;
using Stubs.Server;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList;
using TinyIoC;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static TalroNor.Mobile.Tests.ITrakPages;
using static TalroNor.Mobile.Tests.ProductJobsTests;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// iTrak's watched list and guard tours from just behind its licence check,
    /// and the Prirotix map's location reporting, call sign and low-battery prompt
    /// from the program's start, against the server stand-in.
    /// </summary>
    [Collection("Android platform")]
    public class ITrakPrirotixJobsTests : IDisposable
    {
        /// <summary>
        /// Credentials used by each iTrak test's login.
        /// </summary>
        const string UserName = "mlee", Password = "Tours#3";

        /// <summary>
        /// Static, so the same server and its store live across all tests here: a stored user
        /// changed by one test (latitude, incident id, call sign) stays changed for the tests that
        /// run after it.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// The GPS that a test's tracking runs stops with the test (the next program would find its service running).
        /// </summary>
        public void Dispose() => DI.Get<IGpsService>().StopGpsManager().Wait();

        // ---- iTrak ----

        [Fact]
        public async Task TheWatchedListIsRefreshedFromTheServerAndAPersonTappedOpensTheirDetails()
        {
            // Disposed at the end of the test by the `using` declaration.
            using var app = new ITrakApp(Server.BaseUrl);
            // The app head registers it at its start.
            DI.MapClassToInterface<TalroNor.Mobile.Droid.Core.OrientationService, IOrientationService>();
            // Awaited login that returns the dashboard page model whose commands the test runs.
            var dashboard = await app.LogInBehindTheLicenceCheck(UserName, Password);
            // Without the watched-list licence the tile is hidden and the list is not cached at
            // the login: the list opens empty, as the tile opens it.
            OnMain(() => dashboard.OpenWatchedListCommand.Execute(null));
            // The command navigated, so the page model of the front page is now the watched list.
            var list = Front<WatchedListPageModel>();
            Assert.Empty(list.WatchedList);

            // The refresh fetches from the server asynchronously, so `Wait` polls until
            // `SingleOrDefault` yields an entry; more than one entry would make it throw.
            OnMain(() => list.RefreshWatchedListCommand.Execute(null));
            var person = ITrakApp.Wait(() => list.WatchedList.SingleOrDefault());
            Assert.Equal(("S-3001", "Casey", "Ward"), (person.PersonId, person.FirstName, person.LastName));
            // The thumbnail URL is the server's base URL followed by the media endpoint and the
            // person's image guid.
            Assert.Equal(Server.BaseUrl + "/api/v1/Media/PersonThumbnail?imageGuid=9d8c7b6a-5e4f-4321-8765-0fedcba98701", person.ThumbnailUrl);

            // Setting the selection is what navigates to the detail page; `Assert.Same` then
            // checks that the detail page holds that same object, not an equal one.
            OnMain(() => list.SelectedWatchedPerson = person);
            var detail = Front<WatchedListDetailPageModel>();
            Assert.Same(person, detail.WatchedPerson);
            Assert.False(detail.IsRemovedLabelVisible);
        }

        [Fact]
        public async Task TheGuardTourTileListsTheToursAssignedToTheOfficerFromTheGuardTourServer()
        {
            using var app = new ITrakApp(Server.BaseUrl);
            var dashboard = await app.LogInBehindTheLicenceCheck(UserName, Password);

            OnMain(() => dashboard.OpenGuardTourCommand.Execute(null));
            // Tab 0 of the tabbed page is the officer's own tours; its `BindingContext` is cast to
            // reach the list.
            var mine = (GuardTourListMyToursPageModel)Front<GuardTourListTabbedPageModel>().TabList[0].BindingContext;
            // Polled because the tours load after the page opens.
            ITrakApp.Until(() => mine.GuardTourList.Any());
            Assert.Equal("East loop", Assert.Single(mine.GuardTourList).Title);
        }

        // ---- Prirotix ----

        [Fact]
        public void WithTrackingOnTheDevicesPositionIsReportedUnlessTheUserMovedUnderTwoMetresWithinThreeMinutesAndOffTheGpsStops()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            var user = Server.Store.FindUser("Prirotix", "rcruz");
            // Clearing the stored latitude first lets the wait below tell that the first report
            // has reached the server.
            user["latitude"] = null;

            // `Execute(true)` turns tracking on, which starts the GPS that `Report` waits for.
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(true));
            Report(44.9800, -93.2600);
            Until(() => (string)user["latitude"] != null);
            // The server keeps coordinates as strings: 44.9800 arrives as "44.98" and -93.2600 as
            // "-93.26".
            Assert.Equal(("44.98", "-93.26"), ((string)user["latitude"], (string)user["longitude"]));

            // One metre north is skipped while the last report is fresh, reported once it is three minutes old.
            Report(44.98001, -93.2600);
            // No wait is needed here: `Report` already waited for the heartbeat that follows the
            // reading, so a report would have landed by now.
            Assert.Equal("44.98", (string)user["latitude"]);
            using (var db = DI.Get<ISQLite>().GetConnection())
                db.Execute("UPDATE PrirotixUserSettings SET LastPositionUpdateDate = ?", DateTime.UtcNow.AddMinutes(-4));
            Report(44.98001, -93.2600);
            Until(() => (string)user["latitude"] == "44.98001");

            OnMain(() => map.ToggleLocationTrackingCommand.Execute(false));
            // `Execute(false)` stops tracking; the GPS manager stops listening.
            Until(() => !ShinyHost.Resolve<IGpsManager>().IsListening);
        }

        [Fact]
        public void TheCallSignChangedFromTheLogoutPopupReachesTheServerAndTheStoredUser()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            // The user's marker, once it is on the map.
            Until(() => map.Pins.Contains(map.UserMarker.Pin));
            // Clicking the user's own marker opens the logout popup.
            OnMain(() => map.UserMarker.Pin.SendMarkerClick());
            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is LogoutPopupPage);
            // The popup's change-call-sign command replaces it with the call-sign popup.
            OnMain(() => ((LogoutPopupPageModel)PopupNavigation.Instance.PopupStack.Last().BindingContext).ChangeCallSignTappedCommand.Execute(null));

            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is CallSignPopupPage);
            var callSign = (CallSignPopupPageModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;
            // The value and the command run in one main-thread call, so the command reads the new
            // call sign.
            OnMain(() =>
            {
                callSign.CallSign = "Medic 9";
                callSign.UpdateCallSignTappedCommand.Execute(null);
            });

            // An empty popup stack marks that the update finished. The call sign is then checked
            // in three places: the server's user, the single local settings row and the map
            // marker.
            Until(() => !PopupNavigation.Instance.PopupStack.Any());
            Assert.Equal("Medic 9", (string)Server.Store.FindUser("Prirotix", "rcruz")["callsign"]);
            using var db = DI.Get<ISQLite>().GetConnection();
            Assert.Equal("Medic 9", db.Table<PrirotixUserSettings>().Single().CallSign);
            Assert.Equal("Medic 9", map.UserMarker.CallSign);
        }

        [Fact]
        public void TappingTheLowBatteryNotificationOnTheMapOffersToTurnTrackingOff()
        {
            // A new process has no push handler factory until the app registers one.
            var registrations = (IDictionary)typeof(TinyIoCContainer).GetField("_registrations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TinyIoCContainer.Current);
            registrations.Remove(typeof(INotificationHandlerFactory));
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(true));

            // The low-battery push comes in, and the user taps its notification in the shade.
            var shade = PlatformJobsTests.Shade();
            // The title is the battery-low resource formatted with a level of 9.
            var title = string.Format(Prirotix.Mobile.Core.Resources.NotificationResources.InfoBatteryLowTitle, 9);
            // The push is fed to the messaging service as a Firebase message. The key named by the
            // low-battery handler's `ID` set to "true" routes it to that handler.
            new TalroNor.Mobile.Droid.Services.MessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(new Dictionary<string, string>
            {
                ["Title"] = title, ["Body"] = Prirotix.Mobile.Core.Resources.NotificationResources.InfoBatteryLowNotificationDescription,
                [Prirotix.Mobile.Forms.Handlers.LowBatteryNotificationHandler.ID] = "true"
            }));
            // Taps the shade entry whose title matches the formatted title.
            PlatformJobsTests.Tap(shade, t => t == title);
            // `HeadlessDialogs` queues alerts instead of showing them; `AnswerAlert(true)` accepts
            // the waiting one.
            Until(() => HeadlessDialogs.Waiting.OfType<AlertArguments>().Any());
            Assert.Equal("Low battery", HeadlessDialogs.Waiting.OfType<AlertArguments>().Single().Title);
            HeadlessDialogs.AnswerAlert(true);

            // Accepting turns tracking off both on the map page model and in the stored user data.
            Until(() => !map.IsLocationTrackingEnabled);
            Assert.False(DI.Get<Prirotix.Mobile.Core.Services.IUserData>().IsLocationTrackingEnabled);
        }

        /// <summary>
        /// The device reports where it is, once the app reads its GPS; the heartbeat that follows the
        /// reading tells that the app has taken it.
        /// </summary>
        static void Report(double latitude, double longitude)
        {
            // The heartbeat count is read before the reading, so the final wait ends only on a new
            // heartbeat.
            var beats = Server.Store.Collection("Prirotix/Heartbeats").Count;
            // A position pushed before the GPS manager listens would have no listener to reach.
            Until(() => ShinyHost.Resolve<IGpsManager>().IsListening);
            // Accuracy 5 is fixed for every reported position.
            GeolocatorImplementation.ReportPosition(new Plugin.Geolocator.Abstractions.Position { Latitude = latitude, Longitude = longitude, Accuracy = 5 });
            Until(() => Server.Store.Collection("Prirotix/Heartbeats").Count > beats);
        }

        [Fact]
        public void AHeartbeatWithTheMapsValuesFollowsEachReadingAndItsReplyMovesTheOtherResponders()
        {
            // Set before login so the heartbeat carries this incident id.
            Server.Store.FindUser("Prirotix", "rcruz")["incident_id"] = 9001;
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            // Another responder's pin must be on the map before its move can be observed.
            Until(() => map.Pins.Any(p => p.Label == "Engine 3"));
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(true));
            ((BatteryImplementation)DI.Get<IBattery>()).ChargeLevel = 0.42;
            // Moving the other responder on the server makes the heartbeat's reply carry the new
            // latitude, which then moves that responder's pin.
            Server.Store.FindUser("Prirotix", "tnguyen")["latitude"] = "44.9790";

            Report(44.9800, -93.2600);
            var beat = Server.Store.Collection("Prirotix/Heartbeats").Last();
            // `network_connection` mirrors the machine's own connectivity, "1" or "0". The other
            // fields are the incident id, tracking on as "1", the battery percentage and the app
            // state.
            Assert.Equal((CrossConnectivity.Current.IsConnected ? "1" : "0", "9001", "1", "42", "Active"),
                ((string)beat["network_connection"], (string)beat["incident_id"], (string)beat["tracking_status"], (string)beat["battery_level"], (string)beat["application_state"]));
            // "44.9790" on the server becomes latitude 44.979 on the pin.
            Until(() => map.Pins.Single(p => p.Label == "Engine 3").Position.Latitude == 44.979);
            // Tracking off: the GPS and its heartbeats end with the test.
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(false));
            Until(() => !ShinyHost.Resolve<IGpsManager>().IsListening);
        }

        // ---- the tour search's officer filter ----

        [Fact]
        public async Task TheTourSearchOffersTheOfficersOfTheUsersGroupAndFindsTheToursOfTheOneChosen()
        {
            using var app = new ITrakApp(Server.BaseUrl);
            var dashboard = await app.LogInBehindTheLicenceCheck(UserName, Password);
            OnMain(() => dashboard.OpenGuardTourCommand.Execute(null));

            // Tab 2 of the tabbed page is the tour search.
            var search = (GuardTourListSearchToursPageModel)Front<GuardTourListTabbedPageModel>().TabList[2].BindingContext;
            // Before any filter the search shows two tours.
            ITrakApp.Until(() => search.GuardTourList.Count == 2);
            // The officer list starts with an "ALL OFFICERS" entry, followed by the group's
            // officers in alphabetical order.
            Assert.Equal(new[] { "ALL OFFICERS", "Asha Patel", "Jordan Smith", "Morgan Lee" }, search.OfficerList.Select(o => o.AutoCompleteObjectText));

            // Choosing an officer only sets the filter; `Apply` reruns the search with it.
            OnMain(() => search.OfficerSelectedCommand.Execute(search.OfficerList.Single(o => o.AutoCompleteObjectText == "Jordan Smith")));
            OnMain(() => search.ApplyCommand.Execute(null));

            ITrakApp.Until(() => search.GuardTourList.Count == 1);
            Assert.Equal("North loop", search.GuardTourList.Single().Title);
        }

        // ---- directions ----

        [Fact]
        public void DirectionsToAnIncidentOpenItsPlaceInTheMapApp()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            Until(() => map.Incidents.Any(x => x.Id == "9001"));
            // Counted first, so the wait ends only on an activity started after the command.
            var started = Android.App.Activity.StartedInOtherApps.Count;

            OnMain(() => map.OpenMapCommand.Execute(map.Incidents.Single(x => x.Id == "9001")));
            Until(() => Android.App.Activity.StartedInOtherApps.Count > started);
            var intent = Android.App.Activity.StartedInOtherApps.Last();
            // The map app is opened with a view intent on a geo URI. The URI carries the
            // incident's coordinates, then a query repeating them with the incident name
            // URL-encoded in parentheses (a space becomes %20).
            Assert.Equal((Android.Content.Intent.ActionView, "geo:44.9781,-93.2655?q=44.9781,-93.2655(Warehouse%20fire)"), (intent.Action, intent.DataString));
        }
    }
}
