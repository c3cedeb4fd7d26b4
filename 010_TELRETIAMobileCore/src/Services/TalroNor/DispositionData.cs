/*
 * Keeps the disposition lookup list in the offline database and reads it back. LoadDispositionData
 * clears the local Disposition table, fetches the full list from the server and stores it, using a
 * static status shared by every instance so that a successful load happens only once per process.
 * The read methods query only the local table, so they return nothing useful until a load has
 * stored rows.
 */
using TELRETIA.Dto;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class DispositionData : BaseData, IDispositionData
    {
        private readonly IDataClient _dataClient;
        private const string DispositionUrl = "/api/Disposition";

        /// <summary>
        /// Static, so one status covers all instances. Only CompletedSuccessfully stops later
        /// loads; Started or CompletedFailed lets the next call run the whole load again.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public DispositionData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }
        public async Task LoadDispositionData()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
                return;

            //clear the data for all
            WriteToCache(() => _dataClient.OfflineDB.DeleteAll<Disposition>());

            CacheStatus = CacheStatus.Started;

            try
            {
                var response = await _dataClient.GetAsync<Portable.DTO.ResponseDTO<Disposition>>(DispositionUrl, true);
                // A null response or an empty result list writes nothing, yet the status still
                // becomes CompletedSuccessfully.
                if (response?.Results?.Count > 0)
                {
                    WriteToCache(() => _dataClient.OfflineDB.InsertAll(response.Results, true));
                }
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }
        public Disposition GetDispositionById(int id)
        {
            // Returns null when no cached row has this ID.
            return _dataClient.OfflineDB.Table<Disposition>().FirstOrDefault(p => p.ID == id);
        }

        public List<Disposition> GetDispositionsCache(int groupId, int reportTypeId)
        {
            // Keeps active dispositions of the given report type, dropping those marked private to
            // a group other than groupId and those marked removed for groupId. Example with
            // groupId 5: an item private to group 7 is dropped, one private to group 5 is kept,
            // and one removed in group 5 is dropped. DISTINCT collapses the extra rows the LEFT
            // JOIN produces when an item has several mappings.
            var sQlQuery = " SELECT DISTINCT D.ID, D.Value, D.Abbreviation, D.IsInactive FROM Disposition D "
                      + "  LEFT JOIN GroupDictionaryMapping GM "
                      + " ON GM.ItemId =D.ID AND UPPER(DictionaryName) = 'DISPOSITION'"
                      + " WHERE "
                      + " D.ID NOT IN (SELECT ItemId FROM GroupDictionaryMapping WHERE IsPrivate = 1 AND UPPER(DictionaryName) = 'DISPOSITION'"
                      + $" AND GroupId <> {groupId}) "
                      + " AND D.ID NOT IN (SELECT ItemId FROM GroupDictionaryMapping WHERE IsRemoved = 1 AND UPPER(DictionaryName) = 'DISPOSITION'"
                      + $" AND GroupId = {groupId}) "
                      + $" AND  D.ReportTypeId = {reportTypeId} AND IsInactive = 0 ";


            var data = _dataClient.OfflineDB.Query<Disposition>(sQlQuery);
            // Sorting happens in memory after the query, by Value.
            var dispositionlist = data.OrderBy(d => d.Value).ToList();

            return dispositionlist;
        }
    }
}
