/*
 * xUnit tests that drive the app's login, menu, searches, case reports and citations through their
 * page models, much as a user taps them, and check the results both on screen and in the server's
 * stored rows. Each test gets a fresh RecordsApp, which registers the recording services and a
 * per-test SQLite file in DI, then builds the real app on the main thread with its root container
 * as the main page. One static server serves every test. Tests log in with RecordsApp.LogIn, run
 * each tap through OnMain, and wait with Front or FrontPage for the page that opens. Dispose
 * resets the static cache states, the open dialogs, the upload handler and the SQLite pool so the
 * next test starts clean.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Models;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms;
using Common.Mobile.Forms.Base;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using SQLite;
using Stubs.Server;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TalroNor.Mobile.Forms.Pages;
using Common.Mobile.Forms.Controls;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Report;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using TELRETIA.Mobile.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using BasePageModel = Common.Mobile.Forms.Base.BasePageModel;
using FormsApplication = Xamarin.Forms.Application;
using LoginPageModel = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using TalroNorUserData = TELRETIA.Mobile.Core.Services.TalroNor.IUserData;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The shell and TalroNor's record pages through their page
    /// models, started as the app starts them (the root container, its blank page routing to the
    /// login), against the server stand-in and a local SQLite database.
    /// </summary>
    [Collection("Android platform")]
    public class TalroNorRecordsTests : IDisposable
    {
        /// <summary>
        /// The default officer's credentials, used by every test except the two that log in as a
        /// second user to reach a group this user lacks.
        /// </summary>
        const string UserName = "jsmith", Password = "Patrol#1";

        /// <summary>
        /// A single server for the whole class, since the field is static. Rows that one test adds
        /// stay visible to later tests, so tests make their rows unique (the GUID in a synopsis) or
        /// remove them (the payment formulas).
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so each test gets its own
        /// RecordsApp, database file and recorders.
        /// </summary>
        readonly RecordsApp _app = new RecordsApp(Server.BaseUrl);

        /// <summary>
        /// xUnit calls this after each test, which tears down that test's app.
        /// </summary>
        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task TheLoginWarnsOfNoPremiumLicenceAndOpensTheDashboardWithTheUserInTheMenu()
        {
            // Front polls until the login page model is in front, so this line also waits for the
            // app to finish starting.
            var login = RecordsApp.Front<LoginPageModel>();
            // The licence probe of the login page: the server grants no premium licence.
            Assert.Equal("Notice:", (await _app.Alerts.Dequeue()).Title);

            // LogIn returns only once the dashboard page model is in front.
            var dashboard = await _app.LogIn(login, UserName, Password);

            Assert.True(DI.Get<IAuthenticationManager>().IsAuthenticated);
            // The menu may show the user's name in either order, and both are accepted.
            Assert.Contains(_app.Menu.UserName, new[] { "Jordan Smith", "Smith, Jordan" });
            // The dashboard's HasPrirotix flag is expected to be false for this user.
            Assert.False(dashboard.HasPrirotix);
        }

        [Fact]
        public async Task LoggingOutFromTheMenuEndsTheServerSessionAndOpensTheLogin()
        {
            await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            // The logout is tried only after the module cache has finished downloading, so it does
            // not race the cache download.
            var cache = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>();
            ITrakApp.Until(() => cache.IsModuleCacheDownloadComplete());
            // The session id comes from the stored mobile login. The next assertion makes sure the
            // server knows that session before logout, which gives the later null check its
            // meaning.
            var sessionId = DI.Get<TalroNorUserData>().GetMobileLogin().sessionId;
            Assert.NotNull(Server.Store.FindSession(sessionId));

            // The accepting answer is set up before the logout command runs, because the command
            // waits on the confirmation it raises.
            var confirmation = ITrakApp.NextAlert(accept: true);
            await RecordsApp.OnMain(() => _app.Menu.LogoutCommand.Execute(null));

            Assert.Equal("Are you sure you want to log out?", (await confirmation).Message);
            // The login page opens with its licence notice again and clears the authentication.
            RecordsApp.Front<LoginPageModel>();
            // The licence notice comes up again on the fresh login page and is taken here.
            Assert.Equal("Notice:", ProductJobsTests.NextAlert().Title);
            ITrakApp.Until(() => !DI.Get<IAuthenticationManager>().IsAuthenticated);
            // After half a second, no further dialog may be waiting, not even one raised after the
            // authentication is cleared.
            Thread.Sleep(500);
            Assert.Empty(HeadlessDialogs.Waiting);
            // The session is gone from the server as well, not only from the device.
            Assert.Null(Server.Store.FindSession(sessionId));
            // Clearing the authentication also empties the menu's user name.
            Assert.Null(_app.Menu.UserName);
        }

        [Fact]
        public async Task AContactSearchWithNoCriterionIsRefusedAndKeepsTheFiltersOpen()
        {
            // The path to the contact filter is dashboard, then searches, then the contact search.
            var dashboard = await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = RecordsApp.Front<SearchesPageModel>();
            // The search commands are tapped only once the searches page has loaded its cache.
            ITrakApp.Until(() => searches.IsCacheLoaded);
            await RecordsApp.OnMain(() => searches.OpenContactSearchCommand.Execute(null));
            var contacts = RecordsApp.Front<ContactFilterListPageModel>();
            await RecordsApp.OnMain(() =>
            {
                // The toggle flips the filter's visibility, so it is run only when the filter is
                // hidden; either way the filter ends visible.
                if (!contacts.IsFilterVisible)
                    contacts.ExecuteToggleFilterCommand();
            });

            // "Apply" is sent with every field still empty.
            await RecordsApp.OnMain(() => contacts.CloseCommand.Execute("Apply"));

            // The refusal arrives as a SendToast call whose third argument is the warning text,
            // and it is polled because it may come after the command returns.
            ITrakApp.Until(() => _app.Toasts.Calls.Any(c => c.Name == "SendToast" && (string)c.Args[2] == Common.Mobile.Resources.NotificationResources.WarningEnterAtLeastOneField));
            Assert.True(contacts.IsFilterVisible);
            // Nothing was applied, and the filter panel stays open for input.
            Assert.Null(contacts.AppliedContactFilters);
        }

        /// <summary>
        /// Logs in and adds a case report from the case report search, in the user's group.
        /// </summary>
        internal static async Task<CaseReportTabbedPageModel> NewCaseReport(RecordsApp app) =>
            await NewCaseReport(await app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password));

        /// <summary>
        /// A case report added from the dashboard's case report search, in the user's group.
        /// </summary>
        internal static async Task<CaseReportTabbedPageModel> NewCaseReport(DashboardPageModel dashboard)
        {
            // Tapped on the main thread, as the user does: the pages they open are built there.
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            // The case-report path matches the contact search up to the searches page.
            var searches = RecordsApp.Front<SearchesPageModel>();
            ITrakApp.Until(() => searches.IsCacheLoaded);
            await RecordsApp.OnMain(() => searches.OpenCaseReportSearchCommand.Execute(null));
            // The add command opens a group picker before the report itself.
            var filters = RecordsApp.Front<CaseReportFilterListPageModel>();
            await RecordsApp.OnMain(() => filters.AddCaseReportCommand.Execute(null));
            // The picker is a page (AutoCompleteListPage) rather than a page model, so it is found
            // by its page type.
            var groups = RecordsApp.FrontPage<AutoCompleteListPage>();
            // Single throws unless the picker shows exactly one "Patrol" entry, so a missing or
            // duplicated group fails here and not later.
            await RecordsApp.OnMain(() => groups.SelectItem(groups.VisibleItems.Single(g => g.AutoCompleteObjectText == "Patrol")));
            // Choosing the group opens the tabbed case report.
            return RecordsApp.Front<CaseReportTabbedPageModel>();
        }

        [Fact]
        public async Task ACaseReportWithoutLocationOrIncidentTypeIsNotSavedAndSaysWhatIsMissing()
        {
            // The report is new and untouched, so it has no location and no incident type.
            var report = await NewCaseReport(_app);

            // The save command returns false when required fields are missing.
            Assert.False(await RecordsApp.OnMain(() => report.ExecuteSaveCommand()));

            // The last SendAlertAsync call carries the message in its second argument.
            var message = (string)_app.Toasts.Calls.Last(c => c.Name == "SendAlertAsync").Args[1];
            Assert.StartsWith("The following are required:", message);
            // Only Location is checked by name, but the message must begin with the
            // required-fields heading.
            Assert.Contains("Location", message);
        }

        [Fact]
        public async Task ACaseReportWithItsLocationAndIncidentTypeIsSavedToTheServer()
        {
            var report = await NewCaseReport(_app);
            // Tab throws unless exactly one tab's binding context is a CaseReportDetailPageModel.
            var detail = RecordsApp.Tab<CaseReportDetailPageModel>(report.TabPageList);
            // The location with cache id 2 is set first, and then the incident-type list is
            // opened. The lambda returns true only to fit OnMain's Task-of-T form, so both steps
            // finish before the next line runs.
            await RecordsApp.OnMain(async () => { await detail.ExecuteLocationSelectedCommand(DI.Get<ILocationData>().GetLocationCacheById(2)); detail.ExecuteIncidentTypeCommand(); return true; });
            // The incident-type command opens its own page, taken from the front.
            var incidentTypes = RecordsApp.Front<IncidentTypeListPageModel>();
            await RecordsApp.OnMain(async () => { await incidentTypes.ExecuteIncidentTypeTreeSelectedCommand(DI.Get<IIncidentTypeData>().GetHIncidentTypeById(1)); return true; });
            var synopsis = "Bicycle taken from the rack " + Guid.NewGuid();
            // The first disposition in the list is picked, because the save also needs a
            // disposition.
            await RecordsApp.OnMain(() => { detail.ExecuteDispositionSelectedCommand(detail.DispositionList.First()); report.CaseReportModel.ReportSynopsis = synopsis; });

            // With location, incident type and disposition all set, the save reports success.
            Assert.True(await RecordsApp.OnMain(() => report.ExecuteSaveCommand()));

            // The row reaches the server through the background sync, so it is waited for rather
            // than read straight away.
            var saved = ITrakApp.Wait(() => Server.Sync.Rows<CaseReport>().SingleOrDefault(c => c.Synopsis == synopsis));
            // The incident link is matched on both the saved report's id and incident type 1.
            Assert.Contains(Server.Sync.Rows<ReportIncident>(), i => i.ReportId == saved.ReportId && i.IncidentTypeId == 1);
            // The location with cache id 2 is expected to show as this path.
            Assert.Equal("North Campus/Library", detail.CurrentLocation);
        }

        [Fact]
        public async Task ACaseReportsGroupPickedOnItsDetailTabRefillsTheDispositionsOnTheMainThread()
        {
            var report = await NewCaseReport(await _app.LogIn(RecordsApp.Front<LoginPageModel>(), "apatel", "Supervisor#2"));
            var detail = RecordsApp.Tab<CaseReportDetailPageModel>(report.TabPageList);
            // One entry per change to the dispositions, recording whether that change ran off the
            // main thread.
            var offMain = new List<bool>();
            // Device.IsInvokeRequired is true when the handler runs off the main thread, so any
            // true entry means a change was made off it.
            detail.DispositionList.CollectionChanged += (s, e) => offMain.Add(Device.IsInvokeRequired);

            // The group is picked on the main thread, but the dispositions may be refilled later,
            // after a load.
            await RecordsApp.OnMain(() => detail.GroupSelectedCommand.Execute(detail.GroupList.Single(g => g.AutoCompleteObjectText == "Investigations")));

            // The test waits for at least one change, so an empty list cannot pass the next
            // assertion.
            ITrakApp.Until(() => offMain.Count > 0);
            Assert.DoesNotContain(true, offMain);
        }

        [Fact]
        public async Task AnEditedCaseReportOutsideAGuardTourIsNotOfferedSaveAndAddNewOnClose()
        {
            var report = await NewCaseReport(_app);
            // Setting the synopsis is the edit that makes the close command ask what to do.
            await RecordsApp.OnMain(() => report.CaseReportModel.ReportSynopsis = "Door left open");

            // The close is started but not awaited, because it waits on the action sheet it opens.
            var close = RecordsApp.OnMain(async () => { await report.ExecuteCloseCommand(); return true; });
            // The open sheet is taken from the waiting dialogs before anything answers it.
            var sheet = ITrakApp.Wait(() => HeadlessDialogs.Waiting.OfType<ActionSheetArguments>().FirstOrDefault());
            // Cancel ends the sheet without saving or discarding, so the awaited close can finish.
            HeadlessDialogs.AnswerActionSheet("Cancel");
            await close;

            // Exactly these two buttons, in this order, with no save-and-add-new option.
            Assert.Equal(new[] { "Save & Close", "Close Without Saving" }, sheet.Buttons);
        }

        [Fact]
        public async Task TheCaseReportSearchFindsASubmittedReportByTheNumberTheServerGaveIt()
        {
            var report = await NewCaseReport(_app);
            var detail = RecordsApp.Tab<CaseReportDetailPageModel>(report.TabPageList);
            // The location with cache id 3 is set first, and then the incident-type list is
            // opened.
            await RecordsApp.OnMain(async () => { await detail.ExecuteLocationSelectedCommand(DI.Get<ILocationData>().GetLocationCacheById(3)); detail.ExecuteIncidentTypeCommand(); return true; });
            var incidentTypes = RecordsApp.Front<IncidentTypeListPageModel>();
            await RecordsApp.OnMain(async () =>
            {
                // Incident type 2 is picked, and the list is then closed so the report is in front
                // again.
                await incidentTypes.ExecuteIncidentTypeTreeSelectedCommand(DI.Get<IIncidentTypeData>().GetHIncidentTypeById(2));
                incidentTypes.ExecuteCloseCommand();
                report.CaseReportModel.ReportSynopsis = "Window broken";
                return true;
            });
            // The accepting answer is set up before the submit command runs, because submitting
            // asks for confirmation.
            var confirmation = ITrakApp.NextAlert(accept: true);
            // Submit reports success only after the confirmation is accepted.
            Assert.True(await RecordsApp.OnMain(() => report.ExecuteSubmitCommand()));
            await confirmation;
            // The server gives the report its number as it is submitted: its group's prefix and the next number.
            var number = Server.Sync.Rows<Report>().Single(r => r.ReportId.ToString() == report.CaseReportModel.ReportId).ReferenceNumber;
            // The pattern needs exactly "PT" and six digits, so PT000123 passes while PT12345 or
            // PT0001234 fails.
            Assert.Matches("^PT[0-9]{6}$", number);
            // Popping the report brings back the case report search that it was added from.
            _app.Root.PopPage();

            var search = RecordsApp.Front<CaseReportFilterListPageModel>();
            // The search comes back with its filter panel open.
            Assert.True(search.IsFilterVisible);
            // A number search ignores the dates, which here exclude the report.
            await RecordsApp.OnMain(() =>
            {
                // Both bounds are set to the same day a year back, which leaves a one-day window
                // that a report made today falls outside.
                search.CurrentFilters.StartDateTime = search.CurrentFilters.EndDateTime = DateTime.Today.AddYears(-1);
                search.CurrentFilters.ReferenceNumber = number;
                // "Apply" runs the search with these filters.
                search.CloseCommand.Execute("Apply");
            });
            // The panel closes once the filters are applied.
            ITrakApp.Until(() => !search.IsFilterVisible);

            // Assert.Single fails on zero or several results, so only this report may match the
            // number.
            Assert.Equal(number, Assert.Single(search.CaseReportList).ReportNumber);
        }

        [Fact]
        public async Task TheCaseReportSearchTakesTheStartDatePickedInItsDateRangeAndTheOfficerItShowsAfterAGroupChange()
        {
            // The path up to the case report search is the same as in NewCaseReport, but nothing
            // is added.
            var dashboard = await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = RecordsApp.Front<SearchesPageModel>();
            ITrakApp.Until(() => searches.IsCacheLoaded);
            await RecordsApp.OnMain(() => searches.OpenCaseReportSearchCommand.Execute(null));
            var search = RecordsApp.Front<CaseReportFilterListPageModel>();
            // The date-range control is found among the descendants of the search page, and Single
            // requires exactly one.
            var range = ProductJobsTests.Descendants(RecordsApp.FrontPage<CaseReportFilterListPage>()).OfType<TalroNor.Mobile.Forms.Controls.DateTimeRangeView>().Single();

            // The officer picks last week's date as the start of the range.
            await RecordsApp.OnMain(() => range.FindByName<DatePicker>("StartDatePicker").Date = DateTime.Today.AddDays(-7));

            // Only the date part is compared, so whatever time the filter holds does not matter.
            Assert.Equal(DateTime.Today.AddDays(-7), search.CurrentFilters.StartDateTime.Date);

            // After a group change the search uses the officer that the screen shows.
            await RecordsApp.OnMain(() => search.OfficerSelectedCommand.Execute(search.OfficerList.Single(o => o.AutoCompleteObjectText == "ALL OFFICERS")));

            // The group change comes after "ALL OFFICERS" was chosen, and it may put a different
            // officer on screen.
            await RecordsApp.OnMain(() => search.GroupSelectedCommand.Execute(search.GroupList.Single(g => g.AutoCompleteObjectText == "Patrol")));

            // The test waits until the screen shows an officer with a positive id, then checks
            // that the filter holds that same id.
            ITrakApp.Until(() => search.CurrentOfficer?.AutoCompleteObjectId > 0);
            Assert.Equal(search.CurrentOfficer.AutoCompleteObjectId, search.CurrentFilters.OfficerId);
        }

        /// <summary>
        /// Logs in and adds a citation from the citation search, with a location and a violation.
        /// </summary>
        async Task<CitationTabbedPageModel> NewCitation() =>
            await AddCitation(await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password));

        /// <summary>
        /// From the dashboard, a citation added from the citation search, with a location and a violation.
        /// </summary>
        internal static async Task<CitationTabbedPageModel> AddCitation(DashboardPageModel dashboard)
        {
            // Tapped on the main thread, as the user does: the pages they open are built there.
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = RecordsApp.Front<SearchesPageModel>();
            ITrakApp.Until(() => searches.IsCacheLoaded);
            await RecordsApp.OnMain(() => searches.OpenCitationSearchCommand.Execute(null));
            var filters = RecordsApp.Front<CitationFilterListPageModel>();
            await RecordsApp.OnMain(() => filters.AddCitationCommand.Execute(null));
            var groups = RecordsApp.FrontPage<AutoCompleteListPage>();
            await RecordsApp.OnMain(() => groups.SelectItem(groups.VisibleItems.Single(g => g.AutoCompleteObjectText == "Patrol")));
            var citation = RecordsApp.Front<CitationTabbedPageModel>();
            // Tab finds the detail tab among the citation's tabs by the type of its binding
            // context.
            var detail = RecordsApp.Tab<CitationDetailPageModel>(citation.TabPageList);
            await RecordsApp.OnMain(() => detail.LocationSelectedCommand.Execute(DI.Get<ILocationData>().GetLocationCacheById(3)));
            await RecordsApp.OnMain(() => detail.ViolationCommand.Execute(null));
            var violations = RecordsApp.Front<ViolationListPageModel>();
            // Violation 1 is picked from the cached list, and the list page is then closed so the
            // citation is in front when returned.
            await RecordsApp.OnMain(async () => { await violations.ExecuteViolationSelectedCommand(DI.Get<IViolationData>().GetHViolationById(1)); return true; });
            await RecordsApp.OnMain(() => violations.ExecuteCloseCommand());
            return citation;
        }

        [Fact]
        public async Task ASavedCitationIsPrintedWithItsViolationOnTheChosenPrinter()
        {
            // The citation is saved before printing, because an unsaved one is not printed.
            var citation = await NewCitation();
            Assert.True(await RecordsApp.OnMain(() => citation.ExecuteSaveCommand()));
            // The test waits until the violation row for this citation has synced to the server.
            ITrakApp.Wait(() => Server.Sync.Rows<ReportViolation>().SingleOrDefault(v => v.ReportId.ToString() == citation.CitationModel.ReportId));

            // The printer's device list is supplied under its method name, as a map from device
            // name to address.
            _app.Printer.Handlers["GetBluetoothDevicesList"] = args => new Dictionary<string, string> { ["Zebra ZQ520"] = "00:22:58:01:02:03" };
            HeadlessDialogs.AnswerActionSheet("Zebra ZQ520");
            // The completion source captures the arguments of the print call.
            var printed = new TaskCompletionSource<object[]>();
            // TrySetResult keeps the first call's arguments and does not throw if the print is
            // called again.
            _app.Printer.Handlers["HandlePrintDynamicButtonClick"] = args => { printed.TrySetResult(args); return Task.FromResult(true); };
            var print = RecordsApp.Tab<PrintPageModel>(citation.TabPageList);
            await RecordsApp.OnMain(async () => { await print.ExecutePrintCommand(); return true; });

            // The same task is awaited twice for the two arrays: labels in argument 0 and their
            // values in argument 1, matched by position.
            var (labels, info) = ((string[])(await printed.Task)[0], (string[])(await printed.Task)[1]);
            Assert.Equal("00:22:58:01:02:03", _app.Settings.Values["BluetoothPrinterId"]);
            // The two arrays must have equal lengths, or the label-to-value lookups below would
            // pair the wrong entries.
            Assert.Equal(labels.Length, info.Length);
            // Array.IndexOf returns -1 for a missing label, and indexing with -1 throws, so a
            // missing "Violation" label fails the test.
            Assert.Contains("Expired Meter", info[Array.IndexOf(labels, "Violation")]);
            Assert.Equal("North Campus/Parking Lot B", info[Array.IndexOf(labels, "Location")]);
            // The print tab shows the citation's group in the app's own style for it.
            var page = citation.TabPageList.Single(p => p.BindingContext == print);
            // The group label is the one whose Style is the very instance of the app resource
            // "PrintGroupLabel", and Single requires exactly one.
            var group = ProductJobsTests.Descendants(page).OfType<Label>().Single(l => l.Style == FormsApplication.Current.Resources["PrintGroupLabel"]);
            // The text is polled because the label may be filled after the print command returns.
            ITrakApp.Until(() => group.Text == "Patrol");
        }

        [Fact]
        public async Task ACitationWhoseTicketCannotBeBuiltIsNotPrinted()
        {
            // The group's payment formulas for the violation, the second without a trigger type.
            Server.Store.Add("TalroNor/CitationPaymentFormula", new { ID = 901, GroupId = 1, ViolationId = 1, TriggerType = "Initial", Days = 30, MathOperator = "+", Amount = 10m }, "ID");
            // The collection is keyed by "ID", and its two formulas have ids 901 and 902.
            Server.Store.Add("TalroNor/CitationPaymentFormula", new { ID = 902, GroupId = 1, ViolationId = 1, Days = 60, MathOperator = "+", Amount = 20m }, "ID");
            // The formulas are added to the shared server, so the finally block must remove them
            // whatever happens.
            try
            {
                var citation = await NewCitation();
                Assert.True(await RecordsApp.OnMain(() => citation.ExecuteSaveCommand()));
                // With a printer id already stored, no device is picked and the print goes
                // straight to building the ticket.
                _app.Settings.Values["BluetoothPrinterId"] = "00:22:58:01:02:03";
                // If the print were called it would succeed, so a missing call can only come from
                // the ticket failing.
                _app.Printer.Handlers["HandlePrintDynamicButtonClick"] = args => Task.FromResult(true);

                await RecordsApp.OnMain(async () => { await RecordsApp.Tab<PrintPageModel>(citation.TabPageList).ExecutePrintCommand(); return true; });

                // The failed ticket stops the print before the printer is called.
                Assert.DoesNotContain(_app.Printer.Calls, c => c.Name == "HandlePrintDynamicButtonClick");
                Assert.Contains(_app.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == "The citation could not be prepared for printing");
            }
            finally
            {
                // Clear removes every formula in the collection, including any added outside this
                // test.
                Server.Store.Collection("TalroNor/CitationPaymentFormula").Clear();
            }
        }

        [Fact]
        public async Task ACitationsGroupPickedOnItsDetailTabRefillsTheDispositionsOnTheMainThread()
        {
            // The second user is needed for the "Investigations" group.
            var citation = await AddCitation(await _app.LogIn(RecordsApp.Front<LoginPageModel>(), "apatel", "Supervisor#2"));
            var detail = RecordsApp.Tab<CitationDetailPageModel>(citation.TabPageList);
            var offMain = new List<bool>();
            // The check works as in the case report test above: a true entry means a change made
            // off the main thread.
            detail.DispositionList.CollectionChanged += (s, e) => offMain.Add(Device.IsInvokeRequired);

            await RecordsApp.OnMain(() => detail.GroupSelectedCommand.Execute(detail.GroupList.Single(g => g.AutoCompleteObjectText == "Investigations")));

            ITrakApp.Until(() => offMain.Count > 0);
            Assert.DoesNotContain(true, offMain);
        }

        [Fact]
        public async Task ASavedCitationIsReadBackWithItsPaymentDueDate()
        {
            var citation = await NewCitation();
            // Thirty days ahead, compared exactly on read-back, including the time part, which is
            // midnight here.
            var due = DateTime.Today.AddDays(30);
            // The due date is set and the save is run in the same main-thread call, so the save
            // sees the new date.
            Assert.True(await RecordsApp.OnMain(() => { citation.CitationModel.PaymentDueDate = due; return citation.ExecuteSaveCommand(); }));

            // RefreshChanges reloads the citation, so the next assertion reads the stored value
            // rather than the one just set.
            await RecordsApp.OnMain(() => citation.RefreshChanges());

            Assert.Equal(due, citation.CitationModel.PaymentDueDate);
        }

        [Fact]
        public async Task ASavedCitationWhoseStatuteIsNoLongerCachedIsReadBackWithIt()
        {
            var citation = await NewCitation();
            Assert.True(await RecordsApp.OnMain(() => citation.ExecuteSaveCommand()));
            // Violation 1 is deleted from the local HViolation cache after the save, straight
            // through the offline database.
            DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.IDataClient>().OfflineDB.Execute("DELETE FROM HViolation WHERE Id = 1");

            await RecordsApp.OnMain(() => citation.RefreshChanges());

            // Assert.Single also requires that the read-back citation still has exactly one
            // violation.
            Assert.Equal(1, Assert.Single(citation.CitationModel.Violations).ViolationId);
        }

        [Fact]
        public async Task AFineEditedThenDiscardedOnCancelIsNotKept()
        {
            var citation = await NewCitation();
            // The violation list is opened again on a citation that already has its violation.
            await RecordsApp.OnMain(() => RecordsApp.Tab<CitationDetailPageModel>(citation.TabPageList).ViolationCommand.Execute(null));
            var violations = RecordsApp.Front<ViolationListPageModel>();
            // Single fails unless the citation has exactly one violation, which is the one
            // AddCitation picked.
            var violation = citation.CitationModel.Violations.Single();
            var fine = violation.FineAmount;
            // Selecting the violation opens its detail page.
            await RecordsApp.OnMain(() => violations.SelectedViolation = violation);
            var detail = RecordsApp.Front<ViolationDetailPageModel>();

            // The confirmation answer is given before the cancel command, which asks whether to
            // discard.
            HeadlessDialogs.AnswerAlert(true);
            // The fine is raised by 10 and formatted with two decimals, so 25 becomes "35.00". The
            // cancel then discards the change.
            await RecordsApp.OnMain(async () => { detail.FineAmount = (fine + 10).ToString("0.00"); await detail.ExecuteCancelCommand(); return true; });

            // The violation keeps its original fine.
            Assert.Equal(fine, violation.FineAmount);
            // No "saved" toast means the cancel did not save on its way out.
            Assert.DoesNotContain(_app.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == Common.Mobile.Resources.NotificationResources.SuccessSavedSuccessfully);
        }

        [Fact]
        public async Task APaymentDueDateClearedAndSetAgainIsSavedActive()
        {
            var citation = await NewCitation();
            var due = DateTime.Today.AddDays(14);
            // The first save sets the due date seven days past the final value (today plus 21
            // days).
            Assert.True(await RecordsApp.OnMain(() => { citation.CitationModel.PaymentDueDate = due.AddDays(7); return citation.ExecuteSaveCommand(); }));
            // The second save clears the date.
            Assert.True(await RecordsApp.OnMain(() => { citation.CitationModel.PaymentDueDate = null; return citation.ExecuteSaveCommand(); }));
            // The third save sets it back, at today plus 14 days.
            Assert.True(await RecordsApp.OnMain(() => { citation.CitationModel.PaymentDueDate = due; return citation.ExecuteSaveCommand(); }));

            // Only the row for this citation with the final date is taken, and SingleOrDefault
            // requires at most one.
            var saved = ITrakApp.Wait(() => Server.Sync.Rows<ReportDate>().SingleOrDefault(d => d.ReportId.ToString() == citation.CitationModel.ReportId && d.Date == due));
            // The date saved last must not stay inactive from the clearing.
            Assert.False(saved.IsInactive);
        }

        [Fact]
        public async Task ACitationWithUnsavedChangesIsNotPrinted()
        {
            var citation = await NewCitation();
            // A printer id is stored so that the only thing missing is the save.
            _app.Settings.Values["BluetoothPrinterId"] = "00:22:58:01:02:03";

            // The citation was never saved, so the print command is refused.
            await RecordsApp.OnMain(async () => { await RecordsApp.Tab<PrintPageModel>(citation.TabPageList).ExecutePrintCommand(); return true; });

            Assert.DoesNotContain(_app.Printer.Calls
, c => c.Name == "HandlePrintDynamicButtonClick");
            // The refusal is told as a SendToast call with this message in its third argument.
            Assert.Contains(_app.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == "Save the citation before printing it");
        }
    }

    /// <summary>
    /// The app as its start leaves it for TalroNor: the headless Forms platform, the services
    /// registered as the app registers them (settings, credentials, toasts, the HUD, the camera,
    /// the scanner and the printer as recording stand-ins for the device's), the root container
    /// as the main page.
    /// </summary>
    sealed class RecordsApp : IDisposable
    {
        /// <summary>
        /// Each recorder's Proxy is registered in DI. Values supplies property values, Calls
        /// records each call by name with its arguments, and Handlers supplies results by method
        /// name.
        /// </summary>
        public readonly Fake<IApplicationSettings> Settings = Fake<IApplicationSettings>.Create();
        public readonly Fake<IToastService> Toasts = Fake<IToastService>.Create();
        public readonly Fake<ILogger> Log = Fake<ILogger>.Create();
        public readonly Fake<IBarcodeScanner> Scanner = Fake<IBarcodeScanner>.Create();
        public readonly Fake<IBluetoothPrinter> Printer = Fake<IBluetoothPrinter>.Create();
        /// <summary>
        /// Alerts captured ahead of time. The constructor queues the first one before the app
        /// starts, so the login's notice is caught however early it comes.
        /// </summary>
        public readonly Queue<Task<AlertArguments>> Alerts = new Queue<Task<AlertArguments>>();
        public readonly RootContainerPage Root;
        /// <summary>
        /// The GUID, formatted without hyphens, gives each app its own database file.
        /// </summary>
        readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"talronor-{Guid.NewGuid():N}.db3");

        /// <summary>
        /// The menu is the flyout's binding context, so the cast throws if the flyout is bound to
        /// anything else.
        /// </summary>
        public MenuPageModel Menu => (MenuPageModel)Root.Flyout.BindingContext;

        /// <summary>
        /// The steps run in order. Work left from an earlier program is dropped, the platform is
        /// set up, settings and services are registered, and only then is the app built, since it
        /// resolves its services as it starts.
        /// </summary>
        public RecordsApp(string serverUrl)
        {
            StartTests.DropTheLastProgramsMainThreadWork();
            // The host data directory is the same for every instance; only the database file
            // differs between tests.
            Android.App.Application.HostDataDirectory = Path.Combine(Path.GetTempPath(), "talronor-records-tests");
            // Naming the renderer type loads its assembly before Forms.Init runs.
            GC.KeepAlive(typeof(XamarinForms.CustomControls.Droid.CustomRenderer.CustomSearchBarRenderer));
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);

            // Product, server address and app version are set before Register, since the app reads
            // them when it starts.
            Settings.Values["Product"] = Product.TalroNor;
            Settings.Values["TalroNorUrl"] = serverUrl;
            Settings.Values["ZenmerelAppVersion"] = new ZenmerelAppVersionInfo();
            Register();

            // The login's first alert (the licence notice) is answered as it comes.
            Alerts.Enqueue(ITrakApp.NextAlert());
            // The app is built on the main thread, and .Result blocks the constructor until that
            // is done.
            Root = OnMain(() =>
            {
                // The app's own: its resources (App.xaml) and its TalroNor root, registered and initialised.
                var app = new Melberel.Mobile.Forms.App(null);
                // LoadApplication, reached through the Activity subclass, sets up the app much as
                // a device's activity would.
                new Activity().Load(app);
                // The root container is expected as the main page, and the cast fails if the app
                // starts with anything else.
                return Task.FromResult((RootContainerPage)app.MainPage);
            }).Result;
        }

        void Register()
        {
            // Each instance goes into DI once, so all consumers share the same recorder.
            DI.RegisterInstance(Settings.Proxy);
            DI.RegisterInstance(Toasts.Proxy);
            DI.RegisterInstance(Log.Proxy);
            // Every logger lookup goes through DI and so reaches the Log recorder.
            Logger.LoggerFactory = DI.Get<ILogger>;
            DI.RegisterInstance(Scanner.Proxy);
            DI.RegisterInstance(Printer.Proxy);
            DI.RegisterInstance(Fake<IHudDisplay>.Create().Proxy);
            DI.RegisterInstance(Fake<ICommonAppContext>.Create().Proxy);
            DI.RegisterInstance(Fake<ICredentialsService>.Create().Proxy);
            DI.RegisterInstance(Fake<IRemoteNotificationService>.Create().Proxy);
            DI.RegisterInstance(Fake<ILocalNotification>.Create().Proxy);
            DI.RegisterInstance(Fake<IOidcClientFactory>.Create().Proxy);
            DI.RegisterInstance(Fake<IGpsService>.Create().Proxy);
            DI.RegisterInstance(Fake<IGpsListenerManager>.Create().Proxy);
            DI.RegisterInstance(Fake<IAlertButtonService>.Create().Proxy);
            var connectivity = Fake<IConnectivity>.Create();
            // The connectivity reports itself connected, so the app runs online.
            connectivity.Values["IsConnected"] = true;
            DI.RegisterInstance(connectivity.Proxy);
            // The database opens at this instance's own path.
            DI.RegisterInstance<ISQLite>(new Sqlite(_dbPath));
            DI.MapClassToInterfaceSingleton<AuthenticationManager, IAuthenticationManager>();
            DI.MapClassToInterfaceSingleton<OfflineManager, IOfflineManager>();
            // _device is a field initialiser, so it exists here even though it is declared further
            // down.
            DI.RegisterInstance<IDeviceManager>(_device);
            DI.MapClassToInterface<HttpService, IHttpService>();
            DI.MapClassToInterface<TalroNor.Mobile.Forms.Helpers.XamarinMessagingCenter, IMessagingCenter>();
            DI.MapClassToInterfaceSingleton<DataSyncManager, IDataSyncManager>();
            DI.MapClassToInterfaceSingleton<BackgroundUploadHandler, IDataSyncUploadHandler>();
            // The factory returns DI.Get itself, so each call resolves the client factory again.
            DI.MapFactoryToInterface<Func<IOidcClientFactory>>(() => DI.Get<IOidcClientFactory>);

            // Each TalroNor service interface of 010 and each model factory of 009 by its class.
            foreach (var (assembly, ns) in new[]
            {
                (typeof(TalroNorUserData).Assembly, "TELRETIA.Mobile.Core.Services.TalroNor"),
                (typeof(TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase).Assembly, "TELRETIA.Mobile.Core.Services.DataManagement"),
                (typeof(TalroNor.Mobile.Forms.Factories.IPropertyModelFactory).Assembly, "TalroNor.Mobile.Forms.Factories"),
            })
            {
                // GetTypes is read once per assembly, and the interfaces and their classes are
                // both looked up in that array.
                var types = assembly.GetTypes();
                // Only interfaces under the namespace prefix count, and any namespace containing
                // "iTrak" is left out.
                foreach (var contract in types.Where(t => t.IsInterface && t.Namespace?.StartsWith(ns) == true && !t.Namespace.Contains("iTrak")))
                {
                    // The class must carry the interface's name without its first letter, so
                    // IUserData pairs with UserData. It may sit in any namespace under the prefix,
                    // and FirstOrDefault takes the first one found.
                    var implementation = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.Namespace?.StartsWith(ns) == true && !t.Namespace.Contains("iTrak")
                                                                   && t.Name == contract.Name.Substring(1) && contract.IsAssignableFrom(t));
                    // An interface with no matching class is skipped, and DI gets no mapping for
                    // it.
                    if (implementation != null)
                        typeof(DI).GetMethod(nameof(DI.MapClassToInterfaceSingleton)).MakeGenericMethod(implementation, contract).Invoke(null, null);
                }
            }
            // The cache manager is resolved after the loop has mapped it. The same instance is
            // then registered under its base interface, the completion handler and a Lazy, so
            // every consumer shares one cache state.
            var cacheManager = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.DataManagement.ICacheManager>();
            DI.RegisterInstance<TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase>(cacheManager);
            DI.RegisterInstance<Common.Mobile.Core.Services.DataManagement.ICacheCompletionHandler>(cacheManager);
            DI.RegisterInstance(new Lazy<TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase>(() => cacheManager));

            // The static factories are set after the DI registrations they point to.
            StartTests.PageModelFactoriesFromDI();
            // These are method groups, so each call asks DI again instead of keeping an early
            // instance.
            TalroNor.Mobile.Forms.Base.BasePageModel.AuthenticationManagerFactory = DI.Get<IAuthenticationManager>;
            TalroNor.Mobile.Forms.Base.BasePageModel.DataSyncManagerFactory = DI.Get<IDataSyncManager>;
            TalroNor.Mobile.Forms.Base.BasePageModel.AlertButtonServiceFactory = DI.Get<IAlertButtonService>;
            TalroNorBasePageModel.TalroNorRootNavigationFactory = DI.Get<ITalroNorRootNavigation>;
            TalroNorBasePageModel.UserPermissionDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IUserPermissionData>;
            TalroNorBasePageModel.SystemSettingsDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.ISystemSettingsData>;
            TalroNorBasePageModel.FieldDefFieldFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IFieldDefFieldData>;
            TalroNorBasePageModel.DictionaryDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.TalroNor.IDictionaryData>;
        }

        /// <summary>
        /// Types the credentials into the login page and logs in; the dashboard it opens.
        /// </summary>
        public async Task<DashboardPageModel> LogIn(LoginPageModel login, string userName, string password)
        {
            // The page loads again as it appears when its first load is over (probing the licence and
            // closing the authentication as it goes): the login waits for that load, its notice closed.
            var loading = typeof(LoginPageModel).GetField("_initIsRunning", BindingFlags.NonPublic | BindingFlags.Instance);
            ProductJobsTests.OnMain(() => { });
            ITrakApp.Until(() =>
            {
                // Each licence notice that shows up while waiting is dismissed with false.
                if (HeadlessDialogs.Waiting.OfType<AlertArguments>().Any(a => a.Title == "Notice:"))
                    HeadlessDialogs.AnswerAlert(false);
                // The wait ends once the page is no longer loading and no dialog is waiting.
                return !(bool)loading.GetValue(login) && !HeadlessDialogs.Waiting.Any();
            });
            // Typed and sent on the main thread, as the user does, after the bindings the page applies there;
            // where a binding applied late still empties the fields, the page says so and the
            // credentials are typed again.
            for (var attempt = 1; attempt <= 3; attempt++)
            {
                // The user name and password are set in one step on the main thread.
                await OnMain(() =>
                {
                    (login.Username, login.Password) = (userName, password);
                    return Task.FromResult(true);
                });
                // The login is started but not awaited, so an alert that blocks it can be seen.
                var loggingIn = OnMain(async () => { await login.ExecuteLoginCommand(); return true; });
                // The wait ends when the login finishes or when the empty-credentials alert
                // appears.
                ITrakApp.Until(() => loggingIn.IsCompleted || HeadlessDialogs.Waiting.OfType<AlertArguments>()
                    .Any(a => a.Message == Common.Mobile.Resources.NotificationResources.ErrorPleaseEnterUsernameOrPassword), 90);
                // The alert came while the login was still running. For example, if attempt 1 is
                // emptied, the alert is answered and attempt 2 types again. After three emptied
                // attempts, Front below times out.
                var emptied = !loggingIn.IsCompleted;
                if (emptied)
                    HeadlessDialogs.AnswerAlert(false);
                await loggingIn;
                if (!emptied)
                    break;
            }
            // A failed login leaves no dashboard, so this throws with the state of the stacks.
            return Front<DashboardPageModel>();
        }

        /// <summary>
        /// The page model of the page that comes to the front.
        /// </summary>
        public static T Front<T>() where T : class
        {
            // Any exception from the wait becomes a TimeoutException that names T and lists the
            // stacks and dialogs.
            try { ITrakApp.Until(() => FrontPage()?.BindingContext is T); }
            catch (Exception) { throw new TimeoutException($"{typeof(T).Name} not in front: {Describe()}"); }
            return (T)FrontPage().BindingContext;
        }

        public static string Describe()
        {
            var root = (RootContainerPage)FormsApplication.Current.MainPage;
            var detail = (NavigationPage)root.Detail;
            // The output reads like "LoginPage:LoginPageModel modal  dialogs Notice:: text", with
            // pages, modals and waiting dialogs in that order.
            return string.Join(" / ", detail.Navigation.NavigationStack.Select(p => p.GetType().Name + ":" + p.BindingContext?.GetType().Name))
                + " modal " + string.Join(" / ", detail.Navigation.ModalStack.Select(p => p.GetType().Name))
                + " dialogs " + string.Join(" / ", HeadlessDialogs.Waiting.Select(d => d is AlertArguments a ? a.Title + ": " + a.Message : d.GetType().Name));
        }

        static Page FrontPage()
        {
            var root = (RootContainerPage)FormsApplication.Current.MainPage;
            var detail = (NavigationPage)root.Detail;
            // The last modal page wins over the navigation's current page.
            var page = detail.Navigation.ModalStack.LastOrDefault() ?? detail.CurrentPage;
            // A NavigationPage is unwrapped by one level to its current page.
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        /// <summary>
        /// Single throws unless exactly one tab is bound to a T.
        /// </summary>
        public static T Tab<T>(IList<Page> tabs) where T : class =>
            tabs.Select(p => p.BindingContext).OfType<T>().Single();

        public static T FrontPage<T>() where T : Page
        {
            // Unlike Front, a failed wait here keeps whatever the wait throws.
            ITrakApp.Until(() => FrontPage() is T);
            return (T)FrontPage();
        }

        public static Task<T> OnMain<T>(Func<Task<T>> work) => ITrakRoot.OnMain(work);

        /// <summary>
        /// The action is wrapped to fit the Task-of-T form, which returns true once it has run.
        /// </summary>
        public static Task OnMain(Action act) => OnMain(() => { act(); return Task.FromResult(true); });

        public void Dispose()
        {
            // The log recorder's calls are printed first argument first, so the test output shows
            // what the app logged.
            foreach (var call in Log.Calls)
                Console.WriteLine("LOGGED: " + call.Args[0]);
            // Timers are stopped first, so no callback runs against the state reset below.
            _device.StopTimers();
            // A dialog left open would take the next test's answer: each is cancelled here.
            StartTests.CloseTheOpenDialogs();
            // The TalroNor services keep their cache states in statics; a later test's data
            // client (the idle check reads CurrentUser once SystemSettingsData's cache is done)
            // would otherwise take them for its own.
            foreach (var property in typeof(TalroNorUserData).Assembly.GetTypes()
                         .Select(t => t.GetProperty("CacheStatus", BindingFlags.Public | BindingFlags.Static))
                         .Where(p => p?.PropertyType == typeof(TELRETIA.Mobile.Core.Bases.CacheStatus) && p.CanWrite))
                property.SetValue(null, TELRETIA.Mobile.Core.Bases.CacheStatus.NotStarted);
            // The upload handler listens to the upload service until disposed: left, it would
            // take a later test's upload messages against this test's storage.
            StartTests.DisposeTheUploadHandler();
            // This closes the pooled async SQLite connections, including this test's file.
            SQLiteAsyncConnection.ResetPool();
        }

        /// <summary>
        /// This field is initialised before the constructor body runs, so Register can already use
        /// it.
        /// </summary>
        readonly TimedDeviceManager _device = new TimedDeviceManager();

        /// <summary>
        /// The device manager whose timers (the data client's idle check) stop with the test, so
        /// they do not tick on into the next test's database.
        /// </summary>
        class TimedDeviceManager : IDeviceManager
        {
            /// <summary>
            /// Every member passes through to this manager except StartTimer.
            /// </summary>
            readonly DeviceManager _device = new DeviceManager();
            /// <summary>
            /// The flag is volatile because the test thread sets it while timer callbacks read it
            /// on another thread.
            /// </summary>
            volatile bool _stopped;

            public void StopTimers() => _stopped = true;
            public bool IsAndroid => _device.IsAndroid;
            public bool IsiOS => _device.IsiOS;
            public bool IsPhone => _device.IsPhone;
            public Version Version => _device.Version;
            public void RunOnUiThread(Action action) => _device.RunOnUiThread(action);
            public Task RunOnUiThreadAsync(Func<Task> func) => _device.RunOnUiThreadAsync(func);
            public Task OpenUriAsync(Uri uri) => _device.OpenUriAsync(uri);
            /// <summary>
            /// Once stopped, the wrapper returns false without running the callback, and until then
            /// it returns the callback's own result.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => _device.StartTimer(interval, () => !_stopped && callback());
            public Task DisplayAlert(string title, string message, string cancel) => _device.DisplayAlert(title, message, cancel);
            public Task<bool> DisplayAlert(string title, string message, string accept, string cancel) => _device.DisplayAlert(title, message, accept, cancel);
            public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons) => _device.DisplayActionSheet(title, cancel, destruction, buttons);
            public Task<string> DisplayPrompt(string title, string prompt, string answer = null, int? limit = null) => _device.DisplayPrompt(title, prompt, answer, limit);
            public Page GetCurrentPage() => _device.GetCurrentPage();
        }

        /// <summary>
        /// LoadApplication is protected, so this subclass exists to expose it to the constructor.
        /// </summary>
        class Activity : FormsAppCompatActivity
        {
            public void Load(FormsApplication application) => LoadApplication(application);
        }

    }
}
