/*
 * Drives the records app's page models through an officer's report and search work and checks what
 * reaches the server. Each test logs in with a fresh RecordsApp and runs every page-model change
 * on the main thread through RecordsApp.OnMain. It takes the page model now in front, or a tab of
 * the report, as the next step. It then polls the server's sync rows or its seeded store for the
 * result. One server serves every test in the class, so each test tags its data with a Guid
 * fragment and matches only rows carrying that tag.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Stubs.Server;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using Xunit;
using LoginPageModel = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;
using SyncContact = TELRETIA.Portable.DTO.Contact.Contact;
using SyncVehicle = TELRETIA.Portable.DTO.Vehicle.Vehicle;
using ReportNarrative = TELRETIA.Portable.DTO.Report.ReportNarrative;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// What an officer adds to a report (its narrative, persons, vehicles) and the contact and
    /// vehicle searches, through the record pages' own page models,
    /// logged in against the server stand-in.
    /// </summary>
    [Collection("Android platform")]
    public class RecordJobsTests : IDisposable
    {
        /// <summary>
        /// T prefixes every store collection name used below, as in T + "MasterName".
        /// </summary>
        const string UserName = "jsmith", Password = "Patrol#1", T = "TalroNor/";

        /// <summary>
        /// Static, so every test in the class shares one server and its rows pile up across tests;
        /// the Guid-tagged names keep each lookup to its own test's rows.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own app, which Dispose
        /// ends.
        /// </summary>
        readonly RecordsApp _app = new RecordsApp(Server.BaseUrl);

        public RecordJobsTests()
        {
            // What the contact and vehicle pages look up that RecordsApp's resources lack or give
            // in another form (the date of birth is a multi-binding's converter); added on the main
            // thread, where the login page is being pushed.
            RecordsApp.OnMain(() =>
            {
                // Set before any test runs, because the contact and vehicle pages look these keys
                // up when they bind.
                var resources = Xamarin.Forms.Application.Current.Resources;
                resources["CautionaryAlertButton"] = new Xamarin.Forms.Style(typeof(Xamarin.Forms.VisualElement));
                resources["DateOfBirth"] = new TalroNor.Mobile.Forms.Converters.DateOfBirthConverter();
                // OnMain takes a task-returning function, so the lambda returns a finished task,
                // and Wait holds the constructor until the resources are in place.
                return Task.FromResult(0);
            }).Wait();
        }

        public void Dispose() => _app.Dispose();

        /// <summary>
        /// Logs in from the front login page, opens the searches page from the dashboard, and
        /// returns it only once its cache has loaded.
        /// </summary>
        async Task<SearchesPageModel> Searches()
        {
            var dashboard = await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = RecordsApp.Front<SearchesPageModel>();
            ITrakApp.Until(() => searches.IsCacheLoaded);
            return searches;
        }

        // Reports: what the officer adds to a new case report.

        [Fact]
        public async Task ANarrativeTypedOnACaseReportIsSavedToTheServerWithTheReport()
        {
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            var narrative = RecordsApp.Tab<NarrativeDetailPageModel>(report.TabPageList);
            // The Guid makes the text unique, so SingleOrDefault at the next lookup can match only
            // this test's narrative.
            var text = "The bicycle was taken at noon " + Guid.NewGuid();
            await RecordsApp.OnMain(() => narrative.CurrentReportNarrative.Narrative = text);

            // The lambda returns true so that OnMain can await the save itself, and the check
            // below starts only after the save has finished on the main thread.
            await RecordsApp.OnMain(async () => { await narrative.ExecuteSaveNarrativeCommand(); return true; });

            var saved = ITrakApp.Wait(() => Server.Sync.Rows<ReportNarrative>().SingleOrDefault(n => n.Narrative == text));
            // The page model keeps the report id as a string, so the synced row's id is compared
            // through ToString.
            Assert.Equal(report.CaseReportModel.ReportId, saved.ReportId.ToString());
            // A successful save leaves the narrative page with no unsaved changes.
            Assert.False(narrative.HasChanges());
        }

        [Fact]
        public async Task APersonAddedToACaseReportIsSavedToTheServerAndListedOnTheReport()
        {
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            var contacts = RecordsApp.Tab<ContactListPageModel>(report.TabPageList);
            await RecordsApp.OnMain(async () => { await contacts.ExecuteAddContactCommand(); return true; });
            var person = RecordsApp.Front<ContactTabbedPageModel>();
            // Guid "N" format gives 32 hex digits with no hyphens, so this adds six of them to
            // make the last name unique.
            var lastName = "Okafor" + Guid.NewGuid().ToString("N").Substring(0, 6);
            await RecordsApp.OnMain(() => { person.ContactModel.FirstName = "Ada"; person.ContactModel.LastName = lastName; });

            Assert.True(await RecordsApp.OnMain(() => person.ExecuteSaveCommand()));

            // Its entry keeps it in capitals once the page has bound it.
            var saved = ITrakApp.Wait(() => Server.Sync.Rows<SyncContact>().SingleOrDefault(c => string.Equals(c.LastName, lastName, StringComparison.OrdinalIgnoreCase)));
            Assert.Equal(report.CaseReportModel.ReportId, saved.ReportId.ToString());
            Assert.Contains(contacts.ContactList, c => string.Equals(c.LastName, lastName, StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public async Task AVehicleAddedToACaseReportIsSavedToTheServerAndListedOnTheReport()
        {
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            var vehicles = RecordsApp.Tab<VehicleListPageModel>(report.TabPageList);
            await RecordsApp.OnMain(() => vehicles.AddVehicleCommand.Execute(null));
            var vehicle = RecordsApp.Front<VehicleTabbedPageModel>();
            // The plate is upper-cased up front, so the exact comparisons at the server and list
            // lookups still hold once the entry capitalizes it.
            var plate = "K" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            await RecordsApp.OnMain(() =>
            {
                vehicle.VehicleModel.Plate = plate;
                vehicle.VehicleModel.PlateState = "NY";
                vehicle.VehicleModel.Model = "Corolla";
            });

            Assert.True(await RecordsApp.OnMain(() => vehicle.ExecuteSaveCommand()));

            var saved = ITrakApp.Wait(() => Server.Sync.Rows<SyncVehicle>().SingleOrDefault(v => v.Plate == plate));
            Assert.Equal(report.CaseReportModel.ReportId, saved.ReportId.ToString());
            // Its entry keeps it in capitals once the page has bound it.
            Assert.Equal("Corolla", saved.Model, ignoreCase: true);
            Assert.Contains(vehicles.VehicleList, v => v.Plate == plate);
        }

        // Searches: the contact (master name) search and the contact's history.

        [Fact]
        public async Task TheContactSearchFindsAMasterNameByItsLastNameAndOpensItsHistory()
        {
            var lastName = "Varga" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The row Add returns is read at "Id" for the new master name's id, which the history
            // rows below refer to.
            var masterId = (int)Server.Store.Add(T + "MasterName", new { FirstName = "Ilona", LastName = lastName, EntityTypeId = 1, RecordDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(), Entities = new object[0] }, "Id")["Id"];
            var reportNumber = "CR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Server.Store.Add(T + "ContactHistory", new { MasterContactId = masterId, ReportId = Guid.NewGuid().ToString(), ReferenceNumber = reportNumber, ReportTypeId = 103, ReportDate = DateTime.Today });
            // This history row belongs to another master (masterId + 1000), so the Assert.Single
            // at the end proves the history lists only this contact's reports.
            Server.Store.Add(T + "ContactHistory", new { MasterContactId = masterId + 1000, ReportId = Guid.NewGuid().ToString(), ReferenceNumber = "CR-OTHER", ReportTypeId = 103, ReportDate = DateTime.Today });
            var searches = await Searches();
            await RecordsApp.OnMain(() => searches.OpenContactSearchCommand.Execute(null));
            var search = RecordsApp.Front<ContactFilterListPageModel>();

            // Closing the filter panel with "Apply" runs the search, and the wait below needs both
            // the panel hidden and at least one result.
            await RecordsApp.OnMain(() => { search.ContactFilters.LastName = lastName; search.CloseCommand.Execute("Apply"); });
            ITrakApp.Until(() => !search.IsFilterVisible && search.ContactList.Count > 0);
            // Assert.Single fails unless exactly one contact matched, and it returns that contact
            // to open.
            await RecordsApp.OnMain(async () => { await search.ExecuteSelectedContactCommand(Assert.Single(search.ContactList)); return 0; });
            var contact = RecordsApp.Front<ContactReadOnlyPageModel>();
            await RecordsApp.OnMain(() => contact.ContactHistoryCommand.Execute(null));

            var history = RecordsApp.Front<ContactHistoryListPageModel>();
            ITrakApp.Until(() => history.ContactHistoryList != null);
            Assert.Equal(reportNumber, Assert.Single(history.ContactHistoryList).ReferenceNumber);
            Assert.Equal("Ilona", contact.ContactModel.FirstName);
        }

        [Fact]
        public async Task AContactSearchCutToItsLimitKeepsTheExternalRegistrysMatchAmongTheTopResults()
        {
            // The external (ODBC) registry is on and holds a person of the name; the master names hold 31 more.
            var name = "Lind" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The shared store's EnableOdbcModule setting is turned on below and turned off again
            // in finally.
            var odbc = Server.Store.Collection(T + "Datum").Single(d => (string)d["DataType"] == "EnableOdbcModule");
            var registry = Server.Store.Add(T + "ODBCData", new { dataXML = $"<NewDataSet><Table1><First_x0020_Name>Ada</First_x0020_Name><Last_x0020_Name>{name}</Last_x0020_Name><pk_id>7</pk_id></Table1></NewDataSet>" });
            // Each of these last names starts with name, so a last-name filter on name matches all
            // 31 as well as the registry person: 32 candidates in all.
            for (var i = 0; i < 31; i++)
                Server.Store.Add(T + "MasterName", new { FirstName = "Erik" + i, LastName = name + "qvist", EntityTypeId = 1, RecordDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString(), Entities = new object[0] }, "Id");
            // The module is turned on only after the rows are seeded, before the login that loads
            // the searches.
            odbc["Data"] = "true";
            try
            {
                var searches = await Searches();
                await RecordsApp.OnMain(() => searches.OpenContactSearchCommand.Execute(null));
                var search = RecordsApp.Front<ContactFilterListPageModel>();

                await RecordsApp.OnMain(() => { search.ContactFilters.LastName = name; search.CloseCommand.Execute("Apply"); });

                ITrakApp.Until(() => !search.IsFilterVisible && search.ContactList.Count > 0);
                // With 32 matches, the list is cut to 30 entries.
                Assert.Equal(30, search.ContactList.Count);
                // A master name's last name ends in "qvist", so an entry equal to name in capitals
                // can only be the registry person. That person must sit first even after the cut.
                Assert.Equal(name.ToUpper(), search.ContactList[0].LastName);
            }
            finally
            {
                // Other tests share the server, so the module is turned off and the registry row
                // removed even when the test fails.
                odbc["Data"] = "false";
                // The removal holds the store's Sync lock, which guards this collection.
                lock (Server.Store.Sync)
                    Server.Store.Collection(T + "ODBCData").Remove(registry);
            }
        }
    
        [Fact]
        public async Task TheVehicleSearchFindsAMasterVehicleByItsPlateAndOpensItsHistory()
        {
            var plate = "V" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();
            // The vehicle case follows the contact case above: a master vehicle, one history row
            // for it and one for another id.
            var masterId = (int)Server.Store.Add(T + "MasterVehicle", new { Plate = plate, PlateState = "NY", Model = "Civic" }, "Id")["Id"];
            var reportNumber = "CR-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Server.Store.Add(T + "VehicleHistory", new { MasterVehicleId = masterId, ReportId = Guid.NewGuid().ToString(), ReferenceNumber = reportNumber, ReportTypeId = 103, VehicleHistoryDate = DateTime.Today });
            Server.Store.Add(T + "VehicleHistory", new { MasterVehicleId = masterId + 1000, ReportId = Guid.NewGuid().ToString(), ReferenceNumber = "CR-OTHER", ReportTypeId = 103, VehicleHistoryDate = DateTime.Today });
            var searches = await Searches();
            await RecordsApp.OnMain(() => searches.OpenVehicleSearchCommand.Execute(null));
            var search = RecordsApp.Front<VehicleFilterListPageModel>();

            // Unlike the contact filter, the close command is awaited directly, so the search has
            // been applied when OnMain returns.
            await RecordsApp.OnMain(async () => { search.CurrentVehicleFilters.Plate = plate; await search.ExecuteCloseCommand("Apply"); return true; });
            ITrakApp.Until(() => search.VehicleList.Count > 0);
            // Setting SelectedVehicle opens the read-only vehicle page, which is read from the
            // front next.
            await RecordsApp.OnMain(() => { search.SelectedVehicle = Assert.Single(search.VehicleList); return Task.FromResult(0); });
            var vehicle = RecordsApp.Front<VehicleReadOnlyPageModel>();
            await RecordsApp.OnMain(() => vehicle.NavigateVehicleHistoryCommand.Execute(null));


            var history = RecordsApp.Front<VehicleHistoryListPageModel>();
            // The wait needs only one row to arrive. The Single below then fails if the other
            // master's history row appears too.
            ITrakApp.Until(() => history.VehicleHistoriesList.Count > 0);
            Assert.Equal(reportNumber, Assert.Single(history.VehicleHistoriesList).ReferenceNumber);
            Assert.Equal(plate, history.VehicleHistoriesList[0].PlateNumber);
            // The model comes from the master vehicle seeded above, as the read-only page shows
            // it.
            Assert.Equal("Civic", vehicle.VehicleModel.Model);
        }
    }
}
