/*
 * Tests that run a stored case report, contact or citation through its model factory's Create over
 * in-memory fakes, edit the model, and send it back through its To...Dto method. Each such test
 * checks which incidents, addresses, phones and violations survive and which come back marked
 * inactive. The remaining tests set static DI registrations and ZenmerelMobileSession fields, then
 * drive the session, the push-message handler factory and the save-permission check. Each test
 * sets the shared static state it depends on before acting, and the collection attribute keeps
 * xUnit from running these tests in parallel with others in the same collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Common.Mobile.Forms.Base;
using Common.Mobile.Forms.Controls;
using iTrak.Mobile.DTO;
using Prirotix.Mobile.Forms.Handlers;
using TalroNor.Mobile.Forms.Base;
using TalroNor.Mobile.Forms.Factories;
using TalroNor.Mobile.Forms.Handlers;
using TalroNor.Mobile.Forms.Handlers.TalroNor;
using TalroNor.Mobile.Forms.Handlers.iTrak;
using TalroNor.Mobile.Forms.Models;
using TalroNor.Mobile.Forms.Util;
using TELRETIA.Common.Enums;
using TELRETIA.Core.Authorization;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Portable.DTO.Dispatch;
using TELRETIA.Portable.DTO.Report;
using Xunit;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using Citation = TELRETIA.Portable.DTO.Citation.Citation;
using Report = TELRETIA.Portable.DTO.Report.Report;
using ReportAddress = TELRETIA.Portable.DTO.Report.ReportAddress;
using ReportDate = TELRETIA.Portable.DTO.Report.ReportDate;
using ReportIncident = TELRETIA.Portable.DTO.Report.ReportIncident;
using ReportViolation = TELRETIA.Portable.DTO.Report.ReportViolation;
using IWatchedListData = TELRETIA.Mobile.Core.Services.iTrak.IWatchedListData;
using Contact = TELRETIA.Portable.DTO.Contact.Contact;
using Person = TELRETIA.Dto.Person;

namespace TalroNor.Mobile.Tests
{
    // 009's foundation: the model factories that turn stored records into what the pages edit and
    // back into what a save sends, the officer's session, the push-message handlers and the
    // save-permission rule.
    [Collection(FormsCollection.Name)]
    public class TalroNorFormsFoundationTests
    {
        /// <summary>
        /// Supplies the navigation and device-manager fakes that the push-message test registers;
        /// xUnit builds a new class instance per test, so each test gets fresh fakes.
        /// </summary>
        readonly FormsHost _host = new FormsHost();
        /// <summary>
        /// Shared by the factories and the session; handlers are keyed by method name and return
        /// whatever the lambda builds from the call's arguments.
        /// </summary>
        readonly Fake<IUserData> _userData = Fake<IUserData>.Create();

        /// <summary>
        /// Runs before every test, so user 7 and the person Ann Lee are always in place; the
        /// officer name "Lee, Ann" asserted in the case-report test is built from this person.
        /// </summary>
        public TalroNorFormsFoundationTests()
        {
            _userData.Handlers["GetUser"] = args => new User { Id = 7 };
            _userData.Handlers["GetPerson"] = args => new Person { FirstName = "Ann", LastName = "Lee" };
        }

        /// <summary>
        /// Builds incident-type and violation lookups that echo the requested id into the name, so
        /// "Type 11" or "Statute 21" shows exactly which records a model kept; the lambda picks
        /// which of the two fakes the factory under test takes.
        /// </summary>
        T Factory<T>(Func<Fake<IIncidentTypeData>, Fake<IViolationData>, T> create)
        {
            var incidentTypes = Fake<IIncidentTypeData>.Create();
            // args[0] is the id passed to the lookup, boxed as object, hence the cast back to int.
            incidentTypes.Handlers["GetHIncidentTypeById"] = args => new HIncidentType { Id = (int)args[0], FullString = "Type " + args[0] };
            var violations = Fake<IViolationData>.Create();
            violations.Handlers["GetHViolationById"] = args => new HViolation { Id = (int)args[0], FullString = "Statute " + args[0] };
            return create(incidentTypes, violations);
        }

        static ReportIncident Incident(int id, int typeId, bool inactive = false) =>
            new ReportIncident { ReportIncidentId = id, IncidentTypeId = typeId, IsInactive = inactive };

        /// <summary>
        /// Incident 12 is inactive, and the report carries a tour id and a secondary location, so
        /// the round trip shows what Create filters and what the save keeps from the record.
        /// </summary>
        [Fact]
        public void CaseReportModelMadeFromItsRecordIsSavedBackKeepingItsTourAndRetiringRemovedIncidents()
        {
            var reportId = Guid.NewGuid();
            var dto = new CaseReport
            {
                ReportId = reportId,
                Recorder = 7,
                Synopsis = "Door forced",
                ReportIncidents = new List<ReportIncident> { Incident(1, 11), Incident(2, 12, inactive: true), Incident(3, 13) },
                Report = new Report
                {
                    ReportId = reportId,
                    Recorder = 7,
                    GuardTourScheduleId = 42,
                    ReportAddress = new ReportAddress { LocationSecondaryId = 3 },
                    DateReported = new ReportDate { Date = new DateTime(2024, 5, 3) }
                }
            };
            var factory = Factory((incidentTypes, violations) => new CaseReportModelFactory(
                Fake<IReportData>.Create().Proxy, Fake<IGroupData>.Create().Proxy, Fake<ISystemSettingsData>.Create().Proxy, _userData.Proxy,
                Fake<IDictionaryData>.Create().Proxy, incidentTypes.Proxy, Fake<IDispositionData>.Create().Proxy,
                Fake<IContactModelFactory>.Create().Proxy, Fake<IVehicleModelFactory>.Create().Proxy, Fake<IPropertyModelFactory>.Create().Proxy));

            var model = factory.Create(dto);

            Assert.Equal(reportId.ToString(), model.ReportId);
            // Only active incidents reach the model: 11 and 13 appear, while inactive 12 is
            // dropped.
            Assert.Equal(new[] { "Type 11", "Type 13" }, model.IncidentTypes.Select(x => x.Name));
            // With only DateReported set on the record, the reported-date field shows and the
            // occurred-date field does not.
            Assert.True(model.IsDateReportedVisible);
            Assert.False(model.IsOccurredDateVisible);
            Assert.Equal(3, model.SecondaryLocationId);
            Assert.Equal("Lee, Ann", model.Officer.FullName);
            // The clone must compare equal under the model's own Equals, so equality covers the
            // edited members rather than reference identity.
            Assert.Equal(model, model.Clone());

            // Drops Type 11 and adds incident type 14 as a new entry with Id -1; after these edits
            // and the synopsis and visibility changes, the model no longer equals one freshly made
            // from the same record.
            model.IncidentTypes.RemoveAt(0);
            model.IncidentTypes.Add(new IncidentTypeModel { Id = -1, IncidentTypeId = 14 });
            model.ReportSynopsis = "Door forced, nothing taken";
            model.IsDateReportedVisible = false;
            Assert.NotEqual(model, factory.Create(dto));

            // The original record is passed in, which is how GuardTourScheduleId 42 survives even
            // though the model never exposes it.
            var saved = model.ToCaseReportDto(dto);

            Assert.Equal(42, saved.Report.GuardTourScheduleId);
            Assert.Equal("Door forced, nothing taken", saved.Synopsis);
            // Hiding the reported date makes the save send no date at all rather than the old one.
            Assert.Null(saved.Report.DateReported);
            // Order traced: the kept active incident 13, then the new 14, then 11 (removed in the
            // model) and 12 (already inactive), both sent as inactive, so removed incidents are
            // retired rather than left out.
            Assert.Equal(new[] { (13, false), (14, false), (11, true), (12, true) },
                saved.ReportIncidents.Select(x => (x.IncidentTypeId, x.IsInactive)));
        }

        /// <summary>
        /// Contact 5 has three addresses (2 inactive) and two phones (9 inactive), which shows both
        /// the load filter and the retire-on-save rule.
        /// </summary>
        [Fact]
        public void ContactKeepsOnlyActiveAddressesAndPhonesAndSendsARemovedAddressAsInactive()
        {
            var contactData = Fake<IContactData>.Create();
            contactData.Handlers["GetContactAddressesByContactId"] = args => new List<ContactAddress>
            {
                new ContactAddress { ContactAddressId = 1, ContactId = 5, StreetNumber = "100", StreetName = "Main", City = "Austin" },
                new ContactAddress { ContactAddressId = 2, ContactId = 5, StreetName = "Old", IsInactive = true },
                new ContactAddress { ContactAddressId = 3, ContactId = 5, StreetName = "Oak" }
            };
            contactData.Handlers["GetContactPhonesByContactId"] = args => new List<ContactPhone>
            {
                new ContactPhone { ContactPhoneId = 8, ContactId = 5, PhoneNumber = "555-0100" },
                new ContactPhone { ContactPhoneId = 9, ContactId = 5, PhoneNumber = "555-0199", IsInactive = true }
            };
            var factory = new ContactModelFactory(Fake<IDictionaryData>.Create().Proxy, contactData.Proxy,
                Fake<IOfflineManager>.Create().Proxy, Fake<ISystemSettingsData>.Create().Proxy);
            var reportId = Guid.NewGuid();

            var contact = factory.Create(new Contact { ContactId = 5, ReportId = reportId, FirstName = "Sam", LastName = "Roe" }, 4);

            // Inactive address 2 ("Old") and inactive phone 9 are filtered out when the model is
            // made.
            Assert.Equal(new[] { "Main", "Oak" }, contact.Addresses.Select(x => x.StreetName));
            Assert.Equal(new[] { "555-0100" }, contact.PhoneNumbers.Select(x => x.PhoneNumber));

            // Removing "Main" makes the citation contact send it back as inactive after the
            // still-active "Oak", while the phone that was already inactive is not resent.
            contact.Addresses.RemoveAt(0);
            var sent = contact.ToCitationContact();
            var dto = contact.ToContactDto();

            Assert.Equal(new[] { ("Oak", false), ("Main", true) }, sent.Addresses.Select(x => (x.StreetName, x.IsInactive)));
            Assert.Equal(new[] { "555-0100" }, sent.PhoneNumbers.Select(x => x.PhoneNumber));
            // The contact record keeps the id and report id given to Create along with the name
            // fields.
            Assert.Equal((5, reportId, "Roe"), (dto.ContactId, dto.ReportId, dto.LastName));
        }

        [Fact]
        public void CitationTotalsItsActiveViolationsAndAWarningSendsNoFine()
        {
            DI.RegisterInstance(new ViolationData(null));
            var reportId = Guid.NewGuid();
            var dto = new Citation
            {
                ReportId = reportId,
                Recorder = 7,
                Report = new Report { ReportId = reportId, Recorder = 7 },
                ReportViolations = new List<ReportViolation>
                {
                    new ReportViolation { ReportViolationId = 1, StatuteId = 21, FineAmount = 50m },
                    new ReportViolation { ReportViolationId = 2, StatuteId = 22, FineAmount = 40m, IsInactive = true },
                    new ReportViolation { ReportViolationId = 3, StatuteId = 23, FineAmount = 25m }
                }
            };
            var factory = Factory((incidentTypes, violations) => new CitationModelFactory(
                Fake<IReportData>.Create().Proxy, Fake<IGroupData>.Create().Proxy, _userData.Proxy, Fake<IDictionaryData>.Create().Proxy,
                violations.Proxy, Fake<ISystemSettingsData>.Create().Proxy, Fake<IDispositionData>.Create().Proxy,
                Fake<IContactModelFactory>.Create().Proxy, Fake<IVehicleModelFactory>.Create().Proxy, Fake<IPropertyModelFactory>.Create().Proxy));

            var citation = factory.Create(dto);

            Assert.Equal(new[] { "Statute 21", "Statute 23" }, citation.Violations.Select(x => x.Name));
            // Only active fines are totalled: 50 + 25 = 75, and the inactive 40 is left out.
            Assert.Equal(75m, citation.FineAmount);

            // Removes Statute 23 and marks the citation as a warning before saving.
            citation.Violations.RemoveAt(1);
            citation.IsWarning = true;
            var saved = citation.ToCitationDto(dto);

            // A warning saves with a total fine of 0.
            Assert.Equal((true, 0m), (saved.IsWarning, saved.FineAmount));
            // Traced: 21 stays active with its fine zeroed by the warning, 22 stays inactive
            // keeping 40, and 23 is retired keeping 25, so only active violations lose their fine.
            Assert.Equal(new[] { (21, false, 0m), (22, true, 40m), (23, true, 25m) },
                saved.ReportViolations.Select(x => (x.StatuteId.Value, x.IsInactive, x.FineAmount.Value)));
        }

        [Fact]
        public async Task SessionReadsTheStoredLoginOnceAndALogoutEndsItOnlyWhenOnline()
        {
            var offline = Fake<IOfflineManager>.Create();
            // The queue hands out a different company on each read, so the asserts can tell a
            // cached login from a fresh read.
            var logins = new Queue<MobileLogin>(new[] { new MobileLogin { licenseCompanyName = "Acme" }, new MobileLogin { licenseCompanyName = "Beta" } });
            _userData.Handlers["GetMobileLogin"] = args => logins.Dequeue();
            var saved = new List<int>();
            _userData.Handlers["SaveMobileSafetyCheckOfficerTimer"] = args => { saved.Add((int)args[0]); return Task.FromResult(true); };
            DI.RegisterInstance<IUserData>(_userData.Proxy);
            DI.RegisterInstance<IOfflineManager>(offline.Proxy);
            DI.RegisterInstance<ILogger>(Fake<ILogger>.Create().Proxy);
            // Clears any login a previous test left, so the first CompanyName read has to go to
            // user data.
            ZenmerelMobileSession.LoginData = null;
            ZenmerelMobileSession.LoggedInUser = new User { Id = 7 };
            // Gives group -1 a format whose hours use HH; with that entry IsTime24H reports true,
            // and after logout it reports false.
            ZenmerelMobileSession.GroupDateTimeFormatDict = new Dictionary<int, string> { [-1] = "M/d/yyyy HHmm" };
            ZenmerelMobileSession.KeepSafetyCheckTimerGoing = true;

            Assert.Equal("Acme", ZenmerelMobileSession.CompanyName);
            // Still "Acme" on the second read, so the login is read once and cached; a second read
            // would have dequeued "Beta".
            Assert.Equal("Acme", ZenmerelMobileSession.CompanyName);
            Assert.True(ZenmerelMobileSession.IsTime24H);
            Assert.True(await ZenmerelMobileSession.IsSafetyCheckSavedToServer());
            // The safety-check save is made for the logged-in user's id, 7.
            Assert.Equal(new[] { 7 }, saved);

            // In offline mode the clear call does nothing and user 7 stays logged in.
            offline.Values["IsOfflineMode"] = true;
            ZenmerelMobileSession.ClearMobileSessionUserInfoIfOnlineMode();
            Assert.Equal(7, ZenmerelMobileSession.CurrentUserId);

            offline.Values["IsOfflineMode"] = false;
            // Online, the clear resets the user id to 0 and turns off the safety-check timer and
            // 24-hour flag. It also drops the cached login, so the next CompanyName read dequeues
            // "Beta".
            ZenmerelMobileSession.ClearMobileSessionUserInfoIfOnlineMode();
            Assert.Equal(0, ZenmerelMobileSession.CurrentUserId);
            Assert.False(ZenmerelMobileSession.KeepSafetyCheckTimerGoing);
            Assert.False(ZenmerelMobileSession.IsTime24H);
            Assert.Equal("Beta", ZenmerelMobileSession.CompanyName);

            // A failing save is reported as false instead of the exception escaping to the caller.
            _userData.Handlers["SaveMobileSafetyCheckOfficerTimer"] = args => throw new TimeoutException();
            Assert.False(await ZenmerelMobileSession.IsSafetyCheckSavedToServer());
        }

        [Fact]
        public async Task PushMessagesGoToTheHandlerOfTheirKindWhichUpdatesTheCache()
        {
            var dispatchData = Fake<IDispatchCallInfoData>.Create();
            var watchedListData = Fake<IWatchedListData>.Create();
            // These registrations must be in place before the handlers are resolved, since the
            // factory and handlers are built with no arguments.
            DI.RegisterInstance<IDispatchCallInfoData>(dispatchData.Proxy);
            DI.RegisterInstance<ISystemSettingsData>(Fake<ISystemSettingsData>.Create().Proxy);
            DI.RegisterInstance<ITalroNorRootNavigation>(Fake<ITalroNorRootNavigation>.Create().Proxy);
            DI.RegisterInstance<IItrakRootNavigation>(Fake<IItrakRootNavigation>.Create().Proxy);
            DI.RegisterInstance<IRootNavigation>(_host.Navigation.Proxy);
            DI.RegisterInstance<IDeviceManager>(_host.DeviceManager.Proxy);
            DI.RegisterInstance<IWatchedListData>(watchedListData.Proxy);
            var factory = new NotificationHandlerFactory();
            var removedFromCall = new Dictionary<string, string>
            {
                ["callId"] = "12", ["userId"] = "7", ["groupId"] = "3", ["officerId"] = "9", ["dispatchedAction"] = "DispatchOfficerRemoved",
                ["version"] = Convert.ToBase64String(new byte[] { 1 }), ["refId"] = Guid.NewGuid().ToString()
            };

            // The handler is chosen by the message's keys: a dispatch message, a subjectAction, or
            // the low-battery id key.
            Assert.IsType<DispatchNotificationHandler>(factory.Get(removedFromCall));
            Assert.IsType<WatchedListNotificationHandler>(factory.Get(new Dictionary<string, string> { ["subjectAction"] = "Add" }));
            Assert.IsType<LowBatteryNotificationHandler>(factory.Get(new Dictionary<string, string> { [LowBatteryNotificationHandler.ID] = "" }));
            // A message carrying only an empty callId gets no handler, and so does a null message;
            // a caller must check for null before dispatching.
            Assert.Null(factory.Get(new Dictionary<string, string> { ["callId"] = "" }));
            Assert.Null(factory.Get(null));

            // For an officer-removed message, the handler caches the call and the dispatched
            // officer first and then removes an entry from the cache.
            await factory.Get(removedFromCall).OnNotificationReceivedAsync(removedFromCall);
            Assert.Equal(new[] { "InsertDispatchCallIntoCache", "InsertDispatchedOfficerIntoCache", "RemoveFromCache" },
                dispatchData.Calls.Select(x => x.Name));
            // The removal gets userId 7 and callId 12, parsed from the message's strings to ints.
            Assert.Equal(new object[] { 7, 12 }, dispatchData.Calls.Last().Args);

            // Add maps to inserting the watched person into the cache and Remove to removing it,
            // in the order sent.
            foreach (var action in new[] { NotificationAction.Add, NotificationAction.Remove })
            {
                var message = new Dictionary<string, string> { ["subjectAction"] = action.ToString(), ["subjectId"] = "S-1" };
                await factory.Get(message).OnNotificationReceivedAsync(message);
            }
            Assert.Equal(new[] { "InsertWatchedPersonIntoCache", "RemoveWatchedPersonFromCache" }, watchedListData.Calls.Select(x => x.Name));
        }

        /// <summary>
        /// An empty subclass that lets the test construct the base page model and call its save
        /// check.
        /// </summary>
        class ReportPageModel : TalroNorBasePageModel
        {
        }

        /// <summary>
        /// Rows traced for user 7: own report with write right saves; own report with only read
        /// right does not; another recorder's report with no role does not; another recorder's
        /// report with the group Supervisor role saves.
        /// </summary>
        [Theory]
        [InlineData(7, true, false, false, true)]
        [InlineData(7, false, false, true, false)]
        [InlineData(8, false, false, false, false)]
        [InlineData(8, false, true, false, true)]
        public void ReportIsSavedByItsCreatorWithWriteRightOrByAGroupAdministratorOrSupervisor(
            int recorderId, bool writer, bool groupRole, bool otherRights, bool canSave)
        {
            var permissions = Fake<IUserPermissionData>.Create();
            permissions.Handlers["GetUserRolePermission"] = args => new Permission { IsWriter = writer, IsCreator = false, IsReader = otherRights };
            // The fake grants only the Supervisor role, so a row with groupRole true passes
            // through the supervisor check alone.
            permissions.Handlers["UserIsGrantedRoleInGroup"] = args => groupRole && (RoleType)args[0] == RoleType.Supervisor;
            // The factory is static, so the fake stays installed for later tests until another
            // test replaces it.
            TalroNorBasePageModel.UserPermissionDataFactory = () => permissions.Proxy;

            Assert.Equal(canSave, new ReportPageModel().CheckIfUserCanSave(new User { Id = 7 }, recorderId, 3, ZenmerelModuleType.CaseReport));
        }
    }
}
