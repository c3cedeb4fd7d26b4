/*
 * Keeps the device's offline copy of daily events, their backup officers and digital media in step
 * with the server, and answers reads from that copy or from the web API. The sync work in
 * ExecuteSyncAsync runs in order: it pushes local changes, refreshes field definitions and the
 * backup-officer cache, then pulls, either as one batch or as chained pulls keyed by daily event
 * ids. Backup-officer users, people and group links live in plain offline tables. Events, backup
 * officers and media live in sync tables reached through the cache manager. A cached feature flag
 * decides whether the chained path pulls media, and ClearFeatureFlags resets it.
 */
using Common.Mobile.Core;
using TELRETIA.Common.Extensions;
using Shiny;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.DailyEvent;
using Melberel.DataSync.Client;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Common.Enums;
using Melberel.DataSync.Core;
using SQLite;
using TELRETIA.Mobile.Core.Models;
using Microsoft.AppCenter.Analytics;
using FieldDefField = TELRETIA.Dto.FieldDefField;
using Common.Mobile.Core.Utilities;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class DailyEventData:BaseData,IDailyEventData
    {
        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IFieldDefFieldData _fieldDefData;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IReportUserData _reportUserData;
        /// <summary>
        /// Cached answer to whether the server supports the digital-media sync table. Null means it
        /// has not been asked yet, and ClearFeatureFlags sets it back to null so the next check
        /// asks again.
        /// </summary>
        private bool? _hasDigitalMediaAndCaseReportIntegrationSupport;
        
        /// <summary>
        /// Static, so every instance shares one status. LoadDailyEventAndData passes its getter and
        /// setter to the inherited Sync.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        /// <summary>
        /// Relative route used by GetDailyEventsByFilterIds for the online search.
        /// </summary>
        private const string DailyEventUrl = "/api/DailyEvents/";
        public DailyEventData(IDataClient dataClient, ICacheManager cacheManager, IFieldDefFieldData fieldDefData, IAuthenticationManager authenticationManager,IReportUserData reportUserData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _fieldDefData = fieldDefData;
            _authenticationManager = authenticationManager;
            _reportUserData = reportUserData;
            // The backup-officer group link table is not a sync table, so it is created here in
            // the offline database before any method reads or writes it.
            _dataClient.OfflineDB.CreateTable<DailyEventBackupOfficerGroup>();
        }

        public Task LoadDailyEventAndData()
        {
            return Sync(() => CacheStatus, status => CacheStatus = status, _authenticationManager);
        }

        public override void ClearFeatureFlags()
        {
            base.ClearFeatureFlags();
            _hasDigitalMediaAndCaseReportIntegrationSupport = null;
        }

        public string GetDailyEventModuleName()
        {
            return _reportUserData.GetModuleName(ReportType.DailyEvent);
        }

        public DailyEvent NewDailyEvent(int userId, int groupId)
        {
            // Builds an unsaved event for the given user in the given group. The same id is both
            // recorder and owner, and start, end and record date each read the clock separately.
            // Lookup ids start at -1 and text fields start as empty strings rather than null.
            var dailyEvent = new DailyEvent
            {
                IsInactive = false,
                RecordDate = DateTime.Now,
                GroupId = groupId,
                EventEnd = DateTime.Now,
                EventStart = DateTime.Now,
                Recorder = userId,
                UserId = userId,
                ActivityTypeId = -1,
                LocationId = -1,
                SecondaryLocationId = -1,
                StreetNumber = string.Empty,
                DirectionId = -1,
                StreetTypeId = -1,
                Street = string.Empty,
                Apartment = string.Empty,
                City = string.Empty,
                State = string.Empty,
                Zip = string.Empty,
                Country = string.Empty,
                Note = string.Empty,
                BackupOfficers = new List<BackupOfficer>(),
                PassDownExpireDate = null,
                IncludeInPassDown = null,
            };
            return dailyEvent;
        }

        public DailyEvent GetDailyEventByReferenceId(Guid referenceId)
        {
            // Reads the local sync table only, with no server call. Backup officers are kept in
            // their own table and attached by matching DailyEventId, so an event that has not been
            // pulled returns null.
            var dailyEvent = _cacheManager.GetOfflineSyncTable<DailyEvent>().FirstOrDefault(p=>p.ReferenceId == referenceId);

            if (dailyEvent != null)
            {
                dailyEvent.BackupOfficers = _cacheManager.GetOfflineSyncTable<BackupOfficer>().Where(p => p.DailyEventId == dailyEvent.DailyEventId).ToList();
            }

            return dailyEvent;
        }

        public List<User> GetAvailableBackupOfficers(int groupId)
        {
            // Works in two steps: first the user ids linked to the group in the link table that
            // RetrieveBackUpOfficersFromServerAndOrCache fills, then those users with their Person
            // attached. An empty result means the group has no cached links.
            var usersFromGroup = _dataClient.OfflineDB
                .Table<DailyEventBackupOfficerGroup>()
                .Where(p=>p.GroupId == groupId)
                .Select(p => p.UserId)
                .ToList();

            return _dataClient.OfflineDB.Table<User>().Where(p=>usersFromGroup.Contains((int)p.Id))
                .Select(p =>
                {
                    // The lambda has a statement body, so this runs in memory with one Person
                    // lookup per user. fk_Person must have a value, or .Value throws.
                    p.Person = _dataClient.OfflineDB.Table<Person>().FirstOrDefault(x => x.Id == p.fk_Person.Value);
                    return p;
                }).ToList();
        }

        public string GetBackupOfficerFullName(int officerId)
        {
            var user = _dataClient.OfflineDB.Table<User>().FirstOrDefault(p => p.Id == officerId);
            if (user != null)
            {
                var person = _dataClient.OfflineDB.Table<Person>().FirstOrDefault(p => p.Id == user.fk_Person);
                if (person != null)
                {
                    // Formatted as last name, comma, space, first name. A missing user or person
                    // gives an empty string instead.
                    return $"{person.LastName}, {person.FirstName}";
                }
            }

            return string.Empty;
        }
        
        protected override async Task ExecuteSyncAsync(object state)
        {
            await SendAndLoadDailyEventData();
        }

        private async Task SendAndLoadDailyEventData()
        {
            // Local changes are pushed before any pull, so pending edits are sent before the pulls
            // below run.
            await _cacheManager.PushOfflineSyncTables();

            LoadDailyEventFieldDef();
            // Refreshes the backup-officer users and group links before events are pulled. This
            // step reads and writes the plain offline tables, not the sync tables.
            await RetrieveBackUpOfficersFromServerAndOrCache();

            // The BatchPull feature for DailyEvent selects one combined pull. Without it, the
            // pulls run one after another in ExecuteParallelSync.
            var hasDataSyncFeature = await _cacheManager.HasDataSyncFeatureAsync<DailyEvent>(Features.BatchPull);
            if (hasDataSyncFeature)
            {
                await ExecuteBatchSync();
            }
            else
            {
                await ExecuteParallelSync();
            }
        }

        private async Task ExecuteBatchSync()
        {
            var syncKey = "DailyEventSync";
            // Backup officers and media declare DependOn DailyEvent with DailyEventId as the key,
            // so the pulled events supply the ids for their IN filters. Unlike the chained path,
            // media is included here without checking
            // HasDigitalMediaAndCaseReportIntegrationSupportAsync.
            var pullOperations = new List<PullOperation>
            {
                GetDailyEventPullOperation(),
                GetBackupOfficersPullOperation(),
                GetDigitalMediaPullOperation()
            };
            
            // isForSearchResult false marks this as the regular sync, which shares the
            // DailyEventSync key with the chained path.
            await _cacheManager.PullOfflineSyncTables(syncKey, pullOperations, isForSearchResult: false);
        }
        
        private async Task ExecuteParallelSync()
        {
            var syncKey = "DailyEventSync";

            await PullDailyEvent(syncKey);
            // Ids come from the whole local DailyEvent table after the pull, not only the rows the
            // pull just returned, so older cached events also get their officers and media pulled.
            var dailyEventIds = _cacheManager.GetOfflineSyncTable<DailyEvent>().Select(p => p.DailyEventId).ToList();
            // With no cached events, the dependent pulls are skipped.
            if (dailyEventIds?.Count > 0)
            {
                await PullBackupOfficers(syncKey, dailyEventIds);
                var hasDigitalMediaAndCaseReportIntegrationSupport =
                    await HasDigitalMediaAndCaseReportIntegrationSupportAsync();

                if (hasDigitalMediaAndCaseReportIntegrationSupport)
                {
                    await PullDailyEventDigitalMedia(syncKey, dailyEventIds);
                }
            }
        }

        private async Task PullDailyEventDigitalMedia(string syncKey, List<int> dailyEventIds)
        {
            // An empty id list returns without a pull. A null list would throw on Count, and the
            // callers here only pass non-empty lists.
            if (dailyEventIds.Count <= 0)
            {
                return;
            }

            // The ids are passed as objects for the ParentId IN filter, which is typed string.
            var pullOperation = GetDigitalMediaPullOperation()
                .CreateSyncQueryOptions(dailyEventIds.Cast<object>());

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<DailyEventDigitalMedia>();
                await table.PullAsync(syncKey, pullOperation);
            }
            catch (Exception e)
            {
                // The failure is logged with the filter text for context, then rethrown so the
                // sync run sees it.
                Logger.Log(new Exception(
                    $"Error pulling data from DailyEventDigitalMediaTable, expression: '{pullOperation.FilterExpression}'", e));
                throw;
            }
        }

        private void LoadDailyEventFieldDef()
        {
            // Field definitions are set for the DailyEventSingle page of every group in the
            // module. This is one call when batch support exists, otherwise one call per group.
            // Every group id must have a value.
            var groupsList = _reportUserData.GetAllGroupsForModule((int) ZenmerelModuleType.DailyEvent);
            if (_fieldDefData.HasBatchSupport)
            {
                _fieldDefData.SetFieldDefFields(groupsList.Select(x => new FieldDefFieldRequest((int)FieldDefPageEnum.Page.DailyEventSingle, x.Id.Value, true)).ToList());
                return;
            }
            
            foreach (var group in groupsList)
            {
                _fieldDefData.SetFieldDefFields((int)FieldDefPageEnum.Page.DailyEventSingle, group.Id.Value, true);
            }
        }
        private async Task PullDailyEvent(string syncKey)
        {
            // No ids are given, so the filter is the current user's active events recorded since
            // midnight today.
            var queryOptions = GetDailyEventPullOperation().CreateSyncQueryOptions(null);

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<DailyEvent>();
                await table.PullAsync(syncKey, queryOptions);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DailyEventTable, expression: '{queryOptions.FilterExpression}'", e));
                throw;
            }
        }

        private async Task PullDailyEvents(string syncKey, List<int> dailyEventIds)
        {
            // Null ids fall back to today's filter, while a list gives an ID IN filter.
            var queryOptions = GetDailyEventPullOperation(dailyEventIds).CreateSyncQueryOptions(null);

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<DailyEvent>();
                await table.PullAsync(syncKey, queryOptions);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from DailyEventTable, expression: '{queryOptions.FilterExpression}'", e));
                throw;
            }
        }

        private PullOperation GetDailyEventPullOperation(List<int> dailyEventIds = null)
        {
            string filterExpression = null;
            if (dailyEventIds == null)
            {
                // DateTime.Today has a midnight time. For user 12 this gives IsInactive = False
                // and fk_User = 12 and RecordDate >= Datetime with today's date at T00:00:00.
                filterExpression =
                    $"IsInactive = False and fk_User = {_reportUserData.GetUser().Id} and RecordDate >= Datetime(\"{DateTime.Today:yyyy-MM-ddTHH:mm:ss}\")";
            }
            else
            {
                // The IN condition comes from BuildInConditionForQuery over the ID column, and the
                // whole expression is wrapped in parentheses.
                filterExpression = $"(IsInactive = False and ({BuildInConditionForQuery("ID", dailyEventIds)}))";
            }
            
            var pullOperation = new PullOperation()
            {
                DataType = typeof(DailyEvent),
                FilterExpression = filterExpression,
            };

            return pullOperation;
        }
        
        private PullOperation GetBackupOfficersPullOperation()
        {
            // The {0} slot is left for the FilterReplacement below, an IN condition on
            // fk_UserDailyEvent over integer daily event ids.
            string filterExpression = "({0}) and IsInactive = False";
            
            var pullOperation = new PullOperation()
            {
                DataType = typeof(BackupOfficer),
                FilterExpression = filterExpression,
                DependOn = typeof(DailyEvent),
                DependOnProperty = nameof(DailyEvent.DailyEventId),
                FilterReplacement = new InOperatorFilterReplacement("fk_UserDailyEvent", typeof(int))
            };
            return pullOperation;
        }
        
        private PullOperation GetDigitalMediaPullOperation()
        {
            // Follows the same pattern as backup officers, but the IN condition is on ParentId
            // with string values. GetDailyEventDigitalMedia likewise takes string ids.
            const string filterExpression = "({0}) and IsInactive = False";

            var pullOperation = new PullOperation()
            {
                DataType = typeof(DailyEventDigitalMedia),
                FilterExpression = filterExpression,
                DependOn = typeof(DailyEvent),
                DependOnProperty = nameof(DailyEvent.DailyEventId),
                FilterReplacement = new InOperatorFilterReplacement("ParentId", typeof(string))
            };
            return pullOperation;
        }

        private async Task PullBackupOfficers(string syncKey, List<int> dailyEventIds, bool shouldIgnoreDelta = false)
        {
            // Null or empty ids return quietly, so callers need not check first.
            if (dailyEventIds == null || dailyEventIds.Count <= 0)
            {
                return;
            }

            var queryOptions = GetBackupOfficersPullOperation().CreateSyncQueryOptions(dailyEventIds.Cast<object>());

            try
            {
                var table = _cacheManager.GetOfflineSyncTable<BackupOfficer>();
                // shouldIgnoreDelta is forwarded to the pull. Only PullDailyEventById passes true.
                await table.PullAsync(syncKey, queryOptions,shouldIgnoreDelta);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data from BackupOfficerTable, expression: '{queryOptions.FilterExpression}'", e));
                throw;
            }
        }

        private async Task RetrieveBackUpOfficersFromServerAndOrCache()
        {
            var moduleType = ZenmerelModuleType.DailyEvent;
            // A group counts only when it has an id and the user is creator, writer or reader for
            // the module. The permission lookup can run up to three times per group.
            var groupIdsForDailyEvents = _reportUserData.GetAllGroupsForModule((int) moduleType)
                .Where(x => {
                    if (x.Id.HasValue)
                        return (_reportUserData.GetUserRolePermission(moduleType, x.Id.Value)?.IsCreator ?? false) 
                               || (_reportUserData.GetUserRolePermission(moduleType, x.Id.Value)?.IsWriter ?? false) 
                               || (_reportUserData.GetUserRolePermission(moduleType, x.Id.Value)?.IsReader ?? false);
                    return false;
                })
                .Select(x => x.Id.Value)
                .ToArray();
            var groupIdsForBackupOfficers = _dataClient.OfflineDB
                .Table<DailyEventBackupOfficerGroup>()
                .Select(p => p.GroupId)
                .Distinct()
                .ToList();
            var backupOfficerIds = _dataClient.OfflineDB.Table<User>().Select(p => p.Id).ToList();
            
            // Despite its name, this is true when either the cached user table or the group link
            // table is empty, and that forces a refresh.
            var hasBackupOfficersOrGroupsInCache = !backupOfficerIds.Any() || !groupIdsForBackupOfficers.Any();
            
            // The cached groups must match the permitted groups exactly as sets. For example,
            // permitted 3 and 4 with cached 3 and 4 matches. Cached 3 alone, or 3, 4 and 5, fails
            // the count check and forces a refresh.
            var isInCache = groupIdsForDailyEvents.Length == groupIdsForBackupOfficers.Count && groupIdsForDailyEvents.All(groupIdsForBackupOfficers.Contains);
            
            var shouldGetGroups = hasBackupOfficersOrGroupsInCache || !isInCache;

            if (!shouldGetGroups)
            {
                return;
            }
            
            //delete before inserting new data
            WriteToCache(() => {
                _dataClient.OfflineDB.DeleteAll<User>();
                _dataClient.OfflineDB.DeleteAll<Person>();
                _dataClient.OfflineDB.DeleteAll<DailyEventBackupOfficerGroup>();
            });

            var response = await _reportUserData.GetGroupMemberUserList(groupIdsForDailyEvents);
            //store to cache
            if (response?.Count > 0)
            {
                // For each user, this writes the user row, their Person row and one link row for
                // each entry in GroupIds. The inner loop variable holds a group id.
                // InsertOrReplace keeps a user who appears in several groups from being inserted
                // twice.
                WriteToCache(() =>
                {
                    foreach (var user in response)
                    {
                        _dataClient.OfflineDB.InsertOrReplace(user);
                        _dataClient.OfflineDB.InsertOrReplace(user.Person);
                        foreach (var userId in user.GroupIds)
                        {
                            _dataClient.OfflineDB.InsertOrReplace(
                                new DailyEventBackupOfficerGroup()
                                    {UserId = user.Id.Value, GroupId = userId});
                        }
                    }
                });
            }
        }

        public async Task<List<DailyEvent>> GetOfflineDailyEventsByFilterIds(DailyEventRequest request)
        {
            var dailyEventList = new List<DailyEvent>();

            // The query runs on a thread-pool task. Any error is logged and the empty list is
            // returned, so callers cannot tell a failure from no matches.
            await Task.Run(() =>
            {
                try
                {
                    Analytics.TrackEvent("Get Offline Daily Events");
                    var parameters = new List<object>();
                    var query = GetQuery(request, parameters);

                    // Results are ordered newest RecordDate first, in memory, after the query.
                    dailyEventList = _dataClient.OfflineDB.Query<DailyEvent>(query.ToString(), parameters.ToArray())
                        .OrderByDescending(d => d.RecordDate).ToList();
                }
                catch (Exception ex)
                {
                    Logger.Log(ex);
                }
            });

            return dailyEventList;
        }

        public async Task<ResponseDTO<DailyEventSearch>> GetDailyEventsByFilterIds(DailyEventRequest request)
        {
            try
            {
                Analytics.TrackEvent("Get Daily Events New API/Dto");
                // Returns the response only when it has results. An empty result, a null response
                // and any thrown error all end in null.
                var response = await _dataClient.GetAsync<ResponseDTO<DailyEventSearch>, DailyEventRequest>(request, DailyEventUrl);
                if (response.Results?.Count > 0)
                {
                    return response;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }

            return null;
        }

        private StringBuilder GetQuery(DailyEventRequest request, List<object> parameters)
        {
            var query = new StringBuilder();

            query.Append(" SELECT * FROM DailyEvent  ");

            // A UserId of zero or less means the current user.
            var userId = request.UserId > 0 ? request.UserId : _reportUserData.GetUser().Id;

            query.Append(" WHERE UserId =" + userId);
            
            if (!(request.IncludeDeletedInSearchResults ?? false))
            {
                query.Append(" AND IsInactive = 0  ");
            }
            // Without dates, the window is the last two days up to now. An event matches only if
            // it both starts and ends inside the window.
            var start = request.Start ?? DateTime.Now.AddDays(-2);
            var end = request.End ?? DateTime.Now;

            // Dates are compared as tick counts, which assumes the DailyEvent columns hold
            // DateTime values as ticks.
            query.Append(" AND EventStart >= '" + start.Ticks + "' ");
            query.Append(" AND EventEnd <= '" + end.Ticks + "' ");
            
            if (!string.IsNullOrWhiteSpace(request.Note))
            {
                // Text filters go through ? parameters in the order they are appended, so the note
                // value must be added before the six search-term copies.
                query.Append(" AND LOWER(Note) LIKE ?");
                parameters.Add("%" + request.Note.ToLower() + "%");
            }
            if (request.GroupId != null && request.GroupId > 0)
            {
                query.Append(" AND GroupId = " + request.GroupId);
            }
            if (request.ActivityTypeId > 0)
            {
                query.Append(" AND ActivityTypeId = " + request.ActivityTypeId);
            }
            if (request.LocationId > 0)
            {
                query.Append(" AND LocationId = " + request.LocationId);
            }
            if (!string.IsNullOrWhiteSpace(request.SearchTerm))
            {
                // For example, a term of Main becomes %main% and is added six times, one for each
                // LIKE placeholder in the OR block below. Both sides are lowercased, so the match
                // ignores case.
                var term = "%" + request.SearchTerm.ToLower() + "%";
                
                query.Append("AND ( (Street IS NOT NULL AND LOWER(Street) LIKE ?) OR ");
                query.Append(" (StreetNumber IS NOT NULL AND LOWER(StreetNumber) LIKE ?) OR ");
                query.Append(" (Apartment IS NOT NULL AND LOWER(Apartment) LIKE ?) OR ");
                query.Append(" (City IS NOT NULL AND LOWER(City) LIKE ?) OR ");
                query.Append(" (State IS NOT NULL AND LOWER(State) LIKE ?) OR ");
                query.Append(" (Note IS NOT NULL AND LOWER(Note) LIKE ?) ) ");
                parameters.AddRange(Enumerable.Repeat<object>(term, 6));
            }

            return query;
        }

        public DailyEvent GetSyncTableDailyEventById(int? dailyEventId)
        {
            // A null id returns null without touching the table.
            if (!dailyEventId.HasValue)
            {
                return null;
            }
            
            var dailyEvent = _cacheManager.GetOfflineSyncTable<DailyEvent>()
                .FirstOrDefault(p => p.DailyEventId == dailyEventId);

            if (dailyEvent != null)
            {
                dailyEvent.BackupOfficers = _cacheManager.GetOfflineSyncTable<BackupOfficer>()
                    .Where(p => p.DailyEventId == dailyEvent.DailyEventId).ToList();
            }

            return dailyEvent;
        }

        public async Task PullDailyEventById(int dailyEventId)
        {
            // Pulls one event by id regardless of the current user or date, then its backup
            // officers, both with the third argument true.
            var query = $"IsInactive = False and ID = {dailyEventId}";
            var syncKey = "DailyEventSync";
            
            try
            {
                var table = _cacheManager.GetOfflineSyncTable<DailyEvent>();
                var pullOperation = new SyncQueryOptions { FilterExpression = query};
                await table.PullAsync(syncKey, pullOperation,true);

                await PullBackupOfficers(syncKey, new List<int> { dailyEventId}, true);
            }
            catch (DataSyncException dx) when (dx.Type == DataSyncExceptionType.Unauthorized)
            {
                _authenticationManager.SetIsAuthenticated(false);
            }
            catch (DataSyncException dx) when (dx.Type == DataSyncExceptionType.ServerDown)
            {
                _authenticationManager.SetIsServerUnavailable(true, true);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling data for Search result item from DailyEventTable, expression: '{query}'", e));
                throw;
            }
        }

        public async Task<bool> HasDigitalMediaAndCaseReportIntegrationSupportAsync()
        {
            // Asks the cache manager once, then reuses the stored answer until ClearFeatureFlags
            // resets it.
            if (!_hasDigitalMediaAndCaseReportIntegrationSupport.HasValue)
            {
                var hasDigitalMediaAndCaseReportIntegrationSupport = await _cacheManager.HasSupportForOfflineSyncTable<DailyEventDigitalMedia>();
                _hasDigitalMediaAndCaseReportIntegrationSupport = hasDigitalMediaAndCaseReportIntegrationSupport;
            }

            return _hasDigitalMediaAndCaseReportIntegrationSupport.Value;
        }

        public async Task PullDailyEventsAndData(string syncKey, List<int> dailyEventIds)
        {
            try
            {
                // Pulls the given events, then their officers, then their media when supported.
                // With null ids, the event pull uses today's filter and the dependent pulls are
                // skipped. Error handling matches PullDailyEventById.
                await PullDailyEvents(syncKey, dailyEventIds);
                if (dailyEventIds?.Count > 0)
                {
                    await PullBackupOfficers(syncKey, dailyEventIds);
                    var hasDigitalMediaAndCaseReportIntegrationSupport =
                        await HasDigitalMediaAndCaseReportIntegrationSupportAsync();

                    if (hasDigitalMediaAndCaseReportIntegrationSupport)
                    {
                        await PullDailyEventDigitalMedia(syncKey, dailyEventIds);
                    }
                }
            }
            catch (DataSyncException dx) when (dx.Type == DataSyncExceptionType.Unauthorized)
            {
                _authenticationManager.SetIsAuthenticated(false);
            }
            catch (DataSyncException dx) when (dx.Type == DataSyncExceptionType.ServerDown)
            {
                _authenticationManager.SetIsServerUnavailable(true, true);
            }
            catch (Exception e)
            {
                Logger.Log(new Exception($"Error pulling search data, check WebApi log for detailed error message", e));
                throw;
            }
        }

        public List<DailyEventDigitalMedia> GetDailyEventDigitalMedia(params string[] dailyEventIds)
        {
            // Reads the plain offline table, not the sync table. Ids are compared as strings
            // against ParentId, and inactive rows are left out.
            return _dataClient.OfflineDB.Table<DailyEventDigitalMedia>()
                .Where(x => dailyEventIds.Contains(x.ParentId) && !x.IsInactive)
                .ToList();
        }

        public IDataSyncTable<TOfflineSyncTable> GetSyncTable<TOfflineSyncTable>()
            where TOfflineSyncTable : DtoBase, new()
        {
            // Exposes the cache manager's sync table for any DtoBase type, so callers can read
            // tables this class does not wrap.
            return _cacheManager.GetOfflineSyncTable<TOfflineSyncTable>();
        }
    }
}
