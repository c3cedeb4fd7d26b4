using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Factories;
using Prirotix.Mobile.Core.Models;
using Prirotix.Mobile.Forms.PageModels.Main;
using Prirotix.Mobile.Forms.Pages.Main;
using Rg.Plugins.Popup.Services;
using Shiny.Locations;
using Stubs.Server;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.iTrak.WatchedList;
using TinyIoC;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static TalroNor.Mobile.Tests.ITrakPages;
using static TalroNor.Mobile.Tests.ProductJobsTests;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// iTrak's watched list and guard tours (JOBS.md D13, D14) from just behind its licence check,
    /// and the Prirotix map's location reporting, call sign and low-battery prompt (E5, E7, E8)
    /// from the program's start, against the server stand-in.
    /// </summary>
    [Collection("Android platform")]
    public class ITrakPrirotixJobsTests
    {
        const string UserName = "mlee", Password = "Tours#3";

        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        // ---- D13, D14: iTrak ----

        [Fact]
        public async Task TheWatchedListIsRefreshedFromTheServerAndAPersonTappedOpensTheirDetails()
        {
            using var app = new ITrakApp(Server.BaseUrl);
            // The app head registers it at its start.
            DI.MapClassToInterface<TalroNor.Mobile.Droid.Core.OrientationService, IOrientationService>();
            var dashboard = await app.LogInBehindTheLicenceCheck(UserName, Password);
            // Without the watched-list licence the tile is hidden and the list is not cached at
            // the login: the list opens empty, as the tile opens it.
            dashboard.OpenWatchedListCommand.Execute(null);
            var list = Front<WatchedListPageModel>();
            Assert.Empty(list.WatchedList);

            list.RefreshWatchedListCommand.Execute(null);
            var person = ITrakApp.Wait(() => list.WatchedList.SingleOrDefault());
            Assert.Equal(("S-3001", "Casey", "Ward"), (person.PersonId, person.FirstName, person.LastName));
            Assert.Equal(Server.BaseUrl + "/api/v1/Media/PersonThumbnail?imageGuid=9d8c7b6a-5e4f-4321-8765-0fedcba98701", person.ThumbnailUrl);

            list.SelectedWatchedPerson = person;
            var detail = Front<WatchedListDetailPageModel>();
            Assert.Same(person, detail.WatchedPerson);
            Assert.False(detail.IsRemovedLabelVisible);
        }

        [Fact]
        public async Task TheGuardTourTileListsTheToursAssignedToTheOfficerFromTheGuardTourServer()
        {
            using var app = new ITrakApp(Server.BaseUrl);
            var dashboard = await app.LogInBehindTheLicenceCheck(UserName, Password);

            dashboard.OpenGuardTourCommand.Execute(null);
            var mine = (GuardTourListMyToursPageModel)Front<GuardTourListTabbedPageModel>().TabList[0].BindingContext;
            ITrakApp.Until(() => mine.GuardTourList.Any());
            Assert.Equal("East loop", Assert.Single(mine.GuardTourList).Title);
        }

        // ---- E5, E7, E8: Prirotix ----

        [Fact]
        public async Task WithTrackingOnAPositionIsReportedUnlessTheUserMovedUnderTwoMetresWithinThreeMinutes()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            var user = Server.Store.FindUser("Prirotix", "rcruz");
            user["latitude"] = null;

            await Reading(44.9800, -93.2600);
            Assert.Null((string)user["latitude"]);
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(true));
            await Reading(44.9800, -93.2600);
            Assert.Equal(("44.98", "-93.26"), ((string)user["latitude"], (string)user["longitude"]));

            // One metre north is skipped while the last report is fresh, reported once it is three minutes old.
            await Reading(44.98001, -93.2600);
            Assert.Equal("44.98", (string)user["latitude"]);
            using (var db = DI.Get<ISQLite>().GetConnection())
                db.Execute("UPDATE PrirotixUserSettings SET LastPositionUpdateDate = ?", DateTime.UtcNow.AddMinutes(-4));
            await Reading(44.98001, -93.2600);
            Assert.Equal("44.98001", (string)user["latitude"]);
        }

        [Fact]
        public void TheCallSignChangedFromTheLogoutPopupReachesTheServerAndTheStoredUser()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            OnMain(() => map.UserMarker.Pin.SendMarkerClick());
            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is LogoutPopupPage);
            OnMain(() => ((LogoutPopupPageModel)PopupNavigation.Instance.PopupStack.Last().BindingContext).ChangeCallSignTappedCommand.Execute(null));

            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is CallSignPopupPage);
            var callSign = (CallSignPopupPageModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;
            OnMain(() =>
            {
                callSign.CallSign = "Medic 9";
                callSign.UpdateCallSignTappedCommand.Execute(null);
            });

            Until(() => !PopupNavigation.Instance.PopupStack.Any());
            Assert.Equal("Medic 9", (string)Server.Store.FindUser("Prirotix", "rcruz")["callsign"]);
            using var db = DI.Get<ISQLite>().GetConnection();
            Assert.Equal("Medic 9", db.Table<PrirotixUserSettings>().Single().CallSign);
        }

        [Fact]
        public void TappingTheLowBatteryNotificationOnTheMapOffersToTurnTrackingOff()
        {
            // A new process has no push handler factory until the app registers one.
            var registrations = (IDictionary)typeof(TinyIoCContainer).GetField("_registrations", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TinyIoCContainer.Current);
            registrations.Remove(typeof(INotificationHandlerFactory));
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            OnMain(() => map.ToggleLocationTrackingCommand.Execute(true));

            var context = Android.App.Application.Context;
            OnMain(() => context.StartActivity(new Android.Content.Intent(context, typeof(TalroNor.Mobile.Droid.MainActivity)).PutExtra("LowBatteryNotification", "true")));
            Until(() => HeadlessDialogs.Waiting.OfType<AlertArguments>().Any());
            Assert.Equal("Low battery", HeadlessDialogs.Waiting.OfType<AlertArguments>().Single().Title);
            HeadlessDialogs.AnswerAlert(true);

            Until(() => !map.IsLocationTrackingEnabled);
            Assert.False(DI.Get<Prirotix.Mobile.Core.Services.IUserData>().IsLocationTrackingEnabled);
        }

        /// <summary>
        /// A GPS reading, handed to the app's GPS delegate as Shiny hands it.
        /// </summary>
        static Task Reading(double latitude, double longitude) =>
            Shiny.ShinyHost.Resolve<IGpsDelegate>().OnReading(new GpsReading { Position = new Shiny.Position(latitude, longitude) });

        class GpsReading : IGpsReading
        {
            public Shiny.Position Position { get; set; }
            public double PositionAccuracy => 5;
        }

        // ---- E3: directions ----

        [Fact]
        public void DirectionsToAnIncidentOpenItsPlaceInTheMapApp()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart(Server.BaseUrl));
            Until(() => map.Incidents.Any(x => x.Id == "9001"));
            var started = Android.App.Activity.StartedInOtherApps.Count;

            OnMain(() => map.OpenMapCommand.Execute(map.Incidents.Single(x => x.Id == "9001")));
            Until(() => Android.App.Activity.StartedInOtherApps.Count > started);
            var intent = Android.App.Activity.StartedInOtherApps.Last();
            Assert.Equal((Android.Content.Intent.ActionView, "geo:44.9781,-93.2655?q=44.9781,-93.2655(Warehouse%20fire)"), (intent.Action, intent.DataString));
        }
    }
}
