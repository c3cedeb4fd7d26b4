using iTrak.Mobile.DTO;
using TELRETIA.Mobile.Core.Bases;
using TELRETIA.Mobile.Core.Services.iTrak.DataManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TELRETIA.Mobile.Core.Services.iTrak
{
    /// <summary>
    /// Class that access the API and database for the Design Field list
    /// </summary>
    public class DesignFieldData : BaseData, IDesignFieldData
    {
        public const string DesignFieldsUrl = "/api/v1/DesignField";
        public const string AuthUrl = "/api/v1/Auth";

        private readonly IDataClient _dataClient;
        /// <summary>
        /// The status is static, so every instance shares it; once a load succeeds, later calls
        /// skip the server until the status is reset.
        /// </summary>
        public static CacheStatus CacheStatus { get; set; }

        public DesignFieldData(IDataClient dataClient)
        {
            _dataClient = dataClient;
        }

        /// <summary>
        /// Save the design fields in offline DB so that app doesn't need to re-retrieve from server every time
        /// </summary>
        /// <param name="designFields"></param>
        private void SaveDesignFieldsCache(List<DesignFieldInfo> designFields)
        {
            Retry((retry) =>
            {
                // On the second attempt the table is dropped and recreated, so a schema that no
                // longer matches the entity gets rebuilt before retrying.
                if (retry == 1)
                {
                    _dataClient.OfflineDB.DropTable<DesignFieldInfo>();
                    _dataClient.OfflineDB.CreateTable<DesignFieldInfo>();
                }

                // The cache is fully replaced, never merged, so fields the server no longer sends
                // disappear.
                _dataClient.OfflineDB.DeleteAll<DesignFieldInfo>();
                _dataClient.OfflineDB.InsertAll(designFields);
            });
        }

        /// <summary>
        /// Calls the api and LoadDesignFields the result into the design field cache
        /// </summary>
        /// <returns></returns>
        public async Task LoadDesignFields()
        {
            if (CacheStatus == CacheStatus.CompletedSuccessfully)
            {
                return;
            }

            CacheStatus = CacheStatus.Started;

            try
            {
                List<DesignFieldInfo> designFields = new List<DesignFieldInfo>();

                var result = await _dataClient.GetAsync<Response<List<DesignFieldInfo>>>($"{DesignFieldsUrl}/GetDesignFieldInfo?designRecordType={DesignRecordType.Part}");

                // An empty or missing result still gets saved, which clears the cache to an empty
                // list.
                if (result.Results?.Count > 0)
                {
                    designFields = result.Results[0];
                }

                SaveDesignFieldsCache(designFields);
                CacheStatus = CacheStatus.CompletedSuccessfully;
            }
            catch (Exception ex)
            {
                global::Common.Mobile.Core.Utilities.Logger.Log(ex);
                // The status can only be CompletedSuccessfully here if another caller finished
                // while this one was awaiting; that success is kept.
                if (CacheStatus != CacheStatus.CompletedSuccessfully)
                {
                    CacheStatus = CacheStatus.CompletedFailed;
                }
            }
        }

        /// <summary>
        /// Returns the cached Design Field information
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="designType"></param>
        /// <returns></returns>
        public DesignFieldInfo GetDesignField(String fieldName, DesignRecordType designType)
        {
            // Both enum values are compared as ints so the query can be translated to SQLite.
            return _dataClient.OfflineDB.Table<DesignFieldInfo>().FirstOrDefault(d => (int)d.DesignRecordType == (int)designType && d.FieldName == fieldName);
        }
    }
}
