/*
 * Refreshes the local OfflineDB copy of area beat sectors from the server and filters them by
 * group. CacheStatus is static, so every instance reports and shares the same load state.
 */
using System.Linq;
using System.Threading.Tasks;
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using Common.Mobile.Core.Utilities;
using System.Collections.Generic;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class AreaBeatSectorData : BaseData
    {
        private readonly IDataClient _dataClient;
        private const string AreaBeatSectorUrl = "/api/AreaBeatSector/";
        public static CacheStatus CacheStatus { get; set; }

        public AreaBeatSectorData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        /// <summary>
        /// Used by subclasses; the client comes from the DI container instead of a constructor
        /// argument.
        /// </summary>
        protected AreaBeatSectorData()
        {
            _dataClient = DI.Get<IDataClient>();
        }
        public virtual List<AreaBeatSector> GetAreaBeatSectorsByGroupIds(int[] groupIds)
        {
            // Returns only sectors whose GroupId appears in groupIds; an empty array gives an
            // empty list.
            return _dataClient.OfflineDB.Table<AreaBeatSector>().Where(a => groupIds.Contains(a.GroupId)).ToList();
        }

        public async Task LoadAreaBeatSectorData()
        {
            // The table is emptied before the download, so it stays empty if the request throws or
            // returns no results.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<AreaBeatSector>();
            });

            CacheStatus = CacheStatus.Started;

            try
            {
                var response = await _dataClient.GetAsync<ResponseDTO<AreaBeatSector>>(AreaBeatSectorUrl, true);

                if (response?.Results?.Count > 0)
                {
                    WriteToCache(() =>
                    {
                        _dataClient.OfflineDB.InsertAll(response.Results, true);
                    });
                }
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (System.Exception ex)
            {
                Logger.Log(ex);

                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }
    }
}
