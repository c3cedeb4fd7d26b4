/*
 * Drives the app's page models headless, job by job (login, dashboard, daily log, incident file,
 * searches), against one shared server and a SQLite file per test. The tests check the rows the
 * server's sync store receives, the page in front, and the calls the recording fakes capture.
 * ITrakApp starts Forms, registers services in DI and loads an ITrakRoot as the main page through
 * an activity, so HeadlessScreen tracks it. Page-model work is posted to the main looper through
 * OnMain, while the test thread polls with Until, Wait and Front. Dialog answers are queued in
 * HeadlessDialogs before the dialog shows.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Forms.PageModels.UrlSetup;
using iTrak.Mobile.DTO;
using Common.Mobile.Resources;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using SQLite;
using Stubs.Server;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.PageModels.iTrak.Dashboard;
using TalroNor.Mobile.Forms.PageModels.iTrak.DailyLog;
using TalroNor.Mobile.Forms.PageModels.iTrak.IncidentFile;
using TalroNor.Mobile.Forms.PageModels.iTrak.Login;
using TELRETIA.Mobile.Core.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ITrakUserData = TELRETIA.Mobile.Core.Services.iTrak.IUserData;
using BasePageModel = Common.Mobile.Forms.Base.BasePageModel;
using FormsApplication = Xamarin.Forms.Application;
using DailyLog = iTrak.Mobile.DTO.DailyLog.DailyLog;
using DailyLogInfoFrom = iTrak.Mobile.DTO.DailyLog.DailyLogInfoFrom;
using IncidentFile = iTrak.Mobile.DTO.IncidentFile.IncidentFile;
using IncidentFileDigitalMedia = iTrak.Mobile.DTO.IncidentFile.IncidentFileDigitalMedia;
using IncidentFileNarrative = iTrak.Mobile.DTO.IncidentFile.IncidentFileNarrative;
using IncidentFileParticipant = iTrak.Mobile.DTO.IncidentFile.IncidentFileParticipant;
using static TalroNor.Mobile.Tests.ITrakPages;

namespace TalroNor.Mobile.Tests
{
    /// <summary>
    /// The iTrak jobs through their page models, as the app joins them, against the server
    /// stand-in and a local SQLite database. The server reports no mobile-access licence, so the
    /// login refuses; the other jobs start from the state its licensed branch leaves (the login's
    /// own ProcessAuthenticateAsync run on the server's authenticate reply), then the dashboard.
    /// </summary>
    [Collection("Android platform")]
    public class ITrakPagesTests : IDisposable
    {
        /// <summary>
        /// Every test logs in with these. NewDailyLog's caller checks that the saved log's
        /// CreatedBy equals UserName.
        /// </summary>
        const string UserName = "mlee", Password = "Tours#3";

        /// <summary>
        /// Static, so all tests in the class share one server, and rows from earlier tests stay.
        /// The tests find their own rows by a fresh Guid in the synopsis or by the record's id,
        /// never by count alone.
        /// </summary>
        static readonly ServerStandIn Server = ServerStandIn.Start(0);

        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own app, database
        /// file and fakes.
        /// </summary>
        readonly ITrakApp _app = new ITrakApp(Server.BaseUrl);

        /// <summary>
        /// xUnit calls this after each test; see ITrakApp.Dispose for the order of teardown.
        /// </summary>
        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task LoginIsRefusedWithoutTheMobileAccessLicence()
        {
            var login = _app.Resolve<LoginPageModel>();
            // Page-model properties are set on the main looper, where the bindings expect them.
            await RecordsApp.OnMain(() => { login.Username = UserName; login.Password = Password; });

            // Subscribes and queues the cancel answer before the login runs. The login's alert
            // finds its answer already waiting and closes, so ExecuteLoginCommand can finish.
            var alert = ITrakApp.NextAlert();
            // OnMain needs a Task<T>, so the lambda returns true after awaiting the command.
            await ITrakRoot.OnMain(async () => { await login.ExecuteLoginCommand(); return true; });

            // The alert was shown while the command ran, so the task is complete or about to
            // complete.
            Assert.Equal("iTrak is not licensed for mobile access. Please contact your supervisor.", (await alert).Message);
            // The authentication manager is a DI singleton, so this is the instance the login
            // used.
            Assert.False(DI.Get<IAuthenticationManager>().IsAuthenticated);
            Assert.IsNotType<TalroNor.Mobile.Forms.Pages.iTrak.Dashboard.DashboardPage>(HeadlessScreen.FrontPage);
        }

        [Fact]
        public async Task DashboardOffersTheModulesTheUserHasOnceTheLicensedLoginLeavesItsSession()
        {
            // The dashboard model is read from the page HeadlessScreen has in front after the
            // licensed branch runs.
            var dashboard = await _app.LogInBehindTheLicenceCheck(UserName, Password);

            Assert.True(dashboard.HasCreateDailyLog);
            Assert.True(dashboard.HasCreateIncidentFile);
            Assert.True(dashboard.HasSearches);
            // The server grants no watched-list licence: the tile stays hidden.
            Assert.False(dashboard.HasWatchedListLicense);
            // The three caches load in the background after the dashboard opens. The guard-tour
            // flag is only checked once all three report loaded.
            ITrakApp.Until(() => dashboard.IsDailyLogCacheLoaded && dashboard.IsIncidentFileCacheLoaded && dashboard.IsSearchCacheLoaded);
            // The guard tours come with the user's guard-tour login on the report server.
            Assert.True(dashboard.HasGuardTour);
        }

        [Fact]
        public async Task ADailyLogCreatedFromTheDashboardReachesTheServer()
        {
            var (_, saved) = await NewDailyLog();

            // The tuple compares all four fields in one assertion, so a failure shows them
            // together.
            Assert.Equal(("Main Floor", "Entrance", "Disturbance", false), (saved.Location, saved.SubLocation, saved.Topic, saved.IsTemporary));
            Assert.Equal(UserName, saved.CreatedBy);
        }

        /// <summary>
        /// Logs in and adds a daily log from the dashboard: location, sub location, topic and
        /// synopsis picked and typed, then Save. Its tabs stay open.
        /// </summary>
        async Task<(DailyLogTabbedPageModel Tabs, DailyLog Saved)> NewDailyLog()
        {
            // Each call logs in again and gets a new dashboard model.
            var dashboard = await _app.LogInBehindTheLicenceCheck(UserName, Password);

            // The command's navigation is posted, so Front polls until the daily log's tabbed page
            // is in front.
            await RecordsApp.OnMain(() => dashboard.AddDailyLogCommand.Execute(null));
            var dailyLog = Front<DailyLogTabbedPageModel>();
            // Tab finds the one tab whose binding context has that type; Single throws if there
            // are none or two.
            var detail = Tab<DailyLogDetailPageModel>(dailyLog.TabPageList);
            // Picking the location fills the sub-location list used on the next line.
            await RecordsApp.OnMain(() => detail.LocationSelectedCommand.Execute(detail.LocationList.Single(x => x.AutoCompleteObjectText == "Main Floor")));
            // Single requires exactly one sub-location under the picked location.
            await RecordsApp.OnMain(() => detail.SubLocationSelectedCommand.Execute(detail.SubLocationList.Single()));
            await RecordsApp.OnMain(() => detail.TopicSelectedCommand.Execute(detail.TopicList.Single(x => x.AutoCompleteObjectText == "Disturbance")));
            // The Guid makes the synopsis unique among every row the shared server holds, so the
            // final lookup finds this log alone.
            var synopsis = "Argument at the bar " + Guid.NewGuid();
            await RecordsApp.OnMain(() => dailyLog.DailyLogModel.Synopsis = synopsis);

            // The save returns false when validation refuses, so the assertion also covers
            // validation.
            Assert.True(await ITrakRoot.OnMain(() => dailyLog.ExecuteSaveCommand(isTemporary: false)));

            // Reads the server's rows without polling, right after the awaited save.
            return (dailyLog, Server.Sync.Rows<DailyLog>().Single(x => x.Synopsis == synopsis));
        }

        [Fact]
        public async Task APersonTheInformationCameFromIsFoundOnTheServerAndAddedToTheDailyLogOnce()
        {
            var (dailyLog, saved) = await NewDailyLog();
            // The info-from tab is taken from the same tabbed model, so its list is tied to this
            // log.
            var infoFroms = Tab<DailyLogInfoFromListPageModel>(dailyLog.TabPageList);

            await RecordsApp.OnMain(() => infoFroms.AddCommand.Execute(null));
            // Front polls until the filter page opened by AddCommand is in front.
            var filter = Front<DailyLogInfoFromFilterPageModel>();
            // The search is awaited inside the main-looper work, so FilteredInfoFroms is filled
            // when OnMain completes.
            await ITrakRoot.OnMain(async () => { filter.FullNameSearchText = "Brooks"; await filter.ExecuteSearchCommand(); return true; });
            var person = filter.FilteredInfoFroms.Single(x => x.FullName == "Dana Brooks");
            // Queued before the action sheet shows; HeadlessDialogs pairs it with the sheet that
            // ExecuteSelectedCommand raises.
            HeadlessDialogs.AnswerActionSheet(DailyLogInfoFromFilterPageModel.ACTION_ADD);
            await ITrakRoot.OnMain(async () => { await filter.ExecuteSelectedCommand(person); return true; });
            // It is stored on the device; the daily log's next save sends it.
            await ITrakRoot.OnMain(() => dailyLog.ExecuteSaveCommand(isTemporary: false));

            // Wait polls until a row for this log's id arrives, because the info-from is sent
            // after the save.
            var added = ITrakApp.Wait(() => Server.Sync.Rows<DailyLogInfoFrom>().SingleOrDefault(x => x.DailyLogGuid == saved.DailyLogId));
            Assert.Equal((person.PersonGuid, "C-2001"), (added.PersonGuid, added.PersonId));
            // The local model's list updates after the save, so this is polled too.
            ITrakApp.Until(() => dailyLog.DailyLogModel.DailyLogInfoFroms.Count == 1);

            // The same person again is refused.
            HeadlessDialogs.AnswerActionSheet(DailyLogInfoFromFilterPageModel.ACTION_ADD);
            // The second selection gets its own queued action-sheet answer, like the first.
            await ITrakRoot.OnMain(async () => { await filter.ExecuteSelectedCommand(person); return true; });
            // Args[2] of a SendToast call holds the message text.
            Assert.Contains(_app.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == "Contact was already added");
            // Still exactly one row for this log, so the refusal sent nothing.
            Assert.Single(Server.Sync.Rows<DailyLogInfoFrom>(), x => x.DailyLogGuid == saved.DailyLogId);
        }

        [Fact]
        public async Task AnIncidentFileMadeFromADailyLogKeepsItsTypeAndTickedChecklistOnTheServer()
        {
            var (dailyLog, saved) = await NewDailyLog();

            // The add command is awaited on the main looper; the new incident file's tabs then
            // come to the front.
            await ITrakRoot.OnMain(async () => { await Tab<DailyLogIncidentFileListPageModel>(dailyLog.TabPageList).ExecuteAddCommand(); return true; });
            var file = Front<IncidentFileTabbedPageModel>();
            var detail = Tab<IncidentFileDetailPageModel>(file.TabPageList);
            // All three commands run in one main-looper turn; the last one opens the checklist
            // page.
            await RecordsApp.OnMain(() =>
            {
                detail.IncidentTypeSelectedCommand.Execute(detail.IncidentTypeList.Single(x => x.AutoCompleteObjectText == "Theft"));
                detail.SpecificSelectedCommand.Execute(detail.SpecificList.Single());
                detail.ChecklistCommand.Execute(null);
            });
            var checklist = Front<IncidentFileChecklistPageModel>();
            // Setting the selected item ticks it; the detail's button text then counts the ticked
            // items.
            await RecordsApp.OnMain(() => checklist.SelectedChecklistItem = checklist.ChecklistItems.Single(x => x.Checklist == "Statement taken"));
            Assert.Equal("Checklist (1)", detail.ChecklistButtonText);
            // PopPage only posts the pop, so the next line polls until the tabs are in front
            // again.
            _app.Root.PopPage();
            var tabs = Front<IncidentFileTabbedPageModel>();
            // SaveCommand.Execute returns nothing, so the saved row is polled for below.
            await RecordsApp.OnMain(() => tabs.SaveCommand.Execute(null));

            var savedFile = ITrakApp.Wait(() => Server.Sync.Rows<IncidentFile>().SingleOrDefault(x => x.DailyLogId == saved.DailyLogId));
            // The Checklist field carries the text of the one ticked item.
            Assert.Equal(("Theft", "Wallet", "Statement taken", false), (savedFile.IncidentType, savedFile.Specific, savedFile.Checklist, savedFile.IsTemporary));
            // The incident file takes the synopsis of the daily log it was made from.
            Assert.Equal(saved.Synopsis, savedFile.Synopsis);
        }

        [Fact]
        public async Task AnIncidentFileIsNotSavedWhenReportedBeforeItOccurred()
        {
            var file = await NewIncidentFile();
            // Reported an hour before occurred, for example occurred at 10:00 and reported at
            // 09:00.
            await RecordsApp.OnMain(() => file.IncidentFileModel.ReportedDate = file.IncidentFileModel.IncidentFileOccurredDate.AddHours(-1));

            // Validation refuses, so the save returns false.
            Assert.False(await ITrakRoot.OnMain(() => file.ExecuteSaveCommand(isTemporary: false)));

            // The toast fake is new for this test, so the one SendAlertAsync call is this refusal;
            // Args[1] holds the message.
            var alert = Assert.Single(_app.Toasts.Calls, c => c.Name == "SendAlertAsync");
            Assert.Contains("Reported Date must not be before Occured Date.", (string)alert.Args[1]);
            // Nothing with this file's unique synopsis reached the server.
            Assert.DoesNotContain(Server.Sync.Rows<IncidentFile>(), x => x.Synopsis == file.IncidentFileModel.Synopsis);
        }

        /// <summary>
        /// Logs in and adds an incident file from the dashboard, its synopsis typed.
        /// </summary>
        async Task<IncidentFileTabbedPageModel> NewIncidentFile()
        {
            // The same login path as NewDailyLog, then the dashboard's incident-file command
            // instead.
            var dashboard = await _app.LogInBehindTheLicenceCheck(UserName, Password);
            await RecordsApp.OnMain(() => dashboard.AddIncidentFileCommand.Execute(null));
            var file = Front<IncidentFileTabbedPageModel>();
            // The Guid keeps the synopsis unique on the shared server, so the checks on it can
            // find or rule out this file alone.
            await RecordsApp.OnMain(() => file.IncidentFileModel.Synopsis = "Wallet taken " + Guid.NewGuid());
            return file;
        }

        [Fact]
        public async Task AnIncidentFileAddedFromTheDashboardIsFoundByTheSearchWithItsNarrativeAndMedia()
        {
            var file = await NewIncidentFile();
            // The file must be saved before the narrative and media can be added against its id.
            Assert.True(await ITrakRoot.OnMain(() => file.ExecuteSaveCommand(isTemporary: false)));
            var id = file.IncidentFileModel.IncidentFileId;

            // A narrative: refused empty, then saved.
            await RecordsApp.OnMain(() => Tab<IncidentFileNarrativeListPageModel>(file.TabPageList).AddCommand.Execute(null));
            var narrative = Front<IncidentFileNarrativeDetailPageModel>();
            // The title is set but the narrative is empty, so the save returns false; the lambda
            // returns the Task<bool> itself for OnMain to await.
            Assert.False(await ITrakRoot.OnMain(() => { narrative.IncidentFileNarrativeModel.Title = "First"; return narrative.ExecuteSaveCommand(); }));
            // Last is used because other alerts may have been recorded earlier in this test.
            Assert.Contains("Narrative", (string)_app.Toasts.Calls.Last(c => c.Name == "SendAlertAsync").Args[1]);
            Assert.True(await ITrakRoot.OnMain(() => { narrative.IncidentFileNarrativeModel.Narrative = "The guest reported the wallet missing."; return narrative.ExecuteSaveCommand(); }));
            // The narrative is sent in the background, so the server's rows are polled until a row
            // with this file as host appears.
            ITrakApp.Wait(() => Server.Sync.Rows<IncidentFileNarrative>().SingleOrDefault(x => x.HostRecordId == id && x.Note.StartsWith("The guest")));

            // A photo.
            _app.Root.PopPage();
            // After the pop, the tabbed page is in front again and its media tab is taken from it.
            var mediaList = Tab<IncidentFileDigitalMediaListPageModel>(Front<IncidentFileTabbedPageModel>().TabPageList);
            await RecordsApp.OnMain(() => mediaList.AddIncidentFileDigitalMediaCommand.Execute(null));
            var media = Front<TalroNor.Mobile.Forms.PageModels.iTrak.DigitalMedia.DigitalMediaDetailPageModel>();
            // The media page becomes editable only after it has loaded, so setting fields before
            // then could be undone.
            ITrakApp.Until(() => !media.IsReadOnly);
            Assert.True(await ITrakRoot.OnMain(() =>
            {
                media.CurrentDigitalMedia.Title = "Table 4";
                // Data holds the base64 text of the picked photo.
                media.CurrentDigitalMedia.Data = Photo;
                // Size is the decoded byte count, not the length of the base64 text.
                media.CurrentDigitalMedia.Size = Convert.FromBase64String(Photo).Length;
                media.CurrentDigitalMedia.FormerFilename = "table4.png";
                return media.ExecuteSaveDigitalMediaCommand();
            }));
            // The row goes first, inactive until its file is uploaded in the background.
            ITrakApp.Wait(() => Server.Sync.Rows<IncidentFileDigitalMedia>().SingleOrDefault(x => x.ParentId == id.ToString() && x.Title == "Table 4" && !x.IsInactive));

            // The search finds the file and opens it.
            await _app.Root.PopModalPageAsync();
            // Pops every modal, then pops to the blank root and pushes a new dashboard, so the
            // model found next is a fresh one.
            await _app.Root.GoToMainDashboard();
            var dashboard = Front<DashboardPageModel>();
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = Front<SearchesPageModel>();
            await RecordsApp.OnMain(() => searches.OpenIncidentFileSearchCommand.Execute(null));
            var search = Front<IncidentFileFilterListPageModel>();
            await ITrakRoot.OnMain(async () =>
            {
                // The end of the range moves an hour ahead so a file saved moments ago falls
                // inside it; "Apply" closes the filter and loads the list.
                search.CurrentFilters.EndDateTime = DateTime.Now.AddHours(1);
                await search.ExecuteCloseCommand("Apply");
                // List items carry their id as a string, hence the ToString comparison.
                await search.ExecuteSelectedIncidentFileCommand(search.IncidentFileList.Single(x => x.IncidentFileId == id.ToString()));
                return true;
            });
            var opened = Front<IncidentFileTabbedPageModel>();
            Assert.Equal(id, opened.IncidentFileModel.IncidentFileId);
            // The opened file loads its narrative and media lists after it shows, so their counts
            // are polled.
            ITrakApp.Until(() => opened.IncidentFileNarrativeList.Count == 1 && opened.DigitalMediaList.Count == 1);

            // With the server answering every call with an error, the file opens as the device holds it.
            _app.Root.PopPage();
            // Settings.Values is what the settings fake returns, so every later call the app makes
            // reads the new address.
            _app.Settings.Values["ITrakUrl"] = Server.BaseUrl + "/moved";
            // The cache manager is one instance, also registered as ICacheManagerBase and
            // ICacheCompletionHandler in Register, so all three share the reset.
            DI.Get<TELRETIA.Mobile.Core.Services.iTrak.DataManagement.ICacheManager>().Reset();
            await ITrakRoot.OnMain(async () => { await search.ExecuteSelectedIncidentFileCommand(search.IncidentFileList.Single(x => x.IncidentFileId == id.ToString())); return true; });
            Assert.Equal(id, Front<IncidentFileTabbedPageModel>().IncidentFileModel.IncidentFileId);
            // The last HUD call is Dismiss, so the loading overlay closed although the pull
            // failed.
            Assert.Equal("Dismiss", ((Fake<IHudDisplay>)(object)DI.Get<IHudDisplay>()).Calls.Last().Name);
        }

        [Fact]
        public async Task AParticipantFoundByNameIsAssignedToTheIncidentFileButNotForAShortName()
        {
            // The user's role may see the other people (contacts), not edit them: the person stays as it is.
            var file = await NewIncidentFile();

            // Queued for the action sheet the add command shows, which asks what kind of person to
            // add.
            HeadlessDialogs.AnswerActionSheet("Contact");
            await ITrakRoot.OnMain(async () => { await Tab<IncidentFileParticipantListPageModel>(file.TabPageList).ExecuteAddCommand(); return true; });
            var filter = Front<IncidentFileParticipantFilterPageModel>();
            // "Br" has two characters, one short of the three the search needs, so it warns and
            // does not search.
            await RecordsApp.OnMain(() => { filter.FullNameSearchText = "Br"; filter.SearchCommand.Execute(null); });
            Assert.Contains(_app.Toasts.Calls, c => c.Name == "SendToast" && (string)c.Args[2] == NotificationResources.WarningSearchTextMustHaveAtLeastThreeCharacters);
            // FilteredPeople stays null because no search ran.
            Assert.Null(filter.FilteredPeople);

            await RecordsApp.OnMain(() => { filter.FullNameSearchText = "Brooks"; filter.SearchCommand.Execute(null); });
            // The search completes after the command returns, so the result is polled.
            var dana = ITrakApp.Wait(() => filter.FilteredPeople?.SingleOrDefault(x => x.FullName == "Dana Brooks"));
            // Setting SelectedPerson opens the participant's detail page.
            await RecordsApp.OnMain(() => filter.SelectedPerson = dana);
            var participant = Front<IncidentFileParticipantDetailPageModel>();
            await RecordsApp.OnMain(() => participant.PrimaryRoleSelectedCommand.Execute(participant.PrimaryRoleList.Single(x => x.AutoCompleteObjectText == "Witness")));
            Assert.True(await ITrakRoot.OnMain(() => participant.ExecuteSaveCommand()));
            // The file, new until now, is saved as the user leaves it: its participants go with it.
            Assert.True(await ITrakRoot.OnMain(() => file.ExecuteSaveCommand(isTemporary: false)));

            var assigned = Server.Sync.Rows<IncidentFileParticipant>().Single(x => x.IncidentFileGuid == file.IncidentFileModel.IncidentFileId);
            // PersonType.Contact comes from the "Contact" answer given to the first action sheet.
            Assert.Equal((dana.PersonGuid, PersonType.Contact, "Witness"), (assigned.PersonGuid, assigned.PersonType, assigned.PrimaryRole));
        }

        [Fact]
        public async Task TheDailyLogSearchFindsTheLogAndOpensIt()
        {
            var (_, saved) = await NewDailyLog();
            // Closes the daily log's tabs so the dashboard is in front again.
            _app.Root.PopPage();
            var dashboard = Front<DashboardPageModel>();

            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            var searches = Front<SearchesPageModel>();
            await RecordsApp.OnMain(() => searches.OpenDailyLogSearchCommand.Execute(null));
            var search = Front<DailyLogFilterListPageModel>();
            // The range end moves an hour ahead so the log saved moments ago is listed.
            await ITrakRoot.OnMain(async () => { search.CurrentFilters.EndDateTime = DateTime.Now.AddHours(1); await search.ExecuteCloseCommand("Apply"); return true; });

            // Log ids appear as strings in the list, so the saved Guid is compared through
            // ToString.
            var found = search.DailyLogList.Single(x => x.DailyLogId == saved.DailyLogId.ToString());
            await ITrakRoot.OnMain(async () => { await search.ExecuteSelectedDailyLogCommand(found); return true; });
            // The opened log's synopsis matches the saved row, so the right log opened.
            Assert.Equal(saved.Synopsis, Front<DailyLogTabbedPageModel>().DailyLogModel.Synopsis);
        }

        [Fact]
        public async Task ADailyLogFoundBySearchWhosePullFailsStillOpensFromTheDeviceAndClosesTheLoadingOverlay()
        {
            var (_, saved) = await NewDailyLog();
            _app.Root.PopPage();
            var dashboard = Front<DashboardPageModel>();
            await RecordsApp.OnMain(() => dashboard.OpenSearchesCommand.Execute(null));
            await RecordsApp.OnMain(() => Front<SearchesPageModel>().OpenDailyLogSearchCommand.Execute(null));
            var search = Front<DailyLogFilterListPageModel>();
            await ITrakRoot.OnMain(async () => { search.CurrentFilters.EndDateTime = DateTime.Now.AddHours(1); await search.ExecuteCloseCommand("Apply"); return true; });
            // The list item is taken while the server still answers, before its address changes.
            var found = search.DailyLogList.Single(x => x.DailyLogId == saved.DailyLogId.ToString());
            // The server's address now leads where it answers every call with an error.
            _app.Settings.Values["ITrakUrl"] = Server.BaseUrl + "/moved";
            DI.Get<TELRETIA.Mobile.Core.Services.iTrak.DataManagement.ICacheManager>().Reset();

            // The open runs against the failing address and must still complete.
            await ITrakRoot.OnMain(async () => { await search.ExecuteSelectedDailyLogCommand(found); return true; });

            Assert.Equal(saved.Synopsis, Front<DailyLogTabbedPageModel>().DailyLogModel.Synopsis);
            // The last HUD call is Dismiss, so the overlay shown for the failed pull was closed.
            Assert.Equal("Dismiss", ((Fake<IHudDisplay>)(object)DI.Get<IHudDisplay>()).Calls.Last().Name);
        }

        [Fact]
        public async Task APersonTheInformationCameFromIsOfferedAgainFromTheServersSelectionHistory()
        {
            var (dailyLog, _) = await NewDailyLog();
            var infoFroms = Tab<DailyLogInfoFromListPageModel>(dailyLog.TabPageList);
            await RecordsApp.OnMain(() => infoFroms.AddCommand.Execute(null));
            var filter = Front<DailyLogInfoFromFilterPageModel>();
            // The search is awaited on the main looper before the result list is read.
            await ITrakRoot.OnMain(async () => { filter.FullNameSearchText = "Morgan"; await filter.ExecuteSearchCommand(); return true; });
            HeadlessDialogs.AnswerActionSheet(DailyLogInfoFromFilterPageModel.ACTION_ADD);
            await ITrakRoot.OnMain(async () => { await filter.ExecuteSelectedCommand(filter.FilteredInfoFroms.Single(x => x.FullName == "Morgan Lee")); return true; });

            // The daily log's save sends the person and loads the history again from the server.
            await ITrakRoot.OnMain(() => dailyLog.ExecuteSaveCommand(isTemporary: false));
            // Opening add again after the save builds a new filter page.
            await RecordsApp.OnMain(() => infoFroms.AddCommand.Execute(null));


            var history = Front<DailyLogInfoFromFilterPageModel>();
            // A different instance, so its list was loaded anew rather than kept from the first
            // filter.
            Assert.NotSame(filter, history);
            // The person is listed although this filter never ran a search.
            Assert.Contains(history.FilteredInfoFroms, x => x.FullName == "Morgan Lee");
        }
    }

    /// <summary>
    /// Imported with using static, so tests call Front, Tab and Photo unqualified.
    /// </summary>
    static class ITrakPages
    {
        /// <summary>
        /// A picked photo: one white pixel.
        /// </summary>
        public const string Photo = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==";

        /// <summary>
        /// The page model of the page that comes to the front.
        /// </summary>
        public static T Front<T>() where T : class
        {
            // Navigation is posted to the main looper, so the test thread polls until the page in
            // front carries a model of type T.
            ITrakApp.Until(() => FrontPage()?.BindingContext is T);
            return (T)FrontPage().BindingContext;
        }

        /// <summary>
        /// Reads the root's stacks directly, unlike HeadlessScreen.FrontPage. The cast throws
        /// unless the main page is a NavigationPage, which ITrakRoot is.
        /// </summary>
        static Page FrontPage()
        {
            var root = (NavigationPage)FormsApplication.Current.MainPage;
            // With no modal pages, LastOrDefault gives null and the root's current page is used.
            var page = root.Navigation.ModalStack.LastOrDefault() ?? root.CurrentPage;
            // A modal that is itself a navigation page is looked into one level, to its current
            // page.
            return page is NavigationPage navigation ? navigation.CurrentPage : page;
        }

        /// <summary>
        /// The page model of a tab of a tabbed page model.
        /// </summary>
        public static T Tab<T>(IList<Page> tabs) where T : class =>
            tabs.Select(p => p.BindingContext).OfType<T>().Single();
    }

    /// <summary>
    /// The app as its start would leave it for iTrak: the headless Forms platform, the services
    /// registered as the app registers them (settings, credentials, toasts and the HUD as recording
    /// stand-ins for the device's), a root page doing the navigation the app's root does.
    /// </summary>
    sealed class ITrakApp : IDisposable
    {
        /// <summary>
        /// The recording fakes: Calls holds each call's Name and Args, and Values holds what the
        /// fake returns for a member.
        /// </summary>
        public readonly Fake<IApplicationSettings> Settings = Fake<IApplicationSettings>.Create();
        public readonly Fake<IToastService> Toasts = Fake<IToastService>.Create();
        public readonly Fake<ILogger> Log = Fake<ILogger>.Create();
        public readonly ITrakRoot Root;
        /// <summary>
        /// The Guid in "N" format (32 hex digits, no dashes) gives each app its own database file
        /// in the temp folder.
        /// </summary>
        readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"itrak-{Guid.NewGuid():N}.db3");

        public ITrakApp(string serverUrl)
        {
            StartTests.DropTheLastProgramsMainThreadWork();
            // Unlike the database, the host data directory is the same folder for every test.
            Android.App.Application.HostDataDirectory = Path.Combine(Path.GetTempPath(), "itrak-pages-tests");
            // The app head is loaded first, as on the device: Forms registers its renderers.
            GC.KeepAlive(typeof(XamarinForms.CustomControls.Droid.CustomRenderer.CustomSearchBarRenderer));
            // Repeated Init calls swap the platform services and device info. Renderers and the
            // dialog listener are registered only on the first call, so building an app per test
            // is allowed.
            Xamarin.Forms.Forms.Init(Android.App.Application.Context, null);

            // These settings are set before Register, which hands the settings proxy to DI.
            Settings.Values["Product"] = Product.iTrak;
            Settings.Values["ITrakUrl"] = serverUrl;
            Settings.Values["ZenmerelAppVersion"] = new ZenmerelAppVersionInfo();
            Register();

            // Pages and MainPage are created on the main looper. Result blocks until the looper
            // has run the work, so this constructor must not run on the main looper itself.
            Root = ITrakRoot.OnMain(() =>
            {
                var root = new ITrakRoot();
                var app = new FormsApplication { MainPage = root };
                // Resources are filled before the app loads, so the first page's lookups find
                // them.
                Resources.Fill(app.Resources);
                // LoadApplication sets the current application, hands it to HeadlessScreen and
                // sends Start.
                new Activity().Load(app);
                return Task.FromResult(root);
            }).Result;
            // Registers the root under each interface it implements, including
            // IItrakRootNavigation, which ITrakNavigationFactory resolves.
            DI.RegisterInstanceAsImplementedInterfaces(Root);
        }

        void Register()
        {
            DI.RegisterInstance(Settings.Proxy);
            DI.RegisterInstance(Toasts.Proxy);
            DI.RegisterInstance(Log.Proxy);
            // The factory is the DI.Get method group, so each logger request resolves from DI at
            // that moment.
            Logger.LoggerFactory = DI.Get<ILogger>;
            DI.RegisterInstance(Fake<IHudDisplay>.Create().Proxy);
            DI.RegisterInstance(Fake<Common.Mobile.Forms.IApp>.Create().Proxy);
            DI.RegisterInstance(Fake<ICredentialsService>.Create().Proxy);
            DI.RegisterInstance(Fake<IRemoteNotificationService>.Create().Proxy);
            DI.RegisterInstance(Fake<IOidcClientFactory>.Create().Proxy);
            // The connectivity fake reports connected, so the app takes its online paths.
            var connectivity = Fake<IConnectivity>.Create();
            connectivity.Values["IsConnected"] = true;
            DI.RegisterInstance(connectivity.Proxy);
            // Each app's SQLite uses its own file, so tests never share local rows.
            DI.RegisterInstance<ISQLite>(new Sqlite(_dbPath));
            // The singleton mappings give one shared instance; the plain mappings may give a new
            // one for each resolve.
            DI.MapClassToInterfaceSingleton<AuthenticationManager, IAuthenticationManager>();
            DI.MapClassToInterfaceSingleton<OfflineManager, IOfflineManager>();
            DI.MapClassToInterface<DeviceManager, IDeviceManager>();
            DI.RegisterInstance(Fake<IGpsService>.Create().Proxy);
            DI.MapClassToInterface<HttpService, IHttpService>();
            DI.MapClassToInterface<TalroNor.Mobile.Forms.Helpers.XamarinMessagingCenter, IMessagingCenter>();
            DI.MapClassToInterfaceSingleton<DataSyncManager, IDataSyncManager>();
            DI.MapClassToInterfaceSingleton<BackgroundUploadHandler, IDataSyncUploadHandler>();
            // The registered factory returns the DI.Get delegate, so the OIDC factory is resolved
            // each time it is called.
            DI.MapFactoryToInterface<Func<IOidcClientFactory>>(() => DI.Get<IOidcClientFactory>);

            // Each service interface of 010 (TalroNor's for the guard tours, iTrak's) and each model
            // factory of 009 by its class.
            foreach (var (assembly, ns) in new[]
            {
                (typeof(ITrakUserData).Assembly, "TELRETIA.Mobile.Core.Services"),
                (typeof(TalroNor.Mobile.Forms.Factories.iTrak.IIncidentFileModelFactory).Assembly, "TalroNor.Mobile.Forms.Factories"),
            })
            {
                // For each interface in the namespace prefix, the loop looks for a concrete class
                // named like it without its first letter (ICacheManager gives CacheManager) that
                // implements it. Interfaces with no such class stay unregistered. StartsWith also
                // takes in sub-namespaces. If two classes match, the first in GetTypes order wins.
                var types = assembly.GetTypes();
                foreach (var contract in types.Where(t => t.IsInterface && t.Namespace?.StartsWith(ns) == true))
                {
                    var implementation = types.FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.Namespace?.StartsWith(ns) == true
                                                                   && t.Name == contract.Name.Substring(1) && contract.IsAssignableFrom(t));
                    // The generic arguments are class then interface, as in the direct
                    // MapClassToInterfaceSingleton calls above; Invoke takes no target and no
                    // arguments because the method is static with no parameters.
                    if (implementation != null)
                        typeof(DI).GetMethod(nameof(DI.MapClassToInterfaceSingleton)).MakeGenericMethod(implementation, contract).Invoke(null, null);
                }
            }
            // Resolved after the loop, so it is the singleton the loop mapped; the two
            // registrations below hand out that same instance.
            var cacheManager = DI.Get<TELRETIA.Mobile.Core.Services.iTrak.DataManagement.ICacheManager>();
            DI.RegisterInstance<TELRETIA.Mobile.Core.Services.DataManagement.ICacheManagerBase>(cacheManager);
            DI.RegisterInstance<Common.Mobile.Core.Services.DataManagement.ICacheCompletionHandler>(cacheManager);

            // The page models' factories resolve through DI again (other tests point them elsewhere).
            StartTests.PageModelFactoriesFromDI();
            // These static factories are DI.Get method groups, so each page model resolves the
            // current registration when it asks.
            TalroNor.Mobile.Forms.Base.BasePageModel.AuthenticationManagerFactory = DI.Get<IAuthenticationManager>;
            TalroNor.Mobile.Forms.Base.BasePageModel.DataSyncManagerFactory = DI.Get<IDataSyncManager>;
            ITrakBasePageModel.ITrakNavigationFactory = DI.Get<IItrakRootNavigation>;
            ITrakBasePageModel.UserPermissionDataFactory = DI.Get<TELRETIA.Mobile.Core.Services.iTrak.IUserPermissionData>;
            ITrakBasePageModel.UserDataFactory = DI.Get<ITrakUserData>;
        }

        /// <summary>
        /// ResolvePageModel returns a page whose binding context is the model; Result blocks the
        /// test thread until the main looper has run it.
        /// </summary>
        public T Resolve<T>(object data = null) where T : BasePageModel =>
            ITrakRoot.OnMain(() => Task.FromResult((T)BasePageModel.ResolvePageModel<T>(data).BindingContext)).Result;

        /// <summary>
        /// The login as the user runs it, refused by the licence check; then its licensed branch:
        /// the session, the cache and the dashboard it leaves.
        /// </summary>
        public async Task<DashboardPageModel> LogInBehindTheLicenceCheck(string userName, string password)
        {
            var login = Resolve<LoginPageModel>();
            // Subscribed, with cancel queued, before the login, so the refusal alert is caught and
            // closed.
            var refused = NextAlert();
            await ITrakRoot.OnMain(async () =>
            {
                login.Username = userName;
                login.Password = password;
                await login.ExecuteLoginCommand();
                return true;
            });
            // Waits for the refusal alert before running the branch the check skipped.
            await refused;

            await RunTheLicensedBranch(login, userName, password);

            // The dashboard arrives through posted navigation, so the front page is polled for its
            // model.
            Until(() => HeadlessScreen.FrontPage?.BindingContext is DashboardPageModel);
            return (DashboardPageModel)HeadlessScreen.FrontPage.BindingContext;
        }

        /// <summary>
        /// For a login the licence check refused: its licensed branch (ProcessAuthenticateAsync)
        /// run on the server's own authenticate replies, the iTrak one and the guard-tour one.
        /// </summary>
        public static async Task RunTheLicensedBranch(LoginPageModel login, string userName, string password)
        {
            var userData = DI.Get<ITrakUserData>();
            var request = new AuthenticateRequest { Username = userName, Password = password, Domain = string.Empty };
            // The iTrak login goes to the server through the registered user-data service.
            var reply = await userData.Login(request);
            // The guard-tour login runs only when the first result carries guard-tour settings
            // that report one; otherwise null is passed on.
            var guardTour = reply.Results[0].GuardTourSettings?.HasGuardTour == true
                ? await userData.LoginGuardTourAsync(request, reply.Results[0].GuardTourSettings.GuardTourWebApiUrl)
                : null;

            // The method is private, so it is found by name; if none has this name, GetMethod
            // returns null and Invoke throws.
            var process = typeof(LoginPageModel).GetMethod("ProcessAuthenticateAsync", BindingFlags.NonPublic | BindingFlags.Instance);
            // Invoked on the main looper, where the page model's work runs; the returned object is
            // cast to Task and awaited.
            await ITrakRoot.OnMain(async () => { await (Task)process.Invoke(login, new object[] { reply, guardTour, true, true }); return true; });
        }

        /// <summary>
        /// The next alert shown, answered with accept (or cancel).
        /// </summary>
        public static Task<AlertArguments> NextAlert(bool accept = false)
        {
            // Continuations run asynchronously, so the awaiting test does not resume inside the
            // Shown handler on the main looper.
            var shown = new TaskCompletionSource<AlertArguments>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Ignores action sheets and prompts; it unsubscribes at the first alert, so later
            // alerts leave it alone.
            void OnShown(object dialog)
            {
                if (dialog is AlertArguments alert)
                {
                    HeadlessDialogs.Shown -= OnShown;
                    shown.TrySetResult(alert);
                }
            }
            // The handler is attached before the answer is queued. An alert already waiting is
            // answered at once, but its Shown was raised earlier, so the task only sees an alert
            // shown from now on.
            HeadlessDialogs.Shown += OnShown;
            HeadlessDialogs.AnswerAlert(accept);
            // WaitAsync fails the task with a TimeoutException if no alert shows within 60
            // seconds.
            return shown.Task.WaitAsync(TimeSpan.FromSeconds(60));
        }

        /// <summary>
        /// Polls until the value is non-null and returns that same value, under Until's 20-second
        /// limit.
        /// </summary>
        public static T Wait<T>(Func<T> value) where T : class
        {
            T result = null;
            Until(() => (result = value()) != null);
            return result;
        }

        /// <summary>
        /// Checks the condition on the calling thread every 20 ms. A condition already true never
        /// fails; otherwise the assertion fails with "timed out" once the deadline passes, after
        /// about 1000 polls for the default 20 seconds.
        /// </summary>
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // Writes the first argument of each logged call to the console.
            foreach (var call in Log.Calls)
                Console.WriteLine("LOGGED: " + call.Args[0]);
            // The upload handler listens to the upload service until disposed: left, it would
            // take a later test's upload messages against this test's storage.
            StartTests.DisposeTheUploadHandler();
            // Clears sqlite-net's pooled connections, so the next test opens its own database file
            // fresh.
            SQLiteAsyncConnection.ResetPool();
        }

        /// <summary>
        /// Exposes the protected LoadApplication so the app can be loaded from outside an
        /// activity's lifecycle.
        /// </summary>
        class Activity : FormsAppCompatActivity
        {
            public void Load(FormsApplication application) => LoadApplication(application);
        }

    }

    /// <summary>
    /// The application resources the iTrak pages look up (App.xaml, which defines them, is the
    /// app's): plain styles, colours, sizes and the converters they bind through.
    /// </summary>
    static class Resources
    {
        /// <summary>
        /// Wraps a function of value and parameter; ConvertBack returns the value unchanged.
        /// </summary>
        class Converter : IValueConverter
        {
            readonly Func<object, object, object> _convert;
            public Converter(Func<object, object, object> convert) => _convert = convert;
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => _convert(value, parameter);
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
        }

        /// <summary>
        /// Null becomes an empty string, so null, empty and whitespace all count as no text.
        /// </summary>
        static bool HasText(object value) => !string.IsNullOrWhiteSpace(value?.ToString());

        public static void Fill(ResourceDictionary resources)
        {
            // Gives true unless the value is the boolean true, so null gives true.
            resources["Negate"] = new Converter((v, p) => !(v is bool b && b));
            // Null counts as 0 and gives true; a string such as "5" is parsed and gives false;
            // text that is not a number makes Convert.ToInt32 throw.
            resources["IsZeroOrLess"] = new Converter((v, p) => System.Convert.ToInt32(v ?? 0) <= 0);
            resources["HasContent"] = new Converter((v, p) => HasText(v));
            // Without a parameter, "a" gives false and "" gives true; a "false" parameter turns
            // this around, so "a" gives true.
            resources["NullOrWhiteSpace"] = new Converter((v, p) => HasText(v) == (p?.ToString() == "false"));
            // Both keys hold the same converter instance.
            resources["IsStringNullOrWhitespaceConverter"] = resources["NullOrWhiteSpace"];
            // True gives an 85-unit row; anything else gives a zero-height row.
            resources["BooleanToGridLength"] = new Converter((v, p) => v is bool b && b ? new GridLength(85) : new GridLength(0));
            // These converters pass the value through unchanged.
            foreach (var key in new[] { "ShortenText", "Replace", "BytesToMegabytes", "OnlyNumbers", "PhoneNumberFormat" })
                resources[key] = new Converter((v, p) => v);
            // These converters give null, so the bound property gets no style.
            foreach (var key in new[] { "CalledStatusToStyle", "DigitalMediaToStyle" })
                resources[key] = new Converter((v, p) => null);
            resources["StandardCornerRadius"] = 5f;
            foreach (var key in new[] { "DefaultMargin", "LabelMargin" })
                resources[key] = new Thickness(5);
            // Each icon key maps to its own name as text.
            foreach (var key in new[] { "FaTimes", "FaPlus", "FaMinus", "FaUser", "FaLock", "FaCopyright", "FaArrowDown", "FaArrowUp", "FaArrowCircleDown", "FaCheck", "FaExclamation" })
                resources[key] = key;
            foreach (var key in new[] { "MelberelLtGrayColor", "MelberelGrayColor", "MelberelBrownColor", "MelberelOxideColor", "MelberelOrangeColor",
                         "MelberelYellowColor", "MenuItemsBackgroundColor", "DarkBackgroundColor", "OfflineTextColor", "LightBackgroundColor",
                         "LightGrayTextColor", "PrimaryButtonBackgroundColor", "IsCompletedStatus" })
                resources[key] = Color.Gray;
            // Styles with no setters, so every lookup resolves but changes nothing.
            foreach (var key in new[] { "FieldSeparator", "EntryFieldLabel", "EntryLabel", "NoRecordsFoundLabel", "CardBodyLabel", "CardTitleLabel",
                         "EntryField", "SearchButton", "PrimaryButton", "DeleteButton", "FontAwesomeLabel", "RequiredIndicatorLabel",
                         "MediumSizeLabel", "SortFrame", "SortLayout", "FaSortIconLabel", "FaSortIconText", "StaticInfoMicroLabel",
                         "InfoMicroLabel", "LabelLink", "TextOverLogo", "EditorFrame", "RemovedLabel", "FaLabelDigitalMedia",
                         "FaLabelStatus", "FaDownloadIconLabel", "LogoImage", "PrintLabel", "PrintDoubleMarginLabel", "DateTimeRangeDatePicker",
                         "DateTimeRangeTimePicker", "RadioButtonLabel", "DashboardLabel", "MenuImage", "StackButton" })
                resources[key] = new Style(typeof(VisualElement));
        }
    }

    /// <summary>
    /// The root page: a navigation page doing what the app's root container does for iTrak
    /// (pushes on the main thread, modal pushes awaited, the dashboard after a login).
    /// </summary>
    sealed class ITrakRoot : NavigationPage, IItrakRootNavigation
    {
        /// <summary>
        /// A NavigationPage needs a root page; this blank page is also where GoToMainDashboard pops
        /// to.
        /// </summary>
        public ITrakRoot() : base(new ContentPage { Title = "blank" })
        {
        }

        /// <summary>
        /// Posts the work to the main looper and returns a task carrying its result or its
        /// exception. Continuations run asynchronously, so a caller awaiting it does not resume
        /// inline on the main looper.
        /// </summary>
        public static Task<T> OnMain<T>(Func<Task<T>> work)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    done.SetResult(await work());
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }

        /// <summary>
        /// The root is its own detail page.
        /// </summary>
        public Page Detail => this;
        public IReadOnlyList<Page> NavigationStack => Navigation.NavigationStack;
        public IReadOnlyList<Page> ModalStack => Navigation.ModalStack;
        public void Init(object data) { }
        public Task GoToFirstLaunchPage() => Task.CompletedTask;
        public Task GoToUrlSetup(UrlSetupPageOptions options = null) => Task.CompletedTask;
        public Task GoToPrirotixLogin(object state = null) => Task.CompletedTask;
        public Task GoToPrirotixDashboard(object state = null) => Task.CompletedTask;
        public Task UnloadPrirotixPage() => Task.CompletedTask;
        public void SetPrirotixPageToNull() { }
        public Task GoToUploads() => Task.CompletedTask;
        public Task GoToWatchedList(object subjectDetails) => Task.CompletedTask;

        /// <summary>
        /// Pushed as a modal page, like the other modal pushes here.
        /// </summary>
        public Task GoToLogin(object state = null) =>
            PushModalPageAsync(BasePageModel.ResolvePageModel<LoginPageModel>(state));

        /// <summary>
        /// Each modal is popped and awaited in turn, then the stack pops to the root and a new
        /// dashboard is pushed. PushPage only posts the push, so this returns before the dashboard
        /// shows.
        /// </summary>
        public async Task GoToMainDashboard(object state = null)
        {
            while (Navigation.ModalStack.Count > 0)
                await PopModalPageAsync();
            await OnMain(async () => { await PopToRootAsync(); PushPage(BasePageModel.ResolvePageModel<DashboardPageModel>(state)); return true; });
        }

        /// <summary>
        /// The page gets the items it will list.
        /// </summary>
        public IAutoCompleteListPage CreateAutoCompleteListPage(params AutoCompleteObject[] items) => new AutoCompleteListPage(items);

        /// <summary>
        /// Posted without waiting, so callers poll, as Front does, for the page to show.
        /// </summary>
        public void PushPage(Page page) => Device.BeginInvokeOnMainThread(async () => await PushAsync(page));

        /// <summary>
        /// Also only posted; the page leaves after the call returns.
        /// </summary>
        public void PopPage() => Device.BeginInvokeOnMainThread(async () => await PopAsync());

        /// <summary>
        /// Walks the target back through PreviousPageModel until a model with a page on either
        /// stack is found; if none is, nothing moves. It then pops every modal and pops until the
        /// current page's model is the target. When the page it pops belongs to currentPageModel
        /// and state is given, the previous model's ReverseInit gets the state first. Example:
        /// stack blank, A, B, C with target B pops C once.
        /// </summary>
        public async Task PopToPageModelAsync(BasePageModel currentPageModel, BasePageModel targetPageModel, object state = null)
        {
            while (targetPageModel != null && !Navigation.NavigationStack.Concat(Navigation.ModalStack).Any(p => p.BindingContext == targetPageModel))
                targetPageModel = targetPageModel.PreviousPageModel;
            if (targetPageModel == null)
                return;
            while (Navigation.ModalStack.Count > 0)
                await PopModalPageAsync();
            while (CurrentPage?.BindingContext != targetPageModel)
            {
                if (CurrentPage?.BindingContext == currentPageModel && state != null)
                    currentPageModel?.PreviousPageModel?.ReverseInit(state);
                await OnMain(async () => { await PopAsync(); return true; });
            }
        }

        /// <summary>
        /// The page type is resolved from DI.
        /// </summary>
        public Task PushModalPageAsync<TPage>() where TPage : Page => PushModalPageAsync(DI.Get<TPage>());

        /// <summary>
        /// The modal push runs on the main looper and is awaited there.
        /// </summary>
        public Task PushModalPageAsync(Page page) => OnMain(async () => { await Navigation.PushModalAsync(page); return true; });

        /// <summary>
        /// Returns null when no modal is shown, without calling PopModalAsync on an empty stack.
        /// </summary>
        public Task<Page> PopModalPageAsync() =>
            OnMain(async () => Navigation.ModalStack.Count > 0 ? await Navigation.PopModalAsync() : null);
    }
}
