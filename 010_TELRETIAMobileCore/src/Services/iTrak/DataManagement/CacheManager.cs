/*
 * Tracks and prepares the iTrak offline cache and data sync for a mobile client. It decides which
 * parts to load, check and reset (user, dropdown, daily log, incident file, watched list, guard
 * tour) from the user's module permissions and the saved settings. The two module flags stay false
 * until SetDataSyncUserPermissions runs, so call it before CreateOfflineSyncTables, LoadCache or
 * the status checks if they should match the user. Guard tour work is passed to a second cache
 * manager whenever HasGuardTour is true. Sync requests for the daily log and incident file tables
 * are sent to the "/api/v1" address with the client's authorization header, through a filter
 * hooked onto the sync client.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Common.Mobile.Core.Interfaces;
using Melberel.DataSync.Client;
using Plugin.Connectivity.Abstractions;
using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using iTrak.Mobile.DTO.IncidentFile;
using TELRETIA.Mobile.Core.Models;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Enums.iTrak;
using Prirotix.Mobile.Core.Models;
using TelretiaDataManagement = TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;

namespace TELRETIA.Mobile.Core.Services.iTrak.DataManagement
{
    public class CacheManager : CacheManagerBase, ICacheManager
    {
        /// <summary>
        /// Holds the same ten types that CreateOfflineSyncTables configures for the daily log and
        /// incident file modules. HandleDataSyncFilter changes requests only for these types, so
        /// guard tour tables keep the settings their own manager gives them.
        /// </summary>
        private static readonly IList<Type> _offlineSyncTables = new List<Type>() {typeof(DailyLog), typeof(DailyLogDigitalMedia), typeof(DailyLogInfoFrom), typeof(IncidentFile), typeof(IncidentFileDigitalMedia), typeof(IncidentFileNarrative), typeof(IncidentFileParticipant), typeof(Personnel), typeof(Contact), typeof(Subject)};

        /// <summary>
        /// Rebuilt by Reset from the data client's base URI. A base of X gives "X/api/v1". It is
        /// not readonly so that Reset can rebuild it after the client's base URI changes.
        /// </summary>
        private string _dataSyncBaseUri;
        private readonly IDataClient _dataClient;
        private readonly IDataSyncUploadHandler _dataSyncUploadHandler;
        private readonly IUserPermissionData _userPermissionData;
        private readonly TelretiaDataManagement.ICacheManager _telretiaCacheManager;
        private bool _hasDailyLog;
        private bool _hasIncidentFile;
        
        public bool HasGuardTour { get; set; }

        /// <summary>
        /// True only when the WatchedListSettings table exists, has at least one row and its first
        /// row has the flag set. Each read queries the offline database up to three times and loads
        /// every row just to count them.
        /// </summary>
        public bool HasWatchedListLicense => _dataClient.TableExists<WatchedListSettings>() && _dataClient.OfflineDB.Table<WatchedListSettings>().ToList().Count > 0 && _dataClient.OfflineDB.Table<WatchedListSettings>().FirstOrDefault().HasWatchedListLicense;

        /// <summary>
        /// Same checks as HasWatchedListLicense, but it reads the notifications flag from the first
        /// settings row.
        /// </summary>
        public bool HasWatchedListNotifications => _dataClient.TableExists<WatchedListSettings>() && _dataClient.OfflineDB.Table<WatchedListSettings>().ToList().Count > 0 && _dataClient.OfflineDB.Table<WatchedListSettings>().FirstOrDefault().HasWatchedListNotifications;
        
        public CacheManager(IDataClient dataClient, IApplicationSettings applicationSettings, IConnectivity connectivityManager, IDataSyncManager dataSyncManager, IDataSyncUploadHandler dataSyncUploadHandler, IUserPermissionData userPermissionData, TelretiaDataManagement.ICacheManager telretiaCacheManager) : base(applicationSettings, dataSyncManager, connectivityManager)
        {
            _dataClient = dataClient;
            _dataSyncUploadHandler = dataSyncUploadHandler;
            _userPermissionData = userPermissionData;
            _telretiaCacheManager = telretiaCacheManager;

            // Settings are loaded first, so HasGuardTour is read from the saved settings.
            _applicationSettings.Load();
            // This is a copy taken at construction. A later change to the saved setting takes
            // effect here only if the property is set again.
            HasGuardTour = _applicationSettings.HasGuardTour;
            // Must run after _dataClient is assigned, because Reset reads its BaseUri.
            Reset();
        }

        public override void Reset()
        {
            // Called from the constructor and can be called again. The sync filter reads this
            // field on every request, so a rebuilt address applies from the next request onward.
            _dataSyncBaseUri = $"{_dataClient.BaseUri}/api/v1";
        }

        public override bool IsUserLoggedIn()
        {
            // The user counts as logged in as soon as any ITrakUser row is cached. Nothing about
            // that row is checked.
            return _dataClient.OfflineDB.Table<ITrakUser>().FirstOrDefault() != null;
        }

        /// <summary>
        /// With neither module permitted this returns true without looking at the user or dropdown
        /// status. With only daily log permitted, the incident file status is ignored; user,
        /// dropdown and daily log must all have CompletedSuccessfully.
        /// </summary>
        public override bool IsCacheCompletedSuccessfully()
        {
            if (!(_hasDailyLog || _hasIncidentFile))
            {
                return true;
            }

            return UserData.CacheStatus == CacheStatus.CompletedSuccessfully &&
                   DropdownData.CacheStatus == CacheStatus.CompletedSuccessfully &&
                   (!_hasDailyLog   || DailyLogData.CacheStatus   == CacheStatus.CompletedSuccessfully) &&
                   (!_hasIncidentFile || IncidentFileData.CacheStatus == CacheStatus.CompletedSuccessfully);
        }

        /// <summary>
        /// Only Started counts as loading here, so a part still at NotStarted does not make this
        /// true. Unlike IsCacheCompletedSuccessfully, it also looks at guard tour and watched list
        /// when those are enabled.
        /// </summary>
        public bool IsCacheLoading()
        {
            var isLoading = UserData.CacheStatus     == CacheStatus.Started 
                         || DropdownData.CacheStatus == CacheStatus.Started;

            if (_hasDailyLog)
            {
                isLoading |= DailyLogData.CacheStatus == CacheStatus.Started;
            }

            if (_hasIncidentFile)
            {
                isLoading |= IncidentFileData.CacheStatus == CacheStatus.Started;
            }

            if (HasGuardTour)
            {
                isLoading |= _telretiaCacheManager.IsGuardTourCacheStarted();
            }

            if(HasWatchedListLicense)
            {
                isLoading |= WatchedListData.CacheStatus == CacheStatus.Started;
            }
            
            return isLoading;
        }

        /// <summary>
        /// NotStarted counts as loading here. This is true before any load begins and stays true
        /// until dropdown, daily log and user data each reach a completed state, whether it
        /// succeeded or failed.
        /// </summary>
        public bool IsDailyLogCacheLoading()
        {
            return DropdownData.CacheStatus == CacheStatus.Started || DropdownData.CacheStatus == CacheStatus.NotStarted || DailyLogData.CacheStatus == CacheStatus.Started || DailyLogData.CacheStatus == CacheStatus.NotStarted || UserData.CacheStatus == CacheStatus.Started || UserData.CacheStatus == CacheStatus.NotStarted;
        }

        /// <summary>
        /// Same rule as IsDailyLogCacheLoading, with the incident file status in place of the daily
        /// log status.
        /// </summary>
        public bool IsIncidentFileCacheLoading()
        {
            return DropdownData.CacheStatus == CacheStatus.Started || DropdownData.CacheStatus == CacheStatus.NotStarted || IncidentFileData.CacheStatus == CacheStatus.Started || IncidentFileData.CacheStatus == CacheStatus.NotStarted || UserData.CacheStatus == CacheStatus.Started || UserData.CacheStatus == CacheStatus.NotStarted;
        }

        /// <summary>
        /// All five statuses are checked whatever the module flags are. Guard tour failures are not
        /// included.
        /// </summary>
        public override bool IsCacheWithErrors()
        {
            return DropdownData.CacheStatus    == CacheStatus.CompletedFailed
                || UserData.CacheStatus        == CacheStatus.CompletedFailed
                || DailyLogData.CacheStatus    == CacheStatus.CompletedFailed
                || IncidentFileData.CacheStatus == CacheStatus.CompletedFailed
                || WatchedListData.CacheStatus == CacheStatus.CompletedFailed;
        }

        /// <summary>
        /// Global settings and design field statuses are reset here, but none of this class's
        /// status checks read them.
        /// </summary>
        public override void ResetCacheStatus()
        {
            GlobalSettingsData.CacheStatus = CacheStatus.NotStarted;
            DesignFieldData.CacheStatus = CacheStatus.NotStarted;
            DropdownData.CacheStatus = CacheStatus.NotStarted;
            UserData.CacheStatus = CacheStatus.NotStarted;

            // If either module is permitted, both statuses are reset together, since LoadCache
            // decides separately which of the two to load.
            if (_hasDailyLog || _hasIncidentFile)
            {
                DailyLogData.CacheStatus = CacheStatus.NotStarted;
                IncidentFileData.CacheStatus = CacheStatus.NotStarted;
            }

            if (HasWatchedListLicense)
            {
                WatchedListData.CacheStatus = CacheStatus.NotStarted;
            }

            if (HasGuardTour) 
            {
                _telretiaCacheManager.ResetCacheStatus();
            }
        }

        public void SetDataSyncUserPermissions()
        {
            // These flags steer sync table setup, loading, resetting and the completion checks.
            // Calling this again after permissions change updates all of them.
            _hasDailyLog = _userPermissionData.HasPermission(ITrakModuleType.DailyLog); 
            _hasIncidentFile = _userPermissionData.HasPermission(ITrakModuleType.IncidentFile);
        }

        public override void CreateOfflineTables()
        {
            _dataClient.OfflineDB.CreateTable<ITrakUser>();
            _dataClient.OfflineDB.CreateTable<Department>();
            _dataClient.OfflineDB.CreateTable<RoleAssignment>();
            _dataClient.OfflineDB.CreateTable<Property>();
            _dataClient.OfflineDB.CreateTable<PropertyGroup>();
            _dataClient.OfflineDB.CreateTable<RolePermission>();
            _dataClient.OfflineDB.CreateTable<MobileDigitalMediaManager>();
            _dataClient.OfflineDB.CreateTable<Dropdown>();
            _dataClient.OfflineDB.CreateTable<DailyLogInfoFromSelectionHistory>();
            _dataClient.OfflineDB.CreateTable<UserSettings>();
            _dataClient.OfflineDB.CreateTable<GlobalSettings>();
            _dataClient.OfflineDB.CreateTable<DesignFieldInfo>();
            _dataClient.OfflineDB.CreateTable<WatchedPerson>();
            _dataClient.OfflineDB.CreateTable<AuthorizationInfoModel>();
            // Guard tour tables are created on every call, whatever HasGuardTour is. Sync table
            // setup, by contrast, checks the flag.
            _telretiaCacheManager.CreateOfflineTables();
        }

        public override void DeleteOfflineTables(bool deleteTablesWithDeltaSync)
        {
            // Statuses are reset before rows are removed, so completion checks stop reporting
            // success for data that is being cleared.
            ResetCacheStatus();

            _dataClient.OfflineDB.DeleteAll<ITrakUser>();
            _dataClient.OfflineDB.DeleteAll<Department>();
            _dataClient.OfflineDB.DeleteAll<RoleAssignment>();
            _dataClient.OfflineDB.DeleteAll<Property>();
            _dataClient.OfflineDB.DeleteAll<PropertyGroup>();
            _dataClient.OfflineDB.DeleteAll<RolePermission>();
            _dataClient.OfflineDB.DeleteAll<MobileDigitalMediaManager>();
            _dataClient.OfflineDB.DeleteAll<Dropdown>();
            _dataClient.OfflineDB.DeleteAll<DailyLogInfoFromSelectionHistory>();
            _dataClient.OfflineDB.DeleteAll<UserSettings>();
            _dataClient.OfflineDB.DeleteAll<GlobalSettings>();
            _dataClient.OfflineDB.DeleteAll<DesignFieldInfo>();
            _dataClient.OfflineDB.DeleteAll<WatchedPerson>();
            // deleteTablesWithDeltaSync is only passed on to the guard tour manager. The rows
            // above are cleared here in every case.
            _telretiaCacheManager.DeleteOfflineTables(deleteTablesWithDeltaSync);
        }

        /// <summary>
        /// Init runs only the first time. Later calls reuse the existing configuration, including
        /// the base URI it was built with.
        /// </summary>
        public void CreateOfflineSyncTables(bool deleteExistingData = true)
        {
            if (!_dataSyncManager.IsInitialized)
            {
                _dataSyncManager.Init(cfg => DefineDataSyncConfiguration(cfg, _dataSyncBaseUri, _dataSyncManager, _dataClient, _dataSyncUploadHandler));
            }

            // Removing the handler before adding it leaves exactly one subscription when this
            // method runs again. Removing a handler that is not attached does nothing.
            _dataSyncManager.Configuration.Client.DataSyncFilter -= HandleDataSyncFilter;
            _dataSyncManager.Configuration.Client.DataSyncFilter += HandleDataSyncFilter;

            if (deleteExistingData)
            {
                // With deleteExistingData false, the existing sync state is kept and the same flag
                // goes to each ConfigureSyncFor call below.
                _dataSyncManager.Clear();
            }

            if (_hasDailyLog || _hasIncidentFile)
            {
                _dataSyncManager.ConfigureSyncFor<DailyLog>(deleteExistingData);
                // Only the two digital media tables ask for an id to be generated when none is
                // set.
                _dataSyncManager.ConfigureSyncFor<DailyLogDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<DailyLogInfoFrom>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<IncidentFile>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<IncidentFileDigitalMedia>(generateIdIfUnset: true, deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<IncidentFileNarrative>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<IncidentFileParticipant>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Personnel>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Contact>(deleteExistingData);
                _dataSyncManager.ConfigureSyncFor<Subject>(deleteExistingData);
            }

            // Guard tour tables are configured after the iTrak tables and before the upload queue
            // is restored, so the restore runs with every table set up.
            CreateGuardTourOfflineSyncTables(deleteExistingData);
            _dataSyncManager.RestoreBinaryUploadQueue(false);
        }


        public IDataSyncTable<DigitalMediaBase> GetDigitalMediaOfflineSyncTable(Type tableType)
        {
            // The generic type argument is fixed to DigitalMediaBase, so callers get one table
            // type for both daily log and incident file media.
            return GetDigitalMediaOfflineSyncTable<DigitalMediaBase>(tableType);
        }

        public override async Task<bool> LoadCache(bool forceCacheDownload)
        {
            var result = await base.LoadCache(forceCacheDownload);
            // Load the Guard Tour cache
            return result & await LoadGuardTourCache(forceCacheDownload);
        }

        public bool IsGuardTourCacheCompletedSuccessfully() => _telretiaCacheManager.IsGuardTourCacheCompletedSuccessfully();

        public bool IsGuardTourCacheLoading() => _telretiaCacheManager.IsGuardTourCacheLoading();

        public bool IsUserDataCacheCompletedSuccessfully()
        {
            return UserData.CacheStatus == CacheStatus.CompletedSuccessfully;
        }

        public bool IsWatchedListCacheLoading()
        {
            return WatchedListData.CacheStatus == CacheStatus.Started || WatchedListData.CacheStatus == CacheStatus.NotStarted
                || UserData.CacheStatus == CacheStatus.Started || UserData.CacheStatus == CacheStatus.NotStarted;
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
        /// All five statuses are marked successful whatever the permissions are, so the completion
        /// and loading checks pass without downloading anything.
        /// </summary>
        protected override void SetOfflineModeCache()
        {
            DropdownData.CacheStatus   = CacheStatus.CompletedSuccessfully;
            UserData.CacheStatus       = CacheStatus.CompletedSuccessfully;
            WatchedListData.CacheStatus       = CacheStatus.CompletedSuccessfully;
            DailyLogData.CacheStatus   = CacheStatus.CompletedSuccessfully;
            IncidentFileData.CacheStatus = CacheStatus.CompletedSuccessfully;

            _telretiaCacheManager.ForceSetOfflineModeCacheStatus();
        }

        protected override async Task LoadCache()
        {
            var hasDailyLogModule = _hasDailyLog || _hasIncidentFile;
            // These dropdown type names are requested only for the daily log and incident file
            // modules. The flag passed with them to LoadCacheFor is hasDailyLogModule.
            var dailyLogDropdownTypesToLoad = new[]
            {
                "NarrativeTitle",
                "DetailedReportCustom4",
                "DetailedReportType",
                "Specific",
                "Category",
                "Specifics",
                "Location",
                "Subject",
                "Sublocation",
                "ParticipantRole",
                "ParticipantSecondaryRole"
            };

            await LoadCacheFor<IDropdownData>(DropdownData.CacheStatus, p => p.LoadDropdownData(dailyLogDropdownTypesToLoad), hasDailyLogModule);
            // User data is always loaded, because every completion check depends on it.
            await LoadCacheFor<IUserData>(UserData.CacheStatus, p => p.LoadUserData(), true);
            
            if (HasWatchedListLicense)
            {
                // This call is already inside a check of the same flag, so the value passed to
                // LoadCacheFor is always true here. The daily log and incident file calls below
                // work the same way.
                await LoadCacheFor<IWatchedListData>(WatchedListData.CacheStatus, p => p.LoadWatchedListData(), HasWatchedListLicense);
            }

            if (_hasDailyLog)
            {
                await LoadCacheFor<IDailyLogData>(DailyLogData.CacheStatus, p => p.LoadDailyLogAndData(), _hasDailyLog);
            }

            if (_hasIncidentFile)
            {
                await LoadCacheFor<IIncidentFileData>(IncidentFileData.CacheStatus, p => p.LoadIncidentFileAndData(), _hasIncidentFile);
            }
        }

        /// <summary>
        /// Returns early without guard tour. Otherwise it grants the guard tour manager its sync
        /// permission before that manager configures its own tables.
        /// </summary>
        private void CreateGuardTourOfflineSyncTables(bool deleteExistingData = true)
        {
            if (!HasGuardTour)
            {
                return;
            }

            _telretiaCacheManager.SetDataSyncUserPermissions(true);
            _telretiaCacheManager.CreateOfflineSyncTables(deleteExistingData);
        }

        private async Task<bool> LoadGuardTourCache(bool forceCacheDownload)
        {
            // Returns true when guard tour is off, so it cannot make the combined LoadCache result
            // false.
            if (!HasGuardTour)
            {
                return true;
            }
            return await _telretiaCacheManager.LoadCache(forceCacheDownload);
        }

        /// <summary>
        /// Requests for tables outside _offlineSyncTables are left unchanged.
        /// </summary>
        private void HandleDataSyncFilter(object sender, IDataSyncRequest e)
        {
            if (!_offlineSyncTables.Contains(e.DataSyncTable))
            {
                return;
            }

            e.ConfigureBaseAddress(_dataSyncBaseUri);
            // The header value is read on every request, so whatever AuthorizationHeader holds at
            // that moment is sent.
            e.ConfigureCustomHeaders(new Dictionary<string, string>() { { "Authorization", _dataClient.AuthorizationHeader } });
        }
    }
}
