/*
 * Runs the whole app headless on the Android platform from StartProgram, either as it is or after
 * a callback seeds the settings, and acts as a user would. Commands and clicks run on the main
 * thread through OnMain, while WaitForFront, Until and NextAlert poll for the page, state or
 * dialog that should follow. The class's shared Server serves most tests, and the single sign-on
 * tests start their own. The cases cover first-launch product choice and URL setup, the three
 * logins, the Prirotix map's markers and logout, browser single sign-on, guard tour mode, Prirotix
 * switched in the settings, and a print failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Acr.UserDialogs;
using AndroidHUD;
using Common.Mobile.Core.Enums;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.PageModels.UrlSetup;
using Common.Mobile.Forms.Pages.UrlSetup;
using Stubs.Server;
using TalroNor.Mobile.Droid;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static TalroNor.Mobile.Tests.StartTests;
using ITrakDashboard = TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard.DashboardPageModel;
using ITrakDashboardPage = TalroNor.Mobile.Forms.Pages.iTrak.Dashboard.DashboardPage;
using ITrakLogin = TalroNor.Mobile.Forms.PageModels.iTrak.Login.LoginPageModel;
using ITrakLoginPage = TalroNor.Mobile.Forms.Pages.iTrak.Login.LoginPage;
using PrirotixLogin = Prirotix.Mobile.Forms.PageModels.Login.LoginPageModel;
using PrirotixMap = Prirotix.Mobile.Forms.PageModels.Main.MainPageModel;
using Prirotix.Mobile.Forms.PageModels.Main;
using Prirotix.Mobile.Forms.Pages.Main;
using Rg.Plugins.Popup.Services;
using TalroNorLogin = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using TalroNorLoginPage = TalroNor.Mobile.Forms.Pages.TalroNor.Login.LoginPage;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// Each product set up and logged in from the program's start, Prirotix turned on and off in the settings,
    /// against the server stand-in, as the user does it.
    /// </summary>
    [Collection("Android platform")]
    public class ProductJobsTests
    {
        /// <summary>
        /// Static, so one server serves every test in the class, and tests read its BaseUrl rather
        /// than a fixed address.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        [Theory]
        [InlineData(Product.TalroNor)]
        [InlineData(Product.iTrak)]
        public void TheProductChosenAtFirstLaunchIsSetUpWithItsServerUrlThenItsLoginOpens(Product product)
        {
            // Started without seeded settings, the program opens on the first-launch page, whose
            // model takes the product.
            var first = (FirstLaunchPageModel)StartProgram().BindingContext;
            // Property changes and commands go through OnMain so they run on the UI thread, as
            // taps would.
            OnMain(() =>
            {
                first.SelectedProduct = product;
                first.NextCommand.Execute(null);
            });
            var setup = (UrlSetupPageModel)WaitForFront<UrlSetupPage>().BindingContext;

            // An empty field, then an address where the server is not, get the page's message.
            foreach (var wrong in new[] { "", Server.BaseUrl + "/nothing" })
            {
                // The toast count is taken first so that only toasts raised by this attempt are
                // matched, and the first pass's toast cannot satisfy the second.
                var shown = Toasts().Length;
                OnMain(() =>
                {
                    setup.UrlEntryText = wrong;
                    setup.UrlEntryCommand.Execute(null);
                });
                Until(() => Toasts().Skip(shown).Any(t => t.EndsWith("The URL you have supplied is invalid")));
            }

            OnMain(() =>
            {
                // A trailing slash is accepted, and the final assertion expects the stored URL
                // without it: BaseUrl plus "/" is saved as BaseUrl.
                setup.UrlEntryText = Server.BaseUrl + "/";
                setup.UrlEntryCommand.Execute(null);
            });
            var passed = WaitForFront<UrlSetupPassedPage>();
            // The Finish button is found by AutomationId in the page's logical tree and clicked
            // through IButtonController, which raises its Clicked handlers.
            OnMain(() => ((IButtonController)Descendants(passed).OfType<Button>().Single(b => b.AutomationId == "Finish")).SendClicked());

            // TalroNor's login is waited for through LoadedTalroNorLogin, which also closes the
            // alerts that page shows as it loads.
            if (product == Product.TalroNor)
                LoadedTalroNorLogin();
            else
                WaitForFront<ITrakLoginPage>();
            // Load reads the persisted settings again, so the check sees what setup saved.
            var settings = DI.Get<IApplicationSettings>();
            settings.Load();
            Assert.Equal(Server.BaseUrl, product == Product.TalroNor ? settings.TalroNorUrl : settings.ITrakUrl);
        }

        [Fact]
        public void ASeededUserLogsInToTalroNorItsDashboardOpensAndItsReferenceDataIsStored()
        {
            // The callback seeds product and server before start, so the program opens on the
            // TalroNor login.
            StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, Server.BaseUrl));
            var login = LoadedTalroNorLogin();

            OnMain(() =>
            {
                (login.Username, login.Password) = ("jsmith", "wrong");
                login.LoginCommand.Execute(null);
            });
            // A wrong password brings an alert, not a toast, and NextAlert both closes and returns
            // it.
            Assert.Equal("ERROR: Login Failed", NextAlert().Message);

            // The login button is enabled again once the message is closed.
            Until(() => login.IsLoginButtonEnabled);
            OnMain(() =>
            {
                login.Password = "Patrol#1";
                login.LoginCommand.Execute(null);
            });
            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // Reference data is fetched after the dashboard opens, so the table checks wait until
            // the cache manager reports success.
            Until(() => DI.Get<ICacheManager>().IsCacheCompletedSuccessfully());
            using var db = DI.Get<ISQLite>().GetConnection();
            // The location names are sorted before comparing, so the order they were stored in
            // does not matter.
            Assert.Equal(new[] { "Library", "North Campus", "Parking Lot B" }, db.Table<HLocation>().Select(x => x.Name).OrderBy(x => x));
            Assert.Contains(db.Table<HIncidentType>(), x => x.Name == "Theft");
        }

        [Fact]
        public async Task ITrakRefusesTheLoginWithoutTheMobileAccessLicenceAndItsDashboardOpensFromJustBehindTheCheck()
        {
            StartProgram(settings => (settings.Product, settings.ITrakUrl) = (Product.iTrak, Server.BaseUrl));
            var login = (ITrakLogin)WaitForFront<ITrakLoginPage>().BindingContext;
            // A tap while the page loads (its sign-in settings) is not taken: the load ends first.
            var loading = typeof(ITrakLogin).GetField("_initIsRunning", BindingFlags.NonPublic | BindingFlags.Instance);
            // An empty OnMain action waits until the work already queued on the main thread has
            // run.
            OnMain(() => { });
            // _initIsRunning is private, so it is read by reflection. The test also waits for the
            // progress HUD to clear before it logs in.
            Until(() => !(bool)loading.GetValue(login) && AndHUD.Shared.CurrentStatus == null);
            OnMain(() =>
            {
                (login.Username, login.Password) = ("mlee", "Tours#3");
                login.LoginCommand.Execute(null);
            });
            // The refusal is an alert, and the login page stays at the front.
            Assert.Equal("iTrak is not licensed for mobile access. Please contact your supervisor.", NextAlert().Message);
            Assert.IsType<ITrakLoginPage>(HeadlessScreen.FrontPage);

            // The dashboard is reached through ITrakApp.RunTheLicensedBranch with the same
            // credentials, since the login itself was refused.
            await ITrakApp.RunTheLicensedBranch(login, "mlee", "Tours#3");
            var dashboard = (ITrakDashboard)WaitForFront<ITrakDashboardPage>().BindingContext;
            // Both caches load after the dashboard appears, and the licence flags are read only
            // once both have.
            Until(() => dashboard.IsDailyLogCacheLoaded && dashboard.IsIncidentFileCacheLoaded);
            Assert.True(dashboard.HasCreateDailyLog && dashboard.HasCreateIncidentFile);
            Assert.False(dashboard.HasWatchedListLicense);
        }

        [Fact]
        public void PrirotixAloneIsChosenAtFirstLaunchAndASeededUserLogsInToTheIncidentMap()
        {
            var login = PrirotixLoginFromTheStart();

            // Toasts from before this login are skipped, so only its own refusal can match.
            var shown = Toasts().Length;
            OnMain(() =>
            {
                (login.Username, login.Password) = ("rcruz", "wrong");
                login.LoginCommand.Execute(null);
            });
            Until(() => Toasts().Skip(shown).Any(t => t.EndsWith("Invalid username or password.")));

            var map = LogInToPrirotix(login);
            // The count is polled because the map loads its two incidents after it opens.
            Until(() => map.Incidents.Count == 2);
            using var db = DI.Get<ISQLite>().GetConnection();
            // Single holds only if login left exactly one user settings row, with the name and
            // call sign checked below.
            var user = db.Table<Prirotix.Mobile.Core.Models.PrirotixUserSettings>().Single();
            Assert.Equal(("Riley Cruz", "Medic 7"), (user.Name, user.CallSign));
        }

        [Fact]
        public void OnTheIncidentMapAnotherRespondersMarkerShowsWhoItIsAndTheUsersOwnOpensTheLogout()
        {
            var map = LogInToPrirotix(PrirotixLoginFromTheStart());
            Until(() => map.Incidents.Count == 2);
            // The other responder's pin is polled for after responding to incident 9001.
            OnMain(() => map.RespondingButtonCommand.Execute(map.Incidents.Single(x => x.Id == "9001")));
            Until(() => map.Pins.Any(p => p.Label == "Engine 3"));

            // SendMarkerClick raises the pin's click, as a tap on the marker would.
            OnMain(() => map.Pins.Single(p => p.Label == "Engine 3").SendMarkerClick());
            Until(() => PopupNavigation.Instance.PopupStack.Any());
            var responder = (LogoutPopupPageModel)Assert.IsType<OtherResponderPopupPage>(PopupNavigation.Instance.PopupStack.Last()).BindingContext;
            // The call sign comes back wrapped in parentheses.
            Assert.Equal(("Tam Nguyen", "(Engine 3)"), (responder.UserFullName, responder.CallSign));
            // The popup is closed before the user's own marker is tapped, so the next popup
            // checked is the logout one.
            OnMain(() => PopupNavigation.Instance.PopAsync());

            OnMain(() => map.UserMarker.Pin.SendMarkerClick());
            Until(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is LogoutPopupPage);
            var logout = (LogoutPopupPageModel)PopupNavigation.Instance.PopupStack.Last().BindingContext;
            Assert.Equal(("Riley Cruz", "(Medic 7)"), (logout.UserFullName, logout.CallSign));
            // Logging out must lead back to the Prirotix login with no popup left open.
            OnMain(() => logout.LogoutButtonTappedCommand.Execute(null));

            WaitForFront<Prirotix.Mobile.Forms.Pages.Login.LoginPage>();
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        /// <summary>
        /// The Prirotix login, Prirotix alone chosen at the first launch; the Prirotix server is a
        /// setting, pointed at the stand-in (this class's, or the one at serverUrl).
        /// </summary>
        internal static PrirotixLogin PrirotixLoginFromTheStart(string serverUrl = null)
        {
            // The callback only points PrirotixUrl at a server; the product is still chosen on the
            // first-launch page.
            var first = (FirstLaunchPageModel)StartProgram(settings => settings.PrirotixUrl = serverUrl ?? Server.BaseUrl).BindingContext;
            OnMain(() =>
            {
                first.SelectedProduct = Product.Prirotix;
                first.NextCommand.Execute(null);
            });
            return (PrirotixLogin)WaitForFront<Prirotix.Mobile.Forms.Pages.Login.LoginPage>().BindingContext;
        }

        internal static PrirotixMap LogInToPrirotix(PrirotixLogin login)
        {
            OnMain(() =>
            {
                (login.Username, login.Password) = ("rcruz", "Respond#5");
                login.LoginCommand.Execute(null);
            });
            return (PrirotixMap)WaitForFront<Prirotix.Mobile.Forms.Pages.Main.MainPage>().BindingContext;
        }

        /// <summary>
        /// The TalroNor login page once it has loaded, with the notice it shows as it loads (that no
        /// premium licence is available) closed. It loads as its model is made and again as it
        /// appears, when the first load is over by then.
        /// </summary>
        internal static TalroNorLogin LoadedTalroNorLogin()
        {
            var login = (TalroNorLogin)WaitForFront<TalroNorLoginPage>().BindingContext;
            // An empty OnMain pass lets the load queued on the main thread start before the first
            // alert is awaited.
            OnMain(() => { });
            Assert.StartsWith("No premium licenses are available for your account.", NextAlert().Message);
            // Each Notice: alert that turns up during the load is closed, until no dialog waits
            // and the HUD is gone.
            Until(() =>
            {
                if (HeadlessDialogs.Waiting.OfType<AlertArguments>().Any())
                    Assert.Equal("Notice:", NextAlert().Title);
                return AndHUD.Shared.CurrentStatus == null && !HeadlessDialogs.Waiting.Any();
            });
            return login;
        }

        /// <summary>
        /// The next alert a page shows, closed with its cancel button (Ok where it has one button).
        /// </summary>
        internal static AlertArguments NextAlert()
        {
            Until(() => HeadlessDialogs.Waiting.OfType<AlertArguments>().Any());
            // The first waiting alert is the one returned, and AnswerAlert(false) picks cancel.
            var alert = HeadlessDialogs.Waiting.OfType<AlertArguments>().First();
            HeadlessDialogs.AnswerAlert(false);
            return alert;
        }

        /// <summary>
        /// Walks the logical tree depth first, parent before children, so Single searches also find
        /// controls inside nested layouts.
        /// </summary>
        internal static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));

        /// <summary>
        /// Reads the message of every toast UserDialogs has recorded. Callers take the length first
        /// and skip that many to see only new ones.
        /// </summary>
        internal static string[] Toasts() => ((UserDialogsImpl)UserDialogs.Instance).Toasts.Select(t => t.Message).ToArray();

        internal static void OnMain(Action action)
        {
            // The TaskCompletionSource carries the action's result or exception back to the test
            // thread, so an exception on the main thread fails the test when Wait rethrows it.
            var done = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            // Waits up to 10 seconds, and false means the main thread never finished the action.
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)));
        }

        /// <summary>
        /// Polling is shared with ITrakApp, so every test waits the same way.
        /// </summary>
        internal static void Until(Func<bool> condition) => ITrakApp.Until(condition);

        [Fact]
        public async Task WithSingleSignOnTheTalroNorUserSignsInOnTheServersPageInTheBrowserAndTheDashboardOpens()
        {
            // This test's own server, disposed when the test ends, used in place of the class's
            // shared one.
            using var server = ServerStandIn.Start(0, "MELBEREL");
            var authorize = SingleSignOnBrowser(server);

            // The browser shows the server's sign-in form; the user signs in, and the server redirects
            // to the app's address, which Android hands to the activity that registered its scheme.
            using var browser = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler { AllowAutoRedirect = false });
            // The hidden inputs of the sign-in form are collected by regex and HTML-decoded, so
            // they post back unchanged with the username and password filled in.
            var form = Regex.Matches(await browser.GetStringAsync(authorize), "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\"/>")
                .ToDictionary(m => WebUtility.HtmlDecode(m.Groups[1].Value), m => WebUtility.HtmlDecode(m.Groups[2].Value));
            (form["username"], form["password"]) = ("jsmith", "Patrol#1");
            // Redirects are not followed, so the Location header of the POST reply holds the app
            // address the server sends the browser to.
            var redirect = (await browser.PostAsync(authorize, new System.Net.Http.FormUrlEncodedContent(form))).Headers.Location?.OriginalString;
            // The redirect's scheme must be the one in OidcCallbackActivity's intent filter, or
            // Android would not route it to that activity.
            Assert.Equal(typeof(OidcCallbackActivity).GetCustomAttribute<Android.App.IntentFilterAttribute>().DataScheme, new Uri(redirect).Scheme);
            // Starting the activity with that address as its data plays the part of Android
            // delivering the redirect.
            Android.App.Application.Context.StartActivity(new Android.Content.Intent(Android.App.Application.Context, typeof(OidcCallbackActivity)).SetData(Android.Net.Uri.Parse(redirect)));

            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // The session's user is the one who signed in through the browser form.
            Assert.Equal("jsmith", ZenmerelMobileSession.LoggedInUser.User1);
            // Its reference data loads with the single sign-on token.
            Until(() => DI.Get<ICacheManager>().IsCacheCompletedSuccessfully());
        }

        [Fact]
        public void WithSingleSignOnBackFromTheBrowserWithoutSigningInEndsTheTalroNorLogin()
        {
            using var server = ServerStandIn.Start(0, "MELBEREL");
            SingleSignOnBrowser(server);
            // Coming back without a redirect ends the sign-in as cancelled, and the reason is
            // reported in an alert.
            Android.App.Activity.BackFromAnotherApp();
            Assert.Equal("The app can't authenticate you: UserCancel", NextAlert().Message);
        }

        [Fact]
        public void ThePrirotixLoginsForgotPasswordLinkOpensThePasswordResetInTheBrowser()
        {
            PrirotixLoginFromTheStart();
            var page = WaitForFront<Prirotix.Mobile.Forms.Pages.Login.LoginPage>();
            // The link is a Label with one tap recognizer, and SendTapped raises it as a tap
            // would.
            var link = Descendants(page).OfType<Label>().Single(l => l.Text == "Forgot my password");
            // Activities already started in other apps are counted first, so Single picks out the
            // one this tap starts.
            var started = Android.App.Activity.StartedInOtherApps.Count;

            OnMain(() => ((TapGestureRecognizer)link.GestureRecognizers.Single()).SendTapped(link));

            var intent = Android.App.Activity.StartedInOtherApps.Skip(started).Single();
            // A view intent carrying the reset address, so another app opens it.
            Assert.Equal((Android.Content.Intent.ActionView, "https://sandbox.portal.example/password_reset_request"), (intent.Action, intent.DataString));
        }

        /// <summary>
        /// The address the browser opens on a TalroNor login from the start, with single sign-on on.
        /// </summary>
        static string SingleSignOnBrowser(ServerStandIn server)
        {
            // Seeded like a plain TalroNor login on this test's server. The login is tapped only
            // once IsMelberelSecurityEnabled is true, and the authorize address then opened in
            // another app is returned.
            StartProgram(settings => (settings.Product, settings.TalroNorUrl) = (Product.TalroNor, server.BaseUrl));
            var login = LoadedTalroNorLogin();
            Until(() => login.IsMelberelSecurityEnabled);
            OnMain(() => login.LoginCommand.Execute(null));
            Until(() => Android.App.Activity.InAnotherApp?.DataString?.StartsWith(server.BaseUrl + "/oidc/connect/authorize?") == true);
            return Android.App.Activity.InAnotherApp.DataString;
        }

        [Fact]
        public void InGuardTourModeTheLoginOpensTheOfficersToursWithoutASyncError()
        {
            // GuardTourMode is seeded with product and server, so login leads to the officer's
            // tour list.
            StartProgram(settings => (settings.Product, settings.TalroNorUrl, settings.GuardTourMode) = (Product.TalroNor, Server.BaseUrl, GuardTourMode.GuardTourStandAlone));
            var login = LoadedTalroNorLogin();
            var shown = Toasts().Length;
            OnMain(() =>
            {
                (login.Username, login.Password) = ("jsmith", "Patrol#1");
                login.LoginCommand.Execute(null);
            });

            var mine = (TalroNor.Mobile.Forms.PageModels.GuardTourListMyToursPageModel)WaitForFront<TalroNor.Mobile.Forms.Pages.GuardTourListMyToursPage>().BindingContext;
            Until(() => mine.GuardTourList.Any(t => t.Title == "North loop"));
            // No toast raised during this login may mention data loss.
            Assert.DoesNotContain(Toasts().Skip(shown), t => t.Contains("Data Loss may occur"));
        }

        [Fact]
        public void PrirotixTurnedOnThenOffInTheSettingsOfTheStartedProgramIsSavedOffAndItsButtonOffersItAgain()
        {
            // ShellJobsTests.LoggedInFromTheStart returns the menu of a program that is already
            // logged in.
            var menu = ShellJobsTests.LoggedInFromTheStart();
            OnMain(() => menu.SettingsCommand.Execute(null));
            var page = WaitForFront<TalroNor.Mobile.Forms.Pages.AdminSettingsPage>();
            // Looked up fresh each time because the button's text changes with every click.
            Button Prirotix() => Descendants(page).OfType<Button>().Single(b => b.Text?.EndsWith(" Prirotix Mobile") == true);
            var saved = DI.Get<IApplicationSettings>();

            // Each click toggles the setting: the first saves TalroNor_Prirotix and relabels the
            // button Disable, the second saves TalroNor and relabels it Enable.
            foreach (var (text, product) in new[] { ("Disable", Product.TalroNor_Prirotix), ("Enable", Product.TalroNor) })
            {
                OnMain(() => ((IButtonController)Prirotix()).SendClicked());
                Until(() =>
                {
                    // Load is called inside the poll so that each check reads the settings as last
                    // saved.
                    saved.Load();
                    return Prirotix().Text == text + " Prirotix Mobile" && saved.Product == product;
                });
            }
        }

        [Fact]
        public void PrirotixEnabledInTheSettingsShowsItsTileOnTheDashboardOnceTheSettingsCloseAndTheTileOpensItsLogin()
        {
            var menu = ShellJobsTests.LoggedInFromTheStart();
            var dashboard = WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // The tile is the StackLayout holding the Prirotix Mobile label, kept so its
            // visibility can be checked after the settings close.
            var tile = Descendants(dashboard).OfType<StackLayout>().Single(s => s.Children.OfType<Label>().Any(l => l.Text == "Prirotix Mobile"));
            Assert.False(tile.IsVisible);
            OnMain(() => menu.SettingsCommand.Execute(null));
            var settings = WaitForFront<TalroNor.Mobile.Forms.Pages.AdminSettingsPage>();
            var shown = Toasts().Length;

            OnMain(() => ((IButtonController)Descendants(settings).OfType<Button>().Single(b => b.Text == "Enable Prirotix Mobile")).SendClicked());
            Until(() => Toasts().Skip(shown).Any(t => t.EndsWith("Prirotix was enabled.")));
            // The settings page is closed through its toolbar item's Activate, as a tap on Close
            // would.
            OnMain(() => ((IMenuItemController)settings.ToolbarItems.Single(t => t.Text == "Close")).Activate());

            WaitForFront<TalroNor.Mobile.Forms.Pages.TalroNor.Dashboard.DashboardPage>();
            // Polled because the tile turns visible some time after the dashboard is back at the
            // front.
            Until(() => tile.IsVisible);
            // The tile opens the Prirotix login through its single tap recognizer.
            OnMain(() => ((TapGestureRecognizer)tile.GestureRecognizers.Single()).SendTapped(tile));
            WaitForFront<Prirotix.Mobile.Forms.Pages.Login.LoginPage>();
        }

        [Fact]
        public async Task ACitationPrintedOnAPairedDeviceThatIsNotAPrinterGetsThePrintPagesFailureMessage()
        {
            ShellJobsTests.LoggedInFromTheStart();
            // AddCitation fills in a new citation from the dashboard, and it is saved before
            // printing.
            var citation = await TalroNorRecordsTests.AddCitation(RecordsApp.Front<TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard.DashboardPageModel>());
            Assert.True(await RecordsApp.OnMain(() => citation.ExecuteSaveCommand()));
            // A bonded Bluetooth device that is not a printer, offered among the paired devices.
            var headset = new Android.Bluetooth.BluetoothDevice("Headset", "00:1B:66:0A:4D:21");
            headset.CreateBond();
            var shown = Toasts().Length;

            // The action sheet answer, the device's name, is set before the print command, so the
            // sheet is answered when it opens.
            HeadlessDialogs.AnswerActionSheet(headset.Name);
            await RecordsApp.OnMain(async () => { await RecordsApp.Tab<TalroNor.Mobile.Forms.PageModels.PrintPageModel>(citation.TabPageList).ExecutePrintCommand(); return true; });

            // Printing to the headset must give the failure toast and no success toast.
            Until(() => Toasts().Skip(shown).Any(t => t.EndsWith("The citation could not be printed. Check the printer and try again.")));
            Assert.DoesNotContain(Toasts().Skip(shown), t => t.EndsWith("Citation printed"));
        }
    }
}
