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
using TELRETIA.Portable.DTO.Bolo;
using TELRETIA.Portable.DTO.DTO.Bolo;
using TELRETIA.Portable.DTO.Report;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    /// <summary>
    /// BOLO notices: the list of the user's groups is kept in the local Bolo table, each user's read
    /// marks in the UserBolo sync table, and the report behind each notice in the report tables.
    /// </summary>
    public class BoloData : BaseData, IBoloData
    {
        private const string BoloUrl = "/api/Bolo/";
        private const string SyncKey = "BoloSync";

        private readonly IDataClient _dataClient;
        private readonly ICacheManager _cacheManager;
        private readonly IAuthenticationManager _authenticationManager;
        private readonly IReportMiscData _reportMiscData;
        private readonly IReportUserData _reportUserData;

        /// <summary>
        /// Static, so the sync status is shared by every BoloData instance.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public event EventHandler<BoloHubResponse> BoloUnreadCountUpdated;

        public BoloData(IDataClient dataClient, ICacheManager cacheManager, IAuthenticationManager authenticationManager,
            IReportMiscData reportMiscData, IReportUserData reportUserData)
        {
            _dataClient = dataClient;
            _cacheManager = cacheManager;
            _authenticationManager = authenticationManager;
            _reportMiscData = reportMiscData;
            _reportUserData = reportUserData;
        }

        public Task<SubmitReportResponse> Submit(Guid reportId, int? reviewSet = null)
        {
            return _reportMiscData.SubmitReport(reportId, ReportType.BoloReport, reviewSet);
        }

        public string GetBoloModuleName()
        {
            return _reportUserData.GetModuleName(ReportType.BoloReport);
        }

        public bool HasBolo()
        {
            return _reportUserData.GetMobileLogin()?.HasBolo ?? false;
        }

        public IList<Bolo> GetBoloListFromCache()
        {
            return _dataClient.OfflineDB.Table<Bolo>().Where(b => !b.IsInactive).ToList();
        }

        public Bolo GetBoloFromCacheByReportId(Guid reportId)
        {
            return _dataClient.OfflineDB.Table<Bolo>().FirstOrDefault(b => b.ReportId == reportId);
        }

        /// <summary>
        /// Active notices without an active read mark of the current user.
        /// </summary>
        public int GetUnreadBoloCount()
        {
            var userId = _reportUserData.GetUser()?.Id;
            if (userId == null)
            {
                return 0;
            }

            var readReportIds = _cacheManager.GetOfflineSyncTable<UserBolo>()
                .Where(u => u.UserId == userId.Value && u.IsRead == true && !u.IsInactive)
                .Select(u => u.ReportId)
                .ToList();

            return GetBoloListFromCache().Count(b => !readReportIds.Contains(b.ReportId));
        }

        public UserBolo GetReadInformation(int userId, Guid reportId)
        {
            return _cacheManager.GetOfflineSyncTable<UserBolo>().FirstOrDefault(u => u.UserId == userId && u.ReportId == reportId && !u.IsInactive);
        }

        /// <summary>
        /// The read mark is written to the UserBolo sync table; online it is pushed at once,
        /// offline it waits in the table for the next push.
        /// </summary>
        public async Task MarkAsRead(int userId, Guid reportId, bool isOffline)
        {
            var table = _cacheManager.GetOfflineSyncTable<UserBolo>();
            var userBolo = GetReadInformation(userId, reportId);
            if (userBolo?.IsRead == true)
            {
                return;
            }

            if (userBolo == null)
            {
                userBolo = new UserBolo { ReportId = reportId, UserId = userId, Recorder = userId, IsCreatedOffline = isOffline };
                userBolo.IsRead = true;
                userBolo.ReadDate = DateTime.Now;
                await table.InsertAsync(userBolo);
            }
            else
            {
                userBolo.IsRead = true;
                userBolo.ReadDate = DateTime.Now;
                await table.UpdateAsync(userBolo);
            }

            if (!isOffline)
            {
                await _cacheManager.PushOfflineSyncTables();
            }

            BoloUnreadCountUpdated?.Invoke(this, new BoloHubResponse { UserId = userId, ReportId = reportId, Action = BoloActionType.Read });
        }

        public void InsertSingleBoloIntoCache(Bolo bolo)
        {
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.Execute("DELETE FROM [Bolo] WHERE [ReportId] = ?", bolo.ReportId);
                _dataClient.OfflineDB.Insert(bolo);
            });
        }

        /// <summary>
        /// A pushed read mark is stored as the server sent it (it already has its id and version),
        /// so it is written to the table without queueing a change for the server.
        /// </summary>
        public void InsertSingleUserBoloIntoCache(UserBolo userBolo)
        {
            WriteToCache(() => _dataClient.OfflineDB.InsertOrReplace(userBolo));
            BoloUnreadCountUpdated?.Invoke(this, new BoloHubResponse
            {
                UserId = userBolo.UserId,
                ReportId = userBolo.ReportId,
                Action = userBolo.IsRead == true ? BoloActionType.Read : BoloActionType.Unread
            });
        }

        /// <summary>
        /// The user reads a notice when one of their groups grants BOLO read permission for the
        /// notice's group.
        /// </summary>
        public bool UserHasBoloReadPermission(Bolo reportToCheck)
        {
            if (reportToCheck?.GroupId == null)
            {
                return false;
            }

            var permission = _reportUserData.GetUserRolePermission(ZenmerelModuleType.Bolo, reportToCheck.GroupId.Value);
            return permission?.IsReader ?? false;
        }

        public Task LoadBoloAndData(bool loadReportDetails = true)
        {
            // The state reaches ExecuteSyncAsync as its loadReportDetails flag.
            return Sync(() => CacheStatus, p => CacheStatus = p, _authenticationManager, loadReportDetails);
        }

        public async Task PullSingleBoloData(Guid reportId)
        {
            await RetrieveSingleBoloFromServerAndInsertIntoCache(reportId);
            await PullReadInformation(new List<Guid> { reportId });
            await PullReportDetails(new List<Guid> { reportId }, true);
        }

        public async Task RetrieveSingleBoloFromServerAndInsertIntoCache(Guid reportId)
        {
            var bolo = await RetrieveSingleBoloFromServerForHistory(reportId);
            if (bolo != null)
            {
                InsertSingleBoloIntoCache(bolo);
            }
        }

        public async Task<Bolo> RetrieveSingleBoloFromServerForHistory(Guid reportId)
        {
            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<Bolo>>($"{BoloUrl}?reportId={reportId}", true);
                return response?.Results?.FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return null;
            }
        }

        /// <summary>
        /// A notice opened from a search history is not in the list, so only its report is pulled.
        /// </summary>
        public Task PullSingleBoloDataForSearchHistory(Guid reportId)
        {
            return PullReportDetails(new List<Guid> { reportId }, true);
        }

        /// <summary>
        /// Local read marks are pushed first; then the list is replaced by the server's, the user's
        /// read marks are pulled and, when asked, the reports behind the notices.
        /// </summary>
        protected override async Task ExecuteSyncAsync(object state)
        {
            var loadReportDetails = state as bool? ?? true;
            await _cacheManager.PushOfflineSyncTables();

            var response = await _dataClient.GetAsync<ResponseDTO<Bolo>>(BoloUrl, true);
            // A refused or unanswered call returns an empty reply and flags the session; the cached
            // list then stays as it was.
            if (!_authenticationManager.IsAuthenticated || _authenticationManager.IsServerUnavailable || response?.Results == null)
            {
                return;
            }

            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<Bolo>();
                _dataClient.OfflineDB.InsertAll(response.Results);
            });

            var reportIds = response.Results.Select(b => b.ReportId).ToList();
            await PullReadInformation(reportIds);

            if (loadReportDetails)
            {
                await PullReportDetails(reportIds, false);
            }
        }

        private async Task PullReadInformation(List<Guid> reportIds)
        {
            var userId = _reportUserData.GetUser()?.Id;
            if (userId == null || reportIds.Count == 0)
            {
                return;
            }

            var query = $"(IsInactive = False and UserId = {userId.Value} and ({BuildInConditionForQuery("ReportId", reportIds, "Guid(\"{0}\")", "\"),Guid(\"")}))";
            try
            {
                await _cacheManager.GetOfflineSyncTable<UserBolo>().PullAsync(SyncKey, new SyncQueryOptions { FilterExpression = query });
            }
            catch (Exception e)
            {
                Logger.Log(new Exception("Error pulling data from UserBoloTable, expression: '" + query + "'", e));
                throw;
            }
        }

        private async Task PullReportDetails(List<Guid> reportIds, bool shouldIgnoreDelta)
        {
            if (reportIds.Count == 0)
            {
                return;
            }

            await Task.WhenAll(
                _reportMiscData.PullReport(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullReportAddress(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullReportDate(SyncKey, reportIds, new List<ReportDateType> { ReportDateType.DateReported, ReportDateType.OccurredDate }, shouldIgnoreDelta),
                _reportMiscData.PullReportDigitalMedia(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullReportNarrative(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullContact(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullVehicle(SyncKey, reportIds, shouldIgnoreDelta),
                _reportMiscData.PullProperty(SyncKey, reportIds, shouldIgnoreDelta));
        }
    }
}
