/*
 * Builds and maintains the local store for this module. SetDataSyncUserPermissions fixes the
 * per-module flags. CreateOfflineSyncTables and LoadCache read those flags to choose which sync
 * tables to configure and which loads to run. The status checks read the CacheStatus of each data
 * class, and only the statuses that the same flags make relevant are counted. Reset derives the
 * sync base address from the data client, and HandleDataSyncFilter applies that address and the
 * Authorization header to each request for a listed table. The expected order is: permissions,
 * then sync tables, then the cache load, then the status checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Interfaces;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using Prirotix.Mobile.Core.Models;
using TELRETIA.Common.Enums;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Models.TalroNor;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.Bolo;
using TELRETIA.Portable.DTO.CaseReport;
using TELRETIA.Portable.DTO.Citation;
using TELRETIA.Portable.DTO.Contact;
using TELRETIA.Portable.DTO.DailyEvent;
using TELRETIA.Portable.DTO.Dispatch;
using TELRETIA.Portable.DTO.DynamicForms;
using TELRETIA.Portable.DTO.GuardTour;
using TELRETIA.Portable.DTO.PassDownLog;
using TELRETIA.Portable.DTO.Report;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;
using Property = TELRETIA.Portable.DTO.Property.Property;
using PropertyDigitalMedia = TELRETIA.Portable.DTO.Property.PropertyDigitalMedia;
using Vehicle = TELRETIA.Portable.DTO.Vehicle.Vehicle;
using VehicleDigitalMedia = TELRETIA.Portable.DTO.Vehicle.VehicleDigitalMedia;
using Report = TELRETIA.Portable.DTO.Report.Report;
using ReportAddress = TELRETIA.Portable.DTO.Report.ReportAddress;
using ReportDate = TELRETIA.Portable.DTO.Report.ReportDate;
using ReportIncident = TELRETIA.Portable.DTO.Report.ReportIncident;
using ReportNarrative = TELRETIA.Portable.DTO.Report.ReportNarrative;
using ReportViolation = TELRETIA.Portable.DTO.Report.ReportViolation;
using CaseReport = TELRETIA.Portable.DTO.CaseReport.CaseReport;
using Citation = TELRETIA.Portable.DTO.Citation.Citation;
using LocationAddress = TELRETIA.Dto.LocationAddress;

namespace TELRETIA.Mobile.Core.Services.TalroNor.DataManagement
{
    /// <summary>
    /// The TalroNor cache: the reference data every report screen reads (dictionaries, field
    /// definitions, locations, incident types, violations, dispositions, sub report types, officers,
    /// printer settings and beacons), then the module data the user's groups grant, then the report
    /// details of those modules. The module flags come from SetDataSyncUserPermissions; an iTrak user
    /// only gets the guard tour.
    /// </summary>
    public class CacheManager : CacheManagerBase, ICacheManager
    {
        /// <summary>
        /// Requests for these tables are sent to this module's server with its Authorization header,
        /// so they reach the TalroNor server even when another module set the sync base address.
        /// </summary>
        private static readonly IList<Type> _offlineSyncTables = new List<Type>
        {
            typeof(Report), typeof(ReportAddress), typeof(ReportDate), typeof(ReportDigitalMedia), typeof(ReportIncident), typeof(ReportNarrative), typeof(ReportViolation),
            typeof(CaseReport), typeof(Citation), typeof(Contact), typeof(ContactAddress), typeof(ContactPhone), typeof(ContactDigitalMedia),
            typeof(DailyEvent), typeof(DailyEventDigitalMedia), typeof(BackupOfficer), typeof(DispatchedOfficer),
            typeof(DynamicFormData), typeof(DynamicFormDataDigitalMedia),
            typeof(GuardTourPatrol), typeof(GuardTourPatrolActivity), typeof(GuardTourPatrolCheckpoint), typeof(GuardTourPatrolCheckpointDigitalMedia),
            typeof(GuardTourPatrolDigitalMedia), typeof(GuardTourPatrolDynamicFormData), typeof(GuardTourScheduleNote), typeof(GuardTourScheduleOfficer),
            typeof(Property), typeof(PropertyDigitalMedia), typeof(Vehicle), typeof(VehicleDigitalMedia), typeof(UserBolo), typeof(PassDownIsRead)
        };

        /// <summary>
        /// Supplies the base address, the offline database, table checks and the Authorization
        /// header value used by the filter.
        /// </summary>
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Used only inside the first Init of the data sync manager, when the configuration is
        /// built.
        /// </summary>
        private readonly IDataSyncUploadHandler _dataSyncUploadHandler;
        /// <summary>
        /// Read only by SetDataSyncUserPermissions, to test the user's group permissions per
        /// module.
        /// </summary>
        private readonly IUserPermissionData _userPermissionData;
        /// <summary>
        /// Written by Reset and read by HandleDataSyncFilter on every request, so a later Reset
        /// takes effect for the requests that follow.
        /// </summary>
        private string _dataSyncBaseUri;
        /// <summary>
        /// Set by SetDataSyncUserPermissions; it switches off the reference loads, the clearing of
        /// sync data and the upload queue restore.
        /// </summary>
        private bool _isItrakUser;
        /// <summary>
        /// These module flags are all false until SetDataSyncUserPermissions runs, so before that
        /// no module sync table is configured, no module load runs and no module status is counted.
        /// </summary>
        private bool _hasCaseReport;
        private bool _hasCitation;
        private bool _hasDailyEvent;
        private bool _hasBolo;
        private bool _hasPassDownLog;
        private bool _hasDispatch;
        private bool _hasGuardTour;

        /// <summary>
        /// The base class receives the settings, the sync manager and the connectivity service; the
        /// data client and handlers are kept here.
        /// </summary>
        public CacheManager(IDataClient dataClient, IApplicationSettings applicationSettings, IConnectivity connectivityManager, IDataSyncManager dataSyncManager, IDataSyncUploadHandler dataSyncUploadHandler, IUserPermissionData userPermissionData) : base(applicationSettings, dataSyncManager, connectivityManager)
        {
            _dataClient = dataClient;
            _dataSyncUploadHandler = dataSyncUploadHandler;
            _userPermissionData = userPermissionData;
            // Reset reads _dataClient, so it must run after the field assignments; it gives the
            // filter a base address from the start.
            Reset();
        }

        /// <summary>
        /// The sync routes sit beside the web API routes, so the base is built as GetUrl builds a
        /// web API address: "/cesitalronor" becomes "/ZENMERELTalroNorWebApi" unless the address
        /// already names the web API.
        /// </summary>
        public override void Reset()
        {
            // A null client address becomes empty, and the result is then "/api/" alone.
            var baseUri = _dataClient.BaseUri ?? string.Empty;
            // The test is made on a lower-cased copy, so any casing of the web API name skips the
            // rewrite, and the address keeps its own casing.
            if (!baseUri.ToLower().Contains("cesitalronorwebapi"))
            {
                // Example: an address ending in "/CesiTalroNor/" becomes "…/cesitalronor/" in
                // lower case and then "…/ZENMERELTalroNorWebApi/". The whole address is
                // lower-cased in this branch, and every occurrence of the segment is replaced.
                baseUri = baseUri.ToLower().Replace("/cesitalronor", "/ZENMERELTalroNorWebApi");
            }

            // Trailing slashes are trimmed so exactly one slash precedes "api/"; the example above
            // ends as "…/ZENMERELTalroNorWebApi/api/".
            _dataSyncBaseUri = $"{baseUri.TrimEnd('/')}/api/";
        }

        public override bool IsUserLoggedIn()
        {
            // The table check comes first, so the row query runs only once the table has been
            // created; a user counts as logged in when at least one CurrentUser row exists.
            return _dataClient.TableExists<CurrentUser>() && _dataClient.OfflineDB.Table<CurrentUser>().FirstOrDefault() != null;
        }

        /// <summary>
        /// Call after login, before CreateOfflineSyncTables, LoadCache and the status checks. An
        /// iTrak user only runs guard tours here; a TalroNor user gets each module that one of their
        /// groups may read, and BOLO, pass-down log, dispatch and guard tour also need the licence
        /// flag of the login.
        /// </summary>
        public void SetDataSyncUserPermissions(bool isItrakUser = false)
        {
            // Stored before the branch, because the sync table setup, the cache load and the
            // status lists all read it.
            _isItrakUser = isItrakUser;
            if (isItrakUser)
            {
                // For an iTrak user, every report module is off and the guard tour is on, whatever
                // the licence or the groups say.
                _hasCaseReport = _hasCitation = _hasDailyEvent = _hasBolo = _hasPassDownLog = _hasDispatch = false;
                _hasGuardTour = true;
                return;
            }

            // Only the first MobileLogin row is read; with no table or no row, every licence flag
            // below counts as false.
            var mobileLogin = _dataClient.TableExists<MobileLogin>() ? _dataClient.OfflineDB.Table<MobileLogin>().FirstOrDefault() : null;
            _hasCaseReport = _userPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.CaseReport);
            _hasCitation = _userPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.Citation);
            _hasDailyEvent = _userPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.DailyEvent);
            // Example: a login with HasBolo true, but no group with BOLO read permission, leaves
            // BOLO off; a group with read permission but no licence flag leaves it off as well.
            _hasBolo = (mobileLogin?.HasBolo ?? false) && _userPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.Bolo);
            _hasPassDownLog = (mobileLogin?.HasPassDownLog ?? false) && _userPermissionData.UserBelongsToAGroupWithReadPermission(ZenmerelModuleType.PassDownLog);
            // Dispatch depends on the licence flag alone, with no group permission check.
            _hasDispatch = mobileLogin?.HasDispatch ?? false;
            // The guard tour accepts any permission of a group, not only read permission.
            _hasGuardTour = (mobileLogin?.HasGuardTour ?? false) && _userPermissionData.UserBelongsToAGroupWithAnyPermission(ZenmerelModuleType.GuardTour);
        }

        public override bool IsCacheCompletedSuccessfully()
        {
            // A single status that is not CompletedSuccessfully, including one still NotStarted or
            // Started, makes this false.
            return GetLoadedStatuses().All(status => status == CacheStatus.CompletedSuccessfully);
        }

        public override bool IsCacheWithErrors()
        {
            // While loads are still running, the cache can be neither complete nor with errors;
            // this reports true as soon as any counted load has failed.
            return GetLoadedStatuses().Any(status => status == CacheStatus.CompletedFailed);
        }

        /// <summary>
        /// Only module statuses count here. A TalroNor user with no granted module yields an empty
        /// sequence, so All returns true and the Any below returns false.
        /// </summary>
        public bool IsModuleCacheDownloadComplete() => GetModuleStatuses().All(status => status.IsCompleted());

        /// <summary>
        /// True while any granted module sits in Started; the reference data statuses are not
        /// consulted.
        /// </summary>
        public bool IsModuleCacheDownloadStarted() => GetModuleStatuses().Any(status => status == CacheStatus.Started);

        /// <summary>
        /// The guard tour checks read its status directly, even when _hasGuardTour is false.
        /// </summary>
        public bool IsGuardTourCacheDownloadComplete() => GuardTourData.CacheStatus.IsCompleted();

        public bool IsGuardTourCacheCompletedSuccessfully() => GuardTourData.CacheStatus == CacheStatus.CompletedSuccessfully;

        public bool IsGuardTourCacheLoading() => GuardTourData.CacheStatus.IsLoading();

        public bool IsGuardTourCacheStarted() => GuardTourData.CacheStatus == CacheStatus.Started;

        public bool IsDailyEventCacheLoading() => DailyEventData.CacheStatus.IsLoading();

        /// <summary>
        /// Case report, citation, BOLO and pass-down log count as loading while ReportMiscData
        /// loads, because LoadCache leaves their report details to ReportMiscData.
        /// </summary>
        public bool IsCitationCacheLoading() => CitationData.CacheStatus.IsLoading() || ReportMiscData.CacheStatus.IsLoading();

        public bool IsCaseReportCacheLoading() => CaseReportData.CacheStatus.IsLoading() || ReportMiscData.CacheStatus.IsLoading();

        public bool IsDispatchCallCacheLoading() => DispatchCallInfoData.CacheStatus.IsLoading();

        public bool IsBoloCacheLoading() => BoloData.CacheStatus.IsLoading() || ReportMiscData.CacheStatus.IsLoading();

        public bool IsPassDownLogCacheLoading() => PassDownLogData.CacheStatus.IsLoading() || ReportMiscData.CacheStatus.IsLoading();

        public void PrintCacheStatuses()
        {
            // Prints all statuses, including those of loads this user never runs.
            foreach (var (name, status) in GetAllStatuses())
            {
                Console.WriteLine($"{name}: {status}");
            }
        }

        public override void ResetCacheStatus()
        {
            // Sets every status back, including those this user never loads, so the checks start
            // from NotStarted.
            SetAllStatuses(CacheStatus.NotStarted);
        }

        /// <summary>
        /// Offline, nothing can be downloaded, so every status is marked successful and the checks
        /// do not wait.
        /// </summary>
        protected override void SetOfflineModeCache()
        {
            SetAllStatuses(CacheStatus.CompletedSuccessfully);
        }

        public override void CreateOfflineTables()
        {
            // Creates only the local tables; the synced module tables are configured through the
            // data sync manager in CreateOfflineSyncTables instead.
            var db = _dataClient.OfflineDB;
            db.CreateTable<MobileLogin>();
            db.CreateTable<CurrentUser>();
            db.CreateTable<CurrentPerson>();
            db.CreateTable<AuthenticationSettingsModel>();
            db.CreateTable<AuthorizationInfoModel>();
            db.CreateTable<Datum>();
            db.CreateTable<Module>();
            db.CreateTable<Group>();
            db.CreateTable<GroupMember>();
            db.CreateTable<GroupModule>();
            db.CreateTable<Permission>();
            db.CreateTable<AutoNumberingSetting>();
            db.CreateTable<User>();
            db.CreateTable<TELRETIA.Dto.Person>();
            db.CreateTable<TableCacheStatus>();
            db.CreateTable<DictionaryRowSQLite>();
            db.CreateTable<GroupDictionaryMapping>();
            db.CreateTable<GroupModuleReportType>();
            db.CreateTable<GroupReportSubReportType>();
            db.CreateTable<FieldDefField>();
            db.CreateTable<FieldDefGroupMapping>();
            db.CreateTable<FieldDefUseGroupMapping>();
            db.CreateTable<HLocation>();
            db.CreateTable<LocationAddress>();
            db.CreateTable<HIncidentType>();
            db.CreateTable<HViolation>();
            db.CreateTable<Disposition>();
            db.CreateTable<AreaBeatSector>();
            db.CreateTable<DailyEventBackupOfficerSQLite>();
            db.CreateTable<DailyEventBackupOfficer>();
            db.CreateTable<DailyEventBackupOfficerGroup>();
            db.CreateTable<OfficerGroupId>();
            db.CreateTable<Officer>();
            db.CreateTable<PrinterSettings>();
            db.CreateTable<PrintLogoModel>();
            db.CreateTable<MobileLocationBeacon>();
            db.CreateTable<CitationPaymentFormula>();
            db.CreateTable<MobileDigitalMediaManager>();
            db.CreateTable<Bolo>();
            db.CreateTable<PassDownLog>();
            db.CreateTable<DispatchCallInfo>();
            db.CreateTable<DispatchCallInfoContact>();
            db.CreateTable<DispatchCallInfoNote>();
            db.CreateTable<DispatchCallGeoPosition>();
            db.CreateTable<GuardTourModel>();
            db.CreateTable<GuardTourScheduledCheckpoint>();
            db.CreateTable<GuardTourScheduleReportModel>();
            db.CreateTable<LocationBarcode>();
            db.CreateTable<LocationBeacon>();
            db.CreateTable<LocationGeoLocation>();
            db.CreateTable<LocationNfc>();
            db.CreateTable<LocationDynamicForm>();
            db.CreateTable<DynamicForm>();
            db.CreateTable<DynamicFormField>();
            db.CreateTable<DynamicFormFieldDropdownValue>();
        }

        /// <summary>
        /// Statuses are reset first, so nothing reports the cache complete while it is emptied. The
        /// login, session and settings rows stay. The loaded reference data and module caches go;
        /// the delta stamps go only with deleteTablesWithDeltaSync, so the next load of the delta
        /// tables (locations, incident types, violations) is a full one.
        /// </summary>
        public override void DeleteOfflineTables(bool deleteTablesWithDeltaSync)
        {
            ResetCacheStatus();

            var db = _dataClient.OfflineDB;
            db.DeleteAll<DictionaryRowSQLite>();
            db.DeleteAll<GroupDictionaryMapping>();
            db.DeleteAll<GroupModuleReportType>();
            db.DeleteAll<GroupReportSubReportType>();
            db.DeleteAll<FieldDefField>();
            db.DeleteAll<FieldDefGroupMapping>();
            db.DeleteAll<FieldDefUseGroupMapping>();
            db.DeleteAll<Disposition>();
            db.DeleteAll<AreaBeatSector>();
            db.DeleteAll<DailyEventBackupOfficerSQLite>();
            db.DeleteAll<Officer>();
            db.DeleteAll<PrinterSettings>();
            db.DeleteAll<PrintLogoModel>();
            db.DeleteAll<MobileLocationBeacon>();
            db.DeleteAll<CitationPaymentFormula>();
            db.DeleteAll<MobileDigitalMediaManager>();
            db.DeleteAll<Bolo>();
            db.DeleteAll<PassDownLog>();
            db.DeleteAll<DispatchCallInfo>();
            db.DeleteAll<DispatchCallInfoContact>();
            db.DeleteAll<DispatchCallInfoNote>();
            db.DeleteAll<DispatchCallGeoPosition>();
            db.DeleteAll<GuardTourModel>();

            if (deleteTablesWithDeltaSync)
            {
                // The delta stamps are removed together with the tables they describe, so the
                // stamps and the rows stay consistent.
                db.DeleteAll<TableCacheStatus>();
                db.DeleteAll<HLocation>();
                db.DeleteAll<LocationAddress>();
                db.DeleteAll<HIncidentType>();
                db.DeleteAll<HViolation>();
            }
        }

        /// <summary>
        /// Configures the sync tables of the modules set by SetDataSyncUserPermissions; with
        /// deleteExistingData false the cached rows are kept.
        /// </summary>
        public void CreateOfflineSyncTables(bool deleteExistingData = true)
        {
            // The address may have been set since (an iTrak login sets it for its guard tours).
            Reset();

            // Init runs only the first time, so the base address passed here is the one at that
            // moment; later address changes reach requests through the filter instead.
            if (!_dataSyncManager.IsInitialized)
            {
                _dataSyncManager.Init(cfg => DefineDataSyncConfiguration(cfg, _dataSyncBaseUri, _dataSyncManager, _dataClient, _dataSyncUploadHandler));
            }

            // Removing before adding keeps a single handler when this runs more than once.
            _dataSyncManager.Configuration.Client.DataSyncFilter -= HandleDataSyncFilter;
            // The handler is attached again even when Init did not run in this call.
            _dataSyncManager.Configuration.Client.DataSyncFilter += HandleDataSyncFilter;

            // An iTrak user never clears the sync manager here, even with deleteExistingData true;
            // the per-table calls below still receive the flag.
            if (deleteExistingData && !_isItrakUser)
            {
                _dataSyncManager.Clear();
            }

            // Every report module keeps its report, its contacts, vehicles and property in the
            // shared report tables; a daily event has a report too. Parents are configured before
            // the tables that refer to them.
            var hasReports = _hasCaseReport || _hasCitation || _hasBolo || _hasPassDownLog;
            if (hasReports || _hasDailyEvent)
            {
                // A user with only daily events still gets the Report table, because a daily event
                // has a report.
                _dataSyncManager.ConfigureSyncFor<Report>(deleteExistingData);
            }

            if (hasReports)
            {
                _dataSyncManager.ConfigureSyncFor<ReportAddress>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ReportDate>(deleteExistingData);
                // Each digital media table passes generateIdIfUnset: true, while the other tables
                // do not.
                _dataSyncManager.ConfigureSyncFor<ReportDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ReportIncident>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ReportNarrative>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ReportViolation>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<CaseReport>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Citation>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Contact>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ContactAddress>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ContactPhone>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<ContactDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Vehicle>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<VehicleDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Property>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<PropertyDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
            }

            if (_hasDailyEvent || _hasPassDownLog)
            {
                // The pass-down log needs these daily event tables, so they are configured for
                // either module.
                _dataSyncManager.ConfigureSyncFor<DailyEvent>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<DailyEventDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<BackupOfficer>(deleteExistingData);
            }

            if (_hasBolo)
            {
                // BoloData writes its read marks to this table and pulls them into it, so that
                // table is available only when BOLO is granted.
                _dataSyncManager.ConfigureSyncFor<UserBolo>(deleteExistingData);
            }

            if (_hasPassDownLog)
            {
                // Only configured for pass-down log users, like UserBolo for BOLO.
                _dataSyncManager.ConfigureSyncFor<PassDownIsRead>(deleteExistingData);
            }

            if (_hasDispatch)
            {
                _dataSyncManager.ConfigureSyncFor<DispatchedOfficer>(deleteExistingData);
            }

            if (_hasGuardTour)
            {
                // The guard tour also brings in the dynamic form data tables, which are configured
                // only here.
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrol>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrolActivity>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrolCheckpoint>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrolDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrolCheckpointDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourScheduleNote>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourScheduleOfficer>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<DynamicFormData>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<DynamicFormDataDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<GuardTourPatrolDynamicFormData>(deleteExistingData);
            }

            // Under iTrak the iTrak cache manager restores the upload queue once all tables exist.
            if (!_isItrakUser)
            {
                // Runs after every table above has been configured, and only for TalroNor users.
                _dataSyncManager.RestoreBinaryUploadQueue(false);
            }
        }

        public override void DeletePrirotixOfflineTables()
        {
            _dataClient.OfflineDB.DeleteAll<PrirotixUserSettings>();
        }

        public override void CreatePrirotixOfflineTables()
        {
            _dataClient.OfflineDB.CreateTable<PrirotixUserSettings>();
        }

        /// <summary>
        /// Reference data first, since the module loads read groups, dictionaries and field
        /// definitions; the module loads skip their report details, which ReportMiscData then pulls
        /// once for all report modules.
        /// </summary>
        protected override async Task LoadCache()
        {
            // The same rule that CreateOfflineSyncTables and GetModuleStatuses use to decide that
            // report tables are needed.
            var hasReports = _hasCaseReport || _hasCitation || _hasBolo || _hasPassDownLog;
            // iTrak users skip every reference load, so only their guard tour load can run.
            var isTalroNorUser = !_isItrakUser;

            // Each load is awaited before the next starts, so the order below is the order in
            // which the data arrives.
            await LoadCacheFor<IDictionaryData>(DictionaryData.CacheStatus, p => p.LoadDictionaryData(), isTalroNorUser);
            await LoadCacheFor<IGroupDictionaryMappingData>(GroupDictionaryMappingData.CacheStatus, p => p.LoadGroupDictionaryMappingData(), isTalroNorUser);
            await LoadCacheFor<IGroupModuleReportTypeData>(GroupModuleReportTypeData.CacheStatus, p => p.LoadGroupModuleReportTypeData(), isTalroNorUser);
            await LoadCacheFor<ISubReportTypeData>(SubReportTypeData.CacheStatus, p => p.LoadSubReportTypesData(), isTalroNorUser);
            await LoadCacheFor<ILocationData>(LocationData.CacheStatus, p => p.LoadLocationData(), isTalroNorUser);
            await LoadCacheFor<IIncidentTypeData>(IncidentTypeData.CacheStatus, p => p.LoadIncidentTypeData(), isTalroNorUser);
            await LoadCacheFor<IViolationData>(ViolationData.CacheStatus, p => p.LoadViolationData(), isTalroNorUser);
            await LoadCacheFor<IDispositionData>(DispositionData.CacheStatus, p => p.LoadDispositionData(), isTalroNorUser);
            await LoadCacheFor<AreaBeatSectorData>(AreaBeatSectorData.CacheStatus, p => p.LoadAreaBeatSectorData(), isTalroNorUser);
            // Backup officers load only with daily events and printer settings only with
            // citations; GetLoadedStatuses applies the same two conditions.
            await LoadCacheFor<BackupOfficerData>(BackupOfficerData.CacheStatus, p => p.LoadBackupOfficerData(), isTalroNorUser && _hasDailyEvent);
            await LoadCacheFor<PrinterSettingsData>(PrinterSettingsData.CacheStatus, p => p.LoadPrinterSettingData(), isTalroNorUser && _hasCitation);
            await LoadCacheFor<ILocationBeaconData>(LocationBeaconData.CacheStatus, p => p.LoadLocationBeaconData(), isTalroNorUser);

            // Passing false skips report details. For example, LoadBoloAndData(false) reaches
            // BoloData.ExecuteSyncAsync with a false state, so PullReportDetails is not called
            // there.
            await LoadCacheFor<ICaseReportData>(CaseReportData.CacheStatus, p => p.LoadCaseReportAndData(false), _hasCaseReport);
            await LoadCacheFor<ICitationData>(CitationData.CacheStatus, p => p.LoadCitationAndData(false), _hasCitation);
            await LoadCacheFor<IBoloData>(BoloData.CacheStatus, p => p.LoadBoloAndData(false), _hasBolo);
            await LoadCacheFor<IPassDownLogData>(PassDownLogData.CacheStatus, p => p.LoadPassDownLogAndData(false), _hasPassDownLog);
            // Gets all four module flags and runs once, after the module lists are cached, for any
            // report module.
            await LoadCacheFor<IReportMiscData>(ReportMiscData.CacheStatus, p => p.LoadReportData(_hasCaseReport, _hasCitation, _hasBolo, _hasPassDownLog), hasReports);
            await LoadCacheFor<IDailyEventData>(DailyEventData.CacheStatus, p => p.LoadDailyEventAndData(), _hasDailyEvent);
            await LoadCacheFor<IDispatchCallInfoData>(DispatchCallInfoData.CacheStatus, p => p.LoadDispatchCallListData(), _hasDispatch);
            // The guard tour load receives null, and the daily event and dispatch loads take no
            // argument.
            await LoadCacheFor<IGuardTourData>(GuardTourData.CacheStatus, p => p.LoadGuardToursAndData(null), _hasGuardTour);
        }

        /// <summary>
        /// The statuses this user's load sets; the others stay NotStarted and are not waited for.
        /// </summary>
        private IEnumerable<CacheStatus> GetLoadedStatuses()
        {
            // The conditions here must match the gates in LoadCache. A status counted here that
            // never loads stays NotStarted, and IsCacheCompletedSuccessfully would then stay
            // false.
            if (!_isItrakUser)
            {
                yield return DictionaryData.CacheStatus;
                yield return GroupDictionaryMappingData.CacheStatus;
                yield return GroupModuleReportTypeData.CacheStatus;
                yield return SubReportTypeData.CacheStatus;
                yield return LocationData.CacheStatus;
                yield return IncidentTypeData.CacheStatus;
                yield return ViolationData.CacheStatus;
                yield return DispositionData.CacheStatus;
                yield return AreaBeatSectorData.CacheStatus;
                yield return LocationBeaconData.CacheStatus;
                if (_hasDailyEvent) yield return BackupOfficerData.CacheStatus;
                if (_hasCitation) yield return PrinterSettingsData.CacheStatus;
            }

            foreach (var status in GetModuleStatuses())
            {
                yield return status;
            }
        }

        private IEnumerable<CacheStatus> GetModuleStatuses()
        {
            if (_hasCaseReport) yield return CaseReportData.CacheStatus;
            if (_hasCitation) yield return CitationData.CacheStatus;
            if (_hasBolo) yield return BoloData.CacheStatus;
            if (_hasPassDownLog) yield return PassDownLogData.CacheStatus;
            // ReportMiscData is counted when any report module is granted, matching the hasReports
            // gate in LoadCache.
            if (_hasCaseReport || _hasCitation || _hasBolo || _hasPassDownLog) yield return ReportMiscData.CacheStatus;
            if (_hasDailyEvent) yield return DailyEventData.CacheStatus;
            if (_hasDispatch) yield return DispatchCallInfoData.CacheStatus;
            if (_hasGuardTour) yield return GuardTourData.CacheStatus;
        }

        private IEnumerable<(string, CacheStatus)> GetAllStatuses()
        {
            // Lists every status, whatever the user's flags.
            yield return (nameof(DictionaryData), DictionaryData.CacheStatus);
            yield return (nameof(GroupDictionaryMappingData), GroupDictionaryMappingData.CacheStatus);
            yield return (nameof(GroupModuleReportTypeData), GroupModuleReportTypeData.CacheStatus);
            yield return (nameof(SubReportTypeData), SubReportTypeData.CacheStatus);
            yield return (nameof(LocationData), LocationData.CacheStatus);
            yield return (nameof(IncidentTypeData), IncidentTypeData.CacheStatus);
            yield return (nameof(ViolationData), ViolationData.CacheStatus);
            yield return (nameof(DispositionData), DispositionData.CacheStatus);
            yield return (nameof(AreaBeatSectorData), AreaBeatSectorData.CacheStatus);
            yield return (nameof(BackupOfficerData), BackupOfficerData.CacheStatus);
            yield return (nameof(PrinterSettingsData), PrinterSettingsData.CacheStatus);
            yield return (nameof(LocationBeaconData), LocationBeaconData.CacheStatus);
            yield return (nameof(CaseReportData), CaseReportData.CacheStatus);
            yield return (nameof(CitationData), CitationData.CacheStatus);
            yield return (nameof(BoloData), BoloData.CacheStatus);
            yield return (nameof(PassDownLogData), PassDownLogData.CacheStatus);
            yield return (nameof(ReportMiscData), ReportMiscData.CacheStatus);
            yield return (nameof(DailyEventData), DailyEventData.CacheStatus);
            yield return (nameof(DispatchCallInfoData), DispatchCallInfoData.CacheStatus);
            yield return (nameof(GuardTourData), GuardTourData.CacheStatus);
        }

        private void SetAllStatuses(CacheStatus status)
        {
            // Covers the same twenty statuses that GetAllStatuses lists; a new data class needs
            // adding to both.
            DictionaryData.CacheStatus = status;
            GroupDictionaryMappingData.CacheStatus = status;
            GroupModuleReportTypeData.CacheStatus = status;
            SubReportTypeData.CacheStatus = status;
            LocationData.CacheStatus = status;
            IncidentTypeData.CacheStatus = status;
            ViolationData.CacheStatus = status;
            DispositionData.CacheStatus = status;
            AreaBeatSectorData.CacheStatus = status;
            BackupOfficerData.CacheStatus = status;
            PrinterSettingsData.CacheStatus = status;
            LocationBeaconData.CacheStatus = status;
            CaseReportData.CacheStatus = status;
            CitationData.CacheStatus = status;
            BoloData.CacheStatus = status;
            PassDownLogData.CacheStatus = status;
            ReportMiscData.CacheStatus = status;
            DailyEventData.CacheStatus = status;
            DispatchCallInfoData.CacheStatus = status;
            GuardTourData.CacheStatus = status;
        }

        /// <summary>
        /// Requests for tables outside _offlineSyncTables are left as they are.
        /// </summary>
        private void HandleDataSyncFilter(object sender, IDataSyncRequest e)
        {
            // Matching uses the exact table type; requests for any other table keep their own
            // address and headers.
            if (!_offlineSyncTables.Contains(e.DataSyncTable))
            {
                return;
            }

            // Reads the current field, so a Reset after Init redirects requests made from then on.
            e.ConfigureBaseAddress(_dataSyncBaseUri);
            // The header value is read from the data client on each request, so every request
            // carries the value current at that time.
            e.ConfigureCustomHeaders(new Dictionary<string, string>() { { "Authorization", _dataClient.AuthorizationHeader } });
        }
    }
}
