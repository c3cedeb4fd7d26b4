/*
 * Drives the operations page models end to end, each test on a fresh instance that signs in over
 * HTTP, opens a new SQLite file and fills the shared DI container and static session before any
 * page model is resolved. A test resolves a list page model, calls its commands or sets its
 * properties, and waits on the host's recorded navigation pushes to reach the next page model. It
 * then checks rows the server's sync store received, toasts and alerts sent through the host, and
 * the state of the page models themselves. The DI registrations, the session values and the static
 * factories on BasePageModel are process-wide, so the constructor sets all of them again for every
 * test. Dispose stops the server and closes and deletes the database file, so the page refreshes a
 * test starts must end before the test returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Interfaces;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Core.Models;
using Common.Mobile.Forms.Controls;
using Common.Mobile.Resources;
using Melberel.DataSync.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;
using Stubs.Server;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Factories.TalroNor;
using TalroNor.Mobile.Forms.PageModels;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.GuardTour;
using Xamarin.Forms;
using Xunit;
using BasePageModel = Common.Mobile.Forms.Base.BasePageModel;
using MobileLogin = TELRETIA.Dto.MobileLogin;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TalroNor.Mobile.Tests
{
    // 009's operations pages (daily events, BOLOs, pass-down log, dispatch, guard tours, safety
    // timer, alert buttons): each job run through its page models as the app joins them, against
    // the server stand-in and the device's SQLite database, then the rules those page models hold.
    [Collection("Android platform")]
    public class TalroNorOperationsTests : IDisposable
    {
        /// <summary>
        /// Prefix for collection names in the server's Store, as in T + "Bolo" or T +
        /// "GuardTourModel", used wherever tests seed or read those collections.
        /// </summary>
        const string T = "TalroNor/";

        /// <summary>
        /// Supplies the settings, connectivity, navigation, toast, hud and device-manager proxies;
        /// the helpers read its recorded Calls to find pushed pages and shown messages.
        /// </summary>
        readonly FormsHost _host = new FormsHost();
        /// <summary>
        /// Tests seed rows through its Store and Sync members and read synced rows back through
        /// ServerRows; its BaseUrl goes into settings before sign-in.
        /// </summary>
        readonly ServerStandIn _server = ServerStandIn.Start(0);
        /// <summary>
        /// A new GUID (format "N", 32 hex digits with no dashes) per instance, so each test works
        /// on its own file; Dispose deletes it.
        /// </summary>
        readonly string _dbPath = Path.Combine(Path.GetTempPath(), $"operations-{Guid.NewGuid():N}.db3");
        /// <summary>
        /// Registered in DI in the constructor, so every page model resolved in this test gets
        /// these proxies.
        /// </summary>
        readonly Fake<IOfflineManager> _offline = Fake<IOfflineManager>.Create();
        readonly Fake<INfcTagReader> _nfc = Fake<INfcTagReader>.Create();
        readonly DataClient _client;
        /// <summary>
        /// Filled by SignIn; the permission and user-data handlers read it only when they are
        /// called, so they are set up before they are first used.
        /// </summary>
        readonly MobileLogin _login;

        /// <summary>
        /// Order matters here: resources and the server address come first, the offline tables
        /// exist before the sign-in rows go in, and everything is in DI before a test resolves a
        /// page model.
        /// </summary>
        public TalroNorOperationsTests()
        {
            UseResources();
            // The data client reads the server address from this setting; one test later points it
            // at a path where every call fails.
            _host.Settings.Values["TalroNorUrl"] = _server.BaseUrl;
            // The MobileLogin returned here seeds the offline database, the session and the group
            // lists the permission handler returns.
            _login = SignIn("jsmith", "Patrol#1");

            var authentication = Fake<IAuthenticationManager>.Create();
            // Reports the user as signed in to the data client and to anything that resolves the
            // manager from DI.
            authentication.Values["IsAuthenticated"] = true;
            var permissions = Fake<IUserPermissionData>.Create();
            // Every role permission check answers creator, writer and reader, so no page hides or
            // disables an action for lack of rights.
            permissions.Handlers["GetUserRolePermission"] = args => new Permission { IsCreator = true, IsWriter = true, IsReader = true };
            permissions.Handlers["UserBelongsToAGroupWithReadPermission"] = args => true;
            permissions.Handlers["UserBelongsToAGroupWithCreatePermission"] = args => true;
            permissions.Handlers["UserBelongsToAGroupWithAnyPermission"] = args => true;
            // Returns the signed-in user's own groups, the same rows inserted into the offline
            // database below.
            permissions.Handlers["GetUserGroupsWithReadPermission"] = args => _login.Groups;
            var device = Fake<IDeviceManager>.Create();
            var granted = Fake<Xamarin.Essentials.Interfaces.IPermissions>.Create();
            // Runtime permission checks always answer Granted, and the static PermissionsFactory
            // hands this proxy to every page model built afterwards.
            granted.Handlers["CheckStatusAsync"] = args => Task.FromResult(Xamarin.Essentials.PermissionStatus.Granted);
            BasePageModel.PermissionsFactory = () => granted.Proxy;

            // Built over a Sqlite at _dbPath; the same OfflineDB connection is used below for
            // seeding and is closed in Dispose.
            _client = new DataClient(new HttpService(), _host.Settings.Proxy, Fake<ICredentialsService>.Create().Proxy, device.Proxy,
                new Sqlite(_dbPath), authentication.Proxy, () => null);
            var syncManager = new DataSyncManager();
            var cache = new CacheManager(_client, _host.Settings.Proxy, _host.Connectivity.Proxy, syncManager,
                Fake<IDataSyncUploadHandler>.Create().Proxy, permissions.Proxy);
            // The tables must exist before the login, user and group rows are inserted below.
            cache.CreateOfflineTables();
            cache.ResetCacheStatus();
            // The authentication mode, login, current user and groups are the rows a device keeps
            // after signing in.
            _client.OfflineDB.Insert(new AuthenticationSettingsModel { AuthenticationMode = "DB" });
            _client.OfflineDB.Insert(_login);
            // CurrentUser carries only the id; Value throws if the login came back without a user
            // id.
            _client.OfflineDB.Insert(new CurrentUser { Id = _login.CurrentUser.Id.Value });
            _client.OfflineDB.InsertAll(_login.Groups);
            // Runs after the login, current user and group rows are in place, and before the sync
            // tables are created.
            cache.SetDataSyncUserPermissions();
            cache.CreateOfflineSyncTables();

            // Static session state shared by every page model; each instance sets it again from
            // its own login.
            ZenmerelMobileSession.LoggedInUser = _login.CurrentUser;
            ZenmerelMobileSession.LoginData = _login;
            // Only key -1 is present, with format "M/d/yyyy HH:mm", so a time such as 13:05 on 2
            // January 2024 shows as "1/2/2024 13:05".
            ZenmerelMobileSession.GroupDateTimeFormatDict = new Dictionary<int, string> { [-1] = "M/d/yyyy HH:mm" };

            // Instances registered here are handed out as they are; MapClassToInterface builds a
            // new object for each resolve, while the Singleton form shares one, as with BoloData,
            // which the push test reads back through DI.Get after the handler has stored into it.
            DI.RegisterInstance<IDataClient>(_client);
            DI.RegisterInstance<ICacheManager>(cache);
            DI.RegisterInstance<IDataSyncManager>(syncManager);
            DI.RegisterInstance(authentication.Proxy);
            DI.RegisterInstance(permissions.Proxy);
            DI.RegisterInstance(_offline.Proxy);
            DI.RegisterInstance(_host.Settings.Proxy);
            DI.RegisterInstance(_host.Connectivity.Proxy);
            DI.RegisterInstance(_host.DeviceManager.Proxy);
            DI.RegisterInstance(_host.Toasts.Proxy);
            DI.RegisterInstance(_host.Hud.Proxy);
            DI.RegisterInstance(_nfc.Proxy);
            DI.RegisterInstance(Fake<ILocationManager>.Create().Proxy);
            DI.RegisterInstance(Fake<IBluetoothBeacon>.Create().Proxy);
            DI.RegisterInstance(Fake<ILocalNotification>.Create().Proxy);
            DI.RegisterInstance(Fake<ILogger>.Create().Proxy);
            DI.RegisterInstance(Fake<ITalroNorRootNavigation>.Create().Proxy);
            var reportMisc = Fake<IReportMiscData>.Create();
            // All four pull-operation getters return empty arrays, so report, contact, vehicle and
            // property pulls schedule nothing.
            foreach (var pulls in new[] { "GetReportPullOperations", "GetContactPullOperations", "GetVehiclePullOperations", "GetPropertyPullOperations" })
                reportMisc.Handlers[pulls] = args => new Melberel.DataSync.Core.PullOperation[0];
            DI.RegisterInstance(reportMisc.Proxy);
            DI.MapClassToInterface<ReportUserData, IReportUserData>();
            DI.MapClassToInterface<IncidentTypeData, IIncidentTypeData>();
            DI.MapClassToInterface<FieldDefFieldData, IFieldDefFieldData>();
            DI.MapClassToInterface<SystemSettingsData, ISystemSettingsData>();
            DI.MapClassToInterface<GroupData, IGroupData>();
            var userData = Fake<IUserData>.Create();
            // GetUser returns the signed-in user and GetModuleName echoes its first argument as
            // text.
            userData.Handlers["GetUser"] = args => _login.CurrentUser;
            userData.Handlers["GetModuleName"] = args => args[0].ToString();
            // Every user id resolves to this one full name, which is why the note test expects it
            // as the note's officer.
            userData.Handlers["GetUserFullNameById"] = args => "Jordan Smith";
            // A real UserData over the same cache and client, used only to carry the safety-check
            // timer save through to the server.
            var users = new UserData(cache, _client, _host.Toasts.Proxy, device.Proxy, Fake<IGpsService>.Create().Proxy, Fake<IMessagingCenter>.Create().Proxy);
            // Passes the first argument on as an int, so the timer rows the safety-check test
            // counts reach the server's store.
            userData.Handlers["SaveMobileSafetyCheckOfficerTimer"] = args => users.SaveMobileSafetyCheckOfficerTimer((int)args[0]);
            DI.RegisterInstance(userData.Proxy);
            DI.MapClassToInterface<DictionaryData, IDictionaryData>();
            DI.MapClassToInterface<LocationData, ILocationData>();
            DI.MapClassToInterface<CaseReportData, ICaseReportData>();
            // A single GuardTourData is shared by the tour list, tour and checkpoint page models
            // resolved in one test.
            DI.MapClassToInterfaceSingleton<GuardTourData, IGuardTourData>();
            DI.MapClassToInterface<GuardTourOfficerData, IGuardTourOfficerData>();
            // Resolving IBarcodeScanner builds the scanner page model that Scan waits to see
            // pushed.
            DI.MapClassToInterface<BarcodeScanPageModel, IBarcodeScanner>();
            // Every Push call goes through this proxy and is recorded, which Pushed and PushedPage
            // search.
            DI.RegisterInstance(_host.Navigation.Proxy);
            DI.MapClassToInterfaceSingleton<DailyEventData, IDailyEventData>();
            DI.MapClassToInterface<PassDownLogData, IPassDownLogData>();
            DI.MapClassToInterface<DailyEventModelFactory, IDailyEventModelFactory>();
            DI.MapClassToInterface<PassDownLogModelFactory, IPassDownLogModelFactory>();
            DI.MapClassToInterface<CaseReportModelFactory, ICaseReportModelFactory>();
            DI.MapClassToInterfaceSingleton<DispatchCallInfoData, IDispatchCallInfoData>();
            DI.MapClassToInterface<DispatchCallInfoFactory, IDispatchCallInfoFactory>();
            DI.RegisterInstance(Fake<IContactData>.Create().Proxy);
            DI.MapClassToInterfaceSingleton<BoloData, IBoloData>();
            DI.MapClassToInterface<BoloModelFactory, IBoloModelFactory>();
            DI.MapClassToInterface<SubReportTypeData, ISubReportTypeData>();
            DI.MapClassToInterface<ReportData, IReportData>();
            DI.MapClassToInterface<DispositionData, IDispositionData>();
            DI.RegisterInstance(Fake<IContactModelFactory>.Create().Proxy);
            DI.RegisterInstance(Fake<IVehicleModelFactory>.Create().Proxy);
            DI.RegisterInstance(Fake<IPropertyModelFactory>.Create().Proxy);
            DI.RegisterInstance(Fake<IOrientationService>.Create().Proxy);

            // What the sign-in's reference data load stores: the group's modules and its officers.
            _client.OfflineDB.InsertAll(new object[]
            {
                new GroupModule { Id = 1, GroupId = 1, ModuleId = (int)ZenmerelModuleType.DailyEvent },
                new User { Id = 2, fk_Person = 2, User1 = "apatel" },
                new Person { Id = 2, FirstName = "Asha", LastName = "Patel" },
                new DailyEventBackupOfficerGroup { UserId = 2, GroupId = 1 },
                new DictionaryRowSQLite { Name = "ActivityType", Id = 5, Value = "Foot patrol" }
            });
        }

        /// <summary>
        /// Runs after each test; the connection is closed before File.Delete so no open handle is
        /// left on the file when it is removed.
        /// </summary>
        public void Dispose()
        {
            _server.Dispose();
            _client.OfflineDB.Close();
            File.Delete(_dbPath);
        }

        // ---- guard tours ----

        [Fact]
        public async Task AnAssignedTourIsStartedAndItsCheckpointIsScannedWithItsOwnBarcode()
        {
            // The tabbed list carries my tours on tab 0 and unassigned tours on tab 1, each a
            // page's BindingContext.
            var tours = await Resolve<GuardTourListTabbedPageModel>();
            var mine = (GuardTourListMyToursPageModel)tours.TabList[0].BindingContext;
            var unassigned = (GuardTourListUnassignedToursPageModel)tours.TabList[1].BindingContext;
            Assert.Equal("North loop", Assert.Single(mine.GuardTourList).Title);
            Assert.Empty(unassigned.GuardTourList);

            // Selecting a tour pushes the tour page; Pushed waits until its page model shows up in
            // the navigation calls.
            await mine.ExecuteTourSelectedCommand(mine.GuardTourList[0]);
            var tour = await Pushed<GuardTourTabbedPageModel>();
            Assert.False(tour.TourIsStarted);

            // Starting the tour returns true and syncs a patrol row whose status is InProgress to
            // the server.
            Assert.True(await tour.ExecuteStartTourCommand());
            Assert.Contains(ServerRows<GuardTourPatrol>(), p => p.GuardPatrolStatusId == (byte)GuardTourPatrolStatus.InProgress);

            // Tab 1 of the tour page holds the checkpoints.
            var checkpoints = (GuardTourCheckpointPageModel)tour.TabList[1].BindingContext;
            // Called with no checkpoint, so the scanned "GATE-7" itself chooses the checkpoint it
            // belongs to, here Main Gate.
            await Scan(checkpoints.AcknowledgeCheckpointWithBarcode(), "GATE-7");

            var stored = ServerRows<GuardTourPatrolCheckpoint>().Single(c => c.IsCompleted);
            Assert.Equal(("Main Gate", TechnologyType.Barcode), (stored.Name, stored.AcknowledgedTechnology));
            // The tour's other checkpoints still to do, the tour goes on.
            Assert.Equal(3, checkpoints.Pending);
            Assert.Contains(ServerRows<GuardTourPatrol>(), p => p.GuardPatrolStatusId == (byte)GuardTourPatrolStatus.InProgress);
        }

        /// <summary>
        /// Two barcodes are refused, one belonging to another checkpoint and one belonging to none,
        /// then a beacon acknowledgement fails until the right beacon is in range.
        /// </summary>
        [Fact]
        public async Task ACheckpointIsAcknowledgedOnlyWithItsOwnBarcodeOrItsOwnBeaconInRange()
        {
            // The beacon setting goes in before the tour starts, so the pages that open afterwards
            // read it as enabled.
            _client.OfflineDB.Insert(new Datum { pk_Data = 8, DataType = "EnableBeacon", Data = "true" });
            // The server holds exactly one beacon; its ProximityUid is what the beacons in range
            // report below.
            var beacon = _server.Store.All<LocationBeacon>(T + "LocationBeacon").Single();
            var checkpoints = await StartedTour();
            var gate = checkpoints.AllCheckpoints.Single(c => c.Name == "Main Gate");
            var dock = checkpoints.AllCheckpoints.Single(c => c.Name == "Loading Dock");

            // Main Gate is passed in, but "DOCK-2" is another checkpoint's code, so the scan is
            // refused with a warning.
            await Scan(checkpoints.AcknowledgeCheckpointWithBarcode(gate), "DOCK-2");
            // "NOPE-1" matches no checkpoint of the tour and gets the same warning.
            await Scan(checkpoints.AcknowledgeCheckpointWithBarcode(), "NOPE-1");

            var bluetooth = Fake<IBluetoothBeacon>.Create();
            bluetooth.Values["BluetoothEnabled"] = true;
            // This beacon carries 1 and 3 after the uid, which does not satisfy the dock's
            // acknowledgement; the one added later with 1 and 2 does.
            var inRange = new System.Collections.ObjectModel.ObservableCollection<MobileBeacon> { new MobileBeacon(beacon.ProximityUid.Value, 1, 3, default) };
            bluetooth.Handlers["GetBeaconsInRangeList"] = args => inRange;
            DI.RegisterInstance(bluetooth.Proxy);
            // Resolved after the new bluetooth proxy is registered, so that proxy is the one in DI
            // when this page model is built; the original parent is passed so it sits under the
            // same tour.
            var checkpointsNearBeacons = (GuardTourCheckpointPageModel)BasePageModel.ResolvePageModel<GuardTourCheckpointPageModel>(null, checkpoints.Parent as BasePageModel).BindingContext;
            await checkpointsNearBeacons.AcknowledgeCheckpointWithBeacon(dock, bypassConfirmationPopup: true);

            // TakeLast(3) keeps order, so the two barcode warnings must come before the
            // out-of-range error.
            Assert.Equal(new[] { NotificationResources.WarningBarcodeIsNotPartOfTour, NotificationResources.WarningBarcodeIsNotPartOfTour, NotificationResources.ErrorCheckpointNotInRange },
                Toasts().TakeLast(3));
            Assert.DoesNotContain(ServerRows<GuardTourPatrolCheckpoint>(), c => c.IsCompleted);

            // With the second beacon also in the observed list, the same call now completes the
            // dock with Beacon as its technology.
            inRange.Add(new MobileBeacon(beacon.ProximityUid.Value, 1, 2, default));
            await checkpointsNearBeacons.AcknowledgeCheckpointWithBeacon(dock, bypassConfirmationPopup: true);
            Assert.Equal(TechnologyType.Beacon, ServerRows<GuardTourPatrolCheckpoint>().Single(c => c.IsCompleted).AcknowledgedTechnology);
        }

        /// <summary>
        /// An empty note is refused, a typed note is stored and listed, and a status change added
        /// on the server appears after a sync.
        /// </summary>
        [Fact]
        public async Task ANoteIsAddedToTheRunningTourAndStatusChangesReportedByTheServerAreShown()
        {
            var checkpoints = await StartedTour();
            var tour = (GuardTourTabbedPageModel)checkpoints.Parent;
            var notes = (GuardTourNotePageModel)tour.TabList[2].BindingContext;

            // NoteEditor is still empty, so the command only shows the prompt and stores nothing.
            await notes.ExecuteAddNoteCommand();
            Assert.Equal("Please enter a note", Toasts().Last());

            notes.NoteEditor = "Side door left open";
            await notes.ExecuteAddNoteCommand();

            Assert.Equal("Side door left open", ServerRows<GuardTourScheduleNote>().Single().Note);
            Assert.Equal(("Side door left open", "Jordan Smith"), (notes.NoteList.Single().Note, notes.NoteList.Single().Officer));

            // A Missed status for schedule 40 is put in the server's store; the tour's Sync pulls
            // it and pushes the notification page.
            _server.Store.Add(T + "GuardTourStatusNotification", new { GuardTourScheduleId = 40, TourTitle = "North loop", Status = "Missed", StatusChangedBy = "Asha Patel", StatusDateTime = DateTime.UtcNow });
            await tour.Sync();
            Assert.Equal("Missed", (await Pushed<GuardTourStatusNotificationPageModel>()).StatusNotifications.Single().Status);
        }

        /// <summary>
        /// The Library checkpoint has a required form with a "Lock state" text field, referred to
        /// below as field 701.
        /// </summary>
        [Fact]
        public async Task ACheckpointsRequiredFormIsFilledInBeforeTheCheckpointCanBeAcknowledged()
        {
            var checkpoints = await StartedTour();
            // Setting the selection on Library is enough to push the form list, as that checkpoint
            // has a required form.
            checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Library");
            var forms = await Pushed<DynamicFormListPageModel>();
            Assert.False(forms.AllRequiredFormsCompleted);

            forms.SelectedLocationDynamicFormModel = forms.LocationDynamicFormModels.Single();
            var form = await Pushed<DynamicFormDetailPageModel>();
            // The required text is still empty, so the save shows an alert naming the field and
            // syncs no form data.
            await form.ExecuteSaveCommand();
            Assert.Contains("Lock state", (string)_host.Toasts.Calls.Last(c => c.Name == "SendAlertAsync").Args[1]);
            Assert.Empty(ServerRows<TELRETIA.Portable.DTO.DynamicForms.DynamicFormData>());

            form.DynamicFormFields.Single(f => f.DynamicFormField.Label == "Lock state").DataText = "Locked";
            // Saving with "Locked" stores the text row and the patrol's link to field 701; closing
            // returns to the list, whose completion flag is then true.
            await form.ExecuteSaveCommand();
            await form.ExecuteCloseCommand();

            Assert.Equal("Locked", ServerRows<TELRETIA.Portable.DTO.DynamicForms.DynamicFormData>().Single(d => d.FieldType == DynamicFormFieldType.Text).DataText);
            Assert.Contains(ServerRows<GuardTourPatrolDynamicFormData>(), d => d.DynamicFormFieldId == 701);
            Assert.True(forms.AllRequiredFormsCompleted);
        }

        [Fact]
        public async Task ACallTapOnAFormsPhoneFieldWithNoNumberMarksTheFieldCalled()
        {
            // The checkpoint's form has a phone field whose number is not set.
            foreach (var tour in _server.Store.Collection(T + "GuardTourModel"))
                ((JArray)tour["DynamicForms"][0]["Fields"]).Add(JObject.FromObject(new
                    { DynamicFormFieldId = 705, DynamicFormId = 601, FieldType = DynamicFormFieldType.PhoneNumber, Label = "Site office", Order = 5, IsRequired = false, IsInactive = false, RecordDate = new DateTime(2024, 1, 2), Recorder = 1 }));
            // By this point each tour's first form on the server has also gained field 705, a
            // phone number field with no number, which the tour load brings to the device.
            var checkpoints = await StartedTour();
            checkpoints.SelectedCheckpoint = checkpoints.AllCheckpoints.Single(c => c.Name == "Library");
            var forms = await Pushed<DynamicFormListPageModel>();
            forms.SelectedLocationDynamicFormModel = forms.LocationDynamicFormModels.Single();
            var form = await Pushed<DynamicFormDetailPageModel>();

            // The detail page itself is found among the pushed pages, then its single phone
            // template and that template's only Button.
            var phone = ProductJobsTests.Descendants(await PushedPage<TalroNor.Mobile.Forms.Pages.DynamicFormDetailPage>()).OfType<TalroNor.Mobile.Forms.Controls.DynamicFormFields.DynamicFormPhoneNumberTemplate>().Single();
            ((IButtonController)ProductJobsTests.Descendants(phone).OfType<Button>().Single()).SendClicked();

            // The tap stores bool.TrueString, "True", in the field's DataText.
            Assert.Equal(bool.TrueString, form.DynamicFormFields.Single(f => f.DynamicFormField.Label == "Site office").DataText);
        }

        // ---- daily events and their backup officers ----

        [Fact]
        public async Task ADailyEventIsCreatedWithABackupOfficerOnlyOnceItsTypeAndLocationAreGiven()
        {
            var dailyEvent = await NewDailyEvent();

            // With no activity type and no location, save returns false and alerts with a list of
            // what is required.
            Assert.False(await dailyEvent.ExecuteSaveCommand());
            Assert.StartsWith("The following are required:", (string)_host.Toasts.Calls.Last(c => c.Name == "SendAlertAsync").Args[1]);

            // Tab 1 of the daily event lists backup officers.
            var officers = (TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.BackupOfficerListPageModel)dailyEvent.PageList[1].BindingContext;
            officers.ExecuteAddBackupOfficerCommand();
            var officer = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.BackupOfficerDetailPageModel>();
            // The search "pat" leaves user 2 from the reference rows as the only match, so Single
            // succeeds.
            officer.FullNameSearchText = "pat";
            officer.CurrentBackupOfficer = officer.FilteredBackupOfficers.Single();
            officer.ExecuteSaveCommand();

            // Type 5 is the "Foot patrol" activity type from the reference rows, and location 9 is
            // any location id the server accepts.
            dailyEvent.DailyEventModel.DailyEventType = new AutoCompleteObject("Foot patrol", 5);
            dailyEvent.DailyEventModel.LocationId = 9;
            Assert.True(await dailyEvent.ExecuteSaveCommand());

            var saved = ServerRows<TELRETIA.Portable.DTO.DailyEvent.DailyEvent>().Single();
            Assert.Equal((5, 9, _login.CurrentUser.Id.Value), (saved.ActivityTypeId, saved.LocationId.Value, saved.UserId));
            // The backup officer row for user 2 is tied to the saved event by its DailyEventId.
            Assert.Equal(saved.DailyEventId, ServerRows<TELRETIA.Portable.DTO.DailyEvent.BackupOfficer>().Single(b => b.OfficerId == 2).DailyEventId);
        }

        [Fact]
        public async Task ATappedDailyEventWhosePullFailsClosesTheLoadingOverlayAndSaysItCannotOpen()
        {
            // Recorded today by the officer for a colleague: listed by the search, not stored on the device.
            _server.Sync.Seed(new TELRETIA.Portable.DTO.DailyEvent.DailyEvent { GroupId = 1, UserId = 2, Recorder = 1, ActivityTypeId = 5, EventStart = DateTime.Now, RecordDate = DateTime.Now });
            // The list shows the event seeded just above through Sync, which the officer recorded
            // for user 2.
            var list = await Resolve<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventListPageModel>();
            var listed = list.DailyEventList.Single();
            // The server's address now leads where it answers every call with an error.
            _host.Settings.Values["TalroNorUrl"] = _server.BaseUrl + "/moved";
            // Reset makes the cache start over, so the pull triggered by the selection goes to the
            // failing address.
            DI.Get<ICacheManager>().Reset();

            list.SelectedDailyEvent = listed;

            // The loading overlay must be dismissed even though the pull failed.
            await Until(() => _host.Hud.Calls.Last().Name == "Dismiss");
            Assert.Equal("Unable to open. Please contact your administrator.", Toasts().Last());
        }

        // ---- a case report made from a daily event ----

        [Fact]
        public async Task ACaseReportMadeFromASavedDailyEventIsLinkedToIt()
        {
            var dailyEvent = await NewDailyEvent();
            dailyEvent.DailyEventModel.DailyEventType = new AutoCompleteObject("Foot patrol", 5);
            dailyEvent.DailyEventModel.LocationId = 9;
            dailyEvent.DailyEventModel.Note = "Window broken at the north gate";
            Assert.True(await dailyEvent.ExecuteSaveCommand());
            // Every DisplayAlert now answers true, so a confirmation asked while making the case
            // report is accepted.
            _host.DeviceManager.Handlers["DisplayAlert"] = args => Task.FromResult(true);

            var detail = (TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventDetailPageModel)dailyEvent.PageList[0].BindingContext;
            // The detail page's case report command pushes the page that links or creates a case
            // report.
            await detail.ExecuteCaseReportCommand();
            var link = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.CaseReportAddPageModel>();
            Assert.True(link.IsNewCaseReportVisible);
            // The new case report gets a synopsis starting with the activity type, an address at
            // location 9, and its ReportId is written back onto the daily event.
            await link.ExecuteCaseReportAddCommand();

            var report = ServerRows<TELRETIA.Portable.DTO.CaseReport.CaseReport>().Single();
            Assert.StartsWith("Activity Type: Foot patrol", report.Synopsis);
            Assert.Equal(9, ServerRows<TELRETIA.Portable.DTO.Report.ReportAddress>().Single().LocationId);
            Assert.Equal(report.ReportId, ServerRows<TELRETIA.Portable.DTO.DailyEvent.DailyEvent>().Single().ReportId);
            Assert.False(link.IsNewCaseReportVisible);
        }

        // ---- BOLOs ----

        [Fact]
        public async Task ABoloOpensFromTheListAndIsMarkedReadForTheOfficer()
        {
            var reportId = Guid.NewGuid();
            // Recorded by user 2, not by the signed-in officer, so the list first shows it unread.
            _server.Store.Add(T + "Bolo", new TELRETIA.Portable.DTO.Bolo.Bolo
            {
                ReportId = reportId, GroupId = 1, Group = "Patrol", BoloType = "Stolen vehicle", ActionPlan = "Call dispatch on sight", RecordDate = DateTime.Now, Recorder = 2
            });

            var bolos = await Resolve<TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo.BoloListPageModel>();
            var listed = bolos.BoloList.Single();
            Assert.False(listed.IsRead);

            // Opening it pushes a read-only tabbed BOLO and syncs a UserBolo row marking it read
            // for this user and report.
            await bolos.ExecuteSelectedBoloCommand(listed);

            var bolo = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.Bolo.BoloTabbedPageModel>();
            Assert.Equal("Call dispatch on sight", bolo.BoloModel.ActionPlan);
            Assert.True(bolo.IsReadOnly);
            var read = ServerRows<TELRETIA.Portable.DTO.Bolo.UserBolo>().Single();
            Assert.Equal((_login.CurrentUser.Id.Value, reportId, true), (read.UserId, read.ReportId, read.IsRead));
        }

        [Fact]
        public async Task ABoloPushIsKeptInTheCacheUnread()
        {
            var reportId = Guid.NewGuid();
            // Payload keys of a BOLO push; userBoloVersion is the base64 of the single byte 1,
            // "AQ==".
            var push = new Dictionary<string, string>
            {
                ["boloTypeId"] = "4", ["boloType"] = "Missing person", ["actionPlan"] = "Report sightings", ["groupId"] = "1",
                ["groupName"] = "Patrol", ["reportId"] = reportId.ToString(), ["recorderId"] = "2", ["userId"] = _login.CurrentUser.Id.ToString(),
                ["userBoloReferenceId"] = Guid.NewGuid().ToString(), ["userBoloVersion"] = Convert.ToBase64String(new byte[] { 1 })
            };

            // The factory picks a handler from the payload, and that handler stores the BOLO in
            // the device cache.
            await new TalroNor.Mobile.Forms.Handlers.NotificationHandlerFactory().Get(push).OnNotificationReceivedAsync(push);

            var bolos = DI.Get<IBoloData>();
            // Reads through the singleton BoloData, the same one the handler wrote to, and finds
            // the action plan with the read flag still false.
            Assert.Equal("Report sightings", bolos.GetBoloFromCacheByReportId(reportId).ActionPlan);
            Assert.False(bolos.GetReadInformation(_login.CurrentUser.Id.Value, reportId).IsRead);
        }

        // ---- pass-down log ----

        [Fact]
        public async Task APassedDownDailyEventOpensFromTheLogAndIsMarkedRead()
        {
            // Seed returns the stored row, so its DailyEventId can be matched against the read row
            // below; it stays in the pass-down for two more days.
            var passedDown = (TELRETIA.Portable.DTO.DailyEvent.DailyEvent)_server.Sync.Seed(new TELRETIA.Portable.DTO.DailyEvent.DailyEvent
            {
                GroupId = 1, UserId = 2, Recorder = 2, ActivityTypeId = 5, LocationId = 9, EventStart = DateTime.Now, EventEnd = DateTime.Now,
                IncludeInPassDown = true, PassDownExpireDate = DateTime.Today.AddDays(2), Note = "Gate 3 lock is broken"
            });
            // The log entry points at the daily event by its id as text, with type DailyEvent.
            _server.Store.Add(T + "PassDownLog", new { ReportId = passedDown.DailyEventId.ToString(), Type = ReportType.DailyEvent, GroupId = 1, GroupName = "Patrol", RecordDate = DateTime.Now });

            var log = await Resolve<TalroNor.Mobile.Forms.PageModels.TalroNor.PassDownLogListPageModel>();
            var entry = log.PassDownLogList.Single();
            Assert.False(entry.IsRead);

            // Selecting the entry pushes the daily event's tabbed page, sets IsRead on this same
            // entry object and syncs a PassDownIsRead row.
            await log.ExecuteSelectedPassDownLogCommand(entry);

            var opened = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventTabbedPageModel>();
            Assert.Equal("Gate 3 lock is broken", opened.DailyEventModel.Note);
            Assert.True(entry.IsRead);
            var read = ServerRows<TELRETIA.Portable.DTO.PassDownLog.PassDownIsRead>().Single();
            Assert.Equal((_login.CurrentUser.Id.Value, passedDown.DailyEventId), (read.fk_User, read.fk_UserDailyEvent.Value));
        }

        // ---- dispatch ----

        [Fact]
        public async Task ADispatchedCallOpensFromTheListAndItsTimesAreKeptInOrder()
        {
            var userId = _login.CurrentUser.Id.Value;
            // EnforceChronological is set, so the call's times must stay in order.
            _server.Store.Add(T + "DispatchCallInfo", new TELRETIA.Portable.DTO.DispatchCallInfo
            {
                Id = 1, fk_User = userId, fk_DispatchCallId = 77, DispatchCallNumber = "D-77", DispatchFinalCallType = "Alarm", GroupId = 1,
                DispatchCallDateTime = DateTime.Now, DispatchedDateTime = DateTime.Now, EnforceChronological = true, DispatchedOfficerName = "Jordan Smith",
                DispatchCallInfoContacts = new List<TELRETIA.Portable.DTO.DispatchCallInfoContact>(), DispatchCallInfoNotes = new List<TELRETIA.Portable.DTO.DispatchCallInfoNote>()
            });
            // The officer is actively dispatched on call 77, so the call appears in the list and
            // has times to edit.
            _server.Sync.Seed(new TELRETIA.Portable.DTO.Dispatch.DispatchedOfficer { DispatchCallId = 77, UserId = userId, GroupId = 1, IsActivelyDispatched = true });

            var calls = await Resolve<TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch.DispatchCallInfoListPageModel>();
            Assert.Equal("D-77", calls.DispatchCallList.Single().DispatchCallNumber);

            calls.SelectedDispatchCall = calls.DispatchCallList.Single();
            var call = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.Dispatch.DispatchCallInfoDetailPageModel>();
            // The times load after the page is pushed, so the test waits for them.
            await Until(() => call.DispatchCallInfoTime != null);
            // Five minutes ago, so an en-route time one minute after it breaks the order and one
            // three minutes before it keeps it.
            var arrival = DateTime.Now.AddMinutes(-5);
            var times = call.DispatchCallInfoTime;
            // Setting the property is enough to save it; nothing else is called before the server
            // row shows the arrival time.
            times.ArrivalTime = arrival;
            await Until(() => ServerRows<TELRETIA.Portable.DTO.Dispatch.DispatchedOfficer>().Single().ArrivalTime != null);
            // Once synced (and told by the server's hub), the page shows the officer's times again.
            await Until(() => call.DispatchCallInfoTime != times);
            await Steady(() => call.DispatchCallInfoTime);

            // An en-route time after the arrival is refused and put back.
            call.DispatchCallInfoTime.EnRouteTime = arrival.AddMinutes(1);
            // Here arrival plus one minute is later than arrival, so the page clears the value and
            // shows the ordering toast.
            Assert.Null(call.DispatchCallInfoTime.EnRouteTime);
            Assert.Equal("EnRoute Date/Time must be less than Arrival Date/Time", Toasts().Last());

            await Steady(() => call.DispatchCallInfoTime);
            times = call.DispatchCallInfoTime;
            // Arrival minus three minutes is earlier than arrival and is kept; the server value is
            // compared to within one second.
            times.EnRouteTime = arrival.AddMinutes(-3);
            await Until(() => ServerRows<TELRETIA.Portable.DTO.Dispatch.DispatchedOfficer>().Single().EnRouteTime != null);
            Assert.Equal(arrival.AddMinutes(-3), ServerRows<TELRETIA.Portable.DTO.Dispatch.DispatchedOfficer>().Single().EnRouteTime.Value, TimeSpan.FromSeconds(1));
            // The page's refreshes end before its database is closed.
            await Until(() => call.DispatchCallInfoTime != times);
            await Steady(() => call.DispatchCallInfoTime);
        }

        // ---- safety check ----

        [Fact]
        public async Task TheSafetyCheckComesBackAfterItsIntervalAndIsConfirmedOnlyWithTheSixDigitsItShows()
        {
            // StartTimer's second argument is the timer callback; it is kept here and never run on
            // a clock, so the test decides when it fires.
            Func<bool> tick = null;
            _host.DeviceManager.Handlers["StartTimer"] = args => tick = (Func<bool>)args[1];
            // Every page model resolved after this gets an App from this factory.
            BasePageModel.AppFactory = () => Fake<Common.Mobile.Forms.IApp>.Create().Proxy;
            // Static flags shared by all tests are reset so nothing left by another test keeps the
            // timer going or marks the check page open.
            ZenmerelMobileSession.KeepSafetyCheckTimerGoing = false;
            TalroNorBasePageModel.IsSafetyCheckPageOpen = false;
            // Any signed-in page model can start the timer; this one is resolved straight from DI.
            var signedIn = DI.Get<GuardTourStatusNotificationPageModel>();

            signedIn.StartSafetyCheckTimer();
            await Until(() => tick != null);
            // Starting the timer syncs one timer row to the server.
            Assert.Single(_server.Store.Collection(T + "MobileSafetyCheckOfficerTimer"));

            // The last check moved an hour back makes the next tick find the check due, so the
            // tick pushes the safety page and returns true.
            TalroNorBasePageModel.LastSafetyCheckDateTime = DateTime.Now.AddHours(-1);
            Assert.True(tick());
            var check = await Pushed<SafetyTimerPageModel>();
            var page = (TalroNor.Mobile.Forms.Pages.SafetyTimerPage)check.CurrentPage;

            // The first five digits are typed into the page's own Entry controls, so their
            // bindings carry them to the page model.
            foreach (var (entry, digit) in new[] { (page.FindByName<Entry>("FirstDigit"), check.FirstDigitLabel), (page.FindByName<Entry>("SecondDigit"), check.SecondDigitLabel),
                (page.FindByName<Entry>("ThirdDigit"), check.ThirdDigitLabel), (page.FindByName<Entry>("FourthDigit"), check.FourthDigitLabel), (page.FindByName<Entry>("FifthDigit"), check.FifthDigitLabel) })
                entry.Text = digit.ToString();
            // (digit + 1) % 10 is always a different digit: 7 becomes 8 and 9 becomes 0, so the
            // confirmation fails and asks to try again.
            check.SixthDigitEntry = ((check.SixthDigitLabel + 1) % 10).ToString();
            await check.ExecuteConfirmCommand();
            Assert.True(check.TryAgainLabelIsVisible);
            Assert.True(TalroNorBasePageModel.IsSafetyCheckPageOpen);

            // The correct sixth digit closes the page, syncs a second timer row and moves the last
            // check time to now.
            check.SixthDigitEntry = check.SixthDigitLabel.ToString();
            await check.ExecuteConfirmCommand();
            await Until(() => !TalroNorBasePageModel.IsSafetyCheckPageOpen);
            Assert.Equal(2, _server.Store.Collection(T + "MobileSafetyCheckOfficerTimer").Count);
            Assert.True(TalroNorBasePageModel.LastSafetyCheckDateTime > DateTime.Now.AddMinutes(-1));
        }

        // ---- helpers ----

        /// <summary>
        /// A new daily event, added from the list in the officer's group, with its tabs.
        /// </summary>
        async Task<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventTabbedPageModel> NewDailyEvent()
        {
            // Adding a daily event first pushes an AutoCompleteListPage of groups; the officer has
            // exactly one, which is selected.
            var list = await Resolve<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventListPageModel>();
            list.ExecuteAddDailyEventCommand();
            var groups = await PushedPage<AutoCompleteListPage>();
            groups.SelectItem(groups.VisibleItems.Single());
            var dailyEvent = await Pushed<TalroNor.Mobile.Forms.PageModels.TalroNor.DailyEvent.DailyEventTabbedPageModel>();
            // The tabs are filled after the push, so callers wait until PageList is set.
            await Until(() => dailyEvent.PageList != null);
            return dailyEvent;
        }

        /// <summary>
        /// Opens the only assigned tour, starts it, and returns the checkpoint tab's page model;
        /// tests use it before any checkpoint is acknowledged.
        /// </summary>
        async Task<GuardTourCheckpointPageModel> StartedTour()
        {
            var tours = await Resolve<GuardTourListTabbedPageModel>();
            var mine = (GuardTourListMyToursPageModel)tours.TabList[0].BindingContext;
            await mine.ExecuteTourSelectedCommand(mine.GuardTourList.Single());
            var tour = await Pushed<GuardTourTabbedPageModel>();
            Assert.True(await tour.ExecuteStartTourCommand());
            return (GuardTourCheckpointPageModel)tour.TabList[1].BindingContext;
        }

        /// <summary>
        /// SendToast calls carry their text as the third argument; alerts go through
        /// SendAlertAsync, whose second argument the tests read directly.
        /// </summary>
        IEnumerable<string> Toasts() => _host.Toasts.Calls.Where(c => c.Name == "SendToast").Select(c => (string)c.Args[2]);

        /// <summary>
        /// The camera shows the barcode once the scanner page is in front.
        /// </summary>
        async Task Scan(Task scanning, string barcode)
        {
            // The scanning task has already pushed the scanner page; the barcode frame is queued
            // before the page appears, so it is waiting when the camera starts reading.
            var page = await Pushed<BarcodeScanPageModel>();
            ZXing.Net.Mobile.Forms.ZXingScannerView.CameraFrames.Enqueue(Barcode(barcode));
            page.CurrentPage.SendAppearing();
            // Awaiting the acknowledge task makes the scan's whole effect, toast or synced row,
            // happen before the page disappears and the caller asserts.
            await scanning;
            page.CurrentPage.SendDisappearing();
        }

        /// <summary>
        /// Draws the text as a 300 by 100 Code 128 bit matrix and returns it as grayscale pixels
        /// with its width and height.
        /// </summary>
        static (byte[], int, int) Barcode(string text)
        {
            var matrix = new ZXing.MultiFormatWriter().encode(text, ZXing.BarcodeFormat.CODE_128, 300, 100);
            var pixels = new byte[matrix.Width * matrix.Height];
            for (var y = 0; y < matrix.Height; y++)
                for (var x = 0; x < matrix.Width; x++)
                    pixels[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
            return (pixels, matrix.Width, matrix.Height);
        }

        /// <summary>
        /// Rows the server's sync store has received of the given type.
        /// </summary>
        List<TRow> ServerRows<TRow>() where TRow : Melberel.DataSync.Core.ISynchronizable => _server.Sync.Rows<TRow>();

        /// <summary>
        /// ResolvePageModelAsync returns the page; its BindingContext is the page model the tests
        /// drive.
        /// </summary>
        static async Task<TPageModel> Resolve<TPageModel>(object data = null) where TPageModel : BasePageModel =>
            (TPageModel)(await BasePageModel.ResolvePageModelAsync<TPageModel>(data)).BindingContext;

        async Task<TPage> PushedPage<TPage>() where TPage : Page
        {
            TPage found = null;
            // LastOrDefault takes the most recent push of that page type, so a second opening of
            // the same page is found over the first.
            await Until(() => (found = _host.Navigation.Calls.Where(c => c.Name.StartsWith("Push")).Select(c => c.Args[0]).OfType<TPage>().LastOrDefault()) != null);
            return found;
        }

        async Task<TPageModel> Pushed<TPageModel>() where TPageModel : class
        {
            TPageModel found = null;
            // Pages pushed inside a NavigationPage are unwrapped to their root page before the
            // BindingContext is checked.
            await Until(() => (found = _host.Navigation.Calls.Where(c => c.Name.StartsWith("Push")).Select(c => c.Args[0])
                .OfType<Page>().Select(p => (p as NavigationPage)?.RootPage ?? p).Select(p => p.BindingContext).OfType<TPageModel>().LastOrDefault()) != null);
            return found;
        }

        /// <summary>
        /// Waits until the value stays the same for a while (background refreshes have ended).
        /// </summary>
        static async Task Steady(Func<object> value)
        {
            // Up to 20 checks 300 ms apart, about six seconds; it returns once the same reference
            // is seen both sides of a pause, and ends without failing if it never is.
            for (var i = 0; i < 20; i++)
            {
                var before = value();
                await Task.Delay(300);
                if (ReferenceEquals(before, value()))
                    return;
            }
        }

        /// <summary>
        /// Up to 200 polls 50 ms apart, about ten seconds, then the condition is checked one last
        /// time and the test fails if it still does not hold.
        /// </summary>
        static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }

        MobileLogin SignIn(string userName, string password)
        {
            // Each value is encrypted, then WebUtility.UrlEncode and Uri.EscapeDataString encode
            // it twice, so a "+" in the encrypted text becomes "%2B" and then "%252B".
            string Field(string value) => Uri.EscapeDataString(WebUtility.UrlEncode(StringHelper.EncryptString(value, "YOUR_16_CHAR_KEY")));
            using var http = new HttpClient();
            // Blocks on .Result because the constructor cannot await; isEncrypted=1 goes with the
            // encrypted fields.
            var json = http.GetStringAsync($"{_server.BaseUrl}/api/MobileLogin/?username={Field(userName)}&password={Field(password)}&ipaddress=1.1.1.1&isEncrypted=1").Result;
            // Fails unless the response holds exactly one login.
            return JsonConvert.DeserializeObject<ResponseDTO<MobileLogin>>(json).Results.Single();
        }

        /// <summary>
        /// The application resources the pages look up (App.xaml, which holds them, comes with the
        /// app): styles, converters, colours, margins and glyphs under the pages' keys.
        /// </summary>
        void UseResources()
        {
            // The app's resources are loaded first, then each key the pages look up is set to a
            // neutral value of the kind it needs, so every lookup finds something.
            _host.UseApplicationResources();
            var resources = Application.Current.Resources;
            // Style keys get an empty Style for VisualElement, which sets nothing on the element.
            foreach (var key in ("CardBodyLabel CardTitleLabel DateTimeRangeDatePicker DateTimeRangeTimePicker DefaultEnabledButton DeleteButton EditorFrame " +
                                 "EntryField EntryFieldLabel EntryLabel EntryLabelNoMargin FaCheckpointStyle FaDownloadIconLabel FaSortIconLabel FaSortIconText " +
                                 "FieldSeparator FontAwesomeLabel FontAwesomeSmallCircleLabel InfoSmallLabel MediumSizeLabel NoRecordsFoundLabel PrimaryButton " +
                                 "PrintDoubleMarginLabel PrintLabel RadioButtonLabel RequiredIndicatorLabel SortFrame SortLayout StaticInfoMicroLabel TitleLabel " +
                                 "TreeNodeLabel RemovedLabel CautionaryAlertButton").Split(' '))
                resources[key] = new Style(typeof(VisualElement));
            // Converter keys all get DefaultConverter.
            foreach (var key in ("BytesToMegabytes CalledStatusToStyle DigitalMediaToStyle FaLabelDigitalMedia FaLabelStatus HasDateTime HasNoDateTime " +
                                 "IsCompletedStatusToColor IsStringNullOrWhitespaceConverter IsZeroOrLess Negate OnlyNumbers PhoneNumberFormat StatusToColor " +
                                 "ToLocalTime Trim").Split(' '))
                resources[key] = new DefaultConverter();
            // Colour keys are gray, margin and padding keys are zero, and glyph keys are "*".
            foreach (var key in "DarkBackgroundColor MelberelLtGrayColor OfflineTextColor MelberelYellowColor DeleteButtonBackgroundColor MelberelOxideColor BackgroundColor IsCompletedStatus".Split(' '))
                resources[key] = Color.Gray;
            foreach (var key in "DefaultMargin TopPadding LabelMargin".Split(' '))
                resources[key] = new Thickness(0);
            foreach (var key in "FaLongArrowRight FaArrowCircleDown FaArrowDown FaArrowUp FaCircleSolid FaMinus FaPlus FaTrashcan FaCheck".Split(' '))
                resources[key] = "*";
        }

        /// <summary>
        /// Lets bindings through unchanged when the value already fits the target type, and
        /// otherwise gives the target's default.
        /// </summary>
        class DefaultConverter : IValueConverter
        {
            /// <summary>
            /// A bool target given a string yields false, an int target given null yields 0, and a
            /// reference target that does not match yields null.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
                targetType.IsInstanceOfType(value) ? value : targetType.IsValueType ? Activator.CreateInstance(targetType) : null;

            /// <summary>
            /// Values going back to the source are returned unchanged.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
        }
    }
}
