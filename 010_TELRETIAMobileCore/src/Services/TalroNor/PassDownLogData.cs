using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core;
using Common.Mobile.Core.Utilities;
using Melberel.DataSync.Core;
using TELRETIA.Common.Enums;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Portable.DTO.PassDownLog;
using DailyEvent = TELRETIA.Portable.DTO.DailyEvent.DailyEvent;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// The pass-down log: case reports and daily events that their authors passed down to the next
    /// shift. Entries are kept in the local PassDownLog table (ReportId holds the report's Guid or
    /// the daily event's id), the user's read marks in the PassDownIsRead sync table.
    /// </summary>
    public class PassDownLogData : BaseData, IPassDownLogData
    {
        private const string PassDownLogUrl = "/api/PassDownLog/";
        private const string SyncKey = "PassDownLogSync";

        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IReportUserData _reportUserData;
        private readonly IDailyEventData _dailyEventData;

        /// <summary>
        /// Static, so the sync status is shared by every PassDownLogData instance.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public event EventHandler<PassDownLogHubResponse> PassDownLogUnreadCountUpdated;

        public PassDownLogData(IDataClient dataClient, ICacheManager cacheManager, IAuthenticationManager authenticationManager,
            IReportUserData reportUserData, IDailyEventData dailyEventData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _authenticationManager = authenticationManager;
            _reportUserData = reportUserData;
            _dailyEventData = dailyEventData;
        }

        public string GetPassDownLogName()
        {
            return _reportUserData.GetModuleNameByZenmerelModuleType(ZenmerelModuleType.PassDownLog);
        }

        public bool HasPassDownLog()
        {
            return _reportUserData.GetMobileLogin()?.HasPassDownLog ?? false;
        }

        public IList<PassDownLog> GetPassDownLogListFromCache()
        {
            return _dataClient.OfflineDB.Table<PassDownLog>().ToList();
        }

        public PassDownLog GetPassDownLogByReportIdFromCache(string reportOrDailyEventId)
        {
            return _dataClient.OfflineDB.Query<PassDownLog>("SELECT * FROM [PassDownLog] WHERE UPPER([ReportId]) = UPPER(?)", reportOrDailyEventId).FirstOrDefault();
        }

        public int GetUnreadPassDownLogCount()
        {
            return _dataClient.OfflineDB.Table<PassDownLog>().Count(p => !p.IsRead);
        }

        public void DeletePassDownLog(string reportId)
        {
            WriteToCache(() => _dataClient.OfflineDB.Execute("DELETE FROM [PassDownLog] WHERE UPPER([ReportId]) = UPPER(?)", reportId));
        }

        public PassDownIsRead GetReadInformation(int userId, Guid? reportId = null, int? dailyEventId = null)
        {
            var table = _cacheManager.GetOfflineSyncTable<PassDownIsRead>();
            if (reportId.HasValue)
            {
                return table.FirstOrDefault(p => p.fk_User == userId && p.fk_Report == reportId && !p.IsInactive);
            }

            if (dailyEventId.HasValue)
            {
                return table.FirstOrDefault(p => p.fk_User == userId && p.fk_UserDailyEvent == dailyEventId && !p.IsInactive);
            }

            return null;
        }

        /// <summary>
        /// The read mark goes to the PassDownIsRead sync table and the entry in the list is marked
        /// read. A daily event made offline has no server id yet, so its id is taken from the
        /// daily event row that reportReferenceId names. Online the mark is pushed at once.
        /// </summary>
        public async Task MarkAsRead(int userId, Guid? reportId, int? dailyEventId, Guid? reportReferenceId, bool isOffline)
        {
            if (dailyEventId.HasValue && reportReferenceId.HasValue)
            {
                dailyEventId = _dailyEventData.GetDailyEventByReferenceId(reportReferenceId.Value)?.DailyEventId ?? dailyEventId;
            }

            var table = _cacheManager.GetOfflineSyncTable<PassDownIsRead>();
            var isRead = GetReadInformation(userId, reportId, dailyEventId);
            if (isRead == null)
            {
                isRead = new PassDownIsRead
                {
                    fk_User = userId,
                    fk_Report = reportId,
                    fk_UserDailyEvent = reportId.HasValue ? null : dailyEventId,
                    Recorder = userId,
                    IsCreatedOffline = isOffline,
                    IsRead = true,
                    ReadDate = DateTime.Now
                };
                await table.InsertAsync(isRead);
            }
            else if (!isRead.IsRead)
            {
                isRead.IsRead = true;
                isRead.ReadDate = DateTime.Now;
                await table.UpdateAsync(isRead);
            }

            var entryId = reportId?.ToString() ?? dailyEventId?.ToString();
            if (entryId != null)
            {
                WriteToCache(() => _dataClient.OfflineDB.Execute("UPDATE [PassDownLog] SET [IsRead] = 1 WHERE UPPER([ReportId]) = UPPER(?)", entryId));
            }

            if (!isOffline)
            {
                await _cacheManager.PushOfflineSyncTables();
            }

            PassDownLogUnreadCountUpdated?.Invoke(this, new PassDownLogHubResponse
            {
                UserId = userId,
                ReportId = reportId,
                DaillyEventId = dailyEventId ?? 0,
                Action = PassDownLogActionType.Read
            });
        }

        /// <summary>
        /// Returns false when the server has no entry for the id.
        /// </summary>
        public async Task<bool> RetrieveSinglePassDownLogFromServerAndInsertIntoCache(string reportOrDailyEventId)
        {
            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<PassDownLog>>($"{PassDownLogUrl}?reportId={Uri.EscapeDataString(reportOrDailyEventId)}", true);
                var passDownLog = response?.Results?.FirstOrDefault();
                if (passDownLog == null)
                {
                    return false;
                }

                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.Execute("DELETE FROM [PassDownLog] WHERE UPPER([ReportId]) = UPPER(?)", reportOrDailyEventId);
                    _dataClient.OfflineDB.Insert(passDownLog);
                });
                return true;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return false;
            }
        }

        /// <summary>
        /// Pulls the user's read mark of one entry and, for a daily event, the event itself.
        /// </summary>
        public async Task PullSinglePassDownLogData(string syncKey, string reportOrDailyEventId)
        {
            var userId = _reportUserData.GetUser()?.Id;
            if (userId == null)
            {
                return;
            }

            var isReport = Guid.TryParse(reportOrDailyEventId, out var reportId);
            var isDailyEvent = int.TryParse(reportOrDailyEventId, out var dailyEventId);
            if (!isReport && !isDailyEvent)
            {
                return;
            }

            var filter = isReport ? $"fk_Report = Guid(\"{reportId}\")" : $"fk_UserDailyEvent = {dailyEventId}";
            await _cacheManager.GetOfflineSyncTable<PassDownIsRead>().PullAsync(syncKey,
                new SyncQueryOptions { FilterExpression = $"(IsInactive = False and fk_User = {userId.Value} and {filter})" });

            if (isDailyEvent)
            {
                await _dailyEventData.PullDailyEventById(dailyEventId);
            }
        }

        public Task LoadPassDownLogAndData(bool loadReportDetails = true)
        {
            return Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager, loadReportDetails);
        }

        /// <summary>
        /// Local read marks are pushed first; then the list is replaced by the server's and the
        /// user's read marks are pulled. With loadReportDetails the daily events of the list are
        /// pulled too (the case reports' details come with the report data load).
        /// </summary>
        protected override async Task ExecuteSyncAsync(object state)
        {
            var loadReportDetails = state as bool? ?? true;
            await _cacheManager.PushOfflineSyncTables();

            var response = await _dataClient.GetAsync<ResponseDTO<PassDownLog>>(PassDownLogUrl, true);
            // A refused or unanswered call returns an empty reply and flags the session; the cached
            // list then stays as it was.
            if (!_authenticationManager.IsAuthenticated || _authenticationManager.IsServerUnavailable || response?.Results == null)
            {
                return;
            }

            var userId = _reportUserData.GetUser()?.Id;
            if (userId.HasValue)
            {
                await _cacheManager.GetOfflineSyncTable<PassDownIsRead>().PullAsync(SyncKey,
                    new SyncQueryOptions { FilterExpression = $"(IsInactive = False and fk_User = {userId.Value})" });
            }

            // The read state of each entry comes from the user's read marks, pulled or made here.
            foreach (var entry in response.Results)
            {
                var isReport = Guid.TryParse(entry.ReportId, out var reportId);
                var readInformation = userId.HasValue
                    ? GetReadInformation(userId.Value, isReport ? reportId : (Guid?)null, isReport ? null : int.TryParse(entry.ReportId, out var id) ? id : (int?)null)
                    : null;
                entry.IsRead = readInformation?.IsRead ?? false;
            }

            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<PassDownLog>();
                _dataClient.OfflineDB.InsertAll(response.Results);
            });

            if (loadReportDetails)
            {
                var dailyEventIds = response.Results.Where(p => p.Type == ReportType.DailyEvent)
                    .Select(p => int.TryParse(p.ReportId, out var id) ? id : (int?)null)
                    .Where(id => id.HasValue).Select(id => id.Value).ToList();
                if (dailyEventIds.Count > 0)
                {
                    await _dailyEventData.PullDailyEventsAndData(SyncKey, dailyEventIds);
                }
            }
        }
    }
}
