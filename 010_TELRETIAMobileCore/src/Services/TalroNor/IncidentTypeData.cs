/*
 * Keeps incident types cached offline. LoadIncidentTypeData runs the shared LoadDelta, which
 * passes each batch of server results to SaveIncidentTypesCache. GetHIncidentTypeById then reads
 * single rows from that cache. The static CacheStatus lets one successful load end all later load
 * calls for every instance.
 */
#region

using System;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Mobile.Core.Services;
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Portable.DTO;
using ResponseDTO = TELRETIA.Portable.DTO.ResponseDTO;
using TELRETIA.Dto;

#endregion

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class IncidentTypeData : BaseData, IIncidentTypeData
    {
        private readonly IDataClient _dataClient;

        private const string IncidentTypeUrl = "/api/incidenttypes";

        public static CacheStatus CacheStatus { get; set; }

        public IncidentTypeData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadIncidentTypeData()
        {
            // After any successful load, later calls return at once, so the cache is not refreshed
            // again while the status stays CompletedSuccessfully.
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            CacheStatus = CacheStatus.Started;

            // Try to get the latest incident types from the server.
            var status = await this.LoadDelta<HIncidentType>(_dataClient, IncidentTypeUrl, SaveIncidentTypesCache);

            // A success recorded by another load while this one ran is kept rather than
            // overwritten by this load's status.
            if (CacheStatus != CacheStatus.CompletedSuccessfully)
            {
                CacheStatus = status;
            }
        }

        public HIncidentType GetHIncidentTypeById(int id)
        {
            // Returns null when no cached incident type has the id.
            return _dataClient.OfflineDB.Table<HIncidentType>().Where(i => i.Id == id).FirstOrDefault();
        }

        private void SaveIncidentTypesCache(List<HIncidentType> incidentTypes)
        {
            WriteToCache(retry =>
            {
                // Rows are inserted or replaced and never deleted here, so cached types that are
                // missing from a delta stay in the table.
                _dataClient.OfflineDB.InsertOrReplaceAll(incidentTypes);
            });
        }
    }
}
