using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Melberel.DataSync.Core;

using SQLite;

using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;

using Microsoft.AppCenter.Analytics;

using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;

using ServiceStack.Text;

using iTrak.Mobile.DTO;
using iTrak.Mobile.DTO.DailyLog;
using iTrak.Mobile.DTO.IncidentFile;
using Melberel.DataSync.Client;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    /// <summary>
    /// Data Access class for Daily Logs
    /// </summary>
    public class DailyLogData : BaseData, IDailyLogData
    {
        #region Properties

        /// <summary>
        /// The url used to retrieve the daily log API objects
        /// </summary>
        public const string DailyLogUrl = @"/api/v1/DailyLog";

        /// <summary>
        /// The url used to retrieve the person API objects
        /// </summary>
        public const string PersonUrl = @"/api/v1/Person";

        /// <summary>
        /// Status of the sync offline, owned locally by the DailyLog data object
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        #endregion

        #region Instance Fields

        private readonly IAuthenticationManager _authenticationManager;
        private readonly ICacheManager _cacheManager;
        private readonly IUserData _userData;
        private readonly IDataClient _dataClient;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the daily logs data
        /// </summary>
        /// <param name="authenticationManager"></param>
        /// <param name="cacheManager"></param>
        /// <param name="userData"></param>
        /// <param name="dataClient"></param>
        public DailyLogData
            (
            IAuthenticationManager authenticationManager,
            ICacheManager cacheManager,
            IUserData userData,
            IDataClient dataClient
            )
        {
            _authenticationManager = authenticationManager;
            _cacheManager = cacheManager;
            _userData = userData;
            _dataClient = dataClient;
        }

        #endregion

        #region IDailyLogData

        /// <summary>
        /// Will pull latest daily log data from the server
        /// </summary>
        /// <returns></returns>
        public async Task LoadDailyLogAndData()
        {
            // Runs the sync through the base class using the static CacheStatus, so the status is
            // shared by every DailyLogData instance.
            await Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager);
        }

        /// <summary>
        /// Retrieves a list of daily log instances from offline DB
        /// </summary>
        /// <returns></returns>
        public async Task<List<DailyLog>> GetDailyLogsAsync()
        {
            try
            {
                // A full sync runs before each read, so this call does network work. Any failure,
                // including a failed sync, is logged and gives an empty list rather than an
                // exception.
                await LoadDailyLogAndData();
                
                var allDailyLogs = await _cacheManager.GetOfflineSyncTable<DailyLog>().ToListAsync();
                // Callers always get a list, never null.
                return allDailyLogs != null && allDailyLogs.Count > 0 ? allDailyLogs : new List<DailyLog>();
            }
            catch (Exception e)
            {
                Logger.Log(e);
                return new List<DailyLog>();
            }
        }

        public async Task<List<IDailyLog>> SearchDailyLogsWithOptions(DailyLogRequest request)
        {
            try
            {
                Analytics.TrackEvent(@"Search Daily Logs");

                // An exception is logged and yields an empty list, the same result as a search
                // that matches nothing.
                var response = await _dataClient.GetAsync<Response<DailyLog>, DailyLogRequest>(request, DailyLogUrl);
                if (response.Results != null && response.Results.Count > 0)
                {
                    return response.Results.Cast<IDailyLog>().ToList();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            return new List<IDailyLog>();
        }

        public List<IDailyLog> SearchOfflineDailyLogsWithOptions(DailyLogRequest request)
        {
            var dailyLogs = new List<IDailyLog>();

            try
            {
                Analytics.TrackEvent(@"Get Offline Search DailyLogs");

                var querySQL = new StringBuilder(" SELECT * FROM [DailyLog]");
                UpdateSearchOfflineDailyLogQuery(request, querySQL);

                // The trailing 0 is passed as a query argument, but the built SQL has no
                // placeholders, so every filter value is written into the string itself.
                var offlineResults = _dataClient.OfflineDB.Query<DailyLog>(querySQL.ToString(), 0).OrderByDescending(d => d.RecordDate).ToList();
                dailyLogs.AddRange(offlineResults);

                // The DailyLog results come first, newest first, and incident files follow, each
                // group ordered on its own; the combined list is not re-sorted across the two
                // groups.
                var ignoreDailyLogIds = offlineResults.Select(x => x.DailyLogId).ToArray();

                querySQL = new StringBuilder(" SELECT * FROM [IncidentFile]");
                UpdateSearchOfflineIncidentFileDailyLogQuery(request, ignoreDailyLogIds, querySQL);

                var otherQueryResults = _dataClient.OfflineDB.Query<IncidentFile>(querySQL.ToString(), 0).OrderByDescending(d => d.RecordDate).ToList();
                dailyLogs.AddRange(otherQueryResults);
            }
            catch (Exception e)
            {
                Logger.Log(e);
            }

            return dailyLogs;
        }

        /// <summary>
        /// Retrieves a daily log by ID from the Sync table
        /// </summary>
        /// <param name="dailyLogId"></param>
        /// <returns></returns>
        public IDailyLog GetSyncTableDailyLogById(Guid dailyLogId)
        {
            // The DailyLog table is checked first; only when no log has the id is the IncidentFile
            // table searched, so this returns null when neither holds it.
            var dailyLog = _cacheManager.GetOfflineSyncTable<DailyLog>().FirstOrDefault(p => p.DailyLogId == dailyLogId);
            if (dailyLog != null)
            {
                return dailyLog;
            }

            var incidentFile = _cacheManager.GetOfflineSyncTable<IncidentFile>().FirstOrDefault(p => p.DailyLogId == dailyLogId);
            return incidentFile;
        }

        /// <summary>
        /// Pull daily log instance by daily log ID
        /// </summary>
        /// <param name="dailyLogId"></param>
        /// <returns></returns>
        public async Task PullDailyLogById(Guid dailyLogId)
        {
            // Unlike a full sync, this filter pulls one active log by id, and shouldIgnoreDelta is
            // true so the pull does not depend on the last delta point for this sync key.
            var query = $@"IsInactive = False and DailyLogId = ""{dailyLogId}""";
            const string SyncKey = @"DailyLogSync";

            try
            {
                // The log is pulled before its media, info-from and incident files, which are
                // filtered by the same id.
                await PullDailyLog(SyncKey, query, true);
                await PullDailyLogDigitalMedia(SyncKey, new List<Guid>() { dailyLogId });
                await PullDailyLogInfoFrom(SyncKey, new List<Guid>() { dailyLogId });
                await PullDailyLogIncidentFile(SyncKey, new List<Guid>() { dailyLogId });
            }
            catch (DataSyncException dse) when (dse.Type == DataSyncExceptionType.Unauthorized)
            {
                _authenticationManager.SetIsAuthenticated(false);
            }
            catch (DataSyncException dse) when (dse.Type == DataSyncExceptionType.ServerDown)
            {
                _authenticationManager.SetIsServerUnavailable(true);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data for Search result item from DailyLogTable, expression: '{query}'", e));
                throw;
            }
        }

        /// <summary>
        /// Used to get the DailyLogAssocMedia objects
        /// </summary>
        /// <returns></returns>
        public List<DailyLogDigitalMedia> GetDailyLogDigitalMedia(params string[] dailyLogIds)
        {
            // Media is matched on a string ParentId, unlike the Guid keys used by the other
            // lookups, and inactive rows are left out.
            return _dataClient.OfflineDB.Table<DailyLogDigitalMedia>().Where(x => dailyLogIds.Contains(x.ParentId) && !x.IsInactive).ToList();
        }

        /// <summary>
        /// Used to get the DailyLogInfoFrom records
        /// </summary>
        /// <returns></returns>
        public List<DailyLogInfoFrom> GetDailyLogInfoFrom(params Guid[] dailyLogIds)
        {
            return _dataClient.OfflineDB.Table<DailyLogInfoFrom>().Where(x => dailyLogIds.Contains(x.DailyLogGuid) && !x.IsInactive).ToList();
        }

        /// <summary>
        /// Used to get the DailyLogIncidentFile records
        /// </summary>
        /// <returns></returns>
        public List<IncidentFile> GetDailyLogIncidentFiles(params Guid[] dailyLogIds)
        {
            var dailyLogFiles = _dataClient.OfflineDB.Table<IncidentFile>().Where(x => dailyLogIds.Contains(x.DailyLogId) && !x.IsInactive).ToList();
            return dailyLogFiles;
        }

        /// <summary>
        /// The function returns datasync table which can be used to get data from any table
        /// </summary>
        /// <typeparam name="TOfflineSyncTable"></typeparam>
        /// <returns></returns>
        public IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>() where TOfflineSyncTable : class, ISynchronizable, new()
        {
            return _cacheManager.GetOfflineSyncTable<TOfflineSyncTable>();
        }

        /// <summary>
        /// Create a new daily log
        /// </summary>
        /// <returns></returns>
        public DailyLog NewDailyLog(Property property)
        {
            // The log is marked temporary with status Open, and the current user is both recorder
            // and creator. The department id stays null when no department is set.
            var user = _userData.GetUser();
            var department = _userData.GetDepartment();

            var newDailyLog = new DailyLog()
            {
                PropertyGUID = property.Id,
                Property = property.Name,
                Recorder = user.UserName,
                CreatedBy = user.UserName,
                OccurredDate = DateTime.Now,
                CreatedDate = DateTime.Now,
                Status = DailyLogStatuses.Open,
                DepartmentGUID = department?.Id,
                IsTemporary = true
            };

            return newDailyLog;
        }

        /// <summary>
        /// The function used to get the daily log infoFrom history
        /// </summary>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        public List<DailyLogInfoFromSelectionHistory> GetDailyLogInfoFromSelectionHistory(string searchTerm = null)
        {
            // With no search term, the full history comes back newest first. With a term, it is
            // filtered by a case-insensitive substring of the name and sorted by name.
            if (string.IsNullOrWhiteSpace(searchTerm))
            {
                return _dataClient.OfflineDB.Table<DailyLogInfoFromSelectionHistory>().OrderByDescending(x => x.LastSelectedDate).ToList();
            }
            else
            {
                return _dataClient.OfflineDB.Table<DailyLogInfoFromSelectionHistory>().Where(x => x.FullName.ToLower().Contains(searchTerm.ToLower())).OrderBy(x => x.FullName).ToList();
            }
        }

        /// <summary>
        /// Save the DailyLogInfoFromSelection item to the history
        /// </summary>
        /// <param name="newDailyLogInfoFromSelectionHistory"></param>
        public void SaveDailyLogInfoFromSelectionHistory(DailyLogInfoFromSelectionHistory newDailyLogInfoFromSelectionHistory)
        {
            // At most one entry per person is kept: an existing person only gets a new
            // LastSelectedDate, and anyone else is inserted.
            var infoFromSelectionHistory = GetDailyLogInfoFromSelectionHistory();
            var changedEntry = infoFromSelectionHistory.FirstOrDefault(x => x.PersonGuid == newDailyLogInfoFromSelectionHistory.PersonGuid);

            if (changedEntry != null)
            {
                changedEntry.LastSelectedDate = newDailyLogInfoFromSelectionHistory.LastSelectedDate;
                //pk of the item is the guid, so we just use to update method
                _dataClient.OfflineDB.Update(changedEntry);
            }
            else
            {
                // Insert the new entry
                _dataClient.OfflineDB.Insert(newDailyLogInfoFromSelectionHistory);
            }
        }

        /// <summary>
        /// The function used to search for a person using the 3 letters in first last name 
        /// </summary>
        /// <param name="searchTerm"></param>
        /// <returns></returns>
        public async Task<List<Person>> SearchInfoFromAsync(string searchTerm = null)
        {
            // Terms shorter than three characters return an empty list without calling the server.
            if (string.IsNullOrWhiteSpace(searchTerm) || searchTerm.Length < 3)
            {
                return new List<Person>();
            }

            // The search term is put into the query string as given.
            var url = $@"{PersonUrl}/FindByName?nameLookFor={searchTerm}";
            try
            {
                var response = await _dataClient.GetAsync<Response<Person>>(url, true);
                // A null response or null results gives an empty list. Network errors are logged
                // and rethrown to the caller, unlike the daily log search.
                return response?.Results ?? new List<Person>();
            }
            catch (Exception e)
            {
                Logger.Log(e);
                throw;
            }
        }

        #endregion

        #region BaseData

        protected override async Task ExecuteSyncAsync(object state)
        {
            // The sync key to use for sync table pulls made in this class
            const string SyncKey = @"DailyLogSync";

            // Local changes are pushed before anything is pulled, so pending edits reach the
            // server before the server data is applied.
            await _cacheManager.PushOfflineSyncTables();

            // This wipes the local history and reloads it; if the request fails it rethrows, and
            // the daily log pull below does not run.
            await LoadDailyLogInfoFromSelectionHistory();

            // Pull the sync table
            await PullDailyLog(SyncKey);

            // Child tables are filtered by the ids now in the local DailyLog table, so the log
            // pull must finish first. With no local logs the child pulls are skipped entirely.
            var dailyLogIds = _cacheManager.GetOfflineSyncTable<DailyLog>().Select(p => p.DailyLogId).ToList();
            if (dailyLogIds?.Count > 0)
            {
                await PullDailyLogDigitalMedia(SyncKey, dailyLogIds);
                await PullDailyLogInfoFrom(SyncKey, dailyLogIds);
                await PullDailyLogIncidentFile(SyncKey, dailyLogIds);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// This function adds the WHERE to the request query
        /// </summary>
        /// <param name="request"></param>
        /// <param name="query"></param>
        private void UpdateSearchOfflineDailyLogQuery(DailyLogRequest request, StringBuilder query)
        {
            // When the request has no start, the window defaults to the last two days;
            // OccurredDate is compared as a tick count, so 1 Jan 2024 00:00 becomes
            // 638396640000000000.
            var startTicks = (request.Start ?? DateTime.Now.AddDays(-2)).Ticks;
            var endTicks = (request.End ?? DateTime.Now).Ticks;

            query.AppendFormat(@" WHERE OccurredDate >= '{0}' ", startTicks.ToString());
            query.AppendFormat(@" AND OccurredDate <= '{0}' ", endTicks.ToString());

            // Guid.Empty means no property filter, so logs from all properties match.
            if (!request.PropertyGUID.Equals(Guid.Empty))
            {
                query.AppendFormat(@" AND PropertyGUID = '{0}'", request.PropertyGUID.ToString());
            }
        }

        /// <summary>
        /// This function adds the WHERE to the request query
        /// </summary>
        /// <param name="request"></param>
        /// <param name="dailyLogIdsToIgnore"></param>
        /// <param name="query"></param>
        private void UpdateSearchOfflineIncidentFileDailyLogQuery(DailyLogRequest request, Guid[] dailyLogIdsToIgnore, StringBuilder query)
        {
            // The same default window and property filter as the daily log query, applied to the
            // incident file's own DailyLogOccurredDate.
            var startTicks = (request.Start ?? DateTime.Now.AddDays(-2)).Ticks;
            var endTicks = (request.End ?? DateTime.Now).Ticks;

            query.AppendFormat(@" WHERE DailyLogOccurredDate >= '{0}' ", startTicks.ToString());
            query.AppendFormat(@" AND DailyLogOccurredDate <= '{0}' ", endTicks.ToString());

            if (!request.PropertyGUID.Equals(Guid.Empty))
            {
                query.AppendFormat(@" AND PropertyGUID = '{0}'", request.PropertyGUID.ToString());
            }

            if (dailyLogIdsToIgnore != null && dailyLogIdsToIgnore.Length > 0)
            {
                // Logs already returned from the DailyLog table are excluded here, so a log stored
                // in both tables appears only once in the combined result. Ids are joined as
                // 'a','b','c' inside one NOT IN list.
                query.AppendFormat(@" AND DailyLogId NOT IN ('{0}')", string.Join("','", dailyLogIdsToIgnore));
            }
        }

        /// <summary>
        /// Load daily log InfoFrom selection history
        /// </summary>
        /// <returns></returns>
        private async Task LoadDailyLogInfoFromSelectionHistory()
        {
            try
            {
                var request = new DailyLogInfoFromSelectionHistoryRequest()
                {
                    MaxResults = 25,
                    IncludeCompany = false,
                    IncludeContact = false,
                    IncludePersonnel = true,
                    IncludeSubject = false
                };

                var response = await _dataClient.GetAsync<Response<DailyLogInfoFromSelectionHistory>, DailyLogInfoFromSelectionHistoryRequest>(request, @"/api/v1/DailyLog/InfoFromSelectionHistory");
                _dataClient.OfflineDB.DeleteAll<DailyLogInfoFromSelectionHistory>();
                if (response.Results != null && response.Results.Count > 0)
                {
                    // Passing true runs the insert in one transaction, so the history is stored
                    // either fully or not at all.
                    _dataClient.OfflineDB.InsertAll(response.Results, true);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e);
                throw;
            }
        }

        /// <summary>
        /// Pull the Daily Logs local sync table and apply any required updates/changes from server
        /// </summary>
        /// <returns></returns>
        private async Task PullDailyLog(string syncKey, string filterExpression = null, bool shouldIgnoreDelta = false)
        {
            try
            {
                var dailyLogTable = _cacheManager.GetOfflineSyncTable<DailyLog>();
                var queryOptions = new SyncQueryOptions()
                {
                    FilterExpression = filterExpression
                };

                // Without a filter every daily log the server offers is pulled, and
                // shouldIgnoreDelta stays false so only changes are fetched.
                await dailyLogTable.PullAsync(syncKey, queryOptions, shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DailyLogTable, expression: '{filterExpression}'", e));
                throw;
            }
        }

        /// <summary>
        /// Pull the daily log digital media local sync table and apply any required updates/changes from server
        /// </summary>
        /// <returns></returns>
        private async Task PullDailyLogDigitalMedia(string syncKey, List<Guid> dailyLogIds)
        {
            // Ids are joined with semicolons, e.g. ParentID=(id1;id2). The string is built before
            // the count check, so an empty list gives ParentID=() but is never sent.
            var query = @"ParentID=(" + string.Join(@";", dailyLogIds) + @")";

            try
            {
                var dailyLogDigitalMedia = _cacheManager.GetOfflineSyncTable<DailyLogDigitalMedia>();
                if (dailyLogIds.Count > 0)
                {
                    var queryOptions = new SyncQueryOptions()
                    {
                        FilterExpression = query
                    };

                    await dailyLogDigitalMedia.PullAsync(syncKey, queryOptions);
                }
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DailyLogDigitalMediaTable, expression: '{query}'", e));
                throw;
            }
        }

        /// <summary>
        /// Pull the daily log info from sync table and apply any required updates/changes from server
        /// </summary>
        /// <returns></returns>
        private async Task PullDailyLogInfoFrom(string syncKey, List<Guid> dailyLogIds)
        {
            // Same filter form as the media pull, keyed on DailyLogGuid.
            var query = @"DailyLogGuid=(" + string.Join(@";", dailyLogIds) + @")";

            try
            {
                var dailyLogInfoFrom = _cacheManager.GetOfflineSyncTable<DailyLogInfoFrom>();
                if (dailyLogIds.Count > 0)
                {
                    var queryOptions = new SyncQueryOptions()
                    {
                        FilterExpression = query
                    };
                    await dailyLogInfoFrom.PullAsync(syncKey, queryOptions);
                }
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DailyLogInfoFromTable, expression: '{query}'", e));
                throw;
            }
        }

        /// <summary>
        /// Pull the Daily Log IncidentFile local sync table and apply any required updates/changes from server
        /// </summary>
        /// <returns></returns>
        private async Task PullDailyLogIncidentFile(string syncKey, List<Guid> dailyLogIds)
        {
            // Incident files name their daily log in DailyLogId.
            var query = @"DailyLogId=(" + string.Join(@";", dailyLogIds) + @")";

            try
            {
                var incidentFile = _cacheManager.GetOfflineSyncTable<IncidentFile>();
                if (dailyLogIds.Count > 0)
                {
                    var queryOptions = new SyncQueryOptions()
                    {
                        FilterExpression = query
                    };
                    await incidentFile.PullAsync(syncKey, queryOptions);
                }
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from IncidentFileTable, expression: '{query}'", e));
                throw;
            }
        }
        #endregion
    }
}
