using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.PageModels;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Forms.Pages.UrlSetup;
using Common.Mobile.Resources;
using Plugin.Connectivity.Abstractions;
using Stubs.Server;
using TELRETIA.Portable.DTO.PassDownLog;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Pages;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TELRETIA.Portable.DTO.Report;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Xunit;
using static TalroNor.Mobile.Tests.StartTests;
using LoginPageModel = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using TalroNorCacheManager = TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The first launch's sales contact and the shell's notices, menu and media jobs,
    /// from the program's start or from TalroNor logged in, against the server
    /// stand-in.
    /// </summary>
    [Collection("Android platform")]
    public class ShellJobsTests : IDisposable
    {
        /// <summary>
        /// The one account both login paths enter.
        /// </summary>
        const string UserName = "jsmith", Password = "Patrol#1";

        /// <summary>
        /// Static, so it is started once for the class and shared by every test. Its BaseUrl is
        /// where both login paths point, and its Sync and Store contents are what the tests check.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// A login from the program's start leaves the TalroNor services' static cache states done;
        /// the next test's services would take them for their own (as RecordsApp does at its end).
        /// </summary>
        public void Dispose()
        {
            // Scans every type in the services' assembly for a public static, writable CacheStatus
            // property of that enum type. GetProperty gives null for types without one, hence the
            // null-conditional check. Each match is set back to NotStarted.
            foreach (var property in typeof(TELRETIA.Mobile.Core.Services.TalroNor.IUserData).Assembly.GetTypes()
                         .Select(t => t.GetProperty("CacheStatus", BindingFlags.Public | BindingFlags.Static))
                         .Where(p => p?.PropertyType == typeof(TELRETIA.Mobile.Core.Bases.CacheStatus) && p.CanWrite))
                property.SetValue(null, TELRETIA.Mobile.Core.Bases.CacheStatus.NotStarted);
        }

        [Fact]
        public void NotACustomerYetOffersTheSalesContactsAndBackLeavesEachOfThem()
        {
            // With no setUp nothing is set up, so the first launch page comes to the front; its
            // binding context is the page model.
            var first = (FirstLaunchPageModel)StartProgram().BindingContext;
            ProductJobsTests.OnMain(() => first.NotACustomerCommand.Execute(null));
            var offer = WaitForFront<OptionUserProvideContactInfoPage>();

            // Click needs exactly one button with that AutomationId, because Single throws on none
            // or several.
            Click(offer, "Yes");
            var contact = WaitForFront<ContactFormPage>();
            Assert.Contains(ProductJobsTests.Descendants(contact).OfType<Label>(), l => l.AutomationId == "Email" && l.Text == "sales@contact.example");
            Click(contact, "Back");
            // The result is discarded and the earlier offer page is clicked again, so the test
            // relies on Back returning to that same page instance.
            WaitForFront<OptionUserProvideContactInfoPage>();

            Click(offer, "No");
            var declined = WaitForFront<UserDeclinesProvidingContactInfoPage>();
            Assert.Contains(ProductJobsTests.Descendants(declined).OfType<Label>(), l => l.AutomationId == "PhoneNumber");
            Click(declined, "Back");
            // Backing out of the offer page as well lands on the first launch page.
            Click(WaitForFront<OptionUserProvideContactInfoPage>(), "Back");
            WaitForFront<FirstLaunchPage>();
        }

        [Fact]
        public async Task ALostConnectionOpensItsNoticeWhereRetryStaysOfflineAndGoingOfflineClosesIt()
        {
            using var app = await LoggedIn();
            // The cast goes through object because DI hands back the interface while the
            // registration is a Fake, which records calls and serves property values.
            var connectivity = (Fake<IConnectivity>)(object)DI.Get<IConnectivity>();
            // IsConnected is set first, so any handler that reads it sees the device offline.
            connectivity.Values["IsConnected"] = false;
            // Replays the loss to each handler recorded by add_ConnectivityChanged. ToList copies
            // the handlers before any of them runs.
            foreach (var handler in connectivity.Calls.Where(c => c.Name == "add_ConnectivityChanged").Select(c => (EventHandler<ConnectivityChangedEventArgs>)c.Args[0]).ToList())
                handler(connectivity.Proxy, new ConnectivityChangedEventArgs { IsConnected = false });

            var notice = RecordsApp.Front<ConnectionLostPageModel>();
            Assert.True(notice.OfflineButtonVisible);
            // Retry runs while still disconnected, so the notice must stay and a not-connected
            // toast must appear.
            await RecordsApp.OnMain(async () => { await notice.ExecuteRefreshCommand(); return true; });
            // The recorded calls are locked while scanned; the third argument of SendToast is its
            // message.
            ITrakApp.Until(() => { lock (app.Toasts.Calls) return app.Toasts.Calls.Any(c => c.Name == "SendToast" && (string)c.Args[2] == NotificationResources.ErrorNotConnectedToTheInternet); });
            Assert.IsType<ConnectionLostPageModel>(RecordsApp.Front<object>());

            // Choosing offline mode closes the notice: the dashboard is in front, offline mode is
            // on and the page's static showing flag is cleared.
            await RecordsApp.OnMain(() => notice.EnableOfflineModeCommand.Execute(null));
            RecordsApp.Front<DashboardPageModel>();
            Assert.True(DI.Get<IOfflineManager>().IsOfflineMode);
            Assert.False(Common.Mobile.Forms.Pages.ConnectionLostPage.ConnectionLostPageIsShowing);
        }

        [Fact]
        public async Task GoingOfflineFromTheMenuHoldsChangesThatGoingOnlineOrSyncNowSend()
        {
            using var app = await LoggedIn();
            var passDownLog = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IPassDownLogData>();
            await RecordsApp.OnMain(() => app.Menu.ToggleOnlineCommand.Execute(null));
            // The menu text turning to "Go Online" and the offline flag together show the toggle
            // took effect.
            ITrakApp.Until(() => app.Menu.ToggleOnlineText == "Go Online" && DI.Get<IOfflineManager>().IsOfflineMode);

            // A read mark kept offline: Sync now refuses, going online sends it.
            var offline = Guid.NewGuid();
            // Marked with isOffline true, the read mark is held locally instead of being sent.
            await passDownLog.MarkAsRead(5, offline, null, null, isOffline: true);
            await RecordsApp.OnMain(() => app.Menu.SyncCommand.Execute(null));
            ITrakApp.Until(() => { lock (app.Toasts.Calls) return app.Toasts.Calls.Any(c => c.Name == "SendToast" && (string)c.Args[2] == NotificationResources.ErrorNotConnectedToTheInternet); });
            // Sync now while offline only toasts, so the server has no row for the mark yet.
            Assert.DoesNotContain(Server.Sync.Rows<PassDownIsRead>(), r => r.fk_Report == offline);
            await RecordsApp.OnMain(() => app.Menu.ToggleOnlineCommand.Execute(null));
            // Going online sends the held mark; the text returns to "Go Offline".
            ITrakApp.Until(() => Server.Sync.Rows<PassDownIsRead>().Any(r => r.fk_Report == offline));
            Assert.Equal("Go Offline", app.Menu.ToggleOnlineText);

            // One left unsent online goes with Sync now.
            var unsent = Guid.NewGuid();
            // Held locally again while online, this mark reaches the server only through Sync now.
            await passDownLog.MarkAsRead(5, unsent, null, null, isOffline: true);
            await RecordsApp.OnMain(() => app.Menu.SyncCommand.Execute(null));
            ITrakApp.Until(() => Server.Sync.Rows<PassDownIsRead>().Any(r => r.fk_Report == unsent));
        }

        [Fact]
        public async Task APhotoOnAReportIsOpenedAgainAndReplacedWithANewOne()
        {
            using var app = await LoggedIn();
            // Maps the Essentials permissions implementation, so the camera's permission check
            // runs against it rather than an earlier registration.
            DI.MapClassToInterfaceSingleton<Xamarin.Essentials.Implementation.PermissionsImplementation, Xamarin.Essentials.Interfaces.IPermissions>();
            var report = await TalroNorRecordsTests.NewCaseReport(RecordsApp.Front<DashboardPageModel>());
            var list = RecordsApp.Tab<DigitalMediaListPageModel>(report.TabPageList);

            await RecordsApp.OnMain(() => list.AddDigitalMediaCommand.Execute(null));
            // Photo waits until the new media page is editable, then takes a photo named
            // first.png.
            var added = await Photo(RecordsApp.Front<DigitalMediaDetailPageModel>(), "first.png");
            await RecordsApp.OnMain(() => added.CurrentDigitalMedia.Title = "Rack");
            // OnMain hands back the save command's result, which must be true.
            Assert.True(await RecordsApp.OnMain(added.ExecuteSaveDigitalMediaCommand));
            await RecordsApp.OnMain(async () => { await added.ExecuteCloseCommand(); return true; });

            // The list fills after the page closes, so its count is polled.
            ITrakApp.Until(() => list.DigitalMediaList.Count == 1);
            await RecordsApp.OnMain(() => list.SelectedDigitalMedia = list.DigitalMediaList[0]);
            var opened = RecordsApp.Front<DigitalMediaDetailPageModel>();
            // Reopened, the media keeps its title, and FormerFilename is the picked file's name.
            Assert.Equal(("Rack", "first.png"), (opened.CurrentDigitalMedia.Title, opened.CurrentDigitalMedia.FormerFilename));
            await Photo(opened, "second.png");
            Assert.True(await RecordsApp.OnMain(opened.ExecuteSaveDigitalMediaCommand));


            // The replacement is read back from the local offline sync table by its ReferenceId;
            // Single fails if it was saved twice.
            var saved = DI.Get<TalroNorCacheManager>().GetOfflineSyncTable<ReportDigitalMedia>().Single(m => m.ReferenceId == opened.CurrentDigitalMedia.ReferenceId);
            // The title stays, the file name is the new one, and Data is the same base64 text
            // PhotoTaken decoded to write the file.
            Assert.Equal(("Rack", "second.png", ITrakPages.Photo), (saved.Title, saved.FormerFilename, saved.Data));
        }

        [Fact]
        public async Task TheServerUnavailableNoticeClosesOnRetryOnceTheServerAnswers()
        {
            LoggedInFromTheStart();
            var authentication = DI.Get<IAuthenticationManager>();

            // Raising the flag on the main thread opens the server unavailable notice.
            ProductJobsTests.OnMain(() => authentication.SetIsServerUnavailable(true));
            var notice = (ServerUnavailablePageModel)WaitForFront<ServerUnavailablePage>().BindingContext;
            await RecordsApp.OnMain(async () => { await notice.ExecuteRefreshCommand(); return true; });


            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            Assert.False(authentication.IsServerUnavailable);
            Assert.False(AuthenticationManager.IsServerUnavailablePageOpen);
        }

        [Fact]
        public void DiagnosticDataSentFromTheMenuReachesTheServerAsTheZippedLocalDatabase()
        {
            var menu = LoggedInFromTheStart();
            // The menu's diagnostic entry shows only after a while, so its visibility is polled
            // first.
            ITrakApp.Until(() => menu.SendDiagnosticDataLabelVisible);

            // The answer is queued before the command. Reading Result waits until the confirmation
            // alert has shown.
            var confirmation = ITrakApp.NextAlert(accept: true);
            ProductJobsTests.OnMain(() => menu.SendDiagnosticDataCommand.Execute(null));

            Assert.Equal("Send the diagnostic data of this device?", confirmation.Result.Message);
            var sent = ITrakApp.Wait(() => Server.Store.Collection("TalroNor/DiagnosticData").LastOrDefault());
            using var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String((string)sent["Data"])));
            // The uploaded database holds the user's rows: who is logged in and the reference data loaded for them.
            var copy = Path.Combine(Path.GetTempPath(), $"diagnostic-{Guid.NewGuid():N}.db3");
            // The single entry named Telretia.db3 is extracted under a unique temp name, so runs
            // never collide.
            zip.Entries.Single(e => e.FullName == "Telretia.db3").ExtractToFile(copy);
            using var db = new SQLite.SQLiteConnection(copy);
            Assert.Equal(("Jordan", "Smith"), db.Table<TELRETIA.Mobile.Core.Models.CurrentPerson>().Select(p => (p.FirstName, p.LastName)).Single());
            Assert.Equal(new[] { "Library", "North Campus", "Parking Lot B" }, db.Table<TELRETIA.Dto.HLocation>().Select(l => l.Name).OrderBy(n => n));
        }

        [Fact]
        public void LoggedOutOnlineFromTheMenuTheNextLoginLoadsItsDataAgain()
        {
            // Log in, log out from the menu and log in again. The waits inside LoggedInOn are the
            // assertions that the second login loaded its data.
            LoggedInOn(LoggedOutFromTheMenu(LoggedInFromTheStart()));
        }

        /// <summary>
        /// The user logs out from the side menu and confirms: the login page, loaded.
        /// </summary>
        internal static LoginPageModel LoggedOutFromTheMenu(MenuPageModel menu)
        {
            // The accepting answer is queued before Logout asks for it.
            var confirmation = ITrakApp.NextAlert(accept: true);
            ProductJobsTests.OnMain(() => menu.LogoutCommand.Execute(null));
            Assert.Equal("Are you sure you want to log out?", confirmation.Result.Message);
            return ProductJobsTests.LoadedTalroNorLogin();
        }

        /// <summary>
        /// TalroNor logged in with its reference data loaded (the offline mode needs it).
        /// </summary>
        static async Task<RecordsApp> LoggedIn()
        {
            var app = new RecordsApp(Server.BaseUrl);
            try
            {
                // Logs in from whatever login page model is in front.
                await app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
                // Offline mode needs the reference data, so the test waits until the cache load
                // has completed successfully.
                ITrakApp.Until(() => DI.Get<TalroNorCacheManager>().IsCacheCompletedSuccessfully());
                return app;
            }
            catch
            {
                // A failed login disposes the app here, because the caller's using never receives
                // it.
                app.Dispose();
                throw;
            }
        }

        /// <summary>
        /// TalroNor set up and logged in from the program's start; its side menu.
        /// </summary>
        internal static MenuPageModel LoggedInFromTheStart()
        {
            // Both product and server URL are preset. With the product alone, the program starts
            // at the first launch page again.
            StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, Server.BaseUrl));
            return LoggedInOn(ProductJobsTests.LoadedTalroNorLogin());
        }

        /// <summary>
        /// jsmith logged in on the login page, its data loaded and its notice that the data is up to date shown; the side menu.
        /// </summary>
        static MenuPageModel LoggedInOn(LoginPageModel login)
        {
            // Counts the toasts already shown, so Skip(shown) later looks only at this login's
            // toasts.
            var shown = ProductJobsTests.Toasts().Length;
            ProductJobsTests.OnMain(() =>
            {
                (login.Username, login.Password) = (UserName, Password);
                login.LoginCommand.Execute(null);
            });
            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // Its cache load resolves the services anew: it is over before the next test registers its own.
            ITrakApp.Until(() => DI.Get<TalroNorCacheManager>().IsCacheCompletedSuccessfully());
            // The login's last steps after it (its notice that the data is up to date) are over too.
            ITrakApp.Until(() => ProductJobsTests.Toasts().Skip(shown).Any(t => t.Contains(Common.Mobile.Resources.NotificationResources.InfoYourLocalDataisUpToDate)));
            // The side menu's page model is the binding context of the root container page's
            // flyout.
            return (MenuPageModel)((RootContainerPage)Xamarin.Forms.Application.Current.MainPage).Flyout.BindingContext;
        }

        /// <summary>
        /// A photo taken with the camera (the stand-in's next file) on the media page, once it can be edited.
        /// </summary>
        internal static async Task<DigitalMediaDetailPageModel> Photo(DigitalMediaDetailPageModel detail, string name)
        {
            ITrakApp.Until(() => !detail.IsReadOnly);
            // The photo and the answer to the action sheet are queued before the command shows the
            // sheet.
            PhotoTaken(name);
            await RecordsApp.OnMain(async () => { await detail.ExecuteShowImageOptionsCommand(); return true; });
            return detail;
        }

        /// <summary>
        /// The camera's next photo (the stand-in's next file), taken from the action sheet a page shows next.
        /// </summary>
        internal static void PhotoTaken(string name)
        {
            // The temp file takes the given name, which later becomes the media's FormerFilename;
            // a second call with the same name overwrites it.
            var path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, Convert.FromBase64String(ITrakPages.Photo));
            // The media plugin takes the camera's next photo from this queue.
            Plugin.Media.MediaImplementation.QueuedPhotos.Enqueue(path);
            // The answer is given ahead, so the page's next action sheet picks the camera.
            HeadlessDialogs.AnswerActionSheet("Take a photo");
        }

        static void Click(Page page, string automationId) =>
            ProductJobsTests.OnMain(() => ((IButtonController)ProductJobsTests.Descendants(page).OfType<Button>().Single(b => b.AutomationId == automationId)).SendClicked());

        [Fact]
        public void TheSalesContactsPhoneNumberAndEmailStartTheDialerAndTheMailApp()
        {
            var first = (FirstLaunchPageModel)StartProgram().BindingContext;
            ProductJobsTests.OnMain(() => first.NotACustomerCommand.Execute(null));
            Click(WaitForFront<OptionUserProvideContactInfoPage>(), "Yes");
            var contact = WaitForFront<ContactFormPage>();
            // Counts the activities already started elsewhere, so only this test's intents are
            // compared.
            var started = Android.App.Activity.StartedInOtherApps.Count;

            // Each label is tapped in the order it is found. The expected sequence puts the phone
            // before the email, so that order matters.
            foreach (var label in ProductJobsTests.Descendants(contact).OfType<Label>().Where(l => l.AutomationId == "PhoneNumber" || l.AutomationId == "Email"))
                ProductJobsTests.OnMain(() => ((TapGestureRecognizer)label.GestureRecognizers.Single()).SendTapped(label));

            Assert.Equal(new[] { (Android.Content.Intent.ActionView, "tel:15555550100"), (Android.Content.Intent.ActionView, "mailto:sales@contact.example") },
                Android.App.Activity.StartedInOtherApps.Skip(started).Select(i => (i.Action, i.DataString)));
            // No dialog may be left waiting after the taps.
            Assert.Empty(HeadlessDialogs.Waiting);
        }
    }
}
