/*
 * Loads violation records from the violations endpoint into the offline database through the base
 * class's delta loader, and reads single records back by id. A static status shared by all
 * instances lets later loads skip the fetch after a success.
 */
using TELRETIA.Dto;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.DataManagement;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class ViolationData : BaseData, IViolationData
    {
        private readonly IDataClient _dataClient;
        private const string ViolationUrl = "/api/violations";

        public static CacheStatus CacheStatus { get; set; }

        public ViolationData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadViolationData()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
                return;

            CacheStatus = CacheStatus.Started;
            var status = await LoadDelta<HViolation>(_dataClient, ViolationUrl, SaveViolationsCache);
            // A concurrent load may have succeeded during the await, so this call's status must
            // not overwrite that success.
            if (CacheStatus != CacheStatus.CompletedSuccessfully)
                CacheStatus = status;
        }

        /// <summary>
        /// Returns the default value when no stored violation has this id.
        /// </summary>
        public HViolation GetHViolationById(int id) => 
            _dataClient.OfflineDB.Table<HViolation>().FirstOrDefault(v => v.Id == id);

        /// <summary>
        /// LoadDelta calls this to save the violations it fetched.
        /// </summary>
        private void SaveViolationsCache(List<HViolation> violations) => 
            WriteToCache(retry => _dataClient.OfflineDB.InsertOrReplaceAll(violations, true));
    }
}
