/*
 * Keeps the group/report sub-report-type settings in the local offline database and answers
 * visibility questions from that copy. LoadSubReportTypesData refills the whole table from the
 * server, and the static CacheStatus, shared by all instances, lets the fill be skipped once it
 * has succeeded. SetSubReportTypes fetches rows for one report type and group only when none are
 * stored yet. The lookup and visibility methods read only the local table, so they find nothing
 * until one of the two fills has stored rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using TELRETIA.Common.Enums;
using ReportType = TELRETIA.Common.Enums.ReportType;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{

    public class SubReportTypeData : BaseData, ISubReportTypeData
    {
        private readonly IDataClient _dataClient;
        /// <summary>
        /// Static, so one successful load suppresses later loads for every instance until it is
        /// reset.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }
        private const string SubReportTypeUrl = "/api/SubReportType/GetAll";

        public SubReportTypeData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadSubReportTypesData()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully) return;

            // The table is cleared before the request, so a failed request leaves it empty and
            // marked CompletedFailed.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<GroupReportSubReportType>();
            });
            CacheStatus = CacheStatus.Started;
            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<GroupReportSubReportType>>(SubReportTypeUrl);
                // An empty or null result still counts as success, which leaves the table empty
                // and stops later reloads.
                if (response?.Results?.Count > 0)
                {
                    WriteToCache(() =>
                    {
                        _dataClient.OfflineDB.InsertOrReplaceAll(response.Results);
                    });
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);
                // Failures are logged and not rethrown; a later call retries, because only
                // CompletedSuccessfully returns early.
                if (CacheStatus != CacheStatus.CompletedSuccessfully) CacheStatus = CacheStatus.CompletedFailed;
            }
        }

        public void SetSubReportTypes(List<int> subReportTypeIdList, int reportTypeId, int groupId)
        {
            var groupReportSubReportTypeList = _dataClient.OfflineDB
                .Table<GroupReportSubReportType>()
                .Where(g => g.ReportTypeId == reportTypeId && g.GroupId == groupId)
                .ToList();
            // Any stored row for this report type and group pair skips the server call entirely,
            // even if the requested ids differ from those already stored.
            if (groupReportSubReportTypeList.Count > 0) return;

            var groupReportSubReportTypes = GetSubReportTypesBySubReportTypeIds(subReportTypeIdList, reportTypeId, groupId);
            _dataClient.OfflineDB.InsertAll(groupReportSubReportTypes, true);
        }

        public GroupReportSubReportType GetSubReportTypeByIdFromCache(int subReportTypeId, int reportTypeId, int groupId)
        {
            //Return from local DB list should not go throw to REST API
            var groupReportLocations = _dataClient.OfflineDB
                .Table<GroupReportSubReportType>()
                .Where(g => g.SubReportTypeId == subReportTypeId && g.ReportTypeId == reportTypeId && g.GroupId == groupId).ToList();
            // With no match this returns null, and callers such as IsSubReportVisible treat that
            // as not visible.
            if (groupReportLocations.Count < 1) return null;

            var groupReportSubReportType = groupReportLocations.First();
            return groupReportSubReportType;
        }

        /// <summary>
        /// Builds an active, unsaved entry carrying only the given label; it is not written to the
        /// database.
        /// </summary>
        public GroupReportSubReportType DefaultSubReportType(string name)
        {
            return new GroupReportSubReportType
            {
                IsInactive = false,
                CustomLabel = name
            };
        }

        public bool IsSubReportVisible(SubReportType subReportTypeId, ReportType reportType, int groupId)
        {
            var subReportType = GetSubReportTypeByIdFromCache((int)subReportTypeId, (int)reportType, groupId);
            // A sub-report is visible only when a cached row exists and is not inactive, so an
            // absent row gives false.
            return subReportType is object && !subReportType.IsInactive;
        }

        private List<GroupReportSubReportType> GetSubReportTypesBySubReportTypeIds(List<int> subReportTypeIdListInt, int reportTypeId, int groupId)
        {
            ResponseDTO<GroupReportSubReportType> response = null;
            // Each id becomes a repeated query parameter. For example, ids [3, 7], report type 2
            // and group 5 give
            // "/api/SubReportType?subReportTypeIds=3&subReportTypeIds=7&reportType=2&groupId=5".
            // An empty list gives just "?reportType=2&groupId=5".
            List<string> subReportTypeIdStringList = subReportTypeIdListInt.Select(x => x.ToString()).ToList();
            var subReportTypeIdStringBuilder = new StringBuilder();
            subReportTypeIdStringList.ForEach(subReportTypeId =>
            {
                subReportTypeIdStringBuilder.Append("subReportTypeIds=" + subReportTypeId + "&");
            });

            try
            {
                var subReportTypeUrl = $"/api/SubReportType?{subReportTypeIdStringBuilder}reportType={reportTypeId}&groupId={groupId}";

                // A synchronous call, so the caller of SetSubReportTypes waits for the server.
                response = _dataClient.Get<ResponseDTO<GroupReportSubReportType>>(subReportTypeUrl);
            }
            catch (System.Exception exception)
            {
                Logger.Log(exception);
            }

            // Errors are logged above and the method then falls through here, so the caller gets
            // an empty list rather than an exception.
            if (response is object && response.Results.Count > 0)
            {
                return response.Results;
            }

            return new List<GroupReportSubReportType>();
        }
    }
}
