/*
 * Keeps a local cache of guard tour officers and the groups they belong to.
 * LoadGuardTourOfficerData fetches the officers for a set of groups from the server. It then
 * empties both the Officer and OfficerGroupId tables and hands the results to
 * InsertDataFromServerResponse, which stores the officers and one group row per officer and group
 * pair. GetGuardTourOfficersByGroupIdsCache reads that cache back by going from group rows to
 * officer ids, and then to officers. The static CacheStatus is shared by every instance and
 * reports how the latest load went.
 */
#region

using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;

#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class GuardTourOfficerData : BaseData, IGuardTourOfficerData
    {
        private readonly IDataClient _dataClient;

        /// <summary>
        /// Static, so every instance reads and writes one value: Started when a load begins, then
        /// CompletedSuccessfully or CompletedFailed when it ends.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public GuardTourOfficerData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        /// <summary>
        /// Resolves the data client from the DI container instead of taking it as an argument, for
        /// derived classes built without one.
        /// </summary>
        protected GuardTourOfficerData()
        {
            _dataClient = global::Common.Mobile.Core.Utilities.DI.Get<IDataClient>();
        }

        /// <summary>
        /// Finds the distinct officer ids linked to any of the groups, then loads those officers in
        /// pages of 500 ids. For example, 1201 ids give 1201 / 500 = 2 full pages plus a remainder
        /// of 201, so 3 pages (500, 500, 201). The order follows the pages, not the input.
        /// </summary>
        public virtual List<Officer> GetGuardTourOfficersByGroupIdsCache(int[] groupIds)
        {
            var groupIdsList = groupIds.ToList();
            var pagedOfficerIds = _dataClient.OfflineDB.Table<Models.OfficerGroupId>().Where(o => groupIdsList.Contains(o.GroupId)).Select(o => o.OfficerId).Distinct().ToList();
            if (pagedOfficerIds.Count > 0)
            {
                var officerListResult = new List<Officer>();
                var perPage = 500;
                var datasetCount = pagedOfficerIds.Count / perPage;

                if (pagedOfficerIds.Count % perPage != 0)
                {
                    datasetCount++;
                }

                for (var i = 0; i < datasetCount; i++)
                {
                    var pagedOfficerList = pagedOfficerIds.Skip(perPage * i).Take(perPage);
                    var officerList = _dataClient.OfflineDB.Table<Officer>().Where(o => pagedOfficerList.Contains(o.Id));
                    officerListResult.AddRange(officerList);
                }

                return officerListResult.ToList();
            }

            // When no group row matches, including an empty groupIds array, every cached officer
            // is returned instead of an empty list.
            return _dataClient.OfflineDB.Table<Officer>().ToList();
        }

        public string GetGuardTourOfficerNameByOfficerIdCache(int officerId)
        {
            var officer = _dataClient.OfflineDB.Table<Officer>().Where(o => o.Id == officerId).FirstOrDefault();
            // Gives "First Last" with a single space between the names, or an empty string when
            // the id is not cached.
            return officer != null ? officer.FirstName + " " + officer.LastName : string.Empty;
        }

        public async Task LoadGuardTourOfficerData(int[] groupIds)
        {
            CacheStatus = CacheStatus.Started;

            // With no group id, "-1" is sent; otherwise the ids are joined, e.g. {3,7} gives
            // "3,7" and {3} gives "3".
            var groupsUrlString = "-1";
            if(groupIds.Length > 0)
            {
                groupsUrlString = String.Join(",", groupIds);
            }

            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<Officer>>("/api/Officers/GuardTour/AllGuardTourMobileOfficersByGroups?groupIds=" + groupsUrlString);

                // The cache is emptied after the request, so a failed request keeps the cached
                // officers.
                WriteToCache(() =>
                {
                    _dataClient.OfflineDB.DeleteAll<Officer>();
                    _dataClient.OfflineDB.DeleteAll<Models.OfficerGroupId>();
                });

                // With null or empty Results the tables stay empty, and the status still becomes
                // CompletedSuccessfully.
                if (response.Results?.Count > 0)
                {
                    InsertDataFromServerResponse(response.Results);
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // The status is static, so a success recorded by another load in the meantime is
                // not turned into a failure.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }

        /// <summary>
        /// Officers with null or empty GroupIds are still inserted, but they get no group rows, so
        /// group lookups never find them. For example, officer 5 with groups {2, 9} gives two rows:
        /// (5, 2) and (5, 9).
        /// </summary>
        public void InsertDataFromServerResponse(List<Officer> officers)
        {
            // load officer groupId rows
            var officerGroupIdsList = new List<Models.OfficerGroupId>();
            foreach (var officer in officers)
            {
                if (officer.GroupIds != null && officer.GroupIds.Count > 0)
                {
                    foreach (var groupId in officer.GroupIds)
                    {
                        var officerGroupId = new Models.OfficerGroupId { OfficerId = officer.Id, GroupId = groupId };
                        officerGroupIdsList.Add(officerGroupId);
                    }
                }
            }

            WriteToCache(() =>
            {
                _dataClient.OfflineDB.InsertAll(officers, true);

                // The group rows are written in the same cache write as the officers, and only
                // when there is at least one.
                if (officerGroupIdsList.Count > 0)
                {
                    _dataClient.OfflineDB.InsertAll(officerGroupIdsList, true);
                }
            });
        }
    }
}
