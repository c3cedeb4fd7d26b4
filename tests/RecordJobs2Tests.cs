using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Core;
using Stubs.Server;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Dashboard;
using TalroNor.Mobile.Forms.PageModels.TalroNor.Property;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Report;
using Xamarin.Forms;
using Xunit;
using DocManButton = TalroNor.Mobile.Forms.Controls.DocManButton;
using SyncProperty = TELRETIA.Portable.DTO.Property.Property;
using LoginPageModel = TalroNor.Mobile.Forms.PageModels.TalroNor.Login.LoginPageModel;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// TalroNor record jobs (settings, property, media, documents) through
    /// their page models, the app logged in against the server stand-in (RecordsApp).
    /// </summary>
    [Collection("Android platform")]
    public class RecordJobs2Tests : IDisposable
    {
        const string UserName = "jsmith", Password = "Patrol#1";

        /// <summary>
        /// Static, so it is started once and shared by every test in the class, and rows pushed by
        /// one test are still there for the others.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets a fresh app pointed at the
        /// shared server's BaseUrl.
        /// </summary>
        readonly RecordsApp _app = new RecordsApp(Server.BaseUrl);

        public void Dispose() => _app.Dispose();

        /// <summary>
        /// Acts on the main thread, as the user's typing and taps do, after the bindings the page
        /// has still to apply (a value set beside them can be overwritten by a stale one).
        /// </summary>
        static Task OnMain(Action act) => RecordsApp.OnMain(() => { act(); return Task.FromResult(true); });

        /// <summary>
        /// The menu command runs only after LogIn completes, and Front is read only after the
        /// command's action has finished, so it returns the page the command opened.
        /// </summary>
        async Task<AdminSettingsPageModel> OpenSettings()
        {
            await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            await OnMain(() => _app.Menu.SettingsCommand.Execute(null));
            return RecordsApp.Front<AdminSettingsPageModel>();
        }

        [Fact]
        public async Task TheAutoLogoutTimesOfferedGoUpToTheServersTimeoutAndThePickedOneIsSaved()
        {
            var settings = await OpenSettings();
            // The server's "timeout" setting is 15 minutes.
            Assert.Equal(Enumerable.Range(1, 15), settings.AutoLogoutMinutesList);

            // The picker's change runs the page's command.
            await OnMain(() => settings.CurrentAutoLogoutMinutes = 10);

            // The save happens after the setter returns, so the test polls until the store holds
            // 10; the cast requires the stored value to be a boxed int.
            ITrakApp.Until(() => _app.Settings.Values.TryGetValue("AutoLogoutIdleMinutes", out var minutes) && (int)minutes == 10);
            // Shows the value reached the settings store through Save and is not only held in
            // memory.
            Assert.Contains(_app.Settings.Calls, c => c.Name == "Save");
        }

        [Fact]
        public async Task APropertySearchBySerialNumberFindsTheItemAndOpensItsHistory()
        {
            // Eight hex characters of a fresh GUID make the serial unique, so the filter cannot
            // match items left by other tests.
            var serial = "SN-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Pushed straight into the server's sync data as a create in group 1; the PropertyId
            // read from the returned row is what the history entry must reference.
            var (row, _) = Server.Sync.Push(DataSyncOperation.Create, new SyncProperty { ReferenceId = Guid.NewGuid(), GroupId = 1, Brand = "Trek", SerialNumber = serial, Description = "Red bicycle" }, null);
            var id = ((SyncProperty)row).PropertyId;
            // A second item with a different serial, so the Single below proves the filter left it
            // out.
            Server.Sync.Push(DataSyncOperation.Create, new SyncProperty { ReferenceId = Guid.NewGuid(), GroupId = 1, Brand = "Dell", SerialNumber = "SN-OTHER", Description = "Laptop" }, null);
            // One history row for the first item; its reference number is what the history page
            // must list.
            Server.Store.Add("TalroNor/PropertyHistory", new { PropertyId = id, ReportId = Guid.NewGuid().ToString(), ReferenceNumber = "CR-1042", ReportTypeId = 103, PropertyDescription = "Red bicycle" });
            var dashboard = await _app.LogIn(RecordsApp.Front<LoginPageModel>(), UserName, Password);
            await OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = RecordsApp.Front<SearchesPageModel>();
            // The searches page loads its cache after opening, so the test waits for IsCacheLoaded
            // before starting the property search.
            ITrakApp.Until(() => searches.IsCacheLoaded);
            await OnMain(() => searches.OpenPropertySearchCommand.Execute(null));
            var search = RecordsApp.Front<PropertyFilterListPageModel>();

            await OnMain(() => search.CurrentPropertyFilters.SerialNumber = serial);
            // After applying, the test waits for the filter panel to hide before reading the list.
            await OnMain(() => search.CloseCommand.Execute("Apply"));
            ITrakApp.Until(() => !search.IsFilterVisible);
            // Assert.Single requires exactly one match, the Trek item, and setting
            // SelectedProperty is what opens the read-only page.
            await OnMain(() => search.SelectedProperty = Assert.Single(search.PropertyList));
            var item = RecordsApp.Front<PropertyReadOnlyPageModel>();
            Assert.Equal("Trek", item.PropertyModel.Brand);
            await OnMain(() => item.NavigatePropertyHistoryCommand.Execute(null));

            var history = RecordsApp.Front<PropertyHistoryListPageModel>();
            // The history list stays null until it is loaded, so the test polls before asserting
            // on its single entry.
            ITrakApp.Until(() => history.PropertyHistoryList != null);
            Assert.Equal("CR-1042", Assert.Single(history.PropertyHistoryList).ReferenceNumber);
        }

        [Fact]
        public async Task AnItemAddedOnTheReportsPropertyTabIsSavedToTheServerWithTheReport()
        {
            // The shared helper logs in and opens a new case report; its tabs are page models
            // found by type.
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            var items = RecordsApp.Tab<PropertyListPageModel>(report.TabPageList);

            await OnMain(() => items.AddPropertyCommand.Execute(null));
            var item = RecordsApp.Front<PropertyDetailPageModel>();
            // A GUID in the description lets the server row be found uniquely among rows saved by
            // other tests.
            var description = "Red bicycle " + Guid.NewGuid();
            await OnMain(() => { item.PropertyModel.Brand = "Trek"; item.PropertyModel.Description = description; });
            await OnMain(() => item.SaveCommand.Execute(null));

            // Polls the server's sync rows until the item appears; SingleOrDefault would fail if
            // two rows had this description.
            var saved = ITrakApp.Wait(() => Server.Sync.Rows<SyncProperty>().SingleOrDefault(p => p.Description == description));
            // The page model holds the report id as a string, so the row's id is compared in
            // string form.
            Assert.Equal(report.CaseReportModel.ReportId, saved.ReportId.ToString());
            // Its entry keeps it in capitals once the page has bound it.
            Assert.Equal("Trek", saved.Brand, ignoreCase: true);
            // Same reference: the list tab holds the very model the detail page edited, and it is
            // its only entry.
            Assert.Same(item.PropertyModel, Assert.Single(items.PropertyList));
        }

        [Fact]
        public async Task APhotoAttachedOnTheReportsMediaTabIsListedAndSentWithTheReport()
        {
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            var media = RecordsApp.Tab<DigitalMediaListPageModel>(report.TabPageList);

            await OnMain(() => media.AddDigitalMediaCommand.Execute(null));
            var photo = RecordsApp.Front<DigitalMediaDetailPageModel>();
            await OnMain(() =>
            {
                photo.CurrentDigitalMedia.Title = "Bicycle rack";
                photo.CurrentDigitalMedia.Data = ITrakPages.Photo;
                // Size is the decoded byte count of the base64 photo, not the length of the
                // string.
                photo.CurrentDigitalMedia.Size = Convert.FromBase64String(ITrakPages.Photo).Length;
                photo.CurrentDigitalMedia.FormerFilename = "rack.png";
            });
            // The save method is awaited on the main thread and must return true.
            Assert.True(await RecordsApp.OnMain(() => photo.ExecuteSaveDigitalMediaCommand()));

            // The list tab is updated after the save returns, so the test waits for its one entry.
            ITrakApp.Until(() => media.DigitalMediaList.Count == 1);
            Assert.Equal("Bicycle rack", media.DigitalMediaList[0].Title);
            // Kept on the device until the report is sent (its save's sync).
            await RecordsApp.OnMain(async () => { await report.Sync(false); return true; });
            // ParentId equal to the report's id ties the media row to this report.
            ITrakApp.Wait(() => Server.Sync.Rows<ReportDigitalMedia>().SingleOrDefault(m => m.ParentId == report.CaseReportModel.ReportId && m.Title == "Bicycle rack"));
        }

        [Fact]
        public async Task TheDocumentsOfAReportsIncidentTypeAreListedByCategoryAndDownloadedToOpen()
        {
            // The document name is unique per run and is also the file name checked in Downloads.
            var name = "Theft procedure " + Guid.NewGuid().ToString("N").Substring(0, 8);
            var set = new EntityMappedDocumentSet { EntityName = "Theft" };
            // DocumentSetId 7 links the category and the file to the set; the category's Notes
            // become the note tab's content.
            set.Categories.Add(new EntityMappedDocumentCategory { Name = "Procedures", DocumentSetId = 7, Notes = "Call the duty supervisor." });
            set.Files.Add(new EntityMappedDocumentFile { DocumentSetId = 7, FileId = 70, Name = name, Extension = "txt", Size = 12 });
            // Registered for incident type id 1, the same type selected from the tree below.
            Server.Store.Add("TalroNor/DocumentSet", new { Entity = "IncidentTypes", EntityId = 1, Set = set });
            // FileId 70 matches the file entry above; the content is the base64 of the text the
            // download must write.
            Server.Store.Add("TalroNor/DocumentFile", new { FileId = 70, Content = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Step 1: call")), ContentType = "text/plain" });
            // The file viewer of the device, as the app registers it.
            DI.MapClassToInterface<TalroNor.Mobile.Droid.Core.LocalStorageServiceAndroid, Common.Mobile.Core.Interfaces.ILocalStorageService>();
            var report = await TalroNorRecordsTests.NewCaseReport(_app);
            // The detail tab's incident-type command opens the incident type list page.
            await OnMain(() => RecordsApp.Tab<CaseReportDetailPageModel>(report.TabPageList).ExecuteIncidentTypeCommand());
            var incidentTypes = RecordsApp.Front<IncidentTypeListPageModel>();
            await RecordsApp.OnMain(async () =>
            {
                // Picks type 1 from the tree, which adds it to the case report, then selects that
                // single type so its detail page opens.
                await incidentTypes.ExecuteIncidentTypeTreeSelectedCommand(DI.Get<IIncidentTypeData>().GetHIncidentTypeById(1));
                incidentTypes.SelectedIncidentType = incidentTypes.CaseReportModel.IncidentTypes.Single();
                return true;
            });

            // The document button is found among the layout's direct children; Single requires
            // exactly one.
            var button = ((Layout<View>)RecordsApp.FrontPage<TalroNor.Mobile.Forms.Pages.IncidentTypeDetailPage>().Content).Children.OfType<DocManButton>().Single();
            // The test waits for the button's inner view to be visible before tapping it.
            ITrakApp.Until(() => button.FindByName<View>("InnerButton").IsVisible);
            await OnMain(() => button.OpenDocumentWindowCommand.Execute(null));
            var docMan = RecordsApp.Front<DocManTabbedPageModel>();
            Assert.Contains("Call the duty supervisor.", RecordsApp.Tab<DocManNotePageModel>(docMan.TabList).Notes.Html);
            var documents = RecordsApp.Tab<DocManDocumentPageModel>(docMan.TabList);
            // The documents tab fills after it opens, so the test waits for the one file before
            // opening it.
            ITrakApp.Until(() => documents.Documents.Count == 1);
            await RecordsApp.OnMain(async () => { await documents.OpenDocument(documents.Documents[0]); return true; });


            // Opening writes the file to the app's external Downloads folder under its name and
            // extension.
            var downloads = Android.App.Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDownloads).Path;
            var file = System.IO.Path.Combine(downloads, name + ".txt");
            Assert.Equal("Step 1: call", System.IO.File.ReadAllText(file));
            // Deleted so a later run cannot read this run's copy.
            System.IO.File.Delete(file);
        }
    }
}
