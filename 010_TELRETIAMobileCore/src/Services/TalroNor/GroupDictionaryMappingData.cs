/*
 * Refreshes the cached GroupDictionaryMapping rows from the web API, tracked by a static
 * CacheStatus shared by every instance. Once a load has succeeded, later calls return at once.
 * Otherwise the cache is cleared, the rows are downloaded and inserted, and the status is set to
 * CompletedSuccessfully. Any exception is logged and sets CompletedFailed, so the next call tries
 * again.
 */
using Common.Mobile.Core.Utilities;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.TalroNor.DataManagement;
using TELRETIA.Dto;
using TELRETIA.Portable.DTO;
using ServiceStack;
using System;
using System.Threading.Tasks;
using TELRETIA.Mobile.Core.Utilities;

namespace TELRETIA.Mobile.Core.Services.TalroNor
{
    public class GroupDictionaryMappingData : BaseData, IGroupDictionaryMappingData
    {
        private readonly IDataClient _dataClient;
        private const string GroupDictionaryMappingUrl = "/api/GroupDictionaryMapping/?groupId=-1";

        public static CacheStatus CacheStatus { get; set; }

        public GroupDictionaryMappingData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        public async Task LoadGroupDictionaryMappingData()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            // The rows are deleted before the download starts, so a failed download leaves the
            // table empty until a later call succeeds.
            WriteToCache(() =>
            {
                _dataClient.OfflineDB.DeleteAll<GroupDictionaryMapping>();
            });

            CacheStatus = CacheStatus.Started;

            try
            {
                ResponseDTO<GroupDictionaryMapping> response = await _dataClient.GetAsync<ResponseDTO<GroupDictionaryMapping>>(GroupDictionaryMappingUrl);

                // A null or empty response still counts as success, which leaves the cache empty
                // and stops further reloads.
                if (response?.Results?.Count > 0)
                {
                    WriteToCache(() =>
                    {
                        _dataClient.OfflineDB.InsertAll(response.Results);
                    });
                }

                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception exception)
            {
                Logger.Log(exception);

                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }
    }
}
